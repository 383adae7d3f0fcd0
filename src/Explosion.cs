/*
 * Deals one burst of area damage each time the object is enabled. On the first Update after
 * OnEnable, it finds every collider within radius that is not on an ignored layer. Objects tagged
 * enemys are routed by name to their matching controller's paodanHarm. The flag then clears, and
 * the object is destroyed 0.3 seconds later.
 */
using System;
using UnityEngine;

[Serializable]
public class Explosion : MonoBehaviour
{
	/// <summary>
	/// World-space radius of the OverlapSphere query; with the default 3, colliders reaching within
	/// 3 units of tr.position are included.
	/// </summary>
	public float radius = 3f;
	/// <summary>
	/// Layers excluded from the hit test; Update passes the bitwise complement of this mask, so an
	/// empty mask tests every layer.
	/// </summary>
	public LayerMask ignoreLayers;
	
	private Transform tr;
	
	/// <summary>
	/// Arms the single damage pass; OnEnable sets it and Update clears it after one pass, so each
	/// enable hits at most once.
	/// </summary>
	private bool isBomb;
	
	public virtual void OnEnable()
	{
		tr = transform;
		isBomb = true;
	}
	
	public virtual void Update()
	{
		if (isBomb)
		{
			Collider[] colliders = Physics.OverlapSphere(tr.position, radius, ~ignoreLayers.value);
			enemyControllerYellow yellow;
			enemyController controller;
			enemyControllerGreen green;
			enemyControllerRed red;
			enemyControllerBoss boss;
			enemyControllerLeibo leibo;
			TowerLauncher tower;
			int count = 0;
			while (count < colliders.Length)
			{
				Debug.Log(".paodanHarm();");
				// Only objects with the enemys tag are dispatched, and the Towers names are
				// matched inside this same check, so a tower is hit only if it also carries that
				// tag.
				if (colliders[count].gameObject.tag == "enemys")
				{
					// Each name is compared with and without the (Clone) suffix Unity appends to
					// instantiated copies, so both placed and spawned objects match.
					if (colliders[count].gameObject.name == "yellowEnemy" || colliders[count].gameObject.name == "yellowEnemy(Clone)")
					{
						yellow = (enemyControllerYellow)colliders[count].gameObject.GetComponent(typeof(enemyControllerYellow));
						yellow.paodanHarm();
					}
					else if (colliders[count].gameObject.name == "blueEnemy(2)" || colliders[count].gameObject.name == "blueEnemy(2)(Clone)" || colliders[count].gameObject.name == "blueEnemy(3)" || colliders[count].gameObject.name == "blueEnemy(3)(Clone)" || colliders[count].gameObject.name == "blueEnemy(4)" || colliders[count].gameObject.name == "blueEnemy(4)(Clone)")
					{
						controller = (enemyController)colliders[count].gameObject.GetComponent(typeof(enemyController));
						controller.paodanHarm();
					}
					else if (colliders[count].gameObject.name == "purpleEnemy" || colliders[count].gameObject.name == "purpleEnemy(Clone)")
					{
						green = (enemyControllerGreen)colliders[count].gameObject.GetComponent(typeof(enemyControllerGreen));
						green.paodanHarm();
					}
					else if (colliders[count].gameObject.name == "redEnemy" || colliders[count].gameObject.name == "redEnemy(Clone)")
					{
						red = (enemyControllerRed)colliders[count].gameObject.GetComponent(typeof(enemyControllerRed));
						red.paodanHarm();
					}
					else if (colliders[count].gameObject.name == "jianEnemy" || colliders[count].gameObject.name == "jianEnemy(Clone)")
					{
						boss = (enemyControllerBoss)colliders[count].gameObject.GetComponent(typeof(enemyControllerBoss));
						boss.paodanHarm();
					}
					else if (colliders[count].gameObject.name == "leiboEnemy" || colliders[count].gameObject.name == "leiboEnemy(Clone)")
					{
						leibo = (enemyControllerLeibo)colliders[count].gameObject.GetComponent(typeof(enemyControllerLeibo));
						leibo.paodanHarm();
					}
					else if (colliders[count].gameObject.name == "Towers" || colliders[count].gameObject.name == "Towers2" || colliders[count].gameObject.name == "Towers3")
					{
						tower = (TowerLauncher)colliders[count].gameObject.GetComponent(typeof(TowerLauncher));
						tower.paodanHarm();
					}
				}
				count++;
			}
			// Clearing the flag before the delayed destroy keeps the frames in the remaining 0.3
			// seconds from hitting targets again.
			isBomb = false;
			Destroy(gameObject, 0.3f);
		}
	}
}
