/*
 * Shows frame time and frame rate, refreshed about once a second from real time, so the values
 * keep updating even when timeScale is 0.
 */
using UnityEngine;

[System.Serializable]
public class ShowFps : MonoBehaviour {
	private GUIText gui;
	private float updateInterval=1.0f;
	
	private double lastInterval;
	private int frames=0;
	
	// Use this for initialization
	public void Start () {
		lastInterval=Time.realtimeSinceStartup;
		frames=0;
	}
	
	public void OnDisable()
	{
		if(gui)
			DestroyImmediate(gui.gameObject);
	}
	
	// Update is called once per frame
	public void Update () {
		++frames;
		float timeNow=Time.realtimeSinceStartup;
		if(timeNow>lastInterval+updateInterval)
		{
			if(!gui)
			{
				GameObject go=new GameObject("FPS Display",typeof(GUIText));
				go.hideFlags=HideFlags.HideAndDontSave;
				go.transform.position=new Vector3(0,0,0);
				gui=go.guiText;
				gui.pixelOffset=new Vector2(5,55);
			}
			// Example: 60 frames over 1.02 s give 58.82 FPS and 17.0 ms; the Max guard avoids
			// dividing by zero.
			float fps=(float)(frames/(timeNow-lastInterval));
			float ms=1000.0f/Mathf.Max(fps,0.00001f);
			gui.text=ms.ToString("f1")+"ms "+fps.ToString("f2")+"FPS";
			frames=0;
			lastInterval=timeNow;
		}
	}
}
