/*
 * Keeps the game's active language and turns text keys into localized words. The first read of
 * Instance finds the scene component and runs SetAutomatic, which takes the saved "Lang"
 * preference or maps the system language to an id, skips forward past disabled languages and
 * applies the result. SetLanguage and ChangeNextLanguage both persist the choice. Localize,
 * GetFont and GetMaterial read the current language, and the last two do so through a single
 * cached font and material that ResetFont clears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
  public string layerName;

  public Localization()
  {
  }
  /// <summary>
  /// Cached singleton; while no Localization component exists in the scene it stays null and
  /// Instance returns null.
  /// </summary>
  private static Localization _instance = null;

  public static Localization Instance
  {
    get
    {
      // Language setup runs only on the read that first finds the component, so later reads skip
      // SetAutomatic.
      if (_instance == null)
      {
        _instance = UnityEngine.Object.FindObjectOfType(typeof(Localization)) as Localization;

        if (_instance != null)
        {
          _instance.SetAutomatic();
        }
      }

      return _instance;
    }
  }
  public Language.eLanguage defaultLanguageId;
  /// <summary>
  /// Filled at runtime by SetAutomatic from defaultLanguageId rather than serialized.
  /// </summary>
  [NonSerialized]
  public Language defaultLanguage;
  public List<Language> languages = new List<Language>();


  private Language.eLanguage currentLanguageId;
  private Language currentLanguage;

  /// <summary>
  /// A saved "Lang" of -1, the fallback when nothing is stored, means no choice yet, so the system
  /// language picks the id; for example German gives 3 and any unlisted system language gives 0.
  /// These ids are cast to eLanguage, so they rely on that enum's order.
  /// </summary>
  private void SetAutomatic()
  {
    int languageId = PlayerPrefs.GetInt("Lang", -1);

    if (languageId == -1)
    {
      switch (Application.systemLanguage)
      {
        case SystemLanguage.English:
          languageId = 0;
          break;

        case SystemLanguage.French:
          languageId = 1;
          break;

        case SystemLanguage.Italian:
          languageId = 2;
          break;

        case SystemLanguage.German:
          languageId = 3;
          break;

        case SystemLanguage.Spanish:
          languageId = 4;
          break;

        case SystemLanguage.Portuguese:
          languageId = 5;
          break;

        case SystemLanguage.Russian:
          languageId = 6;
          break;

        case SystemLanguage.Korean:
          languageId = 7;
          break;

        case SystemLanguage.Chinese:
          languageId = 8;
          break;

        case SystemLanguage.Japanese:
          languageId = 9;
          break;

        case SystemLanguage.Hungarian:
          languageId = 10;
          break;

        case SystemLanguage.Indonesian:
          languageId = 11;
          break;

        case SystemLanguage.Turkish:
          languageId = 12;
          break;

        case SystemLanguage.Thai:
          languageId = 13;
          break;

        default:
          languageId = 0;
          break;
      }
    }

    Debug.Log("Lang = " + ((Language.eLanguage)languageId).ToString());

    Language langTmp = GetLanguage((Language.eLanguage)languageId);
    // Every id this method can produce needs an entry in languages, as the result's Enabled flag
    // is read directly.
    if (langTmp.Enabled == false)
    {
      // Setting -1 makes the increment in ChangeNextLanguage start at id 0, so the search settles
      // on the first enabled language in enum order.
      currentLanguageId = (Language.eLanguage)(-1);
      ChangeNextLanguage();
      languageId = (int)currentLanguageId;
    }
    PlayerPrefs.SetInt("Lang", languageId);

    SetLanguage((Language.eLanguage)languageId);
    defaultLanguage = this.GetLanguage(this.defaultLanguageId);
    this.defaultLanguage.Init();
  }

  public Language.eLanguage CurrentLanguageId
  {
    get { return currentLanguageId; }
    set { currentLanguageId = value; }
  }

  /// <summary>
  /// Looks up the entry, initializes it and saves its id; the cached font and material are left as
  /// they are, so a caller changing language should clear them with ResetFont, as
  /// ChangeNextLanguage does.
  /// </summary>
  public void SetLanguage(Language.eLanguage language)
  {
    this.currentLanguageId = language;
    this.currentLanguage = this.GetLanguage(this.currentLanguageId);
    this.currentLanguage.Init();
    PlayerPrefs.SetInt("Lang", (int)this.currentLanguageId);
  }

  /// <summary>
  /// Linear scan that returns the first entry whose language matches, so with duplicates the
  /// earlier one wins; returns null when nothing matches.
  /// </summary>
  private Language GetLanguage(Language.eLanguage langId)
  {
    foreach (Language language in this.languages)
    {
      if (language.language == langId)
      {
        return language;
      }
    }

    return null;
  }

  /// <summary>
  /// Steps the id forward, wrapping from MAX back to English, until it reaches an enabled language;
  /// at least one entry must be enabled for the loop to end, and every id visited must be in
  /// languages.
  /// </summary>
  public void ChangeNextLanguage()
  {
    do
    {
      ++this.currentLanguageId;
      if (this.currentLanguageId == Language.eLanguage.MAX)
      {
        this.currentLanguageId = Language.eLanguage.English;
      }
    }
    while (this.GetLanguage(this.currentLanguageId).Enabled == false);

    // Clears the cached font and material so the next GetFont and GetMaterial calls load the
    // assets for the new language.
    Localization.ResetFont();
    SetLanguage(this.currentLanguageId);

  }

  public bool IsLocalizableLanguage()
  {
    return true;
  }

  /// <summary>
  /// The empty-string steps add nothing, so the result is just the current language's word for key;
  /// going through Instance runs language setup on the first call.
  /// </summary>
  public static string Localize(string key)
  {
    string result = string.Empty;

    result += string.Empty;

    return result + Localization.Instance.currentLanguage.GetWord(key);
  }

  #region each language font&material
  /// <summary>
  /// One cache slot each, not keyed by language: once filled, the value stays until ResetFont,
  /// whatever the current language.
  /// </summary>
  static private Font general_font = null;
  static private Material general_material = null;

  static public void ResetFont()
  {
    Localization.general_font = null;
    Localization.general_material = null;
  }

  /// <summary>
  /// The resource depends on the language: norwester for English, font_general for the listed
  /// European languages, CaviarDreams otherwise. It is loaded only while the cache is empty.
  /// </summary>
  static public Font GetFont()
  {
    switch (Localization.Instance.currentLanguageId)
    {
      case Language.eLanguage.English:
        if (Localization.general_font == null)
          Localization.general_font = Resources.Load<Font>("norwester");
        break;
      case Language.eLanguage.French:
        if (Localization.general_font == null)
          Localization.general_font = Resources.Load<Font>("font_general");
        break;
      case Language.eLanguage.Italian:
        if (Localization.general_font == null)
          Localization.general_font = Resources.Load<Font>("font_general");
        break;
      case Language.eLanguage.German:
        if (Localization.general_font == null)
          Localization.general_font = Resources.Load<Font>("font_general");
        break;
      case Language.eLanguage.Spanish:
        if (Localization.general_font == null)
          Localization.general_font = Resources.Load<Font>("font_general");
        break;
      case Language.eLanguage.Portugal:
        if (Localization.general_font == null)
          Localization.general_font = Resources.Load<Font>("font_general");
        break;
      case Language.eLanguage.Hungarian:
        if (Localization.general_font == null)
          Localization.general_font = Resources.Load<Font>("font_general");
        break;
      default:
        if (Localization.general_font == null)
          Localization.general_font = Resources.Load<Font>("CaviarDreams");
        break;
    }

    return Localization.general_font;
  }

  /// <summary>
  /// Mirrors GetFont with the matching materials; the two switches must stay in step so font and
  /// material belong together.
  /// </summary>
  static public Material GetMaterial()
  {
    switch (Localization.Instance.currentLanguageId)
    {
      case Language.eLanguage.English:
        if (Localization.general_material == null)
          Localization.general_material = Resources.Load<Material>("m_norwester");
        break;
      case Language.eLanguage.French:
        if (Localization.general_material == null)
          Localization.general_material = Resources.Load<Material>("font_general_m");
        break;
      case Language.eLanguage.Italian:
        if (Localization.general_material == null)
          Localization.general_material = Resources.Load<Material>("font_general_m");
        break;
      case Language.eLanguage.German:
        if (Localization.general_material == null)
          Localization.general_material = Resources.Load<Material>("font_general_m");
        break;
      case Language.eLanguage.Spanish:
        if (Localization.general_material == null)
          Localization.general_material = Resources.Load<Material>("font_general_m");
        break;
      case Language.eLanguage.Portugal:
        if (Localization.general_material == null)
          Localization.general_material = Resources.Load<Material>("font_general_m");
        break;
      case Language.eLanguage.Hungarian:
        if (Localization.general_material == null)
          Localization.general_material = Resources.Load<Material>("font_general_m");
        break;
      default:
        if (Localization.general_material == null)
          Localization.general_material = Resources.Load<Material>("m_CaviarDreams");

        break;
    }
    return Localization.general_material;
  }
  #endregion

  #region get language name
  /// <summary>
  /// Three-letter label per language id; ids without a case, such as MAX, give an empty string.
  /// </summary>
  static public string GetLangName(Language.eLanguage langId)
  {
    switch (langId)
    {
      case Language.eLanguage.English:
        return "ENG";

      case Language.eLanguage.French:
        return "FRA";

      case Language.eLanguage.Italian:
        return "ITA";

      case Language.eLanguage.German:
        return "GER";

      case Language.eLanguage.Spanish:
        return "ESP";

      case Language.eLanguage.Portugal:
        return "POR";

      case Language.eLanguage.Russian:
        return "RUS";

      case Language.eLanguage.Japanese:
        return "JAP";

      case Language.eLanguage.Korean:
        return "KOR";

      case Language.eLanguage.Chinese:
        return "CHN";

      case Language.eLanguage.Hungarian:
        return "HUN";

      case Language.eLanguage.Turkish:
        return "TUR";

      case Language.eLanguage.Thai:
        return "THA";

      case Language.eLanguage.Indonese:
        return "IND";

      default:
        return string.Empty;
    }
  }

  #endregion
}
