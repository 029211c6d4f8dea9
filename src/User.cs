using UnityEngine;
using System;
using System.Globalization;

public enum eGameMode
{
	Normal = 0,
	Reverse,
	Police,
	Multiplayer
}

public enum eUpgrade
{
	speed = 0,
	handling,
	brake
}

public enum eControlType
{
	Tilt = 0,
	Touch
}

/// <summary>
/// The player's saved state. Every value is read from and written to PlayerPrefs on each access,
/// so nothing cached here can go stale.
/// </summary>
public static class User
{
	public const int MAX_LIVES = 6;
	public const int MAX_UPGRADE_LEVEL = 4;
	/// <summary>
	/// Real seconds for one life to come back.
	/// </summary>
	public const float LIFE_RECHARGE_SECONDS = 600f;

	public static eGameMode GameMode
	{
		get { return (eGameMode)PlayerPrefs.GetInt("GameMode", (int)eGameMode.Normal); }
		set { PlayerPrefs.SetInt("GameMode", (int)value); }
	}

	/// <summary>
	/// Counts from 0; the screens show it plus one.
	/// </summary>
	public static int MissionLevel
	{
		get { return PlayerPrefs.GetInt("MissionLevel", 0); }
		set { PlayerPrefs.SetInt("MissionLevel", value); }
	}

	/// <summary>
	/// The progress of the mission level's three missions, kept between launches.
	/// </summary>
	public static float[] MissionParams
	{
		get { return new float[] { PlayerPrefs.GetFloat("MissionParam_0", 0f), PlayerPrefs.GetFloat("MissionParam_1", 0f), PlayerPrefs.GetFloat("MissionParam_2", 0f) }; }
		set
		{
			for (int i = 0; i < value.Length; i++)
				PlayerPrefs.SetFloat("MissionParam_" + i, value[i]);
		}
	}

	#region Cash

	public static int Cash
	{
		get { return PlayerPrefs.GetInt("Cash", 0); }
	}

	public static void EarnCash(int amount)
	{
		PlayerPrefs.SetInt("Cash", Cash + amount);
	}

	/// <summary>
	/// Spends only when there is enough cash; false leaves the cash as it was.
	/// </summary>
	public static bool SpendCash(int amount)
	{
		int cash = Cash;
		if (amount > cash)
			return false;
		PlayerPrefs.SetInt("Cash", cash - amount);
		return true;
	}

	public static bool SkipMission(int price)
	{
		return SpendCash(price);
	}

	#endregion

	#region Lives

	/// <summary>
	/// The lives left, with the lives recharged since the stored timestamp added on read.
	/// </summary>
	public static int Lives
	{
		get
		{
			ApplyRecharge();
			return PlayerPrefs.GetInt("Lives", MAX_LIVES);
		}
	}

	/// <summary>
	/// With premium nothing is spent. Otherwise false, and nothing spent, when fewer than n are left.
	/// </summary>
	public static bool ConsumeLives(int n)
	{
		if (HasPremiumIAP)
			return true;
		int lives = Lives;
		if (lives < n)
			return false;
		// The recharge clock starts when the first life goes from a full bar.
		if (lives >= MAX_LIVES)
			SetRechargeStart(DateTime.UtcNow);
		PlayerPrefs.SetInt("Lives", lives - n);
		return true;
	}

	/// <summary>
	/// Seconds until the next life comes back; 0 when full.
	/// </summary>
	public static float GetRechargeCountdown()
	{
		if (Lives >= MAX_LIVES)
			return 0f;
		double elapsed = (DateTime.UtcNow - GetRechargeStart()).TotalSeconds;
		return Mathf.Max(0f, LIFE_RECHARGE_SECONDS - (float)elapsed);
	}

	public static void FullRechargeLives()
	{
		PlayerPrefs.SetInt("Lives", MAX_LIVES);
	}

	/// <summary>
	/// Adds one life for each whole recharge interval since the stored start, and moves the start
	/// on by the intervals used, so the part of an interval already waited is kept.
	/// </summary>
	private static void ApplyRecharge()
	{
		int lives = PlayerPrefs.GetInt("Lives", MAX_LIVES);
		if (lives >= MAX_LIVES)
			return;
		DateTime start = GetRechargeStart();
		double elapsed = (DateTime.UtcNow - start).TotalSeconds;
		// A clock set back keeps the lives as they are.
		if (elapsed < 0)
			return;
		int gained = (int)(elapsed / LIFE_RECHARGE_SECONDS);
		if (gained <= 0)
			return;
		lives = Math.Min(MAX_LIVES, lives + gained);
		PlayerPrefs.SetInt("Lives", lives);
		SetRechargeStart(start.AddSeconds(gained * (double)LIFE_RECHARGE_SECONDS));
	}

	private static DateTime GetRechargeStart()
	{
		long ticks;
		if (long.TryParse(PlayerPrefs.GetString("LivesRechargeStart", string.Empty), NumberStyles.Integer, CultureInfo.InvariantCulture, out ticks))
			return new DateTime(ticks, DateTimeKind.Utc);
		return DateTime.UtcNow;
	}

	private static void SetRechargeStart(DateTime utc)
	{
		PlayerPrefs.SetString("LivesRechargeStart", utc.Ticks.ToString(CultureInfo.InvariantCulture));
	}

	#endregion

	#region Bikes

