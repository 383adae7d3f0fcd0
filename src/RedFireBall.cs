/*
 * Enemy fireball that flies forward at speed, or stays in place when speed is not positive, and
 * disappears after lifeTime seconds. On each frame until it has hit, it looks for the Player tag
 * within radius. A moving ball is destroyed and harms the player at once; a stationary one harms
 * after 0.2 seconds and lingers for 0.5 seconds.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class RedFireBall : MonoBehaviour
{
	public float speed = 5.0f;
	public float lifeTime = 1.5f;
	public GameObject explosionPrefab;
	private float bornTime;
	private PlayerCollision objPlayer;
	private Transform tr;
	private bool isHit = false;
    public LayerMask ignoreLayers;
    public float radius;
	// Use this for initialization
	public void OnEnable()
	{
		tr = (Transform)this.gameObject.GetComponent (typeof(Transform));
		bornTime = Time.timeSinceLevelLoad;
        // Looked up on each enable, so an object tagged Player must exist when the fireball
        // appears.
        objPlayer = (PlayerCollision)GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCollision));
	}

	// Update is called once per frame
	public void Update()
	{
		if (Time.timeSinceLevelLoad >= bornTime + lifeTime) {
			Destroy (this.gameObject);
		} else {
			if (speed > 0) {
				tr.position = tr.position + tr.forward * speed * Time.deltaTime;
			} else {
			}
		}

        if (isHit == false)
        {
            foreach (Collider col in Physics.OverlapSphere(tr.position, radius, ~ignoreLayers.value))
            {
                if (col.gameObject.tag == "Player")
                {
                    if (speed > 0)
                    {
                        Destroy(this.gameObject);
                        objPlayer.harmFromEnemy();
                    }
                    else
                    {
                        Destroy(this.gameObject, 0.5f);
                        StartCoroutine(delayHarm());
                    }

                    // Keeps the stationary ball, which survives another 0.5 seconds, from harming
                    // again on later frames.
                    isHit = true;

                    if (explosionPrefab)
                        Instantiate(explosionPrefab, tr.position, tr.rotation);
                }
                else
                {
                }
            }
        }
        
        
	}
    // IEnumerator to harm player after a short delay
    public IEnumerator delayHarm()
    {
        yield return new WaitForSeconds(0.2f);
        objPlayer.harmFromEnemy();
    }

}
