using UnityEngine;
using System.Globalization;

/// <summary>
/// Text formatting and easing helpers shared by the screens and the race.
/// </summary>
public static class Util
{
	/// <summary>
	/// Thousands separated by commas, e.g. 12345 gives "12,345".
	/// </summary>
	public static string FormatCash(int cash)
	{
		return cash.ToString("#,0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Up to two decimals, none when whole, e.g. 1.5f gives "1.5" and 2f gives "2".
	/// </summary>
	public static string FormatFloat(float value)
	{
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Minutes and whole seconds as "mm:ss", e.g. 75.4 gives "01:15".
	/// </summary>
	public static string GetFormattedTime(float seconds)
	{
		int total = (int)Mathf.Max(0f, seconds);
		return string.Format(CultureInfo.InvariantCulture, "{0:00}:{1:00}", total / 60, total % 60);
	}

	/// <summary>
	/// Game speed is in world units (metres) per second; shown in km/h.
	/// </summary>
	public static int GetConvertedSpeed(float speed)
	{
		return Mathf.RoundToInt(speed * 3.6f);
	}

	/// <summary>
	/// Lerp eased out along a quarter sine: fast at the start, slow at the end.
	/// </summary>
	public static float Sinerp(float from, float to, float t)
	{
		return Mathf.Lerp(from, to, Mathf.Sin(t * Mathf.PI * 0.5f));
	}

	/// <summary>
	/// Lerp that overshoots the end and bounces back to settle exactly on it at t = 1.
	/// </summary>
	public static Vector3 Berp2(Vector3 start, Vector3 end, float t)
	{
		t = Mathf.Clamp01(t);
		if (t >= 1f)
			return end;
		float f = (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * (float)System.Math.Pow(1f - t, 2.2f) + t) * (1f + (1.2f * (1f - t)));
		return start + (end - start) * f;
	}

	/// <summary>
	/// Cubic Hermite spline from p1 to p2 with the given tangents; x and y are set, z is 0.
	/// </summary>
	public static Vector3 Hermite(Vector2 p1, Vector2 tangent1, Vector2 p2, Vector2 tangent2, float t)
	{
		float t2 = t * t;
		float t3 = t2 * t;
		float h00 = 2f * t3 - 3f * t2 + 1f;
		float h10 = t3 - 2f * t2 + t;
		float h01 = -2f * t3 + 3f * t2;
		float h11 = t3 - t2;
		Vector2 v = p1 * h00 + tangent1 * h10 + p2 * h01 + tangent2 * h11;
		return new Vector3(v.x, v.y, 0f);
	}

	/// <summary>
	/// Signed shortest turn from a to b in degrees, between -180 and 180.
	/// </summary>
	public static float AngleDiff(float a, float b)
	{
		float d = (b - a) % 360f;
		if (d > 180f)
			d -= 360f;
		else if (d < -180f)
			d += 360f;
		return d;
	}
}
