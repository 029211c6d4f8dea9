/*
 * Drives one mission row: title, current and target values, a progress bar with a lens marker, an
 * in-progress or completed state, and a skip button with its price. MissionGUI fills the row
 * either from the pre-match snapshot (SetToBeforeMatch) or from the current state
 * (SetToAfterMatch). Animate then counts the displayed value between them. Both setters store the
 * mission that Animate and SetProgress read, so one setter must run first.
 */
using UnityEngine;
using System.Collections;

public class MissionElement : MonoBehaviour
{
    private const float SPEED = 1f;

    public GameObject goInProgress;
    public GameObject goCompleted;
    public TextMesh txt_title;
    public TextMesh txt_progress;
	public TextMesh txt_progress_max;
    public Transform btn_skip;
    public TextMesh txt_skip_price;
    public Progressbar pb_progress;
    public Transform pb_progress_lens;

    private MissionSystem.Mission mission;
    private int titleWidth = 500;
    private int titleHeight = 60;
    private float maxCharSize = 4.7f;

    public void SetToBeforeMatch ( MissionSystem.Mission mission, int idx )
    {
        this.mission = mission;
        bool isCompleted = MissionSystem.IsMissionFinishedBeforeMatch( MissionSystem.levelBeforeMatch, idx );

        goInProgress.SetActive ( !isCompleted );
        goCompleted.SetActive ( isCompleted );
        txt_title.SetText ( mission.ToString() );
        
        // The skip button stays hidden in the snapshot view, so it cannot be tapped before the
        // counting animation.
        btn_skip.gameObject.SetActive ( false );
        txt_skip_price.SetText ( "$" + Util.FormatCash ( MissionSystem.GetSkipPrice ( MissionSystem.levelBeforeMatch ) ) );
        SetProgress( MissionSystem.missionParamsBeforeMatch[idx], mission.paramReach, false );

        Debug.Log ( "BEFORE MATCH - " + mission.ToString() + " " + MissionSystem.missionParamsBeforeMatch[idx] );

    }

    public void SetToAfterMatch ( MissionSystem.Mission mission, float progress, bool isCompleted, bool isCompletedNow )
    {
        this.mission = mission;

		Debug.Log ( "SET AFTER - " + mission.ToString() + " " + ( isCompleted && isCompletedNow ) );

        // The completion animation and sound play only for a mission that is finished now and was
        // not finished before. isCompleted alone only switches the visible state.
        if (isCompleted && isCompletedNow)
        {
            PlayEffect();
        }
        goInProgress.SetActive ( !isCompleted );
        goCompleted.SetActive ( isCompleted );
        txt_title.SetText ( mission.ToString() );
		SetProgress( progress, mission.paramReach, false );
        txt_skip_price.SetText ( "$" + Util.FormatCash ( MissionSystem.GetSkipPrice ( User.MissionLevel ) ) );
        btn_skip.gameObject.SetActive ( mission.type != MissionSystem.Mission.eType.nomission );
    }

    public void PlayEffect()
    {
        if (this == null || this.gameObject == null)
            return;

        Animation animation = this.GetComponent<Animation>();
        if (animation == null)
            return;

        animation.Play();

        SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Menu_Mission_Complete_01, 1);
    }

    public IEnumerator Animate ( float progressFrom, float progressTo , float maxProgress)
    {
        // With no change to show, the skip button returns only for an unfinished mission that is
        // not of type nomission. The bar keeps what the setter drew.
        if (Mathf.Approximately(progressFrom, progressTo))
        {
            if (progressTo < maxProgress && btn_skip != null)
            {
                btn_skip.gameObject.SetActive ( mission.type != MissionSystem.Mission.eType.nomission );
            }
            yield break;
        }
        btn_skip.gameObject.SetActive ( false );

        SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Progress_01, 11);

        float t = 0;
        // t advances with scaled Time.deltaTime at SPEED 1, so the count takes about one second.
        // The skip button stays hidden until it ends.
        while ( t < 1 )
        {
            t += SPEED * Time.deltaTime;
			float p = Mathf.Lerp(progressFrom, progressTo, t);
			SetProgress ( p, maxProgress, true );
            yield return 0;
        }

        btn_skip.gameObject.SetActive ( mission.type != MissionSystem.Mission.eType.nomission );
    }

    private void SetProgress ( float progress, float maxProgress, bool isAnimating )
    {
		txt_progress.SetText ( mission.ToStringParam ( progress ) );
		txt_progress_max.SetText ( mission.ToStringParam ( maxProgress ) );

		pb_progress.SetProgress ( progress / maxProgress );

        Vector3 pos = pb_progress_lens.localPosition;
        if ( progress > 0 )
        {
            // The lens tracks the bar across local x -280..280. For 3 of 4, the fraction 0.75
            // gives 140, and the +20 below makes 160. Mathf.Lerp clamps, so going past the target
            // stops at 300.
            pos.x = Mathf.Lerp ( -280, 280, progress / maxProgress );
        }
        else
        {
            // Zero or negative progress parks the lens far to the side instead of at the bar's
            // start.
            pos.x = 10000;
        }
        pb_progress_lens.localPosition = pos + Vector3.right * 20;
    }

    public void DisableSkip ()
    {
        btn_skip.gameObject.SetActive ( false );
    }
}
