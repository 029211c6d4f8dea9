using UnityEngine;

public enum eLevel
{
    Day = 0,
    Sunset,
    Night,
    TropicalStorm
}

/// <summary>
/// Level data
/// </summary>
public class LevelData
{
    /// <summary>
    /// Field defaults apply only to instances built without the constructor, because the
    /// constructor overwrites every field except the two below.
    /// </summary>
    public string Name = "Level";         // Level name
    public eLevel LevelType;              // Level type
    public int Price;                     // Price

    public Color DirectionalLightColor = Color.white;                   // Directional light color
    public float DirectionalLightIntensity = 1.0f;                      // Directional light intensity
    public Vector3 DirectionalLightRotation = Vector3.zero;             // Directional light rotation

    public Color FogColor = Color.white;                                // Fog color
    public float FogStart = 100.0f;                                     // Fog start
    public float FogEnd = 300.0f;                                       // Fog end

    public string SkyboxName = string.Empty;                            // Skybox name
    /// <summary>
    /// Loaded instead of SkyboxName when User.Shadows is set, so both names should resolve under
    /// Resources.
    /// </summary>
    public string SkyboxName2 = string.Empty;                           // Skybox name when disable dynamic shadows

    public float Ambient = 1.0f;                                        // Ambient intensity
    public string LensFlareName = string.Empty;                         // Lense flare name

    public int ParticleId = -1;                                         // Particle id

    public bool NeedFlashLight;                                         // Need to use flash light under this level
    public bool NeedShadow = true;                                      // Need to cast shadows under this level

    /// <summary>
    /// Default is Color.clear, so a level that sets no ambient colour gets a black ambient sky.
    /// </summary>
    public Color AmbientColor;                                          // Ambient color

    public string LutTexture = string.Empty;                            // LUT Texture name

    public float BloomIntensity;                                        // Bloom intensity
    public float BloomTreshold;                                         // Bloom treshold
    public float BloomSize;                                             // Bloom size

