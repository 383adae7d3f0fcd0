using UnityEngine;

/// <summary>
/// A tower stays idle, hidden and out of reach, until setTowerActive. Then for those seconds it
/// shoots fireballs at the player and takes shell damage. At life 0 it goes idle and awards its 70
/// points, the 70 the pawners charged to totalScore; when its time runs out it goes idle with none.
/// </summary>
[System.Serializable]
public class TowerLauncher : MonoBehaviour
{
	public GameObject fireBall;
	public float fireRate = 1.5f;

	private int towerLife;
	private float endTime;
	private float nextFire;
	private bool isTowerActive = false;
	private PlayerCollision playerCol;

	public void Start()
	{
		playerCol = (PlayerCollision)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCollision));
		ShowTower(isTowerActive);
	}

	public void Update()
	{
		if (!isTowerActive)
			return;
		if (Time.timeSinceLevelLoad > endTime)
		{
			ShowTower(false);
		}
		else if (Time.timeSinceLevelLoad > nextFire)
		{
			nextFire = Time.timeSinceLevelLoad + fireRate;
			Vector3 toPlayer = playerCol.transform.position - transform.position;
			toPlayer.y = 0;
			Instantiate(fireBall, transform.position, Quaternion.LookRotation(toPlayer));
		}
	}

	public void setTowerActive(int life, float seconds)
	{
		towerLife = life;
		endTime = Time.timeSinceLevelLoad + seconds;
		nextFire = Time.timeSinceLevelLoad;
		ShowTower(true);
	}

	public void paodanHarm()
	{
		if (!isTowerActive)
			return;
		towerLife -= 10;
		if (towerLife < 1)
		{
			ShowTower(false);
			playerCol.addScore(70);
		}
	}

	private void ShowTower(bool isShown)
	{
		isTowerActive = isShown;
		((MeshRenderer)GetComponent(typeof(MeshRenderer))).enabled = isShown;
		collider.enabled = isShown;
	}
}
