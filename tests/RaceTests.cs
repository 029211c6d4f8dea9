using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The race scene's jobs, played from the menu with the host's commands as a player plays them:
/// the lanes between the traffic are at x -8, -4, 0, 4 and 8.
/// </summary>
public class RaceTests : GameTest
{
	static BikeController Bike
	{
		get { return BikeController.Instance; }
	}

	/// <summary>
	/// From the garage through the mode screen into the race, past the 3-2-1 counter.
	/// </summary>
	void StartRace(string mode, int missionLevel = 0, int cash = 0)
	{
		LaunchToGarage();
		User.MissionLevel = missionLevel;
		User.EarnCash(cash);
		Run("tap btn_play");
		Run("wait 1");
		Run("tap " + mode);
		Run("tap GameModeSelectorGUI/btn_play");
		Run("wait 4");
		Assert.Equal(2, Application.loadedLevel);
	}

	/// <summary>
	/// Rides for that long on the throttle (below topSpeed only), steering in short taps toward x,
	/// and returns every screen seen on the way.
	/// </summary>
	string RideAt(float x, float seconds, float topSpeed = 1000)
	{
		string seen = string.Empty;
		for (float t = 0; t < seconds;)
		{
			float dx = x - Bike.transform.position.x;
			string keys = Bike.currentSpeed < topSpeed ? "UpArrow" : "DownArrow";
			float hold = 0.2f;
			if (Mathf.Abs(dx) > 0.15f)
			{
				keys += dx > 0 ? "+RightArrow" : "+LeftArrow";
				hold = Mathf.Min(0.2f, Mathf.Abs(dx) / 12);
			}
			Run("hold " + keys + " " + hold.ToString(System.Globalization.CultureInfo.InvariantCulture));
			// A hold takes a frame more on each side.
			t += hold + 2 / 60f;
			seen += Screen() + "\n";
		}
		return seen;
	}

	/// <summary>
	/// Rides in a lane until the bike hits a car, then lets the crash play.
	/// </summary>
	void CrashInLane()
	{
		for (int i = 0; i < 120 && !Bike.IsCrashed(); i++)
			RideAt(2, 0.5f);
		Assert.True(Bike.IsCrashed());
		Run("wait 2");
	}

	[Fact]
	public void OneWayRideScoresTrafficNearMissCombosWheeliesAndMissions()
	{
		StartRace("btn_oneWay");
		Assert.Contains("[HUD] 0 m | 0 | II (btn_pause) | x1.0\n", Screen());

		string seen = RideAt(4, 20);
		Assert.Matches("road: 241 km/h at x \\d\\.\\d \\| .*car x -?\\d+ \\d+ m", seen);
		Assert.Contains("| x5.0 |", seen);
		Assert.Matches("\\| \\+\\d00 x\\d+", seen);
		Assert.Contains("Overtake 5 cars in one ride", seen);
		Assert.True(MissionSystem.IsMissionFinished(1));
		Assert.InRange(MissionSystem.missionParams[0], 1000, 1500);

		Run("hold UpArrow+Space 2");
		Assert.Matches("x10\\.0 \\| .*WHEELIE \\d\\.\\ds", Screen());
	}

	[Fact]
	public void TwoWayRideCountsTheOncomingLane()
	{
		StartRace("btn_twoWay", 5);
		string seen = RideAt(-4, 14);
		Assert.Contains("| x12.0 |", seen);
		Assert.Matches("ONCOMING LANE \\d+\\.\\ds", seen);
		Assert.Matches("\\w+ oncoming x -\\d", seen);
		Assert.Matches("\\| \\+\\d00 x\\d+", seen);
		// Level 6's third mission: 0.5 km in the oncoming lane.
		Assert.Contains("Drive 0.5 km in the oncoming lane", seen);
	}

	[Fact]
	public void MissionArrowShowsOnACarAsItDrivesIntoTheMissionsStretch()
	{
		// Level 18's second mission: 10 near misses of ambulances between 3 and 5 km.
		StartRace("btn_twoWay", 17);
		RideAt(0, 3);
		Car car = Bike.GetCarPool().GetActiveCars().Find(c => !c.isBackward);
		car.carType = eCarType.ambulance;
		// Met a little before 3 km, it has no arrow until it gets there.
		car.transform.position = new Vector3(car.transform.position.x, 0, 2990 - Bike.PlusDistance);
		car.InitMission();
		GameObject arrow = car.transform.Find("Arrow(Clone)").gameObject;
		Assert.False(arrow.activeSelf);
		Run("wait 1");
		Assert.True(car.transform.position.z + Bike.PlusDistance > 3000);
		Assert.True(arrow.activeSelf);
	}

