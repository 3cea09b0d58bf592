using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test for each job of the language and coin panels, the keys, the under-banner, the SDK
/// callbacks, the receipt, SDK and time check scenes and the 12-bit packing, played through the
/// scenes as example/ joins them.
/// </summary>
public class PanelServiceAndSceneJobTests
{
	static readonly string[] Home = { "wait 3", "click UI/titleUI/tapListener", "wait 3" };

	static object[] AtHome(params object[] more)
	{
		object[] steps = new object[Home.Length + more.Length];
		Home.CopyTo(steps, 0);
		more.CopyTo(steps, Home.Length);
		return steps;
	}

	static string Returning() => Play.Seed(p => p.tutorialPlayed = true);

	// Language: the choice is saved, the other panels' texts are redone, close returns to settings.
	[Fact]
	public void LanguageChoiceIsSavedRedoesTheTextsAndCloseReturnsToSettings()
	{
		string save = Returning();
		string output = Play.Steps("Fit", save, AtHome(
			"click UI/homeUI/settingButton/button", "wait 1", "click UI/settingUI/languageButton/button", "wait 1",
			(Action)(() => Object.FindObjectOfType<DataManager>().gameTextData.Challenge.Korean = "도전"),
			"click UI/languageUI/buttons[1]/button", "wait 1", "click UI/languageUI/CloseButton/button", "wait 1", "show"));
		Assert.Contains("UI/homeUI/challengeIcon/text: 도전", output);
		Assert.Contains("UI/settingUI/languageButton/text: Language<b><color=#ff5d8f> 한국어", output);
		Assert.DoesNotContain("[panel] UI/languageUI", output);
		PlayerData player = Play.Player(save);
		Assert.Equal(GameLanguage.Korean, player.language);
		Assert.True(player.languageChangedByUser);
	}

	// Back key: it closes the language panel back to settings, then settings; at home it asks to
	// quit, and confirm quits.
	[Fact]
	public void BackKeyClosesPanelsThenAsksToQuitAndConfirmQuits()
	{
		float setting = 0f, language = 1f;
		string output = Play.Steps("Fit", Returning(), AtHome(
			"click UI/homeUI/settingButton/button", "wait 1", "click UI/settingUI/languageButton/button", "wait 1",
			"key Escape", "wait 1", (Action)(() =>
			{
				UI ui = Object.FindObjectOfType<UI>();
				setting = ui.settingUI.Alpha;
				language = ui.languageUI.Alpha;
			}),
			"key Escape", "wait 1", "key Escape", "wait 1", "show", "click UI/cancelPopupUI/ConfirmButton/button", "wait 1"));
		Assert.Equal(1f, setting);
		Assert.Equal(0f, language);
		Assert.DoesNotContain("[panel] UI/settingUI", output);
		Assert.Contains("UI/cancelPopupUI/Text: Do you want to quit the game?", output);
		Assert.Contains("[quit]", output);
	}

	// Coin reward: the popup shows the amount; confirm adds the coins and saves them.
	[Fact]
	public void CoinRewardPopupShowsTheAmountAndConfirmSavesTheCoins()
	{
		string save = Play.Seed(p => { p.tutorialPlayed = true; p.coin = 5; });
		string output = Play.Steps("Fit", save, AtHome(
			"key C", "wait 1", "show", "click UI/confirmPopupUI/ConfirmButton/button", "wait 3", "show",
			(Action)(() => Object.FindObjectOfType<CoinUI>().AddCoinImmediately(3)), "wait 1", "show"));
		Assert.Contains("UI/confirmPopupUI/Text: You received 10000 coins!", output);
		Assert.Contains("UI/coinUI/currentCoin: 10005", output);
		Assert.Contains("UI/coinUI/currentCoin: 10008", output);
		Assert.Equal(10005, (int)Play.Player(save).coin);
	}

	// Under-banner, the like banner: the page opens, its coins come once and the reward is saved.
	[Fact]
	public void UnderBannerLikeOpensThePageAndPaysOnce()
	{
		string save = Returning();
		string output = Play.Steps("Fit", save, AtHome(
			(Action)(() => Object.FindObjectOfType<UnderBannerUI>().ShowLike()), "wait 1",
			"click UnderBannerUI/underBannerLike/button", "wait 2", "click UI/confirmPopupUI/ConfirmButton/button", "wait 3",
			"click UnderBannerUI/underBannerLike/button"));
		Assert.Contains("[url] https://example.com/facebook", output);
		Assert.Contains("click: UnderBannerUI/underBannerLike/button is not interactable", output);
		PlayerData player = Play.Player(save);
		Assert.Equal(300, (int)player.coin);
		Assert.True(player.likeRewarded);
	}

	// Cross-promotion: the title asks for the promotion when online without no-ads; the SDK's start
	// and close pause and resume the game.
	[Fact]
	public void CrossPromotionIsAskedForAndPausesTheGame()
	{
		bool paused = false, resumed = false;
		string output = Play.Steps("Fit", Returning(), "wait 3",
			"send CrossPromotionSDKEvents onStartCrosspromotion",
			(Action)(() => paused = GameController.Instance.IsPaused && Time.timeScale == 0),
			"send CrossPromotionSDKEvents onCloseCrosspromotion",
			(Action)(() => resumed = !GameController.Instance.IsPaused && Time.timeScale > 0));
		Assert.Contains("[android] com.ketchapp.promotion.Unity3d.Unity3dHelper.showPromotion()", output);
		Assert.True(paused);
		Assert.True(resumed);
	}

