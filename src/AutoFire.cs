using UnityEngine;

/// <summary>
/// Fires by itself from its gun. bullet holds one projectile prefab per weapon number: 0 basic, 1
/// bluered, 2 fire, 3 wave, 4 green, 5 sandan, the numbers of MenuControl.currentBBID.
/// </summary>
[System.Serializable]
public class AutoFire : MonoBehaviour
{
	public GameObject[] bullet;
	public float fireRate = 0.25f;

	private int startWeapon;
	private int weaponID;
	private int shotsLeft;
	private float nextFire;
	private bool bulletIsOn = true;

	public void Start()
	{
		// The weapon the shop selected; a bag's weapon falls back to it once its shots run out.
		startWeapon = MenuControl.currentBBID;
		weaponID = startWeapon;
		shotsLeft = 16777216;
	}

	public void Update()
	{
		if (bulletIsOn && Time.timeSinceLevelLoad > nextFire)
		{
			nextFire = Time.timeSinceLevelLoad + fireRate;
			Spawner.Spawn(bullet[weaponID], transform.position, transform.rotation);
			shotsLeft--;
			if (shotsLeft < 1)
			{
				weaponID = startWeapon;
				shotsLeft = 16777216;
			}
		}
	}

	public void changeWeapon(int no, int rate)
	{
		weaponID = no;
		shotsLeft = rate;
		bulletIsOn = true;
	}

	public void turnOffBullet()
	{
		bulletIsOn = false;
	}

	/// <summary>
	/// Back from tank mode: firing goes on from now, as it was before.
	/// </summary>
	public void BackToChicken()
	{
		nextFire = Time.timeSinceLevelLoad;
	}
}
