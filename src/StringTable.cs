using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Localized texts from Resources/Strings.txt: tab-separated lines KEY, English, Portuguese
/// (empty lines and lines starting with # are skipped). Any language but Portuguese shows English.
/// </summary>
public static class StringTable
{
	private const string TABLE_RESOURCE_NAME = "Strings";

	private static Dictionary<string, string[]> table;

	/// <summary>
	/// The key each replaced label shows, so the label is replaced again after a language change.
	/// </summary>
	private static Dictionary<tk2dTextMesh, string> labelKeys = new Dictionary<tk2dTextMesh, string>(ReferenceEqualityComparer.Instance);

	// Set by SetLanguage without saving; it then wins over the saved language.
	private static SystemLanguage? unsavedLanguage;

	/// <summary>
	/// The language set without saving, else the saved one, else the device's.
	/// </summary>
	private static SystemLanguage CurrentLanguage
	{
		get
		{
			if(unsavedLanguage.HasValue)
			{
				return unsavedLanguage.Value;
			}
			string language = PlayerPrefs.GetString(GameConstants.LANGUAGE_SAVE_NAME, Application.systemLanguage.ToString());
			return language == SystemLanguage.Portuguese.ToString() ? SystemLanguage.Portuguese : SystemLanguage.English;
		}
	}

	/// <summary>
	/// Switches the language; labels get it when their texts are replaced again.
	/// </summary>
	public static void SetLanguage(SystemLanguage language, bool save)
	{
		unsavedLanguage = save ? (SystemLanguage?)null : language;
		if(save)
		{
			PlayerPrefs.SetString(GameConstants.LANGUAGE_SAVE_NAME, language.ToString());
		}
	}

	/// <summary>
	/// The key's text in the current language, or the key itself when the table lacks it.
	/// </summary>
	public static string GetText(string key)
	{
		string[] texts;
		if(key == null || !Table.TryGetValue(key, out texts))
		{
			return key;
		}
		return texts[CurrentLanguage == SystemLanguage.Portuguese ? 1 : 0];
	}

	/// <summary>
	/// Replaces the key shown by every tk2dTextMesh of the object and its children, inactive ones
	/// included.
	/// </summary>
	public static void ReplaceTextsInChildren(GameObject gameObject)
	{
		foreach(tk2dTextMesh label in gameObject.GetComponentsInChildren<tk2dTextMesh>(true))
		{
			ReplaceText(label);
		}
	}

	/// <summary>
	/// Replaces the key shown by the object's own tk2dTextMesh, if it has one.
	/// </summary>
	public static void ReplaceTextInObject(GameObject gameObject)
	{
		tk2dTextMesh label = gameObject.GetComponent<tk2dTextMesh>();
		if(label != null)
		{
			ReplaceText(label);
		}
	}

	private static void ReplaceText(tk2dTextMesh label)
	{
		string key = label.text;
		// A label showing its key's text in either language is replaced again; one given another
		// text by code since is left alone.
		if(!Table.ContainsKey(key) && !(labelKeys.TryGetValue(label, out key) && System.Array.IndexOf(Table[key], label.text) >= 0))
		{
			return;
		}
		labelKeys[label] = key;
		label.text = GetText(key);
	}

	private static Dictionary<string, string[]> Table
	{
		get
		{
			if(table == null)
			{
				table = new Dictionary<string, string[]>();
				foreach(string line in Resources.Load<TextAsset>(TABLE_RESOURCE_NAME).text.Split('\n'))
				{
					string[] fields = line.TrimEnd('\r').Split('\t');
					if(fields.Length == 3 && !line.StartsWith("#"))
					{
						table[fields[0]] = new string[] { fields[1], fields[2] };
					}
				}
			}
			return table;
		}
	}
}
