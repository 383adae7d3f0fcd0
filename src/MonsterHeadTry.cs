/*
 * Starts the object at GUICamera's bottom-left screen corner and moves it diagonally up and right
 * in screen space, growing it slightly every frame.
 */
using UnityEngine;

[System.Serializable]
public class MonsterHeadTry: MonoBehaviour
{
	//3d head go to ze 2d

	public Camera GUICamera;

	public float headSpeed=10;

	
	Transform _transform;
	Vector3 headPosition;
	float guiScreenX;
	float guiScreenY;
	
	public void Start ()
	{

		// The depth of nearClipPlane+10 places the object 10 units beyond the near plane.
		headPosition = GUICamera.ScreenToWorldPoint(new Vector3(0,0,GUICamera.nearClipPlane+10));

		_transform = (Transform)this.gameObject.GetComponent(typeof(Transform));
		_transform.position = headPosition;
		

	}
	
	public void Update ()
	{

		// x advances twice as fast as y: with headSpeed 10 the object moves 20 pixels right and 10
		// up each second.
		guiScreenX += 2 * headSpeed*Time.deltaTime;
		guiScreenY += headSpeed*Time.deltaTime;
		headPosition = GUICamera.ScreenToWorldPoint(new Vector3(guiScreenX,guiScreenY,GUICamera.nearClipPlane+10));

		_transform.position = headPosition;
		// This growth is per frame, not per second, so it depends on frame rate.
		_transform.localScale+=new Vector3(0.001f,0.001f,0.001f);

	}
}
