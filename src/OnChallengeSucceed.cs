/*
 * Handles a successful fit in the challenge mode. The falling current block is rotated and dropped
 * into the next block, and the score is raised. Sound, particles and a fitting-line flash are then
 * played, with the flash scaled by FitLevel. Displayed blocks and creatures are trimmed to the
 * quality limits, and the sad creature is swapped for a happy dynamic one. Finally the combo is
 * reset, a new next block and cursor are created, and DoShowResult is dispatched. The phase is set
 * to Inserting here and is not changed again in this method.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using eDriven.Core.Events;
using System.Collections;
using DG.Tweening;
using Event = eDriven.Core.Events.Event;

public class OnChallengeSucceed : DraronexFramework.MVC.Command
{
    public GameController gameController;
    public UI ui;

    public DataManager dataManager;

    public BlockHolder blockHolder;

    public SoundEffector soundEffector;
    public BackGround backGround;

    public SnapFitCamera snapFitCamera;

    public CreatureManager creatureManager;
    public CreatureHolder creatureHolder;

    public GameObject fittingEffectPrefab;
    public GameObject swapEffectPrefab;
    public GameObject coinEffectPrefab;
    public SceneParticleGenerator sceneParticleGenerator;

    public BackGround background;

    /// <summary>
    /// Both effects are created on first use and then reused on later fits.
    /// </summary>
    ParticleEffector coinEffect;
    ParticleEffector fittingEffect;

    public override void Execute(Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    public IEnumerator ExecuteCoroutine()
    {
        DraronexFramework.Utils.DelayedCaller.KillEvery();
        gameController.CurrentPhase = GamePhase.Inserting;

        Block newBlock = blockHolder.CurrentBlock;
        Block lastBlock = blockHolder.NextBlock;

        // Insertion time grows with the gap between blocks, for example a distance of 4.6 gives
        // 4.6 / 23 + 0.1 = 0.3 s.
        float insertionTime = blockHolder.DistanceBetweenBlocks / 23f + 0.1f;
        float fittingTime = 0.4f;

        float offsetY = newBlock.transform.localPosition.y;

        newBlock.currentStatus = BlockStatus.Inactive;
        lastBlock.currentStatus = BlockStatus.Active;

        lastBlock.AddChild(newBlock);

        lastBlock.Color = Color.grey;
        lastBlock.FitGuideAlpha = 0f;

        // Earlier tweens on both blocks, their transforms and the creature holder are stopped
        // without completing, so they cannot overwrite the insertion tweens below.
        DOTween.Kill(newBlock, false);
        DOTween.Kill(lastBlock, false);
        DOTween.Kill(lastBlock.transform, false);
        DOTween.Kill(newBlock.transform, false);
        DOTween.Kill(creatureHolder.transform, false);

        newBlock.transform.DOLocalRotate(lastBlock.GetNearestFittingAngle(newBlock), insertionTime).SetEase(Ease.OutCubic);
        // Rotation and drop share one duration, and InQuart makes the drop speed up until contact.
        newBlock.transform.DOLocalMoveY(0f, insertionTime).SetEase(Ease.InQuart);

        // The extra 0.01 s lets both insertion tweens finish before the rotation is forced to zero
        // below.
        yield return new WaitForSeconds(insertionTime + 0.01f);

        creatureHolder.transform.parent = null;
        newBlock.transform.localEulerAngles = Vector3.zero;

        gameController.CurrentScore++;
        ui.playUI.SetScore(gameController.CurrentScore);

        soundEffector.PlaySound("Fit");
        // The melody starts 0.11 s after the fit sound, for the combo as it is now. Reaching exactly
        // the challenge score plays the completion melody instead.
        int fitCombo = gameController.FitCombo;
        DraronexFramework.Utils.DelayedCaller.DelayedCall(0.11f, () =>
        {
            // The score is read when the callback runs, and only an exact match plays the
            // completion melody, so scores above challengeScore get the normal melody.
            if (gameController.CurrentScore == dataManager.gamePlayData.challengeScore)
            {
                soundEffector.PlayCompleteMelody();
            }
            else
            {
                soundEffector.PlayMelody(fitCombo);
            }
        });

        if (dataManager.CurrentQualityData.emitFittingParticle)
        {
            if (fittingEffect == null)
            {
                fittingEffect = Instantiate(fittingEffectPrefab).GetComponent<ParticleEffector>();
            }
            fittingEffect.transform.position = lastBlock.transform.position + new Vector3(0f, 1f, 0f);

            fittingEffect.Burst(gameController.FitParticleAmount);
        }

        // Two relative tweens make a bounce: the block moves down 0.3 over 0.05 s, then back up
        // 0.3 over 0.2 s starting at 0.05 s, for a net offset of zero.
        lastBlock.DOBlockOffsetY(-0.3f, 0.05f).SetRelative(true).SetEase(Ease.OutSine);

        lastBlock.DOBlockOffsetY(0.3f, 0.2f).SetRelative(true).SetEase(Ease.InSine).SetDelay(0.05f);

        FittingLine mainLine = lastBlock.fittingLine;
        FittingLine subLine = lastBlock.fittingLine2;

        // With From(), the alpha animates from the given value to the line's current alpha. Below
        // level 5 only the main line flashes from 1. From 5 to 8 only the sub-line plays. Above 8,
        // the main line also flashes from (FitLevel - 8) / 5, for example 0.4 at level 10.
        if (gameController.FitLevel < 5)
        {
            mainLine.DoAlpha(1f, 0.25f).From().SetEase(Ease.OutCubic);
        }
        else
        {
            if (gameController.FitLevel > 8)
            {
                mainLine.DoAlpha((gameController.FitLevel - 8) / 5f, 0.25f).From().SetEase(Ease.OutCubic);
            }

            subLine.transform.localScale = mainLine.transform.localScale;
            subLine.alpha = (gameController.FitLevel >= 5 ? 0.6f : 0f);
            // The sub-line grows toward 1 + FitLevel / 8, for example 2 at level 8, while fading
            // to 0 over 0.6 s.
            subLine.transform.DOScale(1f + gameController.FitLevel / 8f, 0.7f).SetEase(Ease.OutExpo);
            subLine.DoAlpha(0f, 0.6f).SetEase(Ease.OutSine);
        }

        newBlock.transform.SetParent(blockHolder.blockRoot);

        // At most one block is destroyed per fit, even if the count exceeds the limit by more.
        if (blockHolder.CurrentBlock.ChildBlockCount > dataManager.CurrentQualityData.maximumDisplayingBlockAmount)
        {
            blockHolder.CurrentBlock.GetLastBlock().Destroy();
        }

        int loopCount = 0;

        // Static creatures are destroyed until the quality limit is met; the counter stops the
        // loop after 1001 destructions if the count never drops.
        while(creatureManager.CreatureCount > dataManager.CurrentQualityData.maximumDisplayingCreatureAmount)
        {
            if(loopCount++ > 1000)
            {
                Debug.LogError("Infinite loop detected.");
                break;
            }

            creatureManager.DestroyStaticCreature();
        }

        // Only one dynamic creature is made static per fit.
        if (creatureManager.DynamicCreatureCount > dataManager.CurrentQualityData.maximumDynamicCreatureAmount)
        {
            creatureManager.MakeStaticCreature();
        }

        creatureHolder.Target = lastBlock;

        creatureManager.DestroySadCreature(lastBlock.creature);

        // The new happy creature takes the old creature's x and z and the block's y, so it sits
        // where the destroyed sad creature was.
        Creature target = creatureManager.GenerateDynamicCreature();
        target.transform.localScale = new Vector3(Creature.Scale, Creature.Scale, Creature.Scale);
        target.transform.position = new Vector3(lastBlock.creature.transform.position.x, lastBlock.transform.position.y, lastBlock.creature.transform.position.z);
        target.MakeHappy();

        creatureHolder.AddCreature(target);

        GameObject effect = Instantiate(swapEffectPrefab);
        effect.transform.position = target.transform.position;
        effect.transform.parent = target.transform;
        // Local scale is reset after parenting so that the effect takes on the creature's scale.
        effect.transform.localScale = Vector3.one;

        // The combo is reset after the melody was chosen from it.
        gameController.FitCombo = 0;

        blockHolder.CreateNextBlock(gameController.CurrentTheme);
        blockHolder.AddCursor();

        // The filled block shrinks to 0.9 after a 0.2 s delay.
        lastBlock.transform.DOScale(0.9f, 0.3f).SetEase(Ease.OutSine).SetDelay(0.2f);

        // The result event is dispatched at once, while the tweens above are still running.
        DraronexFramework.MVC.CommandManager.DispatchEvent(new GamePlayEvent("DoShowResult"));
    }
}
