/*
 * Drives a red enemy that chases the player with physics forces and fires projectiles once within
 * separateDis. It also keeps an indicator icon pinned to the screen edge while the enemy is off
 * screen. Start caches components, the player and both cameras, and spawns the icon.
 * OnCollisionEnter and the public harm methods lower enemyLife. Update reads enemyLife to trigger
 * death, picks the run, fire or die behaviour, and moves the icon on every other frame. runswitch
 * and fireStartTime together make the enemy wait about one second after entering fire range before
 * it can run again.
 */
using UnityEngine;
using System;

[Serializable]
public class enemyControllerRed : MonoBehaviour {
	
	private Animation animationTarget;
	private Transform _transform;
	private Vector3 _forward = Vector3.zero;
	private Rigidbody _rigidbody;
	private CapsuleCollider _capsulecollider;
	private Vector3 tempVector;
	private bool enemyIsDie;
	private PlayerCollision playerCol;
	private GameObject objPlayer;
	private Vector3 distanceToPlayer;
	private Vector3 delta  = Vector3.zero;
	private Vector3 lastPosition;
	public int enemyLife = 20;
	private float nextFire = 0.0F;
	public float fireRate = 0.2F;
	public float separateDis;
	private float enemySpeed;
	private bool runswitch=true;
	private float moveSpeed;
	/// <summary>
	/// Holds the last time runswitch was true; Update sets runswitch back to true once more than
	/// one second has passed since then.
	/// </summary>
	float fireStartTime=0;	// wait one second to play run animation
	public Transform fireBall;
	public Transform fireBallPoint;
	public Transform redHitParticle;
	public Transform dieParticleBlue;
	public LayerMask ignoreLayers;
	public float radius = 0;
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
	/// <summary>
	/// Squared pixel distance from the screen centre to the enemy; it drives headFactor, so the
	/// icon shrinks as the enemy moves farther from the centre.
	/// </summary>
	float sqrScreenDistance;

	void Start () 
	{
		animationTarget = (Animation)this.gameObject.GetComponentInChildren(typeof(Animation));
		animationTarget["run"].wrapMode = WrapMode.Loop;
		animationTarget["fire"].wrapMode = WrapMode.Loop;
		animationTarget["fire"].speed = 0.6F;	// 开火动画速度
		animationTarget["die"].wrapMode = WrapMode.Once;
		animationTarget.Stop ();   // 动作开始之前先暂停
		objPlayer = GameObject.FindWithTag("Player");
		playerCol = (PlayerCollision) objPlayer.GetComponent(typeof(PlayerCollision));
		mainCamera = (Camera)GameObject.FindWithTag("MainCamera").GetComponent(typeof(Camera));
		GuiCamera = (Camera)GameObject.FindWithTag("GUICamera").GetComponent(typeof(Camera));	
		_transform = (Transform) this.gameObject.GetComponent(typeof(Transform));
		_rigidbody = (Rigidbody)this.gameObject.GetComponent(typeof(Rigidbody)); 
		_capsulecollider = (CapsuleCollider)this.gameObject.GetComponent(typeof(CapsuleCollider));
		
		// 取得敌人屏幕坐标

		enemySPosition = mainCamera.WorldToScreenPoint(_transform.position);
		sqrScreenDistance = (new Vector2((enemySPosition.x-mainCamera.pixelWidth/2), (enemySPosition.y-mainCamera.pixelHeight/2))).sqrMagnitude;
		Kcamera=mainCamera.pixelHeight/mainCamera.pixelWidth;
		// 图标初始化
		headIconTr = (Transform) headIcon.GetComponent(typeof(Transform));
		// One icon instance is spawned per enemy at the prefab's own pose; it is removed through
		// Spawner when the enemy dies or leaves the arena.
		headIconInstance = Spawner.Spawn(headIcon, 
						 headIconTr.position, 
						 headIconTr.rotation) as GameObject;
		headRender = (MeshRenderer) headIconInstance.GetComponent(typeof(MeshRenderer));
		headIconInstanceTr = (Transform) headIconInstance.GetComponent(typeof(Transform));
		
		distanceToPlayer = Vector3.zero ;
		lastPosition = Vector3.zero ;
		tempVector=Vector3.zero;
		enemyIsDie = false ;
		enemySpeed = 1.2F ;
	}
	
