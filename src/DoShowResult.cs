/*
 * Ends a round and builds the result screen in a coroutine, first blocking input and hiding the
 * play UI. It branches on game mode to show challenge success or failure, or the normal score,
 * with matching creature reactions and sounds. It then updates the best score and banner offers,
 * animates blocks and camera, credits coins, bumps the play counters and saves. After a short
 * wait, and only when online, adsCount picks a banner fetch, a reward-ad popup or a forced
 * interstitial before input is released.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using DG.Tweening;
using GameAnalyticsSDK;

public class DoShowResult : Command
{

    public GameController gameController;
    public DataManager dataManager;
    public ADSManager adsManager;
    public SocialManager socialManager;

    public UI ui;
    public BlockHolder blockHolder;
    public SoundEffector soundEffector;
    public SnapFitCamera snapFitCamera;
    public BackGround background;
    public BGMPlayer bgmPlayer;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    private IEnumerator ExecuteCoroutine()
    {
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, "Coin", gameController.EarnedCoin, "Game", "Coin");
        GameAnalytics.NewDesignEvent("PlayTime", gameController.PlayedTime);
        DelayedCaller.KillEvery();
        // Phase is set to Result and input blocked before the first wait; input is released only
        // by the last line of the coroutine.
        gameController.CurrentPhase = GamePhase.Result;

        ui.Block();

        ui.playUI.Hide();
        ui.saveLifeUI.Hide();

        yield return new WaitForSeconds(0.2f);

        bgmPlayer.Fade(0, 0);

        Creature[] creatures = GameObject.FindObjectsOfType<Creature>();

        switch (dataManager.gamePlayData.gamePlayMode)
        {
            case GamePlayData.GamePlayMode.Challenge:
                // Success needs an exact match with challengeScore; any other score takes the
                // failure branch.
                if (gameController.CurrentScore == dataManager.gamePlayData.challengeScore)
                {
                    GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, dataManager.gamePlayData.gamePlayMode.ToString(), gameController.CurrentScore);
                    ui.resultUI.ShowChallengeSucceed(gameController.CurrentScore);

                    foreach (Creature c in creatures)
                    {
                        c.MakeEnding();
                    }

                    soundEffector.PlaySound("ShowResult", 1f, 1f);
                    soundEffector.PlaySound("Cheers", 1f, 1f);

                    // Marks the challenge at gamePlayModeIndex as done; DoStartHome later compares
                    // playerData.ChallengeScore with this array's length to grant the challenge
                    // reward.
                    dataManager.playerData.challengeCompleted[dataManager.gamePlayData.gamePlayModeIndex] = true;


                }
                else
                {
                    GameAnalytics.NewProgressionEvent(GAProgressionStatus.Fail, dataManager.gamePlayData.gamePlayMode.ToString(), gameController.CurrentScore);
                    ui.resultUI.ShowChallengeFailed(gameController.CurrentScore);


                    foreach (Creature c in creatures)
                    {
                        c.MakeSad();
                    }

                    soundEffector.PlaySound("Disappoint", 1f, 1f);
                }
                break;

            case GamePlayData.GamePlayMode.Normal:
                // Rounds the score up to the next multiple of ten: 23 gives 2.3, ceiling 3, so
                // ScoreGroup:30; 30 stays 30 and 0 stays 0.
                GameAnalytics.NewDesignEvent("ScoreGroup:" + (System.Math.Ceiling(gameController.CurrentScore / 10f) * 10));
                GameAnalytics.NewProgressionEvent(GAProgressionStatus.Complete, dataManager.gamePlayData.gamePlayMode.ToString(), gameController.CurrentScore);

                // bestScore is passed before the update below, so the screen receives the previous
                // best next to the new score.
                ui.resultUI.ShowNormalSucceed(dataManager.playerData.bestScore, gameController.CurrentScore);

                ui.coinUI.ShowResultCoin(gameController.EarnedCoin);

                socialManager.ReportBestscore(gameController.CurrentScore);


                foreach (Creature c in creatures)
                {
                    c.MakeEnding();
                }

                soundEffector.PlaySound("ShowResult", 1f, 1f);
                soundEffector.PlaySound("Cheers", 1f, 1f);
                break;

            default:
                break;
        }

        // Runs for every mode, so a challenge round can also raise bestScore; a new best offers
        // sharing, otherwise a random banner is shown.
        if (dataManager.playerData.bestScore < gameController.CurrentScore)
        {
            dataManager.playerData.bestScore = gameController.CurrentScore;

            ui.underBannerUI.ShowShare();
        }
        else
        {
            ui.underBannerUI.ShowRandom();
        }

        // Checked before playCount is incremented below, so it matches when exactly 100 earlier
        // results have been counted.
        if (dataManager.playerData.playCount == 100 && !dataManager.playerData.noads)
        {
            ui.underBannerUI.ShowNoAdsSale();
        }

        DOTween.To(() => background.Scale, x => background.Scale = x, background.Scale * 0.8f, 0.5f).SetEase(Ease.InOutSine);

        blockHolder.CurrentBlock.Color = Color.grey;
        blockHolder.CurrentBlock.RotationRatio = 1f;
        blockHolder.CurrentBlock.Rotation = 10f;
        blockHolder.CurrentBlock.currentStatus = BlockStatus.Active;
        // Block 0 goes to local Y 0; blocks 1 to 4 drop from where they are by 25, 30, 35 and 40
        // units, starting 0.1 seconds apart.
        blockHolder.GetBlockRelatively(0).transform.DOLocalMoveY(0, 0.3f).SetEase(Ease.InOutSine);
        blockHolder.GetBlockRelatively(1).transform.DOLocalMoveY(-25f, 0.5f).SetEase(Ease.InSine).SetRelative();
        blockHolder.GetBlockRelatively(2).transform.DOLocalMoveY(-30f, 0.5f).SetEase(Ease.InSine).SetRelative().SetDelay(0.1f);
        blockHolder.GetBlockRelatively(3).transform.DOLocalMoveY(-35f, 0.5f).SetEase(Ease.InSine).SetRelative().SetDelay(0.2f);
        blockHolder.GetBlockRelatively(4).transform.DOLocalMoveY(-40f, 0.5f).SetEase(Ease.InSine).SetRelative().SetDelay(0.3f);

        snapFitCamera.MoveToResult();


        // Loops forever (-1) as a yoyo of 0.3 units up and back, starting after 0.3 seconds.
        blockHolder.CurrentBlock.transform.DOLocalMoveY(0.3f, 0.4f).SetRelative().SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetDelay(0.3f);
        Block block = blockHolder.CurrentBlock.Child;

        // Walks the Child chain, giving each block a yoyo delay 0.05 seconds later than the one
        // above it: first child 0, second 0.05, third 0.1.
        float delay = 0f;

        while (block != null)
        {
            block.YoyoMovement(0.15f, 0.4f, delay);
            block = block.Child;
            delay += 0.05f;
        }


        // Coins, counters and play time are added and saved here, before the 0.3-second wait and
        // the ad logic.
        dataManager.playerData.coin += gameController.EarnedCoin;

        dataManager.playerData.playCount++;
        // adsCount drives the ad cycle below: 1 fetches a square banner, 2 opens the reward-ad
        // popup, and 3 or more forces an interstitial and resets the count to 0.
        dataManager.playerData.adsCount++;
        dataManager.playerData.squarePromoAdsCount++;

        dataManager.playerData.playedTime += gameController.PlayedTime.ToInt();

        dataManager.SaveData();

        bool giftShown = false;

        ui.resultUI.HideFreeGift();

        // playCount is already incremented here; 5 and multiples of 15 (15, 30, 45) show the free
        // gift, and the two tests never both match.
        if (dataManager.playerData.playCount == 5)
        {
            ui.resultUI.ShowFreeGift();

            giftShown = true;
        }

        if (dataManager.playerData.playCount % 15 == 0)
        {
            ui.resultUI.ShowFreeGift();

            giftShown = true;
        }

        yield return new WaitForSeconds(0.3f);

        // With no connection nothing below runs and adsCount is not reset; it may pass 3, and the
        // next result online shows the interstitial and resets it.
        if (gameController.IsInternetAvailable)
        {
            if (dataManager.playerData.adsCount == 1 && !dataManager.playerData.noads)
            {
                adsManager.FetchSquareBanner();
            }

            if (dataManager.playerData.adsCount == 2)
            {
                ui.popupDimming.Show();

                ui.watchAdUI.OnCloseClicked = delegate ()
                {
                    ui.popupDimming.Hide();
                };

                ui.watchAdUI.Show(dataManager.configurationData.rewardAdCoin);
            }

            if (dataManager.playerData.adsCount >= 3)
            {
                if (!dataManager.playerData.noads)
                {
                    GameController.Instance.Pause();

                    GameAnalytics.NewDesignEvent("Ads:ForceAds");
                    // Set before ShowInterstitial so the game resumes and the banner returns once
                    // the ad reports success; the assignment replaces any earlier handler.
                    adsManager.OnAdsSucceed = delegate () { adsManager.ShowBanner(); GameController.Instance.Resume(); };

                    adsManager.HideBanner();
                    adsManager.ShowInterstitial();
                }

                // The reset also runs with noads on, so the count keeps cycling for those players
                // too.
                dataManager.playerData.adsCount = 0;
            }
        }

        ui.DisBlock();
    }
}
