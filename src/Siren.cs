/*
 * Plays random siren sources one after another while sound is enabled.
 */
using System;
using UnityEngine;

public class Siren : MonoBehaviour
{
	public AudioSource[] sirens;
	private AudioSource lastSiren;

	private void Start()
	{
		// If sound is off at this point, lastSiren stays null and Update never starts a siren.
		if (User.SoundEnabled)
		{
			this.lastSiren = this.sirens[UnityEngine.Random.Range(0, this.sirens.Length)];
			this.lastSiren.Play();
		}
	}

	private void Update()
	{
		if (this.lastSiren != null && !this.lastSiren.isPlaying && User.SoundEnabled)
		{
			this.lastSiren = this.sirens[UnityEngine.Random.Range(0, this.sirens.Length)];
			this.lastSiren.Play();
		}
	}
}
