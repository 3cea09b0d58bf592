/*
 * Starts a round: Execute picks the play data, then a coroutine logs the start, resets the play
 * data, saves the theme chosen on the home screen, builds the first blocks for the current theme
 * and starts the game. Over the next 1.25 seconds it removes the home blocks and tweens block,
 * background and camera into play position. Only then does it show the play UI, release input and
 * set the phase to Waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using GameAnalyticsSDK;

public class DoStartGame : Command
{
    public GameController gameController;
    public DataManager dataManager;

    public UI ui;
    public SnapFitCamera snapFitCamera;

    public BlockHolder blockHolder;
    public SoundEffector soundEffector;

    public BackGround background;

    public CreatureManager creatureManager;
    public CreatureHolder creatureHolder;

    public BGMPlayer bgmPlayer;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        // Expects a GamePlayEvent; when it carries no play data, the normal mode's data is used.
        // This must happen before the coroutine starts, since the coroutine reads gamePlayData on
        // its first line.
        GamePlayEvent evnt = evt as GamePlayEvent;

        if (evnt.gamePlayData != null)
        {
            dataManager.gamePlayData = evnt.gamePlayData;
        }
        else
        {
            dataManager.gamePlayData = dataManager.normalGamePlayData;
        }

        StartCoroutine(ExecuteCoroutine());
    }

    public IEnumerator ExecuteCoroutine()
    {
        GameAnalytics.NewProgressionEvent(GAProgressionStatus.Start, dataManager.gamePlayData.gamePlayMode.ToString(), gameController.CurrentScore);
        GameAnalytics.NewDesignEvent("ThemePlay:" + gameController.CurrentTheme.ID);

        DelayedCaller.KillEvery();

        dataManager.gamePlayData.Reset();
        gameController.CurrentPhase = GamePhase.Starting;

        soundEffector.PlaySound("Start", 1f, 1f);

        ui.Block();

        ui.underBannerUI.Hide();

        ui.challengeUI.Hide();

        // The theme shown on the home screen becomes the saved current theme at the start of every
        // round.
        dataManager.playerData.currentThemeIndex = ui.homeUI.Index;

        dataManager.SaveData();

        blockHolder.defaultBlockHolder.SpreadBlocks(0.5f);

        blockHolder.CreateInitialBlocks(gameController.CurrentTheme);

        blockHolder.CurrentBlock.transform.DOLocalMoveX(0, 0.25f);
        blockHolder.CurrentBlock.Rotation = 0f;

        creatureHolder.Target = blockHolder.CurrentBlock;
        creatureHolder.AddCreature(blockHolder.CurrentBlock.creature);

        gameController.StartGame();

        yield return new WaitForSeconds(0.25f);

        blockHolder.defaultBlockHolder.DestroyBlocks();

        bgmPlayer.Fade(1f, 0.5f);

        // Stops the 0.25-second X tween started above on this transform before the Y move begins.
        DOTween.Kill(blockHolder.CurrentBlock.transform);

        blockHolder.CurrentBlock.transform.DOLocalMoveY(dataManager.blockFormatData.blockFormats[0].location, 0.5f).SetEase(Ease.InOutSine);

        DOTween.To(() => background.Y, x => background.Y = x, background.Y - 0.7f, 1f).SetEase(Ease.InOutSine);


        ui.homeUI.Hide();

        snapFitCamera.MoveToDefault();

        // Waits out the 1-second background tween so the play UI appears after the move; the phase
        // stays Starting until the end.
        yield return new WaitForSeconds(1f);

        blockHolder.GetBlock(0).creature.MakeHappy();
        ui.coinUI.Show();
        ui.playUI.bestScore.text = dataManager.playerData.bestScore.ToString();
        ui.playUI.ShowBestScore();
        ui.playUI.Show();

        ui.DisBlock();

        gameController.CurrentPhase = GamePhase.Waiting;
    }
}
