/*
 * Inspector-editable language entry with lookups over Config.Instance.Languages.
 */
using System.Linq;

[System.Serializable]
public class Language
{
    public int      ServerID;
    public          string  LanguageName;
    public          string  LocaKey;

    public static Language GetLanguage(string name)
    {
        // Returns null when no entry has exactly that name.
        return Config.Instance.Languages.FirstOrDefault(l => l.LanguageName == name);
    }

    public static Language GetLanguageByIndex(int index)
    {
        // An out-of-range index throws ArgumentOutOfRangeException.
        return Config.Instance.Languages[index];
    }
}