	[Fact]
	public void PoliceChaseRoadblocksRaiseThePoliceLevelAndCallTheHelicopter()
	{
		// The first roadblock comes after 100 m instead of 2000, and the helicopter with it.
		BalanceTheGame.roadBlockDistances[0] = 100;
		BalanceTheGame.PoliceLevelHelicopter = 1;
		StartRace("btn_police", 7);
		Assert.Matches("x1\\.5 \\| \\*\n", Screen());
		Assert.Contains("police car behind", Screen());

		// The traffic ahead drains away before the roadblock goes up; the gap is open at x 0.
		string seen = RideAt(0, 25);
		Assert.Matches("road: 241 km/h at x -?0\\.\\d \\| roadblock \\d+ m", seen);
		Assert.Equal(1, GameLogic.GetPoliceLevel);
		Assert.Contains("x8.8 | * | *", Screen());
		Assert.Contains("| helicopter", Screen());
		Assert.False(Bike.IsCrashed());

		// A crash while the traffic is held back for the next roadblock: the revive lets it flow.
		User.EarnCash(500);
		BarrierGenerator barriers = BarrierGenerator.Instance;
		for (int i = 0; i < 100 && barriers.state != 1; i++)
			RideAt(0, 0.5f);
		Assert.Equal(1, barriers.state);
		CrashInLane();
		Run("tap btn_ok");
		Assert.Equal(0, barriers.state);
		Assert.All(barriers.carGenerators, generator => Assert.False(generator.pauseEmit));
	}

	[Fact]
	public void CrashOffersTheReviveTwiceAtRisingPricesThenPaysOut()
	{
		StartRace("btn_oneWay", 0, 3000);
		CrashInLane();
		Assert.Contains("Revive and ride on for $500?", Screen());
		Run("tap btn_ok");
		Assert.Equal(2500, User.Cash);
		// The ride waits for the counter again.
		float z = Bike.transform.position.z;
		Run("wait 0.5");
		Assert.Matches("\\[HUD\\] .*\\| [321]\n", Screen());
		Run("wait 2.5");
		Assert.Equal(z, Bike.transform.position.z);

		CrashInLane();
		Assert.Contains("Revive and ride on for $2,000?", Screen());
		Run("tap btn_ok");
		Assert.Equal(500, User.Cash);
		Run("wait 3");

		CrashInLane();
		Run("wait 1");
		string screen = Screen();
		Assert.DoesNotContain("Revive", screen);
		Assert.Contains("[MissionGUI] MISSIONS", screen);
		GameLogic.Result result = GameLogic.Instance.resultData;
		Assert.True(result.cash > 0);
		Assert.Equal(500 + result.cash, User.Cash);
		Assert.Equal(result.score, User.BestScoreOneWay);

		// Three lives rode the 1.5 km and overtook 5 cars in one ride: level 1's missions are done.
		Run("wait 4");
		Run("tap btn_next");
		Assert.Contains("[MissionLevelUpGUI] LEVEL UP! | 2", Screen());
	}

