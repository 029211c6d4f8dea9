/*
 * Drives the garage screen. Init picks the bike to show and fills its labels. Each frame, Update
 * reads GUI2D's tapped button and acts only while this screen is on top of GUI2D's stack.
 * Browsing, buying, selecting and upgrading change _selectedBikeIdx or the User data, then call
 * RefreshBike, which shows one bike model and decides which of the buy, price, lock, select and
 * selected marks appear. A purchase or upgrade that SpendCash refuses becomes a yes/no offer of
 * the shop. Leaving for another screen closes this one and opens the target with the garage as its
 * way back.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The menu scene's hub: browses the showroom bikes on their podiums, buys, selects, upgrades and
/// colours them, and leads to the ways to play, multiplayer, missions, the shop and the credits.
/// </summary>
public class GarageGUI : GUI_Base
{
	/// <summary>
	/// The bike shown, as an eBike index; -1 shows User.SelectedBike on the next Init.
	/// </summary>
	public static int _selectedBikeIdx = -1;

	[Space(20)]
	public BikeUpgradeGUI bikeUpgradeGUI;
	/// <summary>
	/// Indexed by the eBike value held in _selectedBikeIdx, so the array's order must follow eBike.
	/// </summary>
	public Bike[] bikes;
	public GarageCamera garageCamera;

	[Space(10)]
	public Transform btn_prev;
	public Transform btn_next;
	public Transform btn_buy;
	public Transform btn_select;
	public Transform[] btn_colors;
	public TextMesh txt_price;
	public TextMesh txt_locked;
	public GameObject go_selected;

	[Space(10)]
	public Transform btn_play;
	public Transform btn_multiplayer;
	public Transform btn_missions;
	public Transform btn_shop;
	public Transform btn_credits;
	public Transform btn_camera;
	public Transform btn_sound;
	public TextMesh txt_camera;
	public TextMesh txt_sound;

	public void Init()
	{
		// The index is static and survives between openings; only a negative value resets it to
		// the saved bike.
		if (_selectedBikeIdx < 0)
		{
			_selectedBikeIdx = User.SelectedBike;
			// A bike offered after a level-up is shown, but only an owned bike rides.
			if (!User.IsBikeOwned((eBike)User.SelectedBike))
			{
				// The loop has no break, so the last owned bike in BikeDatas order becomes the
				// selected one, while _selectedBikeIdx still shows the unowned bike.
				for (int i = 0; i < BikeDatas.datas.Count; i++)
				{
					if (User.IsBikeOwned(BikeDatas.datas[i].BikeType))
						User.SelectedBike = (int)BikeDatas.datas[i].BikeType;
				}
			}
		}
		RefreshBike();
		RefreshSettings();
	}

	public IEnumerator Show()
	{
		gameObject.SetActive(false);
		yield return GUI2D.Instance.StartCoroutine(base.Show());
	}

	protected override bool IsEscEnabled()
	{
		return false;
	}

	protected override void Update()
	{
		base.Update();

		Transform tapped = GUI2D.Instance.tappedObject;
		// tappedObject is non-null only in the frame of a press, and any popup or screen above
		// this one on the stack blocks every button here.
		if (tapped == null || GUI2D.Instance.guis.Count == 0 || GUI2D.Instance.guis[GUI2D.Instance.guis.Count - 1] != this)
			return;

		if (tapped == btn_prev)
			Browse(-1);
		else if (tapped == btn_next)
			Browse(1);
		else if (tapped == btn_buy)
			OnButtonBuy();
		else if (tapped == btn_select)
			OnButtonSelect();
		else if (tapped == bikeUpgradeGUI.btn_upgradeBike_Speed)
			OnButtonUpgrade(eUpgrade.speed, bikeUpgradeGUI.btn_upgradeBike_Speed);
		else if (tapped == bikeUpgradeGUI.btn_upgradeBike_Handling)
			OnButtonUpgrade(eUpgrade.handling, bikeUpgradeGUI.btn_upgradeBike_Handling);
		else if (tapped == bikeUpgradeGUI.btn_upgradeBike_Fuel)
			OnButtonUpgrade(eUpgrade.brake, bikeUpgradeGUI.btn_upgradeBike_Fuel);
		else if (tapped == btn_play)
			GoTo(GUI2D.eID.gm_select, btn_play);
		else if (tapped == btn_multiplayer)
			GoTo(GUI2D.eID.multiplayer, btn_multiplayer);
		else if (tapped == btn_missions)
			GoTo(GUI2D.eID.mission_frommenu, btn_missions);
		else if (tapped == btn_shop)
			GoTo(GUI2D.eID.shop, btn_shop);
		else if (tapped == btn_credits)
			GoTo(GUI2D.eID.credits, btn_credits);
		else if (tapped == btn_camera)
		{
			// Toggles between 0 and 1; any other stored value becomes 0.
			User.CameraMode = User.CameraMode == 0 ? 1 : 0;
			RefreshSettings();
		}
		else if (tapped == btn_sound)
		{
			User.SoundEnabled = !User.SoundEnabled;
			RefreshSettings();
		}
		else
		{
			for (int i = 0; i < btn_colors.Length; i++)
			{
				if (tapped == btn_colors[i])
				{
					SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
					bikes[_selectedBikeIdx].SetColor(i);
				}
			}
		}
	}

	private void Browse(int step)
	{
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
		// Adding bikes.Length keeps the result non-negative: with 5 bikes, index 0 stepping -1
		// gives (0 - 1 + 5) % 5 = 4.
		_selectedBikeIdx = (_selectedBikeIdx + step + bikes.Length) % bikes.Length;
		RefreshBike();
	}

	private void RefreshBike()
	{
		BikeData data = BikeDatas.GetBikeDataByID((eBike)_selectedBikeIdx);
		for (int i = 0; i < bikes.Length; i++)
			bikes[i].gameObject.SetActive(i == _selectedBikeIdx);

		bikeUpgradeGUI.RefreshGUI(data);

		bool owned = User.IsBikeOwned(data.BikeType);
		bool levelReached = User.MissionLevel >= data.UnlockLevel;
		bool premiumOk = !data.Premium || User.HasPremiumIAP;

		// Buying needs the mission level and, for a premium bike, the premium purchase. The lock
		// text shows exactly when the bike is unowned and one of these is missing.
		btn_buy.gameObject.SetActive(!owned && levelReached && premiumOk);
		txt_price.gameObject.SetActive(!owned);
		txt_price.SetText("$" + Util.FormatCash(data.Price), true);
		txt_locked.gameObject.SetActive(!owned && !(levelReached && premiumOk));
		// The premium message takes precedence; otherwise the text gives UnlockLevel plus one, so
		// UnlockLevel 4 reads as level 5.
		if (!premiumOk)
			txt_locked.SetText(Localization.Localize("GARAGE_premium_only"), true);
		else
			txt_locked.SetText(string.Format(Localization.Localize("GARAGE_unlock_level"), data.UnlockLevel + 1), true);
		// An owned bike shows either the select button or the selected mark, never both.
		btn_select.gameObject.SetActive(owned && User.SelectedBike != _selectedBikeIdx);
		go_selected.SetActive(owned && User.SelectedBike == _selectedBikeIdx);

		Podiums.Instance.SetHigh(data.Premium);
	}

	private void RefreshSettings()
	{
		txt_camera.SetText(Localization.Localize(User.CameraMode == 0 ? "GARAGE_camera_cockpit" : "GARAGE_camera_tps"), true);
		txt_sound.SetText(Localization.Localize(User.SoundEnabled ? "GARAGE_sound_on" : "GARAGE_sound_off"), true);
	}

	private void OnButtonBuy()
	{
		BikeData data = BikeDatas.GetBikeDataByID((eBike)_selectedBikeIdx);
		GUI2D.Instance.PlayFX_YellowButtonShine(btn_buy);
		if (User.SpendCash(data.Price))
		{
			SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
			User.BuyBike(data.BikeType);
			User.SelectedBike = _selectedBikeIdx;
			User.SaveData();
			RefreshBike();
		}
		else
		{
			OfferShop();
		}
	}

	private void OnButtonSelect()
	{
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
		User.SelectedBike = _selectedBikeIdx;
		User.SaveData();
		RefreshBike();
	}

	private void OnButtonUpgrade(eUpgrade upgrade, Transform button)
	{
		eBike bike = (eBike)_selectedBikeIdx;
		int level = User.GetBikeLevel(bike, upgrade);
		// An unowned bike or one already at the top level gets no shine, sound or charge.
		if (!User.IsBikeOwned(bike) || level >= User.MAX_UPGRADE_LEVEL)
			return;
		GUI2D.Instance.PlayFX_YellowButtonShine(button);
		// The price charged is the next level's: at level 2, the price of level 3 is spent.
		if (User.SpendCash(User.GetUpgradePrice(bike, level + 1)))
		{
			SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
			User.UpgradeBike(bike, upgrade);
			User.SaveData();
			RefreshBike();
		}
		else
		{
			OfferShop();
		}
	}

	private void OfferShop()
	{
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_02);
		// The yes answer opens the shop with the garage as its way back; the no answer does
		// nothing.
		GUI2D.Instance.StartCoroutine(GUI2D.Instance.ShowYesNoGUI(Localization.Localize("POPUP_not_enough_money"), Localization.Localize("BUTTON_yes"), Localization.Localize("BUTTON_no"), () =>
		{
			GoTo(GUI2D.eID.shop, btn_shop);
		}, null));
	}

	private void GoTo(GUI2D.eID id, Transform button)
	{
		GUI2D.Instance.PlayFX_YellowButtonShine(button);
		SoundManager.Instance.Play2D(SoundManager.eSoundClip2D.GUI_Button_01);
		// Closing first removes this screen from guis, so the opened screen ends up on top and the
		// garage stops taking taps.
		GUI2D.Instance.CloseGUI(this);
		GUI2D.Instance.OpenGUI(id, GUI2D.eID.garage);
	}
}
