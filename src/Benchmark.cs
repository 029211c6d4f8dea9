/*
 * Measures rendering speed by counting frames while a transform spins for five seconds. The count
 * is scaled to exactly five seconds and halved once for each missing shadow or render-texture
 * capability. It is then saved, sent to analytics when present, and used to turn User.Shadows on
 * above 130 before the level-select scene loads. HasScore is a shortcut: a device in the list
 * whose model matches supplies the score directly. Regaining focus or resuming from pause ends the
 * run early with shadows off.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Benchmark : MonoBehaviour
{
	public Transform rotate;
	private int score;
	private float time;
	private bool started;
	public List<Device> devices = new List<Device>();

	private void Start()
	{
		this.score = 0;
		this.time = 0f;
	}

	/// <summary>
	/// Only an exact model match counts, and the first match in the list wins; false means the
	/// timed run is needed.
	/// </summary>
	public bool HasScore()
	{
		using (List<Device>.Enumerator enumerator = this.devices.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Device current = enumerator.Current;
				if (current.modelName == SystemInfo.deviceModel)
				{
					if (current.score > 130)
					{
						User.Shadows = true;
					}
					else
					{
						User.Shadows = false;
					}
					PlayerPrefs.SetInt("BenchmarkScore", current.score);
					return true;
				}
			}
		}
		return false;
	}

	private void OnApplicationFocus(bool focus)
	{
		if (focus)
		{
			base.enabled = false;
			User.Shadows = false;
			Application.LoadLevel((int)GUI2D.Scenes.LevelSelect);
		}
	}

	private void OnApplicationPause(bool pause)
	{
		if (!pause)
		{
			base.enabled = false;
			User.Shadows = false;
			Application.LoadLevel((int)GUI2D.Scenes.LevelSelect);
		}
	}

	private void Update()
	{
		// The first frame is skipped, so it is neither counted nor timed.
		if (!this.started)
		{
			this.started = true;
			return;
		}
		this.score++;
		this.time += Time.unscaledDeltaTime;
		this.rotate.eulerAngles = new Vector3(0f, this.time * 100f, 0f);
		if (this.time >= 5f)
		{
			// Normalizes to a five-second window, e.g. 310 frames in 5.02 s gives 310 * 5 / 5.02 ≈
			// 308.
			this.score = (int)(this.score * (5f / this.time));
			if (!SystemInfo.supportsShadows)
			{
				this.score = (int)(this.score * 0.5f);
			}
			if (!SystemInfo.supportsRenderTextures)
			{
				this.score = (int)(this.score * 0.5f);
			}
			if (PluginManager.analytics != null)
			{
				Dictionary<string, string> parameters = new Dictionary<string, string>();
				parameters.Add("model", SystemInfo.deviceModel);
				parameters.Add("score", this.score.ToString());
				PluginManager.analytics.TrackEvent(eEvent.userProperty, parameters, false);
			}
			PlayerPrefs.SetInt("BenchmarkScore", this.score);
			Debug.Log("Score: " + this.score.ToString());
			// Disabling stops further Update calls, so the result is stored and reported only
			// once.
			base.enabled = false;
			if (this.score > 130)
			{
				User.Shadows = true;
			}
			else
			{
				User.Shadows = false;
			}
			Application.LoadLevel((int)GUI2D.Scenes.LevelSelect);
		}
	}
}