	[Fact]
	public void ResultsDoubleTheCashByVideoAndLeadToMissionsRestartAndGarage()
	{
		StartRace("btn_oneWay");
		CrashInLane();
		Run("tap btn_cancel");
		Run("wait 4");
		Run("tap btn_next");
		GameLogic.Result result = GameLogic.Instance.resultData;
		int cash = result.cash;
		Assert.Equal(cash, User.Cash);
		Assert.Contains("[ResultsGUI] RESULTS | SCORE | " + Util.FormatCash(result.score) + " | DISTANCE | " + Util.FormatCash(result.distance) + " m | CASH | $" + Util.FormatCash(cash), Screen());
		Assert.Contains("DOUBLE CASH (btn_doubleCash)", Screen());

		// A second tap while the video plays is refused, and the sound still comes back after it.
		Run("tap btn_doubleCash");
		Run("tap btn_doubleCash");
		Run("wait 1");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(2 * cash, User.Cash);
		Assert.Contains("CASH | $" + Util.FormatCash(2 * cash), Screen());
		Assert.DoesNotContain("btn_doubleCash", Screen());

		Run("tap ResultsGUI/btn_missions");
		Assert.Contains("[MissionGUI] MISSIONS | Drive 1.5 km", Screen());
		Run("tap MissionGUI/btn_next");
		Assert.Contains("[ResultsGUI]", Screen());

		Run("tap btn_restart");
		Run("wait 4");
		Assert.Equal(4, User.Lives);
		Assert.Contains("[HUD] 0 m | 0 |", Screen());

		CrashInLane();
		Run("tap btn_cancel");
		Run("wait 4");
		Run("tap btn_next");
		Run("tap btn_garage");
		Run("wait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("[GarageGUI]", Screen());
	}

	[Fact]
	public void PauseByButtonOrEscapeStopsTheRaceUntilResumedOrLeft()
	{
		StartRace("btn_oneWay");
		Run("hold UpArrow 2");
		Run("tap btn_pause");
		float z = Bike.transform.position.z;
		float time = GameLogic.Instance.time;
		Run("hold UpArrow 3");
		Assert.Contains("[PauseGUI] PAUSED | Drive 1.5 km", Screen());
		Assert.Equal(z, Bike.transform.position.z);
		Assert.Equal(time, GameLogic.Instance.time);

		// Resuming skips the counter.
		Run("tap btn_continue");
		Run("hold UpArrow 1");
		Assert.True(Bike.transform.position.z > z + 20);

		Run("key Escape");
		Run("wait 1");
		Assert.Contains("[PauseGUI]", Screen());
		Run("key Escape");
		Run("wait 1");
		Assert.Contains("[HUD]", Screen());

		// Paused and resumed while the HUD still slides out: the HUD comes back and pauses again.
		Run("hold Escape 0.1");
		Run("key Escape");
		Run("wait 1");
		Assert.Contains("[HUD]", Screen());
		Run("key Escape");
		Run("wait 1");
		Run("tap btn_exit");
		Run("wait 1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0f, MissionSystem.missionParams[0]);
	}

	/// <summary>
	/// The versus screen from the garage, on the seed at that place in MULTIPLAYER_RANDOM_SEEDS.
	/// </summary>
	void MultiplayerRace(int seedPlace, eBike bike, int level)
	{
		LaunchToGarage();
		GameModeSelectorGUI.multiplayerSeed = seedPlace;
		User.SelectedBike = (int)bike;
		foreach (eUpgrade upgrade in System.Enum.GetValues(typeof(eUpgrade)))
			PlayerPrefs.SetInt("BikeLevel_" + bike + "_" + upgrade, level);
		Run("tap btn_multiplayer");
		Assert.Contains("RIVAL | " + BikeDatas.GetBikeDataByID(bike).Name, Screen());
		Run("tap btn_race");
		Run("wait 4");
		// The ghost starts a little ahead.
		Assert.Contains("[HUD] 0 m | 0 | II (btn_pause) | x" + BikeDatas.GetBikeDataByID(bike).ScoreMultiplier.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + " | 1ST | 00:04 | 2ND | 0 m | 00:04", Screen());
	}

	[Fact]
	public void MultiplayerRaceToTheFinishWinsAndSavesTheGhost()
	{
		string file = Path.Combine(dir, "GhostDatas_5.txt");
		MultiplayerRace(4, eBike.MondaCBR, 4);
		// Seed 5's bundled ghosts take 59.6 to 81 s.
		Assert.Equal(5, MultiplayerVersusGUI.selectedGhostData.randomSeed);
		Assert.Equal(8, File.ReadAllLines(file).Length);

		string seen = RideAt(4, 30);
		Assert.Matches("ghost -\\d+ m \\| finish \\d+ m", seen);
		// Overtaken, the ghost's entry slides down under the rider's and shrinks.
		Assert.Matches("\\| 1ST \\| \\d+ m \\| 00:\\d\\d \\| 2ND \\| 00:\\d\\d\n", seen);
		HUD hud = GUI2D.Instance.hud;
		Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), hud.enemyInfo.transform.localScale);
		Assert.True(hud.myInfo.transform.position.y > hud.enemyInfo.transform.position.y + 90);
		seen = RideAt(4, 30);
		Assert.True(Bike.IsFinished());
		Assert.Matches("FINISH 00:5\\d", seen);

		float time = GameLogic.Instance.multiplayerResultData.myTime;
		Assert.Contains("[ResultsGUI] RESULTS | YOU WIN! | YOUR TIME | " + Util.GetFormattedTime(time) + " | RIVAL'S TIME | " + Util.GetFormattedTime(MultiplayerVersusGUI.selectedGhostData.finishTime) + " | PRIZE | $1,500", Screen());
		Assert.Equal(1500, User.Cash);
		Assert.Equal(3, User.MultiplayerWins);
		string[] lines = File.ReadAllLines(file);
		Assert.Equal(10, lines.Length);
		Assert.StartsWith("10_4_4_4_106_5_" + time.ToString(System.Globalization.CultureInfo.InvariantCulture), lines[8]);
		Assert.Matches(";-?\\d*\\.\\d#500\\d\\.\\d#[^;]+$", lines[9]);
		Assert.Equal(time, PlayerPrefs.GetFloat("MULTIPLAYER_AVERAGE_5"));
	}

