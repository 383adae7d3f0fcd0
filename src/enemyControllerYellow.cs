/*
 * Drives a yellow enemy that walks toward the player and rushes at double speed once within
 * rushDistance. It explodes after a bombReady delay or when its life runs out, harming what lies
 * inside bombHitRidus. Update computes a movement delta, handles the explosion, moves the enemy
 * and checks the arena bounds. While the enemy is alive, Update also applies overlap damage and
 * moves the edge icon the same way the red enemy does. Start must run first to cache the player,
 * cameras and icon instance used later.
 */
using UnityEngine;
using System;

[Serializable]
public class enemyControllerYellow : MonoBehaviour {
	
	
	private Animation animationTarget;
	private Transform _transform;
	private bool enemyIsDie;
	private PlayerCollision playerCol;
	private GameObject objPlayer;
	private Vector3 distanceToPlayer;
	private Vector3 delta;
	private Vector3 tempVector;
	/// <summary>
	/// Level time at which the armed bomb goes off; it is only read once isBombReady is true.
	/// </summary>
	private float bombReadyTime;
	 private bool isBombReady = false;
	 /// <summary>
	 /// A single flag covers the whole explosion: after the first player or enemys hit, no other
	 /// collider in the sphere is harmed.
	 /// </summary>
	 private bool isHitPlayer = false;
	 
	 // artiributes from other classes
	 public int enemyLife = 1;
	 public float enemySpeed = 1;
	 public Transform dieParticleYellow;
	 public Transform yellowHitParticle;
	 public float rushDistance;
	 public float bombReady;
	 public float destroyTime;
	 public float bombHitRidus;
	 public LayerMask ignoreLayers;
	 public float radius = 0;
	 public AudioClip bombSound;
	 Camera mainCamera;
	 Camera GuiCamera;
	 Vector3 enemySPosition;
	 float borderHeadX;
	 float borderHeadY;
	 float Kcamera;
	 float Krelative;
	 public float headOffset = 0F;
	 public float iconOffset = 15;
	 public GameObject headIcon;
	 public float headIconMaxScale = 0.7F;
	 int headFactor = 8;	// 离摄像机越近 图标越大
	 GameObject headIconInstance;
	 Transform headIconInstanceTr;
	 MeshRenderer headRender;
	 Transform headIconTr;
	 float sqrScreenDistance;

	// Use this for initialization
	void Start () {
		animationTarget = (Animation)this.gameObject.GetComponentInChildren(typeof(Animation));
		animationTarget["run"].wrapMode = WrapMode.Loop;
		animationTarget["rush"].wrapMode = WrapMode.Loop;
		animationTarget["bomb"].wrapMode = WrapMode.Once;
		animationTarget.Stop ();
		
		objPlayer = GameObject.FindWithTag("Player");
		playerCol = (PlayerCollision) objPlayer.GetComponent(typeof(PlayerCollision));
		mainCamera = (Camera) GameObject.FindWithTag("MainCamera").GetComponent(typeof(Camera));
		GuiCamera = (Camera) GameObject.FindWithTag("GUICamera").GetComponent(typeof(Camera));
		_transform = (Transform) this.gameObject.GetComponent(typeof(Transform));
		
		// 取得敌人屏幕坐标
		enemySPosition = mainCamera.WorldToScreenPoint(_transform.position);
		sqrScreenDistance = (new Vector2((enemySPosition.x-mainCamera.pixelWidth/2), (enemySPosition.y-mainCamera.pixelHeight/2))).sqrMagnitude;
		Kcamera=mainCamera.pixelHeight/mainCamera.pixelWidth;
		// 图标初始化
		headIconTr = (Transform) headIcon.GetComponent(typeof(Transform));
		headIconInstance = Spawner.Spawn(headIcon, 
						 headIconTr.position, 
						 headIconTr.rotation) as GameObject;
		headRender = (MeshRenderer) headIconInstance.GetComponent(typeof(MeshRenderer));
		headIconInstanceTr = (Transform) headIconInstance.GetComponent(typeof(Transform));


		
		distanceToPlayer = Vector3.zero ;

		// Assigning rushDistance here replaces any Inspector value, so the rush always starts
		// within 2.5 units.
		rushDistance = 2.5F ;
		enemyIsDie = false ;
		bombReadyTime = 0 ;
		isBombReady = false ;
		isHitPlayer = false;
	}
	
	public void EnemyDie()
	{
		enemyIsDie = true ;
	}
	
	public void playerHarm()
	{
		enemyLife -= 10 ;  
	}
	
