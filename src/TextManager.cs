/*
 * Singleton text table for the current language. loadLanguage clears the table and reads each
 * listed Resources text asset as records split on "|". In each record, the tab-separated second
 * and third fields are the key and the text. It then raises onChangeLanguage, and GetText looks
 * keys up in that table. getCharacters reads a language file the same way but collects the
 * distinct characters its texts use, and getAllCharacters merges two such sets into one sorted
 * string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuadaTix.Framework;
using UnityEngine;




public class TextManager : MonoSingleton<TextManager>
{
    public event Action onChangeLanguage;

    public string currentLanguage = string.Empty;

    private Hashtable textTable;

    void reset()
    {
        if (textTable == null) textTable = new Hashtable();
        textTable.Clear();
    }

    public void loadLanguage(string code, List<string> filePaths)
    {
        // Asking again for the current language does nothing and raises no event.
        if (code == currentLanguage) return;

        reset();
        currentLanguage = code;

        // Files load in list order, and a key found again in a later file replaces the earlier
        // text.
        foreach (string filePath in filePaths)
        {
            loadFile(filePath);
        }

        if (onChangeLanguage != null)
            onChangeLanguage();
    }

    private bool loadFile(string path)
    {
        // Resources.Load takes a path relative to a Resources folder, without the file extension.
        TextAsset textAssetFile = (TextAsset)Resources.Load(path, typeof(TextAsset));

        if (textAssetFile == null)
        {
            Debug.LogWarning("[TextManager] " + path + " file not found.");
            return false;
        }

        Debug.Log("[TextManager] loading: " + path);

        string[] LineSplitter = { "|" };
        string[] lines = textAssetFile.text.Split(LineSplitter, StringSplitOptions.RemoveEmptyEntries);
        string[] tabSplitter = { "\t" };
        for (int i = 0; i < lines.Length; i++)
        {
            // Field 0 of each record is not read; for "x\tTITLE\tHello", the key is TITLE and the
            // text is Hello.
            string[] entries = lines[i].Split(tabSplitter, StringSplitOptions.None);

            for (int j = 0; j < entries.Length; j++)
            {
                // Records with fewer than three tab fields are skipped.
                if (entries.Length < 3) continue;
                string code = entries[1];
                string text = entries[2];

                if (code == string.Empty) continue;

                // A trailing newline is dropped. Then a literal backslash-n followed by a space
                // becomes a line break, and after that any remaining backslash-n does too, so the
                // space after a backslash-n disappears.
                if (text.EndsWith("\n")) text = text.Substring(0, text.Length - 1);
                text = text.Replace("\\n ", "\n");
                text = text.Replace("\\n", "\n");

                if (!textTable.ContainsKey(code))
                    textTable.Add(code, text);
                else
                    textTable[code] = text;
            }
        }
        return true;
    }

    public static string GetText(string key)
    {
        string result = string.Empty;
        if (key != null && TextManager.Instance.textTable != null && TextManager.Instance.textTable.ContainsKey(key))
        {
            result = (string)TextManager.Instance.textTable[key];
        }
        // A missing key or empty text returns the key itself, and a null key returns null.
        if (result == string.Empty) result = key;
        return result;
    }


    #region char loading

    public static string getAllCharacters()
    {
        List<string> result = new List<string>();
        result.AddRange(getCharacters("de_DE"));
        result.AddRange(getCharacters("en_EN"));

        // ListExtensions.Distinct removes duplicates in place, as System.Linq is not imported
        // here; Sort then orders the single-character strings.
        result.Distinct();
        result.Sort();

        string allCharacters = string.Empty;
        foreach (string chars in result)
        {
            allCharacters += chars;
        }

        return allCharacters;
    }

    /// <summary>
    /// Reads the file into a table of its own, so the current language's table is kept.
    /// </summary>
    public static List<string> getCharacters(string filename)
    {
        List<string> chars = new List<string>();
        // A null filename also sets the shared table to null, so GetText returns bare keys until
        // loadLanguage loads a different language.
        if (filename == null)
        {
            Debug.Log("[TextManager] loading default language.");
            TextManager.Instance.textTable = null;
            return chars;
        }

        string path = "Languages/" + filename;

        TextAsset textAssetFile = (TextAsset)Resources.Load(path, typeof(TextAsset));

        if (textAssetFile == null)
        {
            Debug.LogError("[TextManager] " + path + " file not found.");
            return chars;
        }

        Debug.Log("[TextManager] loading: " + path);

        Hashtable textTable = new Hashtable();

        string[] LineSplitter = { "|" };
        string[] lines = textAssetFile.text.Split(LineSplitter, StringSplitOptions.RemoveEmptyEntries);
        string[] tabSplitter = { "\t" };
        for (int i = 0; i < lines.Length; i++)
        {
            string[] entries = lines[i].Split(tabSplitter, StringSplitOptions.None);

            for (int j = 0; j < entries.Length; j++)
            {
                if (entries.Length < 3) continue;
                string code = entries[1];
                string text = entries[2];

                if (code == string.Empty) continue;

                if (text.EndsWith("\n")) text = text.Substring(0, text.Length - 1);
                text = text.Replace("\\n ", "\n");
                text = text.Replace("\\n", "\n");

                for (int c = 0; c < text.Length; c++)
                {
                    // Characters are collected one at a time, each kept once in the order first
                    // seen.
                    string character = text[c].ToString();
                    if (!chars.Contains(character)) chars.Add(character);
                }

                if (!textTable.ContainsKey(code))
                    textTable.Add(code, text);
                else
                    textTable[code] = text;
            }
        }

        return chars;
    }

    #endregion
}
