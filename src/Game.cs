using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sits on the race scene's object named "Game", beside RoadControll. Also holds the screen
/// measures the GUI is laid out by (1334 x 750) and the share links.
/// </summary>
public class Game : MonoBehaviour
{
	public static Game Instance;

	/// <summary>
	/// The arrow prefab shown over the cars a mission counts.
	/// </summary>
	public Transform Arrow;

	public delegate IEnumerator dOnIEnumerator();

	/// <summary>
	/// Photos to pick from when sharing.
	/// </summary>
	public static List<string> links = new List<string>()
	{
		"http://images.example/share_1.png",
		"http://images.example/share_2.png",
		"http://images.example/share_3.png"
	};

	/// <summary>
	/// Called with the network once a share has gone through.
	/// </summary>
	public static System.Action<eSocialAdapter> LastShareAction;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// The screen's aspect over the GUI's 1334 x 750 aspect: 1 on a 16:9 screen, more when wider.
	/// </summary>
	public static float GetScreenAspectScale()
	{
		return (Screen.width / (float)Screen.height) / (1334f / 750f);
	}

	/// <summary>
	/// Width of the screen in GUI units, the GUI being 750 units high.
	/// </summary>
	public static float GetScreenWidth()
	{
		return 750f * Screen.width / Screen.height;
	}
}
