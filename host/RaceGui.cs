/*
 * Builds the race's three screens under one parent, each opened with GuiScreens.Screen, which
 * hands back a middle and a bottom transform for the children. Every widget made is stored in a
 * field of the returned HUD, PauseGUI or ResultsGUI component, which drives it from there.
 * PlayerInfo and Row are helpers: one makes a multiplayer rider's entry with its two place
 * anchors, the other a localized caption beside an empty value text.
 */
using UnityEngine;

/// <summary>
/// The race's own screens: the HUD over the ride, the pause screen and the results.
/// </summary>
static class RaceGui
{
	public static HUD Hud(Transform parent)
	{
		Transform middle, bottom;
		HUD hud = GuiScreens.Screen<HUD>(parent, "HUD", false, false, false, out middle, out bottom);
		// Helmet and helmetBroken are the same full-size 1334 by 750 quad at the same place, each
		// scaled by GUI_Scaler; the broken one starts hidden.
		hud.helmet = Build.Quad("helmet", hud.transform, 0, 0, 1334, 750, 20);
		hud.helmet.gameObject.AddComponent<GUI_Scaler>();
		hud.helmetBroken = Build.Quad("helmetBroken", hud.transform, 0, 0, 1334, 750, 20);
		hud.helmetBroken.gameObject.AddComponent<GUI_Scaler>();
		hud.helmetBroken.enabled = false;

		hud.btn_pause = Build.Button("btn_pause", middle, 600, 320, "BUTTON_pause", 100, 80);
		hud.txt_score = Build.Text("txt_score", middle, 0, 330, "", 300, 50);
		hud.txt_distance = Build.Text("txt_distance", middle, -520, 330, "", 220, 40);
		hud.txt_multiplier = Build.Text("txt_multiplier", middle, 0, 280, "", 160, 40);
		hud.goCombo = Build.Go("goCombo", middle, 0, 200);
		hud.txt_combo = Build.Text("txt_combo", hud.goCombo.transform, 0, 0, "", 260, 50);
		hud.pb_combo = Build.Bar("pb_combo", hud.goCombo.transform, 0, -35, 200, 10);
		hud.goWheelie = Build.Go("goWheelie", middle, -400, 200);
		hud.txt_wheelie = Build.Text("txt_wheelie", hud.goWheelie.transform, 0, 0, "", 300, 40);
		hud.goOppositeLane = Build.Go("goOppositeLane", middle, 400, 200);
		hud.txt_oppositeLane = Build.Text("txt_oppositeLane", hud.goOppositeLane.transform, 0, 0, "", 300, 40);
		hud.goPolice = Build.Go("goPolice", middle, 450, 260);
		// Five stars at x i * 40 - 80, so -80, -40, 0, 40 and 80 around goPolice's centre.
		hud.stars = new GameObject[5];
		for (int i = 0; i < hud.stars.Length; i++)
			hud.stars[i] = Build.Text("star" + i, hud.goPolice.transform, i * 40 - 80, 0, "*", 32, 32).gameObject;
		hud.goCounter = Build.Go("goCounter", middle, 0, 50);
		hud.txt_counter = Build.Text("txt_counter", hud.goCounter.transform, 0, 0, "", 200, 150);
		hud.goMissionCompleted = Build.Go("goMissionCompleted", middle, 0, 120);
		hud.txt_missionCompleted = Build.Text("txt_missionCompleted", hud.goMissionCompleted.transform, 0, 0, "", 900, 80);

		// Outside the middle that slides in: the entries move to their places by world position.
		hud.goMultiplayer = Build.Go("goMultiplayer", hud.transform, -450, 0);
		// Both entries start at y 120 under goMultiplayer. Each PlayerInfo call also adds its own
		// trPosFirst and trPosSecond there, so the panel holds two of each.
		hud.myInfo = PlayerInfo("myInfo", hud.goMultiplayer.transform, 120);
		hud.enemyInfo = PlayerInfo("enemyInfo", hud.goMultiplayer.transform, 120);
		hud.pb_myProgress = Build.Bar("pb_myProgress", hud.goMultiplayer.transform, 0, -80, 300, 10);
		hud.pb_enemyProgress = Build.Bar("pb_enemyProgress", hud.goMultiplayer.transform, 0, -100, 300, 10);
		hud.goMultiplayerFinish = Build.Go("goMultiplayerFinish", middle, 0, 60);
		hud.txt_multiplayerFinish = Build.Text("txt_multiplayerFinish", hud.goMultiplayerFinish.transform, 0, 0, "", 700, 100);
		return hud;
	}

