using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sets the race scene up for a level picked at random (light, fog, sky, lens flare, rain) and lays
/// the road pieces end to end ahead of the bike, moving the piece left behind to the front.
/// </summary>
public class RoadGenerator : MonoBehaviour
{
	public static RoadGenerator Instance;

	/// <summary>
	/// One LevelData for each eLevel, in eLevel's order.
	/// </summary>
	public static readonly LevelData[] levels = new LevelData[]
	{
		new LevelData(eLevel.Day, "Day", 0,
			new Color(1.0f, 0.96f, 0.86f), 1.0f, new Vector3(50.0f, -30.0f, 0.0f),
			new Color(0.75f, 0.85f, 0.95f), 100.0f, 450.0f, false,
			"Skybox_Day", "Skybox_Day_NoShadow", 1.0f, new Color(0.6f, 0.65f, 0.7f),
			"Flare_Sun", -1, true, 0.5f, 0.6f, 1.0f, "LUT_Day", string.Empty,
			Color.gray, Color.gray, Color.white, 0.0f, 0.0f),
		new LevelData(eLevel.Sunset, "Sunset", 0,
			new Color(1.0f, 0.6f, 0.35f), 0.9f, new Vector3(10.0f, -60.0f, 0.0f),
			new Color(0.9f, 0.6f, 0.45f), 80.0f, 400.0f, false,
			"Skybox_Sunset", "Skybox_Sunset_NoShadow", 0.8f, new Color(0.7f, 0.5f, 0.4f),
			"Flare_Sun", -1, true, 0.7f, 0.5f, 1.0f, "LUT_Sunset", string.Empty,
			Color.gray, Color.gray, Color.white, 0.0f, 0.0f),
		new LevelData(eLevel.Night, "Night", 0,
			new Color(0.45f, 0.5f, 0.7f), 0.35f, new Vector3(60.0f, 30.0f, 0.0f),
			new Color(0.05f, 0.07f, 0.12f), 60.0f, 300.0f, true,
			"Skybox_Night", "Skybox_Night_NoShadow", 0.5f, new Color(0.15f, 0.18f, 0.3f),
			string.Empty, -1, false, 1.0f, 0.4f, 1.5f, "LUT_Night", string.Empty,
			Color.gray, Color.gray, Color.white, 0.0f, 0.0f),
		new LevelData(eLevel.TropicalStorm, "Tropical Storm", 0,
			new Color(0.6f, 0.65f, 0.7f), 0.5f, new Vector3(70.0f, 0.0f, 0.0f),
			new Color(0.4f, 0.45f, 0.5f), 40.0f, 220.0f, false,
			"Skybox_TropicalStorm", "Skybox_TropicalStorm_NoShadow", 0.6f, new Color(0.35f, 0.4f, 0.45f),
			string.Empty, -1, false, 0.3f, 0.7f, 1.0f, "LUT_Storm", string.Empty,
			Color.gray, Color.gray, Color.white, 0.0f, 0.0f)
	};

	public LevelData levelData;
	public Light directionalLight;
	public LensFlare lensFlare;

	[Space(20)]
	public Road roadPrefab;
	/// <summary>
	/// Pieces laid end to end; the first one starts one piece behind the bike.
	/// </summary>
	public int roadCount = 6;

	private List<Road> roads = new List<Road>();

	void Awake()
	{
		Instance = this;
		levelData = levels[Random.Range(0, levels.Length)];
	}

	void Start()
	{
		levelData.ApplyLevelData();

		// Rain on the camera only on the storm level.
		RainDrop rainDrop = Camera.main != null ? Camera.main.GetComponent<RainDrop>() : null;
		if (rainDrop != null)
			rainDrop.enabled = levelData.LevelType == eLevel.TropicalStorm;

		float z = -roadPrefab.length;
		for (int i = 0; i < roadCount; i++)
		{
			Road road = Instantiate(roadPrefab);
			road.gameObject.SetActive(true);
			road.transform.parent = transform;
			road.transform.position = new Vector3(0.0f, 0.0f, z);
			z += road.length;
			roads.Add(road);
		}
	}

	/// <summary>
	/// A piece whose end is more than a piece's length behind the bike moves to the front.
	/// </summary>
	public void OnDistanceTaken(float z)
	{
		Road first = roads[0];
		while (first.transform.position.z + first.length * 2.0f < z)
		{
			Road last = roads[roads.Count - 1];
			first.transform.position = new Vector3(0.0f, 0.0f, last.transform.position.z + last.length);
			roads.RemoveAt(0);
			roads.Add(first);
			first = roads[0];
		}
	}

	/// <summary>
	/// Moves the pieces when the world is recentred.
	/// </summary>
	public void Shift(Vector3 offset)
	{
		foreach (Road road in roads)
			road.transform.position += offset;
	}
}