    public string WaterCubemap = string.Empty;                          // Cubemap texture
    public Color WaterColor = Color.gray;                               // Base color
    public Color WaterReflColor = Color.gray;                           // Reflector color
    public Color WaterFog = Color.white;                                // Fog color
    public float WaterFogStart;                                         // Fog start
    /// <summary>
    /// Water fog start and end default to 0 unless they are passed to the constructor.
    /// </summary>
    public float WaterFogEnd;                                           // Fog end
    /// <summary>
    /// Initializes a new instance of the <see cref="LevelData"/> class.
    /// </summary>
    /// <param name='levelType'>
    /// Level type.
    /// </param>
    /// <param name='name'>
    /// Name.
    /// </param>
    /// <param name='price'>
    /// Price.
    /// </param>
    /// <param name='directionalLightColor'>
    /// Directional light color.
    /// </param>
    /// <param name='directionalLightIntensity'>
    /// Directional light intensity.
    /// </param>
    /// <param name='directionalLightRotation'>
    /// Directional light rotation.
    /// </param>
    /// <param name='fogColor'>
    /// Fog color.
    /// </param>
    /// <param name='fogStart'>
    /// Fog start.
    /// </param>
    /// <param name='fogEnd'>
    /// Fog end.
    /// </param>
    /// <param name='needFlashLight'>
    /// Need flash light.
    /// </param>
    /// <param name='skyBoxName'>
    /// Sky box name.
    /// </param>
    /// <param name='skyBoxName2'>
    /// Sky box name.
    /// </param>
    /// <param name='ambient'>
    /// Ambient.
    /// </param>
    /// <param name="ambienColor">Ambient color</param>
    /// <param name='lensFlareName'>
    /// Lens flare name.
    /// </param>
    /// <param name='particleId'>
    /// Particle id.
    /// </param>
    /// <param name="needShadow">Need cast dynamic shadows</param>
    /// <param name="bloomIntensity">Bloom intensity</param>
    /// <param name="bloomTreshold">Bloom treshold</param>
    /// <param name="bloomSize">Bloom size</param>
    /// <param name="lutTexture">LUT texture name</param>
    public LevelData(eLevel levelType, string name, int price, Color directionalLightColor, float directionalLightIntensity,
        Vector3 directionalLightRotation, Color fogColor, float fogStart, float fogEnd, bool needFlashLight, string skyBoxName, string skyBoxName2, float ambient, Color ambienColor,
        string lensFlareName, int particleId, bool needShadow, float bloomIntensity, float bloomTreshold, float bloomSize, string lutTexture, string waterCubemap,
        Color waterColor, Color waterReflColor, Color waterFog, float waterFogStart, float waterFogEnd)
    {
        // Every field is taken straight from its argument, with no range checks; FogStart above
        // FogEnd or a negative intensity passes through unchanged.
        LevelType = levelType;
        Name = name;
        Price = price;
        DirectionalLightColor = directionalLightColor;
        DirectionalLightIntensity = directionalLightIntensity;
        DirectionalLightRotation = directionalLightRotation;
        FogColor = fogColor;
        FogStart = fogStart;
        FogEnd = fogEnd;
        NeedFlashLight = needFlashLight;
        SkyboxName = skyBoxName;
        SkyboxName2 = skyBoxName2;
        Ambient = ambient;
        AmbientColor = ambienColor;
        LensFlareName = lensFlareName;
        ParticleId = particleId;
        NeedShadow = needShadow;
        BloomIntensity = bloomIntensity;
        BloomSize = bloomSize;
        BloomTreshold = bloomTreshold;
        LutTexture = lutTexture;

        WaterColor = waterColor;
        WaterCubemap = waterCubemap;
        WaterReflColor = waterReflColor;
        WaterFog = waterFog;
        WaterFogStart = waterFogStart;
        WaterFogEnd = waterFogEnd;
    }
    /// <summary>
    /// Applies the level data.
    /// </summary>
    public void ApplyLevelData()
    {
        // Directional light settings
        RoadGenerator.Instance.directionalLight.color = DirectionalLightColor;
        RoadGenerator.Instance.directionalLight.transform.eulerAngles = DirectionalLightRotation;
        RoadGenerator.Instance.directionalLight.intensity = DirectionalLightIntensity;
        // The flare object is hidden on levels that need the flashlight and shown on all others.
        RoadGenerator.Instance.lensFlare.gameObject.SetActive(!NeedFlashLight);

        // Render settings
        RenderSettings.fogColor = FogColor;
        RenderSettings.fogStartDistance = FogStart;
        RenderSettings.fogEndDistance = FogEnd;
        // These are global RenderSettings, so they stay in force until another level's data
        // overwrites them.
        RenderSettings.ambientIntensity = Ambient;
        RenderSettings.ambientSkyColor = AmbientColor;

        // Skybox
        Material mtrSkybox = Resources.Load<Material>(User.Shadows ? SkyboxName2 : SkyboxName);
        // Resources.Load returns null for an unknown or empty name, which leaves the scene with no
        // skybox.
        RenderSettings.skybox = mtrSkybox;

        // Lens flare
        GameObject goLensFlare = GameObject.Find("LensFlares");
        // Either object may be absent from the scene, so both are null-checked before use.
        GameObject goLensDirt = GameObject.Find("LensDirt");
        // Lens dirt is only ever switched off here, never on again, so it stays hidden after any
        // level with no flare name.
        if (goLensDirt != null && LensFlareName == string.Empty)
        {
            goLensDirt.SetActive(false);
        }

        if (goLensFlare != null)
        {
            foreach (Transform child in goLensFlare.transform)
            {
                // At most the child whose name matches LensFlareName stays active; an empty name
                // turns all of them off.
                child.gameObject.SetActive(child.name == LensFlareName);
            }
        }
        // Runs after the skybox swap so the skybox material that was replaced can be freed.
        Resources.UnloadUnusedAssets();
    }
}
