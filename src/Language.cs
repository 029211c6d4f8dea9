using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One language's words, loaded once from Resources/Language_NAME (lines KEY=VALUE, '#' starts a
/// comment line, "\n" in a value is a line break).
/// </summary>
[System.Serializable]
public class Language
{
	/// <summary>
	/// Localization.SetAutomatic casts 0 to 13 to these, so the values must stay in this order.
	/// </summary>
	public enum eLanguage
	{
		English = 0,
		French,
		Italian,
		German,
		Spanish,
		Portugal,
		Russian,
		Korean,
		Chinese,
		Japanese,
		Hungarian,
		Indonese,
		Turkish,
		Thai = 13,
		MAX
	}

	public eLanguage language;
	public bool Enabled;

	[System.NonSerialized]
	private Dictionary<string, string> words;

	public void Init()
	{
		if (words != null)
			return;
		words = new Dictionary<string, string>();
		TextAsset asset = Resources.Load<TextAsset>("Language_" + language);
		if (asset == null)
		{
			Debug.Log("No words for language " + language);
			return;
		}
		foreach (string rawLine in asset.text.Split('\n'))
		{
			string line = rawLine.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
				continue;
			int eq = line.IndexOf('=');
			if (eq <= 0)
				continue;
			words[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
		}
	}

	/// <summary>
	/// The key itself when this language has no word for it.
	/// </summary>
	public string GetWord(string key)
	{
		Init();
		string word;
		if (key != null && words.TryGetValue(key, out word))
			return word;
		return key;
	}
}