	public void EnemyDie()
	{
		enemyIsDie = true;
	}
	
	/// <summary>
	/// Player and tankBox contact each cost 100 life against a default of 20, so one touch kills;
	/// colliders tagged limit are ignored from then on.
	/// </summary>
	void OnCollisionEnter(Collision hit) {
		// 当被玩家碰到时
		if(hit.gameObject.tag == "Player")
		{
			playerHarm();
			playerCol.harmFromEnemy();
		}
		
		// 当被tankBox碰到时(地刺) 
		if(hit.gameObject.tag == "tankBox")
		{
			playerHarm();
		}  
		// 当碰到限制区域时 无视该碰撞
		if(hit.gameObject.tag == "limit")
		{
			Physics.IgnoreCollision(hit.gameObject.collider, _capsulecollider);
		}

		// 碰撞子弹或者炮弹 
		if(hit.gameObject.tag == "bullet") 
		{
			// A bullet with SimpleBullet deals its harmDegree, objects with either paodan clone
			// name deal 50, and any other bullet-tagged object deals 8; in every case the object
			// is removed through Spawner afterwards.
			SimpleBullet sb = (SimpleBullet) hit.gameObject.GetComponent(typeof(SimpleBullet));
			if(sb)
				enemyLife -= sb.harmDegree;
			else if(hit.gameObject.name == "paodan(Clone)0" || hit.gameObject.name == "paodan(Clone)1" )
				paodanHarm();
			else enemyLife -= 8;  // 地雷伤害
			
			if(redHitParticle)
				Instantiate(redHitParticle, hit.gameObject.transform.position, hit.gameObject.transform.rotation);
			Spawner.Destroy(hit.gameObject);  // 销毁碰撞的子弹
		
		}    
	}
	
	public void playerHarm()
	{
		enemyLife -= 100;  
	}
	
	public void bulletHarm(int harmDeg)
	{
		enemyLife -= harmDeg;
	} 
	
