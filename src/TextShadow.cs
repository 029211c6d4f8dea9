/*
 * Adds a drop shadow to a 3D TextMesh by cloning this object as a child named "TextShadow". The
 * component is removed from the clone, the clone is offset, and it takes the text's properties.
 * Refresh reuses an existing child, so it can be called again to sync the text, size and
 * alignment.
 */
using UnityEngine;

public class TextShadow : MonoBehaviour
{
	public Color color = Color.black;
	public Vector2 offset = new Vector2(0, -2);
	
	private Transform trShadow;

	void Start ()
	{
		Refresh();
	}

    public void Refresh()
    {
        var originalText = GetComponent<TextMesh>();
        // Looking up the child first means repeated Refresh calls update one shadow instead of
        // adding more.
        trShadow = transform.FindChild("TextShadow");
        if (!trShadow)
        {
            trShadow = UnityEngine.Object.Instantiate(transform);
            // The copied TextShadow component is removed from the clone so the clone does not
            // carry the shadow behaviour itself.
            UnityEngine.Object.Destroy(trShadow.GetComponent<TextShadow>());
            trShadow.name = "TextShadow";

            trShadow.parent = originalText.transform;
            // The offset is applied once, at creation, so later changes to offset do not move an
            // existing shadow.
            trShadow.localPosition = new Vector3(offset.x, offset.y, 0.05f);
        }

        trShadow.GetComponent<TextMesh>().text = originalText.text;
        trShadow.GetComponent<TextMesh>().fontSize = originalText.fontSize;
        trShadow.GetComponent<TextMesh>().characterSize = originalText.characterSize;
        trShadow.GetComponent<TextMesh>().alignment = originalText.alignment;
        // The shadow colour comes from this component, not from the original text.
        trShadow.GetComponent<TextMesh>().color = this.color;
        // The shadow is a child of the text, so it takes the text's scale through its parent.
        trShadow.localScale = Vector3.one;
    }

}
