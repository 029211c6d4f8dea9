/*
 * Shows speed, gear and an RPM bar of repeated ones in text meshes. It also turns one needle by
 * smoothed RPM and steers a wheel. The gear and RPM texts may be left unassigned.
 */
using AssemblyCSharp;
using UnityEngine;

public class CockPit5 : ICockPit
{
	public TextMesh mph_txt;
	public TextMesh gear_txt;
	public TextMesh RPM_txt;
	public Transform rotate;
	public float startAngle;
	public Transform wheel;
	private int speed;
	private int gear;
	private int rpm;
	private int lastSpeed;
	private int lastGear;
	private int lastRpm;
	private float smoothedRpm;
	public float maxAngle = -220f;

	public override void UpdateCock(float RPM, float speed, int gear)
	{
		this.speed = (int)speed;
		this.gear = gear;
		// Splits RPM into 15 steps capped at 14, e.g. RPM 1 gives 14 ones and 0.5 gives 7.
		this.rpm = Mathf.Min(14, (int)(RPM * 15f));
		if (this.speed != this.lastSpeed)
		{
			this.mph_txt.text = Util.GetConvertedSpeed(this.speed) + string.Empty;
		}
		if (this.gear != this.lastGear && this.gear_txt != null)
		{
			this.gear_txt.text = this.gear.ToString();
		}
		if (this.rpm != this.lastRpm)
		{
			long bars = 0L;
			for (int i = 0; i < this.rpm; i++)
			{
				bars *= 10L;
				bars += 1L;
			}
			if (this.RPM_txt != null)
			{
				this.RPM_txt.text = bars.ToString();
			}
		}
		this.lastGear = this.gear;
		this.lastRpm = this.rpm;
		this.lastSpeed = this.speed;
		// The needle follows RPM eased at 10 per second, e.g. a steady 0.5 gives startAngle - 110
		// with the default maxAngle.
		this.smoothedRpm += (RPM - this.smoothedRpm) * Time.deltaTime * 10f;
		this.rotate.localEulerAngles = new Vector3(0f, 0f, this.startAngle + Mathf.Clamp01(this.smoothedRpm) * this.maxAngle);
	}

	public override void SetWheel(float rot)
	{
		if (this.wheel != null)
		{
			this.wheel.transform.localEulerAngles = new Vector3(0f, rot * this.maxWheelTurn, 0f);
		}
	}
}
