using UnityEngine;
using System.Collections;
using System.Globalization;

/// <summary>
/// The race screen: score, distance, the running near-miss combo and the score multiplier, wheelie
/// and oncoming-lane times, the police stars, the multiplayer standings, the start counter, the
/// banners of a finished mission and of the multiplayer finish, the helmet overlays of the cockpit
/// view, and the pause button (Escape does the same).
/// </summary>
public class HUD : GUI_Base
{
	/// <summary>
	/// When set, showing the HUD runs the 3-2-1 counter first and the bike waits for it. Set for each
	/// race and each revive; cleared by the counter and by resuming from the pause.
	/// </summary>
	public static bool needCounter = true;

	[Space(20)]
	public MeshRenderer helmet;
	public MeshRenderer helmetBroken;
	public Transform btn_pause;

	[Space(10)]
	public TextMesh txt_score;
	public TextMesh txt_distance;
	public TextMesh txt_multiplier;
	public GameObject goCombo;
	public TextMesh txt_combo;
	public Progressbar pb_combo;
	public GameObject goWheelie;
	public TextMesh txt_wheelie;
	public GameObject goOppositeLane;
	public TextMesh txt_oppositeLane;

	[Space(10)]
	public GameObject goPolice;
	public GameObject[] stars;

	[Space(10)]
	public GameObject goCounter;
	public TextMesh txt_counter;
	public GameObject goMissionCompleted;
	public TextMesh txt_missionCompleted;

	[Space(10)]
	public GameObject goMultiplayer;
	public HUD_MultiplayerPlayerInfo myInfo;
	public HUD_MultiplayerPlayerInfo enemyInfo;
	public Progressbar pb_myProgress;
	public Progressbar pb_enemyProgress;
	public GameObject goMultiplayerFinish;
	public TextMesh txt_multiplayerFinish;

	private bool isInitialized = false;

	public void Init()
	{
		bool multiplayer = User.GameMode == eGameMode.Multiplayer;

		// The first time in a race: the helmet shows in the cockpit view only; the combo, time and
		// counter labels wait for their values.
		if (!isInitialized)
		{
			isInitialized = true;
			helmet.enabled = User.CameraMode == 0;
			helmetBroken.enabled = false;

			goCombo.SetActive(false);
			goWheelie.SetActive(false);
			goOppositeLane.SetActive(false);
			goCounter.SetActive(false);

			if (multiplayer)
			{
				myInfo.Init(MultiplayerVersusGUI.myInfo);
				enemyInfo.Init(MultiplayerVersusGUI.enemyInfo);
			}
		}

		// A banner cut short when the HUD was closed (its coroutine stopped with it) is taken down.
		goMissionCompleted.SetActive(false);
		goMultiplayerFinish.SetActive(false);

		goMultiplayer.SetActive(multiplayer);
		goPolice.SetActive(User.GameMode == eGameMode.Police);
		UpdateStar(GameLogic.GetPoliceLevel);
	}

	public IEnumerator Show()
	{
		gameObject.SetActive(false);

		// Back/Escape pauses like the pause button.
		OnEscapePressed = OnButtonPauseIE;

		yield return GUI2D.Instance.StartCoroutine(base.Show());

		if (needCounter)
			yield return GUI2D.Instance.StartCoroutine(Counter());
	}

	/// <summary>
	/// 3, 2, 1, a second each; then the bike rides.
	/// </summary>
	IEnumerator Counter()
	{
		goCounter.SetActive(true);
		for (int i = 3; i > 0; i--)
		{
			txt_counter.SetText(i.ToString());
			yield return new WaitForSeconds(1.0f);
		}
		goCounter.SetActive(false);
		needCounter = false;
	}

	protected override void Update()
	{
		base.Update();

		if (GUI2D.Instance.tappedObject != null && GUI2D.Instance.tappedObject == btn_pause)
			GUI2D.Instance.StartCoroutine(OnButtonPauseIE());
	}

	IEnumerator OnButtonPauseIE()
	{
		// No pause while the crash plays or after the finish.
		if (BikeController.Instance.IsCrashed() || BikeController.Instance.IsFinished())
			yield break;

		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
		BikeController.Instance.Pause(true);
		GUI2D.Instance.CloseGUI(this);
		GUI2D.Instance.OpenGUI(GUI2D.eID.pause);
	}

