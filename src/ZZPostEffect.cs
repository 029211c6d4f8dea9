/*
 * Full-screen image effect that folds seven optional looks into one shader material: blur, radial
 * blur, LUT colour correction, a fading overlay, a screen overlay, a tint and bloom. Each frame,
 * OnRenderImage sets shader keywords from the Permit_ and Enable_ flags and the intensities. It
 * renders the blurs and bloom into temporary smaller textures, then draws the source through
 * combine pass 3, or copies it unchanged when nothing is active. Gameplay reaches the component
 * through the static instance and animates the overlay and LUT with coroutines.
 */
using System.Collections;
using UnityStandardAssets.ImageEffects;
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("Image Effects/ZZ Post Effect")]
public class ZZPostEffect : PostEffectsBase
{

    public static ZZPostEffect instance;
    public Camera camera;

    #region Inspector Parameters
	/// <summary>
	/// Blur
	/// </summary>
	[HideInInspector]
	public bool Permit_Blur = true;
	public bool Enable_Blur = true;
	[Range (0, 0.01f)]
	public float Blur_Intensity = 0f;
	[Range (0, 4)]
	public int Blur_Quality = 2;
	
	/// <summary>
	/// RadialBlur
	/// </summary>
	[HideInInspector]
	public bool Permit_RadialBlur = true;
	public bool Enable_RadialBlur = true;
	[Range (0, 0.2f)]
	public float RadialBlur_Intensity = 1f;
    [Range (0, 1)]
    public float RadialBlur_Exposure = 1f;
	[Range (-2, 2)]
	public float RadialBlur_CenterX = 0f;
	[Range (-2, 2)]
	public float RadialBlur_CenterY = 0f;
	/// <summary>
	/// Gameplay multiplier set by SetRadialBlurIntensity. It scales RadialBlur_Intensity, and 0
	/// switches the radial blur off whatever the inspector says.
	/// </summary>
	private float RadialBlur_Intensity_Gameplay = 1f;
	[Range (1, 3)]
	public int RadialBlur_Quality = 1;
	public bool RadialBlur_Use_Complex_Shader = true;
	public Texture2D RadialBlur_Mask;
	
	
	/// <summary>
	/// ColorCorrection
	/// </summary>
	[HideInInspector]
	public bool Permit_ColorCorrection = true;
	public bool Enable_ColorCorrection = true;
	public Texture2D ColorCorrection_LUT;
	[Range (0, 1)]
	public float ColorCorrection_Contribution;
	public Texture2D ColorCorrection_LUT_Blend;
	[Range (0, 1)]
	public float ColorCorrection_Blend_Factor = 0f;

	/// <summary>
	/// Color
	/// </summary>
	public bool Enable_Color = true;
	public Color Color;
	
	/// <summary>
	/// SimpleOverlay
	/// </summary>
	[HideInInspector]
	public bool Permit_SimpleOverlay = true;
	public bool Enable_SimpleOverlay = true;
	public Texture2D SimpleOverlay;
	[Range (0, 1)]
	public float SimpleOverlay_Intensity;
	[Range (0, 1)]
	public float SimpleOverlay_Opacity;

	/// <summary>
	/// ScreenOverlay
	/// </summary>
	[HideInInspector]
	public bool Permit_ScreenOverlay = true;
	public bool Enable_ScreenOverlay = true;
	public Texture2D ScreenOverlay;

	
	/// <summary>
	/// Bloom
	/// </summary>
	[HideInInspector]
	public bool Permit_Bloom = true;
	public bool Enable_Bloom;
	[Range (0.0f, 1.5f)]
	public float Bloom_Threshold = 0.25f;
	[Range (0.0f, 2.5f)]
	public float Bloom_Intensity = 0.75f;
	[Range (0.25f, 5.5f)]
	public float Bloom_BlurSize = 1.0f;
	[Range (1, 4)]
	public int Bloom_BlurIterations = 1;
	public Bloom_BlurType blurType;
	public enum Bloom_BlurType
	{
		Standard = 0,
		Sgx = 1,
	}

