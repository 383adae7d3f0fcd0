using UnityEngine;

/// <summary>
/// Plays the chicken's clips: the firing run while the guns fire, the plain run while shells
/// replace them, and the die clip once.
/// </summary>
[System.Serializable]
public class AnimationController : MonoBehaviour
{
	private Animation chickenAnimation;

	public void Start()
	{
		chickenAnimation = (Animation)GetComponentInChildren(typeof(Animation));
		chickenAnimation["firerun"].wrapMode = WrapMode.Loop;
		chickenAnimation["run"].wrapMode = WrapMode.Loop;
		chickenAnimation["die"].wrapMode = WrapMode.Once;
		turnOnBulletAnima();
	}

	public void turnOnBulletAnima()
	{
		chickenAnimation.CrossFade("firerun");
	}

	public void turnOffBulletAnima()
	{
		chickenAnimation.CrossFade("run");
	}

	public void playDieAnimation()
	{
		chickenAnimation.CrossFade("die");
	}
}