	/// <summary>
	/// An eBike value.
	/// </summary>
	public static int SelectedBike
	{
		get { return PlayerPrefs.GetInt("SelectedBike", (int)eBike.Scooter); }
		set { PlayerPrefs.SetInt("SelectedBike", value); }
	}

	/// <summary>
	/// The first bike is owned from the start.
	/// </summary>
	public static bool IsBikeOwned(eBike bike)
	{
		return PlayerPrefs.GetInt("BikeOwned_" + bike, bike == eBike.Scooter ? 1 : 0) == 1;
	}

	/// <summary>
	/// Marks the bike owned; paying for it is the caller's job.
	/// </summary>
	public static void BuyBike(eBike bike)
	{
		PlayerPrefs.SetInt("BikeOwned_" + bike, 1);
	}

	/// <summary>
	/// 0 to 4, the index into the bike's stat arrays.
	/// </summary>
	public static int GetBikeLevel(eBike bike, eUpgrade upgrade)
	{
		return Mathf.Clamp(PlayerPrefs.GetInt("BikeLevel_" + bike + "_" + upgrade, 0), 0, MAX_UPGRADE_LEVEL);
	}

	/// <summary>
	/// One level up, capped at 4; paying for it is the caller's job.
	/// </summary>
	public static void UpgradeBike(eBike bike, eUpgrade upgrade)
	{
		PlayerPrefs.SetInt("BikeLevel_" + bike + "_" + upgrade, Mathf.Min(GetBikeLevel(bike, upgrade) + 1, MAX_UPGRADE_LEVEL));
	}

	/// <summary>
	/// Price of reaching that level: a tenth of the bike's price per level, e.g. 1000 for level 4
	/// of a 2500 bike.
	/// </summary>
	public static int GetUpgradePrice(eBike bike, int level)
	{
		BikeData data = BikeDatas.GetBikeDataByID(bike);
		return data.Price * level / 10;
	}

	/// <summary>
	/// The non-premium bike that this mission level unlocks, or null.
	/// </summary>
	public static BikeData GetBikeUnlockedOnLevel(int level)
	{
		foreach (BikeData data in BikeDatas.datas)
		{
			if (!data.Premium && data.UnlockLevel > 0 && data.UnlockLevel == level)
				return data;
		}
		return null;
	}

	#endregion

	#region Best scores

	public static int BestScoreOneWay
	{
		get { return GetBestScore(eGameMode.Normal); }
	}

	public static int BestScoreTwoWay
	{
		get { return GetBestScore(eGameMode.Reverse); }
	}

	public static int BestScorePoliceChase
	{
		get { return GetBestScore(eGameMode.Police); }
	}

	private static int GetBestScore(eGameMode mode)
	{
		return PlayerPrefs.GetInt("BestScore_" + mode, 0);
	}

	/// <summary>
	/// Keeps the higher of the stored and the given score for the current game mode.
	/// </summary>
	public static void SetBestScore(int score)
	{
		eGameMode mode = GameMode;
		if (score > GetBestScore(mode))
			PlayerPrefs.SetInt("BestScore_" + mode, score);
	}

	public static int BestDistance
	{
		get { return PlayerPrefs.GetInt("BestDistance", 0); }
	}

	public static void SetBestDistance(int distance)
	{
		if (distance > BestDistance)
			PlayerPrefs.SetInt("BestDistance", distance);
	}

	#endregion

	#region Settings

	/// <summary>
	/// 0 cockpit, 1 third person.
	/// </summary>
	public static int CameraMode
	{
		get { return PlayerPrefs.GetInt("CameraMode", 0); }
		set { PlayerPrefs.SetInt("CameraMode", value); }
	}

	public static eControlType ControlType
	{
		get { return (eControlType)PlayerPrefs.GetInt("ControlType", (int)eControlType.Tilt); }
		set { PlayerPrefs.SetInt("ControlType", (int)value); }
	}

	public static bool SoundEnabled
	{
		get { return PlayerPrefs.GetInt("SoundEnabled", 1) == 1; }
		set { PlayerPrefs.SetInt("SoundEnabled", value ? 1 : 0); }
	}

	public static bool Shadows
	{
		get { return PlayerPrefs.GetInt("Shadows", 0) == 1; }
		set { PlayerPrefs.SetInt("Shadows", value ? 1 : 0); }
	}

	#endregion

	#region Counters

	public static int MultiplayerWins
	{
		get { return PlayerPrefs.GetInt("MultiplayerWins", 0); }
		set { PlayerPrefs.SetInt("MultiplayerWins", value); }
	}

	public static int PlayCount
	{
		get { return PlayerPrefs.GetInt("PlayCount", 0); }
		set { PlayerPrefs.SetInt("PlayCount", value); }
	}

	#endregion

	#region Purchases

	public static bool HasPremiumIAP
	{
		get { return PlayerPrefs.GetInt("IAP_" + eIAP.Premium_NC, 0) == 1; }
	}

	public static bool HasDoubleCashIAP
	{
		get { return PlayerPrefs.GetInt("IAP_" + eIAP.DoubleCash, 0) == 1; }
	}

	/// <summary>
	/// Called only by IAPManager, once the store has confirmed the purchase.
	/// </summary>
	internal static void SetPurchased(eIAP iap)
	{
		PlayerPrefs.SetInt("IAP_" + iap, 1);
	}

	#endregion

	public static void SaveData()
	{
		PlayerPrefs.Save();
	}
}