	/// <summary>
	/// The pending combo ("+300 x3") and its time bar show while a combo runs; the wheelie and
	/// oncoming-lane times while they run; the stars in Police mode only.
	/// </summary>
	public void UpdateScores(int score, int distance, int comboScore, int comboMult, float multiplier, float comboTimeFraction, float wheelyTime, float reverseLineTime, bool isPolice)
	{
		txt_score.SetText(Util.FormatCash(score));
		txt_distance.SetText(Util.FormatCash(distance) + " m");
		txt_multiplier.SetText("x" + multiplier.ToString("0.0", CultureInfo.InvariantCulture));

		bool combo = comboMult > 0;
		if (goCombo.activeSelf != combo)
			goCombo.SetActive(combo);
		if (combo)
		{
			txt_combo.SetText("+" + Util.FormatCash(comboScore) + " x" + comboMult);
			pb_combo.SetProgress(comboTimeFraction);
		}

		if (goWheelie.activeSelf != wheelyTime > 0)
			goWheelie.SetActive(wheelyTime > 0);
		if (wheelyTime > 0)
			txt_wheelie.SetText(string.Format(Localization.Localize("HUD_wheelie"), wheelyTime.ToString("0.0", CultureInfo.InvariantCulture)));

		if (goOppositeLane.activeSelf != reverseLineTime > 0)
			goOppositeLane.SetActive(reverseLineTime > 0);
		if (reverseLineTime > 0)
			txt_oppositeLane.SetText(string.Format(Localization.Localize("HUD_opposite_lane"), reverseLineTime.ToString("0.0", CultureInfo.InvariantCulture)));

		if (goPolice.activeSelf != isPolice)
			goPolice.SetActive(isPolice);
	}

	/// <summary>
	/// policeLevel is 0-based; level n lights n + 1 stars, as missions count it.
	/// </summary>
	public void UpdateStar(int policeLevel)
	{
		for (int i = 0; i < stars.Length; i++)
			stars[i].SetActive(i <= policeLevel);
	}

	/// <summary>
	/// Both riders' distance, time and place, and a progress bar each; progress is the fraction of
	/// the way to the finish line. Only in multiplayer.
	/// </summary>
	public void UpdateMultiplayer(float time, float myProgress, float enemyTime, float enemyProgress, Vector3 enemyPos)
	{
		if (User.GameMode != eGameMode.Multiplayer)
			return;

		bool meFinished = BikeController.Instance.IsFinished();
		bool enemyFinished = enemyProgress >= 1.0f;
		float enemyFinishTime = MultiplayerVersusGUI.selectedGhostData.finishTime;

		// Once both are in, the faster time is first; before that the one further ahead.
		bool meFirst;
		if (meFinished && enemyFinished)
			meFirst = time < enemyFinishTime;
		else if (meFinished || enemyFinished)
			meFirst = meFinished;
		else
			meFirst = myProgress >= enemyProgress;

		myInfo.UpdateStats((int)(myProgress * GameLogic.MULTIPLAYER_FINNISH_LINE), time, meFinished, meFirst, true);
		enemyInfo.UpdateStats((int)(Mathf.Min(enemyProgress, 1.0f) * GameLogic.MULTIPLAYER_FINNISH_LINE), enemyFinished ? enemyFinishTime : enemyTime, enemyFinished, !meFirst, false);

		pb_myProgress.SetProgress(myProgress);
		pb_enemyProgress.SetProgress(enemyProgress);
	}

	/// <summary>
	/// The finish banner with the race time, for two seconds.
	/// </summary>
	public IEnumerator OnMultiplayerFinish(float time)
	{
		goMultiplayerFinish.SetActive(true);
		txt_multiplayerFinish.SetText(string.Format(Localization.Localize("HUD_finish"), Util.GetFormattedTime(time)));
		yield return new WaitForSeconds(2.0f);
		goMultiplayerFinish.SetActive(false);
	}

	/// <summary>
	/// The finished mission's banner for 2.5 seconds; banners of missions finished together follow
	/// one another.
	/// </summary>
	public IEnumerator ShowMissionCompleted(MissionSystem.Mission m)
	{
		while (goMissionCompleted.activeSelf)
			yield return 0;

		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Menu_Mission_Complete_01);
		goMissionCompleted.SetActive(true);
		txt_missionCompleted.SetText(m.ToString());
		yield return new WaitForSeconds(2.5f);
		goMissionCompleted.SetActive(false);
	}
}
