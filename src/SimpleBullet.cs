using UnityEngine;

[System.Serializable]
public class SimpleBullet : MonoBehaviour
{
	public float speed = 10;
	/// <summary>
	/// At speed 10 the bullet covers about 4 units before removal.
	/// </summary>
	private float lifeTime = 0.4f;
	public int harmDegree;
	private float spawnTime;
	private Transform tr;
	private BoxCollider _boxcollider;
	
	public void OnEnable()
	{
		//Get reference of Component
		tr = transform;
		_boxcollider = (BoxCollider)this.gameObject.GetComponent (typeof(BoxCollider));
		// Reset on every enable, so each reuse gets the full lifetime.
		spawnTime = Time.timeSinceLevelLoad;
	}
	
	// Update is called once per frame
	public void Update()
	{
		//Moving 
		tr.position = tr.position + tr.forward * speed * Time.deltaTime;
		//Check if it is time to be destroyed
		if(Time.timeSinceLevelLoad > spawnTime + lifeTime)
		{
			Spawner.Destroy(this.gameObject);
		}
	}
}
