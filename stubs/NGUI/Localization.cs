// Stand-in for the NGUI asset: Localization (CSV tables of "KEY,Language1,Language2,...") and UILocalize.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static Dictionary<string, Dictionary<string, string>> mDictionary = new Dictionary<string, Dictionary<string, string>>();
	static List<string> mLanguages = new List<string>();
	static string mLanguage;

	// Defaults to the first language of the loaded tables. Setting it relabels every enabled UILocalize.
	public static string language
	{
		get { return mLanguage ?? (mLanguages.Count > 0 ? mLanguages[0] : null); }
		set { mLanguage = value; UILocalize.RelabelAll(); }
	}

	public static void Reset()
	{
		mDictionary.Clear();
		mLanguages.Clear();
		mLanguage = null;
	}

	public static bool Exists(string key)
	{
		return key != null && mDictionary.ContainsKey(key);
	}

	// The text for the current language, or the key itself when there is none.
	public static string Get(string key)
	{
		Dictionary<string, string> row;
		string val;
		string lang = language;
		if (key != null && lang != null && mDictionary.TryGetValue(key, out row) && row.TryGetValue(lang, out val)) return val;
		return key;
	}

	// The first row names the languages. Without merge the tables loaded before are dropped.
	public static bool LoadCSV(TextAsset asset, bool merge = false)
	{
		if (asset == null) return false;
		List<List<string>> rows = ReadCSV(asset.text);
		if (rows.Count == 0) return false;
		if (!merge) { mDictionary.Clear(); mLanguages.Clear(); }
		List<string> header = rows[0];
		for (int i = 1; i < header.Count; i++)
			if (!mLanguages.Contains(header[i])) mLanguages.Add(header[i]);
		for (int r = 1; r < rows.Count; r++)
		{
			List<string> row = rows[r];
			if (row.Count == 0 || string.IsNullOrEmpty(row[0])) continue;
			Dictionary<string, string> values = new Dictionary<string, string>();
			for (int i = 1; i < header.Count && i < row.Count; i++) values[header[i]] = row[i];
			mDictionary[row[0]] = values;
		}
		UILocalize.RelabelAll();
		return true;
	}

	// Fields may be quoted; quoted fields may hold commas, line breaks and "" for a quote.
	static List<List<string>> ReadCSV(string text)
	{
		List<List<string>> rows = new List<List<string>>();
		List<string> row = new List<string>();
		StringBuilder field = new StringBuilder();
		bool quoted = false, any = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"') field.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
				else quoted = false;
			}
			else if (c == '"') { quoted = true; any = true; }
			else if (c == ',') { row.Add(field.ToString()); field.Length = 0; any = true; }
			else if (c == '\n' || c == '\r')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
				if (any || field.Length > 0) { row.Add(field.ToString()); rows.Add(row); }
				row = new List<string>();
				field.Length = 0;
				any = false;
			}
			else if (c != '\uFEFF') field.Append(c);
		}
		if (any || field.Length > 0) { row.Add(field.ToString()); rows.Add(row); }
		return rows;
	}
}

// Keeps its UILabel's text in the current language.
public class UILocalize : MonoBehaviour
{
	public string key;
	static List<UILocalize> mLive = new List<UILocalize>();

	public void ChangeKey(string key)
	{
		this.key = key;
		Relabel();
	}

	void OnEnable()
	{
		if (!mLive.Contains(this)) mLive.Add(this);
		Relabel();
	}

	void OnDisable() { mLive.Remove(this); }

	void Relabel()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(key)) label.text = Localization.Get(key);
	}

	internal static void RelabelAll()
	{
		mLive.RemoveAll(l => l == null);
		foreach (UILocalize l in mLive.ToArray()) l.Relabel();
	}
}
