/*
 * Fills the attached TextMesh with the localized string for ID on Start; SetText can be called
 * again to refresh it.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class GUI_LocalizationText : MonoBehaviour {
	public string ID;
	TextMesh text;

	void Start() {
		SetText();
	}

	public void SetText() {
		text = GetComponent<TextMesh> ();
		if (text != null) {
			string txt = Localization.Localize(ID);
			text.SetText(txt);
		}
	}
}
