/*
 * Moves a UI object's local x from its position at Awake, using one of three modes checked in
 * priority order. The first mode scales x by the screen aspect factor, and the other two pin the
 * object to the left or right edge of the screen. The layout runs on Awake and OnEnable, and other
 * code can call it again.
 */
using UnityEngine;

public class GUI_Aligner : MonoBehaviour
{
    public bool isRelativeAlign = true;
    public bool isSideAlign_left = false;
    public bool isSideAlign_right = false;

    /// <summary>
    /// This is captured once, so repeated layout calls start from the same base and do not
    /// compound.
    /// </summary>
    Vector3 startPosition;
    
    void Awake ()
    {
        startPosition = transform.localPosition;
        OnGUILayoutChanged();
	}

    void OnEnable ()
    {
        OnGUILayoutChanged();
	}

    public void OnGUILayoutChanged()
    {
        // When isRelativeAlign is true, both side flags are ignored. When all three flags are
        // false, the position is left alone.
        if (isRelativeAlign)
        {
            var pos = startPosition;
            float ratio = Game.GetScreenAspectScale();
            // The aspect factor is capped at 2, so a start x of 100 moves to at most 200.
            ratio = Mathf.Min(ratio, 2.0f);
            pos.x *= ratio;
            transform.localPosition = pos;
        }
        else if (isSideAlign_left)
        {
            var pos = startPosition;
            float half = Game.GetScreenWidth() / 2.0f;
            // With a start x of -600, a width of 1334 (half 667) gives -667 + 67 = -600, and a
            // width of 1600 gives -800 + 67 = -733.
            pos.x = -half + (pos.x + 667.0f);
            transform.localPosition = pos;
        }
        else if (isSideAlign_right)
        {
            var pos = startPosition;
            float half = Game.GetScreenWidth() / 2.0f;
            // This mirrors the left case. The distance from 667 is measured back from the right
            // edge.
            pos.x = half - (667.0f - pos.x);
            transform.localPosition = pos;
        }
    }
}
