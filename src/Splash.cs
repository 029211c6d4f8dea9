/*
 * Runs the launch splash: it fits the camera to the screen, picks a random material, and starts
 * the Matinee coroutine. That coroutine fades the background, shows the splash object, plays one
 * random clip, waits, then either runs the benchmark or loads the level select scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Splash : MonoBehaviour
{
	/// <summary>
	/// Reset in Awake, so each load of this scene starts with false.
	/// </summary>
	public static bool isAnimFinished = false;
	
	public Camera cam;
	public Animation zipzapSplashAnim;
	public MeshRenderer zipzapMesh;
	public List<Material> zipzapMaterials;
	public Animation zipzapAnim;
	
	public Benchmark benchmark;
	
	//graphic related
	public float fadeOutTime = 0.1f;
	public float fadeWaitTime = 0.1f;
	public float fadeInTime = 0.1f;
	public float zipzapWaitTime = 0.1f;
	
	void Awake()
	{
		isAnimFinished = false;
		cam.backgroundColor = Color.white;
	}
	
	// Use this for initialization
	void Start () {
		// Keeps half the visible width at 384 units; for 1920x1080, 1080/1920*384 = 216.
		cam.orthographicSize = (float)Screen.height / Screen.width * 384;
		zipzapMesh.material = zipzapMaterials[UnityEngine.Random.Range(0, zipzapMaterials.Count)];
		StartCoroutine(Matinee());
		PluginManager.ads.CacheFullscreenAd();
		PluginManager.ads.CacheFullscreenAd("AppLaunch");
	}
	
	IEnumerator Matinee()
	{
		float t = 0f;
		Color c = new Color(1f, 1f, 1f);
		Color c2 = Color.white;
		
		zipzapSplashAnim.gameObject.SetActive(false);
		c.a = 1;
		
		while(t < 1f)
		{
			// The fade takes about 0.1 s; Clamp01 stops an overshoot on the last frame.
			t += 10.0f * Time.deltaTime;
			cam.backgroundColor = Color.Lerp(c2, c, Mathf.Clamp01(t));
			yield return 0;
		}
		
		c.a = 1;
		cam.backgroundColor = c;

		zipzapSplashAnim.gameObject.SetActive(true);
		
		//play some zipzap animation here
		int index = UnityEngine.Random.Range(0, zipzapAnim.GetClipCount());
		int i = 0;
		// The Animation's states are walked in order up to the chosen index; with no clips,
		// nothing plays.
		foreach (AnimationState state in zipzapAnim)
		{
			if (i == index)
			{
				zipzapAnim.Play(state.name);
				break;
			}
			i++;
		}
		
		//show zipzap animation for a short amount of time
		yield return new WaitForSeconds(zipzapWaitTime);
		
		// The benchmark runs only when neither the saved score nor benchmark.HasScore() reports
		// one.
		if(PlayerPrefs.GetInt("BenchmarkScore", 0) == 0)
		{
			if(!benchmark.HasScore())
				benchmark.gameObject.SetActive(true);
			else
				Application.LoadLevel((int)GUI2D.Scenes.LevelSelect);
		}
		else
			Application.LoadLevel((int)GUI2D.Scenes.LevelSelect);
	}
}
