/*
 * Tests game rules by playing Fit with nested step arrays: Run flattens any object[] among the
 * steps, so reusable sequences such as Home, Start, Fit and End compose in place. Grab, at the end
 * of Home, stores the scene's GameController, DataManager and UI in static fields that later
 * Actions and the assertions after Run read. Put places the falling piece exactly, so fits and
 * misses do not depend on the timing of taps. Play turns off parallel test runs, which these
 * shared static fields need.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The rules the jobs rest on, played through the Fit scene (or called on the game's classes where
/// the rule is their method).
/// </summary>
public class RuleTests
{
	/// <summary>
	/// Set by Grab and still read after Run returns, so assertions see the objects of the scene
	/// played last.
	/// </summary>
	static GameController game;
	static DataManager data;
	static UI ui;

	/// <summary>
	/// Returns its argument unchanged; it only lets a lambda stand in a params object[] list as an
	/// Action without a cast.
	/// </summary>
	static Action Do(Action action) => action;

	static readonly Action Grab = () =>
	{
		game = Object.FindObjectOfType<GameController>();
		data = game.dataManager;
		ui = game.ui;
	};
	/// <summary>
	/// Grab comes last so the fields are set before any later step uses them.
	/// </summary>
	static readonly object[] Home = { "wait 3", "click UI/titleUI/tapListener", "wait 3", Grab };
	/// <summary>
	/// Nests Home, then presses play and waits two seconds into the run.
	/// </summary>
	static readonly object[] Start = { Home, "click UI/homeUI/playButton/button", "wait 2" };
	/// <summary>
	/// Places the piece 2 above the block, at its exact angle, then taps: a fit with no timing
	/// involved.
	/// </summary>
	static readonly object[] Fit = { Put(2f, 0f), "tap", "wait 1" };
	// A miss with the piece 0.5 above the block: too close to lose height, so the run ends.
	static readonly object[] End = { Put(0.5f, 45f), "tap", "wait 2" };
	/// <summary>
	/// Taps the result away and plays Start again, whose Home part taps the title and calls Grab
	/// anew.
	/// </summary>
	static readonly object[] Restart = { "click UI/resultUI/tapListener", Start };

	/// <summary>Plays Fit through the steps; an object[] among them is played in place.</summary>
	static string Run(string save, params object[] steps)
	{
		return Play.Steps("Fit", save, Flat(steps).ToArray());
	}

	/// <summary>
	/// Expands nested arrays depth-first in order: { Home, "x" } yields Home's four steps and then
	/// "x".
	/// </summary>
	static System.Collections.Generic.IEnumerable<object> Flat(object[] steps)
	{
		return steps.SelectMany(step => step is object[] inner ? Flat(inner) : new[] { step });
	}

	/// <summary>Sets the piece `gap` above the block below it, turned `turn` degrees from it.</summary>
	static Action Put(float gap, float turn) => () =>
	{
		Block piece = game.blockHolder.CurrentBlock, below = game.blockHolder.NextBlock;
		Vector3 p = piece.transform.position;
		// Only height changes: y = TopPosition + Height + gap, so with a block top at 5, a piece
		// height of 1 and gap 2 the piece is put at 8.
		piece.transform.position = new Vector3(p.x, below.TopPosition + piece.Height + gap, p.z);
		// Sets yaw to the block's plus turn and zeroes the other two angles.
		piece.transform.eulerAngles = new Vector3(0f, below.transform.eulerAngles.y + turn, 0f);
	};

	/// <summary>
	/// CheckFitting is called directly on two new Blocks; Run only supplies a live scene. With the
	/// default symmetry, 95 fits like 5 and 80 misses like -10, matching a 90-degree step; with
	/// symmetry 3 the step is 120, so 125 fits (5 off) and 90 misses (30 off).
	/// </summary>
	[Fact]
	public void FittingFoldsTheAngleIntoOneSymmetryStep()
	{
		Run(null, "wait 0.1", Do(() =>
		{
			Block block = new GameObject("block").AddComponent<Block>(), piece = new GameObject("piece").AddComponent<Block>();
			Func<float, float, bool> fits = (apart, threshold) =>
			{
				block.transform.eulerAngles = new Vector3(0f, 100f, 0f);
				piece.transform.eulerAngles = new Vector3(0f, 100f + apart, 0f);
				return block.CheckFitting(piece, threshold);
			};
			Assert.True(fits(7.5f, 8f));
			Assert.False(fits(8.5f, 8f));
			Assert.True(fits(-7.5f, 8f));
			Assert.True(fits(95f, 8f));
			Assert.False(fits(80f, 8f));
			Assert.True(fits(9f, 10f));
			block.symmetry = 3;
			Assert.True(fits(125f, 8f));
			Assert.False(fits(90f, 8f));
		}));
	}

	/// <summary>
	/// Put(2.5, 45) misses with room to spare: FailSmall plays, the phase stays Waiting and the gap
	/// shrinks to 1.2–1.6; End's miss then plays Fail and ends in Result.
	/// </summary>
	[Fact]
	public void MissWithRoomCostsHeightAndOneWithoutEndsTheRun()
	{
		float gap = 0f;
		GamePhase afterSmall = GamePhase.Title;
		string output = Run(Play.Seed(p => p.tutorialPlayed = true), Start, Put(2.5f, 45f), "tap", "wait 0.4",
			Do(() => { gap = game.blockHolder.DistanceBetweenBlocks; afterSmall = game.CurrentPhase; }), End);
		// Exactly one FailSmall line, so End's miss must not produce another.
		Assert.Single(output.Split('\n'), line => line == "[sound] FailSmall");
		Assert.Equal(GamePhase.Waiting, afterSmall);
		Assert.InRange(gap, 1.2f, 1.6f);
		// The newline makes the match the whole Fail line, not the start of "[sound] FailSmall".
		Assert.Contains("[sound] Fail\n", output);
		Assert.Equal(GamePhase.Result, game.CurrentPhase);
	}

	/// <summary>
	/// Each row but the first breaks one condition: offline, already used, disabled in the play
	/// data, score 9 against best 10, or score 12 against best 30.
	/// </summary>
	[Theory]
	[InlineData("", 12, 20, true)]
	[InlineData("offline", 12, 20, false)]
	[InlineData("used", 12, 20, false)]
	[InlineData("disabled", 12, 20, false)]
	[InlineData("", 9, 10, false)]
	[InlineData("", 12, 30, false)]
	public void SaveLifeIsOfferedOnlyWhenEveryConditionHolds(string change, int score, int best, bool offered)
	{
		Run(Play.Seed(p => { p.tutorialPlayed = true; p.bestScore = best; }), Start, change == "offline" ? "offline" : "online", Do(() =>
		{
			game.CurrentScore = score;
			game.SaveLifeUsed = change == "used";
			data.gamePlayData.saveLifeEnabled = change != "disabled";
		}), End);
		// Offered means the Failed phase with the save-life panel at full alpha; otherwise Result
		// with it hidden.
		Assert.Equal(offered ? GamePhase.Failed : GamePhase.Result, game.CurrentPhase);
		Assert.Equal(offered ? 1f : 0f, ui.saveLifeUI.Alpha);
	}

	[Fact]
	public void CoinsComeEveryFifthScoreWithAComboBonusAndDoubleWithoutAds()
	{
		var earned = new System.Collections.Generic.List<int>();
		// Values are set before the next Fit, so that fit's own scoring starts from them: score 4
		// becomes 5.
		Action Set(int score, int combo, bool noads) => () =>
		{
			game.CurrentScore = score;
			game.FitCombo = combo;
			data.playerData.noads = noads;
		};
		Action Note = () => earned.Add(game.EarnedCoin);
		Run(Play.Seed(p => { p.tutorialPlayed = true; p.coin = 100; }), Start,
			Set(4, 0, false), Fit, Note,
			Set(5, 7, false), Fit, Note,
			Set(6, 8, false), Fit, Note,
			Set(9, 14, true), Fit, Note);
		// 5th score: 1; combo 8: bonus 5; neither: 0; no ads, 10th score and combo 15: 2 + 10.
		Assert.Equal(new[] { 1, 6, 6, 18 }, earned);
		// 118 is the seeded 100 plus 1 + 6 + 6 + 18 - 13 ... no: plus the last EarnedCoin, 18;
		// this checks the coin text, not the save.
		Assert.Equal("118", ui.coinUI.currentCoin.text);
	}

	[Fact]
	public void SpeedStepsUpEverySlowerSpeedAtEveryFitsAndStopsAtTheMaximum()
	{
		var speeds = new System.Collections.Generic.List<(float fall, float turn, int combo)>();
		Action Note = () => speeds.Add((game.FallingSpeed, game.RotationSpeed, game.FitCombo));
		// First fit: 0.8 × 1.1 = 0.88, plus 0.01 gives 0.89, and 60 × 1.1 = 66, plus 1 gives 67.
		// The second fit has no level change and adds 0.01 and 1 again, with combo going to 2.
		Run(Play.Seed(p => p.tutorialPlayed = true), Start,
			Do(() => { game.CumulativeFit = 9; game.FitCombo = 5; }), Fit, Note,
			Fit, Note,
			Do(() => game.CumulativeFit = 199), Fit, Note);
		// 10th fit: level 1 (0.8 x 1.1, 60 x 1.1), combo back to 1, then the fit's own additions.
		Assert.Equal(0.89f, speeds[0].fall, 3);
		Assert.Equal(67f, speeds[0].turn, 3);
		Assert.Equal(1, speeds[0].combo);
		Assert.Equal(0.90f, speeds[1].fall, 3);
		Assert.Equal(68f, speeds[1].turn, 3);
		Assert.Equal(2, speeds[1].combo);
		// 199 plus one fit makes 200, which sets the maximum 2.5 and 180 and resets the combo to
		// 1; the fit's additions do not pass the maximum.
		Assert.Equal((2.5f, 180f, 1), speeds[2]);
		Assert.Equal(2.5f, game.CalculatedFallingSpeed);
		Assert.Equal(180f, game.CalculatedRotationSpeed);
	}

	static readonly object[] Challenges = { Home, "click UI/homeUI/challengeIcon/button", "wait 1" };

	/// <summary>
	/// With 0, 1 and 3 cleared, buttons 0 to 4 must be unlocked and 5 to 9 locked, trophies white
	/// exactly at 0, 1 and 3, and progress 3 of 10. Clicking locked button 5 stays in Home; button
	/// 2 starts a run with play mode index 2.
	/// </summary>
	[Fact]
	public void ChallengeButtonsOpenAfterTheOneBeforeIsClearedAndShowProgress()
	{
		string save = Play.Seed(p =>
		{
			p.tutorialPlayed = true;
			p.challengeCompleted[0] = p.challengeCompleted[1] = p.challengeCompleted[3] = true;
		});
		bool[] locked = null, trophy = null;
		GamePhase afterLocked = GamePhase.Title;
		Run(save, Challenges, Do(() =>
		{
			locked = ui.challengeUI.challengeButtons.Select(b => b.locked.gameObject.activeSelf).ToArray();
			trophy = ui.challengeUI.challengeButtons.Select(b => b.trophy.color.Equals(Color.white)).ToArray();
		}), "click UI/challengeUI/challengeButtons[5]/button", "wait 1", Do(() => afterLocked = game.CurrentPhase),
			"click UI/challengeUI/challengeButtons[2]/button", "wait 2");
		Assert.Equal(new[] { false, false, false, false, false, true, true, true, true, true }, locked);
		Assert.Equal(new[] { true, true, false, true, false, false, false, false, false, false }, trophy);
		Assert.Equal("- <color=#bc85ff>3</color>/10 -", ui.challengeUI.progressText.text);
		Assert.Equal(new Color(0.7372549f, 0.52156866f, 1f), ui.challengeUI.challengeProgress[2].color);
		Assert.Equal(new Color(0.3372549f, 0.3372549f, 0.3372549f), ui.challengeUI.challengeProgress[3].color);
		Assert.Equal(GamePhase.Home, afterLocked);
		Assert.Equal(GamePhase.Waiting, game.CurrentPhase);
		Assert.Equal(2, data.gamePlayData.gamePlayModeIndex);
	}

	[Fact]
	public void ChallengeSucceedsOnlyOnTheExactTarget()
	{
		// The first challenge's target is 5: from 3 a fit goes on, the next one reaches it.
		string save = Play.Seed(p => p.tutorialPlayed = true);
		GamePhase afterFourth = GamePhase.Title;
		Run(save, Challenges, "click UI/challengeUI/challengeButtons[0]/button", "wait 2",
			Do(() => game.CurrentScore = 3), Fit, Do(() => afterFourth = game.CurrentPhase), Fit, "wait 2");
		Assert.Equal(GamePhase.Waiting, afterFourth);
		Assert.True(ui.resultUI.successText.gameObject.activeSelf);
		Assert.True(Play.Player(save).challengeCompleted[0]);

		save = Play.Seed(p => p.tutorialPlayed = true);
		// From 6, already past the target 5, the score can no longer equal it: End fails the run,
		// the fail text shows and nothing is saved.
		Run(save, Challenges, "click UI/challengeUI/challengeButtons[0]/button", "wait 2",
			Do(() => game.CurrentScore = 6), Fit, End);
		Assert.True(ui.resultUI.failText.gameObject.activeSelf);
		Assert.False(Play.Player(save).challengeCompleted[0]);
	}

	/// <summary>
	/// Three results in a row, with the watch-ad panel closed after the second. The gift shows on
	/// the 5th play (third result from 2 plays) or the 15th (first result from 14). adsCount goes
	/// 1, 2, 0 either way, yet no-ads shows no interstitial.
	/// </summary>
	[Theory]
	[InlineData(false, 2, 2)]
	[InlineData(true, 14, 0)]
	public void ResultsGoInThreesAndTheGiftComesOnThe5thAndEvery15thPlay(bool noads, int plays, int giftAt)
	{
		string save = Play.Seed(p => { p.tutorialPlayed = true; p.noads = noads; p.playCount = plays; });
		var seen = new System.Collections.Generic.List<(bool gift, float watchAd, int ads)>();
		Action Note = () => seen.Add((ui.resultUI.FreeGiftButton.gameObject.activeSelf, ui.watchAdUI.Alpha, data.playerData.adsCount));
		string output = Run(save, Start, End, "wait 1", Note, Restart, End, "wait 1", Note,
			"click UI/watchAdUI/CloseButton/button", "wait 1", Restart, End, "wait 1", Note);
		for (int i = 0; i < 3; i++)
			Assert.Equal((i == giftAt, i == 1 ? 1f : 0f, (i + 1) % 3), seen[i]);
		// n occurrences split the text into n + 1 parts.
		Assert.Equal(noads ? 0 : 1, output.Split("[ads] interstitial shown").Length - 1);
	}

	[Fact]
	public void AnOfflineThirdResultLeavesTheInterstitialToTheNextOnlineOne()
	{
		string save = Play.Seed(p => p.tutorialPlayed = true);
		// With adsCount at 2 the offline result must show no interstitial; the later online result
		// shows the only one and leaves the count at 0.
		string output = Run(save, Start, Do(() => data.playerData.adsCount = 2), "offline", End, "wait 1",
			"online", Restart, End, "wait 1");
		Assert.Equal(0, data.playerData.adsCount);
		Assert.Equal(1, output.Split("[ads] interstitial shown").Length - 1);
	}

	[Fact]
	public void BackKeyClosesTheTopmostFirst()
	{
		string save = Play.Seed(p => p.tutorialPlayed = true);
		float challengeAfterConfirm = 0f, cancelAfterChallenge = 1f, cancelAsked = 0f;
		bool paused = false;
		// The coin popup over the challenges (back at once is ignored while the UI is blocked), the
		// challenges over home, the quit question, then pause and resume in a run.
		string output = Run(save, Challenges, "key C", "key Escape", "wait 1", "key Escape", "wait 1",
			Do(() => challengeAfterConfirm = ui.challengeUI.Alpha),
			"key Escape", "wait 1", Do(() => cancelAfterChallenge = ui.cancelPopupUI.Alpha),
			"key Escape", "wait 1", Do(() => cancelAsked = ui.cancelPopupUI.Alpha),
			"key Escape", "wait 1", "click UI/homeUI/playButton/button", "wait 2",
			"key Escape", "wait 0.1", Do(() => paused = game.IsPaused), "key Escape", "wait 0.1");
		// Seeded with 0 coins, so 10000 shows the second Escape confirmed the coin popup.
		Assert.Equal(10000, (int)data.playerData.coin);
		Assert.Equal(1f, challengeAfterConfirm);
		Assert.Equal(0f, cancelAfterChallenge);
		Assert.Equal(1f, cancelAsked);
		// The fourth Escape closed the quit question without quitting.
		Assert.Equal(0f, ui.cancelPopupUI.Alpha);
		Assert.DoesNotContain("[quit]", output);
		Assert.True(paused);
		Assert.False(game.IsPaused);
		Assert.Equal(GamePhase.Waiting, game.CurrentPhase);
	}

	[Fact]
	public void PlayerDataSavedIsLoadedBackByTheNextStart()
	{
		string save = Play.Seed(p => p.tutorialPlayed = true);
		Run(save, Home, Do(() =>
		{
			PlayerData p = data.playerData;
			p.coin = 321;
			p.bestScore = 42;
			p.challengeCompleted[3] = true;
			p.language = GameLanguage.Korean;
			p.languageChangedByUser = true;
			p.availableThemes.Add("saved-theme");
			data.SaveData();
		}));
		// The second Run plays the scene again on the same save folder and only calls Grab, so
		// whatever it loads must come from the file SaveData wrote.
		Run(save, "wait 1", Grab);
		PlayerData loaded = data.playerData;
		Assert.Equal(321, (int)loaded.coin);
		Assert.Equal(42, (int)loaded.bestScore);
		Assert.True(loaded.challengeCompleted[3]);
		Assert.Equal(GameLanguage.Korean, loaded.language);
		Assert.Contains("saved-theme", loaded.availableThemes);
	}

	/// <summary>
	/// Each pair takes three bytes: the first value's low byte, then a byte with the first value's
	/// top four bits low and the second value's bottom four bits high, then the second value's top
	/// eight bits. An odd last value takes two bytes: 0xFFF gives FF and 0F.
	/// </summary>
	[Theory]
	[InlineData(new ushort[] { 0xABC, 0x123 }, new byte[] { 0xBC, 0x3A, 0x12 })]
	[InlineData(new ushort[] { 0xABC, 0x123, 0xFFF }, new byte[] { 0xBC, 0x3A, 0x12, 0xFF, 0x0F })]
	public void TwelveBitValuesPackIntoThreeBytesPerTwoAndBack(ushort[] values, byte[] packed)
	{
		Assert.Equal(packed, values.ToByteArray());
		Assert.Equal(values, packed.ToUshortArray());
	}

	// A purchase the store pays counts at once without the receipt check; with it, the refused
	// receipt (no server answers here) keeps no-ads off.
	[Theory]
	[InlineData(false, true)]
	[InlineData(true, false)]
	public void APaidPurchaseCountsOnlyWhenItsReceiptIsNotRefused(bool validate, bool noads)
	{
		string save = Play.Seed(p => p.tutorialPlayed = true);
		Run(save, Home, Do(() =>
		{
			// validateIapPurchase decides whether the paid purchase goes through the receipt
			// check; the expected noads value is its inverse.
			data.configurationData.validateIapPurchase = validate;
			UnityEngine.Purchasing.StandardPurchasingModule.PayNextPurchaseForTest("receipt");
		}), "click UI/homeUI/settingButton/button", "wait 1", "click UI/settingUI/noAdsButton/button", "wait 2");
		Assert.Equal(noads, Play.Player(save).noads);
	}
}
