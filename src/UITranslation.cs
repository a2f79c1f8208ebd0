/*
 * Fills the Text on its GameObject with the translation of translateID, with optional
 * upper-casing, prefix and suffix, and refreshes it whenever TextManager changes language.
 */
using System;
using QuadaTix.Framework;
using UnityEngine;
using UnityEngine.UI;




public class UITranslation : MonoBehaviour
{
    Text linkedText = null;

    public string translateID;
    public bool uppercase = false;
    public string prefix;
    public string suffix;

    protected void Start()
    {
        // Without a TextManager, linkedText stays null, so refresh and setID change nothing.
        if (TextManager.Instance == null) return;

        linkedText = GetComponent<UnityEngine.UI.Text>();
        TextManager.Instance.onChangeLanguage += onChangeLanguage;
        refresh();
    }

    protected void OnDestroy()
    {
        try
        {
            TextManager.Instance.onChangeLanguage -= onChangeLanguage;
        }
        catch (NullReferenceException) { };
    }

    private void onChangeLanguage()
    {
        refresh();
    }

    public void refresh()
    {
        if (linkedText == null) return;
        string text = TextManager.GetText(translateID);
        // Text containing a brace is not applied, so the previous label stays.
        if (text.IndexOfAny("{}".ToCharArray()) != -1) return;
        linkedText.text = text;
        // Upper-casing happens before the prefix and suffix are added, so they keep their own
        // case.
        if (uppercase) linkedText.text = linkedText.text.ToUpper();
        linkedText.text = prefix + linkedText.text + suffix;
    }

    public void setID(string id)
    {
        translateID = id;
        refresh();
    }
}
