/*
 * Notice panel with one OK button: tapping it or pressing escape plays the button effect and
 * sound, then asks GUI2D to navigate back from this panel. Show moves it off screen before the
 * base Show runs.
 */
using UnityEngine;
using System.Collections;

public class NewVersionInfoGUI : GUI_Base {
	#region INSPECTOR
	[Space(20)]
	public Transform btn_ok;
	#endregion
	protected override void Update()
	{
		base.Update();
        if (GUI2D.Instance.tappedObject != null && GUI2D.Instance.tappedObject == btn_ok)
        {
            GUI2D.Instance.StartCoroutine(OnButtonCloseIE());
        }
	}
	public IEnumerator Show()
	{
		gameObject.SetActive(false);
		Vector3 pos = transform.position;
		pos.y = 10000;
		transform.position = pos;
		OnEscapePressed = OnButtonCloseIE;
		yield return GUI2D.Instance.StartCoroutine(base.Show());
	}
    private IEnumerator OnButtonCloseIE()
	{
		GUI2D.Instance.PlayFX_YellowButtonShine(btn_ok);
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02, 1);
        GUI2D.Instance.HandleNavigationBack(this);
        yield break;
	}
}
