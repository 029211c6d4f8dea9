/*
 * Defines the bike identifiers, the bike categories and a plain data record for each bike. The
 * upgrade screen indexes each per-level stat array by the player's upgrade level for that stat, so
 * every array needs entries for levels 0 through 4.
 */
using UnityEngine;

public enum eBike
{
    Scooter = 0,
    Speedster,
    Crusier,
    Indian,
    Fighter,
    Adventurer,
    KiwiNinja,
    SizukuX1000,
    MondaTH11,
    CB600,
    MondaCBR,
    DemonK1
}

public enum eBikeCategory
{
    scooter = 0,
    harley,
    superbike
}

/*
 * * BikeData class holds data for each bike in the game such as speed and
 * * the name of the prefab used when driving
 * */
public class BikeData
{
    /// <summary>
    /// Every field is assigned here, so the field initializers below are always overwritten when an
    /// instance is built.
    /// </summary>
    public BikeData(eBike bikeType,
                    eBikeCategory bikeCategory,
                    string        name,
                    string        prefabName,
                    int           level,
                    int           price,
                    float         scoreMul,
                    float         policeLimit,
                    float[]       maxSpeed,
                    float[]       handling,
                    float[]       braking,
                    string        picLink,
                    bool          premium = false)
    {
        Name          = name;
        BikeCategory  = bikeCategory;
        UnlockLevel   = level;
        Price         = price;
        ScoreMultiplier = scoreMul;
        BikeType      = bikeType;
        MaxSpeed      = maxSpeed;
        Handling      = handling;
        // The braking argument is stored in Fuel, which the upgrade screen shows as fuel and
        // indexes by the brake upgrade level.
        Fuel          = braking;
        Premium       = premium;
        PoliceLimit   = policeLimit;
        PrefabName    = prefabName;
        PicLink       = picLink;
    }
    
    public string Name = "Bike";
    public eBikeCategory BikeCategory = eBikeCategory.superbike;
    public int UnlockLevel = 1;

    public int Price = 10;
    public float ScoreMultiplier = 1f;
    public eBike BikeType;
    
    /// <summary>
    /// Indexed by speed level; the screen maps values from 60 to 110 onto its bar, so a value of 85
    /// fills half of it.
    /// </summary>
    public float[] MaxSpeed;

    public float[] Handling;
    public float[] Fuel;
    public bool Premium;
    public string PrefabName;
    public float PoliceLimit;
    public string PicLink = string.Empty;
}
