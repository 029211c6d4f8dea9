/*
 * Registers a code-built factory for each bike's prefab name, then the race prefabs. A bike is a
 * root holding the Bike component, a pivot that carries the camera dummy, the flash light and the
 * cockpit, a showroom model, a third-person model and a looping engine sound. Both models get the
 * same quads from Body and share one paint material. Cockpit picks the gauge component by bike
 * type and wires in whatever parts that component reads.
 */
using UnityEngine;

/// <summary>
/// The prefabs Resources.Load asks for, built in code: the twelve bikes (by their BikeData prefab
/// name) and the race's cars, barrier, road piece, ghost, finish line, arrow and helicopter.
/// </summary>
static class Prefabs
{
	public static void Register()
	{
		foreach (BikeData data in BikeDatas.datas)
		{
			// A fresh local on each pass gives each factory its own bike's data.
			BikeData bike = data;
			EngineLoop.RegisterPrefab(bike.PrefabName, () => Bike(bike));
		}
		RacePrefabs.Register();
	}

	/// <summary>
	/// A bike: the showroom model, the cockpit (its gauges differ by bike) under the pivot the
	/// cockpit view tilts, and the third-person model, all painted with the bike's own material.
	/// </summary>
	static GameObject Bike(BikeData data)
	{
		GameObject go = new GameObject(data.PrefabName);
		Bike bike = go.AddComponent<Bike>();
		bike.bikeType = data.BikeType;
		bike.maxBikeAngles = new Vector3(12, 4, 25);
		bike.camStartPosition = new Vector3(0, 1.25f, -0.3f);
		bike.camStartRotation = new Vector3(8, 0, 0);
		// The modulo keeps the index inside bikeColors; with five colours, for example, a bike
		// type of 7 starts on colour 2.
		bike.starterColor = (int)data.BikeType % BikeDatas.bikeColors.Count;
		Material paint = new Material(Shader.Find("Mobile/Diffuse"));
		paint.name = data.PrefabName + "_paint";
		// The model, the third-person body and this array all hold the same material, so a change
		// to it shows on every copy.
		bike.materials = new Material[] { paint };

		bike.pivot = Build.Go("pivot", go.transform).transform;
		// The dummy matches camStartPosition, so the camera starts where the bike says it should.
		bike.camDummy = Build.Go("camDummy", bike.pivot, 0, 1.25f, -0.3f).transform;
		bike.flashLight = Build.Go("flashLight", bike.pivot, 0, 1, 1).gameObject;
		bike.flashLight.AddComponent<Light>();

		bike.model = Build.Go("model", go.transform).transform;
		Body(bike.model, paint);

		bike.cockpit = Cockpit(data, bike.pivot);

		TPSModel tps = Build.Add<TPSModel>("tps", go.transform);
		tps.body = Build.Go("body", tps.transform).transform;
		Body(tps.body, paint);
		tps.wheelyt = Build.Go("wheelyt", tps.body).transform;
		tps.wheel = Build.Go("wheel", tps.wheelyt, 0, 0.35f, 0.7f).transform;
		bike.tps = tps;

		bike.engineSound = Build.Add<AudioSource>("engineSound", go.transform);
		bike.engineSound.loop = true;
		bike.engineSound.clip = Resources.Load<AudioClip>("Engine_" + data.PrefabName);
		// Pitches holds one (low, high) pair per gear, and the last pair serves the gears beyond
		// it.
		bike.Pitches = new Vector2[] { new Vector2(0.6f, 1.4f), new Vector2(0.8f, 1.5f), new Vector2(0.9f, 1.6f) };
		return go;
	}

	static void Body(Transform parent, Material paint)
	{
		MeshRenderer body = Build.Quad("body", parent, 0, 0.6f, 0.5f, 0.8f);
		// Quad sets a scale with a depth of 1; this replaces it to give the body a length of 1.8.
		body.transform.localScale = new Vector3(0.5f, 0.8f, 1.8f);
		body.sharedMaterial = paint;
		// The position Quad gives is replaced, putting the wheels 0.7 ahead of and behind the
		// body's centre.
		Build.Quad("wheel_front", parent, 0, 0.35f, 0.15f, 0.7f).transform.localPosition = new Vector3(0, 0.35f, 0.7f);
		Build.Quad("wheel_back", parent, 0, 0.35f, 0.15f, 0.7f).transform.localPosition = new Vector3(0, 0.35f, -0.7f);
	}

	/// <summary>
	/// Scooters have a bare cockpit, cruisers needles, the others digital gauges.
	/// </summary>
	static ICockPit Cockpit(BikeData data, Transform pivot)
	{
		GameObject go = Build.Go("cockpit", pivot, 0, 1, 0.2f);
		Transform wheel = Build.Go("wheel", go.transform).transform;
		switch (data.BikeType)
		{
		case eBike.Scooter:
			return go.AddComponent<CockPit3>();
		case eBike.Speedster:
			return go.AddComponent<CockPit4>();
		case eBike.Crusier:
		case eBike.Indian:
		case eBike.CB600:
			CockPit1 needles = go.AddComponent<CockPit1>();
			needles.wheel = wheel;
			needles.kmhPin = Build.Go("kmhPin", wheel).transform;
			needles.rpmPin = Build.Go("rpmPin", wheel).transform;
			needles.maxKmh = 400;
			return needles;
		case eBike.Fighter:
		case eBike.Adventurer:
		case eBike.MondaTH11:
			CockPit2 digital = go.AddComponent<CockPit2>();
			digital.wheel = wheel;
			digital.mph_txt = Gauge("mph_txt", wheel, 0);
			digital.gear_txt = Gauge("gear_txt", wheel, 0.05f);
			digital.RPM_txt = Gauge("RPM_txt", wheel, 0.1f);
			digital.gearRow = 18;
			return digital;
		// Any bike type not listed above gets the rotating dial.
		default:
			CockPit5 dial = go.AddComponent<CockPit5>();
			dial.wheel = wheel;
			dial.mph_txt = Gauge("mph_txt", wheel, 0);
			dial.gear_txt = Gauge("gear_txt", wheel, 0.05f);
			dial.rotate = Build.Go("rpm_dial", wheel).transform;
			dial.startAngle = 110;
			return dial;
		}
	}

	static TextMesh Gauge(string name, Transform parent, float y)
	{
		// Each gauge sits 0.1 in front of the wheel, and its small character size keeps the text
		// to cockpit scale.
		TextMesh text = Build.Add<TextMesh>(name, parent, 0, y, 0.1f);
		text.characterSize = 0.01f;
		return text;
	}
}
