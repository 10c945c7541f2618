using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Localized texts from Resources/Strings.txt: tab-separated lines KEY, English, Portuguese
/// (empty lines and lines starting with # are skipped). Only English and Portuguese are
/// supported; any other language shows English.
/// </summary>
public static class StringTable
{
	private const string TABLE_RESOURCE_NAME = "Strings";

	/// <summary>
	/// The key a label showed and the text it was given for it, so the label can be replaced again
	/// after a language change unless code has written another text in it since.
	/// </summary>
	private class LabelKey
	{
		public string key;
		public string shownText;
	}

	private static Dictionary<string, string[]> table;
	private static Dictionary<tk2dTextMesh, LabelKey> replacedLabels = new Dictionary<tk2dTextMesh, LabelKey>(ReferenceEqualityComparer.Instance);

	// Set only by SetLanguage without saving; it then wins over the saved language.
	private static bool hasUnsavedLanguage;
	private static SystemLanguage unsavedLanguage;

	/// <summary>
	/// The language set without saving, else the saved one, else the device's.
	/// </summary>
	public static SystemLanguage CurrentLanguage
	{
		get
		{
			if(hasUnsavedLanguage)
			{
				return unsavedLanguage;
			}

			SystemLanguage savedLanguage;
			if(PlayerPrefs.HasKey(GameConstants.LANGUAGE_SAVE_NAME) &&
				System.Enum.TryParse(PlayerPrefs.GetString(GameConstants.LANGUAGE_SAVE_NAME), out savedLanguage))
			{
				return SupportedLanguage(savedLanguage);
			}

			return SupportedLanguage(Application.systemLanguage);
		}
	}

	/// <summary>
	/// Switches the language; labels get it when their texts are replaced again.
	/// </summary>
	public static void SetLanguage(SystemLanguage language, bool save)
	{
		language = SupportedLanguage(language);

		if(save)
		{
			hasUnsavedLanguage = false;
			PlayerPrefs.SetString(GameConstants.LANGUAGE_SAVE_NAME, language.ToString());
		}
		else
		{
			hasUnsavedLanguage = true;
			unsavedLanguage = language;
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

		int column = CurrentLanguage == SystemLanguage.Portuguese ? 1 : 0;
		if(column < texts.Length && !string.IsNullOrEmpty(texts[column]))
		{
			return texts[column];
		}
		return texts[0];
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
		string text = label.text;
		LabelKey labelKey;
		replacedLabels.TryGetValue(label, out labelKey);

		if(text != null && Table.ContainsKey(text))
		{
			labelKey = new LabelKey();
			labelKey.key = text;
		}
		else if(labelKey == null || labelKey.shownText != text)
		{
			// Not a key, and not the text put there for one: the label is left alone.
			replacedLabels.Remove(label);
			return;
		}

		labelKey.shownText = GetText(labelKey.key);
		label.text = labelKey.shownText;
		replacedLabels[label] = labelKey;
	}

	private static SystemLanguage SupportedLanguage(SystemLanguage language)
	{
		return language == SystemLanguage.Portuguese ? SystemLanguage.Portuguese : SystemLanguage.English;
	}

	private static Dictionary<string, string[]> Table
	{
		get
		{
			if(table == null)
			{
				table = LoadTable();
			}
			return table;
		}
	}

	private static Dictionary<string, string[]> LoadTable()
	{
		Dictionary<string, string[]> newTable = new Dictionary<string, string[]>();

		TextAsset asset = Resources.Load<TextAsset>(TABLE_RESOURCE_NAME);
		if(asset == null)
		{
			Debug.LogError("StringTable: Resources/" + TABLE_RESOURCE_NAME + " not found");
			return newTable;
		}

		foreach(string rawLine in asset.text.Split('\n'))
		{
			string line = rawLine.TrimEnd('\r');
			if(line.Trim().Length == 0 || line.StartsWith("#"))
			{
				continue;
			}

			string[] fields = line.Split('\t');
			string[] texts = new string[2];
			for(int i = 0; i < texts.Length; i++)
			{
				// A written "\n" in a text is a line break.
				texts[i] = i + 1 < fields.Length ? fields[i + 1].Replace("\\n", "\n") : "";
			}
			newTable[fields[0].Trim()] = texts;
		}

		return newTable;
	}
}