    public Shader shader;
    [HideInInspector]
    public Material material;
    #endregion
    #region private attributes
    /// <summary>
    /// Result of CheckResources, cached in OnEnable; while it is false, frames are copied through
    /// untouched.
    /// </summary>
    private bool canDisplayEffect;
    private bool isChangingLUT = true;
    /// <summary>
    /// Shared by overlay fade coroutines. A newer ShowOverlay call flips it, which ends the loop of
    /// an older fade that is still running.
    /// </summary>
    private bool isShow = false;
    private bool interruptChangeLUT = false;

    #endregion

    void Awake()
    {
        // The first component to wake keeps the static slot. The camera is read from that
        // instance, so a second copy would receive the first copy's camera rather than its own.
        if (instance == null)
        {
            instance = this;
        }

        camera = instance.GetComponent<Camera>();
    }

    /// <summary>
    /// Builds or reuses the material from the shader and binds the five texture slots. Later
    /// texture changes reach the material only when this runs again, or when ShowOverlay and the
    /// LUT methods set them directly.
    /// </summary>
    override public bool CheckResources()
    {
        CheckSupport(false);

        material = CheckShaderAndCreateMaterial(shader, material);

        if (material != null)
        {
            material.SetTexture("_SimpleOverlay_Tex", SimpleOverlay);
            material.SetTexture("_ScreenOverlay_Tex", ScreenOverlay);
            material.SetTexture("_RadialBlur_Mask", RadialBlur_Mask);
            material.SetTexture("_ColorCorrection_LUT", ColorCorrection_LUT);
            material.SetTexture("_ColorCorrection_LUT_Blend", ColorCorrection_LUT_Blend);
        }

        if (!isSupported)
            ReportAutoDisable();
        return isSupported;
    }
    void OnEnable()
    {
        canDisplayEffect = CheckResources();

    }
	
    void OnDisable() {
		// OnEnable recreates the material through CheckResources after this destroys it.
		if ( material )
			DestroyImmediate( material );
        
    }
	
    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        if (!canDisplayEffect)
        {
            Graphics.Blit(source, destination);
            return;
        }
		// Stays true only when no effect below is active, which selects the plain copy at the end
		// instead of the combine pass.
		bool isNull = true;
		RenderTexture blurTex = null, radialBlurTex = null;
        material.mainTexture = source;
		if(Permit_Blur && Enable_Blur && Blur_Intensity != 0)
		{
			isNull = false;
            material.EnableKeyword("ZZ_BLUR");
			// The size divisor is 3 minus half the quality. Quality 0 gives a third, 2 gives half
			// (a 1920-wide source becomes 960), and 4 gives full size.
			blurTex = RenderTexture.GetTemporary ((int)(source.width/(3-(Blur_Quality*0.5f))), (int)(source.height/(3-(Blur_Quality*0.5f))), source.depth);
			blurTex.filterMode = FilterMode.Bilinear;
			material.SetFloat("_Blur_Intensity", Blur_Intensity);
			Graphics.Blit (source, blurTex, material, 0);
			
			// Held until the final combine pass has sampled it.
			material.SetTexture("_Blur_Tex", blurTex);
		}
		else
			material.DisableKeyword("ZZ_BLUR");
			
			
		
