// Stand-in for NGUI (Tasharen Entertainment): Localization over the CSV TextAsset "Localization"; not NGUI's code.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
	static TextAsset mAsset;
	static string[] mHeader;
	static Dictionary<string, string[]> mDict;

	// the language kept in PlayerPrefs "Language" when the CSV has that column, else the first language column;
	// setting it refreshes the enabled UILocalize labels
	public static string language
	{
		get
		{
			Load();
			string lang = PlayerPrefs.GetString("Language");
			return System.Array.IndexOf(mHeader, lang) > 0 || mHeader.Length < 2 ? lang : mHeader[1];
		}
		set { PlayerPrefs.SetString("Language", value); UILocalize.Refresh(); }
	}

	public static string Get(string key, bool warnIfMissing = true)
	{
		Load();
		string[] row;
		if (key == null || !mDict.TryGetValue(key, out row))
		{
			if (warnIfMissing) Debug.LogWarning("Localization key not found: '" + key + "'");
			return key;
		}
		int i = System.Array.IndexOf(mHeader, language);
		if (i > 0 && i < row.Length && row[i] != "") return row[i];
		return row.Length > 1 && row[1] != "" ? row[1] : key;
	}

	// read again whenever Resources gives another asset (after Player.Reset or with another Resources folder)
	static void Load()
	{
		TextAsset asset = Resources.Load<TextAsset>("Localization");
		if (mDict != null && ReferenceEquals(asset, mAsset)) return;
		mAsset = asset;
		mHeader = new string[] { "KEY" };
		mDict = new Dictionary<string, string[]>();
		if (asset == null) return;
		List<string[]> rows = ReadCSV(asset.text);
		if (rows.Count > 0) mHeader = rows[0];
		for (int i = 1; i < rows.Count; i++) mDict[rows[i][0]] = rows[i];
	}

	// CSV: quoted fields may hold commas, doubled quotes and line breaks; "\n" written out stands for a line break
	static List<string[]> ReadCSV(string text)
	{
		List<string[]> rows = new List<string[]>();
		List<string> row = new List<string>();
		StringBuilder sb = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i <= text.Length; i++)
		{
			char c = i < text.Length ? text[i] : '\n';
			if (c == '\r') continue;
			if (quoted)
			{
				if (c != '"') sb.Append(c);
				else if (i + 1 < text.Length && text[i + 1] == '"') sb.Append(text[++i]);
				else quoted = false;
			}
			else if (c == '"') quoted = true;
			else if (c == ',' || c == '\n')
			{
				row.Add(sb.ToString().Replace("\\n", "\n"));
				sb.Length = 0;
				if (c != '\n') continue;
				if (row.Count > 1 || row[0] != "") rows.Add(row.ToArray());
				row.Clear();
			}
			else sb.Append(c);
		}
		return rows;
	}
}
