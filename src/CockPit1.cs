/*
 * Turns a speed needle and a smoothed RPM needle on a dial and steers a wheel transform.
 */
using AssemblyCSharp;
using UnityEngine;

public class CockPit1 : ICockPit
{
	public Transform wheel;
	public Transform kmhPin;
	public Transform rpmPin;
	private float MaxSpeed = 1f;
	private float lastRpm;
	public float maxKmhTurn = 280f;
	public float startKmhAngle = 320f;
	public float maxKmh = 120f;
	public float maxRpmTurn = 280f;
	public float startRpmAngle = 320f;

	public override void UpdateCock(float RPM, float speed, int gear)
	{
		// RPM eases toward its input at a rate of 10 per second, then is clamped to 0..1 for the
		// needle.
		this.lastRpm += (RPM - this.lastRpm) * Time.deltaTime * 10f;
		if (this.kmhPin != null)
		{
			// A converted speed of 60 out of 120 gives 320 - 140 = 180 degrees; the speed fraction
			// is not clamped.
			this.kmhPin.transform.localEulerAngles = new Vector3(0f, 0f, this.startKmhAngle - this.maxKmhTurn * (Util.GetConvertedSpeed(speed) / this.maxKmh));
		}
		if (this.rpmPin != null)
		{
			this.rpmPin.transform.localEulerAngles = new Vector3(0f, 0f, this.startRpmAngle - Mathf.Clamp01(this.lastRpm) * this.maxRpmTurn);
		}
	}

	public override void SetWheel(float rot)
	{
		if (this.wheel != null)
		{
			// Steering is scaled by maxWheelTurn, e.g. rot 0.5 with 30 gives a 15 degree yaw.
			this.wheel.transform.localEulerAngles = new Vector3(0f, rot * this.maxWheelTurn, 0f);
		}
	}
}
