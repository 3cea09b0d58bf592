/*
 * Holds one piece of display text in twelve languages and returns the one that matches a language
 * value. Each field defaults to that language's own name. The Text property ties it to the
 * player's saved language, so serialized instances can sit on components and be read without
 * passing a language.
 */
using UnityEngine;

[System.Serializable]
public class GameTextSet
{
    [Multiline] public string English = "English";
    [Multiline] public string Korean = "한국어";
    [Multiline] public string ChineseSimplified = "简体字";
    [Multiline] public string ChineseTraditional = "繁體字";
    [Multiline] public string Japanese = "日本語";
    [Multiline] public string French = "français";
    [Multiline] public string German = "Deutsch";
    [Multiline] public string Spanish = "Español";
    [Multiline] public string Portugues = "Português";
    [Multiline] public string Italian = "Italiano";
    [Multiline] public string Russian = "русский язык";
    [Multiline] public string Arabic = "العربية";

    public string GetTextByLanguage(GameLanguage gameLanguage)
    {
        // Any language value without a case here falls through to the English return below.
        switch (gameLanguage)
        {
            case GameLanguage.English:
                return English;

            case GameLanguage.Korean:
                return Korean;

            case GameLanguage.ChineseSimplified:
                return ChineseSimplified;

            case GameLanguage.ChineseTraditional:
                return ChineseTraditional;

            case GameLanguage.Japanese:
                return Japanese;

            case GameLanguage.French:
                return French;

            case GameLanguage.German:
                return German;

            case GameLanguage.Spanish:
                return Spanish;

            case GameLanguage.Portugues:
                return Portugues;

            case GameLanguage.Italian:
                return Italian;

            case GameLanguage.Russian:
                return Russian;

            // Only Arabic is wrapped in a font rich-text tag that names a separate font, so this
            // string carries markup the other languages lack.
            case GameLanguage.Arabic:
                return "<font=\"NotoKufiArabic-Regular SDF\">"+Arabic+"</font>";
        }
        return English;
    }

    public string Text
    {
        get
        {
            // Needs GameController.Instance and its player data to exist, or reading Text throws.
            return GetTextByLanguage(GameController.Instance.dataManager.playerData.language);
        }
    }
}
