/*
 * Runs the mission screen: the level ring, up to three mission rows, a bottom panel and back/next
 * buttons. The caller first runs Init(needAnim, type, id) to set the mode and buttons. Show then
 * lays out rows through the parameterless Init, waits for the base slide-in, and plays Actualize.
 * Actualize counts each row from its pre-match value to its current one. When a level-up is
 * pending, it instead fills the rows and hands over to the level-up screen. Update turns taps
 * reported by GUI2D into skip, next and back actions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionGUI : GUI_Base
{
    [Space(20)]
    public MissionElement[] missions;
    public MissionLevelInfo levelInfo;

    [Space(20)]
    public Transform btn_next;
    public Transform btn_back;

    [Space(20)]
    public Transform goBottom;


    private bool needAnim;
    private int type;

    public void Init ( bool needAnim, int type, GUI2D.eID id )
    {
        TopBarGUI.activeGUIID = id;

        this.needAnim = needAnim;
        this.type = type;

        // Types 0 and 2 show back. Only type 2 shows next here; Show reveals next for type 1 too,
        // once the animations end.
        btn_back.gameObject.SetActive ( type == 0 || type == 2 );
        btn_next.gameObject.SetActive ( type == 2 );

        SoundManager.Instance.PlayMusic(true);
        SoundManager.Instance.StopAmbient();
    }

    protected override void Update()
    {
        base.Update();

        // The tapped transform is matched against each button. Slots 0 to 2 are always indexed, so
        // missions must hold at least three rows.
        if (GUI2D.Instance.tappedObject != null)
        {
            if (GUI2D.Instance.tappedObject == missions[0].btn_skip)
            {
                OnBtnSkip(0);
            }
            else if (GUI2D.Instance.tappedObject == missions[1].btn_skip)
            {
                OnBtnSkip(1);
            }
            else if (GUI2D.Instance.tappedObject == missions[2].btn_skip)
            {
                OnBtnSkip(2);
            }
            else if (GUI2D.Instance.tappedObject == btn_next)
            {
                OnBtnNext();
            }
            else if (GUI2D.Instance.tappedObject == btn_back)
            {
                StartCoroutine(OnBtnClose());
            }
        }
    }

    /// <summary>
    /// Parks the bottom panel 10000 units down so AnimateBottom can slide it in. With needAnim,
    /// rows show the pre-match snapshot until Actualize counts them up. Without it, they show the
    /// current state and the panel slides in now. Rows past the level's mission count are hidden.
    /// </summary>
    public void Init()
    {
        Vector3 bottomPos = goBottom.localPosition;
        bottomPos.y = -10000;
        goBottom.localPosition = bottomPos;

        if (needAnim)
        {
            levelInfo.SetToBeforeMatch();

            MissionSystem.Level lvl = MissionSystem.GetLevel(MissionSystem.levelBeforeMatch);

            for (int i = 0; i < missions.Length; i++)
            {
                if (i < lvl.missions.Count)
                {
                    missions[i].gameObject.SetActive(true);
                    missions[i].SetToBeforeMatch(lvl.missions[i], i);
                }
                else
                {
                    missions[i].gameObject.SetActive(false);
                }
            }

        }
        else
        {
            levelInfo.SetToAfterMatch();

            MissionSystem.Level lvl = MissionSystem.GetActualLevel();

            for (int i = 0; i < missions.Length; i++)
            {
                if (i < lvl.missions.Count)
                {
                    missions[i].gameObject.SetActive(true);
                    // The last argument is true only when the mission was not already finished at
                    // the current level before the match, which makes the row play its completion
                    // effect.
                    missions[i].SetToAfterMatch(lvl.missions[i], MissionSystem.missionParams[i], MissionSystem.IsMissionFinished(i), !MissionSystem.IsMissionFinishedBeforeMatch(User.MissionLevel, i));
                }
                else
                {
                    missions[i].gameObject.SetActive(false);
                }
            }

            // Started on GUI2D.Instance because Show deactivates this object before calling Init,
            // and Unity cannot start a coroutine on an inactive object.
            GUI2D.Instance.StartCoroutine(AnimateBottom());
        }
    }

    /// <summary>
    /// Does nothing once the panel is at or above y 0, so a repeat call is harmless. The panel
    /// rises from -300 to 0 in about 0.5 s (t grows by twice the scaled frame time), so the first
    /// frame jumps from the -10000 parking spot to near -300.
    /// </summary>
    private IEnumerator AnimateBottom ()
    {
        Vector3 pos = goBottom.localPosition;
        if (pos.y >= 0)
            yield break;

        float t = 0;
        while ( t < 1 )
        {
            t += Time.deltaTime * 2;
            pos.y = Util.Sinerp ( -300, 00, Mathf.Clamp01 ( t ) );

            if (goBottom != null)
            {
                goBottom.localPosition = pos;
            }

            yield return 0;
        }
    }

    private IEnumerator Actualize()
    {
        yield return new WaitForSeconds(0.5f);

        // Level-up path. The ring fills to 1 in parallel, while each mission not finished before
        // the match counts up to its target, one at a time because each Animate is awaited. The
        // screen then closes and opens the level-up screen, whose return target depends on whether
        // this screen came from the results.
        if (MissionSystem.needToHandleLevelUp)
        {
            StartCoroutine(levelInfo.AnimateProgress(MissionSystem.progressBeforeMatch, 1));

            MissionSystem.Level lvl = MissionSystem.GetLevel(MissionSystem.levelBeforeMatch);
            for (int i = 0; i < missions.Length; i++)
            {
                if (i < lvl.missions.Count)
                {
                    missions[i].gameObject.SetActive(true);
                    if (!MissionSystem.IsMissionFinishedBeforeMatch(MissionSystem.levelBeforeMatch, i))
                    {
                        yield return StartCoroutine(missions[i].Animate(MissionSystem.missionParamsBeforeMatch[i], lvl.missions[i].paramReach, lvl.missions[i].paramReach));
                        missions[i].SetToAfterMatch(lvl.missions[i], 1, true, false);
                    }

                }
                else
                {
                    missions[i].gameObject.SetActive(false);
                }
            }

            MissionSystem.needToHandleLevelUp = false;
            GUI2D.Instance.CloseGUI(this);

            GUI2D.Instance.OpenGUI(GUI2D.eID.mission_levelup, continueToMenu == GUI2D.eID.results ? GUI2D.eID.mission_fromresults : GUI2D.eID.mission_frommenu, GUI2D.eID.none);
        }
        else if (needAnim)
        {
            // Normal path. The ring eases from pre-match to current progress while rows count up
            // in turn. Each row is then redrawn in its final state, which plays the effect when it
            // is newly completed.
            StartCoroutine(levelInfo.AnimateProgress(MissionSystem.progressBeforeMatch, MissionSystem.GetActualLevelProgress()));

            MissionSystem.Level lvl = MissionSystem.GetActualLevel();

            for (int i = 0; i < missions.Length; i++)
            {
                if (i < lvl.missions.Count)
                {
                    missions[i].gameObject.SetActive(true);
                    yield return StartCoroutine(missions[i].Animate(MissionSystem.missionParamsBeforeMatch[i], MissionSystem.missionParams[i], lvl.missions[i].paramReach));

                    missions[i].SetToAfterMatch(lvl.missions[i], MissionSystem.missionParams[i], MissionSystem.IsMissionFinished(i), !MissionSystem.IsMissionFinishedBeforeMatch(User.MissionLevel, i));
                }
                else
                {
                    missions[i].gameObject.SetActive(false);
                }
            }
        }

        // Every path, the level-up one included, reaches this point. The panel slides in, and rows
        // are redrawn from the current level with isCompletedNow false, so no effect replays.
        GUI2D.Instance.StartCoroutine(AnimateBottom());

        levelInfo.SetToAfterMatch();
        MissionSystem.Level actualLevel = MissionSystem.GetActualLevel();
        for (int i = 0; i < missions.Length; i++)
        {
            if (i < actualLevel.missions.Count)
            {
                missions[i].gameObject.SetActive(true);
                missions[i].SetToAfterMatch(actualLevel.missions[i], MissionSystem.missionParams[i], MissionSystem.IsMissionFinished(i), false);
            }
            else
            {
                missions[i].gameObject.SetActive(false);
            }
        }

        MissionSystem.needToHandleLevelUp = false;
    }

    public IEnumerator Show()
    {
        // The screen is hidden and moved 10000 units aside before Init, so the layout is built out
        // of view.
        gameObject.SetActive(false);

        Vector3 pos = transform.position;
        pos.x = 10000;
        transform.position = pos;

        Init();

        if (btn_back.gameObject.activeSelf)
        {
            // Escape maps to close only when the back button is visible.
            OnEscapePressed = OnBtnClose;
        }

        yield return GUI2D.Instance.StartCoroutine(base.Show());

        yield return StartCoroutine(Actualize());

        // Next appears only after Actualize finishes, so it cannot be pressed mid-count.
        btn_next.gameObject.SetActive(type == 1 || type == 2);
    }



    /// <summary>
    /// Asks for confirmation at the current skip price. On yes, SkipMission(idx) decides the
    /// outcome. On success, an analytics event is sent with Level_Idx such as "4_1" for level 4,
    /// slot 1. OnMatchFinished is called when no HUD exists, and the row effect plays unless a
    /// level-up is now pending. Actualize then reruns. On failure, the player is offered the shop,
    /// with a return target based on continueToMenu.
    /// </summary>
    private void OnBtnSkip ( int idx )
    {
        GUI2D.Instance.PlayFX_YellowButtonShine ( missions[idx].btn_skip );

        GUI2D.Instance.StartCoroutine(GUI2D.Instance.ShowYesNoGUI(string.Format(Localization.Localize("POPUP_skip_mission"), Util.FormatCash(MissionSystem.GetSkipPrice(User.MissionLevel))), Localization.Localize("BUTTON_skip"), Localization.Localize("BUTTON_cancel"), () =>
        {
            if (MissionSystem.SkipMission(idx))
            {
                Dictionary<string, string> eventParams = new Dictionary<string, string>();
                eventParams.Add("Level_Idx", User.MissionLevel.ToString() + "_" + idx.ToString());
                PluginManager.analytics.TrackEvent(eEvent.SkipMission, eventParams);
                if (GUI2D.Instance.GetHUD() == null)
                {
                    MissionSystem.OnMatchFinished();
                }
                if (!MissionSystem.needToHandleLevelUp)
                {
                    missions[idx].PlayEffect();
                }

                GUI2D.Instance.StartCoroutine(Actualize());
            }
            else
            {
                GUI2D.Instance.StartCoroutine(GUI2D.Instance.ShowYesNoGUI(Localization.Localize("POPUP_not_enough_money"), Localization.Localize("BUTTON_yes"), Localization.Localize("BUTTON_no"), () =>
                {
                    GUI2D.Instance.CloseGUI(this);
                    GUI2D.Instance.OpenGUI(GUI2D.eID.shop, continueToMenu == GUI2D.eID.results ? GUI2D.eID.menu_fromshop_toresults : GUI2D.eID.mission_frommenu, GUI2D.eID.none);
                }, null));
            }
        }, null));


    }

    private void OnBtnNext ()
    {
        SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01, 1);
        GUI2D.Instance.HandleNavigationNext(this);
    }
	
	/// <summary>
	/// A coroutine so it can serve as OnEscapePressed as well as being started from Update.
	/// </summary>
	private IEnumerator OnBtnClose ()
	{
        SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02, 1);
        GUI2D.Instance.HandleNavigationBack(this);
        yield break;
	}

}
