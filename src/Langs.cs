/*
 * Maps a CurrentLang value to a language code and passes it to SmartLocalization's
 * LanguageManager.
 */
using UnityEngine;
using SmartLocalization;

/// <summary>
/// Switches the texts of the game to the language chosen.
/// </summary>
public class Langs : MonoBehaviour
{
    public enum CurrentLang
    {
        English,
        Russian
    }

    private static Langs myInstance;
    public static Langs Instance
    {
        get
        {
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(Langs)) as Langs;
            }
            return myInstance;
        }
    }

    /// <summary>
    /// English becomes "en" and Russian becomes "ru"; any other value changes nothing.
    /// </summary>
    public void DefineLang(CurrentLang lang)
    {
        if (lang == CurrentLang.English) LanguageManager.Instance.ChangeLanguage("en");
        if (lang == CurrentLang.Russian) LanguageManager.Instance.ChangeLanguage("ru");
    }
}
