/*
 * Drives the game-mode selection screen: it lets the player pick one-way, two-way or police mode,
 * shows best scores and the fuel gauge, and starts a run. Init locks modes by mission level and,
 * on alternating calls, may show a fullscreen ad that blocks taps for one second. Update checks
 * GUI2D's tapped object each frame once that block has run out, sends the tap to a button handler,
 * and redraws the fuel gauge. Play spends one life and loads the game scene. CheckGameMode can
 * stop this and open a prompt, whose Yes or No callback then spends the life and loads the scene
 * instead.
 */
using System.Collections;
using UnityEngine;

public class GameModeSelectorGUI : GUI_Base
{
	[Space(20)]
	public Transform btn_back;

	public Transform btn_play;

	public Transform btn_oneWay;

	public Transform btn_twoWay;

	public Transform btn_police;

	public Transform btn_ranking;

	[Space(10)]
	public TextMesh txt_highscore_oneWay;

	public TextMesh txt_highscore_twoWay;

	public TextMesh txt_highscore_policeChase;

	public GameObject go_OneWay_selected;

	public GameObject go_TwoWay_selected;

	public GameObject go_Police_selected;

	public GameObject go_TwoWay_locked;

	public GameObject go_Police_locked;

	[Space(10)]
	public GameObject goFuel;

	public Progressbar pbFuel;

	public MeshRenderer rendFuel;

	public TextMesh txt_fuelTime;

	public TextMesh txt_twoWayUnlockLevel;

	public TextMesh txt_policeUnlockLevel;

	/// <summary>
	/// Seconds left during which taps are ignored. Update counts it down, and Init sets it to 1
	/// when an ad is shown.
	/// </summary>
	private float denyTime;

	/// <summary>
	/// Once set, further Play, Yes or No presses cannot load the game scene a second time, since
	/// nothing in this class clears it.
	/// </summary>
	private bool isPlayTapped;

	private string strFull = string.Empty;

	/// <summary>
	/// Static, so the count carries over between instances of this screen. CheckGameMode uses it to
	/// show its prompt only on every third qualifying Play press.
	/// </summary>
	private static int checkGameModes = 0;

	public static int multiplayerSeed;

	public void Init()
	{
		TopBarGUI.activeGUIID = GUI2D.eID.gm_select;
		// Multiplayer has no button here, so it falls back to Normal and one selection marker
		// lights up.
		if (User.GameMode == eGameMode.Multiplayer)
		{
			User.GameMode = eGameMode.Normal;
		}
		goFuel.SetActive(!User.HasPremiumIAP);
		// Two-way needs mission level 5 or more, and police needs 7 or more. Turning off a locked
		// button's collider keeps it from being tapped.
		bool twoWayUnlocked = User.MissionLevel >= 5;
		bool policeUnlocked = User.MissionLevel >= 7;
		go_TwoWay_locked.SetActive(!twoWayUnlocked);
		go_Police_locked.SetActive(!policeUnlocked);
		btn_twoWay.GetComponent<BoxCollider2D>().enabled = twoWayUnlocked;
		btn_police.GetComponent<BoxCollider2D>().enabled = policeUnlocked;
		// The labels show each threshold plus one, so they read 6 and 8.
		txt_twoWayUnlockLevel.SetText((5 + 1) + string.Empty, true);
		txt_policeUnlockLevel.SetText((7 + 1) + string.Empty, true);
		strFull = Localization.Localize("GAMEMODESELECTION_full");
		RefreshModes();
		denyTime = 0f;
		Debug.Log("show1");
		// The counter is incremented first: a new value of 1 skips the ad, 2 may show it, 3 skips
		// it again. The ad also needs at least one play and ads turned on.
		if ((++GameLogic.PossibleAdCount) % 2 != 1)
		{
			if (User.PlayCount > 0)
			{
				Debug.Log("show2");
				if (PluginManager.ads.AdsEnabled)
				{
					Debug.Log("show3");
					denyTime = 1f;
					PluginManager.ads.ShowFullscreenAd();
				}
			}
		}
	}

	public IEnumerator Show()
	{
		base.gameObject.SetActive(false);
		base.transform.position = Vector3.down * 10000f;
		// Escape runs the same handler as the back button.
		base.OnEscapePressed = OnButtonBackIE;
		yield return GUI2D.Instance.StartCoroutine(base.Show());
		MissionSystem.OnResetLastMatchData();
	}

	protected override void Update()
	{
		base.Update();
		denyTime -= Time.deltaTime;
		if (GUI2D.Instance.tappedObject != null && denyTime <= 0f)
		{
			if (GUI2D.Instance.tappedObject == btn_oneWay)
			{
				GUI2D.Instance.StartCoroutine(OnButtonNormalIE());
			}
			else if (GUI2D.Instance.tappedObject == btn_twoWay)
			{
				GUI2D.Instance.StartCoroutine(OnButtonReverseIE());
			}
			else if (GUI2D.Instance.tappedObject == btn_police)
			{
				GUI2D.Instance.StartCoroutine(OnButtonPoliceChaseIE());
			}
			else if (GUI2D.Instance.tappedObject == btn_back)
			{
				GUI2D.Instance.StartCoroutine(OnButtonBackIE());
			}
			else if (GUI2D.Instance.tappedObject == btn_play)
			{
				GUI2D.Instance.StartCoroutine(OnButtonPlayIE());
			}
			else if (GUI2D.Instance.tappedObject == btn_ranking)
			{
				OnButtonRanking();
			}
		}
		// Runs every frame so the recharge countdown text keeps ticking.
		RefreshEnergy();
	}

