using UnityEngine;

/// <summary>
/// Fires shells (SimplePaodan) while the paodan item is on. Each shell is named "paodan(Clone)0",
/// the name the enemies take shell damage from.
/// </summary>
[System.Serializable]
public class paodanLauncher : MonoBehaviour
{
	public GameObject paodan;
	public float fireRate = 0.6f;

	private bool isPaodanOn = false;
	private float nextFire;

	public void Update()
	{
		if (isPaodanOn && Time.timeSinceLevelLoad > nextFire)
		{
			nextFire = Time.timeSinceLevelLoad + fireRate;
			GameObject shell = Spawner.Spawn(paodan, transform.position, transform.rotation);
			shell.name = "paodan(Clone)0";
			Physics.IgnoreCollision(shell.collider, transform.root.collider);
		}
	}

	public void turnOnPaodan()
	{
		isPaodanOn = true;
		nextFire = Time.timeSinceLevelLoad;
	}

	public void turnOffPaodan()
	{
		isPaodanOn = false;
	}

	/// <summary>
	/// Back from tank mode: shells go on from now, if they were on.
	/// </summary>
	public void PaoToFire()
	{
		if (isPaodanOn)
			nextFire = Time.timeSinceLevelLoad;
	}
}
