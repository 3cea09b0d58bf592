/*
 * Handles a failed block insertion as a coroutine started from Execute. It blocks UI input, slides
 * the current block down onto the next one while greying both, then plays a shake, a particle
 * burst and a red flash. If the gap between the blocks is no larger than the configured height
 * reduction, the run ends and the command dispatches either the save-life offer or the result
 * screen. Otherwise the block is pushed back up by a reduced amount, both blocks are reactivated
 * and input is unblocked.
 */
using System.Collections;
using DG.Tweening;
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using UnityEngine;

using Event = eDriven.Core.Events.Event;

public class OnInsertFailed : Command
{
    public GameController gameController;
    public DataManager dataManager;
    public UI ui;
    public BlockHolder blockHolder;
    public SoundEffector soundEffector;
    public SnapFitCamera snapFitCamera;
    public CreatureHolder creatureHolder;
    public BGMPlayer bgmPlayer;

    public GameObject fittingFailEffectPrefab;
    ParticleEffector fittingFailEffect;
    
	public override void Execute(Event evt)
	{
	    StartCoroutine(ExecuteCoroutine());
	}

    private IEnumerator ExecuteCoroutine()
	{
        DelayedCaller.KillEvery();
        this.ui.Block();

        var insertingBlock = blockHolder.CurrentBlock;
        var takingBlock = blockHolder.NextBlock;
        // The slide duration grows with the gap, so the speed stays constant: a distance of 3.6
        // gives 0.2 s.
        var slideTime = blockHolder.DistanceBetweenBlocks / 18F;
        var guillotineDistance = blockHolder.DistanceBetweenBlocks;
        
        gameController.CurrentPhase = GamePhase.Inserting;
        insertingBlock.currentStatus = BlockStatus.Inactive;
        // 블럭 슬라이딩
        insertingBlock.transform.DOMoveY(takingBlock.TopPosition + insertingBlock.Height, slideTime).SetEase(Ease.InSine);
        DOTween.To(() => insertingBlock.Color, x => insertingBlock.Color = x, Color.grey, slideTime).SetEase(Ease.OutSine);
        DOTween.To(() => takingBlock.Color, x => takingBlock.Color = x, Color.grey, slideTime).SetEase(Ease.OutSine);

        // This is decided from the gap before any movement. For example, a distance of 2 with a
        // reduction of 1.5 is recoverable, while a distance of 1 ends the run.
        var saveLifeAvailable = guillotineDistance > dataManager.gamePlayData.ReduceHeightWhenFailed;
        yield return new WaitForSeconds(slideTime + 0.01F);

        takingBlock.currentStatus = BlockStatus.Inactive;
        
        DOTween.Kill(insertingBlock.transform);
        DOTween.Kill(creatureHolder.transform);

        // The creature hops by a third of the gap, capped at 0.6, so a distance of 0.9 gives a 0.3
        // hop. It then bounces back to 0.
        creatureHolder.transform.DOLocalMoveY(Mathf.Min(0.6F, guillotineDistance/3), 0.15F).SetEase(Ease.OutSine).OnComplete(() => creatureHolder.transform.DOLocalMoveY(0F, 0.4F).SetEase(Ease.OutBounce));

        // 실패이펙트
        if (fittingFailEffect == null) fittingFailEffect = Instantiate(fittingFailEffectPrefab).GetComponent<ParticleEffector>();
        // The effect instance is created once on first failure and reused on later calls.
        fittingFailEffect.material = takingBlock.topMaterial;
        fittingFailEffect.transform.position = insertingBlock.transform.position + new Vector3(0F, 1F, 0F);
        fittingFailEffect.Burst(15);

        // Fourteen yoyo loops of 0.02 s give roughly 0.28 s of flashing between grey and
        // mostly-red.
        DOTween.To(() => insertingBlock.Color, x => insertingBlock.Color = x, Color.Lerp(Color.grey, Color.red, 0.8F), 0.02F).SetEase(Ease.Linear).SetLoops(14, LoopType.Yoyo);

        // 실패
        if (!saveLifeAvailable)
        {
            gameController.FitCombo = 0;
			// Emptying the life indicator shows that no life remains.
			gameController.ui.playUI.lifeIndicator.FillRate = 0F;
			gameController.ui.playUI.lifeIndicator.RemainTime = 0;
            insertingBlock.transform.DOLocalMoveY(0.25f, 0.1f).SetEase(Ease.InSine).SetRelative().SetLoops(2, LoopType.Yoyo);
            insertingBlock.transform.DOLocalMoveY(1.5f, 1.00f).SetEase(Ease.InOutSine).SetDelay(0.3f).SetRelative();
            snapFitCamera.transform.DOLocalMoveX(0.10f, 0.03f).SetEase(Ease.InOutSine).SetLoops(12, LoopType.Yoyo);
            soundEffector.PlaySound("Fail", 1F, 1F);
            bgmPlayer.Fade(0.1F, 1F);
            yield return new WaitForSeconds(1F);

            var showSaveLife = true;
            if (!gameController.IsInternetAvailable) showSaveLife = false;
            if (!dataManager.gamePlayData.saveLifeEnabled) showSaveLife = false;
            if (gameController.SaveLifeUsed) showSaveLife = false;
            if (gameController.CurrentScore < dataManager.gamePlayData.minimumScoreForSaveLife) showSaveLife = false;
            // The score is compared as a fraction of the best score. For example, 40 against 100
            // gives 0.4, which is then checked against the configured ratio.
            if ((float)gameController.CurrentScore / dataManager.playerData.bestScore < dataManager.gamePlayData.minimumBestScoreRatioForSaveLife) showSaveLife = false;

            // Each earlier check can only clear the flag, so every condition must pass for the
            // save-life offer to appear.
            if (showSaveLife) CommandManager.DispatchEvent(new GamePlayEvent("DoShowSaveLife"));
            else CommandManager.DispatchEvent(new GamePlayEvent("DoShowResult"));

            if (dataManager.gamePlayData.resetComboWhenFailed) gameController.FitCombo = 0;
            // Leaving here skips the reactivation and unblocking below, so input stays blocked for
            // the follow-up screen.
            yield break;
        }
        else
        {
            takingBlock.transform.DOMoveY(-0.5F, 0.05F).SetEase(Ease.OutSine).SetLoops(2, LoopType.Yoyo).SetRelative();
            if (dataManager.playerData.tutorialPlayed)
            {
                // The block rises back by the gap minus the configured reduction, plus a small
                // bonus per fit level. For example: 5 + 1 + 2 - 1.5 + 10*0.01 = 6.6.
                var destinationY = takingBlock.TopPosition + insertingBlock.Height;
                destinationY += guillotineDistance;
                destinationY -= dataManager.gamePlayData.ReduceHeightWhenFailed;
                destinationY += gameController.FitLevel * 0.01F;
                insertingBlock.transform.DOMoveY(destinationY, slideTime * 1.6F).SetEase(Ease.OutQuad);
            }
            else
            {
                // Before the tutorial has been played, the block is sent to world Y 0 instead.
                insertingBlock.transform.DOMoveY(0F, slideTime * 1.6F).SetEase(Ease.OutQuad);
            }

            soundEffector.PlaySound("FailSmall", 1F, 1F);

            yield return new WaitForSeconds(slideTime);
        }
        
        gameController.CurrentPhase = GamePhase.Waiting;
        // Both blocks were set inactive earlier in this method; they are reactivated here so play
        // can continue.
        blockHolder.CurrentBlock.currentStatus = BlockStatus.Active;
        blockHolder.NextBlock.currentStatus = BlockStatus.Active;
        this.ui.DisBlock();

        if (dataManager.gamePlayData.resetComboWhenFailed) gameController.FitCombo = 0;
    }
}
