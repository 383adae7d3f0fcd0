using System;
using UnityEngine;

[Serializable]
public class ItemControl : MonoBehaviour
{
	public Transform destroyWave;
	
	public AudioClip destroySound;
	
	private float towerFlashRate = 1.5f;
	
	private float bagPawnTime;
	
	private bool isDestroyed;
	
	private float bagLiveTime;
	
	private MeshRenderer towerRender;
	
	private Color colorStart = Color.white;
	
	private Color colorEnd = Color.red;
	
	private float duration = 1f;
	
	private float lerp;
	
	public virtual void OnEnable()
	{
		bagPawnTime = Time.timeSinceLevelLoad;
		towerRender = (MeshRenderer)base.gameObject.GetComponent(typeof(MeshRenderer));
		isDestroyed = false;
		bagLiveTime = 10;
		return;
	}
	
	public virtual void Update()
	{
		// Flashing starts 3 seconds before expiry: with the 10 second life, from 7 to 10 seconds
		// after spawn.
		if (!isDestroyed && !(Time.timeSinceLevelLoad <= bagPawnTime + bagLiveTime - 3f))
		{
			// PingPong over duration 1 at rate 1.5 gives a full white-red-white cycle about every
			// 1.33 seconds.
			lerp = Mathf.PingPong(towerFlashRate * Time.timeSinceLevelLoad, duration) / duration;
			towerRender.material.color = Color.Lerp(colorStart, colorEnd, lerp);
		}
		if (!(Time.timeSinceLevelLoad <= bagPawnTime + bagLiveTime) && !isDestroyed)
		{
			Instantiate(destroyWave, base.transform.position, base.transform.rotation);
			AudioSource.PlayClipAtPoint(destroySound, base.transform.position, 1.2f);
			Destroy(base.gameObject, 0.3f);
			isDestroyed = true;
		}
		return;
	}
}
