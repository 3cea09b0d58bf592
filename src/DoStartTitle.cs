/*
 * Opens the title screen: fades the UI out, starts the music with a fade, and shows the
 * cross-promotion banner only when noads is off and a connection is available. Later steps are
 * nested delayed calls, so their timings add up: setup runs at 0.5 seconds, the title UI and
 * fade-in at about 0.6, and input is released at about 1.1.
 */
using UnityEngine;
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using DG.Tweening;
using GameAnalyticsSDK;

public class DoStartTitle : Command
{
    public GameController gameController;
    public DataManager dataManager;

    public UI ui;
    public SnapFitCamera snapFitCamera;
    public BlockHolder blockHolder;
    public BackGround backGround;
    public BGMPlayer bgmPlayer;
    public ADSManager adsManager;

    public override void Execute(eDriven.Core.Events.Event evt)
    {
        DelayedCaller.KillEvery();

        gameController.CurrentPhase = GamePhase.Title;

        ui.FadeOut(0.5f);
        ui.Block();

        bgmPlayer.Play();

        bgmPlayer.Fade(1f, 1f);

        if (!dataManager.playerData.noads && gameController.IsInternetAvailable)
        {
            adsManager.ShowCrossPromotionBanner();
        }

        DelayedCaller.DelayedCall(0.5f, delegate ()
        {
            CommandManager.DispatchEvent(new GamePlayEvent("DoResetGame"));

            backGround.fallSpeed = 0.0005f;

            blockHolder.CreateHomeBlocks(dataManager.themeDatas);

            blockHolder.defaultBlockHolder.MoveToImmediately(dataManager.playerData.currentThemeIndex);

            // Placed 2 units below before the tween, so the holder rises from -2 to 0 over 5.5
            // seconds.
            blockHolder.defaultBlockHolder.transform.localPosition = new Vector3(0, -2f, 0);

            blockHolder.defaultBlockHolder.transform.DOLocalMoveY(0, 5.5f).SetEase(Ease.OutSine);

            snapFitCamera.MoveToHome(0);

            DelayedCaller.DelayedCall(0.1f, delegate ()
            {
                // Uses the same saved theme index that MoveToImmediately received above.
                blockHolder.defaultBlockHolder.SpreadBlockByIndex(dataManager.playerData.currentThemeIndex, 0);

                ui.titleUI.Show();

                ui.FadeIn(0.5f);
            });

            DelayedCaller.DelayedCall(0.6f, delegate ()
            {
                ui.DisBlock();
            });

        });
    }
}
