/*
 * A ScriptableObject asset of coin reward amounts, verification flags, service identifiers and
 * store and social links, edited in the Unity inspector and read at runtime.
 */
using UnityEngine;

[System.Serializable]
public class ConfigurationData : ScriptableObject
{
    public int rewardAdCoin = 100;
    public int bannerRewardAdCoin = 100;
    public int rewardShareCoin = 300;
    public int rewardLikeCoin = 300;
    public int rewardReviewCoin = 100;
    public bool logToiOS = true;
    public bool validateCertificate = false;
    public bool validateIapPurchase = true;
    public string playStoreGameId = string.Empty;
    public string heyZapPublisherId = string.Empty;
    public string tenjinApiKey = string.Empty;
    public string bestScorePlayStoreId = string.Empty;
    public string bestScoreAppStoreID = string.Empty;
    public string facebookId = string.Empty;
    public string facebookLink = string.Empty;
    public string instagramLink = string.Empty;
    public string verifyUrliOS = string.Empty;
    public string verifyUrlAndroid = string.Empty;
    public string playStoreLink = string.Empty;
    public string appStoreLink = string.Empty;
    public string reviewPlayStoreLink = string.Empty;
    public string reviewAppStoreLink = string.Empty;

    public string storeLink
    {
        get
        {
            // Android devices and the Windows editor get the Play Store link. Every other
            // platform, including iOS and the macOS editor, falls through to the App Store link,
            // so editor testing on Windows follows Android.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
            {
                return playStoreLink;
            }
            return appStoreLink;
        }
    }
}
