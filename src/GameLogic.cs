/*
 * Runs one ride's scoring, timers and end-of-ride payout, exposed to other objects through the
 * static Instance. Init resets per-ride state, seeds a random source and, in multiplayer, spawns a
 * ghost rider and a finish line. During the ride, OnDistanceTaken receives each new total distance
 * and OnNearMiss receives close passes; both feed score, combo and mission events. Update counts
 * down the combo window, toggles the traffic-jam flags on random timers and pushes race progress
 * to the HUD. OnDie or OnMultiplayerFinished then turns the ride into cash, leaderboard and
 * analytics reports, and opens a results screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameLogic : MonoBehaviour 
{
	/// <summary>
	/// Z distance at which the multiplayer race ends. Init places the finish line here, and Update
	/// divides distances by it to get progress, so 2500 units reads as 0.5.
	/// </summary>
	public const int MULTIPLAYER_FINNISH_LINE = 5000;
	public const float MULTIPLAYER_MIN_TRAFFIC_SPEED = 28.0f;
	public const float MULTIPLAYER_MAX_TRAFFIC_SPEED = 30.0f;
	public const float MULTIPLAYER_MIN_TRAFFIC_DISTANCE = 75.0f;
	public const float MULTIPLAYER_MAX_TRAFFIC_DISTANCE = 200.0f;
	public const int MULTIPLAYER_MAX_GHOSTS_PER_SEED = 50;
	/// <summary>
	/// FindSuitableGhostData picks from up to half this many ghosts on each side of the player's
	/// rank, which is 10 below and 10 above.
	/// </summary>
	public const int MULTIPLAYER_COHORT_SIZE = 20;

	public static GameLogic Instance;

	/// <summary>
	/// Multiplayer seed table. A GameModeSelectorGUI.multiplayerSeed of 0 picks a random entry; any
	/// other value is a 1-based index into this array.
	/// </summary>
	public static int[] MULTIPLAYER_RANDOM_SEEDS = new int[]{ 
		69696, 
		97, 
		4,
		5,
		7
	};

	public static int[] REVIVE_CASH_COST = new int[]
	{
		500,
		2000
	};

	public static int PossibleAdCount = 0;
	/// <summary>
	/// OnDie clears this before awaiting the bike's death coroutine. If it is true once that
	/// coroutine finishes, the whole payout is skipped.
	/// </summary>
	public static bool wasRevived = false;

	/// <summary>
	/// Clamps the frame time into a fixed band: a 0.005 s frame reads as 0.0167 and a 0.1 s frame
	/// reads as 0.0334.
	/// </summary>
	public static float DeltaTime
	{
		get
		{
			return Mathf.Clamp(Time.deltaTime, 0.0167f, 0.0334f);
		}
	}

	private float score = 0;
	private float distance = 0;
	/// <summary>
	/// Near-miss points banked during the current chain. They are paid into score, multiplied by
	/// comboMult, only when comboTimer runs out.
	/// </summary>
	private float comboScore = 0;
	[HideInInspector]
	public float time;

	private int		comboMult	 = 0;
	private float	comboTimer	 = 0;
	private int		maxCombo	 = 0;
	private float	twoWayModeMultiplier		 = 1.2f;
	private float	reverseLineMultiplier		 = 2.0f;
	private float	policeModeMultiplier		 = 1.5f;
	private float	wheelyMultiplier			 = 2.0f;
	private float	highspeedMultiplier			 = 5.0f;
	private float	nearMissScore                = 100;
	private float	comboTime					 = 5.0f;
	private float	nearMissFuelAdd				 = 0.25f;
	private float	bikeScoreMultiplier			 = 1.0f;
	/// <summary>
	/// Length of the current unbroken opposite-lane streak in seconds. It drops to 0 on the first
	/// step without the condition; wheelyTime works the same way.
	/// </summary>
	private float	reverseLineTime				 = 0.0f;
	private float	wheelyTime					 = 0.0f;
	/// <summary>
	/// Longest single wheelie streak and total wheelie time. OnDie uses them for achievements and
	/// cash.
	/// </summary>
	private float	maxWheelyTime				 = 0.0f;
	private float	sumWheelyTime				 = 0.0f;

	/// <summary>
	/// Starts at 0 but is reported as policeLevel + 1, so level 0 reaches missions and the
	/// leaderboard as 1.
	/// </summary>
	private int 	policeLevel					 = 0;
	
	[HideInInspector]
	private GhostBike ghost;
	/// <summary>
	/// Seeded with the ghost's recorded seed in multiplayer, and with the whole seconds since
	/// startup otherwise.
	/// </summary>
	public ZZRandom zzRandom;

	public bool isTrafficJam = false;
	public bool isTrafficJamBackward = false;

	/// <summary>
	/// Seconds left until Update flips isTrafficJam. The backward counter drives
	/// isTrafficJamBackward.
	/// </summary>
	public float nextTrafficJamTime = 0;
	public float nextTrafficJamTimeBackward = 0;

	private float pSpeed;

	void Awake()
	{
		// Awake runs before any Start, so other objects can reach Instance from their own Start.
		Instance = this;
	}

	void Start ()
	{
		// The first ride is set up here; ReInit repeats the setup for later rides.
		Init();
	}

	public void SetPoliceChase()
	{
		BikeController.Instance.GetCarPool().SetSiren(true);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if ( Input.GetKey(KeyCode.A) == true )
		{
			SetPoliceChase();
		}

		// combo
		if (comboTimer > 0) 
		{
			comboTimer -= Time.deltaTime;
			if (comboTimer <= 0)
			{
				comboTimer = 0;
				// Pays out the chain once the window closes. For example, three near misses give
				// comboScore 300 and comboMult 3, so 900 points are added.
				var c_score = comboScore * comboMult;
				score += c_score;

				MissionSystem.OnEvent(MissionSystem.Mission.eType.score, c_score, true);

				comboScore = 0;
				comboMult = 0;
			}
		}

		// traffic jam
		nextTrafficJamTime -= Time.deltaTime;
		if ( nextTrafficJamTime < 0 )
		{
			// Each toggle draws the length of the phase just entered: jams last 10–15 s and the
			// gaps between them last 15–30 s.
			isTrafficJam = !isTrafficJam;
			
			if ( isTrafficJam )
				nextTrafficJamTime = UnityEngine.Random.Range(10.0f, 15.0f);
			else
				nextTrafficJamTime = UnityEngine.Random.Range(15.0f, 30.0f);
		}

		nextTrafficJamTimeBackward -= Time.deltaTime;
		if ( nextTrafficJamTimeBackward < 0 )
		{
			// Backward jams are shorter and rarer, lasting 3–7 s with gaps of 35–70 s.
			isTrafficJamBackward = !isTrafficJamBackward;
			
			if ( isTrafficJamBackward )
				nextTrafficJamTimeBackward = UnityEngine.Random.Range(03.0f, 07.0f);
			else
				nextTrafficJamTimeBackward = UnityEngine.Random.Range(35.0f, 70.0f);
		}


		// The race clock only advances while riding, so pausing and finishing freeze it.
		if ( BikeController.Instance.IsPaused() == false 
			 && 
		     BikeController.Instance.IsFinished() == false )
			time += Time.deltaTime;

        // The HUD gets the fraction of the course covered by the player and by the ghost. Without
        // a ghost it receives 0 and the origin.
        if ( GUI2D.Instance.GetHUD() != null )
            GUI2D.Instance.GetHUD().UpdateMultiplayer(time, 
                                                  this.distance / MULTIPLAYER_FINNISH_LINE, 
                                                  this.time, 
                                                  ghost != null ? ghost.transform.position.z / MULTIPLAYER_FINNISH_LINE : 0,
                                                  ghost != null ? ghost.transform.position : Vector3.zero);
	}
	
	public void IncreasePoliceLevel()
	{
		++policeLevel;
		// The helicopter is enabled once the level reaches the balance threshold, and only if it
		// is not already active.
		if(policeLevel >= BalanceTheGame.PoliceLevelHelicopter && BikeController.Instance.Helicopter.gameObject.activeSelf == false)
			BikeController.Instance.EnableHelicopter();

		MissionSystem.OnEvent(MissionSystem.Mission.eType.reachPoliceLevel, policeLevel + 1, false);
		
		GUI2D.Instance.GetHUD().UpdateStar(policeLevel);

		PluginManager.social.SubmitScore(eLeaderboard.PoliceLevel, policeLevel+1);
	}

	public static int GetPoliceLevel
	{
		get
		{
			// Returns 0 when no GameLogic exists yet.
			if ( null == Instance ) return 0;
			return Instance.policeLevel;
		}
	}
	
	/// <summary>
	/// policeLevel is not among the fields reset here, so the reachPoliceLevel event below reports
	/// whatever level is current.
	/// </summary>
	public void Init()
	{
		score = 0;
		distance = 0;
		comboMult = 0;
		comboScore = 0;
		comboTimer = 0;
		maxWheelyTime = 0;
		sumWheelyTime = 0;
		maxCombo = 0;
		time = 0;

		this.isTrafficJam = false;
		this.isTrafficJamBackward = false;

		User.PlayCount++;

		MissionSystem.OnResetLastMatchData ();

		// Rain ambience plays only on the TropicalStorm level; every other level gets road
		// ambience.
		SoundManager.Instance.PlayAmbient ( RoadGenerator.Instance.levelData.LevelType == eLevel.TropicalStorm ? SoundManager.eAmbientType.rain : SoundManager.eAmbientType.on_road_busy_no_traffic);

        BikeData data = BikeDatas.GetBikeDataByID((eBike)User.SelectedBike);
        bikeScoreMultiplier = data.ScoreMultiplier;

		nextTrafficJamTime = UnityEngine.Random.Range(15.0f, 30.0f);
		nextTrafficJamTimeBackward = UnityEngine.Random.Range(25.0f, 50.0f);

		MissionSystem.OnEvent(MissionSystem.Mission.eType.reachPoliceLevel, policeLevel+1, false);

		var analPars = new Dictionary<string, string>();
        analPars.Add("Bike", data.Name.ToString());
		analPars.Add("GameMode", User.GameMode.ToString());
		PluginManager.analytics.TrackEvent(eEvent.Play, analPars);

		if ( User.GameMode == eGameMode.Multiplayer )
		{
			zzRandom = new ZZRandom(MultiplayerVersusGUI.selectedGhostData.randomSeed);

			ghost = Instantiate(Resources.Load<GhostBike>("GhostBike"));
			ghost.transform.position = new Vector3(0.0f, 0.0f, 0.0f);
			ghost.transform.rotation = Quaternion.identity;
			// The ghost is parented under this object at the origin, so it starts where the player
			// starts.
			ghost.transform.parent = transform;
			ghost.SetGhostData(MultiplayerVersusGUI.selectedGhostData);

			var line = Instantiate(Resources.Load<GameObject>("MultiplayerFinishLine"));
			line.transform.position = new Vector3(0.0f, 0.0f, MULTIPLAYER_FINNISH_LINE);
		}
		else
		{
			zzRandom = new ZZRandom((int)Time.time);
		}
	}

	public IEnumerator ReInit()
	{
		// Best score and distance must be saved before Init zeroes them.
		User.SetBestScore((int)score);
		User.SetBestDistance((int)distance);
		Init();
		GUI2D.Instance.OpenGUI(GUI2D.eID.hud);

		yield break;
	}

	/// <summary>
	/// Loads the ghosts for the chosen seed and sorts them slowest first. It then scans to the
	/// first ghost faster than the player's stored average time and picks randomly within ±10 ranks
	/// of that point. With 30 ghosts and the scan stopping at 12, begin is 2 and end is 22, so one
	/// of ranks 2–21 is picked. With no stored average, GetFloat gives 0, so the scan runs to the
	/// end and the pick comes from the fastest ten.
	/// </summary>
	public static GhostData FindSuitableGhostData()
	{
		int seedIndex;
		if ( GameModeSelectorGUI.multiplayerSeed == 0 )
			seedIndex = UnityEngine.Random.Range(0, MULTIPLAYER_RANDOM_SEEDS.Length);
		else
			seedIndex = GameModeSelectorGUI.multiplayerSeed - 1;

		var seed = MULTIPLAYER_RANDOM_SEEDS[seedIndex];
		GhostData.Load(seed);
		Debug.LogError("Random Seed: " + seed);

		var ghostDatas = new List<GhostData>();
		for ( int i = 0; i < GhostData.ghostDatas.Count; ++i )
		{
			if ( GhostData.ghostDatas[i].randomSeed == seed )
				ghostDatas.Add(GhostData.ghostDatas[i]);
		}

		ghostDatas.Sort((gd1, gd2) => 
		{
			return gd1.finishTime > gd2.finishTime ? -1 : 1;
		});

		var average = PlayerPrefs.GetFloat("MULTIPLAYER_AVERAGE_" + seed);
		int index = 0;
		for ( ; index < ghostDatas.Count; ++index )
		{
			if (average > ghostDatas[index].finishTime)
				break;
		}

		int begin = Mathf.Max(0, index-GameLogic.MULTIPLAYER_COHORT_SIZE/2);
		int end = Mathf.Min(ghostDatas.Count, index+GameLogic.MULTIPLAYER_COHORT_SIZE/2);

		Debug.Log(begin + " " + end);

		// Because begin ≤ index ≤ end, this case only occurs when no ghost matches the seed. The
		// first loaded ghost is then used, with its seed overwritten to the chosen one.
		if ( end <= begin )
		{
			GhostData.ghostDatas[0].randomSeed = seed;
			return GhostData.ghostDatas[0];
		}

		return ghostDatas[UnityEngine.Random.Range(begin, end)];
	}
	
	public void Revive()
	{
	}

	/// <summary>
	/// c_distance is the new total distance, and only the change since the last call is scored. A
	/// wheelie counts only at high speed. Example: opposite lane at high speed without a wheelie
	/// gives 2 × 5 = 10, so 3 units earn 30 points with a bike multiplier of 1. In Police mode at
	/// level 2, the multiplier is further scaled by 1.5 + 0.5 = 2.
	/// </summary>
	public void OnDistanceTaken(float c_distance, bool reverseLine, bool wheely, bool highspeed)
	{
		wheely &= highspeed;
		var multiplier = (reverseLine ? reverseLineMultiplier : 1) *
						(wheely ? wheelyMultiplier : 1) *
						(highspeed ? highspeedMultiplier : 1);

		multiplier *= bikeScoreMultiplier;

		if (User.GameMode == eGameMode.Reverse) 
			multiplier *= twoWayModeMultiplier;

		if (User.GameMode == eGameMode.Police)
			multiplier *= policeModeMultiplier + policeLevel * 0.25f;

		var c_score = (c_distance - distance) * multiplier;
		score += c_score;

		MissionSystem.OnEvent(MissionSystem.Mission.eType.score, c_score, true);

		reverseLineTime = reverseLine ? reverseLineTime + Time.deltaTime : 0.0f;
		wheelyTime = wheely ? wheelyTime + Time.deltaTime : 0.0f;
		if ( highspeed )
		{
			// wheely already implies highspeed at this point, so this adds the frame time exactly
			// while wheeling.
			sumWheelyTime += wheely ? Time.deltaTime : 0.0f;
		}
		maxWheelyTime = Mathf.Max(wheelyTime, maxWheelyTime);

		// The mission parameters receive the distance from before this step, because this.distance
		// is updated at the end of the method.
		MissionSystem.SetIngameParams(new MissionSystem.IngameParams() 
		                              { 
											distance = this.distance, 
											isWheelie = wheely, 
											isOpposingLane = reverseLine, 
											time = time 
										});

		MissionSystem.OnEvent(MissionSystem.Mission.eType.driveDistance, c_distance - distance, true);
		if ( reverseLine )
			MissionSystem.OnEvent(MissionSystem.Mission.eType.oppositeLaneTime, Time.deltaTime, true);
		if ( wheely )
			MissionSystem.OnEvent(MissionSystem.Mission.eType.wheelieTime, Time.deltaTime, true);
		if ( highspeed )
			MissionSystem.OnEvent(MissionSystem.Mission.eType.highSpeedTime, Time.deltaTime, true);
		MissionSystem.OnEvent(MissionSystem.Mission.eType.combo, comboMult, false);
		
		if ( GUI2D.Instance.GetHUD() != null )
			GUI2D.Instance.GetHUD().UpdateScores((int)score, 
			                                     (int) c_distance, 
			                                     (int)comboScore,
			                                     comboMult,
			                                     multiplier,
			                                     comboTimer / comboTime,
			                                     wheelyTime,
			                                     reverseLineTime,
			                                     User.GameMode == eGameMode.Police);

		// Updating this last means every delta above is measured from the previous call's total.
		distance = c_distance;
	}
	
	/// <summary>
	/// Near misses are ignored in multiplayer and count only above 75% of max speed. Each
	/// qualifying miss restarts the 5 s window, banks 100 points and raises the multiplier. Car
	/// types and colours without a case here send only the general near-miss event.
	/// </summary>
	public void OnNearMiss(eCarType type, eCarColor color)
	{	
		if ( User.GameMode == eGameMode.Multiplayer )
			return;
		
		if ( BikeController.Instance.currentSpeed > BikeController.Instance.maxSpeed * 0.75f )
		{
			SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.Game_Nearmiss_01, 1);
			comboTimer = comboTime;
			comboMult++;
			comboScore += nearMissScore;
			maxCombo = Mathf.Max(maxCombo, comboMult);

			MissionSystem.OnEvent(MissionSystem.Mission.eType.nearMissCars, 1.0f, true);

			switch ( type )
			{
			case eCarType.ambulance:
				MissionSystem.OnEvent(MissionSystem.Mission.eType.nearMissAmbulance, 1.0f, true);
				break;
				
			case eCarType.bus: 
				MissionSystem.OnEvent(MissionSystem.Mission.eType.nearMissBus, 1.0f, true);
				break;
				
			case eCarType.firetruck: 
				MissionSystem.OnEvent(MissionSystem.Mission.eType.nearMissFireTruck, 1.0f, true);
				break;
				
			case eCarType.policecar: 
				MissionSystem.OnEvent(MissionSystem.Mission.eType.nearMissPolice, 1.0f, true);
				break;
				
			case eCarType.sportcar: 
				MissionSystem.OnEvent(MissionSystem.Mission.eType.nearMissSportcar, 1.0f, true);
				break;
				
			case eCarType.taxi: 
				MissionSystem.OnEvent(MissionSystem.Mission.eType.nearMissTaxi, 1.0f, true);
				break;
			}
			
			switch ( color )
			{
			case eCarColor.red:
				MissionSystem.OnEvent(MissionSystem.Mission.eType.nearMissRedCars, 1.0f, true);
				break;
			case eCarColor.grey:
				MissionSystem.OnEvent(MissionSystem.Mission.eType.nearMissGreyCars, 1.0f, true);
				break;
			case eCarColor.white:
				MissionSystem.OnEvent(MissionSystem.Mission.eType.nearMissWhiteCars, 1.0f, true);
				break;
			case eCarColor.blue:
				MissionSystem.OnEvent(MissionSystem.Mission.eType.nearMissBlueCars, 1.0f, true);
				break;
			}
		}
	}

	/// <summary>
	/// Filled by OnDie for the results screen.
	/// </summary>
	public class Result
	{
		public int score;
		public int distance;
		public int cash;
	}
	public Result resultData = new Result();

	/// <summary>
	/// OnMultiplayerFinished sets all three elo fields to 0.
	/// </summary>
	public class MultiplayerResult
	{
		public float myTime;
		public float enemyTime;
		public bool localWin;
		public int winnerCash;

		public int elo_before;
		public int elo_after;
		public int elo_change;
	}
	public MultiplayerResult multiplayerResultData = new MultiplayerResult();

	/// <summary>
	/// Cash is worked out from score, best combo and total wheelie time. For example, score 50000
	/// gives 600, combo 4 gives 80 and 12.3 s of wheelie gives 123. A bike speed of 110 gives a
	/// multiplier of 2, so the payout is 1606, or 3212 with double cash.
	/// </summary>
	public IEnumerator OnDie(string hitObjectName)
	{
		wasRevived = false;
		yield return StartCoroutine( BikeController.Instance.Die(false) );

		if ( wasRevived ) yield break;

		User.SetBestScore((int)score);
		User.SetBestDistance((int)distance);
		
		BikeData bikeData = BikeDatas.GetBikeDataByID((eBike)User.SelectedBike);

		var bikeSpeed = bikeData.MaxSpeed[User.GetBikeLevel((eBike)User.SelectedBike, eUpgrade.speed)];

		var cashScore = Mathf.RoundToInt(score * 0.012f);
		var cashCombo = Mathf.RoundToInt(maxCombo * 20.0f);
		var cashWheelie = Mathf.RoundToInt(sumWheelyTime * 10);

		// Bikes at or below speed 85 get a multiplier of exactly 1.
		var bikeSpeedMultiplier = 1.0f + Mathf.Max((bikeSpeed - 85.0f) / 25.0f, 0.0f);

		int cash = Mathf.RoundToInt((cashScore + cashCombo + cashWheelie) * bikeSpeedMultiplier);

		if ( User.HasDoubleCashIAP == true )
			cash *= 2;


		Debug.Log("CASH - " + cashScore + " " + cashCombo + " " + cashWheelie + " mul:" + bikeSpeedMultiplier);

		User.EarnCash(cash);

		PluginManager.social.SubmitScore(eLeaderboard.MaxCombo, this.maxCombo);
		// The three wheelie achievements need streaks of 3, 8 and 20 seconds.
		if ( maxWheelyTime >= 3 ) PluginManager.social.ReportAchievement(eAchievement.Wheely3Sec, 100);
		if ( maxWheelyTime >= 8 ) PluginManager.social.ReportAchievement(eAchievement.Wheely5Sec, 100);
		if ( maxWheelyTime >= 20 ) PluginManager.social.ReportAchievement(eAchievement.Wheely10Sec, 100);

		if ( maxCombo >= 3 ) 	PluginManager.social.ReportAchievement(eAchievement.Combo3, 100);
		if ( maxCombo >= 5 ) 	PluginManager.social.ReportAchievement(eAchievement.Combo5, 100);
		if ( maxCombo >= 10 ) 	PluginManager.social.ReportAchievement(eAchievement.Combo10, 100);


		Dictionary<string, string> analPars = new Dictionary<string, string>();
		// Analytics values are bucketed: distance in thousands, cash rounded down to hundreds
		// (3212 becomes 3200) and score rounded down to ten-thousands.
		analPars.Add("Distance", ((int)distance / 1000).ToString());
		analPars.Add("Cash", (cash / 100 * 100).ToString());
		analPars.Add("Score", ((int)score / 10000 * 10000).ToString());
		PluginManager.analytics.TrackEvent(eEvent.Die, analPars);


		if ( User.GameMode == eGameMode.Police )
		{
			analPars = new Dictionary<string, string>();
			analPars.Add("Distance", ((int)distance / 1000).ToString());
			analPars.Add("Cash", (cash / 100 * 100).ToString());
			analPars.Add("Score", ((int)score / 10000 * 10000).ToString());
			analPars.Add("HitObject", hitObjectName);
			PluginManager.analytics.TrackEvent(eEvent.DiePoliceChase, analPars);
		}

		MissionSystem.OnMatchFinished ();

		resultData.score = (int)score;
		resultData.distance = (int)distance;
		resultData.cash = cash;
		ResultsGUI.isCashDoubled = false;

		// Follow camera, police radio, traffic and lightning are switched off before the results
		// screen opens.
		BikeController.Instance.BikeFollow.gameObject.SetActive(false);
		BikeController.Instance.PoliceRadio.gameObject.SetActive(false);
		BikeController.Instance.GetCarPool().DeSpawnAll();
		BikeController.Instance.Lightning.gameObject.SetActive(false);
		
		GUI2D.Instance.CloseGUI(GUI2D.Instance.Hud);
		GUI2D.Instance.OpenGUI(GUI2D.eID.mission_results);
	}

	/// <summary>
	/// Keeps a per-seed running average that FindSuitableGhostData later reads. A stored 0 counts
	/// as no record, so the first run stores its own time. After that, each run is averaged with
	/// the stored value: 100 and 80 give 90.
	/// </summary>
	public IEnumerator OnMultiplayerFinished()
	{
		float avg;

		if ( PlayerPrefs.GetFloat("MULTIPLAYER_AVERAGE_" + ghost.ghostData.randomSeed, 0) == 0 )
		{
			avg = time;
		}
		else
		{
			avg = PlayerPrefs.GetFloat("MULTIPLAYER_AVERAGE_" + ghost.ghostData.randomSeed, 0);
			avg += time;
			avg /= 2.0f;
		}

		PlayerPrefs.SetFloat("MULTIPLAYER_AVERAGE_" + ghost.ghostData.randomSeed, avg);

		// The result is computed only after the HUD's finish sequence completes.
		yield return StartCoroutine(GUI2D.Instance.Hud.OnMultiplayerFinish(time));

		multiplayerResultData.myTime = this.time;
		multiplayerResultData.enemyTime = ghost.GetFinishTime();
		// A tie counts as a loss.
		multiplayerResultData.localWin = multiplayerResultData.myTime < multiplayerResultData.enemyTime;

		// A win adds 3 to MultiplayerWins and a loss adds 1.
		if ( multiplayerResultData.localWin )
			User.MultiplayerWins += 3;
		else
			User.MultiplayerWins += 1;

		PluginManager.social.SubmitScore(eLeaderboard.MultiplayerWins, User.MultiplayerWins);

		var analPars = new Dictionary<string, string>();
        analPars.Add("Bike", ((eBike)User.SelectedBike).ToString());
		analPars.Add("Time", ((int)time / 5 * 5).ToString());
		analPars.Add("Win", multiplayerResultData.localWin.ToString());
		analPars.Add("AverageTime", ((int)avg / 5 * 5).ToString());
		PluginManager.analytics.TrackEvent(eEvent.MultiplayerFinished, analPars);

		multiplayerResultData.elo_before = 0;
		multiplayerResultData.elo_after = 0;
		multiplayerResultData.elo_change = 0;

		if ( multiplayerResultData.localWin )
		{
			BikeData bikeData = BikeDatas.GetBikeDataByID((eBike)User.SelectedBike);
			var bikeSpeed = bikeData.MaxSpeed[User.GetBikeLevel((eBike)User.SelectedBike, eUpgrade.speed)];

			var bikeSpeedMultiplier = 1.0f + Mathf.Max((bikeSpeed - 85.0f) / 25.0f, 0.0f);
			// The prize is 1000 times the speed multiplier, rounded down to a multiple of 500: a
			// multiplier of 1.6 gives 1600, then 1500.
			var cash = Mathf.RoundToInt(1000 * bikeSpeedMultiplier);
			cash = cash / 500 * 500;

			if ( User.HasDoubleCashIAP )
				cash *= 2;
			
			User.EarnCash(cash);

			multiplayerResultData.winnerCash = cash;
		}
		else
		{
			// On a loss, winnerCash shows the prize computed from the ghost's bike and speed
			// upgrade, and the player earns nothing.
			BikeData bikeData = BikeDatas.GetBikeDataByID(ghost.ghostData.bike);
			var bikeSpeed = bikeData.MaxSpeed[ghost.ghostData.upg_speed];
			
			var bikeSpeedMultiplier = 1.0f + Mathf.Max((bikeSpeed - 85.0f) / 25.0f, 0.0f);
			var cash = Mathf.RoundToInt(1000 * bikeSpeedMultiplier);
			cash = cash / 500 * 500;
			
			multiplayerResultData.winnerCash = cash;
		}

		BikeController.Instance.SoundStop();
		SoundManager.Instance.StopAmbient();
		
		GUI2D.Instance.CloseGUI(GUI2D.Instance.Hud);
		GUI2D.Instance.OpenGUI(GUI2D.eID.multiplayer_results);
	}
}
