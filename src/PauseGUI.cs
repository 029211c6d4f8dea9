/*
 * Pause screen for a match. Init fills the mission rows and switches from ambient sound to music.
 * Show records the control type and starts the ad timer, and Update reacts to taps on the continue
 * and exit buttons. Both button coroutines send a ControlModeChanged analytics event only when the
 * control type differs from the one captured in Show, so Show must run before either of them.
 * Resuming restores ambient sound and unpauses the bike, while exiting cancels the match and loads
 * level select. A fullscreen ad appears once if nothing is tapped for five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PauseGUI : GUI_Base
{

	const float AD_COUNTDOWN_TIME = 5f;

	[Space(20)]
	public MissionElement[] missions;
	public Transform btn_continue;
	public Transform btn_exit;

	eControlType initialControlType;
	
	float adCountdown;
	
	public void Init()
	{
		RefreshGUI();
		
		SoundManager.Instance.PlayMusic(true);
		SoundManager.Instance.StopAmbient();

		MissionSystem.Level level = MissionSystem.GetActualLevel();
		for(int i=0; i<missions.Length; i++)
		{
			if (i < level.missions.Count)
			{
				missions[i].gameObject.SetActive(true);
				// The last argument is true when mission i was not finished before this match;
				// rows past the level's mission count are hidden below.
				missions[i].SetToAfterMatch(level.missions[i], MissionSystem.missionParams[i], MissionSystem.IsMissionFinished(i), !MissionSystem.IsMissionFinishedBeforeMatch(User.MissionLevel, i));
				missions[i].DisableSkip();
			}
			else
			{
				missions[i].gameObject.SetActive(false);
			}
		}
	}

	void RefreshGUI()
	{
	}
	
	public IEnumerator Show()
	{
		initialControlType = User.ControlType;
		adCountdown = AD_COUNTDOWN_TIME;

		gameObject.SetActive(false);
		transform.position = Vector3.down * 10000;

		OnEscapePressed = OnButtonResumeIE;

		yield return GUI2D.Instance.StartCoroutine(base.Show());
	}
	
	protected override void Update()
	{
		base.Update();
		
		if(GUI2D.Instance.tappedObject != null) 
		{ 
			if(GUI2D.Instance.tappedObject == btn_exit) 
			{ 
				GUI2D.Instance.StartCoroutine(OnButtonGarageIE()); 
			} 
			else if(GUI2D.Instance.tappedObject == btn_continue) 
			{ 
				GUI2D.Instance.StartCoroutine(OnButtonResumeIE()); 
			}

			// Any tap, not only a tap on these two buttons, restarts the five second ad timer.
			adCountdown = AD_COUNTDOWN_TIME; 
		}


		// Update ad countdown
		adCountdown -= Time.deltaTime;
		if (adCountdown < 0.0f)
		{
			adCountdown = 99999.0f; // Make sure ad is only displayed once
			PluginManager.ads.ShowFullscreenAd();
		}
	}

	IEnumerator OnButtonGarageIE()
	{
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02, 1);

		if (initialControlType != User.ControlType)
		{
			var eventParams = new Dictionary<string, string>() { {"Mode", User.ControlType.ToString()} };
			PluginManager.analytics.TrackEvent(eEvent.ControlModeChanged, eventParams, false);
		}

		MissionSystem.OnMatchCanceled();
		Application.LoadLevel((int)GUI2D.Scenes.LevelSelect);

		yield break;
	}

	IEnumerator OnButtonResumeIE()
	{
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01, 1);

		GUI2D.Instance.HideTopBarGUI();
		HUD.needCounter = false;
		BikeController.Instance.Pause(false);

		SoundManager.Instance.PlayMusic(false);
		// TropicalStorm levels get the FACTORY ambient sound, and every other level gets NATURE.
		SoundManager.Instance.PlayAmbient((RoadGenerator.Instance.levelData.LevelType == eLevel.TropicalStorm) ? SoundManager.eAmbientType.FACTORY : SoundManager.eAmbientType.NATURE);

		if (initialControlType != User.ControlType)
		{
			var eventParams = new Dictionary<string, string>() { {"Mode", User.ControlType.ToString()} };
			PluginManager.analytics.TrackEvent(eEvent.ControlModeChanged, eventParams, false);
		}
		
		GUI2D.Instance.HandleNavigationNext(this);

		yield break;
	}
}
