using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A pool. Destroy deactivates an object that Spawn made and keeps it for reuse; Spawn reactivates
/// a kept one, so its OnEnable runs again, or instantiates a new one. An object Spawn did not make
/// is destroyed.
/// </summary>
public static class Spawner
{
	static Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
	static Dictionary<GameObject, Stack<GameObject>> kept = new Dictionary<GameObject, Stack<GameObject>>();

	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		Stack<GameObject> pool;
		if (kept.TryGetValue(prefab, out pool))
		{
			while (pool.Count > 0)
			{
				GameObject obj = pool.Pop();
				if (!obj)
				{
					prefabOf.Remove(obj);
					continue;
				}
				obj.transform.position = position;
				obj.transform.rotation = rotation;
				obj.SetActiveRecursively(true);
				return obj;
			}
		}
		GameObject made = (GameObject)Object.Instantiate(prefab, position, rotation);
		prefabOf[made] = prefab;
		return made;
	}

	public static void Destroy(GameObject obj)
	{
		GameObject prefab;
		if (!prefabOf.TryGetValue(obj, out prefab))
		{
			Object.Destroy(obj);
			return;
		}
		if (!obj.active)
			return;
		obj.SetActiveRecursively(false);
		if (!kept.ContainsKey(prefab))
			kept[prefab] = new Stack<GameObject>();
		kept[prefab].Push(obj);
	}
}
