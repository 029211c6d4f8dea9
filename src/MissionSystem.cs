/*
 * Keeps a fixed table of mission levels and tracks the player's progress on the current level's
 * missions across matches. The static constructor builds the table, indexed by level number; each
 * level holds three missions whose progress lives in the matching slot of missionParams. Game code
 * reports events through OnEvent, which checks each mission's distance, mode, wheelie, lane and
 * time conditions before adding to or setting its slot. OnResetLastMatchData clears one-match
 * progress and takes the snapshot that OnMatchCanceled restores. OnMatchFinished advances
 * User.MissionLevel once every mission is done, and the nested Mission type builds each mission's
 * localized text.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionSystem : MonoBehaviour
{
	/// <summary>
	/// contains all mission with their multiplier and cash reward
	/// </summary>
	static List<Level> missionLevels;

	/// <summary>
	/// Progress of each mission slot as it stood when OnResetLastMatchData last ran.
	/// OnMatchCanceled copies it back, and IsMissionFinishedBeforeMatch compares against it.
	/// </summary>
	public static float[] missionParamsBeforeMatch = new float[3];
	/// <summary>
	/// Live progress per mission slot of the current level: slot i belongs to missions[i]. Its
	/// length of 3 caps how many missions a level can use, since every lookup indexes this array
	/// first.
	/// </summary>
	public static float[] missionParams = new float[3];
	/// <summary>
	/// Result of GetActualLevelProgress captured in OnResetLastMatchData, after one-match progress
	/// has been cleared.
	/// </summary>
	public static float progressBeforeMatch = 0f;
	public static int levelBeforeMatch = 0;
	/// <summary>
	/// Set to true by OnMatchFinished when the level advances; nothing in this class clears it.
	/// </summary>
	public static bool needToHandleLevelUp = false;
	/// <summary>
	/// Current match state read by OnEvent's filters. OnResetLastMatchData replaces it with a fresh
	/// instance, so distance and time start at 0 and the flags start false.
	/// </summary>
	public static IngameParams ingameParams = new IngameParams();
	/// <summary>
	/// Scratch values that ToStringParamProgress fills on each call and then joins into its result.
	/// </summary>
	private static float progressParam = 0f;
	private static float progressParamMax = 0f;
	private static string progressText = string.Empty;
	private static string progressMaxText = string.Empty;
	private static string unitText = string.Empty;
	/// <summary>
	/// -1 means nothing has been shown since the last OnResetLastMatchData. ToStringParamProgress
	/// uses lastScore to hold the score display steady between updates.
	/// </summary>
	private static float lastDistance = -1f;
	private static float lastScore = -1f;
	/// <summary>
	/// Runs once before the class is first used. The list position is the level number, so the
	/// first entry is level 0; each level here has a multiplier of 10, a cash reward, and three
	/// missions passed positionally as (type, target, oneMatch, minDist, maxDist, onlyWheelie,
	/// onlyOpposing, timeLimit, policeChase).
	/// </summary>
	static MissionSystem()
	{
	   missionLevels = new List<Level>();
	
	missionLevels.Add(new Level(10, 100, new List<Mission> { 
		new Mission(Mission.eType.driveDistance, 1500, false),
		new Mission(Mission.eType.overTakeCars, 5, true)
	}));
	
	missionLevels.Add(new Level(10, 250, new List<Mission> { 
		new Mission(Mission.eType.overTakeCars, 40, false),
		new Mission(Mission.eType.highSpeedTime, 20, false),
		new Mission(Mission.eType.nearMissCars, 2, false)
	}));
	
	missionLevels.Add(new Level(10, 350, new List<Mission> { 
		new Mission(Mission.eType.nearMissCars, 5, false),
		new Mission(Mission.eType.wheelieTime, 5, false),
		new Mission(Mission.eType.score, 7500, true)
	}));
	
	missionLevels.Add(new Level(10, 500, new List<Mission> { 
		new Mission(Mission.eType.overTakeTaxi, 4, false),
		new Mission(Mission.eType.nearMissBus, 3, false),
		new Mission(Mission.eType.driveDistance, 2500, true)
	}));
	
	missionLevels.Add(new Level(10, 750, new List<Mission> {
		new Mission(Mission.eType.highSpeedTime, 100, false),
		new Mission(Mission.eType.driveDistance, 10000, false),
		new Mission(Mission.eType.nearMissTaxi, 2, true)
	}));
	
	missionLevels.Add(new Level(10, 1000, new List<Mission> {
		new Mission(Mission.eType.oppositeLaneTime, 30, false),
		new Mission(Mission.eType.score, 20000, true),
		new Mission(Mission.eType.driveDistance, 500, false, 0, 0, false, true)
	}));

	// Example of a distance window: the near misses count only between 2000 and 4000 distance
	// units, and all 3 must happen in a single match.
	missionLevels.Add(new Level(10, 1500, new List<Mission> {
		new Mission(Mission.eType.highSpeedTime, 20, false, 0, 0, false, true),
		new Mission(Mission.eType.nearMissCars, 3, true, 2000, 4000),
		new Mission(Mission.eType.overTakeSportcar, 3, true)
	}));
	
	missionLevels.Add(new Level(10, 2000, new List<Mission> {
		new Mission(Mission.eType.wheelieTime, 100, false),
		new Mission(Mission.eType.nearMissBus, 10, false),
		new Mission(Mission.eType.overTakeCars, 10, true, 0, 0, false, false, -1f, true)
	}));
	
	missionLevels.Add(new Level(10, 2500, new List<Mission> {
		new Mission(Mission.eType.score, 200000, false),
		new Mission(Mission.eType.oppositeLaneTime, 70, false),
		new Mission(Mission.eType.driveDistance, 5000, true)
	}));
	
	missionLevels.Add(new Level(10, 3000, new List<Mission> {
		new Mission(Mission.eType.overTakeBlueCars, 30, false),
		new Mission(Mission.eType.combo, 6, false, 0, 0, false, false, -1f, true),
		new Mission(Mission.eType.nearMissBus, 4, true, 0, 0, true)
	}));
	
	missionLevels.Add(new Level(10, 3500, new List<Mission> {
		new Mission(Mission.eType.reachPoliceLevel, 2, true, 0, 0, false, false, -1f, false),
		new Mission(Mission.eType.nearMissCars, 20, false, 0, 0, false, true),
		new Mission(Mission.eType.score, 50000, true)
	}));
	
	missionLevels.Add(new Level(10, 4000, new List<Mission> {
		new Mission(Mission.eType.wheelieTime, 150, false),
		new Mission(Mission.eType.overTakeFireTruck, 10, false, 0, 0, true),
		new Mission(Mission.eType.highSpeedTime, 30, true, 0, 0, false, true)
	}));
	
	missionLevels.Add(new Level(10, 4500, new List<Mission> {
		new Mission(Mission.eType.driveDistance, 60000, false),
		new Mission(Mission.eType.combo, 20, true),
		new Mission(Mission.eType.wheelieTime, 8, true, 1000, 2000)
	}));
	
	missionLevels.Add(new Level(10, 5000, new List<Mission> {
		new Mission(Mission.eType.score, 100000, true),
		new Mission(Mission.eType.nearMissBus, 8, false, 0, 0, false, true),
		new Mission(Mission.eType.oppositeLaneTime, 40, true)
	}));

	missionLevels.Add(new Level(10, 5500, new List<Mission> {
		new Mission(Mission.eType.nearMissPolice, 15, false, 0, 0, true),
		new Mission(Mission.eType.combo, 10, true, 2000, 2500),
		new Mission(Mission.eType.reachPoliceLevel, 3, true, 0, 0, false, false, -1f, false)
	}));

	missionLevels.Add(new Level(10, 6000, new List<Mission> {
		new Mission(Mission.eType.score, 650000, false),
		new Mission(Mission.eType.nearMissCars, 150, false),
		new Mission(Mission.eType.highSpeedTime, 65, true)
	}));
	
	missionLevels.Add(new Level(10, 6500, new List<Mission> {
		new Mission(Mission.eType.oppositeLaneTime, 350, false),
		new Mission(Mission.eType.driveDistance, 9000, true),
		new Mission(Mission.eType.reachPoliceLevel, 4, true, 0, 0, false, false, -1f, false)
	}));
	
	missionLevels.Add(new Level(10, 7000, new List<Mission> {
		new Mission(Mission.eType.overTakeCars, 1000, false),
		new Mission(Mission.eType.nearMissAmbulance, 10, false, 3000, 5000),
		new Mission(Mission.eType.nearMissBus, 30, false, 0, 0, false, true)
	}));
	
	missionLevels.Add(new Level(10, 7500, new List<Mission> {
		new Mission(Mission.eType.nearMissTaxi, 35, false, 0, 0, true),
		new Mission(Mission.eType.driveDistance, 300000, false),
		new Mission(Mission.eType.score, 300000, true)
	}));
	
	missionLevels.Add(new Level(10, 8000, new List<Mission> {
		new Mission(Mission.eType.score, 1500000, false),
		new Mission(Mission.eType.driveDistance, 12000, true),
		new Mission(Mission.eType.nearMissCars, 20, true, 2000, 6000)
	}));

	missionLevels.Add(new Level(10, 8500, new List<Mission> {
		new Mission(Mission.eType.highSpeedTime, 30, true, 0, 0, false, false, -1f, true),
		new Mission(Mission.eType.reachPoliceLevel, 5, true),
		new Mission(Mission.eType.nearMissBus, 10, true, 0, 0, true)
	}));
	
	missionLevels.Add(new Level(10, 9000, new List<Mission> {
		new Mission(Mission.eType.highSpeedTime, 500, false, 0, 0, false, false, -1f, true),
		new Mission(Mission.eType.reachPoliceLevel, 6, true),
		new Mission(Mission.eType.driveDistance, 13500, true)
	}));

	missionLevels.Add(new Level(10, 10000, new List<Mission> {
		new Mission(Mission.eType.nearMissPolice, 3, true, 0, 0, false, false, -1f, true),
		new Mission(Mission.eType.score, 200000, true),
		new Mission(Mission.eType.overTakePolice, 200, false, 0, 0, false, false, -1f, true)
	}));

	missionLevels.Add(new Level(10, 10500, new List<Mission> {
		new Mission(Mission.eType.overTakePolice, 50, false, 0, 0, true, false, -1f, true),
		new Mission(Mission.eType.score, 2000000, false, 0, 0, false, false, -1f, true),
		new Mission(Mission.eType.oppositeLaneTime, 300, false)
	}));
	
	missionLevels.Add(new Level(10, 11000, new List<Mission> {
		new Mission(Mission.eType.nearMissBus, 15, false, 0, 0, false, false, -1f, true),
		new Mission(Mission.eType.oppositeLaneTime, 40, true, 0, 0, true),
		new Mission(Mission.eType.driveDistance, 100000, false)
	}));
	
	missionLevels.Add(new Level(10, 11500, new List<Mission> {
		new Mission(Mission.eType.wheelieTime, 40, true, 0, 0, false, false, -1f, true),
		new Mission(Mission.eType.combo, 10, true, 3000, 4500),
		new Mission(Mission.eType.nearMissCars, 30, false, 2000, 3000, true)
	}));
	
	missionLevels.Add(new Level(10, 12000, new List<Mission> {
		new Mission(Mission.eType.combo, 13, true, 0, 0, false, false, -1f, true),
		new Mission(Mission.eType.wheelieTime, 400, false),
		new Mission(Mission.eType.reachPoliceLevel, 8, true)
	}));

	// Final entry, reached after the 27 real levels, with three nomission entries so the current
	// level always resolves. GetMaxLevel returns its index, 27.
	missionLevels.Add(new Level(0, 0, new List<Mission> {
		new Mission(Mission.eType.nomission, 1f, false),
		new Mission(Mission.eType.nomission, 1f, false),
		new Mission(Mission.eType.nomission, 1f, false)
	}));
	}
	
	/// <summary>
	/// One row of the mission table. cashMultiplier and cashReward are stored here but not read
	/// anywhere in this class.
	/// </summary>
	public class Level
	{
		public List<Mission> missions = null;
		public int cashReward = 0;
		public int cashMultiplier = 0;
		
		public Level(int cashMul, int cashReward, List<Mission> missions)
		{
			this.missions = missions;
			this.cashReward = cashReward;
			this.cashMultiplier = cashMul;
		}
	}
	
	/// <summary>
	/// Definition of one mission goal and how it is described to the player. The progress value
	/// itself is not held here; it lives in MissionSystem.missionParams.
	/// </summary>
	public class Mission
	{
		public eType type = eType.driveDistance;
		public float paramReach = 0f; // when param > missionParamReach than the mission is finished
		public bool isOneMatch = false; // mission needed to be finished in one match (param is reseted after every match when this is true)
		/// <summary>
		/// minDistance takes effect only together with maxDistance: OnEvent and ToString both
		/// ignore it when maxDistance is 0.
		/// </summary>
		public int minDistance = 0; // if > 0 then the mission param (distance)  has to be reached between minDistance and maxDistance. If maxDistance == 0 that than there is no distance limit
		public int maxDistance = 0; // if > 0 then the mission param (distance)  has to be reached in this distance. If maxDistance == 0 that than there is no distance limit
		public bool isOnlyWheelie = false; // if true than the mission param is only added if player is doing wheelie
		public bool isOnlyOpposingLane = false; // if true than the mission param is only added if player is driving on the oppsite lane side
		public float timeLimit = -1f; // mission param is only added if player is not exceeded this time
		public bool isPoliceChase = false; // if true, this missions can ONLY be completed in POLICE mode
		
		public enum eType
		{
			driveDistance, // distance driven
			wheelieTime,
			highSpeedTime,
			oppositeLaneTime, // driving in oppsiting lane
			
			nearMissCars,
			nearMissTaxi,
			nearMissPolice,
			nearMissBus,
			nearMissFireTruck,
			nearMissAmbulance,
			nearMissSportcar,
			nearMissRedCars, // all red cars
			nearMissGreyCars, // all dark-gray cars
			nearMissWhiteCars, // all white cars
			nearMissBlueCars, // dark-blue and light-blue cars
			
			overTakeCars,
			overTakeTaxi, 
			overTakePolice,
			overTakeBus,
			overTakeFireTruck,
			overTakeAmbulance,
			overTakeSportcar,
			overTakeRedCars,
			overTakeGreyCars,
			overTakeWhiteCars,
			overTakeBlueCars,
			
			combo,
			score,
			
			reachPoliceLevel,
			nomission
		}
		
		/// <summary>
		/// Every parameter after isOne has a default that switches its condition off: no distance
		/// window, no wheelie or lane requirement, no time limit, and any game mode.
		/// </summary>
		public Mission(eType type, float paramReach, bool isOne, int minDist = 0, int maxDist = 0, bool isOnlyWh = false, bool isOnlyOpp = false, float timeLimit = -1f, bool isPoliceChase = false)
		{
			this.type = type;
			this.paramReach = paramReach;
			this.isOneMatch = isOne;
			this.minDistance = minDist;
			this.maxDistance = maxDist;
			this.isOnlyWheelie = isOnlyWh;
			this.isOnlyOpposingLane = isOnlyOpp;
			this.timeLimit = timeLimit;
			this.isPoliceChase = isPoliceChase;
		}
		
		/// <summary>
		/// Builds the full sentence: a localized template filled with the formatted target, then
		/// space-separated suffixes for each active condition. A type with no case below
		/// contributes no base text, only the suffixes.
		/// </summary>
		public override string ToString()
		{
			string str = string.Empty;
			string param = ToStringParam(paramReach);
			switch (type)
			{
				case eType.driveDistance: 
					str += string.Format(Localization.Localize("MISSION_drive_distance"), param);
					break;
				case eType.reachPoliceLevel:
					str += string.Format(Localization.Localize("MISSION_pursuit"), param);
					break;
			
				case eType.wheelieTime:
					str += string.Format(Localization.Localize("MISSION_wheelieTime"), param);
					break;
				case eType.highSpeedTime:
					str += string.Format(Localization.Localize("MISSION_highSpeedTime"), param);
					break;
				case eType.oppositeLaneTime:
					str += string.Format(Localization.Localize("MISSION_oppositeLaneTime"), param);
					break;
				case eType.nearMissCars:
					str += string.Format(Localization.Localize("MISSION_nearMissCars"), param);
					break;
				case eType.nearMissTaxi:
					str += string.Format(Localization.Localize("MISSION_nearMissTaxi"), param);
					break;
				case eType.overTakeTaxi:
					str += string.Format(Localization.Localize("MISSION_overTakeTaxi"), param);
					break;
				case eType.nearMissPolice:
					str += string.Format(Localization.Localize("MISSION_nearMissPolice"), param);
					break;
				case eType.nearMissBus:
					// Chooses between two text keys by the count: for example, a target of 3 uses
					// the "1" key and a target of 1 uses the "2" key.
					if(paramReach > 1)
						str += string.Format(Localization.Localize("MISSION_nearMissBus1"), param);
					else
						str += string.Format(Localization.Localize("MISSION_nearMissBus2"), param);
					break;
				case eType.overTakeCars:
					str += string.Format(Localization.Localize("MISSION_overTakeCars"), param);
					break;
				case eType.overTakeAmbulance:
					str += string.Format(Localization.Localize("MISSION_overTakeAmbulance"), param);
					break;
				case eType.overTakeBus:
					if(paramReach > 1)
						str += string.Format(Localization.Localize("MISSION_overTakeBus1"), param);
					else
						str += string.Format(Localization.Localize("MISSION_overTakeBus2"), param);
					break;
				case eType.nearMissBlueCars:
					str += string.Format(Localization.Localize("MISSION_nearMissBlueCars"), param);
					break;
				case eType.overTakeBlueCars:
					str += string.Format(Localization.Localize("MISSION_overTakeBlueCars"), param);
					break;
				case eType.overTakePolice:
					str += string.Format(Localization.Localize("MISSION_overTakePolice"), param);
					break;
				case eType.nearMissAmbulance:
					str += string.Format(Localization.Localize("MISSION_nearMissAmbulance"), param);
					break;
				case eType.combo:
					str += string.Format(Localization.Localize("MISSION_combo"), param);
					break;
				case eType.overTakeSportcar:
					str += string.Format(Localization.Localize("MISSION_overTakeSportcar"), param);
					break;
				case eType.overTakeFireTruck:
					str += string.Format(Localization.Localize("MISSION_overTakeFireTruck"), param);
					break;
				case eType.nearMissGreyCars:
					str += string.Format(Localization.Localize("MISSION_nearMissGreyCars"), param);
					break;
				case eType.nearMissRedCars:
					str += string.Format(Localization.Localize("MISSION_nearMissRedCars"), param);
					break;
				case eType.score:
					str += string.Format(Localization.Localize("MISSION_score"), param);
					break;	
				case eType.nomission:
					str += Localization.Localize("MISSION_coming_soon");
					break;
			}
			
			// Distances are stored in metres-like units and shown divided by 1000. For example,
			// 2000 and 4000 become 2 and 4 before Util.FormatFloat formats them.
			if(maxDistance > 0)
			{
				if(minDistance > 0)
					str += " " + string.Format(Localization.Localize("MISSION_param_between"), Util.FormatFloat(minDistance/1000f), Util.FormatFloat(maxDistance/1000f));
				else
					str += " " + string.Format(Localization.Localize("MISSION_param_within"), Util.FormatFloat(maxDistance/1000f));
			}
			
			if(isOnlyWheelie)
				str += " " + Localization.Localize("MISSION_param_with_wheelie");
			
			if(isOnlyOpposingLane)
				str += " " + Localization.Localize("MISSION_param_oncoming");
			
			if(isOneMatch)
				str += " " + Localization.Localize("MISSION_param_oneride");
			
			if(isPoliceChase)
				str += " " + Localization.Localize("MISSION_policechase");
			
			// The limit is shown truncated to whole units, so 30.7 would appear as 30.
			if(timeLimit > 0f)
				str += " " + string.Format(Localization.Localize("MISSION_param_timelimit"), (int)timeLimit);
			
			return str;
		}
		
		/// <summary>
		/// Formats a target or progress value by mission kind. A distance of 1500 is divided to 1.5
		/// and followed by the distance unit; time kinds get the seconds unit; score goes through
		/// Util.FormatCash; every other kind is truncated to an integer, so 5 becomes "5".
		/// </summary>
		public string ToStringParam(float param)
		{
			switch (type)
			{
				case eType.driveDistance: 
					return Util.FormatFloat(param / 1000) + " " + Localization.Localize("MISSION_param_distance");
			
				case eType.wheelieTime:
				case eType.highSpeedTime:
				case eType.oppositeLaneTime:
					return Util.FormatFloat(param) + " " + Localization.Localize("MISSION_param_timelimit_sec");
	
				case eType.score:
					return Util.FormatCash((int)param);
			}
			
			return ((int)param) + string.Empty;
		}
		
		/// <summary>
		/// Returns a short localized label for the mission type, or an empty string for nomission
		/// and for any type without a case.
		/// </summary>
		public string ToStringShortName()
		{
			switch (type)
			{
				case eType.driveDistance: 
					return Localization.Localize("MISSION_short_driveDistance");
			
				case eType.wheelieTime:
					return Localization.Localize("MISSION_short_wheelieTime");
					
				case eType.highSpeedTime:
					return Localization.Localize("MISSION_short_highSpeedTime");
					
				case eType.oppositeLaneTime:
					return Localization.Localize("MISSION_short_oppositeLaneTime");
					
				case eType.nearMissCars:
					return Localization.Localize("MISSION_short_nearMissCars");
					
				case eType.nearMissTaxi:
					return Localization.Localize("MISSION_short_nearMissTaxi");
					
				case eType.overTakeTaxi:
					return Localization.Localize("MISSION_short_overTakeTaxi");
					
				case eType.nearMissPolice:
					return Localization.Localize("MISSION_short_nearMissPolice");
					
				case eType.nearMissBus:
					return Localization.Localize("MISSION_short_nearMissBus");
					
				case eType.overTakeCars:
					return Localization.Localize("MISSION_short_overTakeCars");
					
				case eType.overTakeAmbulance:
					return Localization.Localize("MISSION_short_overTakeAmbulance");
					
				case eType.overTakeBus:
					return Localization.Localize("MISSION_short_overTakeBus");
					
				case eType.nearMissBlueCars:
					return Localization.Localize("MISSION_short_nearMissBlueCars");

				case eType.overTakeBlueCars:
					return Localization.Localize("MISSION_short_overTakeBlueCars");
					
				case eType.overTakePolice:
					return Localization.Localize("MISSION_short_overTakePolice");
					
				case eType.nearMissAmbulance:
					return Localization.Localize("MISSION_short_nearMissAmbulance");

				case eType.combo:
					return Localization.Localize("MISSION_short_combo");

				case eType.overTakeSportcar:
					return Localization.Localize("MISSION_short_overTakeSportcar");

				case eType.overTakeFireTruck:
					return Localization.Localize("MISSION_short_overTakeFireTruck");

				case eType.nearMissGreyCars:
					return Localization.Localize("MISSION_short_nearMissGreyCars");

				case eType.nearMissRedCars:
					return Localization.Localize("MISSION_short_nearMissRedCars");

				case eType.reachPoliceLevel:
					return Localization.Localize("MISSION_short_pursuit_level");
				
				case eType.score:
					return Localization.Localize("MISSION_short_score");
					
				case eType.nomission:
					return string.Empty;
			}
			
			return string.Empty;
		}
		
		/// <summary>
		/// Returns English tags for the wheelie and oncoming-lane conditions, appended in that
		/// order with nothing between them. It returns an empty string when neither condition is
		/// set.
		/// </summary>
		public string ToStringShortExtra()
		{
			string rv =  string.Empty;
			
			if(isOnlyWheelie)
				rv += "only wheelie";
			
			if(isOnlyOpposingLane)
				rv += "in oncoming tr.";
			
			return rv;
		}
	}
	
	/// <summary>
	/// Snapshot of the rider's state that callers push in through SetIngameParams. OnEvent reads
	/// distance against the mission distance window, time against timeLimit, and the two flags
	/// against the wheelie and lane requirements.
	/// </summary>
	public class IngameParams
	{
		public float distance;
		public bool isWheelie;
		public bool isOpposingLane;
		public float time;
	}
	
	/// <summary>
	/// No bounds check: lvl must be between 0 and GetMaxLevel(), or the List indexer throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public static Level GetLevel(int lvl)
	{
		return missionLevels[lvl];
	}

	public static int GetMaxLevel()
	{
		return missionLevels.Count-1;
	}
	
	/// <summary>
	/// Looks up User.MissionLevel directly, so that level must still be within the table.
	/// </summary>
	public static Level GetActualLevel()
	{
		return missionLevels[User.MissionLevel];
	}
	
	/// <summary>
	/// True only when the slot has positive progress, the current level has a mission at idx, and
	/// the progress has reached its target. For example, overTakeCars with target 5 is finished
	/// once progress is 5 or more. idx must be 0 to 2, because missionParams is indexed before the
	/// count check.
	/// </summary>
	public static bool IsMissionFinished(int idx)
	{
		int actLvl = User.MissionLevel;
		return ((missionParams[idx] > 0) && (GetLevel(actLvl).missions.Count > idx) && (GetLevel(actLvl).missions[idx].paramReach <= missionParams[idx]));
	}
	
	/// <summary>
	/// Same test as IsMissionFinished, but against the pre-match snapshot and an explicitly given
	/// level. This allows a check after User.MissionLevel has already advanced, for example with
	/// levelBeforeMatch.
	/// </summary>
	public static bool IsMissionFinishedBeforeMatch(int level, int idx)
	{
		return ((missionParamsBeforeMatch[idx] > 0) && (GetLevel(level).missions.Count > idx) && (GetLevel(level).missions[idx].paramReach <= missionParamsBeforeMatch[idx]));
	}
	
	/// <summary>
	/// Grows linearly with the level index: level 0 costs 500 and level 4 costs 2500.
	/// </summary>
	public static int GetSkipPrice(int lvl)
	{
		return 500 * (lvl + 1);
	}
	
	/// <summary>
	/// Averages the missions' completion fractions, each clamped to 0..1. A one-match mission
	/// counts only when fully done, since its partial progress is wiped between matches. Example
	/// for level 0 with progress 750 and 3: distance gives 750/1500 = 0.5, and the overtakes would
	/// give 0.6 but are one-match and unfinished, so they add 0. The result is 0.5 / 2 = 0.25.
	/// </summary>
	public static float GetActualLevelProgress()
	{
		float progress = 0f;
		Level lvl = GetActualLevel();
		
		for(int i=0; i<lvl.missions.Count; i++)
		{
			if(lvl.missions[i] != null)
			{
				float p = Mathf.Clamp01(missionParams[i] / lvl.missions[i].paramReach);
				if(p == 1f || !lvl.missions[i].isOneMatch)
					progress += p;
			}
		}
		// The divisor is the full mission count, so an entry skipped as null still pulls the
		// average down.
		progress /= lvl.missions.Count;
		return progress;
	}
	
	/// <summary>
	/// Prepares per-match state. Any unfinished one-match mission, and any slot beyond the level's
	/// missions, is cleared to 0 before being copied into the snapshot. A canceled match therefore
	/// restores the cleared values, while finished missions and accumulating progress carry over
	/// unchanged.
	/// </summary>
	public static void OnResetLastMatchData()
	{
		Level lvl = GetActualLevel();
		for(int i=0; i < missionParams.Length; i++)
		{
			if(!IsMissionFinished(i))
			{
				if(lvl.missions.Count <= i || lvl.missions[i].isOneMatch)
					missionParams[i] = 0f;
			}
			missionParamsBeforeMatch[i] = missionParams[i];
		}
		
		// Recorded after the clearing above, so progressBeforeMatch reflects only progress that
		// survives into the new match.
		levelBeforeMatch = User.MissionLevel;
		progressBeforeMatch = GetActualLevelProgress();
		ingameParams = new IngameParams();
		// Resetting these sentinels makes the next ToStringParamProgress call show the current
		// values straight away.
		lastDistance = -1f;
		lastScore = -1f;
	}
	
	/// <summary>
	/// Replaces the reference rather than copying fields, so later changes the caller makes to p
	/// are seen by OnEvent.
	/// </summary>
	public static void SetIngameParams(IngameParams p)
	{
		ingameParams = p;
	}
	
	/// <summary>
	/// type: The type of the mission.
	/// param: The param that is added to the actual mission param.
	/// isAddition: true: the param is added to the actual mission param, false: the mission param is set to param
	/// </summary>
	public static void OnEvent(Mission.eType type, float param = 1f, bool isAddition = true)
	{
		// In multiplayer, events leave mission progress untouched.
		if(User.GameMode == eGameMode.Multiplayer)
			return;
		
		Level actLevel = GetActualLevel();
	
		// Each unfinished mission of the reported type is updated, so two missions sharing a type
		// would both receive the event.
		for(int i=0; i<actLevel.missions.Count; i++)
		{
			if(actLevel.missions[i].type == type && !IsMissionFinished(i))
			{
				// && binds tighter than ||, so with no maxDistance any distance passes. Otherwise
				// the distance must lie within [minDistance, maxDistance] inclusive; a minDistance
				// of 0 only bounds from above.
				if( actLevel.missions[i].maxDistance == 0 || 
					actLevel.missions[i].maxDistance > 0 && 
					ingameParams.distance >= actLevel.missions[i].minDistance	&& 
					ingameParams.distance <= actLevel.missions[i].maxDistance)
				{
					if(!actLevel.missions[i].isPoliceChase || User.GameMode == eGameMode.Police)
					{
						if(!actLevel.missions[i].isOnlyWheelie || ingameParams.isWheelie)
						{
							if(!actLevel.missions[i].isOnlyOpposingLane || ingameParams.isOpposingLane)
							{
								// With a positive limit, the event counts only while the match
								// time is strictly below it. A limit of 0 or less means no limit.
								if(((actLevel.missions[i].timeLimit > 0) && (ingameParams.time < actLevel.missions[i].timeLimit)) ||
									actLevel.missions[i].timeLimit <= 0)
								{
									// An addition accumulates the param, for example one overtake
									// at a time. A set replaces the progress outright, for example
									// a current score or police level, so the latest value wins
									// even if it is lower.
									if(isAddition)
										missionParams[i] += param;
									else
										missionParams[i] = param;
								}
							}
						}
					}
				}
				
				// The mission was unfinished on entry and its progress changes only inside the
				// filters above. This block therefore runs only on the event that completes it,
				// and the completion is announced once.
				if(IsMissionFinished(i))
				{
					if(BikeController.Instance != null)
						BikeController.Instance.InitMissions();
					
					if(GUI2D.Instance.Hud != null)
						GUI2D.Instance.Hud.StartCoroutine(GUI2D.Instance.Hud.ShowMissionCompleted(actLevel.missions[i]));
				}
			}
		}
	}
	
	/// <summary>
	/// A level counts as cleared only when every mission is finished at match end. Clearing it
	/// moves to the next level and empties all three slots, because slot progress belongs to the
	/// old level's missions.
	/// </summary>
	public static void OnMatchFinished()
	{
		bool allMissionsFinished = true;
		Level actLevel = GetActualLevel();
		for(int i=0; i<actLevel.missions.Count; i++)
		{
			if(!IsMissionFinished(i))
			{
				allMissionsFinished = false;
				break;
			}
		}
		
		if(allMissionsFinished)
		{
			User.MissionLevel++;
			missionParams[0] = 0f;
			missionParams[1] = 0f;
			missionParams[2] = 0f;
			needToHandleLevelUp = true;
			var eventParams = new Dictionary<string,string>();
			eventParams.Add("NewLevel", User.MissionLevel.ToString());
			PluginManager.analytics.TrackEvent(eEvent.Levelup, eventParams);

			// The PlayerPrefs flag makes the police-chase unlock event fire once per device, on
			// the first level-up that reaches level 8 or higher.
			if (User.MissionLevel >= 8 && PlayerPrefs.GetInt("LVL8Reached", 0) == 0)
			{
				PlayerPrefs.SetInt("LVL8Reached", 1);
				eventParams = new Dictionary<string, string>();
				PluginManager.analytics.TrackEvent(eEvent.UnlockPoliceChase, eventParams);
			}
		}
		// Runs whether or not the level advanced, so progress from this match is stored in
		// User.MissionParams either way.
		User.MissionParams = missionParams;
	}
	
	/// <summary>
	/// Discards the match: each slot used by the current level goes back to the snapshot taken in
	/// OnResetLastMatchData, and the restored values are stored.
	/// </summary>
	public static void OnMatchCanceled()
	{
		Level actLevel = GetActualLevel();
		for(int i=0; i<actLevel.missions.Count; i++)
		{
			missionParams[i] = missionParamsBeforeMatch[i];
		}
		User.MissionParams = missionParams;
	}

	/// <summary>
	/// Only when User.SkipMission accepts the current level's price is the slot filled to its
	/// target. That makes IsMissionFinished true for that slot, as long as the target is positive;
	/// the method returns false and changes nothing otherwise.
	/// </summary>
	public static bool SkipMission(int idx)
	{
		if(User.SkipMission(GetSkipPrice(User.MissionLevel)))
		{
			missionParams[idx] = GetActualLevel().missions[idx].paramReach;
			User.MissionParams = missionParams;
			return true;
		}
		return false;
	}

	
	/// <summary>
	/// Returns "progress/target" with an optional unit. For example, a distance of 750 against 1500
	/// gives 0.75 and 1.5 before formatting, followed by "km".
	/// </summary>
	public static string ToStringParamProgress(int idx)
	{
		Mission mission = GetActualLevel().missions[idx];
		progressParam = missionParams[idx];
		progressParamMax = mission.paramReach;
		switch (mission.type)
		{
			case Mission.eType.driveDistance:
				if(lastDistance != progressParam/1000)
				{
					lastDistance = progressParam/1000;
				}
				progressText = Util.FormatFloat(lastDistance);
				progressMaxText = Util.FormatFloat(progressParamMax/1000);
				unitText = "km";
				break;
			case Mission.eType.wheelieTime:
			case Mission.eType.highSpeedTime:
			case Mission.eType.oppositeLaneTime:
				progressText = Util.FormatFloat(progressParam);
				progressMaxText = Util.FormatFloat(progressParamMax);
				unitText = "s";
				break;
			// The shown score updates only when the integer score is divisible by 3, or when
			// nothing has been shown since the last reset. For example, 100 shows first, 101 keeps
			// showing 100, and 102 replaces it.
			case Mission.eType.score:
				if(lastScore != (int)progressParam)
				{
					if((int)progressParam%3 == 0 || lastScore == -1f)
					{
						lastScore = (int)progressParam;
					}
				}
				progressText = Util.FormatCash((int)lastScore);
				progressMaxText = Util.FormatCash((int)progressParamMax);
				unitText = string.Empty;
				break;
			default:
				progressText = Util.FormatFloat(progressParam);
				progressMaxText = Util.FormatFloat(progressParamMax);
				unitText = string.Empty;
				break;
		}
		
		string rv = progressText+"/"+progressMaxText;
		// Score and count missions have an empty unit, so no trailing space is added for them.
		if(unitText.Length > 0)
		{
			rv += " "+unitText;
		}
		return rv;
	}
}
