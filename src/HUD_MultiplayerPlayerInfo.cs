using System.Collections;
using UnityEngine;

#region HUD_MultiplayerPlayerInfo
/// <summary>
/// HUD multiplayer player info.
/// </summary>
public class HUD_MultiplayerPlayerInfo : MonoBehaviour
{
    /// <summary>
    /// Player in progress.
    /// </summary>
    public GameObject goIngame;

    /// <summary>
    /// Player finish container.
    /// </summary>
    public GameObject goFinished;

    /// <summary>
    /// The distance title.
    /// </summary>
    public TextMesh txt_distance;

    /// <summary>
    /// The time title.
    /// </summary>
    public TextMesh txt_time;

    /// <summary>
    /// The first place icon.
    /// </summary>
    public GameObject goFirst;

    /// <summary>
    /// The second place icon.
    /// </summary>
    public GameObject goSecond;

    /// <summary>
    /// The player picture.
    /// </summary>
    public MeshRenderer pic_player;

    /// <summary>
    /// The first pos.
    /// </summary>
    public Transform trPosFirst;

    /// <summary>
    /// The second pos.
    /// </summary>
    public Transform trPosSecond;

    /// <summary>
    /// The is first last.
    /// </summary>
    private bool isFirstLast = true;
    #endregion

    #region Public methods
    /// <summary>
    /// Init the specified info.
    /// </summary>
    public void Init(MultiplayerVersusGUI.MultiplayerPlayerInfo info)
    {
        // A null picture leaves whatever texture the renderer already had, so a reused slot can
        // still show the previous player's face.
        if (info.pic != null)
        {
            // Writing through .material gives this renderer its own material instance, so other
            // renderers sharing the asset are not retinted.
            pic_player.material.mainTexture = info.pic;
        }
    }
    /// <summary>
    /// Updates the stats.
    /// </summary>
    public void UpdateStats(int distance, float time, bool isFinished, bool isFirst, bool isMe)
    {
        // Update title
        txt_distance.SetText(isMe ? distance + " m" : string.Empty);
        // Time is shown for both racers, while distance shows only for the local player and is
        // blanked for the opponent.
        txt_time.SetText(Util.GetFormattedTime(time));

        // Player or finished
        goIngame.SetActive(!isFinished);
        // Exactly one of the two containers is active, so the in-race and finished views never
        // overlap.
        goFinished.SetActive(isFinished);
        goFirst.SetActive(isFirst);
        goSecond.SetActive(!isFirst);
        if (isFirst != isFirstLast)
            StartCoroutine(MoveToPlace(isFirst));

        // Save first face
        isFirstLast = isFirst;
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Moves to place.
    /// </summary>
    private IEnumerator MoveToPlace(bool isFirst)
    {
        // Position
        Vector3 startPos = transform.position;
        // Only y changes, so the entry keeps its horizontal place and slides to the first or
        // second row height.
        Vector3 endPos = startPos;
        endPos.y = isFirst ? trPosFirst.position.y : trPosSecond.position.y;
        StartCoroutine(GUIAnimation.PlayAnim(gameObject, startPos, endPos, 20.0f));

        // Scale
        Vector3 startScale = transform.localScale;
        // The racer in second place is drawn at 80% size, and the leader at full size.
        Vector3 endScale = isFirst ? Vector3.one : new Vector3(0.8f, 0.8f, 0.8f);
        StartCoroutine(GUIAnimation.PlayScale(gameObject, startScale, endScale, 20.0f));
        // Both animations run as their own coroutines, so this one ends at once without waiting
        // for them.
        yield break;
    }
    #endregion
}
