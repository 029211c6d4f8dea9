/*
 * Base behaviour for a menu screen or popup whose stacking and shared top bar and black background
 * are handled by GUI2D. Start optionally moves a black backdrop beside this object, tells GUI2D
 * whether the top bar and background are wanted, and records the rest positions of the animated
 * parts. Show and Hide are coroutines run on GUI2D: popups play named Animation clips, while full
 * screens slide their middle part in from the right and their bottom part up from below. Escape
 * starts OnEscapePressed only for the last GUI in GUI2D.guis, and only while IsEscEnabled returns
 * true.
 */
using UnityEngine;
using System.Collections;

public class GUI_Base : MonoBehaviour
{
    public  bool isPopup      = true;
    public  bool needMissionGUI;
    public  bool needBlackBG  = true;
    public  bool needTopBar   = true;
    
    public Animation anim;
    public Transform animComponentTop;
    public Transform animComponentMiddle;
    public Transform animComponentBottom;

    private Vector3 topPos    = Vector3.zero;
    private Vector3 bottomPos = Vector3.zero;
    private Vector3 middlePos = Vector3.zero;
    
    private float topFrom;
    private float topTo;
    
    private float bottomFrom;
    private float bottomTo;
    
    private float middleFrom;
    private float middleOutTo;
    private float middleTo;

    public Transform     btnInputEater;
    public MeshRenderer  goBtnBlack;
    [HideInInspector]
    public bool isShown         = false;
    [HideInInspector]
    public bool inputEnabled    = true;
    /// <summary>
    /// Static, so it is shared by every GUI; only AnimIn and AnimOut set it, and popup clips never
    /// change it.
    /// </summary>
    public static bool isAnimating = false;
    
    /// <summary>
    /// Update runs this as a coroutine on GUI2D when Escape is pressed while this GUI is topmost.
    /// </summary>
    public  Game.dOnIEnumerator OnEscapePressed;
    public GUI2D.eID backToMenu;
    public GUI2D.eID continueToMenu;

    public void SetNavigation(GUI2D.eID backTo = GUI2D.eID.Blank, GUI2D.eID continueTo = GUI2D.eID.Blank)
    {
        Debug.Log("NAVIGATION - " + backTo + " " + continueTo);
        this.backToMenu = backTo;
        this.continueToMenu = continueTo;
    }

	protected virtual void Start ()
	{
		if (goBtnBlack != null)
        {
            // Moving the backdrop to this object's parent makes it a sibling at z 1 in the
            // parent's space; Hide moves it back under this transform so it is deactivated
            // together with this object.
            goBtnBlack.transform.parent = this.transform.parent;
            goBtnBlack.transform.localPosition = new Vector3(0, 0, 1);
            goBtnBlack.gameObject.SetActive(false);
        }
        
        // TopBarGUI skips this so it never toggles itself. A popup that doesn't need the bar or
        // background leaves them as they are; only a full screen hides them.
        if (!(this is TopBarGUI))
        {
            if (needTopBar)
                GUI2D.Instance.ShowTopBarGUI();
            else if (!isPopup)
                GUI2D.Instance.HideTopBarGUI();

            if (needBlackBG)
                GUI2D.Instance.ShowBlackBgGUI();
            else if (!isPopup)
                GUI2D.Instance.StartCoroutine(GUI2D.Instance.HideBlackBgGUI());
        }

        if (animComponentTop != null)
        {
            topPos      = animComponentTop.localPosition;
            topFrom     = topPos.y + 250;
            topTo       = topPos.y;
        }
        
        if (animComponentMiddle != null)
        {
            middlePos   = animComponentMiddle.localPosition;
            // Entry start and exit end are the same, so the middle part leaves the way it came:
            // for x = 0 it slides from 2000 to 0 on entry and from 0 to 2000 on exit.
            middleFrom   = middlePos.x + 2000;
            middleOutTo   = middlePos.x + 2000;
            middleTo    = middlePos.x;
        }
        
        if (animComponentBottom != null)
        {
            bottomPos   = animComponentBottom.localPosition;
            // For a bottom part resting at y = -300, it enters from -550 and exits back to -550.
            bottomFrom  = bottomPos.y - 250;
            bottomTo    = bottomPos.y;
        }
    }
    
    protected virtual void Update()
    {
        // Requiring this to be the last entry in GUI2D.guis stops GUIs stacked underneath from
        // also reacting to the same key press.
        if (Input.GetKeyDown(KeyCode.Escape) && GUI2D.Instance.guis != null && GUI2D.Instance.guis.Count > 0 && GUI2D.Instance.guis[GUI2D.Instance.guis.Count-1] == this && IsEscEnabled())
        {
            GUI2D.Instance.StartCoroutine(OnEscapePressed());
        }
    }

    public IEnumerator Show()
    {
        // A second Show while already shown does nothing.
        if (isShown)
        {
            Debug.Log("isShown!!!!!!");
            yield break;
        }

        Debug.Log("SHOW - " + gameObject.name);

        // The object is hidden for a frame so ShowPopup or AnimIn can position it before it
        // appears. These coroutines are started on GUI2D because a coroutine started on this
        // object would stop when it is deactivated.
        gameObject.SetActive(false);

        yield return new WaitForEndOfFrame();
        
        isShown = true;

        if (isPopup)
            yield return GUI2D.Instance.StartCoroutine(ShowPopup());
        else
            yield return GUI2D.Instance.StartCoroutine(AnimIn());
    }

