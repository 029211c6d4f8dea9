/*
 * Registers factory functions with EngineLoop under resource names; they build the race's objects
 * in code, with police cars built on top of the siren model. Register also fills Cars with every
 * car's name so the scene can load the whole set. Clearing it first keeps a second Register from
 * listing cars twice.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The race's prefabs: the traffic cars of each type and colour (each with its near-miss box,
/// police cars with siren and flashing lights), the roadblock, the road piece, the ghost, the
/// multiplayer finish line and the mission arrow.
/// </summary>
static class RacePrefabs
{
	/// <summary>
	/// Names in registration order, such as Cars/bus_red; RaceScene loads one Car from each into
	/// the pool.
	/// </summary>
	public static readonly List<string> Cars = new List<string>();

	public static void Register()
	{
		Cars.Clear();
		Car("policecar", eCarType.policecar, eCarColor.white, 2.0f, 4.6f, 18, 30);
		Car("taxi", eCarType.taxi, eCarColor.white, 2.0f, 4.4f, 16, 26);
		Car("bus", eCarType.bus, eCarColor.red, 2.6f, 11.0f, 15, 20);
		Car("ambulance", eCarType.ambulance, eCarColor.white, 2.2f, 5.6f, 18, 28);
		Car("firetruck", eCarType.firetruck, eCarColor.red, 2.6f, 8.5f, 15, 22);
		Car("sportcar", eCarType.sportcar, eCarColor.red, 2.0f, 4.4f, 22, 30);
		Car("sportcar", eCarType.sportcar, eCarColor.blue, 2.0f, 4.4f, 22, 30);
		foreach (eCarColor color in System.Enum.GetValues(typeof(eCarColor)))
			Car("normalcar", eCarType.normalcar, color, 2.0f, 4.4f, 15, 28);

		EngineLoop.RegisterPrefab("Barrier", Barrier);
		EngineLoop.RegisterPrefab("Road", Road);
		EngineLoop.RegisterPrefab("GhostBike", Ghost);
		EngineLoop.RegisterPrefab("MultiplayerFinishLine", () => Build.Quad("MultiplayerFinishLine", null, 0, 5, 18, 2).gameObject);
		EngineLoop.RegisterPrefab("Arrow", () =>
		{
			GameObject arrow = new GameObject("Arrow");
			Build.Quad("arrow", arrow.transform, 0, 3, 1, 1);
			return arrow;
		});
	}

	static void Car(string type, eCarType carType, eCarColor color, float width, float length, float minSpeed, float maxSpeed)
	{
		// The name doubles as the prefab key, for example Cars/taxi_white. The factory below
		// captures the size and speeds and builds a fresh object on every call.
		string name = "Cars/" + type + "_" + color;
		Cars.Add(name);
		EngineLoop.RegisterPrefab(name, () =>
		{
			// Police cars start from the full police model, whose body and siren child already
			// exist; the others get an empty object and their body quad at the check below.
			GameObject go = carType == eCarType.policecar ? PoliceCarModel(type + "_" + color, null) : new GameObject(type + "_" + color);
			Car car = go.AddComponent<Car>();
			car.carType = carType;
			car.carColor = color;
			car.minSpeed = minSpeed;
			car.maxSpeed = maxSpeed;
			// The body box is 1.6 high and centred at 0.8, so it stands from y 0 to 1.6 at the
			// car's width and length.
			BoxCollider body = go.AddComponent<BoxCollider>();
			body.size = new Vector3(width, 1.6f, length);
			body.center = new Vector3(0, 0.8f, 0);
			// The child must be named nearmiss, because BikeController's trigger messages pick the
			// car's near-miss box by that name.
			car.nearmiss = Build.Go("nearmiss", go.transform);
			car.nearmiss.AddComponent<BoxCollider>().isTrigger = true;
			if (carType != eCarType.policecar)
				Build.Quad("body", go.transform, 0, 0.8f, width, 1.6f).transform.localScale = new Vector3(width, 1.6f, length);
			car.wheels = new Transform[4];
			// Even indices go on the left at -width / 2 and odd ones on the right; indices 0 and 1
			// sit at the front, length / 3 ahead. For the bus, 2.6 by 11, that gives x ±1.3 and z
			// ±3.67.
			for (int i = 0; i < 4; i++)
				car.wheels[i] = Build.Go("wheel" + i, go.transform, i % 2 == 0 ? -width / 2 : width / 2, 0.35f, i < 2 ? length / 3 : -length / 3).transform;
			car.flares = new GameObject[]
			{
				Build.Add<Light>("flare_left", go.transform, -width / 3, 0.7f, length / 2).gameObject,
				Build.Add<Light>("flare_right", go.transform, width / 3, 0.7f, length / 2).gameObject
			};
			if (carType == eCarType.policecar)
				car.siren = go.transform.Find("siren").gameObject;
			return go;
		});
	}

	/// <summary>
	/// A police car's body with its siren (two sounds, one picked at a time) and the blue and red
	/// flashing lights on the roof; the chasing car behind the bike is this model alone.
	/// </summary>
	public static GameObject PoliceCarModel(string name, Transform parent)
	{
		GameObject go = Build.Go(name, parent);
		Build.Quad("police_body", go.transform, 0, 0.8f, 2, 1.6f).transform.localScale = new Vector3(2, 1.6f, 4.6f);
		GameObject sirenGo = Build.Go("siren", go.transform, 0, 1.7f, 0);
		Siren siren = sirenGo.AddComponent<Siren>();
		siren.sirens = new AudioSource[2];
		for (int i = 0; i < 2; i++)
		{
			siren.sirens[i] = Build.Add<AudioSource>("siren" + i, sirenGo.transform);
			siren.sirens[i].clip = Resources.Load<AudioClip>("Siren_0" + (i + 1));
		}
		for (int i = 0; i < 2; i++)
		{
			// Blue goes on the left at x -0.5 and red on the right at 0.5. The red starts 0.5 s
			// later, with both on for 0.5 s and off for 0.5 s.
			FlashLight light = Build.Add<FlashLight>(i == 0 ? "light_blue" : "light_red", sirenGo.transform, i == 0 ? -0.5f : 0.5f);
			light.flare = light.gameObject.AddComponent<LensFlare>();
			light.startDelay = i * 0.5f;
			light.onTime = 0.5f;
			light.offTime = 0.5f;
		}
		return go;
	}

	/// <summary>
	/// A roadblock across the road with one gap to slip through (x -1 to 3), and warning lights that
	/// flash only at night.
	/// </summary>
	static GameObject Barrier()
	{
		GameObject go = new GameObject("Barrier");
		go.AddComponent<Barrier>().length = 10;
		// The left block spans x -8 to -1 (centre -4.5, width 7) and the right one 3 to 8 (centre
		// 5.5, width 5). That leaves the gap from -1 to 3 within the road's ±8.
		BoxCollider left = Build.Go("block_left", go.transform, -4.5f, 0.6f, 0).AddComponent<BoxCollider>();
		left.size = new Vector3(7, 1.2f, 2);
		BoxCollider right = Build.Go("block_right", go.transform, 5.5f, 0.6f, 0).AddComponent<BoxCollider>();
		right.size = new Vector3(5, 1.2f, 2);
		FlashLight warning = Build.Add<FlashLight>("warning_light", go.transform, 1, 1.5f, 0);
		warning.isFlare = false;
		warning.NeedDisableAtDayTime = true;
		warning.gameObject.AddComponent<MeshRenderer>();
		return go;
	}

	static GameObject Road()
	{
		GameObject go = new GameObject("Road");
		go.AddComponent<Road>().length = 100;
		// Moved to z 50, half the piece's length of 100, so the asphalt lies ahead of the piece's
		// origin.
		Build.Quad("asphalt", go.transform, 0, 0, 20, 1).transform.localPosition = new Vector3(0, 0, 50);
		return go;
	}

	static GameObject Ghost()
	{
		GameObject go = new GameObject("GhostBike");
		GhostBike ghost = go.AddComponent<GhostBike>();
		ghost.bike = Build.Go("model", go.transform).transform;
		ghost.renderer = Build.Quad("body", ghost.bike, 0, 0.6f, 0.5f, 0.8f);
		ghost.renderer.transform.localScale = new Vector3(0.5f, 0.8f, 1.8f);
		ghost.wheels = new Transform[]
		{
			Build.Go("wheel_front", ghost.bike, 0, 0.35f, 0.7f).transform,
			Build.Go("wheel_back", ghost.bike, 0, 0.35f, -0.7f).transform
		};
		return go;
	}
}
