/*
 * Drives the level panel: the 1-based level number, the level's cash reward (plus a line when a
 * bike unlocks at that level) and a circular progress ring with a lens moving around it. The two
 * setters read the pre-match snapshot or the current state. AnimateProgress eases between two
 * progress values.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MissionLevelInfo : MonoBehaviour
{
    private const float SPEED = 0.3f;

    public TextMesh txt_level;
    public MeshRenderer rend_progress;
    public Transform progress_lens;

    public TextMesh txt_reward_cash;

    private float newProgress;

    public void SetToBeforeMatch ()
    {
        txt_level.text = "" + (MissionSystem.levelBeforeMatch + 1);

        string cashText = string.Empty;
        cashText += "$" + Util.FormatCash(MissionSystem.GetLevel(MissionSystem.levelBeforeMatch).cashReward);
        BikeData unlockedBike = User.GetBikeUnlockedOnLevel(MissionSystem.levelBeforeMatch);
        if (unlockedBike != null)
        {
            cashText += "\n" + Localization.Localize("MISSIONLEVEL_new_bike");
        }

        txt_reward_cash.SetText(cashText);

        SetProgress(MissionSystem.progressBeforeMatch);
    }

    public void SetToAfterMatch ()
    {
        txt_level.text = "" + (User.MissionLevel+1);

        string cashText = string.Empty;
        cashText += "$" + Util.FormatCash(MissionSystem.GetActualLevel().cashReward);
        BikeData unlockedBike = User.GetBikeUnlockedOnLevel(User.MissionLevel);
        if (unlockedBike != null)
        {
            cashText += "\n" + Localization.Localize("MISSIONLEVEL_new_bike");
        }

        txt_reward_cash.SetText(cashText);

        SetProgress(MissionSystem.GetActualLevelProgress());
    }

    public IEnumerator AnimateProgress ( float from, float to )
    {
        float t = 0;
        while ( t < 1 )
        {
            // SPEED 0.3 with scaled Time.deltaTime makes the ease last about 3.3 s. t is not
            // clamped, so the last frame hands Util.Sinerp a value slightly above 1.
            t += SPEED * Time.deltaTime;
            float p = Util.Sinerp(from, to, t);
            SetProgress(p);
            yield return 0;
        }
    }

    /// <summary>
    /// Takes progress from 0 to 1. The material's _Alpha gets 1 - progress. The lens sits on a
    /// 92-unit circle centred 20 left of and 12 below the ring, starting at the top and turning
    /// counter-clockwise. At 0.25, up rotates 90 degrees to (-92, 0).
    /// </summary>
    private void SetProgress ( float progress )
    {
        rend_progress.material.SetFloat ( "_Alpha", 1 - progress );

        float rotationRadius = 92;
        Vector3 circlePos = Quaternion.Euler ( 0, 0, 360 * progress ) * Vector3.up * rotationRadius;
        Vector3 basePos = rend_progress.transform.localPosition;
        basePos.x -= 20;
        basePos.y -= 12;
        Vector3 lensPos = progress_lens.localPosition;
        lensPos.x = basePos.x + circlePos.x;
        lensPos.y = basePos.y + circlePos.y;
        progress_lens.localPosition = lensPos;
    }

}
