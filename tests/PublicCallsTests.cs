using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The public calls that no screen of the game makes, each run once through its own code, as the
/// program joins it.
/// </summary>
public class PublicCallsTests : GameTest
{
	/// <summary>
	/// Runs the action with the game's log lines collected, then gives the log back to the console.
	/// </summary>
	internal static List<string> Logged(Action action)
	{
		List<string> lines = new List<string>();
		EngineLoop.LogSink = lines.Add;
		try
		{
			action();
		}
		finally
		{
			EngineLoop.LogSink = Console.WriteLine;
		}
		return lines;
	}

	/// <summary>
	/// A label at the scene's root with the box SetText fits it into.
	/// </summary>
	internal static TextMesh Label(int width, int height, float maxSize)
	{
		GameObject go = new GameObject("label");
		TextMesh label = go.AddComponent<TextMesh>();
		GUI_TextMesh box = go.AddComponent<GUI_TextMesh>();
		box.maxCharacterSize = maxSize;
		box.width = width;
		box.height = height;
		return label;
	}

	/// <summary>
	/// GhostData takes persistentDataPath once a run, as Unity's stays the same; each test has its
	/// own save folder, so the store is pointed at this test's folder. Gives the seed's file there.
	/// </summary>
	internal static string GhostFile(int seed)
	{
		typeof(GhostData).GetField("file", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Application.persistentDataPath + "/GhostDatas_");
		return Path.Combine(Application.persistentDataPath, "GhostDatas_" + seed + ".txt");
	}

