/*
 * Starts the tutorial run as a coroutine. It blocks input and shows a hint for 3 s, then pauses 1
 * s before building the initial blocks and giving the current block and its creature to the
 * creature holder. It then starts the game and tweens the block, background and camera into place.
 * The phase stays Starting throughout and becomes Waiting only at the very end, one second after
 * input is unblocked and the tap guide appears.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using eDriven.Core.Events;
using DG.Tweening;
using Event = eDriven.Core.Events.Event;

public class DoStartTutorial : DraronexFramework.MVC.Command
{
    public GameController gameController;
    public DataManager dataManager;
    public BlockHolder blockHolder;
    public SoundEffector soundEffector;

    public SnapFitCamera snapFitCamera;

    public CreatureManager creatureManager;
    public CreatureHolder creatureHolder;

    public BackGround background;

    public UI ui;

    public override void Execute(Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    IEnumerator ExecuteCoroutine()
    {
        // Pending delayed calls are cancelled first so that none of them fires while this intro
        // runs.
        DraronexFramework.Utils.DelayedCaller.KillEvery();
        gameController.CurrentPhase = GamePhase.Starting;
        ui.Block();
        ui.tutorialUI.ShowMakeBiggerPlanet();

        yield return new WaitForSeconds(3f);

        ui.tutorialUI.HideMakeBiggerPlanet();

        yield return new WaitForSeconds(1f);

        Debug.Log(dataManager.gamePlayData.blockMovements);

        blockHolder.CreateInitialBlocks(gameController.CurrentTheme);
        // The initial blocks are built with the current theme before the default block holder's
        // blocks are destroyed.
        blockHolder.defaultBlockHolder.DestroyBlocks();

        // The holder is pointed at the current block before that block's creature is added to it.
        creatureHolder.Target = blockHolder.CurrentBlock;
        creatureHolder.AddCreature(blockHolder.CurrentBlock.creature);

        gameController.StartGame();

        // Any running tween on the block's transform is stopped without completing, so it cannot
        // fight the new Y move.
        DOTween.Kill(blockHolder.CurrentBlock.transform, false);
        blockHolder.CurrentBlock.transform.DOLocalMoveY(dataManager.blockFormatData.blockFormats[0].location, 0.5f).SetEase(Ease.InOutSine);
        // The end value is read once when the tween is created, so the background always ends 0.7
        // below where it was at this moment.
        DOTween.To(() => background.Y, x => background.Y = x, background.Y - 0.7f, 1f).SetEase(Ease.InOutSine);

        snapFitCamera.MoveToDefault();
        blockHolder.GetBlock(0).creature.MakeHappy();
        yield return new WaitForSeconds(0.5f);
        ui.tutorialUI.ShowTapGuide();

        // Input is unblocked here, but the phase stays Starting for one more second.
        ui.DisBlock();

        yield return new WaitForSeconds(1f);

        gameController.CurrentPhase = GamePhase.Waiting;
    }
}
