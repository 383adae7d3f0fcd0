/*
 * Spawns pickup bags near the player on three timers counted from level load. One timer picks a
 * random bag from 0–2 before 50 seconds and from 3–5 afterward, moving off the bag equal to
 * MenuControl.currentBBID - 1. Another timer spawns bag 7, and a third spawns bag 6 only on some
 * ranks or outside adventure mode. Each spawn first calls setPawnPoint to place the drop beside
 * the player, then pushes its own timer forward by a fixed interval.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemPawner : MonoBehaviour
{
	/// <summary>
	/// Needs at least eight entries, since Update indexes bags 0 through 7.
	/// </summary>
	public Transform[] itemBag;
	
	private PlayerCollision playerCol;
	
	private Transform playerTransform;
	
	private Vector3 pawnPoint;
	
	/// <summary>
	/// Time of the next random bag: first at 43 seconds, then every 56 (99, 155, ...), so normally
	/// only the first falls before 50.
	/// </summary>
	private float easyBulletTime = 43f;
	
	private float tankTime = 87f;
	
	private float lifeBagTime = 45f;
	
	private int bagID;
	
	private float randomNum;
	
	public virtual void Start()
	{
		playerCol = (PlayerCollision)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCollision));
		playerTransform = (Transform)playerCol.GetComponent(typeof(Transform));
		pawnPoint = new Vector3(2.5f, 4f, 1.2f);
	}
	
	public virtual void Update()
	{
		if (Time.frameCount % 200 == 0)
		{
			GC.Collect();
		}
		if (Time.timeSinceLevelLoad > easyBulletTime)
		{
			setPawnPoint();
			randomNum = UnityEngine.Random.value;
			// Before 50 seconds above 0.6 picks bag 0, 0.3 to 0.6 picks bag 1 and at most 0.3 picks
			// bag 2.
			if (Time.timeSinceLevelLoad < 50f)
			{
				if (randomNum > 0.6f)
				{
					bagID = 0;
				}
				else
				{
					if (randomNum <= 0.6f && randomNum > 0.3f)
					{
						bagID = 1;
					}
					else
					{
						bagID = 2;
					}
				}
				// A roll matching currentBBID - 1 moves to the next bag, wrapping 2 to 0; with
				// currentBBID 2, a roll of 0.5 gives bag 1, shifted to 2.
				if (MenuControl.currentBBID - 1 == bagID)
				{
					if (bagID == 0 || bagID == 1)
					{
						bagID++;
					}
					else
					{
						bagID = 0;
					}
				}
			}
			else
			{
				// From 50 seconds on, values below 0.2 give bag 3, 0.2 up to 0.5 give bag 4, and
				// the rest give bag 5.
				if (randomNum >= 0.2f)
				{
					if (randomNum >= 0.2f && randomNum < 0.5f)
					{
						bagID = 4;
					}
					else
					{
						bagID = 5;
					}
				}
				else
				{
					bagID = 3;
				}
				if (MenuControl.currentBBID - 1 == bagID)
				{
					if (bagID == 3 || bagID == 4)
					{
						bagID += 1;
					}
					else
					{
						bagID = 3;
					}
				}
			}
			Instantiate(itemBag[bagID], pawnPoint + new Vector3(0.5f, 0.5f, 0.5f), itemBag[bagID].rotation);
			easyBulletTime += 56f;
		}
		if (Time.timeSinceLevelLoad > lifeBagTime)
		{
			setPawnPoint();
			bagID = 7;
			Instantiate(itemBag[bagID], pawnPoint + new Vector3(0.5f, 0.5f, 0.5f), itemBag[bagID].rotation);
			lifeBagTime += 49f;
		}
		if (Time.timeSinceLevelLoad <= tankTime)
		{
			return;
		}
		// The tank bag passes only on rank 8, rank 7, or outside adventure mode; otherwise
		// tankTime stays unchanged and the test repeats every frame.
		if (MapSelect.currentRank != 8)
		{
			if (MapSelect.currentRank != 7 && MenuControl.isAdventure)
			{
				return;
			}
		}
		setPawnPoint();
		bagID = 6;
		Instantiate(itemBag[bagID], pawnPoint + new Vector3(0.5f, 0.5f, 0.5f), itemBag[bagID].rotation);
		tankTime += 213f;
	}
	
	public virtual void setPawnPoint()
	{
		// Picks the player's quadrant by sign and moves the point 2 to 3 units in x and 1 to 1.5
		// in z toward the origin, at height 4; Update then adds 0.5 on each axis.
		if (playerTransform.position.x >= 0f)
		{
			if (playerTransform.position.z >= 0f)
			{
				pawnPoint.y = 4f;
				pawnPoint.x = playerTransform.position.x - UnityEngine.Random.Range(2f, 3f);
				pawnPoint.z = playerTransform.position.z - UnityEngine.Random.Range(1f, 1.5f);
			}
			else
			{
				pawnPoint.y = 4f;
				pawnPoint.x = playerTransform.position.x - UnityEngine.Random.Range(2f, 3f);
				pawnPoint.z = playerTransform.position.z + UnityEngine.Random.Range(1f, 1.5f);
			}
		}
		else
		{
			if (playerTransform.position.z >= 0f)
			{
				pawnPoint.y = 4f;
				pawnPoint.x = playerTransform.position.x + UnityEngine.Random.Range(2f, 3f);
				pawnPoint.z = playerTransform.position.z - UnityEngine.Random.Range(1f, 1.5f);
			}
			else
			{
				pawnPoint.y = 4f;
				pawnPoint.x = playerTransform.position.x + UnityEngine.Random.Range(2f, 3f);
				pawnPoint.z = playerTransform.position.z + UnityEngine.Random.Range(1f, 1.5f);
			}
		}
	}
}