	[Fact]
	public void MultiplayerRaceBehindTheGhostIsLostPaysNothingAndLeavesAGhostThatRidesInStep()
	{
		MultiplayerRace(3, eBike.Scooter, 0);
		// Seed 4's bundled ghosts take 56.7 to 77 s; the scooter needs about 80.
		Transform rival = Object.FindObjectOfType<GhostBike>().transform;
		string seen = string.Empty;
		while (rival.position.z < 4900)
			seen += RideAt(4, 0.5f);
		// To its last sample the ghost never turns back.
		for (int i = 0; i < 180; i++)
		{
			float was = rival.position.z;
			Run("frames 1");
			Assert.True(rival.position.z >= was);
		}
		seen += RideAt(4, 30);
		Assert.Contains("| 2ND |", seen);
		Assert.Contains("FINISHED", seen);
		Run("wait 3");
		Assert.Contains("YOU LOSE", Screen());
		Assert.Contains("PRIZE | $" + Util.FormatCash(GameLogic.Instance.multiplayerResultData.winnerCash), Screen());
		Assert.Equal(0, User.Cash);
		Assert.Equal(1, User.MultiplayerWins);

		// The same ride again, on a new launch, against the ghost it recorded.
		GhostData ride = GhostData.ghostDatas[GhostData.ghostDatas.Count - 1];
		Relaunch();
		Run("wait 2");
		Run("wait 1");
		GameModeSelectorGUI.multiplayerSeed = 3;
		Run("tap btn_multiplayer");
		MultiplayerVersusGUI.selectedGhostData = ride;
		Run("tap btn_race");
		Run("wait 4");
		seen = RideAt(4, 40);
		foreach (System.Text.RegularExpressions.Match lead in System.Text.RegularExpressions.Regex.Matches(seen, "ghost ([-+]?\\d+) m"))
			Assert.InRange(int.Parse(lead.Groups[1].Value), -5, 5);

		// It waits while the race is paused.
		Run("tap btn_pause");
		GhostBike ghost = Object.FindObjectOfType<GhostBike>();
		float z = ghost.transform.position.z;
		Run("wait 10");
		Assert.Equal(z, ghost.transform.position.z);
	}

	[Fact]
	public void NearMissesCountOnlyAboveThreeQuartersOfTopSpeed()
	{
		StartRace("btn_oneWay");
		// 45 m/s passes the cars (15-30 m/s) below 75 % of the scooter's 67.
		string seen = RideAt(4, 25, 45);
		Assert.True(MissionSystem.missionParams[1] >= 3);
		// A car alongside in the next lane, inside its near-miss box (up to 3 m ahead or behind).
		Assert.Matches("road: 1[56]\\d km/h at x \\d\\.\\d \\| .*car x [26] -?[0-3] m", seen);
		Assert.DoesNotMatch("\\+\\d00 x\\d", seen);

		seen = RideAt(4, 10);
		Assert.Matches("\\+\\d00 x\\d", seen);
	}
}
