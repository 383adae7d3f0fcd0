/*
 * Loops a fire/run animation cycle: fire for idleTime, then run until the next cycle starts
 * runTime after the previous one. Example with runTime 3 and idleTime 1: fire 0–1 s, run 1–3 s,
 * fire 3–4 s.
 */
using UnityEngine;
[System.Serializable]
public class PlayerWalk : MonoBehaviour
{
    public Animation animationTarget;
    public float runTime;
    public float idleTime;
    private float nextTime;
    private bool flag = true;
    // Use this for initialization
    public void Start()
    {
        nextTime = 0;
        animationTarget.wrapMode = WrapMode.Loop;
		animationTarget["run"].speed = 0.9f;
		animationTarget["firerun"].speed = 0.9f;
    }

    // Update is called once per frame
    public void Update()
    {
        if(Time.timeSinceLevelLoad>nextTime&&Time.timeSinceLevelLoad<(nextTime+idleTime))
        {
            animationTarget.CrossFade("fire");
			flag = true;
        }

        else
        {
			animationTarget.CrossFade("run");
			// flag lets nextTime advance only once per fire window.
			if(flag)
			{
				nextTime += runTime;
				flag = false;
			}
        }

    }
}
