/*
 * Spawns enemy prefabs at random points on a timer and changes the spawn interval and enemy mix as
 * the level's running score grows. Start picks the tables for the current rank. In Update, once
 * the interval has passed and the blue count is under its cap, it picks a point, updates pacing
 * through ChangePawnRate (adventure) or ChangeProRate (otherwise), rolls a kind with
 * ChangeEnemyKind and spawns it unless a pause is active. ChangeEnemyKind adds each rolled enemy's
 * weight to playerCol.totalScore, and that total drives the score thresholds that advance pacing.
 * The coroutines raise GUI flags a few seconds after a wave change.
 */
using System;

[Serializable]
public class enemyPawner : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Needs at least five entries, because ChoicePawnPoint indexes 0 to 4.
	/// </summary>
	public UnityEngine.Transform[] pawnPoint;
	/// <summary>
	/// Indexed by the kind IDs 0 to 8 from ChangeEnemyKind, one slot for each entry of a pro table.
	/// </summary>
	public UnityEngine.Transform[] enemyKind;
	public int maxBlueEnemy;
	public int targetScore;
	private float pawnRate;
	private float nextPawnTime;
	private UnityEngine.Transform currentPawnPoint;
	private int totalRedEnemy;
	private int onceNumber;
	private int lastPawnNumber;
	private int currentEnemyID;
	private int lastEnemyID;
	private bool isTowerActive;
	private PlayerCollision playerCol;
	private TowerLauncher towerLau;
	private EZGUIControler GUIControler;
	private bool isShowDebug = true;
	private bool isCoolDown;
	private bool switchCoolDown = true;
	/// <summary>
	/// Level time until which spawning is paused; isCoolDown is recomputed from it after each
	/// pacing update.
	/// </summary>
	private float coolTimeStart;
	private float rNum = 0.1f;
	/// <summary>
	/// The active rank table: entries 0 to 2 are spawn intervals in seconds, and entries 3 to 5 are
	/// the totalScore thresholds that bound them.
	/// </summary>
	private float[] pawnFa;
	private float[] pawnFactorA;
	private float[] pawnFactorB;
	private float[] pawnFactorC;
	private float[] pawnFactorD;
	private float[] pawnFactorE;
	private float[] pawnFactorF;
	private float[] pawnFactorG;
	private float[] pawnFactorH;
	private float[] pawnFactorI;
	/// <summary>
	/// The active kind table: nine chances, one per enemyKind index, read as running sums.
	/// </summary>
	private float[] pro;
	private float[] proA;
	private float[] proB;
	private float[] proC;
	private float[] proD;
	private float[] proE;
	private float[] proF;
	private float[] proG;
	private float[] proH;
	private float[] proI;
	private float[] proX;
	private float[] proO;
	/// <summary>
	/// Intervals used in turn by ChangeProRate, one per wave.
	/// </summary>
	private float[] pawnRateThree;
	private int rateNum;
	public float rateDown = 0.1f;
	/// <summary>
	/// The totalScore needed for the next wave; because it starts at zero, the first ChangeProRate
	/// call opens wave 1 at once.
	/// </summary>
	private int waveScore;
	private int waveScoreDif = 15;
	public int difFactor = 25;
	private int proNum = 1;
	private float[] bestRankTime;
	private int[] rankBasicGold;

	public virtual void Start()
	{
		nextPawnTime = 0f;
		pawnRate = 0.9f;
		maxBlueEnemy = 24;
		onceNumber = 3;
		currentEnemyID = 0;
		isTowerActive = false;
		playerCol = (PlayerCollision)UnityEngine.GameObject.FindWithTag("Player").GetComponent(typeof(PlayerCollision));
		towerLau = (TowerLauncher)UnityEngine.GameObject.Find("Towers").GetComponent(typeof(TowerLauncher));
		GUIControler = (EZGUIControler)UnityEngine.GameObject.Find("/PanelController/EZguiController").GetComponent(typeof(EZGUIControler));
		pawnFactorA = new float[] { 3f, 2f, 1f, 5f, 25f, 45f };
		pawnFactorB = new float[] { 2f, 1.5f, 0.8f, 10f, 30f, 50f };
		pawnFactorC = new float[] { 1.8f, 1.2f, 0.7f, 10f, 50f, 80f };
		pawnFactorD = new float[] { 2f, 1f, 0.6f, 15f, 50f, 90f };
		pawnFactorE = new float[] { 1.8f, 1f, 0.7f, 20f, 60f, 90f };
		pawnFactorF = new float[] { 1.5f, 0.8f, 0.5f, 20f, 80f, 110f };
		pawnFactorG = new float[] { 2f, 1f, 0.6f, 30f, 80f, 160f };
		pawnFactorH = new float[] { 1.5f, 0.9f, 0.5f, 30f, 120f, 200f };
		pawnFactorI = new float[] { 1f, 0.6f, 0.4f, 50f, 140f, 300f };
		proA = new float[] { 0.8f, 0f, 0f, 0.2f, 0f, 0f, 0f, 0f, 0f };
		proB = new float[] { 0.7f, 0.2f, 0.1f, 0f, 0f, 0f, 0f, 0f, 0f };
		proC = new float[] { 0.6f, 0.2f, 0.1f, 0f, 0.1f, 0f, 0f, 0f, 0f };
		proD = new float[] { 0.7f, 0.2f, 0f, 0.1f, 0f, 0f, 0f, 0f, 0f };
		proE = new float[] { 0.5f, 0.3f, 0.1f, 0.1f, 0f, 0f, 0f, 0f, 0f };
		proF = new float[] { 0.55f, 0.2f, 0.05f, 0.15f, 0f, 0f, 0f, 0f, 0.05f };
		proG = new float[] { 0.2f, 0.4f, 0.1f, 0.1f, 0.05f, 0.1f, 0f, 0f, 0.05f };
		proH = new float[] { 0.3f, 0.2f, 0.1f, 0.1f, 0.1f, 0.1f, 0.02f, 0f, 0.08f };
		proI = new float[] { 0.2f, 0.2f, 0.1f, 0.1f, 0.1f, 0.1f, 0f, 0.1f, 0.1f };
		proX = new float[] { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.15f, 0.15f, 0.1f, 0.1f };
		proO = new float[] { 1f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f };
		pawnRateThree = new float[] { 1.5f, 1f, 0.6f };
		bestRankTime = new float[] { 75f, 70f, 88f, 90f, 85f, 95f, 89f, 85f, 100f };
		// currentRank must be 1 to 9; any other value throws IndexOutOfRangeException here.
		GUIControler.thisBestTime = bestRankTime[MapSelect.currentRank - 1];
		rankBasicGold = new int[] { 50, 80, 100, 150, 180, 250, 350, 400, 600 };
		GUIControler.thisBasicGold = rankBasicGold[MapSelect.currentRank - 1];
		switch (MapSelect.currentRank)
		{
			case 1:
				pro = proA;
				pawnFa = pawnFactorA;
				break;
			case 2:
				pro = proB;
				pawnFa = pawnFactorB;
				break;
			case 3:
				pro = proC;
				pawnFa = pawnFactorC;
				break;
			case 4:
				pro = proD;
				pawnFa = pawnFactorD;
				break;
			case 5:
				pro = proE;
				pawnFa = pawnFactorE;
				break;
			case 6:
				pro = proF;
				pawnFa = pawnFactorF;
				break;
			case 7:
				pro = proG;
				pawnFa = pawnFactorG;
				break;
			case 8:
				pro = proH;
				pawnFa = pawnFactorH;
				break;
			case 9:
				pro = proI;
				pawnFa = pawnFactorI;
				break;
		}
	}

	/// <summary>
	/// Non-adventure pacing: each time totalScore reaches waveScore it counts a wave, takes the
	/// next interval, may start a 5-second pause with a banner, and moves to the next kind table.
	/// </summary>
	public virtual void ChangeProRate()
	{
		if (playerCol.totalScore >= waveScore)
		{
			UnityEngine.Debug.Log("waveScore  " + waveScore);
			GUIControler.thisWave = GUIControler.thisWave + 1;
			// Each gap grows by difFactor, so with the defaults waves open at totalScore 0, 15,
			// 55, 120 and 210.
			waveScore = waveScore + waveScoreDif;
			waveScoreDif = waveScoreDif + difFactor;
			pawnRate = pawnRateThree[rateNum];
			UnityEngine.Debug.Log("pawnRate  " + pawnRate);
			// Lowers the entry just used for the next round, for example from 1.5 to 1.4, and
			// stops once it is 0.2 or less.
			if (pawnRateThree[rateNum] > 0.2f)
			{
				pawnRateThree[rateNum] = pawnRateThree[rateNum] - rateDown;
			}
			// rateNum cycles 0, 1, 2. The step to 1 pauses only after 90 seconds of play, the step
			// to 2 always pauses, and the wrap to 0 pauses and raises the huge-wave flag.
			rateNum = rateNum + 1;
			if (rateNum == 1)
			{
				if (UnityEngine.Time.timeSinceLevelLoad > 90f)
				{
					coolTimeStart = UnityEngine.Time.timeSinceLevelLoad + 5f;
					StartCoroutine(SetWave());
				}
			}
			if (rateNum == 2)
			{
				coolTimeStart = UnityEngine.Time.timeSinceLevelLoad + 5f;
				StartCoroutine(SetWave());
			}
			if (rateNum > 2)
			{
				rateNum = 0;
				coolTimeStart = UnityEngine.Time.timeSinceLevelLoad + 5f;
				StartCoroutine(SetHugeWave());
			}
			// From the first wave on, this replaces the table chosen in Start. The order is A, E,
			// F, G, H, I, G, H, X, and then cases 7 to 9 repeat forever.
			switch (proNum)
			{
				case 1:
					pro = proA;
					proNum = proNum + 1;
					break;
				case 2:
					pro = proE;
					proNum = proNum + 1;
					break;
				case 3:
					pro = proF;
					proNum = proNum + 1;
					break;
				case 4:
					pro = proG;
					proNum = proNum + 1;
					break;
				case 5:
					pro = proH;
					proNum = proNum + 1;
					break;
				case 6:
					pro = proI;
					proNum = proNum + 1;
					break;
				case 7:
					pro = proG;
					proNum = proNum + 1;
					// Because the loop returns to case 7, the towers and the 70-point bonus come
					// back every third wave from then on.
					towerLau.setTowerActive(75, 50f);
					playerCol.totalScore = playerCol.totalScore + 70;
					break;
				case 8:
					pro = proH;
					proNum = proNum + 1;
					break;
				case 9:
					pro = proX;
					proNum = 7;
					break;
			}
		}
		if (UnityEngine.Time.timeSinceLevelLoad > coolTimeStart)
		{
			isCoolDown = false;
		}
		else
		{
			isCoolDown = true;
		}
	}

	public virtual void Update()
	{
		// nextPawnTime moves on from the previous due time, not from the current time, so after a
		// stall one enemy spawns per frame until it catches up.
		if (UnityEngine.Time.timeSinceLevelLoad > nextPawnTime && playerCol.currentBlueNumber < maxBlueEnemy)
		{
			ChoicePawnPoint();
			if (MenuControl.isAdventure)
			{
				// Here ChangeEnemyKind reads the isCoolDown set by the previous call, while the
				// spawn check below reads the value ChangePawnRate has just refreshed.
				if (!isCoolDown)
				{
					ChangeEnemyKind();
				}
				ChangePawnRate();
			}
			else
			{
				ChangeProRate();
				if (!isCoolDown)
				{
					ChangeEnemyKind();
				}
			}
			// During a pause the point and the timer still advance, but nothing is created.
			if (!isCoolDown)
			{
				UnityEngine.Object.Instantiate(enemyKind[currentEnemyID], currentPawnPoint.position, currentPawnPoint.rotation);
			}
			nextPawnTime = nextPawnTime + pawnRate;
		}
		// Sets the target flag once the score passes the last threshold and matches totalScore.
		if (playerCol.score >= pawnFa[5] + 1f && playerCol.score == playerCol.totalScore && !playerCol.isToTarget && MenuControl.isAdventure)
		{
			playerCol.isToTarget = true;
		}
	}

	public virtual void ChoicePawnPoint()
	{
		int pointIndex;
		while (true)
		{
			// Random.Range with floats can return the maximum, so 5 can occur and % 5 maps it to
			// 0. The loop retries until the index differs from the last one. Since lastPawnNumber
			// starts at 0, the first spawn never uses point 0.
			pointIndex = UnityEngine.Mathf.FloorToInt(UnityEngine.Random.Range(0f, 5f)) % 5;
			if (lastPawnNumber != pointIndex)
			{
				break;
			}
		}
		lastPawnNumber = pointIndex;
		currentPawnPoint = pawnPoint[pointIndex];
	}

	/// <summary>
	/// Adventure tiers by totalScore. For example, at rank 1 a score of 4 gives a 3-second
	/// interval, 10 gives 2 seconds, 30 gives 1 second, and above 45 the rank ends.
	/// </summary>
	public virtual void ChangePawnRate()
	{
		if (playerCol.totalScore <= pawnFa[3])
		{
			pawnRate = pawnFa[0];
			if (isShowDebug)
			{
				UnityEngine.Debug.Log("pawnRate      " + pawnRate);
				isShowDebug = false;
			}
		}
		else
		{
			if (playerCol.totalScore > pawnFa[3] && playerCol.totalScore <= pawnFa[4])
			{
				pawnRate = pawnFa[1];
				if (!isShowDebug)
				{
					UnityEngine.Debug.Log("pawnRate      " + pawnRate);
					isShowDebug = true;
				}
			}
			else
			{
				if (playerCol.totalScore > pawnFa[4] && playerCol.totalScore <= pawnFa[5])
				{
					// Only the first entry into the final tier starts a 7-second pause.
					if (switchCoolDown)
					{
						coolTimeStart = UnityEngine.Time.timeSinceLevelLoad + 7f;
						switchCoolDown = false;
					}
					pawnRate = pawnFa[2];
					if (MapSelect.currentRank == 9 && !isTowerActive)
					{
						// Rank 9 only, and only once: it starts the towers and adds 70 to
						// totalScore.
						towerLau.setTowerActive(100, 1000f);
						isTowerActive = true;
						playerCol.totalScore = playerCol.totalScore + 70;
					}
					UnityEngine.Debug.Log(playerCol.totalScore);
					// isShowDebug flips at each tier change, so the final-wave flag is scheduled
					// only if the flag is true on entry.
					if (isShowDebug)
					{
						UnityEngine.Debug.Log("pawnRate      " + pawnRate);
						isShowDebug = false;
						StartCoroutine(SetFinalWave());
					}
				}
				else
				{
					// Past the last threshold, the interval of 100 seconds and a table of only
					// kind 0 in effect end spawning.
					pawnRate = 100f;
					pro = proO;
				}
			}
		}
		if (UnityEngine.Time.timeSinceLevelLoad > coolTimeStart)
		{
			isCoolDown = false;
		}
		else
		{
			isCoolDown = true;
		}
	}

	public virtual System.Collections.IEnumerator SetFinalWave()
	{
		// Raises the final banner flag 8 seconds after the final tier starts.
		yield return new UnityEngine.WaitForSeconds(8f);
		GUIControler.isFinalActive = true;
	}

	public virtual System.Collections.IEnumerator SetWave()
	{
		yield return new UnityEngine.WaitForSeconds(7f);
		GUIControler.isWaveActive = true;
	}

	public virtual System.Collections.IEnumerator SetHugeWave()
	{
		yield return new UnityEngine.WaitForSeconds(7f);
		GUIControler.isHugeActive = true;
	}

	public virtual void ChangeEnemyKind()
	{
		// rNum runs from 0.00 to 0.99 in steps of 0.01 and is compared against running sums. With
		// proA, 0.85 fails 0.8 and passes 0.8 + 0.2, giving kind 3.
		rNum = 0.01f * UnityEngine.Mathf.FloorToInt(UnityEngine.Random.value * 100f);
		if (rNum <= pro[0])
		{
			currentEnemyID = 0;
		}
		else
		{
			if (rNum <= pro[0] + pro[1])
			{
				currentEnemyID = 1;
			}
			else
			{
				if (rNum <= pro[0] + pro[1] + pro[2])
				{
					currentEnemyID = 2;
				}
				else
				{
					if (rNum <= pro[0] + pro[1] + pro[2] + pro[3])
					{
						currentEnemyID = 3;
					}
					else
					{
						if (rNum <= pro[0] + pro[1] + pro[2] + pro[3] + pro[4])
						{
							currentEnemyID = 4;
						}
						else
						{
							if (rNum <= pro[0] + pro[1] + pro[2] + pro[3] + pro[4] + pro[5])
							{
								currentEnemyID = 5;
							}
							else
							{
								if (rNum <= pro[0] + pro[1] + pro[2] + pro[3] + pro[4] + pro[5] + pro[6])
								{
									currentEnemyID = 6;
								}
								else
								{
									if (rNum <= pro[0] + pro[1] + pro[2] + pro[3] + pro[4] + pro[5] + pro[6] + pro[7])
									{
										currentEnemyID = 7;
									}
									else
									{
										if (rNum <= pro[0] + pro[1] + pro[2] + pro[3] + pro[4] + pro[5] + pro[6] + pro[7] + pro[8])
										{
											if (MenuControl.isAdventure)
											{
												// In adventure, kind 8 is allowed only above
												// pawnFa[4] and while fewer than three have been
												// rolled; otherwise kind 1 is used.
												if (playerCol.totalScore > pawnFa[4] && totalRedEnemy < 3)
												{
													currentEnemyID = 8;
												}
												else
												{
													currentEnemyID = 1;
												}
											}
											else
											{
												currentEnemyID = 8;
											}
										}
										else
										{
											// A roll above the table's total falls back to kind 0.
											currentEnemyID = 0;
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// A kind rolled twice in a row becomes kind 0.
		if (currentEnemyID == lastEnemyID)
		{
			currentEnemyID = 0;
		}
		// Adds each kind's weight to totalScore and to the blue count that Update caps; kinds 2, 3
		// and 8 add nothing to the blue count.
		switch (currentEnemyID)
		{
			case 0:
				playerCol.currentBlueNumber = playerCol.currentBlueNumber + 1;
				playerCol.totalScore = playerCol.totalScore + 1;
				break;
			case 1:
				playerCol.currentBlueNumber = playerCol.currentBlueNumber + 3;
				playerCol.totalScore = playerCol.totalScore + 3;
				break;
			case 2:
				playerCol.totalScore = playerCol.totalScore + 5;
				break;
			case 3:
				playerCol.totalScore = playerCol.totalScore + 5;
				break;
			case 4:
				playerCol.currentBlueNumber = playerCol.currentBlueNumber + 5;
				playerCol.totalScore = playerCol.totalScore + 5;
				break;
			case 5:
				playerCol.currentBlueNumber = playerCol.currentBlueNumber + 3;
				playerCol.totalScore = playerCol.totalScore + 8;
				break;
			case 6:
				playerCol.currentBlueNumber = playerCol.currentBlueNumber + 3;
				playerCol.totalScore = playerCol.totalScore + 8;
				break;
			case 7:
				playerCol.currentBlueNumber = playerCol.currentBlueNumber + 7;
				playerCol.totalScore = playerCol.totalScore + 7;
				break;
			case 8:
				playerCol.totalScore = playerCol.totalScore + 20;
				totalRedEnemy = totalRedEnemy + 1;
				break;
		}
		lastEnemyID = currentEnemyID;
	}
}
