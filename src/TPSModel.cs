/*
 * Poses a third-person bike model from inputs. Turning yaws and rolls the body and steers the
 * wheel, while the wheelie value pitches a separate transform. Axes that are not set keep their
 * current angles.
 */
using AssemblyCSharp;
using UnityEngine;

public class TPSModel : MonoBehaviour
{
	public Transform wheel;
	public Transform wheelyt;
	public Transform body;
	public float maxWheelTurn = 10f;
	public Vector3 maxBikeAngles = Vector3.zero;

	public void SetTurning(float turning, float wheely)
	{
		Vector3 bodyAngles = this.body.localEulerAngles;
		bodyAngles.y = this.maxBikeAngles.y * turning;
		// Roll has the opposite sign to yaw, e.g. turning 0.5 with maxBikeAngles (0, 20, 30) gives
		// a yaw of 10 and a roll of -15.
		bodyAngles.z = this.maxBikeAngles.z * -turning;
		this.body.localEulerAngles = bodyAngles;
		Vector3 wheelieAngles = this.wheelyt.localEulerAngles;
		wheelieAngles.x = this.maxBikeAngles.x * wheely;
		this.wheelyt.localEulerAngles = wheelieAngles;
		Vector3 wheelAngles = this.wheel.localEulerAngles;
		wheelAngles.y = this.maxWheelTurn * turning;
		this.wheel.localEulerAngles = wheelAngles;
	}
}
