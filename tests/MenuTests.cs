/*
 * Plays the menu scene through taps and waits: the garage's buy, upgrade, paint and select, the
 * mode selector with its lives bar and mode locks, missions skipped for cash, the shop, the
 * credits, the versus screen and the new-version notice. Tests set User, PlayerPrefs and static
 * fields directly to reach a state, then check both stored values and the text that Screen
 * reports, where a screen shows as [Name] and a row of labels as "A | B".
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The menu scene's jobs, played by taps as a player plays them.
/// </summary>
public class MenuTests : GameTest
{
	[Fact]
	public void GarageBuysSelectsUpgradesAndPaintsABike()
	{
		LaunchToGarage();
		User.EarnCash(3000);

		Run("tap btn_next");
		Assert.Contains("Speedster S", Screen());
		Run("tap btn_buy");
		Assert.True(User.IsBikeOwned(eBike.Speedster));
		Assert.Equal((int)eBike.Speedster, User.SelectedBike);
		// The Speedster costs 1000: 3000 earned, 2000 left, and buying also selects it.
		Assert.Equal(2000, User.Cash);

		Run("tap Speed/btn_upgrade");
		Assert.Equal(1, User.GetBikeLevel(eBike.Speedster, eUpgrade.speed));
		// The expected price is read from GetUpgradePrice for the new level 1, so the check
		// follows the price table.
		Assert.Equal(2000 - User.GetUpgradePrice(eBike.Speedster, 1), User.Cash);
		Assert.Contains("SPEED | 248", Screen());

		Run("tap btn_color2");
		Assert.Equal(2, PlayerPrefs.GetInt("Speedstercolor"));
		// Colour slot 2 is saved under "Speedstercolor" and paints the bike's first material red.
		Assert.Equal(Color.red, Object.FindObjectOfType<GarageGUI>().bikes[(int)eBike.Speedster].materials[0].color);

		Run("tap btn_prev");
		Run("tap btn_select");
		Assert.Equal((int)eBike.Scooter, User.SelectedBike);
	}

	[Fact]
	public void GarageKeepsLockedBikesAndSendsThePoorToTheShop()
	{
		LaunchToGarage();
		Run("tap btn_next");
		Run("tap btn_next");
		Assert.Contains("UNLOCKS AT LEVEL 3", Screen());
		// The third bike is locked until level 3, so no buy button is there to tap, and Run
		// answers with a "no button" message.
		Assert.StartsWith("no button", Run("tap btn_buy"));

		Run("tap btn_prev");
		// Without earned cash, buying the Speedster opens the not-enough-cash prompt; its OK leads
		// to the premium shop, and nothing is bought.
		Run("tap btn_buy");
		Assert.Contains("Not enough cash", Screen());
		Run("tap YesNoGUI/btn_ok");
		Run("wait 1");
		Assert.Contains("[BuyPremiumGUI]", Screen());
		Assert.False(User.IsBikeOwned(eBike.Speedster));
	}

	[Fact]
	public void GarageCameraOrbitsByDrag()
	{
		LaunchToGarage();
		Transform rig = Object.FindObjectOfType<GarageCamera>().transform;
		float before = rig.eulerAngles.y;
		Run("drag 600 0");
		// A horizontal drag of 600 must swing the rig's yaw by more than 25 degrees, in either
		// direction.
		Assert.True(Mathf.Abs(Util.AngleDiff(before, rig.eulerAngles.y)) > 25);
	}

	[Fact]
	public void ModesUnlockWithTheMissionLevel()
	{
		LaunchToGarage();
		Run("tap btn_play");
		Run("wait 1");
		// At mission level 1 only one-way can be tapped, and the "LEVEL | LEVEL" text shows; at
		// level 7 police mode can be chosen and that text is gone.
		Assert.Equal("tapped GUI2D/GameModeSelectorGUI/middle/btn_oneWay", Run("tap btn_oneWay"));
		Assert.StartsWith("no button", Run("tap btn_twoWay"));
		Assert.Contains("LEVEL | LEVEL", Screen());

		User.MissionLevel = 7;
		Run("tap btn_back");
		Run("tap btn_play");
		Run("wait 1");
		Run("tap btn_police");
		Assert.Equal(eGameMode.Police, User.GameMode);
		Assert.DoesNotContain("LEVEL | LEVEL", Screen());
	}

	[Fact]
	public void PlaySpendsALifeAndStartsTheRace()
	{
		LaunchToGarage();
		User.SetBestScore(1234);
		Run("tap btn_play");
		Run("wait 1");
		string screen = Screen();
		// The best score is shown with a thousands separator, and full lives read FULL on the bar.
		Assert.Contains("1,234", screen);
		Assert.Contains("LIVES | FULL", screen);

		Run("tap GameModeSelectorGUI/btn_play");
		Run("wait 1");
		// A fresh launch has six lives, so the race start leaves five and loads scene 2 with the
		// HUD.
		Assert.Equal(5, User.Lives);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Contains("[HUD]", Screen());
	}

	[Fact]
	public void LivesBarCountsDownAndEmptyLivesOpenTheOutOfEnergyPopup()
	{
		LaunchToGarage();
		Assert.True(User.ConsumeLives(6));
		Run("tap btn_play");
		Run("wait 1");
		// With every life spent the bar shows a ten-minute countdown, 10:00 or 09:59 depending on
		// when the frame ran, and its progress is zero.
		Assert.Matches("LIVES \\| (10:00|09:59)", Screen());
		Assert.Equal(0f, Object.FindObjectOfType<GameModeSelectorGUI>().pbFuel.progress);

		Run("tap GameModeSelectorGUI/btn_play");
		Run("wait 1");
		Assert.Contains("You are out of lives", Screen());
		Assert.Equal(1, Application.loadedLevel);
		Run("tap PopupGUI/btn_ok");
		Run("wait 1");
		Assert.Contains("[GameModeSelectorGUI]", Screen());
	}

	[Fact]
	public void OpposingLaneMissionSuggestsTwoWayTraffic()
	{
		LaunchToGarage();
		User.MissionLevel = 5;
		Assert.True(User.ConsumeLives(6));
		Run("tap btn_play");
		Run("wait 1");
		Run("tap btn_oneWay");
		Run("tap GameModeSelectorGUI/btn_play");
		Run("wait 1");
		// At mission level 5 with one-way chosen, play first asks about two-way traffic, even with
		// no lives left.
		Assert.Contains("Play two-way traffic?", Screen());

		// With no life left, the answer opens the out-of-lives popup, and OK goes back to the modes.
		Run("tap GameModeGUI/btn_no");
		Run("wait 1");
		Assert.Contains("You are out of lives", Screen());
		Run("tap PopupGUI/btn_ok");
		Run("wait 1");
		Assert.Contains("PLAY (btn_play)", Screen());

		// The suggestion comes back on every third play.
		for (int i = 0; i < 2; i++)
		{
			Run("tap GameModeSelectorGUI/btn_play");
			Run("wait 1");
			Run("tap PopupGUI/btn_ok");
			Run("wait 1");
		}
		// After two more plays answered with the popup's OK, the lives are refilled, and the play
		// that follows shows the question again; yes sets Reverse and loads the race.
		User.FullRechargeLives();
		Run("tap GameModeSelectorGUI/btn_play");
		Run("wait 1");
		Run("tap GameModeGUI/btn_yes");
		Run("wait 1");
		Assert.Equal(eGameMode.Reverse, User.GameMode);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void RankingShowsTheSubmittedScoresAndEverySecondOpenShowsAnAd()
	{
		LaunchToGarage();
		string log = string.Empty;
		// Log lines are collected into the string, so the leaderboard and ad messages can be
		// searched.
		EngineLoop.LogSink = line => log += line + "\n";
		PluginManager.social.SubmitScore(eLeaderboard.MaxCombo, 7);
		User.PlayCount = 1;
		// PlayCount 1 and PossibleAdCount 0 set the ad counters so that opening the ranking shows
		// no ad, while the next open of the mode selector does.
		GameLogic.PossibleAdCount = 0;

		Run("tap btn_play");
		Run("wait 1");
		Run("tap btn_ranking");
		Assert.Contains("Leaderboard MaxCombo: 7", log);
		Assert.DoesNotContain("Ad shown", log);

		Run("tap btn_back");
		Run("tap btn_play");
		Run("wait 2");
		Assert.Contains("Ad shown: video", log);
	}

	[Fact]
	public void SkippingEveryMissionLevelsUpPaysAndOffersTheNewBike()
	{
		LaunchToGarage();
		User.MissionLevel = 1;
		User.EarnCash(3000);
		Assert.True(User.ConsumeLives(2));
		Run("tap btn_missions");
		Run("wait 1");
		SkipMissions(3);
		Run("wait 3");
		Assert.Equal(2, User.MissionLevel);
		Assert.Contains("LEVEL UP!", Screen());
		Assert.Equal(250, User.Cash);
		// The level-up brings the lives spent down to four back to six, and leaves 250 cash from
		// the 3000.
		Assert.Equal(6, User.Lives);

		Run("tap btnFacebook");
		Run("wait 1");
		// Online, the share adds another 250, unlike the offline share in CoreTests.
		Assert.Equal(500, User.Cash);
		Assert.Contains("The Crusier WL can now be bought", Screen());

		Run("tap NewBikeGUI/btn_buy");
		Run("wait 1");
		// Level 2 makes the Crusier WL buyable; the popup's buy opens the garage on it without
		// buying it.
		Assert.Contains("Crusier WL", Screen());
		Assert.False(User.IsBikeOwned(eBike.Crusier));
	}

	[Fact]
	public void PaidSkipSurvivesARelaunch()
	{
		LaunchToGarage();
		User.EarnCash(600);
		Run("tap btn_missions");
		Run("wait 1");
		SkipMissions(1);
		Assert.Equal(100, User.Cash);

		Relaunch();
		Run("wait 2");
		// The skip is saved: after a relaunch with statics reset, the first mission's parameter
		// reads back as 1500 and the mission shows COMPLETED.
		Assert.Equal(1500f, MissionSystem.missionParams[0]);
		Run("tap btn_missions");
		Run("wait 1");
		Assert.Contains("COMPLETED", Screen());
	}

	[Fact]
	public void SkippingWithoutCashLeadsToTheShopAndBack()
	{
		LaunchToGarage();
		Run("tap btn_missions");
		Run("wait 1");
		Run("tap mission0/btn_skip");
		Run("tap YesNoGUI/btn_ok");
		Run("wait 1");
		Assert.Contains("Not enough cash", Screen());
		Run("tap YesNoGUI/btn_ok");
		Run("wait 1");
		Assert.Contains("[BuyPremiumGUI]", Screen());
		Run("tap btn_close");
		Run("wait 1");
		Assert.Contains("[MissionGUI]", Screen());
		// Closing the shop returns to the missions with nothing paid, and the first mission's
		// parameter is still 0.
		Assert.Equal(0f, MissionSystem.missionParams[0]);

		// A skip tapped while the screen slides out does nothing.
		Run("hold Escape 0.1");
		Run("tap mission0/btn_skip");
		Run("wait 1");
		Assert.DoesNotContain("[YesNoGUI]", Screen());
	}

	[Fact]
	public void PremiumPurchaseIsNotPaidAndNeedsTheInternet()
	{
		LaunchToGarage();
		Run("tap btn_shop");
		Run("wait 1");
		// The shop lists the premium price, but a tap on buy does not grant premium unless the
		// store confirms it; offline the tap shows the no-internet message.
		Assert.Contains("$14.99", Screen());
		Run("tap BuyPremiumGUI/btn_buy");
		Run("wait 1");
		Assert.False(User.HasPremiumIAP);

		Run("offline");
		Run("tap BuyPremiumGUI/btn_buy");
		Run("wait 1");
		Assert.Contains("No internet connection", Screen());
	}

	[Fact]
	public void PremiumConfirmedByTheStoreEndsLivesAndAds()
	{
		LaunchToGarage();
		// The store confirms the purchase, so premium turns ads off, and ConsumeLives succeeds
		// without lowering the six lives.
		StoreService.ApprovePurchasesForTest = true;
		Run("tap btn_shop");
		Run("wait 1");
		Run("tap BuyPremiumGUI/btn_buy");
		Run("wait 1");
		Assert.True(User.HasPremiumIAP);
		Assert.False(PluginManager.ads.AdsEnabled);
		Assert.True(User.ConsumeLives(7));
		Assert.Equal(6, User.Lives);
	}

	[Fact]
	public void CreditsOpenAndGoBack()
	{
		LaunchToGarage();
		Run("tap btn_credits");
		Run("wait 1");
		Assert.Contains("Thanks for riding!", Screen());
		// Back slides the screen out for a quarter of a second before it goes.
		GameObject credits = Object.FindObjectOfType<CreditsGUI>().gameObject;
		Run("hold Escape 0.1");
		Assert.True(credits.activeSelf);
		Run("wait 0.5");
		Assert.False(credits.activeSelf);
		Assert.Contains("[GarageGUI]", Screen());

		Run("tap btn_credits");
		Run("wait 1");
		// The screen's own back button also leads to the garage.
		Run("tap CreditsGUI/btn_back");
		Run("wait 1");
		Assert.Contains("[GarageGUI]", Screen());
	}

	[Fact]
	public void VersusScreenPicksAGhostAndStartsTheRace()
	{
		LaunchToGarage();
		Run("tap btn_multiplayer");
		Run("wait 1");
		GhostData ghost = MultiplayerVersusGUI.selectedGhostData;
		// The ghost comes from the multiplayer seeds, and the versus text sets the player's Mahaya
		// Scooter against the ghost's bike name and finish time.
		Assert.Contains(ghost.randomSeed, GameLogic.MULTIPLAYER_RANDOM_SEEDS);
		string screen = Screen();
		Assert.Contains("YOU | RIVAL | Mahaya Scooter | " + BikeDatas.GetBikeDataByID(ghost.bike).Name + " | " + Util.GetFormattedTime(ghost.finishTime), screen);

		Run("tap btn_race");
		Run("wait 1");
		Assert.Equal(eGameMode.Multiplayer, User.GameMode);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(5, User.Lives);
	}

	[Fact]
	public void NewVersionNoticeShowsOncePerVersion()
	{
		Launch();
		PlayerPrefs.SetInt("BenchmarkScore", 200);
		Run("wait 3");
		// With no Version stored, the notice opens after the splash; once dismissed, a launch on
		// the same save folder skips it.
		Assert.Contains("WHAT'S NEW", Screen());
		Run("tap NewVersionInfoGUI/btn_ok");
		Run("wait 1");
		Assert.DoesNotContain("WHAT'S NEW", Screen());

		Launch();
		Run("wait 3");
		Assert.DoesNotContain("WHAT'S NEW", Screen());
	}
}