	public void paodanHarm()
	{
		enemyLife -= 50;
	} 
	
	
	void Update () {

		// 生命为0 死掉
		if(enemyLife < 1 && !enemyIsDie)
		{
			playerCol.addScore(20);  
			enemyIsDie = true;
			Spawner.Destroy(headIconInstance); 
			Instantiate(dieParticleBlue, transform.position + new Vector3(0, 1, 0), transform.rotation);
		}
		
		// 超出场景后消失（防止不必要的运算）
		if(_transform.position.x>12 || _transform.position.x<-12 || _transform.position.z>12 || _transform.position.z<-12  )
		{
			Destroy (this.gameObject);	
			Spawner.Destroy(headIconInstance);
			playerCol.addScore(20);  
		}
		

		distanceToPlayer = objPlayer.transform.position - _transform.position ;
		
		if(distanceToPlayer.sqrMagnitude > separateDis*separateDis && !enemyIsDie && runswitch){
			
			animationTarget.CrossFade("run");
			// Pushes against the current velocity, scaled by deltaTime*1000, before adding the
			// chase force toward the player, so the existing motion is countered each frame.
			tempVector=_rigidbody.GetPointVelocity(_transform.position)*Time.deltaTime*1000;
			_rigidbody.AddForce(-tempVector.x,-tempVector.y,-tempVector.z);
			_rigidbody.AddForce(distanceToPlayer.normalized*enemySpeed*Time.deltaTime*1000);
			// Faces the player, then keeps only the yaw; while alive, y is pinned to 0.
			_transform.rotation = Quaternion.LookRotation(distanceToPlayer);
			this.transform.eulerAngles=new Vector3(0,_transform.eulerAngles.y,0);
			if(enemyLife>0)				
				_transform.position=new Vector3(_transform.position.x,0,_transform.position.z); 

		} else if(distanceToPlayer.sqrMagnitude <= separateDis*separateDis && !enemyIsDie) {
			
			// Inside separateDis the fire branch runs whatever runswitch is; clearing runswitch
			// freezes fireStartTime, so the one-second wait below starts here.
			runswitch=false;
			animationTarget.CrossFade("fire");
			tempVector=_rigidbody.GetPointVelocity(_transform.position)*Time.deltaTime*1000;
			_rigidbody.AddForce(-tempVector.x,-tempVector.y,-tempVector.z);
			_rigidbody.AddForce(distanceToPlayer.normalized*enemySpeed*Time.deltaTime*1000);
			_transform.rotation = Quaternion.LookRotation(distanceToPlayer);
			this.transform.eulerAngles=new Vector3(0,_transform.eulerAngles.y,0);
			if(enemyLife>0)
			_transform.position=new Vector3(_transform.position.x,0,_transform.position.z); 
					
			
			// Fires at most once per fireRate seconds: with 0.2, a shot at t=3.1 sets nextFire to
			// 3.3, and the next shot comes on the first frame after that.
			if(Time.timeSinceLevelLoad > nextFire) {
				
				nextFire = Time.timeSinceLevelLoad + fireRate;
				Instantiate(fireBall, fireBallPoint.position, fireBallPoint.rotation);
			}

		} 
		
		else if(enemyIsDie)
		{
			// Reached only once enemyIsDie is set; the 0.3 second delay on Destroy lets the die
			// clip start.
			animationTarget.CrossFade("die");	
			Destroy(this.gameObject, 0.3F);
		}
		

		// 播放run动画
		if (runswitch)
			fireStartTime=Time.timeSinceLevelLoad;
 		// Example: runswitch clears at t=5 and fireStartTime stays 5, so after t=6 runswitch is
 		// true again; if the player is out of range before then, no branch runs and the enemy
 		// stands still.
 		if(Time.timeSinceLevelLoad>fireStartTime+1)
			runswitch=true;
		
		// 图标跟踪敌人
		if(headIconInstance)			
			if(Time.frameCount % 2==0){   // 两帧更新一次（24fps～30fps）提升性能
				// On even frames headFactor = floor(distance²/60000), capped at 12. Example:
				// 300000 gives 5, so the scale is 0.7-0.15=0.55 and iconOffset is 30-7.5=22.5; at
				// the cap the scale is 0.34 and the offset is 12.
				enemySPosition = mainCamera.WorldToScreenPoint(_transform.position);
				sqrScreenDistance = (new Vector2((enemySPosition.x-mainCamera.pixelWidth/2), (enemySPosition.y-mainCamera.pixelHeight/2))).sqrMagnitude;
				headFactor = Mathf.FloorToInt(sqrScreenDistance/60000);
				// 越远 factor越大 
				if(headFactor>12)
					headFactor=headFactor=12;
				headIconInstanceTr.localScale = (0-headFactor)*new Vector3(0.03F,0.03F,0.03F) + new Vector3(0.7F,0.7F,0.7F);
				iconOffset = (0-headFactor)*1.5F + 30;
				// Krelative is the slope of the line from the screen centre to the enemy; only the
				// else branch below uses it.
				Krelative=(enemySPosition.y-mainCamera.pixelHeight/2)/(enemySPosition.x-mainCamera.pixelWidth/2);	
				// 防止分母为0
				
					if(enemySPosition.x==mainCamera.pixelWidth/2) {    // 防止分母为0 不用 if(enemySPosition.x==0)
						// When the enemy is straight above or below the centre, the icon shows
						// only if it is more than headOffset beyond the top or bottom; it is
						// placed at the horizontal centre, iconOffset inside that edge.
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
				// The floored edge point is mapped to world space through the GUI camera at a
				// depth of nearClipPlane+10, so the icon is drawn by that camera.
				headIconInstanceTr.position = GuiCamera.ScreenToWorldPoint( new Vector3(borderHeadX, borderHeadY, GuiCamera.nearClipPlane+10) ) ;
				
			
		}
		

	}  

}
