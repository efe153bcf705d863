/*
 * Reads text tables from Resources/Csv into rows: Read loads one, skips the header and blank
 * lines, and splits each line with Split. A subclass's Parse then turns the columns into its
 * fields with the Col, Int, Enum and Or helpers, and Text picks one of six strings by
 * Localization.language.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

// a row of a table in Resources/Csv (first line: header). Read/Split: the one CSV line parser.
public abstract class PCsvRow
{
    public int seq;
    /// <summary>
    /// Rows of tables without a weight column keep 1; PRoulette reads its own.
    /// </summary>
    public int weight = 1;

    public abstract void Parse(string[] v);

    public static List<string[]> Read(string name)
    {
        List<string[]> rows = new List<string[]>();
        TextAsset ta = Resources.Load<TextAsset>("Csv/" + name);
        if (null == ta)
        {
            Debug.LogError("PCsvRow:Read() not found Csv/" + name);
            return rows;
        }

        // Removing \r lets files with CRLF line ends split like LF ones.
        string[] lines = ta.text.Replace("\r", "").Split('\n');
        for (int i = 1; i < lines.Length; ++i)
        {
            if (0 < lines[i].Trim().Length) rows.Add(Split(lines[i]));
        }
        return rows;
    }

    public static string[] Split(string line)
    {
        List<string> cols = new List<string>();
        StringBuilder sb = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < line.Length; ++i)
        {
            char c = line[i];
            if (quoted)
            {
                // Inside quotes a doubled quote gives one, so a,"b,""c""",d splits into a, b,"c"
                // and d.
                if ('"' != c) sb.Append(c);
                else if (i + 1 < line.Length && '"' == line[i + 1]) { sb.Append(c); ++i; }
                else quoted = false;
            }
            else if ('"' == c) quoted = true;
            else if (',' == c) { cols.Add(sb.ToString()); sb.Length = 0; }
            else sb.Append(c);
        }
        // The last column is added after the loop, so a trailing comma gives an empty last column.
        cols.Add(sb.ToString());
        return cols.ToArray();
    }

    /// <summary>
    /// An index past the end gives an empty string, so trailing text columns may be left off.
    /// </summary>
    protected static string Col(string[] v, int i) { return i < v.Length ? v[i] : string.Empty; }

    protected static int Int(string s) { return GValueParse.IntParse(s); }

    protected static T Enum<T>(string s) { return (T)System.Enum.Parse(typeof(T), s.Trim()); }

    // an empty translation falls back to English
    protected static string Or(string s, string en) { return string.IsNullOrEmpty(s) ? en : s; }

    public static string Text(string kr, string en, string jp, string cn, string br, string thai)
    {
        switch (Localization.language)
        {
            case "Korean": return kr;
            case "Japanese": return jp;
            case "Chinese": return cn;
            case "Portuguese": return br;
            case "Thai": return thai;
        }
        return en;
    }
}
