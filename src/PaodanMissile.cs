/*
 * Moves a projectile straight along its forward axis and removes it through Spawner.Destroy. It
 * spawns the explosion prefab either at the first contact point or when lifeTime runs out.
 */
using UnityEngine;

[System.Serializable]
public class PaodanMissile: MonoBehaviour
{
	public float speed=10f;
	public float lifeTime=0.6f;
	public int harmDegree;
	public Transform explosion;

	float spawnTime = 0;
	Transform tr;
	BoxCollider _boxcollider;

	// Explode on collision
	public void OnCollisionEnter (Collision collision)
	{
		Spawner.Destroy( this.gameObject );
		ContactPoint contact = collision.contacts[0];
		// The explosion's up axis is turned to match the surface normal at the contact point.
		Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
		Object.Instantiate(explosion, contact.point, rot);
	}

	/// <summary>
	/// Timing starts in OnEnable rather than Start, so every time the object is enabled the
	/// lifeTime count restarts.
	/// </summary>
	public void OnEnable ()
	{
		tr = transform;
		_boxcollider=(BoxCollider)this.gameObject.GetComponent(typeof(BoxCollider));
		spawnTime = Time.timeSinceLevelLoad;
	}

	public void Update ()
	{
		tr.position += tr.forward * speed * Time.deltaTime;
		
		// With the defaults of speed 10 and lifeTime 0.6, the projectile travels about 6 units
		// before it explodes on its own.
		if (Time.timeSinceLevelLoad > spawnTime + lifeTime) {
			Spawner.Destroy( this.gameObject );
			//Create explosion
			Object.Instantiate(explosion, tr.position, tr.rotation);
		}

	}


}
