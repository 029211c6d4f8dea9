using UnityEngine;

/// <summary>
/// The box a label's text is fitted into (see TextExtensions.SetText), and the outline and shadow
/// copies that follow the label's text.
/// </summary>
[RequireComponent(typeof(TextMesh))]
public class GUI_TextMesh : MonoBehaviour
{
	public float maxCharacterSize = 5f;
	public int width = 300;
	public int height = 60;

	public TextMesh[] outlines;
	public TextMesh shadow;

	public void UpdateOutlines()
	{
		if (outlines == null)
			return;
		foreach (TextMesh outline in outlines)
			CopyText(outline);
	}

	public void UpdateShadow()
	{
		if (shadow != null)
			CopyText(shadow);
	}

	private void CopyText(TextMesh copy)
	{
		TextMesh label = GetComponent<TextMesh>();
		copy.text = label.text;
		copy.font = label.font;
		copy.characterSize = label.characterSize;
		copy.fontSize = label.fontSize;
		copy.alignment = label.alignment;
		copy.anchor = label.anchor;
	}
}
