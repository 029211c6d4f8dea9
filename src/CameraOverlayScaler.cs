/*
 * Resizes an overlay in front of the camera each frame so it fills the view at the current field
 * of view. The distance is the overlay's local z, and the width-to-height ratio captured at Start
 * is kept.
 */
using UnityEngine;

public class CameraOverlayScaler : MonoBehaviour
{
	public Camera camera;
	private float distance;
	private float aspectRatio;

	private void Start()
	{
		this.distance = base.transform.localPosition.z;
		this.aspectRatio = base.transform.localScale.x / base.transform.localScale.y;
	}

	private void Update()
	{
		// Visible height is 2·distance·tan(fov/2), e.g. fov 60 at distance 1 gives about 1.15.
		float height = Mathf.Tan(this.camera.fieldOfView / 2f * Mathf.Deg2Rad) * this.distance * 2f;
		Vector3 localScale = base.transform.localScale;
		localScale.y = height;
		localScale.x = height * this.aspectRatio;
		base.transform.localScale = localScale;
	}
}
