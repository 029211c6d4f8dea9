/*
 * Blinks a lens flare, or the Renderer when isFlare is false, on for onTime and off for offTime
 * seconds after startDelay. It deactivates itself when NeedDisableAtDayTime is set and the level
 * needs no flashlight.
 */
using System;
using UnityEngine;

public class FlashLight : MonoBehaviour
{
	public float startDelay;
	public bool NeedDisableAtDayTime;
	private bool isON;
	private float elapsed;
	public LensFlare flare;
	public float onTime = 1f;
	public float offTime = 1f;
	public bool isFlare = true;

	private void Start()
	{
		// A negative start delays the first switch-on, and the 0–0.25 s jitter keeps lights with
		// identical settings out of step.
		this.elapsed = -this.startDelay;
		this.elapsed -= UnityEngine.Random.Range(0f, 0.25f);
		if (this.NeedDisableAtDayTime && !RoadGenerator.Instance.levelData.NeedFlashLight)
		{
			base.gameObject.SetActive(false);
		}
	}

	private void Update()
	{
		this.elapsed += Time.deltaTime;
		if (this.isON && this.elapsed > this.onTime)
		{
			this.elapsed -= this.onTime;
			this.isON = false;
			if (this.isFlare)
			{
				this.flare.enabled = false;
			}
			else
			{
				base.GetComponent<Renderer>().enabled = false;
			}
		}
		if (!this.isON && this.elapsed > this.offTime)
		{
			this.elapsed -= this.offTime;
			this.isON = true;
			if (this.isFlare)
			{
				this.flare.enabled = true;
			}
			else
			{
				base.GetComponent<Renderer>().enabled = true;
			}
		}
	}
}
