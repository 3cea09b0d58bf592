/*
 * A ScriptableObject asset holding one GameTextSet per piece of UI wording; panels read a field's
 * Text for the chosen language, or call GetTextByLanguage for a fixed one. Every field starts with
 * its own new set, so a field the asset leaves unset is an empty set rather than null.
 */
using UnityEngine;

/// <summary>
/// Every text the game shows, each in the twelve languages.
/// </summary>
[System.Serializable]
public class GameTextData : ScriptableObject
{
	public GameTextSet WatchAd = new GameTextSet();
	public GameTextSet Confirm = new GameTextSet();
	public GameTextSet Cancel = new GameTextSet();
	public GameTextSet CoinReceived = new GameTextSet();
	public GameTextSet Setting = new GameTextSet();
	public GameTextSet Language = new GameTextSet();
	/// <summary>
	/// LanguageUIButton reads this with its own language, so each entry is that language's name
	/// written in that language.
	/// </summary>
	public GameTextSet LanguageText = new GameTextSet();
	public GameTextSet Challenge = new GameTextSet();
	public GameTextSet NewRecord = new GameTextSet();
	public GameTextSet Record = new GameTextSet();
	public GameTextSet TapToRestart = new GameTextSet();
	public GameTextSet Success = new GameTextSet();
	public GameTextSet Fail = new GameTextSet();
	public GameTextSet Quit = new GameTextSet();
	public GameTextSet FacebookLike = new GameTextSet();
	public GameTextSet InstagramLike = new GameTextSet();
	public GameTextSet NoAds = new GameTextSet();
	public GameTextSet Sound = new GameTextSet();
	public GameTextSet Taptic = new GameTextSet();
	public GameTextSet On = new GameTextSet();
	public GameTextSet Off = new GameTextSet();
	public GameTextSet IAPRestore = new GameTextSet();
	public GameTextSet Unlock = new GameTextSet();
	public GameTextSet FreeCharacter = new GameTextSet();
	public GameTextSet UnderBannerShare = new GameTextSet();
	public GameTextSet UnderBannerShareNoReward = new GameTextSet();
	public GameTextSet UnderBannerLike = new GameTextSet();
	public GameTextSet UnderBannerReview = new GameTextSet();
	public GameTextSet UnderBannerNoAds = new GameTextSet();
	public GameTextSet UnderBannerNoAdsSale = new GameTextSet();
	public GameTextSet UnderBannerRewardAds = new GameTextSet();
	public GameTextSet MakeBiggerPlanet = new GameTextSet();
	/// <summary>
	/// TutorialUI.ResetText reads this together with MakeBiggerPlanet.
	/// </summary>
	public GameTextSet TapGuide = new GameTextSet();
	/// <summary>
	/// SaveLifeUI labels its accept button with this and its decline button with Cancel.
	/// </summary>
	public GameTextSet SaveLife = new GameTextSet();
}
