/*
 * Builds in code the GUI tree that every scene gets, plus the screens that the scene builders add
 * to it. Root makes GUI2D on the UI layer first, so each child made through Build copies that
 * layer and only the GUI camera draws it. It then adds the backdrop, the shine and four screens
 * (top bar, popup, yes/no, game mode), storing each in a GUI2D field. Screen gives every screen
 * the same shape of root, middle and bottom, parked and inactive; the other builders hang labels
 * and buttons on those parts and store them in the screen's fields. Depth follows z: with the
 * camera at -500, a lower z is nearer and in front.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the GUI of a scene: GUI2D with its orthographic camera (one GUI unit a pixel of the
/// 1334 x 750 layout), the top bar, the backdrop, the button shine and the screens, each a child
/// of GUI2D, inactive until GUI2D opens it. Screens sit at z 0, the top bar at -10 and popups in
/// front of them, so a tap hits the popup first.
/// </summary>
static class GuiScreens
{
	public static GUI2D Root()
	{
		GameObject root = new GameObject("GUI2D");
		// The layer must be set before any child is made, because Build.Go copies the parent's
		// layer at creation. Set later, the children would keep the default layer and this
		// camera's mask would skip them.
		root.layer = Build.UILayer;
		GUI2D gui = root.AddComponent<GUI2D>();

		Camera cam = Build.Add<Camera>("GUICamera", root.transform, 0, 0, -500);
		cam.orthographic = true;
		// Half the view height: 375 up and 375 down cover the 750 rows of the layout, so one unit
		// is one pixel.
		cam.orthographicSize = 375;
		cam.cullingMask = 1 << Build.UILayer;
		// Cameras of higher depth draw later, so the GUI lies over any scene camera of lower
		// depth.
		cam.depth = 10;
		gui.cam = cam;

		// At z 10 the backdrop sits behind the screens at z 0. It starts inactive and is handed to
		// GUI2D as blackBg.
		GameObject black = Build.Quad("BlackBg", root.transform, 0, 0, 1334, 750, 10).gameObject;
		black.AddComponent<GUI_Scaler>();
		black.SetActive(false);
		gui.blackBg = black;

		MeshRenderer shine = Build.Quad("FX_YellowButtonShine", root.transform, 0, 0, 240, 90, -50);
		// Each Quad makes its own material, so these keywords change the shine alone.
		shine.sharedMaterial.shaderKeywords = new string[] { "MAIN_TEX", "MASK" };
		ZZKZEffect fx = shine.gameObject.AddComponent<ZZKZEffect>();
		fx.renderer = shine;
		fx.duration = 0.5f;
		shine.gameObject.SetActive(false);
		gui.fxYellowButtonShine = fx;

		// These four screens exist in every scene that calls Root; the scene builders add their
		// own screens afterwards.
		gui.topBarGUI = TopBar(root.transform);
		gui.popupGUI = Popup(root.transform);
		gui.yesNoGUI = YesNo(root.transform);
		gui.gameModeGUI = GameMode(root.transform);
		return gui;
	}

	public static Localization Localization()
	{
		Localization loc = Build.Add<Localization>("Localization");
		loc.defaultLanguageId = Language.eLanguage.English;
		// MAX closes the enum, so the loop adds one Language for each value before it, in enum
		// order.
		for (int i = 0; i < (int)Language.eLanguage.MAX; i++)
		{
			Language language = new Language();
			language.language = (Language.eLanguage)i;
			// Only English has its words in Resources; the others are listed and disabled.
			language.Enabled = i == 0;
			loc.languages.Add(language);
		}
		return loc;
	}

	/// <summary>
	/// A screen's root, parked far above and inactive. Full screens slide their middle and bottom
	/// parts in; popups play their show clip and have an input eater behind their buttons.
	/// </summary>
	public static T Screen<T>(Transform parent, string name, bool popup, bool topBar, bool blackBg, out Transform middle, out Transform bottom) where T : GUI_Base
	{
		// y 10000 lies far beyond the 375-unit half height, out of view. Popups at z -20 sit in
		// front of the top bar at -10 and full screens at 0.
		GameObject go = Build.Go(name, parent, 0, 10000, popup ? -20 : 0);
		T screen = go.AddComponent<T>();
		screen.isPopup = popup;
		screen.needTopBar = topBar;
		screen.needBlackBG = blackBg;
		middle = Build.Go("middle", go.transform).transform;
		bottom = Build.Go("bottom", go.transform).transform;
		if (popup)
		{
			screen.anim = Build.PopupAnimation(go);
			// The eater's world z is -20 + 5 = -15. That is behind this popup's buttons but in
			// front of the top bar and full screens. A tap that misses the popup's buttons lands
			// on its 1334 x 750 collider instead of reaching anything below.
			GameObject eater = Build.Go("input_eater", go.transform, 0, 0, 5);
			eater.AddComponent<BoxCollider2D>().size = new Vector2(1334, 750);
			screen.btnInputEater = eater.transform;
			// The panel at z 2 lies behind the buttons (-2) and labels (-1) that the builders
			// place on middle.
			Build.Quad("panel", middle, 0, 0, 800, 460, 2);
		}
		else
		{
			// Full screens animate middle and bottom as their moving parts; popups leave these
			// unset and use anim instead.
			screen.animComponentMiddle = middle;
			screen.animComponentBottom = bottom;
		}
		go.SetActive(false);
		return screen;
	}

	static TopBarGUI TopBar(Transform parent)
	{
		Transform middle, bottom;
		// The top bar is built as a popup and then stripped. DestroyImmediate removes the eater
		// and panel at once rather than at frame end, so the eater's full-screen collider is gone
		// before any tap. anim is then cleared.
		TopBarGUI top = Screen<TopBarGUI>(parent, "TopBarGUI", true, false, false, out middle, out bottom);
		Object.DestroyImmediate(top.btnInputEater.gameObject);
		Object.DestroyImmediate(middle.Find("panel").gameObject);
		top.anim = null;
		// z -10 puts the bar in front of full screens at 0 and behind popups at -20.
		top.transform.localPosition = new Vector3(0, 10000, -10);

		// y 330 is near the top edge at 375. The level title and number sit on the left and the
		// cash at x 430 on the right, each side-aligned toward its own edge.
		TextMesh title = Build.Localized("txt_level_title", middle, -600, 330, "TOPBAR_level", 120, 40);
		SideAlign(title.transform, true);
		top.txt_level = Build.Text("txt_level", middle, -500, 330, "", 80, 50);
		SideAlign(top.txt_level.transform, true);
		top.txt_cash = Build.Text("txt_cash", middle, 430, 330, "", 260, 50);
		SideAlign(top.txt_cash.transform, false);
		return top;
	}

	static void SideAlign(Transform tr, bool left)
	{
		// Exactly one side flag is set, and relative alignment is off.
		GUI_Aligner aligner = tr.gameObject.AddComponent<GUI_Aligner>();
		aligner.isRelativeAlign = false;
		aligner.isSideAlign_left = left;
		aligner.isSideAlign_right = !left;
	}

	static TextMesh Title(Transform parent, string id, float y = 270)
	{
		TextMesh title = Build.Localized("txt_title", parent, 0, y, id, 700, 70);
		title.gameObject.AddComponent<TextShadow>();
		return title;
	}

	static PopupGUI Popup(Transform parent)
	{
		Transform middle, bottom;
		PopupGUI popup = Screen<PopupGUI>(parent, "PopupGUI", true, false, true, out middle, out bottom);
		// All three icons share the spot (0, 140); the array holds them in the order energy,
		// internet, info.
		popup.goTypes = new GameObject[]
		{
			Build.Quad("icon_energy", middle, 0, 140, 80, 80).gameObject,
			Build.Quad("icon_internet", middle, 0, 140, 80, 80).gameObject,
			Build.Quad("icon_info", middle, 0, 140, 80, 80).gameObject
		};
		popup.txt_desc = Build.Text("txt_desc", middle, 0, 20, "", 700, 160);
		popup.btn_ok = Build.Button("btn_ok", middle, 0, -160, "BUTTON_ok");
		return popup;
	}

	static YesNoGUI YesNo(Transform parent)
	{
		Transform middle, bottom;
		YesNoGUI yesNo = Screen<YesNoGUI>(parent, "YesNoGUI", true, false, true, out middle, out bottom);
		// z -30 brings the yes/no in front of the other popups at -20, so opened over one, it
		// takes the tap first.
		yesNo.transform.localPosition = new Vector3(0, 10000, -30);
		yesNo.txt_desc = Build.Text("txt_desc", middle, 0, 60, "", 700, 200);
		// These buttons get no localized caption; their words go into the plain labels kept in
		// txt_yes and txt_no.
		yesNo.btn_ok = Build.Button("btn_ok", middle, -180, -160);
		yesNo.txt_yes = Build.Text("txt_yes", yesNo.btn_ok, 0, 0, "", 200, 70);
		yesNo.btn_cancel = Build.Button("btn_cancel", middle, 180, -160);
		yesNo.txt_no = Build.Text("txt_no", yesNo.btn_cancel, 0, 0, "", 200, 70);
		return yesNo;
	}

	static GameModeGUI GameMode(Transform parent)
	{
		Transform middle, bottom;
		GameModeGUI mode = Screen<GameModeGUI>(parent, "GameModeGUI", true, false, true, out middle, out bottom);
		mode.goTypes = new GameObject[] { Build.Quad("icon_twoway", middle, 0, 150, 80, 80).gameObject };
		mode.txt_desc = Build.Localized("txt_desc", middle, 0, 40, "GAMEMODE_suggest_twoway", 700, 160);
		mode.btn_yes = Build.Button("btn_yes", middle, -180, -160);
		mode.txt_yes = Build.Text("txt_yes", mode.btn_yes, 0, 0, "", 200, 70);
		mode.btn_no = Build.Button("btn_no", middle, 180, -160);
		mode.txt_no = Build.Text("txt_no", mode.btn_no, 0, 0, "", 200, 70);
		return mode;
	}

	public static MissionGUI Missions(Transform parent)
	{
		Transform middle, bottom;
		// A full screen with both the top bar and the backdrop, and with the level info on the
		// left at x -480.
		MissionGUI missions = Screen<MissionGUI>(parent, "MissionGUI", false, true, true, out middle, out bottom);
		Title(middle, "MISSIONS_title");

		MissionLevelInfo info = Build.Add<MissionLevelInfo>("levelInfo", middle, -480, 40);
		Build.Localized("txt_level_title", info.transform, 0, 60, "MISSIONS_level", 200, 40);
		info.txt_level = Build.Text("txt_level", info.transform, 0, 0, "", 120, 80);
		info.rend_progress = Build.Quad("progress", info.transform, 20, 12, 200, 200, 1);
		info.progress_lens = Build.Quad("progress_lens", info.transform, 0, 80, 24, 24).transform;
		info.txt_reward_cash = Build.Text("txt_reward_cash", info.transform, 0, -150, "", 260, 90);

		missions.missions = new MissionElement[3];
		// Rows step down by 150 from y 150: i = 0, 1, 2 give y 150, 0 and -150, all at x 120. The
		// array always has three entries.
		for (int i = 0; i < 3; i++)
			missions.missions[i] = MissionRow(middle, "mission" + i, 120, 150 - i * 150);
		missions.levelInfo = info;

		// goBottom is an extra node under bottom that holds the back and next buttons; it is kept
		// in missions.goBottom.
		GameObject goBottom = Build.Go("goBottom", bottom);
		missions.goBottom = goBottom.transform;
		missions.btn_back = Build.Button("btn_back", goBottom.transform, -480, -300, "BUTTON_back");
		missions.btn_next = Build.Button("btn_next", goBottom.transform, 480, -300, "BUTTON_next");
		return missions;
	}

	public static MissionElement MissionRow(Transform parent, string name, float x, float y)
	{
		MissionElement row = Build.Add<MissionElement>(name, parent, x, y);
		// The row splits in two: progress texts, bar and skip button go under goInProgress, and
		// the completed label under goCompleted. The title and the lens hang on the row itself, so
		// they stay whichever half is shown.
		row.goInProgress = Build.Go("goInProgress", row.transform);
		row.goCompleted = Build.Go("goCompleted", row.transform);
		Build.Localized("txt_completed", row.goCompleted.transform, 200, -40, "MISSIONS_completed", 220, 40);
		row.txt_title = Build.Text("txt_title", row.transform, -40, 30, "", 620, 50);
		row.txt_progress = Build.Text("txt_progress", row.goInProgress.transform, -300, -40, "", 160, 40);
		row.txt_progress_max = Build.Text("txt_progress_max", row.goInProgress.transform, 20, -40, "", 160, 40);
		// Traced: the bar sits at x -150 and is 560 wide, so the fill pivots at -150 - 280 = -430.
		// At full scale its quad spans -430 to 130.
		row.pb_progress = Build.Bar("pb_progress", row.goInProgress.transform, -150, -40, 560, 16);
		// At z -1 the lens draws in front of the bar.
		row.pb_progress_lens = Build.Quad("pb_progress_lens", row.transform, 0, -40, 20, 20, -1).transform;
		row.btn_skip = Build.Button("btn_skip", row.goInProgress.transform, 380, 0, "BUTTON_skip", 160, 70);
		row.txt_skip_price = Build.Text("txt_skip_price", row.btn_skip, 0, -50, "", 150, 36);
		// The row's own Animation holds a 0.5 s Mission_Complete clip as its default clip.
		Animation anim = row.gameObject.AddComponent<Animation>();
		anim.AddClip(new AnimationClip("Mission_Complete", 0.5f), "Mission_Complete");
		anim.clip = anim.GetClip("Mission_Complete");
		return row;
	}

	public static MissionLevelUpGUI LevelUp(Transform parent)
	{
		Transform middle, bottom;
		MissionLevelUpGUI levelUp = Screen<MissionLevelUpGUI>(parent, "MissionLevelUpGUI", true, false, true, out middle, out bottom);
		// The title drops to y 190 to stay inside the popup panel, whose top edge is at 460 / 2 =
		// 230.
		Title(middle, "LEVELUP_title", 190);
		levelUp.txt_level = Build.Text("txt_level", middle, 0, 110, "", 160, 80);
		levelUp.rewardRefill = Build.Go("rewardRefill", middle, -150, 0).transform;
		Build.Localized("txt_refill", levelUp.rewardRefill, 0, 0, "LEVELUP_refill", 200, 60);
		levelUp.rewardCash = Build.Go("rewardCash", middle, 150, 0).transform;
		levelUp.txt_cashReward = Build.Text("txt_cashReward", levelUp.rewardCash, 0, 0, "", 200, 60);
		// At x 100000 the bike reward starts far off screen to the right, while refill and cash
		// sit at -150 and 150.
		levelUp.rewardBike = Build.Go("rewardBike", middle, 100000, 0).transform;
		Build.Localized("txt_bike", levelUp.rewardBike, 0, 0, "LEVELUP_new_bike", 200, 60);
		levelUp.btnFacebook = Build.Button("btnFacebook", middle, -180, -160, "BUTTON_share", 260, 80);
		levelUp.txt_cashRewardFB = Build.Text("txt_cashRewardFB", levelUp.btnFacebook, 0, -55, "", 200, 36);
		levelUp.btnContinue = Build.Button("btnContinue", middle, 180, -160, "BUTTON_continue", 260, 80);
		return levelUp;
	}

	public static NewBikeGUI NewBike(Transform parent)
	{
		Transform middle, bottom;
		NewBikeGUI newBike = Screen<NewBikeGUI>(parent, "NewBikeGUI", true, false, true, out middle, out bottom);
		// z -25 places it in front of the popups at -20 and behind the yes/no at -30.
		newBike.transform.localPosition = new Vector3(0, 10000, -25);
		Title(middle, "NEWBIKE_title", 190);
		// The quad's own material is kept, so setting it changes this picture alone.
		newBike.pic = Build.Quad("pic", middle, 0, 80, 240, 120).sharedMaterial;
		newBike.txt_desc = Build.Text("txt_desc", middle, 0, -40, "", 700, 100);
		newBike.btn_buy = Build.Button("btn_buy", middle, -180, -160, "BUTTON_garage");
		newBike.btn_skip = Build.Button("btn_skip", middle, 180, -160, "BUTTON_skip");
		return newBike;
	}

	public static BuyPremiumGUI Shop(Transform parent)
	{
		Transform middle, bottom;
		BuyPremiumGUI shop = Screen<BuyPremiumGUI>(parent, "BuyPremiumGUI", false, true, true, out middle, out bottom);
		Title(middle, "SHOP_title");
		Build.Localized("txt_desc", middle, 0, 80, "SHOP_premium_desc", 900, 200);
		shop.txt_price = Build.Text("txt_price", middle, 0, -60, "", 200, 60);
		shop.btn_buy = Build.Button("btn_buy", middle, 0, -150, "BUTTON_buy");
		shop.btn_close = Build.Button("btn_close", bottom, -480, -300, "BUTTON_back");
		return shop;
	}

	public static GameModeSelectorGUI ModeSelector(Transform parent)
	{
		Transform middle, bottom;
		GameModeSelectorGUI gm = Screen<GameModeSelectorGUI>(parent, "GameModeSelectorGUI", false, true, true, out middle, out bottom);
		Title(middle, "GAMEMODESELECTION_title");

		// Three 320-wide buttons at x -400, 0 and 400 leave 80 units between them. Labels inside
		// them share names such as txt_highscore and go_selected; the parent button's name tells
		// them apart.
		gm.btn_oneWay = Build.Button("btn_oneWay", middle, -400, 100, "GAMEMODESELECTION_oneway", 320, 200);
		gm.txt_highscore_oneWay = Build.Text("txt_highscore", gm.btn_oneWay, 0, -60, "", 260, 40);
		gm.go_OneWay_selected = Build.Localized("go_selected", gm.btn_oneWay, 0, 70, "GAMEMODESELECTION_selected", 200, 30).gameObject;

		gm.btn_twoWay = Build.Button("btn_twoWay", middle, 0, 100, "GAMEMODESELECTION_twoway", 320, 200);
		gm.txt_highscore_twoWay = Build.Text("txt_highscore", gm.btn_twoWay, 0, -60, "", 260, 40);
		gm.go_TwoWay_selected = Build.Localized("go_selected", gm.btn_twoWay, 0, 70, "GAMEMODESELECTION_selected", 200, 30).gameObject;
		// Only two-way and police get a locked label. The unlock level text is its child, so it
		// shows and hides with it.
		gm.go_TwoWay_locked = Build.Localized("go_locked", gm.btn_twoWay, 0, 20, "GAMEMODESELECTION_locked", 200, 30).gameObject;
		gm.txt_twoWayUnlockLevel = Build.Text("txt_unlockLevel", gm.go_TwoWay_locked.transform, 0, -16, "", 60, 30);

		gm.btn_police = Build.Button("btn_police", middle, 400, 100, "GAMEMODESELECTION_police", 320, 200);
		gm.txt_highscore_policeChase = Build.Text("txt_highscore", gm.btn_police, 0, -60, "", 260, 40);
		gm.go_Police_selected = Build.Localized("go_selected", gm.btn_police, 0, 70, "GAMEMODESELECTION_selected", 200, 30).gameObject;
		gm.go_Police_locked = Build.Localized("go_locked", gm.btn_police, 0, 20, "GAMEMODESELECTION_locked", 200, 30).gameObject;
		gm.txt_policeUnlockLevel = Build.Text("txt_unlockLevel", gm.go_Police_locked.transform, 0, -16, "", 60, 30);

		gm.goFuel = Build.Go("goFuel", middle, 0, -80);
		Build.Localized("txt_fuel_title", gm.goFuel.transform, -300, 0, "GAMEMODESELECTION_lives", 160, 40);
		gm.pbFuel = Build.Bar("pbFuel", gm.goFuel.transform, 0, 0, 360, 30);
		// The fill's only renderer is its quad; passing true finds it even on an inactive object.
		gm.rendFuel = gm.pbFuel.fill.GetComponentInChildren<MeshRenderer>(true);
		gm.txt_fuelTime = Build.Text("txt_fuelTime", gm.goFuel.transform, 280, 0, "", 160, 40);

		gm.btn_ranking = Build.Button("btn_ranking", middle, 0, -180, "BUTTON_ranking");
		gm.btn_back = Build.Button("btn_back", bottom, -480, -300, "BUTTON_back");
		gm.btn_play = Build.Button("btn_play", bottom, 480, -300, "BUTTON_play");
		return gm;
	}
}
