/*
 * Drives a boss enemy with two chase phases and an off-screen marker. Start caches components,
 * records the starting life as maxEnemyLife and hides the daoguang object. Collisions lower
 * enemyLife, and Update reads it each frame to pick a phase. Above three quarters of the start,
 * the boss chases at base speed; at or below that, daoguang is shown once and the chase force
 * doubles; at 0 or below, it plays die and is removed after 0.5 s. Dropping below 1 or leaving the
 * ±15 square adds 30 score; the marker code pins an arrow to the screen edge facing the boss.
 */
using UnityEngine;

[System.Serializable]
public class enemyControllerBoss : MonoBehaviour
{
    private Animation animationTarget;
    private Transform _transform;
    private Rigidbody _rigidbody;
    private CapsuleCollider _capsulecollider;
    private bool enemyIsDie = false;
    private bool isBroken = false;
    private PlayerCollision playerCol;
    private GameObject objPlayer;
    private Vector3 distanceToPlayer = Vector3.zero;
    private Vector3 delta = Vector3.zero;
    /// <summary>
    /// Damping vector: the body's velocity scaled by deltaTime*1000, pushed back negated each frame
    /// before the chase force.
    /// </summary>
    private Vector3 tempVector;        // 用来计算代理直接作用力转化成的反向力
    private Vector3 lastPosition = Vector3.zero;
    private float nextFire;
    /// <summary>
    /// A float life, so damage values combine freely; maxEnemyLife copies it in Start, so the
    /// inspector value sets the phase threshold (20 gives 15).
    /// </summary>
    public float enemyLife = 20;
    public GameObject daoguang;
    public Transform redHitParticle;
    public Transform dieParticleBlue;
    public LayerMask ignoreLayers;
    public float radius;    // 紧挨敌人的射线查询半径
    public float separateDis;    // 分开两个紧挨敌人的距离
	private	Camera mainCamera;
    private	Camera GuiCamera;
    private Vector3 enemySPosition;
    private float borderHeadX;
    private float borderHeadY;
    private float Kcamera;
    private float Krelative;
    public float headOffset = 0;
    public float iconOffset = 15;
    public GameObject headIcon;
    public float headIconMaxScale = 0.7f;
    /// <summary>
    /// Band from 0 to 12, taken from the squared screen distance; it sets the marker's size and its
    /// inset from the edge.
    /// </summary>
    private int headFactor = 8;
    private GameObject headIconInstance;			// 依托于该敌人实例存在的头顶的倒几角形实例
    private Transform headIconInstanceTr;
    private MeshRenderer headRender;
    private Transform headIconTr;
    private float sqrScreenDistance;
    /// <summary>
    /// The life at Start; 75% of it is the boundary between the two chase phases.
    /// </summary>
    private float maxEnemyLife;
    private float enemySpeed;

