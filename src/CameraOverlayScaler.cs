using UnityEngine;

/// <summary>
/// Resizes an overlay quad to exactly fill the view at its set distance as the field of view
/// changes.
/// </summary>
public class CameraOverlayScaler : MonoBehaviour
{
	public Camera camera;
	private float b;
	private float aspectRatio;

	private void Start()
	{
		this.b = base.transform.localPosition.z;
		// The starting width to height ratio is kept for every resize.
		this.aspectRatio = base.transform.localScale.x / base.transform.localScale.y;
	}

	private void Update()
	{
		// Visible height at distance b is 2·b·tan(fov/2), e.g. fov 60 at b 1 gives about 1.15.
		float d = Mathf.Tan(this.camera.fieldOfView / 2f * 0.0174532924f) * this.b * 2f;
		Vector3 localScale = base.transform.localScale;
		localScale.y = d;
		localScale.x = d * this.aspectRatio;
		base.transform.localScale = localScale;
	}
}
