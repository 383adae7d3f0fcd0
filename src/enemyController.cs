/*
 * Drives one chasing enemy and its off-screen marker. Start caches components, looks up the player
 * and both cameras by tag, and spawns a marker object from headIcon through Spawner. Collisions
 * lower enemyLife. Each Update turns a life below 1 into a single death: it adds score, lowers the
 * blue counter, spawns a particle and releases the marker. It then steers the body toward the
 * player and, on even frames, pins the marker to the screen edge facing the enemy when it is off
 * screen. Leaving the ±12.8 square in x or z also scores and removes the enemy.
 */
using UnityEngine;

[System.Serializable]
public class enemyController : MonoBehaviour
{
    private Animation animationTarget;
    private Rigidbody _rigidbody;
    private CapsuleCollider _capsulecollider;
    private Transform _transform;
    private bool enemyIsDie = false;
    private PlayerCollision playerCol;
    private GameObject objPlayer;
    private Vector3 distanceToPlayer = Vector3.zero;
    /// <summary>
    /// The velocity at the body's position, scaled by deltaTime*1000, is pushed back negated each
    /// Update before the chase force is added.
    /// </summary>
    private Vector3 tempVector;		// 用来计算代理直接作用力转化成的反向力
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
    /// Distance band from the screen centre, from 0 to 12, recomputed every other frame; a larger
    /// band shrinks the marker and moves it closer to the edge.
    /// </summary>
    private int headFactor = 8;
    private GameObject headIconInstance;			// 依托于该敌人实例存在的头顶的倒几角形实例
    private Transform headIconInstanceTr;
    private MeshRenderer headRender;
    private Transform headIconTr;
    /// <summary>
    /// Squared pixel distance from the enemy's screen point to the screen centre; because it is
    /// squared, the band divisor is the large 60000.
    /// </summary>
    private float sqrScreenDistance;
    /// <summary>
    /// With the default of 1, a player touch (6) or a shell (10) drops it below 1; Update handles
    /// the death, not the damage methods.
    /// </summary>
    public int enemyLife = 1;
    private float enemySpeed;
    public Transform dieParticleBlue;
    
    public virtual void Start()
    {
        animationTarget = (Animation)gameObject.GetComponentInChildren(typeof(Animation));
        // run loops while alive; die plays once at 1.8 times speed, and Update destroys the object
        // 0.18 s after it starts.
        animationTarget["run"].wrapMode = WrapMode.Loop;
        animationTarget["die"].wrapMode = WrapMode.Once;
        animationTarget["die"].speed = 1.8f;
        animationTarget.Stop();
        
        // Start needs objects tagged Player, MainCamera and GUICamera, a PlayerCollision on the
        // player and a headIcon; if any lookup returns null, the next call on it throws.
        objPlayer = GameObject.FindWithTag("Player");
        playerCol = (PlayerCollision)objPlayer.GetComponent(typeof(PlayerCollision));
        mainCamera = (Camera)GameObject.FindWithTag("MainCamera").GetComponent(typeof(Camera));
        GuiCamera = (Camera)GameObject.FindWithTag("GUICamera").GetComponent(typeof(Camera));  
        _rigidbody = (Rigidbody)gameObject.GetComponent(typeof(Rigidbody));
        _capsulecollider = (CapsuleCollider)gameObject.GetComponent(typeof(CapsuleCollider));
        _transform = (Transform)gameObject.GetComponent(typeof(Transform));
        enemySPosition = mainCamera.WorldToScreenPoint(_transform.position);
        sqrScreenDistance = new Vector2(enemySPosition.x - (mainCamera.pixelWidth / 2),
            enemySPosition.y - (mainCamera.pixelHeight / 2)).sqrMagnitude;
		// Screen height over width, the slope of the diagonal from the centre to a corner; Update
		// compares Krelative with it to choose which screen edge holds the marker.
		Kcamera = mainCamera.pixelHeight / mainCamera.pixelWidth;

        ////////  头顶显示敌人方位  ////////
        headIconTr = (Transform)headIcon.GetComponent(typeof(Transform));
        // The marker comes from Spawner rather than Instantiate, and both removal branches of
        // Update hand it back with Spawner.Destroy.
        headIconInstance = Spawner.Spawn(headIcon, headIconTr.position, headIconTr.rotation) as GameObject; 
        headRender = (MeshRenderer)headIconInstance.GetComponent(typeof(MeshRenderer));
        headIconInstanceTr = (Transform)headIconInstance.GetComponent(typeof(Transform));
        distanceToPlayer = Vector3.zero;
        enemyIsDie = false;
        // Speed is read once from a static on MapSelect, so later changes do not reach this enemy.
        enemySpeed = MapSelect.bluePublicSpeed;
    }


