/*
 * Builds the menu scene in code. It first lays down the shared parts from Scenes.Common, then the
 * garage camera rig, the podiums and one copy of each bike from Resources. After that comes the
 * GUI from GuiScreens.Root, with the menu's own screens stored in GUI2D fields. Garage and the
 * small builders below shape the screens found only in this scene, and UpgradeRow shapes the
 * garage's three stat rows. GarageGUI receives the bike array and the garage camera, so both are
 * made before it.
 */
using UnityEngine;

/// <summary>
/// Scene 1, the menu: the garage's showroom (the bikes on their podiums, orbited by the garage
/// camera) and the menu screens.
/// </summary>
static class MenuScene
{
	public static void Create()
	{
		Scenes.Common();

		GameObject rig = Build.Go("GarageCameraRig");
		Camera cam = Build.Add<Camera>("Main Camera", rig.transform, 0, 0, -12);
		// Camera.main looks up this tag. The mask drops the UI layer, so only the GUI camera draws
		// the GUI.
		cam.tag = "MainCamera";
		cam.cullingMask = ~(1 << Build.UILayer);
		GarageCamera garageCamera = rig.AddComponent<GarageCamera>();
		garageCamera.cam = cam;

		Podiums podiums = Build.Add<Podiums>("Podiums");
		podiums.podiums = new GameObject[]
		{
			Build.Quad("podium_high", podiums.transform, 0, -0.5f, 6, 1).gameObject,
			Build.Quad("podium_low", podiums.transform, 0, -0.8f, 6, 0.4f).gameObject
		};

		// Each bike lands in the slot of its BikeType number, so the types must run 0 to Count -
		// 1. A number at or past Count throws, and two datas of one type leave a slot null.
		Bike[] bikes = new Bike[BikeDatas.datas.Count];
		foreach (BikeData data in BikeDatas.datas)
		{
			Bike bike = Object.Instantiate(Resources.Load<Bike>(data.PrefabName));
			// Renaming drops the "(Clone)" that Instantiate appends, so each bike bears its
			// prefab's name.
			bike.name = data.PrefabName;
			bikes[(int)data.BikeType] = bike;
		}

		GUI2D gui = GuiScreens.Root();
		Transform root = gui.transform;
		gui.garageGUI = Garage(root, bikes, garageCamera);
		gui.gameModeSelectorGUI = GuiScreens.ModeSelector(root);
		gui.missionGUI = GuiScreens.Missions(root);
		gui.missionLevelUpGUI = GuiScreens.LevelUp(root);
		gui.newBikeGUI = GuiScreens.NewBike(root);
		gui.buyPremiumGUI = GuiScreens.Shop(root);
		gui.creditsGUI = Credits(root);
		gui.newVersionInfoGUI = NewVersion(root);
		gui.multiplayerVersusGUI = Versus(root);
	}