	void LaunchRace()
	{
		LaunchToGarage();
		Application.LoadLevel("game");
		Run("frames 3");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void GhostDataLoadsTheBundledGhostsAndStoresNewOnes()
	{
		Launch();
		string file = GhostFile(97);
		string[] bundled = Resources.Load<TextAsset>("GhostDatas_97").text.Split('\n');
		GhostData.Load(97);

		// The first load copies every seed's bundled ghosts into the save folder.
		foreach (int seed in GameLogic.MULTIPLAYER_RANDOM_SEEDS)
			Assert.True(File.Exists(GhostFile(seed)));
		int count = bundled.Length / 2;
		Assert.Equal(count, GhostData.ghostDatas.Count);
		string[] header = bundled[0].Split('_');
		GhostData first = GhostData.ghostDatas[0];
		Assert.Equal((eBike)int.Parse(header[0]), first.bike);
		Assert.Equal(int.Parse(header[1]), first.upg_speed);
		Assert.Equal(97, first.randomSeed);
		Assert.Equal(float.Parse(header[6]), first.finishTime);
		string[] positions = bundled[1].Split(';');
		Assert.Equal(positions.Length, first.bps.Count);
		Assert.Equal(float.Parse(positions[1].Split('#')[1]), first.bps[1].pos.y);

		// A new ghost is kept with one decimal.
		GhostData mine = new GhostData { bike = (eBike)3, upg_speed = 2, upg_handling = 1, upg_brake = 4, effectiveSpeed = 80, randomSeed = 97, finishTime = 70.25f };
		mine.bps = new List<BikePosition> { new BikePosition(new Vector2(1.24f, 10), Vector3.zero), new BikePosition(new Vector2(-2, 20.46f), new Vector3(0, 0, 5.5f)) };
		GhostData.SaveAppend(mine);
		GhostData.Load(97);
		Assert.Equal(count + 1, GhostData.ghostDatas.Count);
		GhostData back = GhostData.ghostDatas[count];
		Assert.Equal((eBike)3, back.bike);
		Assert.Equal(4, back.upg_brake);
		Assert.Equal(70.25f, back.finishTime);
		Assert.Equal(new Vector2(1.2f, 10), back.bps[0].pos);
		Assert.Equal(new Vector2(-2, 20.5f), back.bps[1].pos);
		Assert.Equal(new Vector3(0, 0, 5.5f), back.bps[1].rot);

		// Save writes the loaded ghosts back in place of the file.
		GhostData.ghostDatas.RemoveAt(0);
		GhostData.Save();
		Assert.Equal(2 * count, File.ReadAllLines(file).Length);
		GhostData.Load(97);
		Assert.Equal(70.25f, GhostData.ghostDatas[count - 1].finishTime);

		// Resave rewrites every seed's file in the stored format.
		File.WriteAllText(GhostFile(5), "2_1_1_1_75_5_66.5\n1.24#3;2#4.06\n");
		GhostData.Resave();
		Assert.Equal(new[] { "2_1_1_1_75_5_66.5", "1.2#3.0#.0#.0#.0;2.0#4.1#.0#.0#.0" }, File.ReadAllLines(GhostFile(5)));
		Assert.All(GhostData.ghostDatas, g => Assert.Equal(7, g.randomSeed));
	}

	[Fact]
	public void MultiplayerHudShowsBothRidersDistanceTimeAndFinish()
	{
		LaunchToGarage();
		GhostFile(4);
		User.GameMode = eGameMode.Multiplayer;
		GhostData ghost = MultiplayerVersusGUI.selectedGhostData = GameLogic.FindSuitableGhostData();
		Texture2D myPic = new Texture2D(64, 64), enemyPic = new Texture2D(64, 64);
		MultiplayerVersusGUI.myInfo = new MultiplayerVersusGUI.MultiplayerPlayerInfo { name = "YOU", pic = myPic };
		MultiplayerVersusGUI.enemyInfo = new MultiplayerVersusGUI.MultiplayerPlayerInfo { name = "RIVAL", bike = ghost.bike, pic = enemyPic };
		Application.LoadLevel("game");
		Run("wait 5");
		Run("hold UpArrow 2");

		HUD hud = GUI2D.Instance.GetHUD();
		HUD_MultiplayerPlayerInfo me = hud.myInfo, enemy = hud.enemyInfo;
		Assert.Same(myPic, me.pic_player.material.mainTexture);
		Assert.Same(enemyPic, enemy.pic_player.material.mainTexture);
		// In the race only my own distance shows; both times do.
		Assert.Matches("^[1-9][0-9]* m$", me.txt_distance.text);
		Assert.Equal(string.Empty, enemy.txt_distance.text);
		Assert.Equal(Util.GetFormattedTime(GameLogic.Instance.time), me.txt_time.text);

		// The ghost past the line shows its finish time and its finished part.
		hud.UpdateMultiplayer(75.5f, 0.25f, 75.5f, 1.2f, Vector3.zero);
		Assert.Equal("1250 m", me.txt_distance.text);
		Assert.Equal("01:15", me.txt_time.text);
		Assert.True(me.goIngame.activeSelf);
		Assert.False(me.goFinished.activeSelf);
		Assert.Equal(Util.GetFormattedTime(ghost.finishTime), enemy.txt_time.text);
		Assert.False(enemy.goIngame.activeSelf);
		Assert.True(enemy.goFinished.activeSelf);
	}

	[Fact]
	public void FuelGaugeCoversTheSpentPartWarnsWhenLowOrOutAndShowsRefillsInTurn()
	{
		LaunchToGarage();
		GameObject go = new GameObject("HUD_Fuel");
		go.SetActive(false);
		HUD_Fuel fuel = go.AddComponent<HUD_Fuel>();
		fuel.rend_pb_fuel = new GameObject("pb_fuel").AddComponent<MeshRenderer>();
		fuel.fuel_icon = new GameObject("fuel_icon");
		fuel.fuel_low_warning = new GameObject("fuel_low_warning");
		fuel.fuel_out_warning = new GameObject("fuel_out_warning");
		fuel.fuel_added = new GameObject("fuel_added");
		fuel.fuel_added_obj = new GameObject("txt_fuel_added").AddComponent<MeshRenderer>().transform;
		go.SetActive(true);
		Assert.False(fuel.fuel_added.activeSelf);

		fuel.Refresh(180);
		Run("frames 1");
		Assert.Equal(0f, fuel.rend_pb_fuel.material.GetFloat("_Alpha"));
		Assert.False(fuel.fuel_low_warning.activeSelf || fuel.fuel_out_warning.activeSelf);

		// Under 10 the warning and the icon blink together.
		fuel.Refresh(9);
		Assert.Equal(0.95f, fuel.rend_pb_fuel.material.GetFloat("_Alpha"));
		HashSet<bool> shown = new HashSet<bool>();
		for (int i = 0; i < 60; i++)
		{
			Run("frames 1");
			Assert.Equal(fuel.fuel_low_warning.activeSelf, fuel.fuel_icon.activeSelf);
			shown.Add(fuel.fuel_low_warning.activeSelf);
		}
		Assert.Equal(2, shown.Count);

		fuel.Refresh(0);
		Run("frames 1");
		Assert.Equal(1f, fuel.rend_pb_fuel.material.GetFloat("_Alpha"));
		Assert.True(fuel.fuel_out_warning.activeSelf && fuel.fuel_icon.activeSelf);
		Assert.False(fuel.fuel_low_warning.activeSelf);

		// The label holds for half a second, then rises and fades; a second refill waits its turn.
		fuel.StartCoroutine(fuel.OnFuelAdded(45));
		fuel.StartCoroutine(fuel.OnFuelAdded(45));
		Run("wait 0.4");
		Assert.Equal(Vector3.zero, fuel.fuel_added_obj.localPosition);
		Run("wait 0.35");
		Assert.True(fuel.fuel_added_obj.localPosition.y > 20);
		Assert.True(fuel.fuel_added_obj.GetComponent<MeshRenderer>().material.color.a < 1);
		Run("wait 0.4");
		Assert.True(fuel.fuel_added.activeSelf);
		Assert.Equal(Vector3.zero, fuel.fuel_added_obj.localPosition);
		Run("wait 1.1");
		Assert.False(fuel.fuel_added.activeSelf);
	}

	[Fact]
	public void CoreManagerAnswersThroughThePlatformsAdapter()
	{
		LaunchToGarage();
		// The host plays an Android device, so PluginManager made the Google Play adapter.
		PlatformData.StoreLink = "market://details?id=test";
		Assert.Equal("market://details?id=test", PluginManager.core.GetStoreLink());
		Assert.False(PluginManager.core.IsCracked());
		Assert.Equal(string.Empty, PluginManager.core.GetCloudData());
		Assert.Contains(Logged(PluginManager.core.ReviewNow), l => l.StartsWith("OpenURL: https://play.google.com/store/apps/details?id="));

		// In the editor PluginManager makes the editor adapter instead.
		CoreManager editor = new CoreManager(new CoreAdapterEditor());
		Assert.Equal("Editor", editor.GetStoreLink());
		Assert.Equal(string.Empty, editor.GetCloudData());
	}

	[Fact]
	public void SetTextShrinksALongTextUntilItFitsItsBox()
	{
		LaunchToGarage();
		TextMesh label = Label(200, 10, 5);
		string text = "a long line of words that does not fit the box at the largest size";
		label.SetText(text);

		// Each size a step of 0.5 smaller until the text stays on one line of the box's height.
		Assert.Equal(3.5f, label.characterSize);
		Assert.Equal(text, label.text);
		Bounds bounds = label.GetComponent<Renderer>().bounds;
		Assert.InRange(bounds.size.x, 150f, 200f);
		Assert.InRange(bounds.size.y, 0f, 10f);
		Assert.Same(Localization.GetFont(), label.font);
		Assert.Same(Localization.GetMaterial(), label.GetComponent<MeshRenderer>().sharedMaterial);

		// A taller box takes the words onto more lines at the largest size.
		label.GetComponent<GUI_TextMesh>().height = 30;
		label.SetText(text + " now");
		Assert.Equal(5f, label.characterSize);
		Assert.Equal(2, label.text.Split('\n').Length);
		Assert.Equal(text + " now", label.text.Replace('\n', ' '));
	}

	[Fact]
	public void TextShadowKeepsOneCopyOfItsLabelBehindIt()
	{
		LaunchToGarage();
		TextMesh label = Label(400, 60, 5);
		label.transform.localScale = new Vector3(0.5f, 0.5f, 1);
		TextShadow shadow = label.gameObject.AddComponent<TextShadow>();
		shadow.color = Color.red;
		shadow.offset = new Vector2(3, -4);
		label.SetText("first words");
		label.SetText("second");
		Run("frames 2");
		shadow.Refresh();

		Transform[] copies = label.transform.Cast<Transform>().Where(t => t.name == "TextShadow").ToArray();
		Assert.Single(copies);
		TextMesh copy = copies[0].GetComponent<TextMesh>();
		Assert.Equal("second", copy.text);
		Assert.Equal(label.characterSize, copy.characterSize);
		Assert.Equal(Color.red, copy.color);
		Assert.Equal(new Vector3(3, -4, 0.05f), copies[0].localPosition);
		// The copy is drawn at the text's own size.
		Assert.Equal(label.transform.lossyScale, copies[0].lossyScale);
		Assert.Null(copy.GetComponent<TextShadow>());
	}

	[Fact]
	public void SetShadowsPutsFourBorderCopiesBehindAUiText()
	{
		LaunchToGarage();
		GameObject canvas = new GameObject("Canvas");
		Text text = new GameObject("title").AddComponent<Text>();
		text.transform.SetParent(canvas.transform, false);
		text.transform.localPosition = new Vector3(10, 20, 0);
		text.text = "RIDE";
		text.fontSize = 30;
		text.color = Color.yellow;
		TextExtension extension = text.gameObject.AddComponent<TextExtension>();

		// A white border draws nothing.
		extension.SetShadows(text, Color.white);
		Assert.Null(extension.shadows);
		// A component placed in a scene has its list loaded empty.
		extension.shadows = new List<Text>();

		extension.SetShadows(text, Color.black);
		extension.SetShadows(text, Color.black);
		Transform group = text.transform.parent;
		Assert.Same(canvas.transform, group.parent);
		Assert.Equal(new Vector3(10, 20, 0), group.position);
		Assert.Equal(Vector3.zero, text.transform.localPosition);
		Assert.Equal(5, group.childCount);
		Assert.Equal(4, extension.shadows.Count);
		foreach (Text copy in extension.shadows)
		{
			Assert.Same(group, copy.transform.parent);
			Assert.Equal("RIDE", copy.text);
			Assert.Equal(30, copy.fontSize);
			Assert.Equal(Color.black, copy.color);
			Assert.Equal(0.1f, copy.transform.localPosition.z);
		}
		Assert.Equal(new Vector3(-1, 1, 0.1f), extension.shadows[2].transform.localPosition);
	}

	[Fact]
	public void PrintHelperEditsUiTextsAndImagesFoundByName()
	{
		LaunchToGarage();
		GameObject canvas = new GameObject("ShopCanvas");
		GameObject button = new GameObject("btn_buy");
		button.transform.SetParent(canvas.transform, false);
		Image image = button.AddComponent<Image>();
		Text caption = new GameObject("caption").AddComponent<Text>();
		caption.transform.SetParent(button.transform, false);
		caption.text = "Buy 2 bikes, BUY now, bUY";
		Text price = new GameObject("price").AddComponent<Text>();
		price.transform.SetParent(canvas.transform, false);
		PrintHelper helper = PrintHelper.instance;

		helper.ReplaceTextBuyToGet("btn_buy");
		Assert.Equal("Get 2 bikes, GET now, bUY", caption.text);
		helper.changeText("price", "FREE");
		Assert.Equal("FREE", price.text);
		Assert.Equal("price_", price.name);
		helper.AddPriceText("ShopCanvas/btn_buy", "$0.99");
		helper.AddPriceText("ShopCanvas/btn_buy", "$0.99");
		Assert.False(image.enabled);
		Text label = button.transform.Find("ValvirelPriceText").GetComponent<Text>();
		Assert.Equal("$0.99", label.text);
		Assert.Equal(2, button.transform.childCount);
		string path = "==/";
		helper.GetParentNames(label.transform, ref path);
		Assert.Equal("/ShopCanvas/btn_buy/ValvirelPriceText==/", path);
		// A name that matches nothing adds no label anywhere.
		int objects = UnityEngine.Object.FindObjectsOfType<Text>().Length;
		helper.AddGetText("btn_none");
		Assert.Equal(objects, UnityEngine.Object.FindObjectsOfType<Text>().Length);
		helper.HideByName("btn_buy");
		Assert.False(button.activeSelf);
	}

	[Fact]
	public void PostEffectOverlayShowsAtOnceOrFadesAndRenderSetsItsKeyword()
	{
		LaunchRace();
		ZZPostEffect post = Camera.main.GetComponent<ZZPostEffect>();
		Assert.Same(post, ZZPostEffect.instance);
		Assert.False(post.material.IsKeywordEnabled("ZZ_SIMPLE_OVERLAY"));

		Texture2D vignette = new Texture2D(64, 64);
		post.ShowOverlay(true, false, 0, 0.7f, vignette);
		Run("frames 1");
		Assert.Same(vignette, post.material.GetTexture("_SimpleOverlay_Tex"));
		Assert.True(post.material.IsKeywordEnabled("ZZ_SIMPLE_OVERLAY"));
		Assert.Equal(1f, post.material.GetFloat("_SimpleOverlay_Intensity"));
		Assert.Equal(0.7f, post.material.GetFloat("_SimpleOverlay_Opacity"));

		// At speed 2 the fade takes half a second.
		post.ShowOverlay(false, true, 2f, 0.4f);
		Run("wait 0.25");
		Assert.InRange(post.material.GetFloat("_SimpleOverlay_Intensity"), 0.45f, 0.55f);
		Assert.Equal(0.4f, post.material.GetFloat("_SimpleOverlay_Opacity"));
		Run("wait 0.5");
		Assert.False(post.Enable_SimpleOverlay);
		Assert.False(post.material.IsKeywordEnabled("ZZ_SIMPLE_OVERLAY"));

		// A quick fade-in that takes over a running fade-out leaves the overlay on.
		post.ShowOverlay(true, false, 0);
		post.ShowOverlay(false, true, 2f);
		Run("wait 0.1");
		post.ShowOverlay(true, true, 100f);
		Run("frames 3");
		Assert.True(post.Enable_SimpleOverlay);
		Assert.Equal(1f, post.material.GetFloat("_SimpleOverlay_Intensity"));
	}

	[Fact]
	public void PostEffectChangesItsLutAndCentresTheRadialBlur()
	{
		LaunchRace();
		ZZPostEffect post = Camera.main.GetComponent<ZZPostEffect>();
		Assert.False(post.material.IsKeywordEnabled("ZZ_COLOR_CORRECTION"));

		// Faded in on a camera with no LUT assigned, the new one is the main one from the start.
		post.ColorCorrection_LUT = null;
		Texture2D first = new Texture2D(512, 32);
		post.ChangeLUTTexture(first, 0.6f, 0.5f);
		Run("wait 0.25");
		Assert.True(post.material.IsKeywordEnabled("ZZ_COLOR_CORRECTION"));
		Assert.Same(first, post.material.GetTexture("_ColorCorrection_LUT"));
		Assert.InRange(post.material.GetFloat("_ColorCorrection_Contribution"), 0.2f, 0.4f);
		Run("wait 0.5");

		// With no duration the LUT is swapped at once.
		Texture2D lut = new Texture2D(1024, 32);
		post.ChangeLUTTexture(lut, 0.8f, 0);
		Run("frames 1");
		Assert.Same(lut, post.material.GetTexture("_ColorCorrection_LUT"));
		Assert.True(post.material.IsKeywordEnabled("ZZ_COLOR_CORRECTION"));
		Assert.Equal(0.8f, post.material.GetFloat("_ColorCorrection_Contribution"));

		// Over a second the new LUT blends in while the contribution moves to its new value.
		Texture2D next = new Texture2D(256, 16);
		post.ChangeLUTTexture(next, 0.2f, 1f);
		Run("wait 0.5");
		Assert.True(post.material.IsKeywordEnabled("ZZ_COLOR_CORRECTION_BLEND"));
		Assert.Same(next, post.material.GetTexture("_ColorCorrection_LUT_Blend"));
		Assert.InRange(post.material.GetFloat("_ColorCorrection_Blend_Factor"), 0.4f, 0.5f);
		Assert.InRange(post.ColorCorrection_Contribution, 0.5f, 0.56f);
		Run("wait 1");
		Assert.Same(next, post.material.GetTexture("_ColorCorrection_LUT"));
		Assert.Equal(0.2f, post.material.GetFloat("_ColorCorrection_Contribution"));
		Assert.Equal(0f, post.material.GetFloat("_ColorCorrection_Blend_Factor"));
		Assert.False(post.material.IsKeywordEnabled("ZZ_COLOR_CORRECTION_BLEND"));

		Transform cam = post.camera.transform;
		post.SetRadialBlurCenter(cam.position + cam.forward * 50);
		Assert.Equal(0.5f, post.RadialBlur_CenterX, 3);
		Assert.Equal(0.5f, post.RadialBlur_CenterY, 3);
		// A point far off to the left pins the centre to the left edge.
		post.SetRadialBlurCenter(cam.position + cam.forward * 10 - cam.right * 1000);
		Assert.Equal(0f, post.RadialBlur_CenterX);

		// Blur and radial blur of the same size each keep their own texture for the combine pass.
		post.Blur_Intensity = 0.005f;
		post.Blur_Quality = 0;
		post.RadialBlur_Quality = 1;
		Run("frames 1");
		Assert.True(post.material.IsKeywordEnabled("ZZ_RADIAL_BLUR"));
		Assert.Equal(post.material.GetTexture("_Blur_Tex").width, post.material.GetTexture("_RadialBlur_Tex").width);
		Assert.NotSame(post.material.GetTexture("_Blur_Tex"), post.material.GetTexture("_RadialBlur_Tex"));
	}

	[Fact]
	public void ThirdPersonCameraKeepsAFixedPoseItIsGiven()
	{
		LaunchToGarage();
		User.CameraMode = 1;
		Application.LoadLevel("game");
		Run("frames 3");
		CameraLogic camera = CameraLogic.Instance;
		Assert.True(camera.enabled);
		Vector3 pose = new Vector3(3, 4, BikeController.Instance.transform.position.z + 40);
		camera.SetFixed(CameraLogic.eType.fix, pose, new Vector3(10, 180, 0), 50);
		Run("wait 1");
		Assert.Equal(pose, camera.transform.position);
	}

	[Fact]
	public void ApplyLevelDataSetsLightFogSkyAndFlaresOfTheLevel()
	{
		LaunchRace();
		User.Shadows = false;
		RoadGenerator road = RoadGenerator.Instance;
		Transform flares = GameObject.Find("LensFlares").transform;

		LevelData day = RoadGenerator.levels[(int)eLevel.Day];
		day.ApplyLevelData();
		Assert.Equal(day.DirectionalLightColor, road.directionalLight.color);
		Assert.Equal(day.DirectionalLightIntensity, road.directionalLight.intensity);
		Assert.True(Quaternion.Angle(Quaternion.Euler(day.DirectionalLightRotation), road.directionalLight.transform.rotation) < 0.01f);
		Assert.Equal(day.FogColor, RenderSettings.fogColor);
		Assert.Equal(day.FogEnd, RenderSettings.fogEndDistance);
		Assert.Equal(day.AmbientColor, RenderSettings.ambientSkyColor);
		Assert.Equal("Skybox_Day", RenderSettings.skybox.name);
		Assert.True(road.lensFlare.gameObject.activeSelf);
		Assert.True(flares.Find("Flare_Sun").gameObject.activeSelf);
		Assert.False(flares.Find("Flare_Moon").gameObject.activeSelf);

		// The night needs the bike's flash light: no sun flare, and no lens dirt without a flare.
		LevelData night = RoadGenerator.levels[(int)eLevel.Night];
		Assert.True(night.NeedFlashLight);
		night.ApplyLevelData();
		Assert.Equal(night.DirectionalLightIntensity, road.directionalLight.intensity);
		Assert.Equal(night.FogStart, RenderSettings.fogStartDistance);
		Assert.Equal(night.Ambient, RenderSettings.ambientIntensity);
		Assert.Equal("Skybox_Night", RenderSettings.skybox.name);
		Assert.False(road.lensFlare.gameObject.activeSelf);
		Assert.False(flares.Find("Flare_Sun").gameObject.activeSelf);
		Assert.Null(GameObject.Find("LensDirt"));
	}

	[Fact]
	public void AnAdEventSentToThePluginObjectReachesTheListenersSubscribers()
	{
		LaunchToGarage();
		GameObject plugins = GameObject.Find("PluginManager");
		List<string> events = new List<string>();
		Action<string> subscriber = events.Add;
		AppLovinEventListener.OnAppLovinEventReceived += subscriber;
		try
		{
			plugins.SendMessage("onAppLovinEventReceived", "DISPLAYEDINTER");
		}
		finally
		{
			AppLovinEventListener.OnAppLovinEventReceived -= subscriber;
		}
		Assert.Equal(new[] { "DISPLAYEDINTER" }, events);

		// With no subscriber left the event goes nowhere, without an error.
		List<string> log = Logged(() => plugins.SendMessage("onAppLovinEventReceived", "HIDDENINTER"));
		Assert.DoesNotContain(log, l => l.StartsWith("ERROR"));
		Assert.Single(events);
	}

	[Fact]
	public void ChangeNextLanguageSkipsTheDisabledLanguages()
	{
		LaunchToGarage();
		Localization localization = Localization.Instance;
		Assert.Equal(Language.eLanguage.English, localization.CurrentLanguageId);
		string play = Localization.Localize("BUTTON_play");
		localization.languages.First(l => l.language == Language.eLanguage.German).Enabled = true;

		localization.ChangeNextLanguage();
		Assert.Equal(Language.eLanguage.German, localization.CurrentLanguageId);
		Assert.Equal((int)Language.eLanguage.German, PlayerPrefs.GetInt("Lang", -1));
		Assert.Equal("font_general", Localization.GetFont().name);

		// From German on every language is disabled up to MAX, so it wraps to English.
		localization.ChangeNextLanguage();
		Assert.Equal(Language.eLanguage.English, localization.CurrentLanguageId);
		Assert.Equal(0, PlayerPrefs.GetInt("Lang", -1));
		Assert.Equal("norwester", Localization.GetFont().name);
		Assert.Equal(play, Localization.Localize("BUTTON_play"));
		Assert.NotEqual("BUTTON_play", play);
	}
}
