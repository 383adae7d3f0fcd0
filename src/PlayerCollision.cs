/*
 * Tracks the player's life, score and temporary states, and reacts to whatever the player's
 * character controller touches. Pickups can swap the guns, switch to the cannon, start a timed
 * tank form or restore one life. Enemy hits go through harmFromEnemy, which costs a life and opens
 * a short invincible window. Update then drives everything time-based from nextMode and
 * timeSinceLevelLoad: the invincibility blink and its end, the tank tint, the auto-aim scan handed
 * to Control, the death sequence and reload, and the start of Win once isToTarget is set. Start
 * must run first because it looks up the guns, cannon launcher and controls.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerCollision : MonoBehaviour
{
	private Transform tr;
	private AutoFire autoFireLeft;
	private AutoFire autoFireRight;
    private paodanLauncher paodanLau;
    private AnimationController animationCon;
    //Clear trigger
    public bool isToTarget;
	/// <summary>
	/// Set partway through Win; isShowWin is set only after the win sound has almost finished and
	/// time is frozen.
	/// </summary>
	public bool isShowClear = false;
    public bool isShowWin = false;
	/// <summary>
	/// Guards Update so the Win coroutine starts only once.
	/// </summary>
	private bool isWin = false;
    //Score
    public int score = 0;
    //Health of Chicken
    public int playerLife;
	public Transform hitParticlePlayer;
	public Transform dieParticlePlayer;
    public Transform eatWeaParticle;
    public ParticleEmitter eatLifeParticle;
	private Control ControlPlayer;
	/// <summary>
	/// Length of invincibility after a hit, in seconds; the death sequence also waits twice this
	/// before the reload countdown.
	/// </summary>
	private float godTime = 2.0f;
	/// <summary>
	/// Shared deadline in level time: the end of invincibility while alive, and the base of the
	/// reload delay after death.
	/// </summary>
	private float nextMode = 0.0f;
	public bool isNoDie = false;
	public float waveHitRadius = 4;
	//Related Sounds
	public AudioClip hurtSound;
	public AudioClip dieSound;
	public AudioClip bagEatSound;
    public AudioClip winSound;
    public AudioClip tankSound;
    public AudioClip enSound;
	private bool isGodMode = false;
    /// <summary>
    /// True until the death effects have played, so they run on a single frame.
    /// </summary>
    private bool isBiaoxue = true;
	/// <summary>
	/// Best auto-aim offset so far in the XZ plane; its starting length of 0.6 * waveHitRadius acts
	/// as the search limit.
	/// </summary>
	private Vector2 closestDistance;
	private float menuFly = 0;
	public GameObject chicken;
    public GameObject tank;
    public LayerMask ignoreLayers;
    public GUISkin skin;

    public SkinnedMeshRenderer chickenRender;

    public MeshRenderer tankRender;
    private float tankFlashRate = 4;
    private Color colorStart = Color.white;
    private Color colorEnd = Color.red;
    private float duration = 1.0f;
    private float lerp;
    private bool isTankFlash;
    private bool isTankMode;

    /// <summary>
    /// Invincibility blink period in frames: at 4, visibility toggles on every fourth frame.
    /// </summary>
    public float flashFrameRate=4;
    private bool isSee = true;
    public Transform shockWave;

    public int totalScore = 1;
    public int currentBlueNumber = 1;

	// Use this for initialization
	public void Start ()
	{
		tr = transform;
		// These lookups require the Player hierarchy to exist with these exact names when Start
		// runs.
		autoFireLeft = (AutoFire)GameObject.Find ("/Player/chicken/leftGunCube").GetComponent (typeof(AutoFire));
		autoFireRight = (AutoFire)GameObject.Find ("/Player/chicken/rightGunCube").GetComponent (typeof(AutoFire));
        paodanLau = (paodanLauncher)GameObject.Find("/Player/chicken/paodanCube").GetComponent(typeof(paodanLauncher));
        animationCon = (AnimationController)GameObject.Find("Player").GetComponent(typeof(AnimationController));
        ControlPlayer = (Control)GameObject.Find("Player").GetComponent(typeof(Control));
        eatLifeParticle.emit = false;
        // Makes the tank flash target (1, 0.4, 0.4), so the tint fades from white to a light red.
        colorEnd.g = 0.4f;
        colorEnd.b = 0.4f;
        
		godTime = 2.0f;
		nextMode = 0.0f;
		score = 0;
		menuFly = 0;
		isGodMode = false;
		isBiaoxue = true;
		closestDistance = new Vector2 (0, 0.6f * waveHitRadius);

		// Restores normal time, since Win ends by freezing it with a timeScale of 0.
		Time.timeScale = 1;
	}

	public void OnControllerColliderHit (ControllerColliderHit hit)
	{
		// Each pickup is destroyed on contact and plays the pickup sound; weaponItem hands the gun
		// choice to weaponSelected, while paodanItem switches both guns off in favour of the
		// cannon.
		if (hit.gameObject.tag == "weaponItem") {
			Destroy (hit.gameObject);
            if (eatWeaParticle)
                Instantiate(eatWeaParticle, tr.position, tr.rotation);
            AudioSource.PlayClipAtPoint(bagEatSound,transform.position,1.0f);
			weaponSelected (hit);
            animationCon.turnOnBulletAnima();
		} else if (hit.gameObject.tag == "paodanItem") {
			Destroy (hit.gameObject);
            if (eatWeaParticle)
                Instantiate(eatWeaParticle, tr.position, tr.rotation);
            AudioSource.PlayClipAtPoint(bagEatSound,transform.position,1.0f);
            autoFireLeft.turnOffBullet();
            autoFireRight.turnOffBullet();
            paodanLau.turnOnPaodan();
            animationCon.turnOffBulletAnima();
        }//Tank Mode
		else if(hit.gameObject.tag == "tankItem"){
            Destroy(hit.gameObject);
            AudioSource.PlayClipAtPoint(bagEatSound, transform.position, 1.0f);
            // The tank form runs on its own timeline in ChangeMode, lasting 14 seconds in all.
            StartCoroutine(ChangeMode());
        }//Health
		else if (hit.gameObject.tag == "lifeItem") {
            // A life is added only while alive and below the maximum, but the item is consumed
            // either way.
            if (playerLife < MenuControl.MaxLifeNum && playerLife > 0)
                StartCoroutine(curePlayer()); 
            Destroy(hit.gameObject);
            AudioSource.PlayClipAtPoint(bagEatSound, transform.position, 1.0f);
		}else{
		}
	}

	/// <summary>
	/// Maps the touched pickup's name to a weapon number and fire rate for both guns, matching
	/// names with or without the (Clone) suffix Unity adds to instantiated copies. An unknown name
	/// falls back to weapon 0 with rate 16777216. Picking any weapon also turns the cannon off.
	/// </summary>
	public void weaponSelected(ControllerColliderHit hitWeapon){
		int no=0;
		int rate=0;
		if(hitWeapon.gameObject.name == "blueredBullet(Clone)" || hitWeapon.gameObject.name == "blueredBullet")
		{
			no=1;
			rate=120;
		}else if(hitWeapon.gameObject.name == "fireBullet(Clone)" || hitWeapon.gameObject.name == "fireBullet")
		{
			no=2;
			rate=60;
		}else if(hitWeapon.gameObject.name == "waveBullet(Clone)" || hitWeapon.gameObject.name == "waveBullet")
		{
			no=3;
			rate=60;
		}else if(hitWeapon.gameObject.name == "greenBullet(Clone)" || hitWeapon.gameObject.name == "greenBullet")
		{
			no=4;
			rate=60;
		}else if(hitWeapon.gameObject.name == "sandanBullet(Clone)" || hitWeapon.gameObject.name == "sandanBullet")
		{
			no=5;
			rate=60;
		}else{
			no=0;
			rate=16777216;
		}
		autoFireLeft.changeWeapon (no, rate);
		autoFireRight.changeWeapon (no, rate);
		paodanLau.turnOffPaodan ();
	}

	public void harmPlayer ()
	{
		// Does nothing once dead, so life never drops below zero here; with isNoDie the hit effect
		// and sound still play but no life is lost.
		if (playerLife > 0) {
			//Decrease
			if(!isNoDie)
            {
                playerLife--;
            }

			//Deal with objects and hitparticle
			Instantiate (hitParticlePlayer, transform.position + new Vector3 (0, -0.4f, 0), transform.rotation);
			AudioSource.PlayClipAtPoint (hurtSound,transform.position,0.6f);
		}
	}

	public void harmFromEnemy ()
	{
		// Hits are ignored during invincibility and tank form. Example: a hit at 10.0 s sets
		// nextMode to 12.0, and Update lifts invincibility and restores speed 1.75 on the first
		// frame after that.
		if (!isGodMode && !isTankMode)
        {
            //Damege to player life
			harmPlayer ();

            //Enter god mode, player will be invincible for godTime
			isGodMode = true;
            //Increase speed in god mode
			ControlPlayer.SetPlayerSpeed(3.5f);
			//Time to turn of god mode
            nextMode = Time.timeSinceLevelLoad + godTime;
		}
	}

	/// <summary>
	/// Adds the life immediately and runs the particle emitter for 0.8 seconds as a visual cue.
	/// </summary>
	public IEnumerator curePlayer ()
	{
        if(eatLifeParticle)
            eatLifeParticle.emit = true;
		playerLife++;
        yield return new WaitForSeconds(0.8f);

        if(eatLifeParticle)
            eatLifeParticle.emit = false;
	}

	public void addScore (int scoreAdd)
	{
		// Points gained after death are dropped.
		if(playerLife>0)
		    score += scoreAdd;
	}

	public int GetCurrentScore (){
		return (score);
	}

    public IEnumerator Win()
    {    
        // Set before the first wait so Update's !isWin check stops a second Win from starting
        // meanwhile.
        isWin = true;
        yield return new WaitForSeconds(1.0f);
        isShowClear = true;
        
        audio.clip = winSound;
        audio.Play();
        // Ends 0.3 seconds before the clip does; this wait uses scaled time, so it has to finish
        // before timeScale is set to 0 below.
        yield return new WaitForSeconds(audio.clip.length-0.3f);

        ControlPlayer.DisableButton();
        audio.Stop();
        Time.timeScale = 0;
        isShowWin = true;
    }

    public void PlaySound()
    {
        audio.Play();
    }

    public void DisableSound()
    {
        audio.Stop();
    }
    // Update is called once per frame
	public void Update ()
	{
		// Death branch: the effects run once, then the level "map" loads 5 seconds after nextMode,
		// which is 2 * godTime past death; with godTime 2 that is about 9 seconds.
		if (playerLife == 0) {
			if (isBiaoxue) {
				isBiaoxue=false;
				Instantiate (dieParticlePlayer, transform.position + new Vector3 (0, -0.4f, 0), transform.rotation);
				AudioSource.PlayClipAtPoint (dieSound,transform.position,0.8f);
                animationCon.playDieAnimation();
                ControlPlayer.DisableButton();
    			nextMode = Time.timeSinceLevelLoad+2*godTime;
			}
			if (Time.timeSinceLevelLoad > nextMode + 5)
				Application.LoadLevel ("map");
		} else {
			//when player is invincible
			if (isGodMode) {
                // Float modulo of frameCount, toggling renderer visibility every flashFrameRate
                // frames while invincible.
                if (Time.frameCount % flashFrameRate == 0)
                {
                    isSee = !isSee;
                    if (chickenRender)
                        chickenRender.enabled = isSee;
                }
				//Time to turn off
				if ((nextMode < Time.timeSinceLevelLoad)) {
					isGodMode = false;
                    chickenRender.enabled = true;
                    //Reset player speed to 1.75f
					ControlPlayer.SetPlayerSpeed(1.75f);
				}
			}

            if (isTankFlash)
            {
                // PingPong bounces between 0 and duration; with rate 4 and duration 1 the colour
                // goes from white to light red and back every half second.
                lerp = Mathf.PingPong(tankFlashRate * Time.timeSinceLevelLoad, duration) / duration;
                tankRender.material.color = Color.Lerp(colorStart, colorEnd, lerp);
            }
            //Find target for AutoAim
            if (MapSelect.isAutoAim)
            {
                // Scans every eighth frame. An enemy replaces closestDistance only if it is at
                // least as near as the current best. With waveHitRadius 4, an enemy at offset (1,
                // 1) has a squared length of 2, beats the starting 5.76 and is reported as in
                // range.
                if ((Time.frameCount) % 8 == 0)
                {
                    foreach (Collider col in Physics.OverlapSphere(tr.position, 0.6f * waveHitRadius, ~ignoreLayers.value))
                    {
                        if (col.gameObject.tag == "enemys")
                        {
                            Vector2 distance = new Vector2(tr.position.x - col.gameObject.transform.position.x, tr.position.z - col.gameObject.transform.position.z);
                            if (distance.sqrMagnitude <= closestDistance.sqrMagnitude)
                            {
                                closestDistance = distance;
                            }
                        }
                    }
                    if ((closestDistance.sqrMagnitude) < (0.36f * waveHitRadius*waveHitRadius))
                        ControlPlayer.closestEnemy(closestDistance, true);
                    else
                        ControlPlayer.closestEnemy(closestDistance, false);

                    // Resets the search limit for the next scan; only its length is compared, so
                    // the sign does not matter.
                    closestDistance = new Vector2(0, -0.6f * waveHitRadius);
                }
            }

            //Change to wining state
            if (isToTarget && playerLife > 0 && !isWin)
            {
                StartCoroutine(Win());
            }
		}
	}

    /// <summary>
    /// Swaps the chicken model for the tank, giving 11 seconds of tank sound and damage immunity
    /// and then 3 seconds of flashing. It then restores the colour, spawns the optional shock wave
    /// and switches back, and finally tells the cannon and both guns to return to their chicken
    /// setup.
    /// </summary>
    public IEnumerator ChangeMode()
    {
        chicken.SetActiveRecursively(false);
        tank.SetActiveRecursively(true);
        audio.clip = tankSound;
        audio.volume = 1f;
        audio.Play();
        isTankMode = true;
        yield return new WaitForSeconds(11);
        audio.clip = enSound;
        audio.volume = 0.8f;
        audio.Play();
        isTankFlash = true;
        yield return new WaitForSeconds(3);
        isTankFlash = false;
        isTankMode = false;
        tankRender.material.color = colorStart;
        if (shockWave)
            Instantiate(shockWave, tr.position, tr.rotation);
        tank.SetActiveRecursively(false);
        chicken.SetActiveRecursively(true);
        paodanLau.PaoToFire();
        autoFireLeft.BackToChicken();
        autoFireRight.BackToChicken();
        
        Debug.Log("ChangeMode()");
    }
}
