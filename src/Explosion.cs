using System;
using UnityEngine;

[Serializable]
public class Explosion : MonoBehaviour
{
	public float radius = 3f;
	public LayerMask ignoreLayers;
	
	private Transform tr;
	
	private bool isBomb;
	
	public virtual void OnEnable()
	{
		tr = base.transform;
		isBomb = true;
		return;
	}
	
	public virtual void Update()
	{
		// isBomb makes the damage pass run only in the first Update after enabling, so each target
		// is harmed once per enable.
		if (isBomb)
		{
			// The mask is inverted so ignoreLayers lists layers to skip; with no layers set, every
			// layer is hit.
			Collider[] array = Physics.OverlapSphere(tr.position, radius, ~ignoreLayers.value);
			enemyControllerYellow yellow;
			enemyController controller;
			enemyControllerGreen green;
			enemyControllerRed red;
			enemyControllerBoss boss;
			enemyControllerLeibo leibo;
			TowerLauncher tower;
			int count = 0;
			Collider[] array2 = array;
			int num = array2.Length;
			while (count < num)
			{
				Debug.Log(".paodanHarm();");
				// Targets are matched by tag and then by exact object name, including the
				// "(Clone)" suffix Unity adds to instantiated copies; a renamed prefab gets no
				// damage.
				if (array2[count].gameObject.tag == "enemys")
				{
					// A collider whose object has the matching name but lacks the expected
					// controller component throws here.
					if (array2[count].gameObject.name == "yellowEnemy" || array2[count].gameObject.name == "yellowEnemy(Clone)")
					{
						yellow = (enemyControllerYellow)array2[count].gameObject.GetComponent(typeof(enemyControllerYellow));
						yellow.paodanHarm();
					}
					else if (array2[count].gameObject.name == "blueEnemy(2)" || array2[count].gameObject.name == "blueEnemy(2)(Clone)" || array2[count].gameObject.name == "blueEnemy(3)" || array2[count].gameObject.name == "blueEnemy(3)(Clone)" || array2[count].gameObject.name == "blueEnemy(4)" || array2[count].gameObject.name == "blueEnemy(4)(Clone)")
					{
						controller = (enemyController)array2[count].gameObject.GetComponent(typeof(enemyController));
						controller.paodanHarm();
					}
					else if (array2[count].gameObject.name == "purpleEnemy" || array2[count].gameObject.name == "purpleEnemy(Clone)")
					{
						green = (enemyControllerGreen)array2[count].gameObject.GetComponent(typeof(enemyControllerGreen));
						green.paodanHarm();
					}
					else if (array2[count].gameObject.name == "redEnemy" || array2[count].gameObject.name == "redEnemy(Clone)")
					{
						red = (enemyControllerRed)array2[count].gameObject.GetComponent(typeof(enemyControllerRed));
						red.paodanHarm();
					}
					else if (array2[count].gameObject.name == "jianEnemy" || array2[count].gameObject.name == "jianEnemy(Clone)")
					{
						boss = (enemyControllerBoss)array2[count].gameObject.GetComponent(typeof(enemyControllerBoss));
						boss.paodanHarm();
					}
					else if (array2[count].gameObject.name == "leiboEnemy" || array2[count].gameObject.name == "leiboEnemy(Clone)")
					{
						leibo = (enemyControllerLeibo)array2[count].gameObject.GetComponent(typeof(enemyControllerLeibo));
						leibo.paodanHarm();
					}
					else if (array2[count].gameObject.name == "Towers" || array2[count].gameObject.name == "Towers2" || array2[count].gameObject.name == "Towers3")
					{
						// Towers carry the "enemys" tag too, so the blast harms them through the
						// same branch.
						tower = (TowerLauncher)array2[count].gameObject.GetComponent(typeof(TowerLauncher));
						tower.paodanHarm();
					}
				}
				count++;
			}
			isBomb = false;
			// Clearing isBomb first keeps the 0.3 second delay before destruction from repeating
			// damage.
			Destroy(base.gameObject, 0.3f);
		}
		return;
	}
}
