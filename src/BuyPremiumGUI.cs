/*
 * Presents the premium membership purchase panel. Show logs an analytics event, routes escape to
 * the close handler and runs the base show. Update checks the tapped object each frame and starts
 * the close or buy coroutine on GUI2D. Buying plays a sound, then either shows a connectivity
 * popup when offline or asks the IAP plugin to purchase.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;


public class BuyPremiumGUI : GUI_Base
{
	// Object Initialization
	
	[Space(20.0f)]
	public Transform btn_close;
	public Transform btn_buy;
	public TextMesh txt_price;

	public void Init()
	{
		IAPProduct product = null;
		if (PluginManager.iap != null) product = PluginManager.iap.GetIAPProduct(eIAP.Premium_NC);
		txt_price.SetText("$14.99", true);
	}

	// Object Behavior

	protected override void Update()
	{
		base.Update();
		// Taps are read from the GUI2D instance, and the coroutines are started on it rather than
		// on this panel.
		if (GUI2D.Instance.tappedObject != null)
		{
			if (GUI2D.Instance.tappedObject == btn_close) GUI2D.Instance.StartCoroutine(OnButtonCloseIE());
			if (GUI2D.Instance.tappedObject == btn_buy) GUI2D.Instance.StartCoroutine(OnButtonBuyIE());
		}
	}
	
	public new IEnumerator Show()
	{
		//Events
		Dictionary<string, string> analPars = new Dictionary<string, string>();
		PluginManager.analytics.TrackEvent(eEvent.Opened_PremiumMembership, analPars);

		//Show
		this.gameObject.SetActive(false);
		Vector3 pos = this.transform.position;
		pos.y = 10000.0f;
		this.transform.position = pos;
		// Escape follows the same path as the close button, so the sound and back navigation are
		// the same.
		OnEscapePressed = OnButtonCloseIE;
		yield return GUI2D.Instance.StartCoroutine(base.Show());
	}

	// Events

	private IEnumerator OnButtonCloseIE()
	{
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02);
		GUI2D.Instance.HandleNavigationBack(this);
		yield break;
	}

	private IEnumerator OnButtonBuyIE()
	{
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);

		// A purchase is requested only when a network is reachable; otherwise a localized popup is
		// shown and nothing is bought.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			StartCoroutine(GUI2D.Instance.ShowPopupGUI(1, Localization.Localize("POPUP_checkinternet")));
		}
		else PluginManager.iap.PurchaseProduct(eIAP.Premium_NC);

		yield break;
	}

}
