/*
 * Scales a UI object's local x scale from the value it had at Awake, using the screen aspect
 * factor capped at 2. It runs on Awake and OnEnable and can be called again without compounding.
 */
using UnityEngine;

public class GUI_Scaler : MonoBehaviour
{
    Vector3 startScale;
    
    void Awake ()
    {
        startScale = transform.localScale;
        OnGUILayoutChanged();
    }

    void OnEnable ()
    {
        OnGUILayoutChanged();
    }

    public void OnGUILayoutChanged()
    {
        var scale = startScale;
        float ratio = Game.GetScreenAspectScale();
        // For example, an aspect factor of 2.5 is capped to 2, so a start x scale of 1 becomes 2.
        ratio = Mathf.Min(ratio, 2.0f);
        scale.x *= ratio;
        transform.localScale = scale;
    }
}