	static GarageGUI Garage(Transform parent, Bike[] bikes, GarageCamera garageCamera)
	{
		Transform middle, bottom;
		// No backdrop, so the showroom stays visible behind the garage.
		GarageGUI garage = GuiScreens.Screen<GarageGUI>(parent, "GarageGUI", false, true, false, out middle, out bottom);
		garage.bikes = bikes;
		garage.garageCamera = garageCamera;

		BikeUpgradeGUI upgrade = Build.Add<BikeUpgradeGUI>("BikeUpgradeGUI", middle, -420, 0);
		upgrade.txt_bikeName = Build.Text("txt_bikeName", upgrade.transform, 0, 230, "", 440, 60);
		upgrade.txt_bikeName.gameObject.AddComponent<TextShadow>();
		// The three rows sit at y 120, 10 and -100. Each out parameter writes straight into an
		// upgrade field.
		UpgradeRow(upgrade.transform, "Speed", "GARAGE_speed", 120, out upgrade.txt_bikeSpeed, out upgrade.btn_upgradeBike_Speed, out upgrade.txt_upgradePrice_Speed, out upgrade.txt_upgradeBike_Speed_maxed, out upgrade.pbSpeedScaler, out upgrade.pbSpeed, out upgrade.pbSpeedScaler_next, out upgrade.pbSpeed_next);
		UpgradeRow(upgrade.transform, "Handling", "GARAGE_handling", 10, out upgrade.txt_bikeHandling, out upgrade.btn_upgradeBike_Handling, out upgrade.txt_upgradePrice_Handling, out upgrade.txt_upgradeBike_Handling_maxed, out upgrade.pbHandlingScaler, out upgrade.pbHandling, out upgrade.pbHandlingScaler_next, out upgrade.pbHandling_next);
		UpgradeRow(upgrade.transform, "Fuel", "GARAGE_brake", -100, out upgrade.txt_bikeFuel, out upgrade.btn_upgradeBike_Fuel, out upgrade.txt_upgradePrice_Fuel, out upgrade.txt_upgradeBike_Fuel_maxed, out upgrade.pbFuelScaler, out upgrade.pbFuel, out upgrade.pbFuelScaler_next, out upgrade.pbFuel_next);
		garage.bikeUpgradeGUI = upgrade;

		garage.btn_prev = Build.Button("btn_prev", middle, 60, 60, "BUTTON_prev", 100, 100);
		garage.btn_next = Build.Button("btn_next", middle, 600, 60, "BUTTON_next_bike", 100, 100);
		garage.txt_price = Build.Text("txt_price", middle, 330, -80, "", 240, 50);
		garage.txt_locked = Build.Text("txt_locked", middle, 330, -130, "", 400, 50);
		// The buy button, select button and selected label all share the spot (330, -180).
		garage.btn_buy = Build.Button("btn_buy", middle, 330, -180, "BUTTON_buy");
		garage.btn_select = Build.Button("btn_select", middle, 330, -180, "BUTTON_select");
		garage.go_selected = Build.Localized("go_selected", middle, 330, -180, "GARAGE_selected", 220, 50).gameObject;
		garage.btn_colors = new Transform[BikeDatas.bikeColors.Count];
		// Swatch i sits at x 130 + i * 50 and is 44 wide, leaving 6 units between; i = 2 lands at
		// 230.
		for (int i = 0; i < garage.btn_colors.Length; i++)
		{
			garage.btn_colors[i] = Build.Button("btn_color" + i, middle, 130 + i * 50, -240, null, 44, 44);
			// Without a caption, the bg quad is the button's only renderer. It has its own
			// material, so the colour reaches this swatch alone.
			garage.btn_colors[i].GetComponentInChildren<MeshRenderer>(true).sharedMaterial.color = BikeDatas.bikeColors[i];
		}

		// The bottom buttons step by 250 from -480 to 520; at 240 wide they leave 10 units
		// between.
		garage.btn_play = Build.Button("btn_play", bottom, 520, -310, "BUTTON_play", 240, 90);
		garage.btn_multiplayer = Build.Button("btn_multiplayer", bottom, 270, -310, "BUTTON_multiplayer", 240, 90);
		garage.btn_missions = Build.Button("btn_missions", bottom, 20, -310, "BUTTON_missions", 240, 90);
		garage.btn_shop = Build.Button("btn_shop", bottom, -230, -310, "BUTTON_shop", 240, 90);
		garage.btn_credits = Build.Button("btn_credits", bottom, -480, -310, "BUTTON_credits", 240, 90);
		// The camera and sound buttons have no localized caption; their words go into the plain
		// labels txt_camera and txt_sound.
		garage.btn_camera = Build.Button("btn_camera", middle, 560, 230, null, 180, 60);
		garage.txt_camera = Build.Text("txt_camera", garage.btn_camera, 0, 0, "", 170, 50);
		garage.btn_sound = Build.Button("btn_sound", middle, 560, 160, null, 180, 60);
		garage.txt_sound = Build.Text("txt_sound", garage.btn_sound, 0, 0, "", 170, 50);
		return garage;
	}

