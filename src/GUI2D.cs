using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The screen stack of a scene: opens each screen by id with its Init and Show, keeps the open ones
/// in guis (last on top), handles back/next navigation, the popups, the top bar, the black backdrop
/// and the taps on buttons.
/// </summary>
public class GUI2D : MonoBehaviour
{
	public enum eID
	{
		Blank,
		none,
		garage,
		gm_select,
		mission_frommenu,
		mission_results,
		mission_fromresults,
		menu_fromshop_toresults,
		mission_levelup,
		shop,
		outofenergy,
		credits,
		newversion,
		newbike,
		multiplayer,
		hud,
		pause,
		results,
		multiplayer_results
	}

	public enum Scenes
	{
		Splash = 0,
		LevelSelect = 1,
		Game = 2
	}

	public static GUI2D Instance;

	public Camera cam;
	public List<GUI_Base> guis = new List<GUI_Base>();

	[Space(20)]
	public TopBarGUI topBarGUI;
	public GameObject blackBg;
	public ZZKZEffect fxYellowButtonShine;

	[Space(20)]
	public GarageGUI garageGUI;
	public GameModeSelectorGUI gameModeSelectorGUI;
	public MissionGUI missionGUI;
	public MissionLevelUpGUI missionLevelUpGUI;
	public NewBikeGUI newBikeGUI;
	public BuyPremiumGUI buyPremiumGUI;
	public CreditsGUI creditsGUI;
	public NewVersionInfoGUI newVersionInfoGUI;
	public MultiplayerVersusGUI multiplayerVersusGUI;
	public PopupGUI popupGUI;
	public YesNoGUI yesNoGUI;
	public GameModeGUI gameModeGUI;
	public HUD hud;
	public PauseGUI pauseGUI;
	public ResultsGUI resultsGUI;

	private Transform tapped;
	private int tappedFrame = -1;

