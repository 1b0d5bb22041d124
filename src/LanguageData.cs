using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts shown to the player, looked up by key. The table is Resources/LanguageData/texts.txt:
/// one key and its text per line, separated by a tab; lines starting with # are comments.
/// </summary>
public static class LanguageData
{
    static Dictionary<string, string> texts = new Dictionary<string, string>();
    static bool init = false;

    public static void Initialize()
    {
        // Loads the table once. Later calls do nothing.
        if (!init)
        {
            TextAsset data = Resources.Load("LanguageData/texts") as TextAsset;
            if (data != null)
            {
                string[] lineData = data.text.Split('\n');
                for (int i = 0; i < lineData.Length; i++)
                {
                    string line = lineData[i].TrimEnd('\r');
                    if (line.Length == 0 || line[0] == '#')
                        continue;

                    // Only the first tab separates, so a text may hold further tabs.
                    int tab = line.IndexOf('\t');
                    if (tab <= 0)
                        continue;

                    texts[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            }
            init = true;
        }
    }

    /// <summary>
    /// A key missing from the table is shown as it is.
    /// </summary>
    public static string GetText(string key)
    {
        string text;
        if (key != null && texts.TryGetValue(key, out text))
            return text;

        return key;
    }
}
