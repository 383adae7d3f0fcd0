/*
 * Cannon shell launched along its local x axis by rigidbody velocity; it explodes and returns to
 * Spawner either on its first collision or after lifeTime seconds.
 */
using UnityEngine;
[RequireComponent (typeof (Rigidbody))]

[System.Serializable]
public class SimplePaodan : MonoBehaviour
{
    public float speed=0.1f;
	public float lifeTime=1;
	public float dist=150;
	public Transform explosion;
	private float spawnTime;
	private Transform tr;
	private Rigidbody rb;
	
	public void OnCollisionEnter(Collision collision)
	{
        Spawner.Destroy(this.gameObject);
		ContactPoint contact = collision.contacts[0];
		// Turns the explosion so its up axis follows the surface normal at the first contact
		// point.
		Quaternion rot = Quaternion.FromToRotation(Vector3.up,contact.normal);
		Instantiate(explosion,contact.point,rot);
	}
	
	public void OnEnable()
	{
		tr = transform;
		rb = this.rigidbody;
		rb.velocity = this.transform.TransformDirection(new Vector3(speed, 0, 0));
		spawnTime=Time.timeSinceLevelLoad;
	}
	// Update is called once per frame
	public void Update() {
        if (Time.timeSinceLevelLoad > spawnTime + lifeTime)
		{
			Instantiate(explosion,tr.position,tr.rotation);
			Spawner.Destroy(this.gameObject);
		}
	}
}