    IEnumerator ShowPopup()
    {
        Debug.Log("SHOW POPUP - " + gameObject.name);

        // Waits one frame before activating the object.
        yield return 0;

        gameObject.SetActive(true);
        
        Vector3 pos = transform.localPosition;
        // Popups are centred vertically at y 0, and x is kept.
        pos.y = 0;
        transform.localPosition = pos;

        if (anim != null)
        {
            anim.Play("GUI_Popup_Show");
            yield return new WaitForSeconds(anim.GetClip("GUI_Popup_Show").length);
        }
    }

    public IEnumerator Hide()
    {
        Debug.Log("HIDE - " + gameObject.name);
        // Calling Hide when not shown still deactivates the object, so the call always leaves it
        // hidden.
        if (!isShown)
        {
            gameObject.SetActive(false);
            yield break;
        }

        // The object is reactivated so the exit animation is visible.
        gameObject.SetActive(true);

        if (isPopup)
            yield return GUI2D.Instance.StartCoroutine(HidePopup());
        else
            yield return GUI2D.Instance.StartCoroutine(AnimOut());

        if (goBtnBlack != null)
          goBtnBlack.transform.parent = transform;

        gameObject.SetActive(false);
        
        // isShown is cleared only after the exit finishes, so a Show during the exit returns
        // early.
        isShown = false;
    }
    
    IEnumerator HidePopup()
    {
        Debug.Log("HIDE POPUP - " + gameObject.name);
        if (anim != null)
        {
            anim.Play("GUI_Popup_Hide");
            yield return new WaitForSeconds(anim.GetClip("GUI_Popup_Hide").length);
        }
    }

    public virtual IEnumerator AnimIn()
    {
        isAnimating = true;
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
        if (animComponentMiddle != null)
        {
            // Parts are parked far below for the first frame; the first loop step replaces them
            // with the positions saved in Start, which keep their original other axes.
            animComponentMiddle.transform.localPosition = Vector3.down * 10000;
            animComponentMiddle.gameObject.SetActive(true);
        }
        if (animComponentBottom != null)
        {
            animComponentBottom.transform.localPosition = Vector3.down * 10000;
            animComponentBottom.gameObject.SetActive(true);
        }
        
        float t = 0;
        while (t < 1)
        {
            // t grows by 3 per second, so the slide-in lasts about a third of a second. Clamp01
            // stops an overshoot on the last frame, and the final assignments after the loop set
            // the exact rest positions.
            t += Time.deltaTime * 3;
            
            if (animComponentMiddle != null)
            {
                middlePos.x          = Util.Sinerp(middleFrom, middleTo, Mathf.Clamp01(t));
                animComponentMiddle.localPosition   = middlePos;
            }
            
            if (animComponentBottom != null)
            {
                bottomPos.y          = Util.Sinerp(bottomFrom, bottomTo, Mathf.Clamp01(t));
                animComponentBottom.localPosition   = bottomPos;
            }
            
            yield return 0;
        }
        
        if (animComponentMiddle != null)
        {
            middlePos.x             = middleTo;
            animComponentMiddle.localPosition   = middlePos;
        }
        if (animComponentBottom != null)
        {
            bottomPos.y             = bottomTo;
            animComponentBottom.localPosition   = bottomPos;
        }
        isAnimating = false;
    }
    
    public virtual IEnumerator AnimOut()
    {
        isAnimating = true;
        Debug.Log("ANIM OUT - " + gameObject.name);
        float t = 0;
        while (t < 1)
        {
            // The exit runs faster, at about a quarter of a second. The parts are then deactivated
            // rather than snapped, and AnimIn reactivates them.
            t += Time.deltaTime * 4;
            
            if (animComponentMiddle != null)
            {
                middlePos.x          = Util.Sinerp(middleTo, middleOutTo, Mathf.Clamp01(t));
                animComponentMiddle.localPosition   = middlePos;
            }
            
            if (animComponentBottom != null)
            {
                bottomPos.y          = Util.Sinerp(bottomTo, bottomFrom, Mathf.Clamp01(t));
                animComponentBottom.localPosition   = bottomPos;
            }
            
            yield return 0;
        }
        
        if (animComponentMiddle != null)
            animComponentMiddle.gameObject.SetActive(false);
        
        if (animComponentBottom != null)
            animComponentBottom.gameObject.SetActive(false);
        isAnimating = false;
    }
    
    /// <summary>
    /// An empty hook that subclasses can override.
    /// </summary>
    public virtual void OnGUILayoutChanged()
    {

    }

    protected virtual void OnDestroy()
    {
        
    }
    
    /// <summary>
    /// By default Escape works only while this GUI is shown; subclasses can override this to narrow
    /// it.
    /// </summary>
    protected virtual bool IsEscEnabled()
    {
        return this.isShown;
    }
}