	static void UpgradeRow(Transform parent, string name, string captionId, float y, out TextMesh value, out Transform button, out TextMesh price, out TextMesh maxed, out Transform scaler, out MeshRenderer bar, out Transform scalerNext, out MeshRenderer barNext)
	{
		Transform row = Build.Go(name, parent, 0, y).transform;
		Build.Localized("txt_caption", row, -150, 30, captionId, 160, 40);
		value = Build.Text("txt_value", row, 150, 30, "", 120, 40);
		// Both scalers pivot at x -200, and their 400-wide quads are offset by +200, so a quad
		// spans -200 to 200. Scaling its scaler by 0.5 on x leaves -200 to 0, so the bar grows
		// from the left edge. The next bar is made first and at z 1 lies behind the current one.
		scalerNext = Build.Go("pbScaler_next", row, -200, -10).transform;
		barNext = Build.Quad("pb_next", scalerNext, 200, 0, 400, 16, 1);
		scaler = Build.Go("pbScaler", row, -200, -10).transform;
		bar = Build.Quad("pb", scaler, 200, 0, 400, 16);
		button = Build.Button("btn_upgrade", row, 300, -10, "BUTTON_upgrade", 150, 60);
		price = Build.Text("txt_price", button, 0, -45, "", 140, 30);
		// The maxed label shares the upgrade button's spot (300, -10).
		maxed = Build.Localized("txt_maxed", row, 300, -10, "GARAGE_maxed", 150, 40);
	}

	static CreditsGUI Credits(Transform parent)
	{
		Transform middle, bottom;
		// Credits is a full screen without the top bar but with the backdrop.
		CreditsGUI credits = GuiScreens.Screen<CreditsGUI>(parent, "CreditsGUI", false, false, true, out middle, out bottom);
		TextMesh title = Build.Localized("txt_title", middle, 0, 270, "CREDITS_title", 700, 70);
		title.gameObject.AddComponent<TextShadow>();
		Build.Localized("txt_credits", middle, 0, 20, "CREDITS_text", 1000, 400);
		credits.btn_back = Build.Button("btn_back", bottom, -480, -300, "BUTTON_back");
		return credits;
	}

	static NewVersionInfoGUI NewVersion(Transform parent)
	{
		Transform middle, bottom;
		// A popup whose title, text and button caption all come from the language file.
		NewVersionInfoGUI info = GuiScreens.Screen<NewVersionInfoGUI>(parent, "NewVersionInfoGUI", true, false, true, out middle, out bottom);
		Build.Localized("txt_title", middle, 0, 160, "NEWVERSION_title", 600, 70);
		Build.Localized("txt_desc", middle, 0, 20, "NEWVERSION_desc", 700, 180);
		info.btn_ok = Build.Button("btn_ok", middle, 0, -160, "BUTTON_ok");
		return info;
	}

	static MultiplayerVersusGUI Versus(Transform parent)
	{
		Transform middle, bottom;
		// A full screen: the player's side on the left at x -350, the opponent on the right at
		// 350, and the vs label between them.
		MultiplayerVersusGUI versus = GuiScreens.Screen<MultiplayerVersusGUI>(parent, "MultiplayerVersusGUI", false, true, true, out middle, out bottom);
		TextMesh title = Build.Localized("txt_title", middle, 0, 270, "MULTIPLAYER_title", 700, 70);
		title.gameObject.AddComponent<TextShadow>();
		versus.pic_me = Build.Quad("pic_me", middle, -350, 80, 240, 120);
		versus.txt_myName = Build.Text("txt_myName", middle, -350, -20, "", 300, 50);
		versus.txt_myBike = Build.Text("txt_myBike", middle, -350, -80, "", 400, 50);
		Build.Localized("txt_vs", middle, 0, 40, "MULTIPLAYER_vs", 120, 80);
		versus.pic_enemy = Build.Quad("pic_enemy", middle, 350, 80, 240, 120);
		versus.txt_enemyName = Build.Text("txt_enemyName", middle, 350, -20, "", 300, 50);
		versus.txt_enemyBike = Build.Text("txt_enemyBike", middle, 350, -80, "", 400, 50);
		versus.txt_enemyTime = Build.Text("txt_enemyTime", middle, 350, -140, "", 200, 50);
		versus.btn_back = Build.Button("btn_back", bottom, -480, -300, "BUTTON_back");
		versus.btn_race = Build.Button("btn_race", bottom, 480, -300, "BUTTON_race");
		return versus;
	}
}