    public virtual void OnCollisionEnter(Collision hit)
    {
        // Touching the player costs this enemy 6 life and calls harmFromEnemy on the player; a
        // tankBox touch costs the same 6 without that call; after its first contact, a limit
        // object ignores this collider.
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
            // A bullet with SimpleBullet deals its harmDegree; any other bullet-tagged object
            // counts as a shell and deals 10 through paodanHarm.
            SimpleBullet simpleBullet = (SimpleBullet)hit.gameObject.GetComponent(typeof(SimpleBullet));
            if (simpleBullet)
                enemyLife -= simpleBullet.harmDegree;   // 子弹伤害
            else{
                paodanHarm();	// 大炮伤害
            }
            
            // Bullets whose name starts with "w" are left in place; all others go back to Spawner
            // after the hit.
            if (hit.gameObject.name.StartsWith("w") == false)	// 回收子弹
				Spawner.Destroy(hit.gameObject);
        }
    }


    //敌人不会主动攻击玩家
    public virtual void Update()
    {
        // enemyIsDie makes scoring, the counter decrement, marker release and the particle happen
        // once, even though life stays below 1 on later frames.
        if (enemyLife < 1 && !enemyIsDie)
        {
            playerCol.addScore(1);
            playerCol.currentBlueNumber--;
            enemyIsDie = true;
            Spawner.Destroy(headIconInstance);
            Instantiate(dieParticleBlue, _transform.position + new Vector3(0, 1, 0), _transform.rotation);
        }

        if (enemyIsDie == false)
            animationTarget.CrossFade("run");
        else
        { 
            animationTarget.CrossFade("die");
            Destroy(gameObject, 0.18f);
        }

        // Leaving the square where |x| or |z| exceeds 12.8 counts for score and the blue counter
        // like a kill, and removes the enemy at once.
        if (_transform.position.x > 12.8f || _transform.position.x < -12.8f || _transform.position.z > 12.8f || _transform.position.z < -12.8f)
        {
            playerCol.addScore(1);
            playerCol.currentBlueNumber--;
            Spawner.Destroy(headIconInstance);
            Destroy(gameObject);
        }

        distanceToPlayer = objPlayer.transform.position - transform.position;     // 玩家坦克位置-蓝鬼位置 --> 蓝鬼到玩家的方向
        // Drag against the current velocity, so the speed settles where it balances the chase
        // force instead of growing every frame.
        tempVector = _rigidbody.GetPointVelocity(_transform.position) * Time.deltaTime * 1000;
        _rigidbody.AddForce(-tempVector.x, -tempVector.y, -tempVector.z);		// 原地不动
        _rigidbody.AddForce(distanceToPlayer.normalized * enemySpeed * Time.deltaTime * 1000);		// 朝着玩家方向移动
        
        //敌人始终跟踪玩家
        _transform.rotation = Quaternion.LookRotation(distanceToPlayer);
        // Only yaw is kept, so the enemy turns toward the player without tilting when their
        // heights differ.
        transform.eulerAngles = new Vector3(0f, _transform.eulerAngles.y, 0f);


        //敌人限制边界
        _transform.position = new Vector3(_transform.position.x, 0, _transform.position.z);

        //////////////////////////////////////////////////////  显示头顶红色小箭头 //////////////////////////////////////////////////////  
        if (headIconInstance && Time.frameCount % 2 == 0)
        {
            // The marker updates on even frames only and otherwise keeps its last position and
            // scale.
            enemySPosition = mainCamera.WorldToScreenPoint(_transform.position);
            sqrScreenDistance = new Vector2(enemySPosition.x - (mainCamera.pixelWidth / 2),
                enemySPosition.y - (mainCamera.pixelHeight / 2)).sqrMagnitude;

            headFactor = Mathf.FloorToInt(sqrScreenDistance / 60000);
            if (headFactor > 12)
                headFactor = 12;
            // Scale drops by 0.03 per band from headIconMaxScale: band 0 gives 0.7, band 12 gives
            // 0.7 - 0.36 = 0.34. The edge inset falls from 30 to 12 pixels.
            headIconInstanceTr.localScale = new Vector3(1F, 1F, 1F) * (0 - headFactor) * 0.03f + new Vector3(1F, 1F, 1F) * headIconMaxScale;
            iconOffset = (0 - headFactor) * 1.5f + 30;

            // Slope of the line from the screen centre to the enemy's screen point; it is not
            // finite when the x difference is zero, and the next branch handles that case without
            // it.
            Krelative = (enemySPosition.y - mainCamera.pixelHeight / 2) / (enemySPosition.x - mainCamera.pixelWidth / 2);
            
			if (enemySPosition.x == mainCamera.pixelWidth / 2) // 垂直同侧
			{
                // Straight above or below the centre, the marker shows only when the enemy is past
                // the top or bottom by more than headOffset; it sits at the centre column, inset
                // by iconOffset.
                headRender.enabled = enemySPosition.y > mainCamera.pixelHeight + headOffset || enemySPosition.y < 0 - headOffset;
                if (enemySPosition.y > mainCamera.pixelHeight + headOffset)
					borderHeadY = mainCamera.pixelHeight - iconOffset;
                if (enemySPosition.y < 0 - headOffset)
					borderHeadY = 0 + iconOffset;
                borderHeadX = mainCamera.pixelWidth / 2;
            }
            else // 垂直异侧情况
            {
				// A slope at least as steep as the diagonal leaves through the top or bottom, so
				// the marker goes where that line meets the edge: x = centre + (half
				// height)/slope.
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
				// A shallower slope leaves through a side: y = centre + (half width)×slope. On an
				// 800×600 screen, a point at (1000, 400) has slope 100/600 ≈ 0.167, so it lands
				// near y 366 on the right edge. When no edge case applies and y is inside the
				// vertical band, the marker is hidden.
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

            // Coordinates are floored to whole pixels, then the GUI camera turns them into a world
            // point 10 units beyond its near plane.
            borderHeadX = Mathf.FloorToInt(borderHeadX);
            borderHeadY = Mathf.FloorToInt(borderHeadY);
            headIconInstanceTr.position = GuiCamera.ScreenToWorldPoint(new Vector3(borderHeadX, borderHeadY, GuiCamera.nearClipPlane + 10));
        }
    }
    
    /// <summary>
    /// Sets the dead flag directly, which skips the scoring block in Update; the next Update plays
    /// die and schedules removal.
    /// </summary>
    public virtual void EnemyDie()
    {
        enemyIsDie = true;
    }

    public virtual void playerHarm()
    {
        // Contact damage of 6 per touch.
        enemyLife -= 6;
    }
    
    public virtual void bulletHarm(int harmDeg)//子弹掉落对象
    {
        enemyLife -= harmDeg;
    }

    /// <summary>
    /// draw paodan 造成伤害计算：-10 血
    /// </summary>
    public virtual void paodanHarm()
    {
        // Shell damage of 10.
        enemyLife -= 10;
    }
}
