/*
 * Gives an item a ten-second lifetime. During its last three seconds, its material color pulses
 * between white and red. When time runs out, it spawns destroyWave, plays destroySound and
 * destroys itself 0.3 seconds later. isDestroyed stops both the flash and the expiry once expiry
 * has run.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemControl : MonoBehaviour
{
	public Transform destroyWave;
	
	public AudioClip destroySound;
	
	private float bagFlashRate = 1.5f;
	
	private float bagPawnTime;
	
	private bool isDestroyed;
	
	private float bagLiveTime;
	
	private MeshRenderer bagRender;
	
	private Color colorStart = Color.white;
	
	private Color colorEnd = Color.red;
	
	private float duration = 1f;
	
	private float lerp;
	
	public virtual void OnEnable()
	{
		bagPawnTime = Time.timeSinceLevelLoad;
		bagRender = (MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer));
		isDestroyed = false;
		bagLiveTime = 10;
	}
	
	public virtual void Update()
	{
		if (!isDestroyed && Time.timeSinceLevelLoad > bagPawnTime + bagLiveTime - 3f)
		{
			// PingPong over duration 1, driven at rate 1.5, gives one full white-red-white cycle
			// every 2 / 1.5 ≈ 1.33 seconds.
			lerp = Mathf.PingPong(bagFlashRate * Time.timeSinceLevelLoad, duration) / duration;
			bagRender.material.color = Color.Lerp(colorStart, colorEnd, lerp);
		}
		if (Time.timeSinceLevelLoad > bagPawnTime + bagLiveTime && !isDestroyed)
		{
			Instantiate(destroyWave, transform.position, transform.rotation);
			AudioSource.PlayClipAtPoint(destroySound, transform.position, 1.2f);
			Destroy(gameObject, 0.3f);
			isDestroyed = true;
		}
	}
}
