/*
 * Builds the race scene from code after the shared objects of Scenes.Common, wiring each
 * component's references as it goes. There is one car pool, with one generator per lane, and both
 * the bike and the roadblock generator get them. Every prefab comes back through Resources.Load by
 * the names RacePrefabs registered. RoadView draws a text line of what lies around the bike, read
 * from the bike, its pool and the roadblock generator.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene 2, "game": the road, the ridden bike with its camera rig, the traffic lanes, the
/// roadblocks, the police and storm objects and the race's screens, in the order their Awake and
/// Start need them.
/// </summary>
static class RaceScene
{
	/// <summary>
	/// Lane centres 4 apart, each inside BikeController.ROAD_HALF_WIDTH of 8; the bike starts on
	/// the lane at 2.
	/// </summary>
	static readonly float[] Lanes = { -6, -2, 2, 6 };

	public static void Create()
	{
		Scenes.Common();

		GameObject game = Build.Go("Game");
		game.AddComponent<Game>().Arrow = Resources.Load<Transform>("Arrow");
		game.AddComponent<RoadControll>();
		game.AddComponent<MissionSystem>();

		RoadGenerator road = Build.Add<RoadGenerator>("RoadGenerator");
		road.directionalLight = Build.Add<Light>("Directional Light", road.transform, 0, 50, 0);
		road.lensFlare = Build.Add<LensFlare>("LensFlare", road.transform, 0, 200, 1000);
		road.roadPrefab = Resources.Load<Road>("Road");
		GameObject flares = Build.Go("LensFlares");
		Build.Go("Flare_Sun", flares.transform);
		Build.Go("Flare_Moon", flares.transform);
		MeshRenderer dirt = Build.Quad("LensDirt", null, 0, 0, 1, 1);
		dirt.gameObject.AddComponent<FadeAnimationFix>().a = 0.3f;
		Build.Go("HighQualityShadows").AddComponent<OnlyInHighQuality>();

		BikeController bike = Bike();
		Build.Add<GameLogic>("GameLogic");

		GameObject traffic = Build.Go("Traffic");
		traffic.AddComponent<Grouper>();
		CarPool pool = Build.Add<CarPool>("CarPool", traffic.transform);
		pool.prefabs = new List<Car>();
		// Relies on RacePrefabs.Cars already being filled; with an empty list the pool gets no
		// prefabs. The pool's order follows the registration order.
		foreach (string car in RacePrefabs.Cars)
			pool.prefabs.Add(Resources.Load<Car>(car));
		List<CarGenerator> generators = new List<CarGenerator>();
		// One generator per lane, placed at the lane's x, and all sharing the single pool.
		foreach (float x in Lanes)
		{
			CarGenerator generator = Build.Add<CarGenerator>("CarGenerator", traffic.transform, x);
			generator.pool = pool;
			generators.Add(generator);
		}
		BarrierPool barriers = Build.Add<BarrierPool>("BarrierPool", traffic.transform);
		barriers.prefab = Resources.Load<GameObject>("Barrier");
		BarrierGenerator barrierGenerator = Build.Add<BarrierGenerator>("BarrierGenerator", traffic.transform);
		barrierGenerator.carGenerators = generators.ToArray();
		barrierGenerator.barrierpool = barriers;
		barrierGenerator.carpool = pool;

		// The bike and the roadblock generator get separate arrays holding the same four
		// generators.
		bike.carGenerators = generators.ToArray();
		bike.carPool = pool;
		bike.roadCurve = Build.Add<RoadCurve>("RoadCurve");
		bike.Helicopter = Helicopter();
		// A bare police model with no Car component or collider, so it is not traffic;
		// BikeController only shows it and moves it behind the bike in Police mode.
		bike.BikeFollow = RacePrefabs.PoliceCarModel("BikeFollow", null).transform;
		bike.PoliceRadio = Build.Add<AudioSource>("PoliceRadio");
		bike.PoliceRadio.clip = Resources.Load<AudioClip>("Police_Radio");
		bike.Lightning = Build.Add<Light>("Lightning", null, 0, 100, 0);

		GameObject fx = Build.Go("FX_SpeedAir");
		fx.AddComponent<ParticleSystem>();
		bike.fxSpeedAir = fx.AddComponent<FX_SpeedAir>();

		GameObject smoke = Build.Go("StartSmoke", null, 2, 0, -1);
		smoke.AddComponent<ParticleSystem>().duration = 1.5f;
		smoke.AddComponent<AutoDestructParticleSystem>();

		GameObject reflection = Build.Go("RoadReflection");
		RealtimeRefl refl = reflection.AddComponent<RealtimeRefl>();
		refl.realTime = Build.Go("realtime", reflection.transform);
		refl.norealTime = Build.Go("static", reflection.transform);

		Build.Go("FPSDisplay").AddComponent<FPSDisplay>();
		Build.Add<RoadView>("RoadView");

		GUI2D gui = GuiScreens.Root();
		Transform root = gui.transform;
		gui.hud = RaceGui.Hud(root);
		gui.pauseGUI = RaceGui.Pause(root);
		gui.resultsGUI = RaceGui.Results(root);
		gui.missionGUI = GuiScreens.Missions(root);
		gui.missionLevelUpGUI = GuiScreens.LevelUp(root);
		gui.newBikeGUI = GuiScreens.NewBike(root);
		gui.buyPremiumGUI = GuiScreens.Shop(root);
	}

	/// <summary>
	/// The rider's root with its body collider, and the camera rig under it: CameraLogic on the rig,
	/// CameraShaker on the node below it, and the camera with its effects below that.
	/// </summary>
	static BikeController Bike()
	{
		GameObject root = Build.Go("Bike", null, 2, 0, 0);
		root.AddComponent<Rigidbody>();
		BoxCollider body = root.AddComponent<BoxCollider>();
		// The body box is 1.4 high and centred at 0.7, so it reaches from the ground to 1.4.
		body.size = new Vector3(0.8f, 1.4f, 2.0f);
		body.center = new Vector3(0, 0.7f, 0);
		// Unity runs Awake as soon as the component is added, loading the selected bike under this
		// root. Start runs later, after Create has assigned the camera, helicopter, police and
		// lightning fields that Start reads.
		BikeController controller = root.AddComponent<BikeController>();

		GameObject rig = Build.Go("CameraRig", root.transform);
		GameObject shake = Build.Go("CameraShake", rig.transform);
		shake.AddComponent<EZCameraShake.CameraShaker>();
		GameObject camGo = Build.Go("Main Camera", shake.transform);
		camGo.tag = "MainCamera";
		Camera cam = camGo.AddComponent<Camera>();
		// Sees every layer except Build.UILayer.
		cam.cullingMask = ~(1 << Build.UILayer);
		cam.fieldOfView = 60;
		ZZPostEffect post = camGo.AddComponent<ZZPostEffect>();
		post.shader = Shader.Find("ZZ/PostEffect");
		post.SimpleOverlay = Resources.Load<Texture2D>("Overlay_Vignette");
		post.Enable_SimpleOverlay = false;
		post.ColorCorrection_LUT = new Texture2D(256, 16);
		post.Color = Color.white;
		BikeCamera bikeCamera = camGo.AddComponent<BikeCamera>();
		bikeCamera.zzPostEffect = post;
		camGo.AddComponent<Animation>();
		RainDrop rain = camGo.AddComponent<RainDrop>();
		rain.shader = Shader.Find("ZZ/RainDrop");
		rain.rainTexture = Resources.Load<Texture2D>("RainDrops");
		rain.distorsionIntensity = 0.02f;
		rain.rainScene = Build.Go("RainScene", camGo.transform, 0, 0, 5);
		// A 1.78 by 1 quad in front of the camera; CameraOverlayScaler is handed this camera.
		GameObject overlay = Build.Quad("ScreenOverlay", camGo.transform, 0, 0, 1.78f, 1, 1).gameObject;
		overlay.AddComponent<CameraOverlayScaler>().camera = cam;
		rig.AddComponent<CameraLogic>();

		// BikeController.Start saves this camera's local position and rotation, which Restart puts
		// back after a crash.
		controller.bikeCamera = bikeCamera;
		return controller;
	}

	static Transform Helicopter()
	{
		GameObject heli = Build.Go("Helicopter");
		Build.Quad("body", heli.transform, 0, 0, 3, 2).transform.localScale = new Vector3(3, 2, 8);
		AutoRotate rotor = Build.Add<AutoRotate>("rotor", heli.transform, 0, 1.2f, 0);
		rotor.speedY = 900;
		rotor.speedZ = 0;
		return heli.transform;
	}
}

/// <summary>
/// What the race camera shows, as a GUI label for `screen`: the bike's speed and place across the
/// road, the cars and the roadblock ahead, the police car behind, the helicopter, the ghost and the
/// finish line.
/// </summary>
class RoadView : MonoBehaviour
{
	void OnGUI()
	{
		BikeController bike = BikeController.Instance;
		// Shown while the ride is on screen; the pause, the revive offer and the results cover it.
		if (bike == null || bike.IsFinished() || GUI2D.Instance.GetHUD() == null)
			return;
		Vector3 me = bike.transform.position;
		System.Globalization.CultureInfo c = System.Globalization.CultureInfo.InvariantCulture;
		List<string> seen = new List<string>();
		seen.Add(Util.GetConvertedSpeed(bike.currentSpeed) + " km/h at x " + me.x.ToString("0.0", c));
		// Copied before sorting, so the pool's own list keeps its order; sorted by z, with the car
		// furthest behind first.
		List<Car> cars = new List<Car>(bike.GetCarPool().GetActiveCars());
		cars.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
		foreach (Car car in cars)
		{
			float dz = car.transform.position.z - me.z;
			// Only cars from 3 m behind to 150 m ahead are listed; a normal car 40 m ahead at x -2
			// shows as normalcar x -2 40 m.
			if (dz > -3 && dz < 150)
				seen.Add(car.carType + (car.isBackward ? " oncoming" : "") + " x " + car.transform.position.x.ToString("0", c) + " " + dz.ToString("0", c) + " m");
		}
		GameObject block = BarrierGenerator.Instance.lastBarrier;
		// The last roadblock stays listed until it is 5 m behind the bike.
		if (block != null && block.activeInHierarchy && block.transform.position.z - me.z > -5)
			seen.Add("roadblock " + (block.transform.position.z - me.z).ToString("0", c) + " m, gap x -1..3");
		if (bike.BikeFollow.gameObject.activeSelf)
			seen.Add("police car behind");
		if (bike.Helicopter.gameObject.activeSelf)
			seen.Add("helicopter");
		GhostBike ghost = FindObjectOfType<GhostBike>();
		if (ghost != null)
			seen.Add("ghost " + Mathf.RoundToInt(ghost.transform.position.z - me.z).ToString("+0;-0;0", c) + " m");
		if (User.GameMode == eGameMode.Multiplayer)
			seen.Add("finish " + (GameLogic.MULTIPLAYER_FINNISH_LINE - me.z).ToString("0", c) + " m");
		// One full-screen label, with the entries joined by bars.
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "road: " + string.Join(" | ", seen.ToArray()));
	}
}