	static HUD_MultiplayerPlayerInfo PlayerInfo(string name, Transform parent, float y)
	{
		HUD_MultiplayerPlayerInfo info = Build.Add<HUD_MultiplayerPlayerInfo>(name, parent, 0, y);
		info.goIngame = Build.Go("goIngame", info.transform);
		// goFinished and goIngame's distance text share x 100, and goFirst and goSecond share x
		// -120, so each pair overlaps in one slot.
		info.goFinished = Build.Localized("goFinished", info.transform, 100, 0, "HUD_finished", 160, 40).gameObject;
		info.txt_distance = Build.Text("txt_distance", info.goIngame.transform, 100, 0, "", 160, 40);
		info.txt_time = Build.Text("txt_time", info.transform, 0, -30, "", 160, 40);
		info.goFirst = Build.Localized("goFirst", info.transform, -120, 0, "HUD_first", 60, 40).gameObject;
		info.goSecond = Build.Localized("goSecond", info.transform, -120, 0, "HUD_second", 60, 40).gameObject;
		info.pic_player = Build.Quad("pic_player", info.transform, -60, 0, 60, 60);
		// The place anchors go under the parent, not under the entry, so they stay fixed while the
		// entry moves between them: first place at y 120, second at y 20.
		info.trPosFirst = Build.Go("trPosFirst", parent, 0, 120).transform;
		info.trPosSecond = Build.Go("trPosSecond", parent, 0, 20).transform;
		return info;
	}

	public static PauseGUI Pause(Transform parent)
	{
		Transform middle, bottom;
		PauseGUI pause = GuiScreens.Screen<PauseGUI>(parent, "PauseGUI", false, true, true, out middle, out bottom);
		Build.Localized("txt_title", middle, 0, 270, "PAUSE_title", 600, 70).gameObject.AddComponent<TextShadow>();
		pause.missions = new MissionElement[3];
		// Three mission rows 150 apart: y 150, 0 and -150.
		for (int i = 0; i < 3; i++)
			pause.missions[i] = GuiScreens.MissionRow(middle, "mission" + i, 0, 150 - i * 150);
		pause.btn_exit = Build.Button("btn_exit", bottom, -480, -300, "BUTTON_exit");
		pause.btn_continue = Build.Button("btn_continue", bottom, 480, -300, "BUTTON_continue");
		return pause;
	}

	public static ResultsGUI Results(Transform parent)
	{
		Transform middle, bottom;
		ResultsGUI results = GuiScreens.Screen<ResultsGUI>(parent, "ResultsGUI", false, true, true, out middle, out bottom);
		Build.Localized("txt_title", middle, 0, 270, "RESULTS_title", 600, 70).gameObject.AddComponent<TextShadow>();

		// goRun and goMultiplayer are built at the same place, and their rows cover the same band
		// from y 170 down.
		results.goRun = Build.Go("goRun", middle);
		Row(results.goRun.transform, "RESULTS_score", 170, out results.txt_score);
		Row(results.goRun.transform, "RESULTS_distance", 110, out results.txt_distance);
		Row(results.goRun.transform, "RESULTS_cash", 50, out results.txt_cash);
		Row(results.goRun.transform, "RESULTS_best_score", -10, out results.txt_bestScore);
		Row(results.goRun.transform, "RESULTS_best_distance", -70, out results.txt_bestDistance);

		results.goMultiplayer = Build.Go("goMultiplayer", middle);
		results.txt_result = Build.Text("txt_result", results.goMultiplayer.transform, 0, 170, "", 500, 70);
		Row(results.goMultiplayer.transform, "RESULTS_my_time", 90, out results.txt_myTime);
		Row(results.goMultiplayer.transform, "RESULTS_enemy_time", 30, out results.txt_enemyTime);
		Row(results.goMultiplayer.transform, "RESULTS_winner_cash", -30, out results.txt_winnerCash);

		// The double-cash button sits in the middle; the three navigation buttons sit in the
		// bottom at x -480, 0 and 480.
		results.btn_doubleCash = Build.Button("btn_doubleCash", middle, 0, -160, "BUTTON_double_cash", 300, 80);
		results.btn_garage = Build.Button("btn_garage", bottom, -480, -300, "BUTTON_garage");
		results.btn_missions = Build.Button("btn_missions", bottom, 0, -300, "BUTTON_missions");
		results.btn_restart = Build.Button("btn_restart", bottom, 480, -300, "BUTTON_restart");
		return results;
	}

	/// <summary>
	/// Writes a localized caption at x -150 and an empty value text at x 200 on the same y, and
	/// hands the value back through the out parameter. Both names come from the lower-cased caption
	/// id: RESULTS_score gives txt_results_score and txt_value_results_score.
	/// </summary>
	static void Row(Transform parent, string captionId, float y, out TextMesh value)
	{
		Build.Localized("txt_" + captionId.ToLower(), parent, -150, y, captionId, 300, 45);
		value = Build.Text("txt_value_" + captionId.ToLower(), parent, 200, y, "", 300, 45);
	}
}
