/*
 * Popup with one OK button. Init shows the single goTypes object whose index matches the type and
 * sets the text. Show hides the popup and maps escape to close, and tapping OK or pressing escape
 * closes it through GUI2D.
 */
using System.Collections;
using UnityEngine;

public class PopupGUI : GUI_Base
{
	[Space(20)]
	public Transform btn_ok;

	public TextMesh txt_desc;

	public GameObject[] goTypes;

	public void Init(int type, string desc)
	{
		for(int i=0; i<goTypes.Length; i++)
			goTypes[i].SetActive(i == type);		
		txt_desc.SetText(desc, true);
	}

	protected override void Update()
	{
		base.Update();
		
		if(GUI2D.Instance.tappedObject != null)
			if(GUI2D.Instance.tappedObject == btn_ok)
				GUI2D.Instance.StartCoroutine(OnButtonCloseIE());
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
	
	IEnumerator OnButtonCloseIE()
	{
		GUI2D.Instance.PlayFX_YellowButtonShine(btn_ok);
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02, 1);
		
		yield return GUI2D.Instance.StartCoroutine(GUI2D.Instance.ClosePopupGUI());	
	}
}