	public void bulletHarm(int harmDeg)
	{
		enemyLife -= harmDeg;
	}
	
	public void paodanHarm()
	{
		enemyLife -= 10 ;
	}
	
	/// <summary>
	/// Spawns the blast particle one unit up and one unit along world z, then scans a sphere of
	/// bombHitRidus on every layer except ignoreLayers. The player gets harmFromEnemy and an enemys
	/// object gets playerHarm, but at most one of them in total.
	/// </summary>
	public void bombHit()
	{		
		Instantiate(dieParticleYellow, _transform.position + new Vector3(0, 1, 1), Quaternion.identity);		
		Collider [] hitColliders = Physics.OverlapSphere(_transform.position, bombHitRidus, ~ignoreLayers.value);    
		PlayerCollision pTemp;
		enemyController eTemp;
		
		foreach (Collider ua in hitColliders)
		{
			if(ua.gameObject.tag == "Player") 
			{
				pTemp = ua.GetComponent<PlayerCollision>();  // 用C#这样更好
				if(pTemp && !isHitPlayer)
				{
					isHitPlayer = true;
					pTemp.harmFromEnemy();  // isHitPlayer控制只伤害一次
				}
			} 
			else if(ua.gameObject.tag == "enemys") 
			{
				eTemp = ua.GetComponent<enemyController>();
				if(eTemp && !isHitPlayer)
				{
					isHitPlayer = true;
					eTemp.playerHarm();
				}

			}
			else {}
		} //end of foreach
 
	}
	
	
	// Update is called once per frame
	void Update () {
		if(!enemyIsDie) 
		{
			distanceToPlayer = objPlayer.transform.position - _transform.position ;
			
			// run 
			if(distanceToPlayer.sqrMagnitude > rushDistance*rushDistance)
			{
				// Outside rushDistance the enemy walks toward the player at enemySpeed units per
				// second.
				_transform.rotation = Quaternion.LookRotation(distanceToPlayer);
				delta = distanceToPlayer.normalized*enemySpeed*Time.deltaTime ;
				
				// 播放 run 动画
				animationTarget.CrossFade("run");
			}
			else
			{
					
				// rush
				if(!isBombReady)
				{
					// The timer is armed only once, and leaving rush range later does not cancel
					// it. Example: with bombReady 1.5 armed at t=10, the bomb goes off on the
					// first frame after t=11.5.
					bombReadyTime = Time.timeSinceLevelLoad + bombReady;
					isBombReady = true;
				}
				
				_transform.rotation = Quaternion.LookRotation(distanceToPlayer);
				// Rush speed is twice enemySpeed.
				delta = distanceToPlayer.normalized*2*enemySpeed*Time.deltaTime ;
				
				animationTarget.CrossFade("rush");
			}
		} // end of if(!enemyIsDie) 
		// bomb
		
		if(enemyLife < 1 || (isBombReady && Time.timeSinceLevelLoad > bombReadyTime ))
		{
			// enemyIsDie keeps the explosion, the score of 5, the sound at volume 0.6 and bombHit
			// to a single run; the object is removed destroyTime seconds later.
			if(!enemyIsDie)
			{
				Spawner.Destroy(headIconInstance);
				enemyIsDie = true;
				animationTarget.CrossFade("bomb") ;
				delta = Vector3.zero ;
				playerCol.addScore(5);
				if(bombSound)
					AudioSource.PlayClipAtPoint(bombSound, _transform.position, 0.6F);
				bombHit();
				Destroy(this.gameObject , destroyTime);
			}
		}
		

		// 向目标移动
		delta.y = 0 ;
		// Vertical movement is dropped; once dead, delta stays zero because the branches that set
		// it are skipped.
		_transform.Translate(delta, Space.World);
		
		// 超出场景后消失（放置不必要的敌对方计算）
		if(_transform.position.x>12 || _transform.position.x<-12 || _transform.position.z>12 || _transform.position.z<-12  )
		{
				// Leaving the square of ±12 on x or z removes the enemy and its icon, and still
				// adds 5 to the score.
				Destroy (this.gameObject);	  // 距离过远销毁
				Spawner.Destroy(headIconInstance);
				playerCol.addScore(5);
		}

		// A dead enemy skips contact damage and icon updates.
		if(enemyIsDie)
			return;
			
		// The sphere is raised 0.45 units and checked every frame, so a player or tankBox inside
		// it costs 10 life on each frame of overlap.
		Collider[] hitColliders = Physics.OverlapSphere(_transform.position+new Vector3(0,0.45F,0), radius, ~ignoreLayers.value); ////注意偏移
		
		foreach (Collider ua in hitColliders){			
			if(ua.gameObject.tag == "bullet")	// 如果被子弹碰到				
			{
				// Each bullet costs 10 life through paodanHarm; a hit particle is spawned at the
				// bullet before it is removed.
				paodanHarm();				
				Transform _hitColliderTransform = (Transform) ua.gameObject.GetComponent(typeof(Transform));
				Instantiate(yellowHitParticle, _hitColliderTransform.position, _hitColliderTransform.rotation);
				Spawner.Destroy(ua.gameObject);

				
			}
			else if(ua.gameObject.tag == "Player") 
			{
				playerHarm();				
			} 
			
			else if(ua.gameObject.tag == "tankBox")
			{
				playerHarm();
			}
			else {}
		}// end of for
		
		// 图标跟踪敌人
		if(headIconInstance)			
			if(Time.frameCount % 2==0){   // 两帧更新一次（24fps～30fps）提升性能
				// Same edge-icon placement as the red enemy: scale and inset shrink as headFactor
				// grows to its cap of 12, the slope against Kcamera picks the top/bottom or
				// left/right edge, and the result is floored and mapped through the GUI camera.
				enemySPosition = mainCamera.WorldToScreenPoint(_transform.position);
				sqrScreenDistance = (new Vector2((enemySPosition.x-mainCamera.pixelWidth/2), (enemySPosition.y-mainCamera.pixelHeight/2))).sqrMagnitude;
				headFactor = Mathf.FloorToInt(sqrScreenDistance/60000);
				// 越远 factor越大 
				if(headFactor>12)
					headFactor= 12;
				headIconInstanceTr.localScale = (0-headFactor)*new Vector3(0.03F,0.03F,0.03F) + new Vector3(0.7F,0.7F,0.7F);
				iconOffset = (0-headFactor)*1.5F + 30;
				Krelative=(enemySPosition.y-mainCamera.pixelHeight/2)/(enemySPosition.x-mainCamera.pixelWidth/2);	
				// 防止分母为0
				
					if(enemySPosition.x==mainCamera.pixelWidth/2) {    // 防止分母为0 不用 if(enemySPosition.x==0)
						headRender.enabled=enemySPosition.y>mainCamera.pixelHeight+headOffset || enemySPosition.y<0-headOffset;
						if(enemySPosition.y>mainCamera.pixelHeight+headOffset)
							borderHeadY=mainCamera.pixelHeight-iconOffset;
						if(enemySPosition.y<0-headOffset)
							borderHeadY=0+iconOffset;
						borderHeadX=mainCamera.pixelWidth/2;
						
					} else 						
						// if enemy position is outside
						if((Krelative>=Kcamera || Krelative<=-Kcamera) && enemySPosition.y>mainCamera.pixelHeight+headOffset ) {
							headRender.enabled=true;
							borderHeadX=mainCamera.pixelWidth*0.5F+mainCamera.pixelHeight*0.5F/Krelative;
							borderHeadY=mainCamera.pixelHeight-iconOffset;     
	
						}
						else if((Krelative>=Kcamera || Krelative<=-Kcamera) && enemySPosition.y<0-headOffset ) {
							headRender.enabled=true;
							borderHeadX=mainCamera.pixelWidth*0.5F-mainCamera.pixelHeight*0.5F/Krelative;
							borderHeadY=0+iconOffset;     
	
						}
						else if((Krelative<Kcamera && Krelative>-Kcamera) && enemySPosition.x>mainCamera.pixelWidth+headOffset ) {
							headRender.enabled=true;
							borderHeadX=mainCamera.pixelWidth-iconOffset;
							borderHeadY=mainCamera.pixelHeight*0.5F+mainCamera.pixelWidth*0.5F*Krelative;     
	
						}
						else if((Krelative<Kcamera && Krelative>-Kcamera) && enemySPosition.x<0-headOffset ) {
							headRender.enabled=true;
							borderHeadX=0+iconOffset;
							borderHeadY=mainCamera.pixelHeight*0.5F-mainCamera.pixelWidth*0.5F*Krelative;     
	
						}
						else
							headRender.enabled=false;		
				// Mathf.FloorToInt返回小于或等于 f 的最大的整数
				borderHeadX = Mathf.FloorToInt(borderHeadX);
				borderHeadY = Mathf.FloorToInt(borderHeadY);			
				headIconInstanceTr.position = GuiCamera.ScreenToWorldPoint( new Vector3(borderHeadX, borderHeadY, GuiCamera.nearClipPlane+10) ) ;
				
			
		}
	}  // end of update	


}
