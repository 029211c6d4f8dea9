/*
 * Every frame, copies a into the alpha of the renderer material's propertyName colour and leaves
 * the RGB unchanged.
 */
using UnityEngine;

public class FadeAnimationFix : MonoBehaviour
{
	public float a;
	public string propertyName = "_Color";

	private void Update()
	{
		Color color = base.GetComponent<MeshRenderer>().material.GetColor(this.propertyName);
		color.a = this.a;
		base.GetComponent<MeshRenderer>().material.SetColor(this.propertyName, color);
	}
}
