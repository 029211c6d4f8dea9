using UnityEngine;

/// <summary>
/// Small helpers the scene builders use to make objects in code, as a scene file would hold them.
/// Objects made under a parent take its layer, so the whole GUI sits on the UI layer.
/// </summary>
static class Build
{
	public const int UILayer = 5;

	public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.layer = parent.gameObject.layer;
			go.transform.SetParent(parent, false);
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Go(name, parent, x, y, z).AddComponent<T>();
	}

	/// <summary>
	/// A label fitted into a box of width x height GUI units, as the game's SetText fits it.
	/// </summary>
	public static TextMesh Text(string name, Transform parent, float x, float y, string text = "", int width = 300, int height = 60)
	{
		GameObject go = Go(name, parent, x, y, -1);
		go.transform.localScale = new Vector3(4, 4, 1);
		TextMesh label = go.AddComponent<TextMesh>();
		label.anchor = TextAnchor.MiddleCenter;
		label.alignment = TextAlignment.Center;
		label.characterSize = 5;
		label.text = text;
		GUI_TextMesh box = go.AddComponent<GUI_TextMesh>();
		box.maxCharacterSize = 5;
		box.width = width;
		box.height = height;
		return label;
	}

	/// <summary>
	/// A label whose words come from the language file; its GUI_LocalizationText sets them at Start.
	/// </summary>
	public static TextMesh Localized(string name, Transform parent, float x, float y, string id, int width = 300, int height = 60)
	{
		TextMesh label = Text(name, parent, x, y, string.Empty, width, height);
		label.gameObject.AddComponent<GUI_LocalizationText>().ID = id;
		return label;
	}

	/// <summary>
	/// A tappable button: a box collider the GUI's taps hit, with an optional localized caption.
	/// </summary>
	public static Transform Button(string name, Transform parent, float x, float y, string captionId = null, float width = 220, float height = 80)
	{
		GameObject go = Go(name, parent, x, y, -2);
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		Quad("bg", go.transform, 0, 0, width, height, 1);
		if (captionId != null)
			Localized("caption", go.transform, 0, 0, captionId, (int)width - 20, (int)height - 10);
		return go.transform;
	}

	/// <summary>
	/// A flat coloured rectangle (a plane mesh with its own material).
	/// </summary>
	public static MeshRenderer Quad(string name, Transform parent, float x, float y, float width, float height, float z = 0)
	{
		GameObject go = Go(name, parent, x, y, z);
		go.transform.localScale = new Vector3(width, height, 1);
		MeshRenderer renderer = go.AddComponent<MeshRenderer>();
		renderer.sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
		renderer.sharedMaterial.name = name;
		return renderer;
	}

	/// <summary>
	/// A bar filled from the left edge: the fill is scaled on x by the progress.
	/// </summary>
	public static Progressbar Bar(string name, Transform parent, float x, float y, float width, float height)
	{
		GameObject go = Go(name, parent, x, y);
		Progressbar bar = go.AddComponent<Progressbar>();
		bar.fill = Go("fill", go.transform, -width / 2).transform;
		Quad("quad", bar.fill, width / 2, 0, width, height);
		return bar;
	}

	/// <summary>
	/// A popup's show and hide animation clips, which GUI_Base plays by name.
	/// </summary>
	public static Animation PopupAnimation(GameObject go)
	{
		Animation anim = go.AddComponent<Animation>();
		anim.AddClip(new AnimationClip("GUI_Popup_Show", 0.2f), "GUI_Popup_Show");
		anim.AddClip(new AnimationClip("GUI_Popup_Hide", 0.2f), "GUI_Popup_Hide");
		anim.clip = anim.GetClip("GUI_Popup_Show");
		return anim;
	}
}
