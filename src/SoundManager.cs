using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the 2D effects, the music and the ambient loop of a scene. Clips are loaded from
/// Resources by the name of their enum value. Nothing plays while sound is off.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public enum eSoundClip2D
	{
		GUI_Button_01 = 0,
		GUI_Button_02,
		GUI_PopUp,
		GUI_Level_Up,
		GUI_Menu_Mission_Complete_01,
		GUI_Progress_01,
		Game_Crash_02,
		Game_Nearmiss_01
	}

	public enum eAmbientType
	{
		NATURE = 0,
		FACTORY,
		rain,
		on_road_busy_no_traffic
	}

	public static SoundManager Instance;

	public AudioSource source2D;
	public AudioSource musicSource;
	public AudioSource ambientSource;

	public string menuMusicName = "Music_Menu";
	public string raceMusicName = "Music_Race";

	void Awake()
	{
		Instance = this;
		if (source2D == null) source2D = gameObject.AddComponent<AudioSource>();
		if (musicSource == null) musicSource = gameObject.AddComponent<AudioSource>();
		if (ambientSource == null) ambientSource = gameObject.AddComponent<AudioSource>();
		musicSource.loop = true;
		ambientSource.loop = true;
	}

	void Update()
	{
		// Sound turned off while something loops stops it.
		if (!User.SoundEnabled)
		{
			if (musicSource.isPlaying) musicSource.Stop();
			if (ambientSource.isPlaying) ambientSource.Stop();
		}
	}

	/// <summary>
	/// Plays the clip the given number of times, one after the other.
	/// </summary>
	public void Play2D(eSoundClip2D clip, int times = 1)
	{
		if (!User.SoundEnabled)
			return;
		AudioClip audioClip = Resources.Load<AudioClip>(clip.ToString());
		if (audioClip == null)
			return;
		StartCoroutine(Play2DTimes(audioClip, times));
	}

	private IEnumerator Play2DTimes(AudioClip clip, int times)
	{
		for (int i = 0; i < times; i++)
		{
			if (!User.SoundEnabled)
				yield break;
			source2D.clip = clip;
			source2D.Play();
			yield return new WaitForSeconds(clip.length);
		}
	}

	/// <summary>
	/// Menu music when menu is true, race music otherwise; the same music already playing goes on.
	/// </summary>
	public void PlayMusic(bool menu)
	{
		if (!User.SoundEnabled)
			return;
		PlayLoop(musicSource, menu ? menuMusicName : raceMusicName);
	}

	public void PlayAmbient(eAmbientType type)
	{
		if (!User.SoundEnabled)
			return;
		PlayLoop(ambientSource, type.ToString());
	}

	public void StopAmbient()
	{
		ambientSource.Stop();
	}

	private void PlayLoop(AudioSource source, string clipName)
	{
		if (source.isPlaying && source.clip != null && source.clip.name == clipName)
			return;
		AudioClip audioClip = Resources.Load<AudioClip>(clipName);
		if (audioClip == null)
			return;
		source.clip = audioClip;
		source.Play();
	}
}
