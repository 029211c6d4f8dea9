using AssemblyCSharp;
using UnityEngine;

public class TPSModel : MonoBehaviour
{
	public Transform wheel;
	public Transform wheelyt;
	public Transform body;
	public float maxWheelTurn = 10f;
	public Vector3 maxBikeAngles = Vector3.zero;

	/// <summary>
	/// Lean and wheel turn scale linearly with turning, and wheelie pitch with wheely; positive
	/// turning rolls the body the opposite way on z.
	/// </summary>
	public void SetTurning(float turning, float wheely)
	{
		Vector3 localEulerAngles = this.body.localEulerAngles;
		localEulerAngles.y = this.maxBikeAngles.y * turning;
		localEulerAngles.z = this.maxBikeAngles.z * -turning;
		this.body.localEulerAngles = localEulerAngles;
		Vector3 localEulerAngles2 = this.wheelyt.localEulerAngles;
		localEulerAngles2.x = this.maxBikeAngles.x * wheely;
		this.wheelyt.localEulerAngles = localEulerAngles2;
		Vector3 localEulerAngles3 = this.wheel.localEulerAngles;
		localEulerAngles3.y = this.maxWheelTurn * turning;
		this.wheel.localEulerAngles = localEulerAngles3;
	}
}
