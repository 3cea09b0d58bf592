/*
 * Brings freshly loaded player data into a consistent state and pushes it to audio and UI. Execute
 * clears ad counters, repairs the theme index, picks a language, unlocks free or owned themes,
 * applies sound, then refreshes coins and text. dataManager and ui must be assigned before it
 * runs.
 */
using UnityEngine;
using DraronexFramework.MVC;

public class OnPlayerDataLoaded : Command
{
    public DataManager dataManager;
    public UI ui;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        // Both ad counters restart at zero on each load, whatever value was saved.
        dataManager.playerData.adsCount = 0;

        dataManager.playerData.squarePromoAdsCount = 0;

        // A saved index at or past the end, e.g. 4 with four themes, falls back to the first
        // theme.
        if (dataManager.playerData.currentThemeIndex >= dataManager.themeDatas.Length)
            dataManager.playerData.currentThemeIndex = 0;

        // The device language is used only until the player picks one; unlisted languages map to
        // English.
        if (!dataManager.playerData.languageChangedByUser)
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Italian:
                    dataManager.playerData.language = GameLanguage.Italian;
                    break;
                case SystemLanguage.Japanese:
                    dataManager.playerData.language = GameLanguage.Japanese;
                    break;
                case SystemLanguage.Korean:
                    dataManager.playerData.language = GameLanguage.Korean;
                    break;
                case SystemLanguage.Portuguese:
                    dataManager.playerData.language = GameLanguage.Portugues;
                    break;
                case SystemLanguage.Russian:
                    dataManager.playerData.language = GameLanguage.Russian;
                    break;
                case SystemLanguage.ChineseTraditional:
                    dataManager.playerData.language = GameLanguage.ChineseTraditional;
                    break;
                case SystemLanguage.ChineseSimplified:
                    dataManager.playerData.language = GameLanguage.ChineseSimplified;
                    break;
                case SystemLanguage.Spanish:
                    dataManager.playerData.language = GameLanguage.Spanish;
                    break;
                case SystemLanguage.German:
                    dataManager.playerData.language = GameLanguage.German;
                    break;
                case SystemLanguage.Arabic:
                    dataManager.playerData.language = GameLanguage.Arabic;
                    break;
                default:
                    dataManager.playerData.language = GameLanguage.English;
                    break;
            }
        }

        foreach (ThemeData item in dataManager.themeDatas)
        {
            // Free themes are also passed to AddTheme, so they count as owned; paid themes not
            // held stay locked.
            if (item.purchaseType != PurchaseType.Free && !dataManager.playerData.HasTheme(item))
            {
                item.isAvailable = false;
            }
            else
            {
                item.isAvailable = true;

                dataManager.playerData.AddTheme(item);
            }
        }

        // Sound off pauses all audio globally.
        AudioListener.pause = !dataManager.playerData.sound;

        ui.coinUI.SetCoin(dataManager.playerData.coin);

        ui.ResetText();
    }
}
