/*
 * Extension methods that put text on a TextMesh in the current language's font and material, then
 * wrap and shrink it to fit a box. SetText swaps font and material, sets the text and, for labels
 * with GUI_TextMesh, fits it and refreshes outlines and shadow, while FitToSize does the wrapping.
 * All scratch values live in static fields shared by every call.
 */
using UnityEngine;

public static class TextExtensions
{
  private static Renderer tsRenderer = null;
  static public bool needLog = false;
  static TextShadow textShadow = null;

  public static void SetText(this TextMesh label, string text, bool fit = true)
  {
    // In play mode identical text returns early, so font, material and fitting are not reapplied
    // for it.
    if (Application.isPlaying)
    {
      if (label.text == text)
        return;
    }

    if (label.font != Localization.GetFont())
    {
      label.font = Localization.GetFont();
    }

    if (label.GetComponent<MeshRenderer>().sharedMaterial != Localization.GetMaterial())
    {
      label.GetComponent<MeshRenderer>().material = Localization.GetMaterial();
    }

    label.text = text;

    textMesh = label.GetComponent<GUI_TextMesh>();
    if (textMesh != null)
    {
      if (fit) label.FitToSize(textMesh.maxCharacterSize, textMesh.width, textMesh.height);

      textMesh.UpdateOutlines();
      textMesh.UpdateShadow();
    }

    textShadow = label.GetComponent<TextShadow>();
    if (textShadow != null)
    {
      textShadow.Refresh();      
    }
  }

  /// <summary>
  /// Fits once through SetText's default path when GUI_TextMesh is present, then again with the
  /// given limits, which decide the final size.
  /// </summary>
  public static void SetText(this TextMesh label, string text, float maxSize, int width, int height)
  {
    label.SetText(text);

    label.FitToSize(maxSize, width, height);

    if (label.GetComponent<TextShadow>() != null)
      label.GetComponent<TextShadow>().Refresh();
  }

  /// <summary>
  /// Same fitting as above, but keeps the label's current font and material.
  /// </summary>
  public static void SetTextNoFontChange(this TextMesh label, string text, float maxSize, int width, int height)
  {
    label.text = text;

    label.FitToSize(maxSize, width, height);

    if (label.GetComponent<TextShadow>() != null)
      label.GetComponent<TextShadow>().Refresh();
  }

  static GUI_TextMesh textMesh = null;
  /// <summary>
  /// Starts at maxSize and rebuilds the text word by word, breaking the line before any word that
  /// pushes the rendered width past width. If the very first word is too wide, or the height
  /// exceeds height, the size drops by 0.5 and the pass restarts. For example, maxSize 5 that is
  /// too tall at 5 and at 4.5 ends at 4 after three passes. Once a shrink goes below 1 the loop
  /// stops and the size is clamped to 1, fitted or not.
  /// </summary>
  public static void FitToSize(this TextMesh label, float maxSize, int width, int height)
  {
    originalText = label.text;
    label.characterSize = maxSize;

    words = originalText.Split(delimiterChars);

    tempStr = string.Empty;
    ok = true;

    len = words.Length;

    tsRenderer = label.GetComponent<Renderer>();

    while (true)
    {
      tempStr = string.Empty;
      label.text = string.Empty;
      ok = true;

      for (int i = 0; i < len; i++)
      {
        // tempStr holds the text from before this word, and it is empty only for the first word of
        // a pass.
        tempStr = string.Empty + label.text;
        if (i > 0)
        {
          label.text = label.text + " " + words[i];
        }
        else
        {
          label.text = label.text + words[i];
        }

        if (tsRenderer.bounds.size.x > width)
        {
          if (tempStr != string.Empty)
          {
            label.text = tempStr + "\n" + words[i];
          }
          else
          {
            label.characterSize -= 0.5f;
            i = words.Length; // to escape for sentence
            ok = false;
          }

          if (ok)
          {         
            if (tsRenderer.bounds.size.y > height)
            {
              label.characterSize -= 0.5f;
              i = words.Length; // to escape for sentence
              ok = false;
            }
          }          
        }

        if (ok)
        {
         
          if (tsRenderer.bounds.size.y > height)
          {
            label.characterSize -= 0.5f;
            i = words.Length; // to escape for sentence
            ok = false;
          }
        }                
      }

      if (ok || label.characterSize < 1.0f)
      {
        if (label.characterSize < 1.0f)
        {
          label.characterSize = 1.0f;
        }
        break;
      }
    }
  }


  private static char[] delimiterChars = { ' ', '\t' };
  private static string[] words = null;
  private static string tempStr = string.Empty;
  private static bool ok = true;
  private static int len = 0;
  private static string originalText = null;
}
