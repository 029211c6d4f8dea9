using UnityEngine;
using System.Collections;

/// <summary>
/// The end of a race: a run's score, distance, cash and bests, or a ghost race's times, outcome and
/// the winner's cash. Leads to a new race in the same mode, the garage or the missions, and offers a
/// rewarded video that doubles a run's cash.
/// </summary>
public class ResultsGUI : GUI_Base
{
	/// <summary>
	/// Set once this run's cash has been doubled; GameLogic clears it for each new result.
	/// </summary>
	public static bool isCashDoubled = false;

	[Space(20)]
	public Transform btn_restart;
	public Transform btn_garage;
	public Transform btn_missions;
	public Transform btn_doubleCash;

	[Space(10)]
	public GameObject goRun;
	public TextMesh txt_score;
	public TextMesh txt_distance;
	public TextMesh txt_cash;
	public TextMesh txt_bestScore;
	public TextMesh txt_bestDistance;

	[Space(10)]
	public GameObject goMultiplayer;
	public TextMesh txt_myTime;
	public TextMesh txt_enemyTime;
	public TextMesh txt_result;
	public TextMesh txt_winnerCash;

	private bool multiplayer;
	private bool isButtonTapped;

	public void Init(bool multiplayer)
	{
		this.multiplayer = multiplayer;
		isButtonTapped = false;
		// The shop opened from the top bar comes back to these results.
		TopBarGUI.activeGUIID = multiplayer ? GUI2D.eID.multiplayer_results : GUI2D.eID.results;

		goRun.SetActive(!multiplayer);
		goMultiplayer.SetActive(multiplayer);
		// Missions don't count in a ghost race.
		btn_missions.gameObject.SetActive(!multiplayer);

		RefreshGUI();
	}

	void RefreshGUI()
	{
		if (multiplayer)
		{
			GameLogic.MultiplayerResult result = GameLogic.Instance.multiplayerResultData;
			txt_myTime.SetText(Util.GetFormattedTime(result.myTime));
			txt_enemyTime.SetText(Util.GetFormattedTime(result.enemyTime));
			txt_result.SetText(Localization.Localize(result.localWin ? "RESULTS_win" : "RESULTS_lose"));
			txt_winnerCash.SetText("$" + Util.FormatCash(result.winnerCash));
			btn_doubleCash.gameObject.SetActive(false);
		}
		else
		{
			GameLogic.Result result = GameLogic.Instance.resultData;
			txt_score.SetText(Util.FormatCash(result.score));
			txt_distance.SetText(Util.FormatCash(result.distance) + " m");
			txt_cash.SetText("$" + Util.FormatCash(isCashDoubled ? result.cash * 2 : result.cash));
			txt_bestScore.SetText(Util.FormatCash(GetBestScore()));
			txt_bestDistance.SetText(Util.FormatCash(User.BestDistance) + " m");
			btn_doubleCash.gameObject.SetActive(result.cash > 0 && !isCashDoubled && PluginManager.ads.IsVideoAdAvailable());
		}
	}

	static int GetBestScore()
	{
		switch (User.GameMode)
		{
		case eGameMode.Reverse:
			return User.BestScoreTwoWay;
		case eGameMode.Police:
			return User.BestScorePoliceChase;
		default:
			return User.BestScoreOneWay;
		}
	}

	public IEnumerator Show()
	{
		gameObject.SetActive(false);

		// Back/Escape leads to the garage.
		OnEscapePressed = OnButtonGarageIE;

		yield return GUI2D.Instance.StartCoroutine(base.Show());
	}

	protected override void Update()
	{
		base.Update();

		Transform tapped = GUI2D.Instance.tappedObject;
		if (tapped == null || GUI2D.Instance.guis.Count == 0 || GUI2D.Instance.guis[GUI2D.Instance.guis.Count - 1] != this)
			return;

		if (tapped == btn_restart)
			GUI2D.Instance.StartCoroutine(OnButtonRestartIE());
		else if (tapped == btn_garage)
			GUI2D.Instance.StartCoroutine(OnButtonGarageIE());
		else if (tapped == btn_missions)
			OnButtonMissions();
		else if (tapped == btn_doubleCash)
			OnButtonDoubleCash();
	}

	/// <summary>
	/// A new race in the same mode costs a life; without one the out-of-energy popup leads back here.
	/// </summary>
	IEnumerator OnButtonRestartIE()
	{
		if (isButtonTapped)
			yield break;

		if (User.ConsumeLives(1))
		{
			isButtonTapped = true;
			GUI2D.Instance.PlayFX_YellowButtonShine(btn_restart);
			SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
			yield return GUI2D.Instance.StartCoroutine(GUI2D.Instance.CloseAll());
			Application.LoadLevel("game");
		}
		else
		{
			SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02);
			GUI2D.Instance.CloseGUI(this);
			GUI2D.Instance.OpenGUI(GUI2D.eID.outofenergy, multiplayer ? GUI2D.eID.multiplayer_results : GUI2D.eID.results);
		}
	}

	IEnumerator OnButtonGarageIE()
	{
		if (isButtonTapped)
			yield break;

		isButtonTapped = true;
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02);
		Application.LoadLevel((int)GUI2D.Scenes.LevelSelect);
	}

	void OnButtonMissions()
	{
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
		GUI2D.Instance.CloseGUI(this);
		GUI2D.Instance.OpenGUI(GUI2D.eID.mission_fromresults);
	}

	/// <summary>
	/// The rewarded video pays this run's cash once more.
	/// </summary>
	void OnButtonDoubleCash()
	{
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
		PluginManager.ads.OnVirtualCurrencyEarned = OnDoubleCashEarned;
		PluginManager.ads.ShowVideoAd();
	}

	void OnDoubleCashEarned(int amount)
	{
		PluginManager.ads.OnVirtualCurrencyEarned = null;
		if (isCashDoubled)
			return;

		User.EarnCash(GameLogic.Instance.resultData.cash);
		isCashDoubled = true;
		RefreshGUI();
		btn_doubleCash.gameObject.SetActive(false);
	}
}
