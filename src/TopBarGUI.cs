using UnityEngine;

/// <summary>
/// The bar over the menu screens: the player's cash and mission level, and the way to the shop.
/// </summary>
public class TopBarGUI : GUI_Base
{
	/// <summary>
	/// The screen the player is on; the shop opened from here leads back to it.
	/// </summary>
	public static GUI2D.eID activeGUIID = GUI2D.eID.garage;

	[Space(20)]
	public TextMesh txt_cash;
	public TextMesh txt_level;
	public Transform btn_shop;

	private int shownCash = -1;
	private int shownLevel = -1;

	protected override void Update()
	{
		base.Update();

		if (User.Cash != shownCash)
		{
			shownCash = User.Cash;
			txt_cash.SetText("$" + Util.FormatCash(shownCash), true);
		}
		if (User.MissionLevel != shownLevel)
		{
			shownLevel = User.MissionLevel;
			txt_level.SetText((shownLevel + 1) + string.Empty, true);
		}

		if (GUI2D.Instance.tappedObject != null && GUI2D.Instance.tappedObject == btn_shop)
			OnButtonShop();
	}

	private void OnButtonShop()
	{
		// Only from a full screen: the shop replaces it and leads back to it.
		GUI_Base top = GUI2D.Instance.guis.Count > 0 ? GUI2D.Instance.guis[GUI2D.Instance.guis.Count - 1] : null;
		if (top == null || top.isPopup || top is BuyPremiumGUI)
			return;
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
		GUI2D.Instance.CloseGUI(top);
		GUI2D.Instance.OpenGUI(GUI2D.eID.shop, activeGUIID);
	}

	protected override bool IsEscEnabled()
	{
		return false;
	}
}
