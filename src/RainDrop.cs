/*
 * A camera image effect that passes each rendered frame through a shader together with a rain
 * texture and a distortion intensity. The component disables itself when image effects or the
 * shader are not supported. A linked rain scene object is switched on and off with the component
 * and destroyed with it.
 */
using UnityEngine;
 
[RequireComponent(typeof(Camera))]
[AddComponentMenu("Image Effects/GardeMex/RainDrop")]
[ExecuteInEditMode]
public class RainDrop : MonoBehaviour {
	public Texture rainTexture; 
	public float distorsionIntensity = 0; 
	public GameObject rainScene; 
	public Shader shader;
	
	protected virtual void Start () { 
		
		if(!SystemInfo.supportsImageEffects ) {
			enabled = false;
			return;
		}
		
		if (!shader  || !shader.isSupported)
			enabled = false;		
	}
	
	Material m_Material;
	public static bool CanUse = false;
	
	/// <summary>
	/// The material is created on first use and hidden from saving; OnDisable destroys it, and the
	/// next access builds a new one.
	/// </summary>
	protected Material material {
		get {
			if (m_Material == null) {
				m_Material = new Material(shader);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}
	
	protected virtual void OnDisable() {
		if( m_Material ) {
			DestroyImmediate( m_Material );
		}
		
		// Deactivates the rain scene whenever the effect is turned off, matching OnEnable below.
		if(rainScene != null) {
			rainScene.SetActive(false);
		}
	}
	
	protected virtual void OnEnable() {
		if(rainScene != null) {
			rainScene.SetActive(true);
		}
	}
	
	protected virtual void OnDestroy() {
		if(rainScene != null) {
			DestroyImmediate(rainScene);
		}
	}
	
	/// <summary>
	/// The rendered frame goes in as _MainTex and is drawn to the destination through the material.
	/// </summary>
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		material.SetTexture("_MainTex", source);
		material.SetTexture("_RainTex", rainTexture);
		material.SetFloat("_DistIntensity", distorsionIntensity);
		Graphics.Blit(source, destination, material);
	}
}
