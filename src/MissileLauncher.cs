/*
 * Spawns Rigidbody projectiles from this transform at most once every fireRate seconds while
 * firing is on and bullets are enabled, and switches two muzzle-flash renderers to match.
 * StartFire and StopFire set the firing state, turnOnBullet and turnOffBullet gate it, and
 * changeWeapon selects which projectile prefab is spawned.
 */
using UnityEngine;

[System.Serializable]
public class MissileLauncher:MonoBehaviour
{

	// Public vars
	public Rigidbody[] projectile;
	public Transform gunflash;
	
	public int speed=20;//20

	public float fireRate=0.2f;//0.2

	// Private vars
	private float nextFire=0;
	private bool fire=false;


	private bool bulletIsOn=true;
	private int weaponID=0;

	// Flash Renderer
	MeshRenderer flashLeftRender;
	MeshRenderer flashRightRender;

	public void Start ()
	{

		// The scene must contain objects named L_muzzleFlash and R_muzzleFlash that carry
		// MeshRenderers, or later calls dereference null.
		flashLeftRender = (MeshRenderer)GameObject.Find("L_muzzleFlash").GetComponent(typeof(MeshRenderer));
		flashRightRender = (MeshRenderer)GameObject.Find("R_muzzleFlash").GetComponent(typeof(MeshRenderer));
		flashLeftRender.enabled = flashRightRender.enabled = false;
	
	}
	
	public void Update ()
	{
		if(fire == true && Time.timeSinceLevelLoad > nextFire && bulletIsOn==true )
		{
			// At most one shot is fired per frame. With fireRate 0.2 that gives at most five shots
			// per second.
			nextFire = Time.timeSinceLevelLoad + fireRate;
			Rigidbody rocketInstance  = (Rigidbody)Instantiate(projectile[weaponID], transform.position, transform.rotation);
			rocketInstance.velocity = transform.TransformDirection( new Vector3(0, 0, speed) );

			//Ignore the collision between mecanim bone setup and projectile(player bullet).
			Physics.IgnoreCollision(rocketInstance.collider, transform.root.collider);
			// With speed 20 and a 0.3 s lifetime, a projectile covers about 6 units before it is
			// removed.
			Destroy(rocketInstance.gameObject,0.3f);
		}

	}
	
	public void StartFire()
	{
		fire = true;
		// Show/Enable Flash
		if(bulletIsOn==true){
			flashRightRender.enabled = true;
			flashLeftRender.enabled = true;
		}

	}
	
	public void StopFire()
	{
		fire = false;
		// Hide/Disable Flash
		flashRightRender.enabled = false;
		flashLeftRender.enabled = false;

	}

	/// <summary>
	/// The index is not range-checked, so a value outside the projectile array throws at the next
	/// shot.
	/// </summary>
	public void changeWeapon(int i){

			weaponID=i;
	}

	/// <summary>
	/// The flashes come back only if firing is still active.
	/// </summary>
	public void turnOnBullet(){
		bulletIsOn = true;
		if(fire==true)
			flashLeftRender.enabled = flashRightRender.enabled = true;

	}


	public void turnOffBullet(){
		bulletIsOn= false;
		flashLeftRender.enabled = flashRightRender.enabled = false;
		
	}

}
