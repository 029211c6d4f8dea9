/*
 * Base for cockpit displays: subclasses override UpdateCock and SetWheel, which do nothing here,
 * and maxWheelTurn scales wheel steering.
 */
using AssemblyCSharp;
using UnityEngine;

public class ICockPit : MonoBehaviour
{
	public float maxWheelTurn = 30f;

	public virtual void SetWheel(float rot)
	{
	}

	public virtual void UpdateCock(float RPM, float speed, int gear)
	{
	}
}