    /////////////////////////////////////////////////////////////////// 初始化 ///////////////////////////////////////////////////////////////////
    public virtual void Start()
    {
        animationTarget = (Animation)gameObject.GetComponentInChildren(typeof(Animation));
        animationTarget["run"].wrapMode = WrapMode.Loop;
        animationTarget["runblade"].wrapMode = WrapMode.Loop;
        animationTarget["broken"].wrapMode = WrapMode.Once;
        animationTarget["broken"].speed = 0.6f;
        animationTarget["die"].wrapMode = WrapMode.Once;
        animationTarget.Stop();

        // A missing Player, MainCamera or GUICamera tag, PlayerCollision, headIcon or daoguang
        // makes Start throw on a null reference.
        objPlayer = GameObject.FindWithTag("Player");
        playerCol = (PlayerCollision)objPlayer.GetComponent(typeof(PlayerCollision));
        mainCamera = (Camera)GameObject.FindWithTag("MainCamera").GetComponent(typeof(Camera));
        GuiCamera = (Camera)GameObject.FindWithTag("GUICamera").GetComponent(typeof(Camera));
        // Captured before any damage can arrive, so the 0.75 threshold is relative to the
        // inspector value.
        maxEnemyLife = enemyLife;
        _transform = (Transform)gameObject.GetComponent(typeof(Transform));
        _rigidbody = (Rigidbody)gameObject.GetComponent(typeof(Rigidbody));
        _capsulecollider = (CapsuleCollider)gameObject.GetComponent(typeof(CapsuleCollider));
        enemySPosition = mainCamera.WorldToScreenPoint(_transform.position);
        sqrScreenDistance = new Vector2(enemySPosition.x - (mainCamera.pixelWidth / 2),
            enemySPosition.y - (mainCamera.pixelHeight / 2)).sqrMagnitude;
		// Screen height over width, the slope of the diagonal from the centre to a corner; Update
		// compares Krelative with it to choose which edge holds the marker.
		Kcamera = mainCamera.pixelHeight / mainCamera.pixelWidth;

        ////////  头顶显示boss方位  ////////
        headIconTr = (Transform)headIcon.GetComponent(typeof(Transform));
        // The marker instance comes from Spawner and is handed back with Spawner.Destroy in both
        // the death branch and the exit branch.
        headIconInstance = Spawner.Spawn(headIcon, headIconTr.position, headIconTr.rotation) as GameObject; 
        headRender = (MeshRenderer)headIconInstance.GetComponent(typeof(MeshRenderer));
        headIconInstanceTr = (Transform)headIconInstance.GetComponent(typeof(Transform));
        distanceToPlayer = Vector3.zero;
        lastPosition = Vector3.zero;
        tempVector = Vector3.zero;
        enemyIsDie = false;
        isBroken = false;
        // The blade object starts hidden; Update switches it on at the phase change and off at
        // death.
        daoguang.active = false;
        // Fixed base speed; the second phase applies twice this force, 2.6.
        enemySpeed = 1.3f;
    }

    /////////////////////////////////////////////////////////////////// 碰撞函数 ///////////////////////////////////////////////////////////////////
    public virtual void OnCollisionEnter(Collision hit)
    {
        // Touching the player costs the boss 30 and calls harmFromEnemy on the player; a tankBox
        // touch costs 30 on its own; after its first contact, a limit object ignores this
        // collider.
        if (hit.gameObject.tag == "Player")// 碰到玩家会减血掉。
        {
            playerHarm();
            playerCol.harmFromEnemy();
        }
        else if (hit.gameObject.tag == "tankBox")
            playerHarm();
        else if (hit.gameObject.tag == "limit")
            Physics.IgnoreCollision(hit.gameObject.collider, _capsulecollider);
        else if (hit.gameObject.tag == "bullet")
        {
            // Damage is checked in this order: SimpleBullet harmDegree; shells recognised by the
            // exact clone names ending in 0 or 1, for 60; any other bullet-tagged object, for 8. A
            // shell with a different name falls to the 8-damage case.
            SimpleBullet simpleBullet = (SimpleBullet)hit.gameObject.GetComponent(typeof(SimpleBullet));
            if (simpleBullet)
                enemyLife -= simpleBullet.harmDegree;   // 子弹伤害
            else if (hit.gameObject.name == "paodan(Clone)0" || hit.gameObject.name == "paodan(Clone)1")// 0代表实体大炮 1代表draw paodan
                paodanHarm();	// 大炮伤害draw paodan伤害
            else
                enemyLife -= 8;

            // The hit particle is optional and spawns at the bullet's position and rotation.
            if (redHitParticle)
                Instantiate(redHitParticle, hit.gameObject.transform.position, hit.gameObject.transform.rotation);
            // Every bullet-tagged object goes back to Spawner here, whatever its name.
            Spawner.Destroy(hit.gameObject);	// 回收子弹
        }
    }//OnCollisionEnter






