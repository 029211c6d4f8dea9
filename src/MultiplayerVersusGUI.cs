/*
 * Sets up a race against a recorded ghost. Init picks the ghost, builds the two static rider
 * records from it and the selected bike, and fills both riders' names, bikes, pictures and the
 * ghost's time. Those static records stay set after this screen closes, and the HUD's multiplayer
 * setup reads them, so Init must run before a multiplayer race starts. Update turns taps into the
 * race or back coroutines.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Picks the ghost to race, shows both riders and the ghost's time, and starts the race.
/// </summary>
public class MultiplayerVersusGUI : GUI_Base
{
	/// <summary>
	/// One rider of a multiplayer race, as the versus screen and the HUD show it.
	/// </summary>
	public class MultiplayerPlayerInfo
	{
		public string name;
		public eBike bike;
		public Texture2D pic;
	}

	/// <summary>
	/// Static so that they outlive this screen: during the race the HUD reads the ghost's finish
	/// time and both riders' records from here.
	/// </summary>
	public static GhostData selectedGhostData;
	public static MultiplayerPlayerInfo myInfo;
	public static MultiplayerPlayerInfo enemyInfo;

	[Space(20)]
	public Transform btn_race;
	public Transform btn_back;

	[Space(10)]
	public TextMesh txt_myName;
	public TextMesh txt_myBike;
	public MeshRenderer pic_me;
	public TextMesh txt_enemyName;
	public TextMesh txt_enemyBike;
	public TextMesh txt_enemyTime;
	public MeshRenderer pic_enemy;

	/// <summary>
	/// Blocks a second tap from starting a second race while CloseAll is still running; Init clears
	/// it.
	/// </summary>
	private bool isRaceTapped;

	public void Init()
	{
		isRaceTapped = false;
		selectedGhostData = GameLogic.FindSuitableGhostData();

		myInfo = CreateInfo(Localization.Localize("MULTIPLAYER_you"), (eBike)User.SelectedBike);
		enemyInfo = CreateInfo(Localization.Localize("MULTIPLAYER_opponent"), selectedGhostData.bike);

		txt_myName.SetText(myInfo.name, true);
		txt_myBike.SetText(BikeDatas.GetBikeDataByID(myInfo.bike).Name, true);
		pic_me.material.mainTexture = myInfo.pic;
		txt_enemyName.SetText(enemyInfo.name, true);
		txt_enemyBike.SetText(BikeDatas.GetBikeDataByID(enemyInfo.bike).Name, true);
		txt_enemyTime.SetText(Util.GetFormattedTime(selectedGhostData.finishTime), true);
		pic_enemy.material.mainTexture = enemyInfo.pic;
	}

	private static MultiplayerPlayerInfo CreateInfo(string name, eBike bike)
	{
		MultiplayerPlayerInfo info = new MultiplayerPlayerInfo();
		info.name = name;
		info.bike = bike;
		// Resources.Load returns null when no texture carries this name, so the picture is then
		// left empty.
		info.pic = Resources.Load<Texture2D>("pic_" + BikeDatas.GetBikeDataByID(bike).PrefabName);
		return info;
	}

	public IEnumerator Show()
	{
		gameObject.SetActive(false);
		Vector3 pos = transform.position;
		pos.y = 10000;
		transform.position = pos;
		OnEscapePressed = OnButtonBackIE;
		yield return GUI2D.Instance.StartCoroutine(base.Show());
	}

	protected override void Update()
	{
		base.Update();
		if (GUI2D.Instance.tappedObject != null)
		{
			// At most one button acts per frame, since the race button is checked first.
			if (GUI2D.Instance.tappedObject == btn_race)
				GUI2D.Instance.StartCoroutine(OnButtonRaceIE());
			else if (GUI2D.Instance.tappedObject == btn_back)
				GUI2D.Instance.StartCoroutine(OnButtonBackIE());
		}
	}

	private IEnumerator OnButtonBackIE()
	{
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02);
		GUI2D.Instance.HandleNavigationBack(this);
		yield break;
	}

	private IEnumerator OnButtonRaceIE()
	{
		if (isRaceTapped)
			yield break;
		// A race costs a life like any other; without one the out-of-energy screen replaces this one.
		if (User.ConsumeLives(1))
		{
			// Set only once a life has been taken, so the out-of-energy path leaves a later tap
			// free to try again.
			isRaceTapped = true;
			GUI2D.Instance.PlayFX_YellowButtonShine(btn_race);
			SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
			// Set before the scene loads, so the race scene starts in multiplayer mode.
			User.GameMode = eGameMode.Multiplayer;
			yield return GUI2D.Instance.StartCoroutine(GUI2D.Instance.CloseAll());
			Application.LoadLevel("game");
		}
		else
		{
			SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02);
			GUI2D.Instance.CloseGUI(this);
			GUI2D.Instance.OpenGUI(GUI2D.eID.outofenergy, GUI2D.eID.garage);
		}
	}
}
