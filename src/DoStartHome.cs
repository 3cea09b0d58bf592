/*
 * Returns to the home screen: sets the Home phase, blocks input, moves and gathers the home
 * blocks, calls the music fade with 0.4, and shows coins and the share banner. When noads is off,
 * it also requests the banner ad. It then shows the home UI, and in challenge mode either grants
 * the challenge theme or shows the challenge panel; input is released by a delayed call.
 */
using UnityEngine;
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using DG.Tweening;

public class DoStartHome : Command
{
    public GameController gameController;
    public DataManager dataManager;
    public ADSManager adsManager;

    public UI ui;
    public SnapFitCamera snapFitCamera;
    public BlockHolder blockHolder;
    public SoundEffector soundEffector;
    public BGMPlayer bgmPlayer;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        DelayedCaller.KillEvery();

        gameController.CurrentPhase = GamePhase.Home;

        ui.Block();

        

        // Kills any tween still running on the holder so that only the new move to Y 4.7 drives
        // it.
        blockHolder.defaultBlockHolder.transform.DOKill();
        blockHolder.defaultBlockHolder.transform.DOLocalMoveY(4.7f, 0.7f).SetEase(Ease.InOutSine);

        blockHolder.defaultBlockHolder.GatherBlocks(0.5f);

        bgmPlayer.Fade(0.4f, 0.5f);

        ui.coinUI.Show();



        ui.underBannerUI.ShowShareNoReward();

        if (!dataManager.playerData.noads)
        {
            CommandManager.DispatchEvent(new GamePlayEvent("DoShowBanner"));
            
        }
        

        if (dataManager.gamePlayData.gamePlayMode == GamePlayData.GamePlayMode.Challenge)
        {
            // Reward path: every challenge is counted and no reward has been given yet. After 0.5
            // seconds the flag is set so this fires once, the challenge theme becomes current and
            // OnThemePurchased is dispatched; input is released at 1 second, after that dispatch.
            if (dataManager.playerData.ChallengeScore == dataManager.playerData.challengeCompleted.Length && !dataManager.playerData.challengeRewarded)
            {

                ui.homeUI.Show(dataManager.ChallengeThemeIndex, dataManager.themeDatas.Length);
                DelayedCaller.DelayedCall(0.5f, delegate ()
                {
                    dataManager.playerData.challengeRewarded = true;
                    dataManager.playerData.currentThemeIndex = dataManager.ChallengeThemeIndex;

                    CommandManager.DispatchEvent(new GamePlayEvent("OnThemePurchased", gameController.CurrentTheme));
                });

                DelayedCaller.DelayedCall(1f, delegate ()
                {
                    ui.DisBlock();
                });
            }
            else
            {
                ui.homeUI.Show(dataManager.playerData.currentThemeIndex, dataManager.themeDatas.Length);
                ui.challengeUI.Show();

                DelayedCaller.DelayedCall(0.3f, delegate ()
                {
                    ui.DisBlock();
                });
            }
            
        }
        else
        {
            ui.homeUI.Show(dataManager.playerData.currentThemeIndex, dataManager.themeDatas.Length);
            DelayedCaller.DelayedCall(0.3f, delegate ()
            {
                ui.DisBlock();
            });
        }
    }
}
