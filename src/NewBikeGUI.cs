/*
 * Panel that presents a newly unlocked bike. Init sets its description and picture, Show prepares
 * it and runs the base show, and Update turns taps on its two buttons into coroutines run on
 * GUI2D. Buy stores the bike as selected and loads level selection; skip closes the panel.
 */
using UnityEngine;
using System.Collections;

public class NewBikeGUI : GUI_Base {
	#region INSPECTOR
	[Space(20)]
	public Transform btn_buy;
	public Transform btn_skip;
	public TextMesh txt_desc;
	public Material pic;
	#endregion
	private eBike bike;
	public void Init(eBike bikeType, string desc)
	{
        Debug.Log("init new bike gui");
		bike = bikeType;
		txt_desc.SetText(desc);
		string picName = string.Empty;
		// The last matching entry supplies the prefab name used to find the picture resource.
		foreach(var data in BikeDatas.datas)
		{
			if( data.BikeType == bikeType )
				picName = data.PrefabName;
		}
		pic.mainTexture = Resources.Load<Texture2D>("pic_" + picName);
	}
	protected override void Update()
	{
		base.Update();
		if( GUI2D.Instance.tappedObject != null )
		{
			if( GUI2D.Instance.tappedObject == btn_buy )
				GUI2D.Instance.StartCoroutine(OnButtonGarageIE());
			if( GUI2D.Instance.tappedObject == btn_skip )
				GUI2D.Instance.StartCoroutine(OnButtonSkipIE());
		}
	}
	public IEnumerator Show()
	{
		// The panel is deactivated and moved far above view before the base Show runs.
		gameObject.SetActive(false);
		Vector3 pos = transform.position;
		pos.y = 10000;
		transform.position = pos;
		// Escape acts like the buy button.
		OnEscapePressed = OnButtonGarageIE;
		yield return GUI2D.Instance.StartCoroutine(base.Show());
	}
	private IEnumerator OnButtonSkipIE()
	{
		GUI2D.Instance.PlayFX_YellowButtonShine(btn_skip);
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02, 1);
		yield return GUI2D.Instance.StartCoroutine(GUI2D.Instance.CloseNewBikeGUI());
	}
	private IEnumerator OnButtonGarageIE()
	{
        GarageGUI._selectedBikeIdx = -1;
        // The garage index is reset before this bike is stored as the user's selection.
        User.SelectedBike = (int)bike;
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02, 1);
		yield return GUI2D.Instance.StartCoroutine(GUI2D.Instance.CloseAll(true));
		Application.LoadLevel((int)GUI2D.Scenes.LevelSelect);
	}
}
