/*
 * Checks saved player state against clock and platform services: lives refilling from the stored
 * recharge start, fullscreen ads waiting for a connection, rewarded video paying only on a
 * finished view, a share made offline paying nothing, and the sound switch stopping the music.
 * Each test starts from a fresh save folder with the game's statics reset, so lives and cash begin
 * at first-launch values.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's saved state and the platform services the screens rest on.
/// </summary>
public class CoreTests : GameTest
{
	[Fact]
	public void LivesComeBackOneEveryTenMinutes()
	{
		LaunchToGarage();
		Assert.True(User.ConsumeLives(4));
		// Four of the six lives are gone, so asking for three fails, and, as the next line shows,
		// a failed request takes none.
		Assert.False(User.ConsumeLives(3));
		Assert.Equal(2, User.Lives);

		// Twenty-one and a half minutes ago the first life went.
		PlayerPrefs.SetString("LivesRechargeStart", DateTime.UtcNow.AddSeconds(-1290).Ticks.ToString(CultureInfo.InvariantCulture));
		Assert.Equal(4, User.Lives);
		// 1290 s covers two full ten-minute periods, so two lives come back; the third period is
		// 90 s in, leaving 600 - 90 = 510 s, with a little slack for the run itself.
		Assert.InRange(User.GetRechargeCountdown(), 505f, 511f);

		PlayerPrefs.SetString("LivesRechargeStart", DateTime.UtcNow.AddHours(-2).Ticks.ToString(CultureInfo.InvariantCulture));
		Assert.Equal(6, User.Lives);
		Assert.Equal(0f, User.GetRechargeCountdown());
	}

	[Fact]
	public void AdsStartOnceTheConnectionComesBack()
	{
		Program.Start(dir, false);
		PlayerPrefs.SetInt("BenchmarkScore", 200);
		Run("wait 3");
		User.PlayCount = 1;
		Assert.False(PluginManager.ads.ShowFullscreenAd());

		// Before this command no fullscreen ad shows even with PlayCount at 1; this command alone
		// turns that around.
		Run("online");
		Assert.True(PluginManager.ads.ShowFullscreenAd());
	}

	[Fact]
	public void RewardedVideoPaysOnlyWhenWatched()
	{
		LaunchToGarage();
		int earned = 0;
		PluginManager.ads.OnVirtualCurrencyEarned = amount => earned += amount;
		UnityEngine.Advertisements.Advertisement.NextResult = UnityEngine.Advertisements.ShowResult.Skipped;
		Assert.True(PluginManager.ads.ShowVideoAd());
		Run("wait 2");
		Assert.Equal(0, earned);

		UnityEngine.Advertisements.Advertisement.NextResult = UnityEngine.Advertisements.ShowResult.Finished;
		Assert.True(PluginManager.ads.ShowVideoAd());
		Run("wait 2");
		Assert.Equal(2, earned);
	}

	[Fact]
	public void SharingOfflinePaysNoReward()
	{
		LaunchToGarage();
		User.EarnCash(1000);
		Run("tap btn_missions");
		SkipMissions(2);
		Run("wait 3");
		Assert.Contains("LEVEL UP!", Screen());
		Assert.Equal(100, User.Cash);

		Run("offline");
		Run("tap btnFacebook");
		Run("wait 1");
		// After the online level-up, going offline makes the share button pay nothing, and cash
		// stays at 100.
		Assert.Equal(100, User.Cash);
	}

	[Fact]
	public void SoundOffSilencesTheMusic()
	{
		LaunchToGarage();
		Run("tap btn_sound");
		Assert.False(User.SoundEnabled);
		Run("tap btn_missions");
		Assert.False(SoundManager.Instance.musicSource.isPlaying);

		Run("tap MissionGUI/btn_back");
		Run("tap btn_sound");
		Run("tap btn_missions");
		Assert.True(SoundManager.Instance.musicSource.isPlaying);
	}
}
