/*
 * Drives an enemy that chases the player and, on a fixed cooldown, attacks when the player is
 * close: it plays the fire animation, marks the player's ground position and, after a delay,
 * spawns leiBall there. Movement, collision damage, death and the screen-edge indicator icon work
 * much as in enemyControllerGreen, with different damage amounts and a score of 50. Start must run
 * before Update and TurnToRun, because it sets the attack timing, finds the player and cameras,
 * and spawns the icon.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class enemyControllerLeibo : MonoBehaviour {

	Animation animationTarget;
	Transform _transform;
	Rigidbody _rigidbody;
	CapsuleCollider _capsulecollider;
	
	bool enemyIsDie=false;
  
	PlayerCollision playerCol;
	GameObject objPlayer;
	Vector3 distanceToPlayer;
	Vector3 tempVector;
	Vector3 lastPosition;
	float enemySpeed;
	/// <summary>
	/// Level time of the next attack check. It falls coldDownTime after Start and advances by
	/// coldDownTime each time it passes, whether or not the player is in range; with 4 the checks
	/// come 4 s after Start and then every 4 s.
	/// </summary>
	float nextLeiboTime=0;
	public float coldDownTime=4;
	/// <summary>
	/// True from the start of an attack until TurnToRun ends it; Update uses it to choose fire over
	/// run.
	/// </summary>
	bool isFireAni=false;
	/// <summary>
	/// Delay between sampling the player's position and spawning leiBall at that point.
	/// </summary>
	public float locationTime=0.8f;
	//控制生命值
	public int enemyLife=20;
	/// <summary>
	/// Attack radius; its square is compared with the squared distance to the player.
	/// </summary>
	public float separateDis;//设置追踪跟攻击的间隔
	public float fireAnimationSpeed;
	public Transform leiBall;
	public  ParticleEmitter leiqiu;
	float fireRate;//攻击动画的速率
	public Transform redHitParticle;
	public Transform dieParticleBlue;
	public LayerMask ignoreLayers;

	//ICON-----------
	
	Camera mainCamera;//绘制摄像机
 	Camera GuiCamera;//UI摄像机
  
 	Vector3 enemySPosition;//屏幕上的引示位置3维
 	float borderHeadX;
 	float borderHeadY;
 	float Kcamera;
 	float Krelative;
  
 	public float headOffset;//偏移量
 	/// <summary>
 	/// The initial 15 lasts only until the first icon update, which recomputes it from headFactor.
 	/// </summary>
 	public float iconOffset=15;//距离边界的偏移量
 	public GameObject headIcon;
 	public float headIconMaxScale=0.7f;
 	int headFactor=8;
 	
 	GameObject headIconInstance;//这个是图片的实例
 	Transform headIconInstanceTr;
 	MeshRenderer headRender;
 	Transform headIconTr;//从这个源头实例化的实例，Tr=Transform
 	
 	float sqrScreenDistance;//相机到敌人距离的平方
//ICON-----------
    public virtual void Start () {
    	
		animationTarget=this.gameObject.GetComponentInChildren(typeof (Animation))as Animation;
		animationTarget["run"].wrapMode=WrapMode.Loop;
		animationTarget["fire"].wrapMode=WrapMode.Loop;
		// fire loops at fireAnimationSpeed, and fireRate below scales with its inverse.
		animationTarget["fire"].speed=fireAnimationSpeed;
		animationTarget["die"].wrapMode=WrapMode.Once;
		animationTarget.Stop();
		
		objPlayer=GameObject.FindWithTag("Player");
		playerCol=(PlayerCollision)objPlayer.GetComponent(typeof (PlayerCollision));
		//下面是icon相关部分
		mainCamera=GameObject.FindWithTag("MainCamera").GetComponent(typeof (Camera))as Camera;
		GuiCamera=GameObject.FindWithTag("GUICamera").GetComponent(typeof (Camera))as Camera;
		//end
		
		nextLeiboTime=Time.timeSinceLevelLoad+coldDownTime;
		_transform=this.gameObject.GetComponent(typeof (Transform))as Transform;
		
		_rigidbody=this.gameObject.GetComponent(typeof (Rigidbody))as Rigidbody;
		_capsulecollider=this.gameObject.GetComponent(typeof (CapsuleCollider))as CapsuleCollider;

		//下面是初始化icon成分
		enemySPosition=mainCamera.WorldToScreenPoint(_transform.position);
		sqrScreenDistance=(new Vector2(enemySPosition.x-mainCamera.pixelWidth/2,enemySPosition.y-mainCamera.pixelHeight/2)).sqrMagnitude;
		Kcamera=mainCamera.pixelHeight/mainCamera.pixelWidth;
		
		//下面这一系统是用来实例化头顶图标的
		headIconTr=headIcon.GetComponent(typeof (Transform))as Transform;
		headIconInstance=Spawner.Spawn(headIcon,headIconTr.position,headIconTr.rotation)as GameObject;
		headRender=headIconInstance.GetComponent(typeof (MeshRenderer))as MeshRenderer;
		headIconInstanceTr=headIconInstance.GetComponent(typeof (Transform))as Transform;
		//icon部分初始化完毕
		
		distanceToPlayer=new Vector3(0,0,0);
		lastPosition=Vector3.zero;
		tempVector=Vector3.zero;
		enemyIsDie=false;
		enemySpeed=1;
		leiqiu.emit=true;
		// Length of the fire phase in seconds; a fireAnimationSpeed of 2 gives about 0.667 s.
		fireRate=(1.3333334f)/fireAnimationSpeed;
		
	}
	
	public virtual void OnCollisionEnter( Collision hit   ) { 
		// Player contact and a tankBox each cost 20, and only player contact also hurts the
		// player; the listed bullet names cost 100, other bullets 8 and SimpleBullet bullets their
		// harmDegree.
		if(hit.gameObject.tag=="Player")
		{
			playerHarm();
			playerCol.harmFromEnemy();
		}
		else if(hit.gameObject.tag=="tankBox")
		{
			enemyLife=enemyLife-20;
		}
		else if(hit.gameObject.tag=="limit")
		{
			// Later contacts with this limit collider are ignored so the enemy passes through it.
			Physics.IgnoreCollision(hit.gameObject.collider,_capsulecollider);
		}
		else if(hit.gameObject.tag=="bullet")
		{
			SimpleBullet simpleBullet=hit.gameObject.GetComponent(typeof (SimpleBullet))as SimpleBullet;
			if(simpleBullet)
			{
				enemyLife-=simpleBullet.harmDegree;
			}
			else if(hit.gameObject.name=="paodan(Clone)0" || hit.gameObject.name=="paodan(Clone)1")
			{
				paodanHarm();
			}
			else{
				enemyLife-=8;
			}
			//在这里生成小红球效果
			if(redHitParticle)
				Instantiate(redHitParticle,hit.gameObject.transform.position,hit.gameObject.transform.rotation);
			Spawner.Destroy(hit.gameObject);
		}
	}
	 
	public virtual void Update () {
	  	// The first death branch runs once: 50 points, icon returned, particle spawned. The
	  	// rigidbody is kept, so the chase forces below still act until the object is destroyed,
	  	// and only the height pin stops.
	  	if(enemyLife<1 && !enemyIsDie)
		{
			playerCol.addScore(50);
			enemyIsDie=true;
			Spawner.Destroy(headIconInstance);
			Instantiate(dieParticleBlue,transform.position+new Vector3(0,1,0),transform.rotation);
		}
		//死亡状态的开头检测
		//死亡检测部分要放在其他迭代函数的前边
		//离开场景的情况下死亡
		if(Mathf.Abs(_transform.position.x)>15 || Mathf.Abs(_transform.position.z)>15)
		{
			playerCol.addScore(50);
			Spawner.Destroy(headIconInstance);
			Destroy(gameObject);
		}
		
		//行为态检测
		distanceToPlayer=objPlayer.transform.position-_transform.position;
		// The velocity brake and the push toward the player run every frame, including while
		// dying.
		tempVector=_rigidbody.GetPointVelocity(_transform.position)*Time.deltaTime*1000;
		_rigidbody.AddForce(-tempVector.x,-tempVector.y,-tempVector.z);
		_rigidbody.AddForce(distanceToPlayer.normalized*enemySpeed*Time.deltaTime*1000);
		_transform.rotation=Quaternion.LookRotation(distanceToPlayer);
		transform.eulerAngles=new Vector3(0,_transform.eulerAngles.y,0);
		if(enemyLife>0)
			_transform.position=new Vector3(_transform.position.x,0,_transform.position.z);

		if(!enemyIsDie)
		{
			// Once per cooldown: if the player is within separateDis, switch to fire and start
			// TurnToRun; out of range, that turn passes without an attack.
			if(Time.timeSinceLevelLoad>nextLeiboTime)
			{
				nextLeiboTime+=coldDownTime;
				if(distanceToPlayer.sqrMagnitude<=separateDis*separateDis)
				{
					isFireAni=true;
					StartCoroutine(TurnToRun());
				}
			}
			if(isFireAni)
			{
				animationTarget.CrossFade("fire");
			}
			else{
				animationTarget.CrossFade("run");
			}

		}else{
			// While dead, no new attacks start, and die cross-fades for 0.3 s before removal.
			animationTarget.CrossFade("die");
			Destroy(gameObject,0.3f);
		}

		
		//这个部分是实例化的图标游走部分
		if(headIconInstance && Time.frameCount%2==0)
		{
			
			enemySPosition=mainCamera.WorldToScreenPoint(_transform.position);
			sqrScreenDistance=(new Vector2(enemySPosition.x-mainCamera.pixelWidth/2,enemySPosition.y-mainCamera.pixelHeight/2)).sqrMagnitude;
			// Example: a squared distance of 800000 gives 13, which is capped to 12, for a scale
			// of 0.34 and an iconOffset of 12.
			headFactor=Mathf.FloorToInt(sqrScreenDistance/60000);
			if(headFactor>12)
			{
				headFactor=12;
			}
			headIconInstanceTr.localScale=(0-headFactor)*new Vector3(0.03f,0.03f,0.03f)+new Vector3(0.7f,0.7f,0.7f);
			iconOffset=(0-headFactor)*1.5f+30;
			Krelative=(enemySPosition.y-mainCamera.pixelHeight/2)/(enemySPosition.x-mainCamera.pixelWidth/2) ;
			if(enemySPosition.x==mainCamera.pixelWidth/2)
			{
				headRender.enabled=enemySPosition.y>mainCamera.pixelHeight+headOffset || enemySPosition.y<0-headOffset;
				if(enemySPosition.y>mainCamera.pixelHeight+headOffset)
				{
					borderHeadY=mainCamera.pixelHeight-iconOffset;
				}
				if(enemySPosition.y<0-headOffset)
				{
					borderHeadY=0+iconOffset;
				}
				borderHeadX=mainCamera.pixelWidth/2;
			}
			else if(Krelative>=Kcamera || Krelative<=-Kcamera)//这里是相机的两个对角线
			{
				if(enemySPosition.y>mainCamera.pixelHeight+headOffset)
				{
					headRender.enabled=true;
					// Top or bottom edge: x is shifted from the centre by half the height divided
					// by the slope.
					borderHeadX=mainCamera.pixelWidth*0.5f+mainCamera.pixelHeight*0.5f/Krelative;
					borderHeadY=mainCamera.pixelHeight-iconOffset;
					
				}
				else if(enemySPosition.y<0-headOffset)
				{
					headRender.enabled=true;
					borderHeadX=mainCamera.pixelWidth*0.5f-mainCamera.pixelHeight*0.5f/Krelative;
					borderHeadY=0+iconOffset;
				}else{
					headRender.enabled=false;
				}
			}
			else if(Krelative<Kcamera && Krelative>-Kcamera)
			{
				if(enemySPosition.x>mainCamera.pixelWidth+headOffset)
				{
					headRender.enabled=true;
					// Left or right edge: y is shifted from the centre by half the width times the
					// slope.
					borderHeadX=mainCamera.pixelWidth-iconOffset;
					borderHeadY=mainCamera.pixelHeight*0.5f+mainCamera.pixelWidth*0.5f*Krelative;
				}
				else if(enemySPosition.x<0-headOffset)
				{
					headRender.enabled=true;
					borderHeadX=0+iconOffset;
					borderHeadY=mainCamera.pixelHeight*0.5f-mainCamera.pixelWidth*0.5f*Krelative;
				}else{
					headRender.enabled=false;
				}
			}
			else
			{
				headRender.enabled=false;
			}
			borderHeadX=Mathf.FloorToInt(borderHeadX);
			borderHeadY=Mathf.FloorToInt(borderHeadY);
			
			// The edge point in whole pixels is placed 10 units beyond the UI camera's near plane.
			headIconInstanceTr.position=GuiCamera.ScreenToWorldPoint(new Vector3(borderHeadX,borderHeadY,GuiCamera.nearClipPlane+10));
		}
	}
	/// <summary>
	/// This skips the score, icon removal and particle branch in Update, which needs enemyIsDie to
	/// be false.
	/// </summary>
	public virtual void EnemyDie () {
		enemyIsDie=true;
	}
	public virtual void playerHarm () {
		enemyLife-=20;
		
	}
	public virtual void bulletHarm (int harmDeg) {
		enemyLife-=harmDeg;
		
	}
	public virtual void paodanHarm () {
		// At the default enemyLife of 20, one such hit is enough to kill, as is one player or
		// tankBox contact.
		enemyLife-=100;
		
	}
	/// <summary>
	/// Ends the fire phase after fireRate seconds, then fixes the player's position at height 0
	/// and, locationTime later, spawns leiBall at that fixed point rather than where the player is
	/// by then. Example: a fireRate of 0.667 and a locationTime of 0.8 place the spawn about 1.47 s
	/// after the attack began.
	/// </summary>
	public virtual IEnumerator TurnToRun () {

		yield return new WaitForSeconds(fireRate);
		isFireAni=false;
		lastPosition=new Vector3(objPlayer.transform.position.x,0,objPlayer.transform.position.z);
		yield return new WaitForSeconds(locationTime); 
		Instantiate(leiBall,lastPosition,leiBall.rotation);

	}
	public virtual void Main () {
		
	}
	
}