		if(Permit_RadialBlur && Enable_RadialBlur && RadialBlur_Intensity != 0 && RadialBlur_Intensity_Gameplay != 0)
		{
			isNull = false;
            material.EnableKeyword("ZZ_RADIAL_BLUR");
			// The integer divisor is 4 minus the quality, so quality 1 renders at a third and 3 at
			// full size. Pass 2 is the complex variant and pass 1 the simple one. The strength
			// sent is the inspector intensity times the gameplay multiplier.
			radialBlurTex = RenderTexture.GetTemporary ( source.width/(4-RadialBlur_Quality), source.height/(4-RadialBlur_Quality), source.depth);
			radialBlurTex.filterMode = FilterMode.Bilinear;
			material.SetFloat("_RadialBlur_CenterX", RadialBlur_CenterX);
			material.SetFloat("_RadialBlur_CenterY", RadialBlur_CenterY);
			material.SetFloat("_RadialBlur_Intensity", RadialBlur_Intensity*RadialBlur_Intensity_Gameplay);
            material.SetFloat("_RadialBlur_Exposure", RadialBlur_Exposure);
            if(RadialBlur_Use_Complex_Shader)
				Graphics.Blit (source, radialBlurTex, material, 2);
			else
				Graphics.Blit (source, radialBlurTex, material, 1);
			
			material.SetTexture("_RadialBlur_Tex", radialBlurTex);
		}
		else
			material.DisableKeyword("ZZ_RADIAL_BLUR");
			
		
		// ColorCorrection_LUT must be assigned whenever this branch runs, because its size is read
		// below.
		if(Permit_ColorCorrection && Enable_ColorCorrection && ColorCorrection_Contribution != 0)
		{
			isNull = false;
            material.EnableKeyword("ZZ_COLOR_CORRECTION");
			// The blend keyword is decided here every frame, so it stays on only while the blend
			// factor is above 0 and a blend LUT exists, whatever ChangeLUTTextureCo enabled.
			if(ColorCorrection_Blend_Factor > 0 && ColorCorrection_LUT_Blend != null)
			{
				material.EnableKeyword("ZZ_COLOR_CORRECTION_BLEND");
				material.SetFloat("_ColorCorrection_Blend_Factor", ColorCorrection_Blend_Factor);
			}
			else
			{
				material.DisableKeyword("ZZ_COLOR_CORRECTION_BLEND");
			}
			
			material.SetFloat("_ColorCorrection_Contribution", ColorCorrection_Contribution);
			
			// Packs the reciprocal texel sizes and the square root of the width minus one; a
			// 256-wide LUT gives x = 1/256 and z = 15.
			material.SetVector ("_ColorCorrection_LutParams", new Vector3 (1.0f / ColorCorrection_LUT.width, 1.0f / ColorCorrection_LUT.height, Mathf.Sqrt(ColorCorrection_LUT.width) - 1.0f));
		}
		else
			material.DisableKeyword("ZZ_COLOR_CORRECTION");
		
		
		if(Permit_SimpleOverlay && Enable_SimpleOverlay  && SimpleOverlay_Intensity != 0 && SimpleOverlay != null)
		{
			isNull = false;
			material.EnableKeyword("ZZ_SIMPLE_OVERLAY");
			
			material.SetFloat("_SimpleOverlay_Intensity", SimpleOverlay_Intensity);
			material.SetFloat("_SimpleOverlay_Opacity", SimpleOverlay_Opacity);
		}
		else
			material.DisableKeyword("ZZ_SIMPLE_OVERLAY");
		
		// The screen overlay needs no intensity; an assigned texture is enough.
		if(Permit_ScreenOverlay && Enable_ScreenOverlay && ScreenOverlay != null)
		{
			isNull = false;
			material.EnableKeyword("ZZ_SCREEN_OVERLAY");
		}
		else
			material.DisableKeyword("ZZ_SCREEN_OVERLAY");
			
		// Pure white counts as no tint and skips the keyword.
		if(Enable_Color && Color != Color.white)
		{
			isNull = false;
			material.EnableKeyword("ZZ_COLOR");
			material.SetColor("_Color", Color);
		}
		else
			material.DisableKeyword("ZZ_COLOR");
		
