/*
 * Drives one enemy that chases the player: each frame it brakes its rigidbody, pushes it toward
 * the player, turns it to face the player and keeps it on the ground plane. Collisions lower
 * enemyLife by amounts that depend on the other object's tag. Update turns a life below 1 into a
 * single score award, a death particle and a delayed destroy. Start must run first, because it
 * finds the player, both cameras and the components, and spawns an indicator icon that Update
 * moves to the screen edge in the enemy's direction every second frame.
 */
using UnityEngine;

[System.Serializable]
public class enemyControllerGreen : MonoBehaviour {

	Animation animationTarget;
	Rigidbody _rigidbody;
	CapsuleCollider _capsulecollider;
	Transform _transform;
 	/// <summary>
 	/// Set once life drops below 1 or EnemyDie is called; it keeps the first death branch in Update
 	/// to a single run.
 	/// </summary>
 	bool enemyIsDie=false;
	PlayerCollision playerCol;
	GameObject objPlayer;
	Vector3 distanceToPlayer=Vector3.zero;
	Vector3 delta;
	Vector3 tempVector;
	float enemySpeed=1.2f;
	public float enemyLife;
	public Transform enemyHitParticle;
	public Transform dieParticleBlue;

	Camera mainCamera;//绘制摄像机
 	Camera GuiCamera;//UI摄像机
  
 	Vector3 enemySPosition;//屏幕上的引示位置3维
 	float borderHeadX;
 	float borderHeadY;
 	/// <summary>
 	/// Screen height-to-width ratio; comparing it with the slope Krelative shows whether the
 	/// direction from the screen centre crosses the top/bottom edge or the left/right edge.
 	/// </summary>
 	float Kcamera;
 	float Krelative;
  
 	public float headOffset=100;//偏移量
 	public float iconOffset=30;//距离边界的偏移量
 	public GameObject headIcon;
 	public float headIconMaxScale=0.7f;
 	/// <summary>
 	/// Distance band from 0 to 12, recomputed every second frame; each step shrinks the icon by
 	/// 0.03 and moves it 1.5 pixels nearer the edge.
 	/// </summary>
 	int headFactor=8;
 	
 	GameObject headIconInstance;//这个是图片的实例
 	Transform headIconInstanceTr;
 	MeshRenderer headRender;
 	Transform headIconTr;//从这个源头实例化的实例，Tr=Transform
 	
 	float sqrScreenDistance;//相机到敌人距离的平方

 	
	public virtual void Start () {
		animationTarget=gameObject.GetComponentInChildren(typeof (Animation))as Animation;
		// run loops while chasing; die plays once before the object is destroyed.
		animationTarget["run"].wrapMode=WrapMode.Loop;
		animationTarget["die"].wrapMode=WrapMode.Once;
		animationTarget.Stop();
		objPlayer=GameObject.FindWithTag("Player");
		playerCol=(PlayerCollision)objPlayer.GetComponent(typeof (PlayerCollision));
		//相机相关
		mainCamera=GameObject.FindWithTag("MainCamera").GetComponent(typeof (Camera))as Camera;
		GuiCamera=GameObject.FindWithTag("GUICamera").GetComponent(typeof (Camera))as Camera;
		//敌人碰撞器
		_rigidbody=gameObject.GetComponent(typeof (Rigidbody))as Rigidbody;
		_capsulecollider=gameObject.GetComponent(typeof (CapsuleCollider))as CapsuleCollider;
		//敌人位置
		_transform=gameObject.GetComponent(typeof (Transform))as Transform;
		distanceToPlayer=new Vector3(0,0,0);


		//用来实例化图标
		enemyIsDie=false;
		enemySPosition=mainCamera.WorldToScreenPoint(_transform.position);
		sqrScreenDistance=(new Vector2(enemySPosition.x-mainCamera.pixelWidth/2,enemySPosition.y-mainCamera.pixelHeight/2)).sqrMagnitude;
		Kcamera=mainCamera.pixelHeight/mainCamera.pixelWidth;
		
		//下面这一系统是用来实例化头顶图标的
		headIconTr=headIcon.GetComponent(typeof (Transform))as Transform;
		// The icon is a separate object from Spawner, so each path that removes this enemy also
		// hands the icon back through Spawner.Destroy.
		headIconInstance=Spawner.Spawn(headIcon,headIconTr.position,headIconTr.rotation)as GameObject;
		headRender=headIconInstance.GetComponent(typeof (MeshRenderer))as MeshRenderer;
		headIconInstanceTr=headIconInstance.GetComponent(typeof (Transform))as Transform;
		
	}
	