    /////////////////////////////////////////////////////////////////// 逻辑函数 ///////////////////////////////////////////////////////////////////
    //敌人不会主动攻击玩家
    public virtual void Update()
    {
        // enemyIsDie limits the 30-point award and marker release to once; this block fires below
        // 1, while the die phase below waits for life at or below 0.
        if (enemyLife < 1 && !enemyIsDie)
        {
            playerCol.addScore(30);
            enemyIsDie = true;
            Spawner.Destroy(headIconInstance);
            Instantiate(dieParticleBlue, transform.position + new Vector3(0, 1, 0), transform.rotation);
        }
            
        // Outside |x| or |z| of 15 the boss also awards 30 and is removed at once, with no die
        // animation.
        if (_transform.position.x > 15 || _transform.position.x < -15 || _transform.position.z > 15 || _transform.position.z < -15)
        {
            playerCol.addScore(30);
            Spawner.Destroy(headIconInstance);
            Destroy(gameObject);
        }
            
        distanceToPlayer = objPlayer.transform.position - _transform.position;     // 玩家坦克位置-蓝鬼位置 --> 蓝鬼到玩家的方向
        
        // Phase one. With a start of 20, life 16 stays here because 16 > 15; one 8-damage hit
        // brings it to 8 and into phase two.
        if (enemyLife > maxEnemyLife * 0.75 && enemyLife > 0)
        {
            animationTarget.CrossFade("run");
            // The negated scaled velocity acts as drag, so the chase force sets a steady pace
            // instead of building speed each frame.
            tempVector = _rigidbody.GetPointVelocity(_transform.position) * Time.deltaTime * 1000;
            _rigidbody.AddForce(-tempVector.x, -tempVector.y, -tempVector.z);		// 原地不动
            _rigidbody.AddForce(distanceToPlayer.normalized * enemySpeed * Time.deltaTime * 1000);		// 朝着玩家方向移动
            //敌人始终跟踪玩家
            _transform.rotation = Quaternion.LookRotation(distanceToPlayer);
            // Only yaw is kept, so facing a player at another height does not tilt the boss.
            _transform.eulerAngles = new Vector3(0f, _transform.eulerAngles.y, 0f);
            if (enemyLife > 0)
                _transform.position = new Vector3(_transform.position.x, 0, _transform.position.z);
        }
        else if (enemyLife <= maxEnemyLife * 0.75 && enemyLife > 0)
        {
            // isBroken limits the broken clip and the daoguang switch to the first phase-two
            // frame; later frames cross-fade to runblade.
            if (isBroken == false)  // 只播放一次
            {
                animationTarget.CrossFade("broken");
                isBroken = true;
                daoguang.active = true;
            }
            else
                animationTarget.CrossFade("runblade");
            tempVector = _rigidbody.GetPointVelocity(_transform.position) * Time.deltaTime * 1000;
            _rigidbody.AddForce(-tempVector.x, -tempVector.y, -tempVector.z);		// 原地不动
            // Chase force doubled compared with phase one.
            _rigidbody.AddForce(distanceToPlayer.normalized * enemySpeed * 2 * Time.deltaTime * 1000);		// 朝着玩家方向移动
            //敌人始终跟踪玩家
            _transform.rotation = Quaternion.LookRotation(distanceToPlayer);
            _transform.eulerAngles = new Vector3(0f, _transform.eulerAngles.y, 0f);
            if (enemyLife > 0)
                _transform.position = new Vector3(_transform.position.x, 0, _transform.position.z);
        }
        else if (enemyLife <= 0)
        {
            // At 0 or below the boss stops steering and applying forces, and removal is delayed
            // 0.5 s.
            animationTarget.CrossFade("die");
            daoguang.active = false;
            Destroy(gameObject, 0.5f);
        }

        //////////////////////////////////////////////////////  显示boss箭头 //////////////////////////////////////////////////////  
        if (headIconInstance && Time.frameCount % 2 == 0)
        {
            // Marker work runs on even frames only and needs the marker to still exist, so it
            // stops once death releases it.
            enemySPosition = mainCamera.WorldToScreenPoint(_transform.position);
            sqrScreenDistance = new Vector2(enemySPosition.x - (mainCamera.pixelWidth / 2),
                enemySPosition.y - (mainCamera.pixelHeight / 2)).sqrMagnitude;

            // Squared pixels divided by 60000 give the band. A point 500 px from the centre gives
            // 250000/60000, so band 4, scale 0.7 - 0.12 = 0.58 and inset 30 - 6 = 24.
            headFactor = Mathf.FloorToInt(sqrScreenDistance / 60000);
            if (headFactor > 12)
                headFactor = 12;
            headIconInstanceTr.localScale = new Vector3(1F, 1F, 1F) * (0 - headFactor) * 0.03f + new Vector3(1F, 1F, 1F) * headIconMaxScale;
            iconOffset = (0 - headFactor) * 1.5f + 30;

            // Not finite when the point has the centre's x; that case takes the branch below,
            // which does not use the slope.
            Krelative = (enemySPosition.y - mainCamera.pixelHeight / 2) / (enemySPosition.x - mainCamera.pixelWidth / 2);
            
			// In the vertical case the marker shows only beyond the top or bottom by more than
			// headOffset, at the centre column, inset by iconOffset.
			if (enemySPosition.x == mainCamera.pixelWidth / 2) // 垂直同侧
			{
                headRender.enabled = enemySPosition.y > mainCamera.pixelHeight + headOffset || enemySPosition.y < 0 - headOffset;
                if (enemySPosition.y > mainCamera.pixelHeight + headOffset)
					borderHeadY = mainCamera.pixelHeight - iconOffset;
                if (enemySPosition.y < 0 - headOffset)
					borderHeadY = 0 + iconOffset;
                borderHeadX = mainCamera.pixelWidth / 2;
            }
            else // 垂直异侧情况
            {
				// Slopes at least Kcamera in size leave through the top or bottom; the marker goes
				// where the centre-to-boss line meets that edge, x = centre ± (half height)/slope.
				if (Krelative >= Kcamera || Krelative <= -Kcamera)
					if (enemySPosition.y > mainCamera.pixelHeight + headOffset) // 正上方
					{
						headRender.enabled = true;
						borderHeadX = mainCamera.pixelWidth * 0.5f + mainCamera.pixelHeight * 0.5f / Krelative;
						borderHeadY = mainCamera.pixelHeight - iconOffset;
					}
				if (Krelative >= Kcamera || Krelative <= -Kcamera)
					if (enemySPosition.y < 0 - headOffset)  // 正下方
					{
						headRender.enabled = true;
						borderHeadX = mainCamera.pixelWidth * 0.5f - mainCamera.pixelHeight * 0.5f / Krelative;
						borderHeadY = 0 + iconOffset;
					}
				// Shallow slopes leave through a side, y = centre ± (half width)×slope. When no
				// edge case applies and y lies inside the vertical band, the marker is hidden.
				if (Krelative < Kcamera && Krelative > -Kcamera && enemySPosition.x > mainCamera.pixelWidth + headOffset)  // 正右方
				{
					headRender.enabled = true;
                    borderHeadX = mainCamera.pixelWidth - iconOffset;
                    borderHeadY = mainCamera.pixelHeight * 0.5f + mainCamera.pixelWidth * 0.5f * Krelative;
				}
				else if (Krelative < Kcamera && Krelative > -Kcamera && enemySPosition.x < 0 - headOffset) // 正左方
				{
					headRender.enabled = true;
                    borderHeadX = 0 + iconOffset;
                    borderHeadY = mainCamera.pixelHeight * 0.5f - mainCamera.pixelWidth * 0.5f * Krelative;
				}
				else if (enemySPosition.y >= 0 - headOffset && enemySPosition.y <= mainCamera.pixelHeight + headOffset)
					headRender.enabled = false;
            }

            // Floored to whole pixels, then converted by the GUI camera at nearClipPlane + 10 so
            // the marker appears in that camera's view.
            borderHeadX = Mathf.FloorToInt(borderHeadX);
            borderHeadY = Mathf.FloorToInt(borderHeadY);
            headIconInstanceTr.position = GuiCamera.ScreenToWorldPoint(new Vector3(borderHeadX, borderHeadY, GuiCamera.nearClipPlane + 10));
        }
    }//Update

    
    /// <summary>
    /// Sets the dead flag directly and skips the 30-point block; phase selection still follows
    /// enemyLife, so the boss keeps moving until its life reaches 0.
    /// </summary>
    public virtual void EnemyDie()
    {
        enemyIsDie = true;
    }

    public virtual void playerHarm()
    {
        // Contact damage of 30, more than the default 20 life, so one touch kills a boss at
        // default life.
        enemyLife -= 30;
    }
    
    public virtual void bulletHarm(int harmDeg)//子弹掉落对象
    {
        enemyLife -= harmDeg;
    }

    /// <summary>
    /// draw paodan 造成伤害计算：-60 血
    /// </summary>
    public virtual void paodanHarm()
    {
        // Shell damage of 60, three times the default life.
        enemyLife -= 60;
    }
}//class