	// Pause on focus: losing focus in a run pauses it (the block stops falling); regaining it resumes.
	[Fact]
	public void LosingFocusPausesTheRunAndRegainingItResumes()
	{
		float y = 0, moved = 0, after = 0;
		Func<float> blockY = () => Object.FindObjectOfType<GameController>().blockHolder.CurrentBlock.transform.position.y;
		Play.Steps("Fit", Returning(), AtHome(
			"click UI/homeUI/playButton/button", "wait 3",
			"send GameController OnApplicationFocus false", (Action)(() => y = blockY()),
			"wait 1", (Action)(() => moved = blockY() - y),
			"send GameController OnApplicationFocus true", "wait 0.5", (Action)(() => after = blockY() - y)));
		Assert.Equal(0f, moved);
		Assert.True(after < 0);
	}

	// Reset data: the reset key puts the player's data back to new and saves it.
	[Fact]
	public void ResetKeyPutsThePlayerDataBackToNewAndSavesIt()
	{
		string save = Play.Seed(p => { p.tutorialPlayed = true; p.coin = 500; p.bestScore = 40; p.availableThemes.Add("Theme01"); });
		string output = Play.Steps("Fit", save, AtHome("key R", "wait 1", "show"));
		PlayerData player = Play.Player(save);
		Assert.Equal(0, (int)player.coin);
		Assert.Equal(0, (int)player.bestScore);
		Assert.False(player.tutorialPlayed);
		Assert.Equal(new[] { "Planet" }, player.availableThemes);
		Assert.Contains("UI/coinUI/currentCoin: 0", output);

		// A shipped build ignores both keys.
		save = Play.Seed(p => { p.tutorialPlayed = true; p.coin = 500; });
		Environment.SetEnvironmentVariable("DEVELOPMENT_BUILD", "0");
		try
		{
			output = Play.Steps("Fit", save, AtHome("key R", "key C", "wait 1", "show"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("DEVELOPMENT_BUILD", null);
		}
		Assert.Equal(500, (int)Play.Player(save).coin);
		Assert.DoesNotContain("You received", output);
	}

	// Receipt check: the stand-in server refuses the receipt (4000); with it down the check reports
	// the network error.
	[Fact]
	public void ReceiptCheckIsRefusedByTheServerAndFailsWhenItIsDown()
	{
		string bin = AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
		string config = Path.GetFileName(Path.GetDirectoryName(bin));
		string dll = Path.GetFullPath(Path.Combine(bin, "../../../../stubs/ValidationServer/bin", config, "net10.0/ValidationServer.dll"));
		var server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" 5099") { RedirectStandardOutput = true });
		string refused;
		try
		{
			Assert.Contains("listening", server.StandardOutput.ReadLine());
			refused = Play.Run("Example", "send Example Trigger\nwait 2\n");
		}
		finally
		{
			server.Kill();
			server.WaitForExit();
		}
		string down = Play.Run("Example", "send Example Trigger\nwait 2\n");
		Assert.Contains("OnVerifyStart", refused);
		Assert.Contains("OnVerifyError : 4000 >> receipt refused", refused);
		Assert.Contains("OnVerifyStart", down);
		Assert.Matches("OnVerifyError : 0 >> .*refused", down);
	}

	// SDK check scene: its buttons reach the services, and the coin field saves the coins;
	// an empty field is refused by Convert.
	[Fact]
	public void IntegrationSceneButtonsAndCoinField()
	{
		string save = Play.NewSave();
		string output = Play.Run("Integration", "wait 0.5\nclick Integration/interstitialsButton\nwait 0.5\n" +
			"click Integration/buyNoADSButton\nwait 0.5\nclick Integration/alertButton\nsend MobileNative OnClickAlert 2\n" +
			"type Integration/coinInputField 120\ntype Integration/coinInputField \n", save);
		Assert.Contains("[ads] interstitial shown", output);
		Assert.Contains("[ADSManager] ad succeeded", output);
		Assert.Contains("[IAPManager] purchase failed : noads PaymentDeclined", output);
		Assert.Contains("[Integration] Alert button 2 clicked.", output);
		Assert.Contains("FormatException", output);
		Assert.Equal(120, (int)Play.Player(save).coin);
	}

	// Time check: it logs now, +1 day, +24 h, +48 h and the empty-string conversion.
	[Fact]
	public void TimeCheckLogsTheShiftedTimes()
	{
		string[] lines = Play.Run("DateTimeTest", "wait 0.1\n").Split('\n', StringSplitOptions.RemoveEmptyEntries);
		DateTime at(int i) => DateTime.Parse(lines[i].Substring(lines[i].IndexOf(" : ") + 3));
		Assert.StartsWith("First : ", lines[0]);
		Assert.Equal(at(0).AddDays(1), at(1));
		Assert.Equal(at(2), at(1));
		Assert.Equal(at(0).AddDays(2), at(3));
		Assert.Equal(DateTime.MinValue, DateTime.Parse(lines[4]));
	}

	// 12-bit packing: two 12-bit values pack into three bytes and come back.
	[Fact]
	public void TwelveBitValuesPackIntoThreeBytesPerPairAndRoundTrip()
	{
		ushort[] values = { 0xABC, 0x123, 0xFFF, 0x001 };
		byte[] packed = values.ToByteArray();
		Assert.Equal(new byte[] { 0xBC, 0x3A, 0x12, 0xFF, 0x1F, 0x00 }, packed);
		Assert.Equal(values, packed.ToUshortArray());
	}
}
