/*
 * Scrolls the texture offsets of up to three textures on a renderer's material over a set
 * duration. Init picks the shared or a per-renderer material and checks the shader keywords to
 * decide which of _MainTex, _Mask and _EffectTex to animate. StartEffect, reached from the context
 * menu, from OnEnable when playOnEnable is set, or directly, runs Init and then the coroutine,
 * which resets each offset to its start value and moves it by its speed every frame.
 */
using UnityEngine;
using System.Collections;

public class ZZKZEffect : MonoBehaviour {
	
	public Renderer renderer;
	public float duration = 1;
	public float xSpeed_Main = 1;
	public float ySpeed_Main = 1;
	public float xSpeed_Mask = 1;
	public float ySpeed_Mask = 1;
	public float xSpeed_Effect = 1;
	public float ySpeed_Effect = 1;
	public Vector2 startOffset_Main;
	public Vector2 startOffset_Mask;
	public Vector2 startOffset_Effect;
	public bool useSharedMaterial = true;
	public bool playOnEnable;
	
	Material mat;
	
	bool hasMainTex;
	bool hasMask;
	bool hasEffectTex;
	
	void OnEnable() {
		if (playOnEnable)
			StartEffect();
	}
	
	void Init() {
		// Editing the shared material changes every renderer that uses it; renderer.material gives
		// this renderer its own copy.
		if (useSharedMaterial)
			mat = renderer.sharedMaterial;
		else
			mat = renderer.material;
		
		// A texture whose keyword is absent is left untouched.
		hasMainTex = System.Array.IndexOf(mat.shaderKeywords, "MAIN_TEX") != -1;
		hasMask = System.Array.IndexOf(mat.shaderKeywords, "MASK") != -1;
		hasEffectTex = System.Array.IndexOf(mat.shaderKeywords, "EFFECT_TEX") != -1;
	}
	
	[ContextMenu("Play")]
	public void StartEffect() {
		Init();
		StartCoroutine (Effect_Co());
	}
	
	IEnumerator Effect_Co () {
		if (hasMainTex)
			mat.SetTextureOffset("_MainTex", startOffset_Main);
		if (hasMask)
			mat.SetTextureOffset("_Mask", startOffset_Mask);
		if (hasEffectTex)
			mat.SetTextureOffset("_EffectTex", startOffset_Effect);
		
		// t runs from 0 to 1; with duration 2 each frame adds half of deltaTime, so the loop lasts
		// about 2 seconds and a speed of 1 moves that offset about 2 units.
		float t = 0;
		while (t < 1) {
			if (hasMainTex) {
				Vector2 off = mat.GetTextureOffset("_MainTex");
				off.x += Time.deltaTime * xSpeed_Main;
				off.y += Time.deltaTime * ySpeed_Main;
				mat.SetTextureOffset("_MainTex", off);
			}
			
			if (hasMask) {
				Vector2 off = mat.GetTextureOffset("_Mask");
				off.x += Time.deltaTime * xSpeed_Mask;
				off.y += Time.deltaTime * ySpeed_Mask;
				mat.SetTextureOffset("_Mask", off);
			}
			
			if (hasEffectTex) {
				Vector2 off = mat.GetTextureOffset("_EffectTex");
				off.x += Time.deltaTime * xSpeed_Effect;
				off.y += Time.deltaTime * ySpeed_Effect;
				mat.SetTextureOffset("_EffectTex", off);
			}
			
			// A duration of 0 makes this float division infinite, ending the loop after one frame.
			t += Time.deltaTime * (1/duration);
			// Waits one frame before the next step.
			yield return 0;
		}
	}
}
