using UnityEngine;

/// <summary>
/// A bar filled from the left: the fill's x scale is the progress, 0 to 1.
/// </summary>
public class Progressbar : MonoBehaviour
{
	public Transform fill;
	public float progress;

	public void SetProgress(float progress)
	{
		this.progress = Mathf.Clamp01(progress);
		Vector3 scale = fill.localScale;
		scale.x = this.progress;
		fill.localScale = scale;
	}
}
