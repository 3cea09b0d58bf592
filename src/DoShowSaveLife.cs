using System.Collections;
using UnityEngine;
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using DG.Tweening;

/// <summary>
/// Offers to go on with a failed run after a rewarded ad; declining, or an ad that fails, ends the
/// run with the result.
/// </summary>
public class DoShowSaveLife : Command
{
    public GameController gameController;
    public ADSManager adsManager;

    public UI ui;
    public BlockHolder blockHolder;
    public BGMPlayer bgmPlayer;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        gameController.CurrentPhase = GamePhase.Failed;

        ui.saveLifeUI.OnAcceptClicked = delegate
        {
            ui.Block();
            ui.saveLifeUI.Hide();

            // The game stays paused while the ad runs; both answers resume it.
            gameController.Pause();
            adsManager.OnAdsSucceed = delegate
            {
                gameController.Resume();
                StartCoroutine(ContinueCoroutine());
            };
            adsManager.OnAdsFailed = delegate
            {
                gameController.Resume();
                CommandManager.DispatchEvent(new GamePlayEvent("DoShowResult"));
            };
            adsManager.ShowRewardedVideo();
        };
        ui.saveLifeUI.OnDeclineClicked = delegate
        {
            CommandManager.DispatchEvent(new GamePlayEvent("DoShowResult"));
        };

        ui.saveLifeUI.Show();

        // OnInsertFailed left input blocked; it is released once the offer has opened.
        DelayedCaller.DelayedCall(0.3f, ui.DisBlock);
    }

    /// <summary>
    /// Lifts the failed piece back above the block it missed, as high as the failure lifted it, and
    /// lets it fall again.
    /// </summary>
    private IEnumerator ContinueCoroutine()
    {
        gameController.SaveLifeUsed = true;

        Block insertingBlock = blockHolder.CurrentBlock;
        DOTween.Kill(insertingBlock.transform);
        insertingBlock.transform.DOMoveY(blockHolder.NextBlock.TopPosition + insertingBlock.Height + 1.5f, 0.3f).SetEase(Ease.OutQuad);
        bgmPlayer.Fade(1f, 0.5f);

        yield return new WaitForSeconds(0.3f);

        gameController.CurrentPhase = GamePhase.Waiting;
        blockHolder.CurrentBlock.currentStatus = BlockStatus.Active;
        blockHolder.NextBlock.currentStatus = BlockStatus.Active;
        ui.DisBlock();
    }
}