	/// <summary>
	/// The button under a mouse press, for the frame of the press only; null in every other frame.
	/// </summary>
	public Transform tappedObject
	{
		get
		{
			if (tappedFrame != Time.frameCount)
			{
				tappedFrame = Time.frameCount;
				tapped = null;
				if (Input.GetMouseButtonDown(0) && cam != null)
				{
					Collider2D c = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(Input.mousePosition));
					if (c != null && !IsSlidingOut(c.GetComponentInParent<GUI_Base>()))
						tapped = c.transform;
				}
			}
			return tapped;
		}
	}

	public HUD Hud
	{
		get { return hud; }
	}

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		if (hud != null)
		{
			OpenGUI(eID.hud);
			return;
		}

		OpenGUI(eID.garage);
		// The notice shows once for each version the player has not seen yet.
		if (newVersionInfoGUI != null && PlayerPrefs.GetString("Version", string.Empty) != Application.version)
		{
			PlayerPrefs.SetString("Version", Application.version);
			OpenGUI(eID.newversion);
		}
	}

	public HUD GetHUD()
	{
		if (hud != null && hud.isShown)
			return hud;
		return null;
	}

	public MeshRenderer GetHUDHelmet()
	{
		return hud != null ? hud.helmet : null;
	}

	public MeshRenderer GetHUDHelmetBroken()
	{
		return hud != null ? hud.helmetBroken : null;
	}

	/// <summary>
	/// Inits and shows the screen of that id. Blank navigation takes the screen's usual way back and
	/// forward; none means no way there.
	/// </summary>
	public void OpenGUI(eID id, eID back = eID.Blank, eID next = eID.Blank)
	{
		Debug.Log("OPEN GUI - " + id);
		GUI_Base gui = null;
		IEnumerator show = null;
		switch (id)
		{
		case eID.garage:
			TopBarGUI.activeGUIID = id;
			garageGUI.Init();
			gui = garageGUI;
			show = garageGUI.Show();
			break;
		case eID.gm_select:
			gameModeSelectorGUI.Init();
			gui = gameModeSelectorGUI;
			show = gameModeSelectorGUI.Show();
			if (back == eID.Blank) back = eID.garage;
			break;
		case eID.mission_frommenu:
			missionGUI.Init(false, 0, id);
			gui = missionGUI;
			show = missionGUI.Show();
			if (back == eID.Blank) back = eID.garage;
			break;
		case eID.mission_results:
			missionGUI.Init(true, 1, id);
			gui = missionGUI;
			show = missionGUI.Show();
			if (next == eID.Blank) next = eID.results;
			break;
		case eID.mission_fromresults:
		case eID.menu_fromshop_toresults:
			missionGUI.Init(false, 2, id);
			gui = missionGUI;
			show = missionGUI.Show();
			if (back == eID.Blank) back = eID.results;
			if (next == eID.Blank) next = eID.results;
			break;
		case eID.mission_levelup:
			missionLevelUpGUI.Init();
			gui = missionLevelUpGUI;
			show = missionLevelUpGUI.Show();
			break;
		case eID.shop:
			buyPremiumGUI.Init();
			gui = buyPremiumGUI;
			show = buyPremiumGUI.Show();
			if (back == eID.Blank) back = TopBarGUI.activeGUIID;
			break;
		case eID.outofenergy:
			popupGUI.Init(0, Localization.Localize("POPUP_outofenergy"));
			gui = popupGUI;
			show = popupGUI.Show();
			if (back == eID.Blank) back = eID.gm_select;
			break;
		case eID.credits:
			creditsGUI.Init();
			gui = creditsGUI;
			show = creditsGUI.Show();
			if (back == eID.Blank) back = eID.garage;
			break;
		case eID.newversion:
			gui = newVersionInfoGUI;
			show = newVersionInfoGUI.Show();
			break;
		case eID.newbike:
			BikeData bike = User.GetBikeUnlockedOnLevel(User.MissionLevel);
			newBikeGUI.Init(bike.BikeType, string.Format(Localization.Localize("NEWBIKE_desc"), bike.Name));
			gui = newBikeGUI;
			show = newBikeGUI.Show();
			break;
		case eID.multiplayer:
			multiplayerVersusGUI.Init();
			gui = multiplayerVersusGUI;
			show = multiplayerVersusGUI.Show();
			if (back == eID.Blank) back = eID.garage;
			break;
		case eID.hud:
			hud.Init();
			gui = hud;
			show = hud.Show();
			break;
		case eID.pause:
			pauseGUI.Init();
			gui = pauseGUI;
			show = pauseGUI.Show();
			if (next == eID.Blank) next = eID.hud;
			break;
		case eID.results:
			resultsGUI.Init(false);
			gui = resultsGUI;
			show = resultsGUI.Show();
			break;
		case eID.multiplayer_results:
			resultsGUI.Init(true);
			gui = resultsGUI;
			show = resultsGUI.Show();
			break;
		default:
			return;
		}

		gui.SetNavigation(back == eID.Blank ? eID.none : back, next == eID.Blank ? eID.none : next);

		if (gui.needTopBar)
			ShowTopBarGUI();
		else if (!gui.isPopup)
			HideTopBarGUI();

		if (gui.needBlackBG)
			ShowBlackBgGUI();
		else if (!gui.isPopup)
			StartCoroutine(HideBlackBgGUI());

		StartCoroutine(ShowGUI(gui, show));
	}

	/// <summary>
	/// A screen still shown but no longer in guis is sliding out: CloseGUI takes it out first.
	/// </summary>
	bool IsSlidingOut(GUI_Base gui)
	{
		return gui != null && gui != topBarGUI && gui.isShown && !guis.Contains(gui);
	}

	/// <summary>
	/// Puts the screen on top of the stack and shows it, unless it is already shown: a screen's Show
	/// hides it first, and the base Show then leaves a shown screen as it is. A screen opened again
	/// while it slides out waits for the end of its slide-out.
	/// </summary>
	IEnumerator ShowGUI(GUI_Base gui, IEnumerator show)
	{
		while (IsSlidingOut(gui))
			yield return 0;
		guis.Remove(gui);
		guis.Add(gui);
		if (!gui.isShown)
			yield return StartCoroutine(show);
	}

	public void CloseGUI(GUI_Base gui)
	{
		if (gui == null)
			return;
		Debug.Log("CLOSE GUI - " + gui.name);
		guis.Remove(gui);
		StartCoroutine(gui.Hide());
	}

	public void HandleNavigationBack(GUI_Base gui)
	{
		CloseGUI(gui);
		if (gui.backToMenu != eID.none && gui.backToMenu != eID.Blank)
			OpenGUI(gui.backToMenu);
		// A level-up that unlocks a bike offers it once the level-up screen is left.
		if (gui is MissionLevelUpGUI && User.GetBikeUnlockedOnLevel(User.MissionLevel) != null)
			OpenGUI(eID.newbike);
	}

	public void HandleNavigationNext(GUI_Base gui)
	{
		CloseGUI(gui);
		if (gui.continueToMenu != eID.none && gui.continueToMenu != eID.Blank)
			OpenGUI(gui.continueToMenu);
	}

	public void ShowTopBarGUI()
	{
		if (topBarGUI == null || topBarGUI.isShown)
			return;
		StartCoroutine(topBarGUI.Show());
	}

	public void HideTopBarGUI()
	{
		if (topBarGUI == null)
			return;
		StartCoroutine(topBarGUI.Hide());
	}

	public void ShowBlackBgGUI()
	{
		if (blackBg != null)
			blackBg.SetActive(true);
	}

	public IEnumerator HideBlackBgGUI()
	{
		if (blackBg != null)
			blackBg.SetActive(false);
		yield break;
	}

	public IEnumerator ShowPopupGUI(int type, string desc)
	{
		popupGUI.Init(type, desc);
		popupGUI.SetNavigation(eID.none, eID.none);
		yield return StartCoroutine(ShowGUI(popupGUI, popupGUI.Show()));
	}

	/// <summary>
	/// Closes the popup and opens the screen it leads back to, if it has one. The game-mode
	/// suggestion closes through here too: while it is still on screen, its answer has already
	/// closed it, and a popup that the answer opened stays.
	/// </summary>
	public IEnumerator ClosePopupGUI()
	{
		if (gameModeGUI != null && gameModeGUI.isShown)
			yield break;
		guis.Remove(popupGUI);
		yield return StartCoroutine(popupGUI.Hide());
		if (popupGUI.backToMenu != eID.none && popupGUI.backToMenu != eID.Blank)
		{
			eID back = popupGUI.backToMenu;
			popupGUI.SetNavigation(eID.none, eID.none);
			OpenGUI(back);
		}
	}

	public IEnumerator ShowYesNoGUI(string desc, string btnYes, string btnNo, System.Action actionYes, System.Action actionNo)
	{
		yesNoGUI.Init(desc, btnYes, btnNo, actionYes, actionNo);
		yield return StartCoroutine(ShowGUI(yesNoGUI, yesNoGUI.Show()));
	}

	public IEnumerator CloseYesNoGUI()
	{
		guis.Remove(yesNoGUI);
		yield return StartCoroutine(yesNoGUI.Hide());
	}

	public IEnumerator ShowGameModeGUI(System.Action oneWay, System.Action twoWay)
	{
		gameModeGUI.Init(oneWay, twoWay);
		yield return StartCoroutine(ShowGUI(gameModeGUI, gameModeGUI.Show()));
	}

	public IEnumerator CloseGameModeGUI()
	{
		guis.Remove(gameModeGUI);
		yield return StartCoroutine(gameModeGUI.Hide());
	}

	public IEnumerator CloseNewBikeGUI()
	{
		guis.Remove(newBikeGUI);
		yield return StartCoroutine(newBikeGUI.Hide());
	}

	/// <summary>
	/// Hides every open screen and the backdrop; the top bar too when asked.
	/// </summary>
	public IEnumerator CloseAll(bool includeTopBar = false)
	{
		List<GUI_Base> open = new List<GUI_Base>(guis);
		guis.Clear();
		foreach (GUI_Base gui in open)
			yield return StartCoroutine(gui.Hide());
		yield return StartCoroutine(HideBlackBgGUI());
		if (includeTopBar)
			HideTopBarGUI();
	}

	/// <summary>
	/// Moves the shine onto the button and plays it once.
	/// </summary>
	public void PlayFX_YellowButtonShine(Transform button)
	{
		if (fxYellowButtonShine == null || button == null)
			return;
		Vector3 pos = button.position;
		pos.z -= 1;
		fxYellowButtonShine.transform.position = pos;
		fxYellowButtonShine.gameObject.SetActive(true);
		fxYellowButtonShine.StartEffect();
	}
}
