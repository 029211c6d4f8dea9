using UnityEngine;

/// <summary>
/// The bar over the menu screens: the player's cash and mission level.
/// </summary>
public class TopBarGUI : GUI_Base
{
	/// <summary>
	/// The screen the player is on; the shop leads back to it when no other way back is given.
	/// </summary>
	public static GUI2D.eID activeGUIID = GUI2D.eID.garage;

	[Space(20)]
	public TextMesh txt_cash;
	public TextMesh txt_level;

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
	}

	protected override bool IsEscEnabled()
	{
		return false;
	}
}