	public virtual void OnCollisionEnter( Collision hit   ) {
		// Contact with the player or a tankBox costs 50 through playerHarm; only player contact
		// also makes the player take damage.
		if(hit.gameObject.tag=="Player")
		{
			playerHarm();
			playerCol.harmFromEnemy();
		}
		else if(hit.gameObject.tag=="tankBox")
		{
			playerHarm();
			
		}
		else if(hit.gameObject.tag=="limit")
		{
			// Later contacts with this limit collider are ignored, letting the enemy pass through
			// it.
			Physics.IgnoreCollision(hit.gameObject.collider,_capsulecollider);
		}
		else if(hit.gameObject.tag=="bullet")
		{
			// A bullet with SimpleBullet deals its harmDegree; without one, the two listed names
			// deal 30 through paodanHarm and anything else deals 8. In every case the bullet is
			// removed afterwards.
			SimpleBullet simpleBullet=hit.gameObject.GetComponent(typeof (SimpleBullet))as SimpleBullet;
			if(simpleBullet)
			{
				enemyLife=enemyLife-simpleBullet.harmDegree;
			}
			else if(hit.gameObject.name=="paodan(Clone)0" || hit.gameObject.name=="paodan(Clone)1")
			{
				paodanHarm();
			}
			else{
				enemyLife=enemyLife-8;
			}
			//在这里生成小红球效果
			if(enemyHitParticle)
				Instantiate(enemyHitParticle,hit.gameObject.transform.position,hit.gameObject.transform.rotation);
			Spawner.Destroy(hit.gameObject);
		}
	}
	public virtual void Update () {
		// Any life under 1, such as 0.5 after fractional damage, counts as dead. Removing the
		// rigidbody makes later frames skip the chase block below.
		if(enemyLife<1 && !enemyIsDie)
		{
			playerCol.addScore(5);
			Destroy(_rigidbody);
			enemyIsDie=true;
			Spawner.Destroy(headIconInstance);
			Instantiate(dieParticleBlue,transform.position+new Vector3(0,1,0),transform.rotation);
		}
		if(enemyIsDie)
		{
			animationTarget.CrossFade("die");
			// Runs every frame while dead; the die cross-fade gets 0.5 s before the object goes.
			Destroy(gameObject,0.5f);
		}
		else{
			animationTarget.CrossFade("run");

		}
		//离开场景的情况下死亡
		if(_transform.position.x>15 || _transform.position.x<-15 || _transform.position.z>15 || _transform.position.z<-15 )
		{
			Destroy(gameObject);
			Spawner.Destroy(headIconInstance);
			playerCol.addScore(5);
		}
		
		//攻击
		distanceToPlayer=objPlayer.transform.position-transform.position;
		if(_rigidbody)
		{
			// A force opposite the current velocity, scaled by deltaTime*1000, acts as a brake, so
			// the push toward the player keeps the enemy from building up speed.
			tempVector=_rigidbody.GetPointVelocity(transform.position)*Time.deltaTime*1000;
			_rigidbody.AddForce(-tempVector.x,-tempVector.y,-tempVector.z);
			_rigidbody.AddForce(distanceToPlayer.normalized*enemySpeed*Time.deltaTime*1000);
			// Face the player, then keep only the yaw so the body stays upright.
			transform.rotation=Quaternion.LookRotation(distanceToPlayer);
			transform.eulerAngles=new Vector3(0,transform.eulerAngles.y,0);
			// While alive, the height is pinned to 0 so physics cannot lift the enemy.
			if(enemyLife>0)
				transform.position=new Vector3(transform.position.x,0,transform.position.z);

		}
		//攻击结束

		//这个部分是实例化的图标游走部分
		if(headIconInstance && Time.frameCount%2==0)
		{
			
			enemySPosition=mainCamera.WorldToScreenPoint(_transform.position);
			sqrScreenDistance=(new Vector2(enemySPosition.x-mainCamera.pixelWidth/2,enemySPosition.y-mainCamera.pixelHeight/2)).sqrMagnitude;
			// Example: a squared distance of 300000 from the screen centre gives headFactor 5, a
			// scale of 0.7-0.15=0.55 and an iconOffset of 30-7.5=22.5; at the cap of 12 the scale
			// is 0.34 and the offset 12.
			headFactor=Mathf.FloorToInt(sqrScreenDistance/60000);
			if(headFactor>12)
			{
				headFactor=12;
			}
			headIconInstanceTr.localScale=(0-headFactor)*new Vector3(0.03f,0.03f,0.03f)+new Vector3(0.7f,0.7f,0.7f);
			iconOffset=(0-headFactor)*1.5f+30;
			Krelative=(enemySPosition.y-mainCamera.pixelHeight/2)/(enemySPosition.x-mainCamera.pixelWidth/2) ;
			// When the enemy is straight above or below the centre the slope has no finite value,
			// so x is fixed at the centre.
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
			
			// The whole-pixel edge point becomes a world point 10 units beyond the UI camera's
			// near plane.
			headIconInstanceTr.position=GuiCamera.ScreenToWorldPoint(new Vector3(borderHeadX,borderHeadY,GuiCamera.nearClipPlane+10));
		}
	}
	/// <summary>
	/// The enemy then plays die and is destroyed, but the first branch in Update, with its score,
	/// icon removal and particle, is skipped because it needs enemyIsDie to be false.
	/// </summary>
	public virtual void EnemyDie () {
		enemyIsDie=true;
	}
	public virtual void playerHarm () {
		enemyLife=enemyLife-50;
	}
	public virtual void bulletHarm (int harmDeg) {
		enemyLife=enemyLife-harmDeg;
	}
	public virtual void paodanHarm () {
		enemyLife=enemyLife-30;
	}
	public virtual void Main () {
		
	}
	
}