	private void RefreshModes()
	{
		txt_highscore_oneWay.SetText(Util.FormatCash(User.BestScoreOneWay), true);
		txt_highscore_twoWay.SetText(Util.FormatCash(User.BestScoreTwoWay), true);
		txt_highscore_policeChase.SetText(Util.FormatCash(User.BestScorePoliceChase), true);
		go_OneWay_selected.SetActive(User.GameMode == eGameMode.Normal);
		go_TwoWay_selected.SetActive(User.GameMode == eGameMode.Reverse);
		go_Police_selected.SetActive(User.GameMode == eGameMode.Police);
	}

	private void RefreshEnergy()
	{
		int lives = User.Lives;
		int maxLives = User.MAX_LIVES;
		// For example, 3 of 5 lives gives 0.6, which sets both the bar and the texture's
		// horizontal scale.
		float fill = (float)lives / maxLives;
		pbFuel.SetProgress(fill);
		rendFuel.material.mainTextureScale = new Vector2(fill, 1f);
		if (lives < maxLives)
		{
			txt_fuelTime.SetText(Util.GetFormattedTime(User.GetRechargeCountdown()), true);
		}
		else
		{
			txt_fuelTime.SetText(strFull, true);
		}
	}

	private IEnumerator OnButtonNormalIE()
	{
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
		User.GameMode = eGameMode.Normal;
		RefreshModes();
		yield break;
	}

	private IEnumerator OnButtonReverseIE()
	{
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
		User.GameMode = eGameMode.Reverse;
		RefreshModes();
		yield break;
	}

	private IEnumerator OnButtonPoliceChaseIE()
	{
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
		User.GameMode = eGameMode.Police;
		RefreshModes();
		yield break;
	}

	private IEnumerator OnButtonBackIE()
	{
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02);
		// In scene index 1 the screen goes back through GUI2D. In any other scene the level-select
		// scene is loaded.
		if (Application.loadedLevel == 1)
		{
			GUI2D.Instance.HandleNavigationBack(this);
		}
		else
		{
			Application.LoadLevel((int)GUI2D.Scenes.LevelSelect);
		}
		yield break;
	}

	private IEnumerator OnButtonPlayIE()
	{
		if (isPlayTapped)
		{
			yield break;
		}
		// True only when the prompt was opened. Play then stops here, and the prompt's callbacks
		// finish the start.
		if (CheckGameMode())
		{
			yield break;
		}
		// If no life can be spent, the out-of-energy screen replaces this one.
		if (User.ConsumeLives(1))
		{
			isPlayTapped = true;
			SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
			if (!User.HasPremiumIAP)
			{
				yield return new WaitForSeconds(0.1f);
			}
			yield return GUI2D.Instance.StartCoroutine(GUI2D.Instance.CloseAll());
			Application.LoadLevel("game");
		}
		else
		{
			SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02);
			GUI2D.Instance.CloseGUI(this);
			GUI2D.Instance.OpenGUI(GUI2D.eID.outofenergy);
		}
	}

	private void OnButtonRanking()
	{
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
		PluginManager.social.ShowLeaderboards();
	}

	private bool CheckGameMode()
	{
		// Two-way is already chosen, so there is nothing to suggest.
		if (User.GameMode == eGameMode.Reverse)
		{
			return false;
		}
		MissionSystem.Level actualLevel = MissionSystem.GetActualLevel();
		bool hasUnfinishedOpposingLaneMission = false;
		for (int i = 0; i < actualLevel.missions.Count; i++)
		{
			// A mission counts only if it is marked opposing-lane-only or has the oppositeLaneTime
			// type. Its index i is then used to check whether it is finished.
			if (!actualLevel.missions[i].isOnlyOpposingLane && actualLevel.missions[i].type != MissionSystem.Mission.eType.oppositeLaneTime)
			{
				continue;
			}
			if (!MissionSystem.IsMissionFinished(i))
			{
				hasUnfinishedOpposingLaneMission = true;
				break;
			}
		}
		if (hasUnfinishedOpposingLaneMission)
		{
			// Counter values 0, 3, 6 show the prompt. Values 1, 2, 4 and 5 return false, so play
			// goes on in the current mode.
			if (checkGameModes++ % 3 != 0)
			{
				return false;
			}
			StartCoroutine(GUI2D.Instance.ShowGameModeGUI(OnButtonNo, OnButtonYes));
			Debug.Log("showwwww");
		}
		return hasUnfinishedOpposingLaneMission;
	}

	private void OnButtonYes()
	{
		StartCoroutine(GUI2D.Instance.CloseGameModeGUI());
		// Yes switches to two-way before spending a life, while No keeps the current mode. Unlike
		// Play, neither callback waits for CloseAll to finish before loading the scene.
		User.GameMode = eGameMode.Reverse;
		if (User.ConsumeLives(1))
		{
			isPlayTapped = true;
			SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
			GUI2D.Instance.StartCoroutine(GUI2D.Instance.CloseAll());
			Application.LoadLevel("game");
		}
		else
		{
			SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02);
			GUI2D.Instance.CloseGUI(this);
			GUI2D.Instance.OpenGUI(GUI2D.eID.outofenergy);
		}
	}

	private void OnButtonNo()
	{
		StartCoroutine(GUI2D.Instance.CloseGameModeGUI());
		if (User.ConsumeLives(1))
		{
			isPlayTapped = true;
			SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
			GUI2D.Instance.StartCoroutine(GUI2D.Instance.CloseAll());
			Application.LoadLevel("game");
		}
		else
		{
			SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02);
			GUI2D.Instance.CloseGUI(this);
			GUI2D.Instance.OpenGUI(GUI2D.eID.outofenergy);
		}
	}
}