		RenderTexture bloomTex = null;
		if(Permit_Bloom && Enable_Bloom)
		{
			isNull = false;
			material.EnableKeyword("ZZ_BLOOM");
			// Bloom works at a quarter of the source size. Pass 4 extracts into bloomTex using the
			// threshold and intensity packed in _Bloom_Parameter.
			int divider = 4;
			float blurSizeForDivider = .5f;
			
			material.SetVector ("_Bloom_Parameter", new Vector4 (Bloom_BlurSize * blurSizeForDivider, 0.0f, Bloom_Threshold, Bloom_Intensity));
			source.filterMode = FilterMode.Bilinear;
			int rtW = source.width / divider;
			int rtH = source.height / divider;
			bloomTex = RenderTexture.GetTemporary (rtW, rtH, 0, source.format);
			bloomTex.filterMode = FilterMode.Bilinear;
			
			Graphics.Blit (source, bloomTex, material, 4);
			
			// blur
			int passOffs = blurType == 0 ? 0 : 2;
			// Each iteration runs a vertical blur and then a horizontal one, widening the spread
			// by 1 each time (blur size 1.0 gives 0.5, 1.5, 2.5). Standard uses passes 5 and 6,
			// and Sgx uses 7 and 8. Each step releases the texture it read, so only the newest is
			// held.
			for(int i = 0; i < Bloom_BlurIterations; i++)
			{
				material.SetVector ("_Bloom_Parameter", new Vector4 (Bloom_BlurSize * blurSizeForDivider +  i*1.0f, 0.0f, Bloom_Threshold, Bloom_Intensity));
				// vertical blur
				RenderTexture tex1 = RenderTexture.GetTemporary (rtW, rtH, 0, source.format);
				tex1.filterMode = FilterMode.Bilinear;
				
				Graphics.Blit (bloomTex, tex1, material, 5+passOffs);
				RenderTexture.ReleaseTemporary (bloomTex);
				bloomTex = tex1;
				
				// horizontal blur
				tex1 = RenderTexture.GetTemporary (rtW, rtH, 0, source.format);
				tex1.filterMode = FilterMode.Bilinear;
				Graphics.Blit (bloomTex, tex1, material, 6+passOffs);
				RenderTexture.ReleaseTemporary (bloomTex);
				bloomTex = tex1;
			}
			
			material.SetTexture("_Bloom_Tex", bloomTex);
		}
		else
			material.DisableKeyword("ZZ_BLOOM");
		
		

        if (!isNull)
        {
            Graphics.Blit(source, destination, material, 3);
        }

        else
            Graphics.Blit(source, destination);
			
