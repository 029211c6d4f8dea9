/*
 * Shows speed, gear and an RPM bar made of repeated ones in text meshes, and steers a wheel.
 */
using AssemblyCSharp;
using UnityEngine;

public class CockPit2 : ICockPit
{
	public Transform wheel;
	public TextMesh mph_txt;
	public TextMesh gear_txt;
	public TextMesh RPM_txt;
	private int speed;
	private int gear;
	private int rpm;
	private int lastSpeed;
	private int lastGear;
	private int lastRpm;
	public int gearRow = 20;

	public override void UpdateCock(float RPM, float speed, int gear)
	{
		this.speed = (int)speed;
		this.gear = gear;
		// Bars run from 0 to gearRow - 1, e.g. RPM 0.5 with gearRow 20 gives 10.
		this.rpm = Mathf.Min(this.gearRow - 1, (int)(RPM * this.gearRow));
		// Each text is rewritten only when its value changes since the last call.
		if (this.speed != this.lastSpeed)
		{
			this.mph_txt.text = Util.GetConvertedSpeed(this.speed) + string.Empty;
		}
		if (this.gear != this.lastGear)
		{
			this.gear_txt.text = this.gear.ToString();
		}
		if (this.rpm != this.lastRpm)
		{
			// Builds a number of n ones, e.g. 3 gives "111"; a long holds at most 19 ones, which
			// gearRow 20 reaches.
			long bars = 0L;
			for (int i = 0; i < this.rpm; i++)
			{
				bars *= 10L;
				bars += 1L;
			}
			this.RPM_txt.text = bars.ToString();
		}
		this.lastGear = this.gear;
		this.lastRpm = this.rpm;
		this.lastSpeed = this.speed;
	}

	public override void SetWheel(float rot)
	{
		if (this.wheel != null)
		{
			this.wheel.transform.localEulerAngles = new Vector3(0f, rot * this.maxWheelTurn, 0f);
		}
	}
}
