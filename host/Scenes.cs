using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's scenes as Unity's build settings list them, and the prefabs Resources.Load asks for.
/// </summary>
static class Scenes
{
	public static void Register()
	{
		EngineLoop.RegisterScene(0, "splash", SplashScene.Create);
		EngineLoop.RegisterScene(1, "menu", MenuScene.Create);
		EngineLoop.RegisterScene(2, "game", RaceScene.Create);
		Prefabs.Register();
	}

	/// <summary>
	/// The objects every scene holds: the plugins (kept across scenes once made), the sound and
	/// the words of the player's language.
	/// </summary>
	public static void Common()
	{
		// The ad SDK sends its events to the plugin object, where AppLovinEventListener relays them.
		if (PluginManager.Instance == null)
			Build.Add<PluginManager>("PluginManager").gameObject.AddComponent<AppLovinEventListener>();
		Build.Add<SoundManager>("SoundManager");
		GuiScreens.Localization();
	}
}

/// <summary>
/// Scene 0: the splash and, on a first launch, the benchmark that picks the shadow setting.
/// </summary>
static class SplashScene
{
	public static void Create()
	{
		Scenes.Common();

		Camera cam = Build.Add<Camera>("Main Camera", null, 0, 0, -10);
		cam.tag = "MainCamera";
		cam.orthographic = true;

		Splash splash = Build.Add<Splash>("Splash");
		splash.cam = cam;
		GameObject logo = Build.Go("zipzapSplash", splash.transform);
		splash.zipzapSplashAnim = logo.AddComponent<Animation>();
		splash.zipzapSplashAnim.AddClip(new AnimationClip("Splash_In", 0.5f), "Splash_In");
		splash.zipzapMesh = Build.Quad("zipzapMesh", logo.transform, 0, 0, 400, 200);
		splash.zipzapMaterials = new List<Material> { new Material(Shader.Find("Unlit/Texture")), new Material(Shader.Find("Unlit/Texture")) };
		splash.zipzapMaterials[0].name = "splash_a";
		splash.zipzapMaterials[1].name = "splash_b";
		splash.zipzapAnim = logo.AddComponent<Animation>();
		splash.zipzapAnim.AddClip(new AnimationClip("Logo_Spin", 1f), "Logo_Spin");
		splash.zipzapAnim.AddClip(new AnimationClip("Logo_Bounce", 1f), "Logo_Bounce");
		splash.zipzapWaitTime = 1f;

		GameObject bench = Build.Go("Benchmark");
		splash.benchmark = bench.AddComponent<Benchmark>();
		splash.benchmark.rotate = Build.Quad("rotate", bench.transform, 0, 0, 100, 100).transform;
		// Devices whose score is known skip the timed test.
		splash.benchmark.devices = new List<Device> { new Device("SM-G920", 300), new Device("GT-I930", 120), new Device("XT1063", 90) };
		bench.SetActive(false);
	}
}