		// The blur, radial blur and bloom textures stay held until after the final combine, then
		// they are released.
		RenderTexture.ReleaseTemporary(blurTex);
		RenderTexture.ReleaseTemporary(radialBlurTex);
		if(bloomTex != null)
		{
			RenderTexture.active = null;
			RenderTexture.ReleaseTemporary(bloomTex);
		}

    }

    #region public methods

    /// <summary>
    /// Does nothing until CheckResources has made a material. Opacity is always updated, and the
    /// texture only when one is passed. Without fading, the overlay snaps fully on or off; with
    /// fading, a coroutine runs at speed intensity units per second.
    /// </summary>
    public void ShowOverlay(bool show, bool fade, float speed, float opacity = 0.5f, Texture2D overlayTex = null)
    {
        if (material == null)
        {
            return;
        }
        SimpleOverlay_Opacity = opacity;
        if (overlayTex != null)
        {
            SimpleOverlay = overlayTex;
            
        }
        material.SetTexture("_SimpleOverlay_Tex", SimpleOverlay);
        if (!fade)
        {
            Enable_SimpleOverlay = show;
            SimpleOverlay_Intensity = show ? 1 : 0;
            return;
        }

        StartCoroutine(DoOverlayFade(show, speed));
    }

    /// <summary>
    /// Moves the intensity toward 1 or 0 by deltaTime times speed each frame, so speed 2 covers the
    /// full range in half a second. A later opposite call flips isShow and ends this loop, while
    /// same-direction calls both advance it each frame.
    /// </summary>
    public IEnumerator DoOverlayFade(bool show, float speed)
    {
        isShow = show;
        Enable_SimpleOverlay = true;

        if (isShow)
        {
            while (isShow && SimpleOverlay_Intensity < 1)
            {
                if (!Enable_SimpleOverlay)
                {
                    Enable_SimpleOverlay = true;
                }
                SimpleOverlay_Intensity = Mathf.Clamp01(SimpleOverlay_Intensity + Time.deltaTime * speed);
                yield return 0;
            }
        }
        
        else
        {
            while (!isShow && SimpleOverlay_Intensity > 0)
            {
                SimpleOverlay_Intensity = Mathf.Clamp01(SimpleOverlay_Intensity - Time.deltaTime * speed);
                yield return 0;
            }

            // After the fade-out the overlay is disabled so it costs nothing, unless a fade-in has
            // taken over meanwhile.
            if (!isShow)
                Enable_SimpleOverlay = false;
        }

    }

    /// <summary>
    /// A duration of 0 swaps the main LUT and contribution at once. Any other value blends over
    /// that many seconds through ChangeLUTTextureCo.
    /// </summary>
    public void ChangeLUTTexture(Texture2D newTex, float newContribution, float duration)
    {
        if (material == null)
        {
            return;
        }

        if (duration == 0)
        {
            ColorCorrection_LUT = newTex;
            material.SetTexture("_ColorCorrection_LUT", newTex);
            ColorCorrection_Contribution = newContribution;
            return;
        }

        StartCoroutine(ChangeLUTTextureCo(newTex, newContribution, duration));
    }


    /// <summary>
    /// Change LUT Texture
    /// </summary>
    /// <param name="newTex">New tex.</param>
    /// <param name="newContribution">New contribution.</param>
    /// <param name="duration">Duration. 0 for instant</param>
    private IEnumerator ChangeLUTTextureCo(Texture2D newTex, float newContribution, float duration)
    {
        // When a change is flagged as running, this raises the interrupt flag and waits one frame.
        // An earlier coroutine then sees the flag after its yield and exits before this one clears
        // it.
        if (isChangingLUT)
        {
            interruptChangeLUT = true;
            yield return 0;
        }

        interruptChangeLUT = false;
        isChangingLUT = true;

        material.EnableKeyword("ZZ_COLOR_CORRECTION_BLEND");

        // With no main LUT yet, the new one becomes the main one at once and the contribution
        // fades in.
        if (ColorCorrection_LUT == null)
            ChangeLUTTexture(newTex, ColorCorrection_Contribution, 0);
        // Contribution is lerped from its current value to the new one while the blend factor
        // rises from 0 toward 1; with duration 2, both are halfway after one second.
        float oContrib = ColorCorrection_Contribution;
        ColorCorrection_LUT_Blend = newTex;
        material.SetTexture("_ColorCorrection_LUT_Blend", newTex);


        float t = 0;

        while (t < duration)
        {
            ColorCorrection_Contribution = Mathf.Lerp(oContrib, newContribution, t / duration);
            ColorCorrection_Blend_Factor = t / duration;
            material.SetFloat("_ColorCorrection_Blend_Factor", ColorCorrection_Blend_Factor);
            yield return 0;

            // An interrupted blend leaves the contribution where it stopped, and the next change
            // starts lerping from there.
            if (interruptChangeLUT)
            {
                material.DisableKeyword("ZZ_COLOR_CORRECTION_BLEND");
                yield break;
            }

            t += Time.deltaTime;
        }

        // On completion, the new LUT becomes the main one and the blend factor returns to 0, so
        // the blend LUT no longer contributes.
        ColorCorrection_LUT = newTex;
        material.SetTexture("_ColorCorrection_LUT", ColorCorrection_LUT);
        ColorCorrection_Contribution = newContribution;

        ColorCorrection_Blend_Factor = 0;
        material.SetFloat("_ColorCorrection_Blend_Factor", ColorCorrection_Blend_Factor);
        material.DisableKeyword("ZZ_COLOR_CORRECTION_BLEND");
    }

    public void SetRadialBlurIntensity(float intensity)
    {
        RadialBlur_Intensity_Gameplay = intensity;
    }

    /// <summary>
    /// Projects a world point into viewport space and clamps each axis to 0–1, so the centre stays
    /// on screen even though the inspector allows -2 to 2. Does nothing when Awake found no camera.
    /// </summary>
    public void SetRadialBlurCenter(Vector3 worldPos)
    {
        if (camera == null)
        {
            return;
        }

        Vector3 viewportPos = camera.WorldToViewportPoint(worldPos);

        RadialBlur_CenterX = Mathf.Clamp01(viewportPos.x);
        RadialBlur_CenterY = Mathf.Clamp01(viewportPos.y);
    }

    #endregion

}
