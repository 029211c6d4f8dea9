/*
 * Gives a UI Text an outline by creating four copies in the border colour, offset around it, under
 * a new container object, and then moving the original into that container. The work happens only
 * when no shadows exist yet and the border colour is not white. The copies take the text and style
 * at call time, so later changes to the original do not reach them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class TextExtension : MonoBehaviour
{
    /// <summary>
    /// A list that is already filled suppresses creation, so repeated calls do nothing.
    /// </summary>
    public List<Text> shadows;

    public void SetShadows(Text originalText, Color borderColor)
    {
        if ((shadows == null || shadows.Count == 0) && borderColor != Color.white)
        {
            // The container takes the original's parent and position, so the group appears where
            // the text was.
            var bg = new GameObject();
            bg.transform.parent = originalText.transform.parent;
            bg.transform.position = originalText.transform.position;
            bg.transform.localScale = Vector3.one;

            shadows = new List<Text>();
            for (int i = 0; i < 4; i++)
            {
                // 新しいTextコンポーネントを作る
                var shadow = new GameObject();
                var shadowText = shadow.AddComponent<Text>();
                shadowText.gameObject.layer = LayerMask.NameToLayer("UI");
                shadowText.transform.parent = bg.transform;

                //パラメータ複製
                shadowText.text = originalText.text;
                shadowText.alignment = originalText.alignment;
                // Anchors and size are copied so the copies lay out like the original. Their
                // position is overwritten by the offsets below.
                shadowText.rectTransform.anchoredPosition = originalText.rectTransform.anchoredPosition;
                shadowText.rectTransform.anchorMin = originalText.rectTransform.anchorMin;
                shadowText.rectTransform.anchorMax = originalText.rectTransform.anchorMax;
                shadowText.color = borderColor;

                shadowText.font = originalText.font;
                shadowText.fontSize = originalText.fontSize;
                shadowText.fontStyle = originalText.fontStyle;
                shadowText.lineSpacing = originalText.lineSpacing;
                shadowText.resizeTextMinSize = originalText.resizeTextMinSize;
                shadowText.resizeTextMaxSize = originalText.resizeTextMaxSize;
                shadowText.resizeTextForBestFit = originalText.resizeTextForBestFit;
                shadowText.rectTransform.sizeDelta = originalText.rectTransform.sizeDelta;

                shadowText.transform.localRotation = Quaternion.Euler(Vector3.zero);
                shadowText.transform.localScale = new Vector3(1, 1, 1);
                // The four offsets are (1,−2), (1,1), (−1,1) and (−1,−1) in local units, each with
                // z set to 0.1.
                switch (i)
                {
                    case 0:
                        shadowText.transform.localPosition = new Vector3(1, -2, 0.1f);
                        break;
                    case 1:
                        shadowText.transform.localPosition = new Vector3(1, 1, 0.1f);
                        break;
                    case 2:
                        shadowText.transform.localPosition = new Vector3(-1, 1, 0.1f);
                        break;
                    case 3:
                        shadowText.transform.localPosition = new Vector3(-1, -1, 0.1f);
                        break;
                }
                shadows.Add(shadowText);
            }

            //本体はbgの中にいれる
            originalText.transform.parent = bg.transform;
            originalText.transform.localPosition = new Vector3(0, 0, 0);
        }
    }
}
