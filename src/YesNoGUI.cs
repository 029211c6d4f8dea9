/*
 * A confirmation pop-up: Init sets the three texts and the two callbacks, then Show opens it.
 * Update polls the object GUI2D reports as tapped, and a hit on either button starts a coroutine.
 * That coroutine shines the button, waits 0.15 seconds, plays a sound, waits for GUI2D to close
 * the pop-up and only then runs the matching callback. Escape is routed to the No path.
 */
using UnityEngine;
using System.Collections;

public class YesNoGUI: GUI_Base {
	
	[Space(20f)]
	public Transform btn_ok;
	public Transform btn_cancel;

	[Space(10f)]
	public TextMesh txt_desc;
	public TextMesh txt_yes;
	public TextMesh txt_no;

	/// <summary>
	/// Either callback may be null, in which case its button only closes the pop-up.
	/// </summary>
	System.Action actionYes;
	System.Action actionNo;
	
	public void Init(string desc, string btnYes, string btnNo, System.Action actionYes, System.Action actionNo) {
		txt_desc.SetText (desc);
		txt_yes.SetText (btnYes);
		txt_no.SetText (btnNo);
		this.actionYes = actionYes;
		this.actionNo = actionNo;
	}

	protected override void Update ()
	{
		base.Update ();
		
		// The coroutines run on GUI2D.Instance, so they keep going even if this pop-up is
		// deactivated while it closes.
		if (GUI2D.Instance.tappedObject != null) {
			if (GUI2D.Instance.tappedObject == btn_ok) {
				GUI2D.Instance.StartCoroutine(OnButtonYesIE());
			} else if (GUI2D.Instance.tappedObject == btn_cancel) {
				GUI2D.Instance.StartCoroutine(OnButtonNoIE());
			}
		}
	}
	
	public IEnumerator Show() {
		// The pop-up starts inactive and moved to y 10000 before the base Show runs.
		gameObject.SetActive(false);
		Vector3 pos = transform.position;
		pos.y = 10000f;
		transform.position = pos;

		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_PopUp);
		// Escape behaves like the cancel button.
		OnEscapePressed = OnButtonNoIE;

		yield return GUI2D.Instance.StartCoroutine (base.Show());
	}
	
	IEnumerator OnButtonYesIE() {
		GUI2D.Instance.PlayFX_YellowButtonShine (btn_ok);
		yield return new WaitForSeconds(0.15f);
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
		yield return GUI2D.Instance.StartCoroutine(GUI2D.Instance.CloseYesNoGUI());

		// The callback fires only after CloseYesNoGUI has finished.
		if (actionYes != null)
			actionYes();
	}
	
	IEnumerator OnButtonNoIE() {
		GUI2D.Instance.PlayFX_YellowButtonShine (btn_cancel);
		yield return new WaitForSeconds(0.15f);
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02);
		yield return GUI2D.Instance.StartCoroutine(GUI2D.Instance.CloseYesNoGUI());
		
		if (actionNo != null)
			actionNo();
	}
	
}
