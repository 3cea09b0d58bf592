/*
 * Drives the Fit scene through Play.Steps with command strings mixed with Action callbacks, then
 * asserts on the printed output, on values the callbacks capture, and on the PlayerData read back
 * from the save folder. Go splits multi-line strings into single commands, so shared constants
 * such as Home and Right can be dropped into any step list. Each test starts from its own save
 * folder: Play.NewSave for a first run, or Returning for a player past the tutorial. Callbacks run
 * between commands, so they see the scene after the preceding waits and can change game state
 * before the next tap.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Act = System.Action;

/// <summary>
/// One test for each job of the title, tutorial, home screen, run, result, challenges and settings,
/// played through the Fit scene as example/ joins it.
/// </summary>
public class HomeAndRunJobTests
{
	/// <summary>
	/// Waits, taps the title and waits again; with the tutorial already played this reaches the
	/// home screen, which every home test assumes before its own steps.
	/// </summary>
	const string Home = "wait 3\nclick UI/titleUI/tapListener\nwait 3";
	/// <summary>
	/// Moves the home carousel one theme right and prints it with show, so each use adds one
	/// "[panel] UI/homeUI" block that tests later split the output on.
	/// </summary>
	const string Right = "click UI/homeUI/rightArrow/button\nwait 1\nshow";

	// Turns the falling piece to the block's angle (fits) or half a symmetry step away (misses).
	static readonly Act Fit = () => Turn(0);
	/// <summary>
	/// Half a step is the angle furthest from a fitting one: with symmetry 4 it is 0.5 × 360 / 4 =
	/// 45 degrees off.
	/// </summary>
	static readonly Act Miss = () => Turn(0.5f);
	/// <summary>
	/// Sets the falling piece's yaw to the lower block's yaw plus steps × 360 / symmetry degrees;
	/// whole steps leave the block looking the same, which is what Fit relies on.
	/// </summary>
	static void Turn(float steps)
	{
		BlockHolder h = Object.FindObjectOfType<BlockHolder>();
		h.CurrentBlock.transform.eulerAngles = h.NextBlock.transform.eulerAngles + new Vector3(0, steps * 360f / h.NextBlock.symmetry, 0);
	}

	/// <summary>
	/// Looked up again on every read, so it always refers to the controller of the scene now
	/// playing.
	/// </summary>
	static GameController Game => Object.FindObjectOfType<GameController>();

	/// <summary>
	/// Splits each string on newlines into separate commands and passes Actions through unchanged,
	/// so "wait 3\nclick X" becomes two commands; the flat list goes to Play.Steps with the given
	/// save folder.
	/// </summary>
	static string Go(string save, params object[] steps)
	{
		return Play.Steps("Fit", save, steps.SelectMany(s => s is string t ? t.Split('\n') : new object[] { s }).ToArray());
	}

	/// <summary>
	/// A save with tutorialPlayed set and `coin` coins (0 by default), so the title tap leads home
	/// rather than into the tutorial.
	/// </summary>
	static string Returning(int coin = 0) => Play.Seed(p => { p.tutorialPlayed = true; p.coin = coin; });

	/// <summary>
	/// On a new save the title tap must put the animator in the Press state, play the Fit sound and
	/// open the tutorial's first message; Press is read right after the click, before the following
	/// wait.
	/// </summary>
	[Fact]
	public void TitleTapPlaysPressAndStartsTheTutorialOnAFirstRun()
	{
		bool pressed = false;
		string output = Go(Play.NewSave(), "wait 3\nclick UI/titleUI/tapListener",
			(Act)(() => pressed = Object.FindObjectOfType<TitleUI>().GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Press")),
			"wait 2\nshow");
		Assert.True(pressed);
		Assert.Contains("[sound] Fit", output);
		Assert.Contains("UI/tutorialUI/makeBiggerPlanet: Fit the pieces to make the planet bigger!", output);
	}

	[Fact]
	public void TutorialEndsAfterThreeFitsSavedAndShowsThePlayUI()
	{
		string save = Play.NewSave();
		// The show after the seven-second wait prints the tap guide the first assertion looks for;
		// the last show prints the play UI after the third fit.
		string output = Go(save, "wait 3\nclick UI/titleUI/tapListener\nwait 7\nshow",
			Fit, "tap\nwait 3", Fit, "tap\nwait 3", Fit, "tap\nwait 3\nshow");
		Assert.Contains("UI/tutorialUI/tapGuide: Tap when the shapes line up", output);
		Assert.True(Play.Player(save).tutorialPlayed);
		Assert.Contains("UI/playUI/currentScore: 4", output);
	}

	/// <summary>
	/// One Right press and then the swipe move two steps, so the callback must find index 2,
	/// indicator dot 2 lit and the Forest theme; three more Right presses then walk on to index 5.
	/// </summary>
	[Fact]
	public void BrowsingShowsEachLockedThemesUnlockOptionAndBanner()
	{
		int index = -1, lit = -1;
		string theme = null;
		string output = Go(Returning(), Home, Right,
			"press UI/homeUI/swipeController/eventTrigger 0.8\nmove 0.3 1\nrelease UI/homeUI/swipeController/eventTrigger\nwait 1\nshow",
			(Act)(() =>
			{
				index = Object.FindObjectOfType<HomeUI>().Index;
				theme = Game.CurrentTheme.ID;
				Transform dots = Object.FindObjectOfType<IndicatorHolder>().transform;
				// Single demands exactly one dot with full alpha; none or two would throw inside
				// the callback.
				lit = Enumerable.Range(0, dots.childCount).Single(i => dots.GetChild(i).GetComponent<UnityEngine.UI.Image>().color.a == 1);
			}),
			Right, Right, Right);
		// Skip(1) drops the text before the first home panel, so screens[0] is the screen after
		// one Right (index 1), screens[1] after the swipe (index 2), up to screens[4] at index 5.
		string[] screens = output.Split("[panel] UI/homeUI").Skip(1).ToArray();
		Assert.Equal((2, 2, "Forest"), (index, lit, theme));
		Assert.Contains("unlockButton/text: Unlock <sprite=2> 200", screens[0]);
		Assert.Contains("UnderBannerUI/underBannerRewardAds", screens[0]);
		Assert.Contains("facebookButton/text", screens[1]);
		Assert.Contains("underBannerFacebook/LikeText", screens[1]);
		Assert.Contains("instagramButton/text", screens[2]);
		Assert.Contains("underBannerInstagram/LikeText", screens[2]);
		Assert.Contains("unlockButton/text: Unlock <sprite=2> 500", screens[3]);
		Assert.Contains("challengeButton/text: <sprite=10>Challenge 0/10", screens[4]);
		Assert.Contains("underBannerShareNoReward", screens[4]);
	}

	/// <summary>
	/// 300 coins buy the 200-coin theme at index 1, leaving 100; the later click on the 500-coin
	/// theme at index 4 cannot be paid and only beeps, so coins and theme list stay as after the
	/// first purchase.
	/// </summary>
	[Fact]
	public void UnlockWithCoinsSpendsAndSavesOrBeepsWhenShort()
	{
		string save = Returning(300);
		float play = 0;
		string output = Go(save, Home, Right, "click UI/homeUI/unlockButton/button\nwait 1\nshow",
			(Act)(() => play = Object.FindObjectOfType<HomeUI>().playButton.transform.localScale.x),
			Right, Right, Right, "click UI/homeUI/unlockButton/button\nwait 1");
		PlayerData player = Play.Player(save);
		Assert.Equal(100, (int)player.coin);
		Assert.Equal(new[] { "Planet", "Candy" }, player.availableThemes);
		Assert.True(play > 1);
		// Without Skip, [0] is the text before any home panel, [1] the first Right's screen and
		// [2] the screen shown after the unlock, which must carry no unlock text any more.
		Assert.DoesNotContain("unlockButton/text", output.Split("[panel] UI/homeUI")[2]);
		Assert.Contains("[sound] Beep", output);
	}

	/// <summary>
	/// Opening the page from the home button at index 2 and from the under-banner at index 3 each
	/// unlocks that theme, so availableThemes ends with both after Planet, in unlock order.
	/// </summary>
	[Fact]
	public void FacebookAndInstagramOpenThePageAndUnlockTheTheme()
	{
		string save = Returning();
		string output = Go(save, Home, Right, Right, "click UI/homeUI/facebookButton/button\nwait 2",
			Right, "click UnderBannerUI/underBannerInstagram/button\nwait 2");
		Assert.Contains("[url] https://example.com/facebook", output);
		Assert.Contains("[url] https://example.com/instagram", output);
		Assert.Equal(new[] { "Planet", "Forest", "Ocean" }, Play.Player(save).availableThemes);
	}

	/// <summary>
	/// Four fits must give score 5, one earned coin, combo 4 and a speed above 0.8, and must have
	/// replaced the current block captured after the third fit; the miss afterwards plays FailSmall
	/// and sets the combo back to 0.
	/// </summary>
	[Fact]
	public void ClassicRunScoresFitsAndFailsAMiss()
	{
		int score = 0, earned = 0, combo = 0, comboAfterMiss = -1;
		float speed = 0;
		Block next = null;
		bool newBlock = false;
		string output = Go(Returning(), Home, "click UI/homeUI/playButton/button\nwait 2",
			Fit, "tap\nwait 1", Fit, "tap\nwait 1", Fit, "tap\nwait 1",
			(Act)(() => next = Object.FindObjectOfType<BlockHolder>().CurrentBlock),
			Fit, "tap\nwait 1",
			(Act)(() => { var g = Game; score = g.CurrentScore; earned = g.EarnedCoin; combo = g.FitCombo; speed = g.FallingSpeed; newBlock = g.blockHolder.CurrentBlock != next; }),
			"show", Miss, "tap\nwait 1",
			(Act)(() => comboAfterMiss = Game.FitCombo));
		Assert.Equal(5, score);
		// One coin because 5 is a fifth score, the coin rule RuleTests checks.
		Assert.Equal(1, earned);
		Assert.Equal(4, combo);
		Assert.True(speed > 0.8f);
		Assert.True(newBlock);
		Assert.Contains("UI/playUI/currentScore: 5", output);
		Assert.Contains("UI/coinUI/currentCoin: 1", output);
		Assert.Contains("[sound] FailSmall", output);
		Assert.Equal(0, comboAfterMiss);
	}

	/// <summary>
	/// The score is forced to 12 before the run fails, so the save-life panel appears; accepting
	/// plays a rewarded video, sets SaveLifeUsed and goes back to Waiting, declining goes to Result
	/// with no ad.
	/// </summary>
	[Theory]
	[InlineData("acceptButton")]
	[InlineData("declineButton")]
	public void SaveLifeWatchedGoesOnDeclinedShowsTheResult(string button)
	{
		bool used = false;
		GamePhase phase = GamePhase.Home;
		string output = Go(Returning(), Home, "click UI/homeUI/playButton/button\nwait 2",
			(Act)(() => Game.CurrentScore = 12), "until [sound] Fail 30\nwait 2\nshow",
			"click UI/saveLifeUI/" + button + "/button\nwait 1",
			(Act)(() => { used = Game.SaveLifeUsed; phase = Game.CurrentPhase; }));
		Assert.Contains("[panel] UI/saveLifeUI", output);
		Assert.Equal(button == "acceptButton", used);
		Assert.Equal(button == "acceptButton", output.Contains("[ads] rewarded video completed"));
		Assert.Equal(button == "acceptButton" ? GamePhase.Waiting : GamePhase.Result, phase);
	}

	/// <summary>
	/// Seeded with best 3 and 10 coins; the run is forced to score 5 with 7 earned, so the result
	/// shows a new record and the save holds best 5 and 10 + 7 = 17 coins. The score button opens
	/// the leaderboard and the tap leads to Title.
	/// </summary>
	[Fact]
	public void ResultShowsTheScoreBanksTheCoinsAndTapGoesToTheTitle()
	{
		string save = Play.Seed(p => { p.tutorialPlayed = true; p.coin = 10; p.bestScore = 3; });
		GamePhase phase = GamePhase.Home;
		string output = Go(save, Home, "click UI/homeUI/playButton/button\nwait 2",
			(Act)(() => { Game.CurrentScore = 5; Game.EarnedCoin = 7; }), "until [sound] Fail 30\nwait 2\nshow",
			"click UI/resultUI/ScoreButton/button\nclick UI/resultUI/tapListener\nwait 1",
			(Act)(() => phase = Game.CurrentPhase), "show");
		PlayerData player = Play.Player(save);
		Assert.Contains("UI/resultUI/CurrentScore: 5", output);
		Assert.Contains("UI/resultUI/NewRecord: New Record!", output);
		Assert.Equal(5, (int)player.bestScore);
		Assert.Equal(17, (int)player.coin);
		Assert.Contains("[social] ShowLeaderboardUI", output);
		Assert.Equal(GamePhase.Title, phase);
	}

	[Fact]
	public void ChallengeListOpensClosesAndARunToTheTargetIsSaved()
	{
		// With challenge 0 cleared the list shows 1/10; closing must leave no challenge panel in
		// the next home screen, and a fit in challenge 1 from score 7 must show the success text
		// and save challengeCompleted[1].
		string save = Play.Seed(p => { p.tutorialPlayed = true; p.challengeCompleted[0] = true; });
		string[] states = null;
		string output = Go(save, Home, "click UI/homeUI/challengeIcon/button\nwait 1\nclick UI/challengeUI/closeButton/button\nwait 1\nshow",
			"click UI/homeUI/challengeIcon/button\nwait 1\nshow",
			(Act)(() => states = Object.FindObjectOfType<ChallengeUI>().challengeButtons.Take(3)
				.Select(b => b.locked.gameObject.activeSelf ? "locked" : b.trophy.color.Equals(Color.white) ? "cleared" : "open").ToArray()),
			"click UI/challengeUI/challengeButtons[1]/button\nwait 2", (Act)(() => Game.CurrentScore = 7), Fit, "tap\nwait 2\nshow");
		// [1] holds the output after the close and its show, [2] the output after reopening the
		// list.
		string[] screens = output.Split("[panel] UI/homeUI");
		Assert.DoesNotContain("[panel] UI/challengeUI", screens[1]);
		Assert.Contains("UI/challengeUI/progressText: - <color=#bc85ff>1</color>/10 -", screens[2]);
		Assert.Equal(new[] { "cleared", "open", "locked" }, states);
		Assert.Contains("UI/resultUI/successText", output);
		Assert.Equal(new[] { true, true, false }, Play.Player(save).challengeCompleted.Take(3));
	}

	/// <summary>
	/// The no-ads click is declined by the store; the sound toggle must save sound as false and
	/// pause the AudioListener, and close must leave no settings panel in the last home screen.
	/// </summary>
	[Fact]
	public void SettingsOpenToggleSoundLinkAndNoAdsThenClose()
	{
		string save = Returning();
		bool muted = false;
		string output = Go(save, Home, "click UI/homeUI/settingButton/button\nwait 1\nshow",
			"click UI/settingUI/facebookLikeButton/button\nclick UI/settingUI/noAdsButton/button\nwait 1",
			"click UI/settingUI/soundButton/button\nwait 1", (Act)(() => muted = AudioListener.pause),
			"click UI/settingUI/closeButton/button\nwait 1\nshow");
		string[] screens = output.Split("[panel] UI/homeUI");
		Assert.Contains("[panel] UI/settingUI", screens[1]);
		Assert.Contains("[url] https://example.com/facebook", output);
		Assert.Contains("[store] payment declined noads", output);
		Assert.False(Play.Player(save).sound);
		Assert.True(muted);
		Assert.DoesNotContain("[panel] UI/settingUI", screens[2]);
	}
}
