/*
 * A cockpit with no gauges; its updates and wheel steering do nothing.
 */
using AssemblyCSharp;
using UnityEngine;

public class CockPit3 : ICockPit
{
	public override void UpdateCock(float RPM, float speed, int gear)
	{
	}
}
