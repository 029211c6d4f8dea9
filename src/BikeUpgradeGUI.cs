using UnityEngine;

/** Class to control the bike upgrade GUI */
public class BikeUpgradeGUI : MonoBehaviour
{
	public TextMesh txt_bikeName;
    [Header("Bike Upgrade - Speed")]
	public TextMesh txt_bikeSpeed;
	public Transform btn_upgradeBike_Speed;
	public TextMesh txt_upgradePrice_Speed;
	public TextMesh txt_upgradeBike_Speed_maxed;
	public Transform pbSpeedScaler;
	public MeshRenderer pbSpeed;
	public Transform pbSpeedScaler_next;
	public MeshRenderer pbSpeed_next;
	
	[Header("Bike Upgrade - Handling")]
	public TextMesh txt_bikeHandling;
	public Transform btn_upgradeBike_Handling;
	public TextMesh txt_upgradePrice_Handling;
	public TextMesh txt_upgradeBike_Handling_maxed;
	public Transform pbHandlingScaler;
	public MeshRenderer pbHandling;
	public Transform pbHandlingScaler_next;
	public MeshRenderer pbHandling_next;
	
	[Header("Bike Upgrade - Fuel")]
	public TextMesh txt_bikeFuel;
	public Transform btn_upgradeBike_Fuel;
	public TextMesh txt_upgradePrice_Fuel;
	public TextMesh txt_upgradeBike_Fuel_maxed;
	public Transform pbFuelScaler;
	public MeshRenderer pbFuel;
	public Transform pbFuelScaler_next;
	public MeshRenderer pbFuel_next;

    /// <summary>
    /// Redraws name, stat texts, bars and upgrade buttons for one bike; each stat tops out at level
    /// 4.
    /// </summary>
    public void RefreshGUI(BikeData bikeData)
	{
        txt_bikeName.SetText( bikeData.Name, true );

		// Check if bike is owned for upgrade tickmarks
		bool owned = User.IsBikeOwned( bikeData.BikeType );
		int sNum = User.GetBikeLevel( bikeData.BikeType, eUpgrade.speed );
		int hNum = User.GetBikeLevel( bikeData.BikeType, eUpgrade.handling );
		// The brake upgrade level drives the Fuel row below.
		int bNum = User.GetBikeLevel( bikeData.BikeType, eUpgrade.brake );

        // Buttons appear only on owned bikes below level 4; the maxed label shows even for bikes
        // not owned.
        btn_upgradeBike_Speed.gameObject.SetActive( owned && sNum < 4 );
		txt_upgradeBike_Speed_maxed.gameObject.SetActive( sNum == 4 );
		// The price shown is for the next level, not the current one.
		if( sNum < 4 )
			txt_upgradePrice_Speed.SetText( "$" + Util.FormatCash( User.GetUpgradePrice( bikeData.BikeType, sNum+1 ) ), true );

		btn_upgradeBike_Handling.gameObject.SetActive( owned && hNum < 4 );
		txt_upgradeBike_Handling_maxed.gameObject.SetActive( hNum == 4 );
		if( hNum < 4 )
			txt_upgradePrice_Handling.SetText( "$" + Util.FormatCash( User.GetUpgradePrice( bikeData.BikeType, hNum+1 ) ), true );

		btn_upgradeBike_Fuel.gameObject.SetActive( owned && bNum < 4 );
		txt_upgradeBike_Fuel_maxed.gameObject.SetActive( bNum == 4 );
		if( bNum < 4 )
			txt_upgradePrice_Fuel.SetText( "$" + Util.FormatCash( User.GetUpgradePrice( bikeData.BikeType, bNum+1 ) ), true );

		//
		float min = 0;
		float max = 0;
	    float speed =  bikeData.MaxSpeed [sNum]; 
		// The label shows the converted speed, while the bar uses the raw value.
		txt_bikeSpeed.SetText( Util.GetConvertedSpeed( speed ) + string.Empty, true );
		min = 60;
	    // Raw speed 60 to 110 maps onto 0 to 1, e.g. 85 gives 0.5; the ratio is not clamped.
	    max = 110;  

        // This is the normal bar for the speed, it just goes from min to max speed
        float normalSpeed = (speed - min) / (max - min);
        // Tiling follows the bar width, so the texture is cut off rather than squeezed.
        pbSpeed.material.mainTextureScale = new Vector2( normalSpeed, 1 );
		pbSpeedScaler.localScale = new Vector3( normalSpeed, 1, 1 );

        // Compare to next level, display the value that the upgrade will reach
        float nextSpeed = 0;
        // The preview bar stays at 0 for bikes not owned or at the last level; the length check
        // keeps the index in range.
        if ( owned && sNum+1 < bikeData.MaxSpeed.Length )
		{
            nextSpeed = (bikeData.MaxSpeed[sNum + 1] - min) / (max - min);
        }
        pbSpeed_next.material.mainTextureScale = new Vector2( nextSpeed, 1 );
		pbSpeedScaler_next.localScale = new Vector3( nextSpeed, 1, 1 );

		//
		float handling = bikeData.Handling [hNum];
		txt_bikeHandling.SetText( handling + string.Empty, true );
        min = 5;
		// Handling 5 to 25 maps onto 0 to 1, e.g. 15 gives 0.5.
		max = 25;

        // This is the normal bar for the handling, it just goes from min to max handling
        float normalHandling = (handling - min) / (max - min);
        pbHandling.material.mainTextureScale = new Vector2( normalHandling, 1 );
		pbHandlingScaler.localScale = new Vector3( normalHandling, 1, 1 );

        // Compare to next level, display the value that the upgrade will reach
        float nextHandling = 0;
        if ( owned && hNum+1 < bikeData.Handling.Length )
		{
            nextHandling = (bikeData.Handling[hNum + 1] - min) / (max - min);
		}
        pbHandling_next.material.mainTextureScale = new Vector2( nextHandling, 1 );
		pbHandlingScaler_next.localScale = new Vector3( nextHandling, 1, 1 );

		// 
		float fuel = bikeData.Fuel [bNum];
		txt_bikeFuel.SetText( fuel + string.Empty, true );
		min = 5;
		// Fuel 5 to 20 maps onto 0 to 1, e.g. 12.5 gives 0.5.
		max = 20;

        // This is the normal bar for the fuel, it just goes from min to max fuel
        float normalFuel = (fuel - min) / (max - min);
		pbFuel.material.mainTextureScale = new Vector2( normalFuel, 1 );
		pbFuelScaler.localScale = new Vector3( normalFuel, 1, 1 );

        // Compare to next level, display the value that the upgrade will reach
        float nextFuel = 0;
        if( owned && bNum+1 < bikeData.Fuel.Length )
		{
            nextFuel = (bikeData.Fuel[bNum + 1] - min) / (max - min);
        }
        pbFuel_next.material.mainTextureScale = new Vector2( nextFuel, 1 );
		pbFuelScaler_next.localScale = new Vector3( nextFuel, 1, 1 );
	}
}
