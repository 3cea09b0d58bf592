/*
 * Plays out a successful fit as a coroutine. It drops the current block into the next one, updates
 * the combo, score, speed and coin counters on GameController, and plays sounds and effects. It
 * then shifts the block stack, background and creatures before the next block appears. The phase
 * moves from Inserting to Moving to Waiting, so other code can tell how far the sequence has
 * progressed.
 */
using DG.Tweening;
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using System.Collections;
using UnityEngine;

public class OnInsertSucceed : Command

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

        private ParticleEffector coinEffect;

        private ParticleEffector fittingEffect;

        public override void Execute(eDriven.Core.Events.Event evt)
        {
            StartCoroutine(ExecuteCoroutine());
        }

        public IEnumerator ExecuteCoroutine()
        {
            DelayedCaller.KillEvery();
            gameController.CurrentPhase = GamePhase.Inserting;
            Block block = blockHolder.CurrentBlock;
            Block nextBlock = blockHolder.NextBlock;
            // Drop time grows with the gap at 25 units per second plus a small margin. For
            // example, a distance of 5 gives 5/25 + 0.06 = 0.26 seconds.
            float insertionTime = blockHolder.DistanceBetweenBlocks / 25f + 0.06f;
            float fittingTime = 0.4f;
            // The block's height is captured before it moves and is later used as the base for the
            // stack's next position.
            float y = block.transform.localPosition.y;
            block.currentStatus = BlockStatus.Inactive;
            nextBlock.currentStatus = BlockStatus.Active;
            // Parenting the block to the next one lets the local move to y = 0 seat it inside that
            // block.
            nextBlock.AddChild(block);
            nextBlock.Color = Color.grey;
            nextBlock.FitGuideAlpha = 0f;
            // Running tweens are killed first so leftover animations cannot fight the insertion
            // tweens.
            block.DOKill();
            nextBlock.DOKill();
            nextBlock.transform.DOKill();
            block.transform.DOKill();
            creatureHolder.transform.DOKill();
            block.transform.DOLocalRotate(nextBlock.GetNearestFittingAngle(block), insertionTime).SetEase(Ease.Linear);
            block.transform.DOLocalMoveY(0f, insertionTime).SetEase(Ease.InSine);
            // The wait runs 0.01 seconds past the tweens so they finish before the rotation is
            // reset.
            yield return new WaitForSeconds(insertionTime + 0.01f);
            creatureHolder.transform.parent = null;
            block.transform.localEulerAngles = Vector3.zero;
            gameController.FitCombo++;
            gameController.CumulativeFit++;
            // Speed changes every slowerSpeedAtEvery cumulative fits. For example, with 10, fit 20
            // calls ChangeSpeed(2) and restarts the combo at 1.
            if (gameController.CumulativeFit % dataManager.gamePlayData.slowerSpeedAtEvery == 0)
            {
                gameController.ChangeSpeed(gameController.CumulativeFit / dataManager.gamePlayData.slowerSpeedAtEvery);
                gameController.FitCombo = 1;
            }
            // CurrentScore still holds the previous value here. The skin therefore switches four
            // fits before the theme event. With changeThemeAtEvery 20, the skin changes at score
            // 16 and the theme event fires at score 20. Score 0 also passes the second test, so
            // the first fit dispatches a theme change.
            if ((gameController.CurrentScore + 4) % dataManager.gamePlayData.changeThemeAtEvery == 0)
            {
                gameController.CurrentTheme.NextBlockSkin();
            }
            if (gameController.CurrentScore % dataManager.gamePlayData.changeThemeAtEvery == 0)
            {
                CommandManager.DispatchEvent(new GamePlayEvent("OnThemeChanged", gameController.CurrentTheme));
            }
            gameController.CurrentScore++;
            ui.playUI.SetScore(gameController.CurrentScore);
            // Coins earned in a run accumulate in EarnedCoin instead of playerData, and the
            // counter shows the saved total plus earnings. A noads player gets double coins.
            if (gameController.CurrentScore % dataManager.gamePlayData.giveCoinEvery == 0 && dataManager.gamePlayData.giveCoinEnabled)
            {
                gameController.EarnedCoin += dataManager.gamePlayData.coinAmount * (dataManager.playerData.noads ? 2 : 1);
                ui.coinUI.SetCoin(dataManager.playerData.coin + gameController.EarnedCoin);
            }
            // The bonus fires at combos 8, 15, 22 and so on: the combo must exceed 5, and combo
            // minus 1 must be a multiple of 7.
            if (gameController.FitCombo > 5 && (gameController.FitCombo - 1) % 7 == 0 && dataManager.gamePlayData.giveCoinEnabled)
            {
                gameController.EarnedCoin += dataManager.gamePlayData.bonusCoinAmount * (dataManager.playerData.noads ? 2 : 1);
                ui.coinUI.SetCoin(dataManager.playerData.coin + gameController.EarnedCoin);
                soundEffector.PlaySound("Coins", 1f, 1f);
                // Both particle effectors are created on first use and then reused on later fits.
                if (coinEffect == null)
                {
                    coinEffect = Instantiate(coinEffectPrefab).GetComponent<ParticleEffector>();
                }
                coinEffect.transform.position = nextBlock.transform.position + new Vector3(0f, 1f, 0f);
                coinEffect.Burst(15);
            }
            soundEffector.PlaySound("Fit", 1f, 1f);
            // The melody is delayed slightly behind the fit sound and chosen by the current combo.
            DelayedCaller.DelayedCall(0.11f, delegate
            {
                soundEffector.PlayMelody(gameController.FitCombo);
            });
            if (dataManager.CurrentQualityData.emitFittingParticle)
            {
                if (fittingEffect == null)
                {
                    fittingEffect = Instantiate(fittingEffectPrefab).GetComponent<ParticleEffector>();
                }
                fittingEffect.transform.position = nextBlock.transform.position + new Vector3(0f, 1f, 0f);
                fittingEffect.Burst(gameController.FitParticleAmount);
            }
            // This is a small bounce: the block drops 0.3 over 0.05 seconds, then rises 0.3 after
            // that delay, for a net offset of zero.
            nextBlock.DOBlockOffsetY(-0.3f, 0.05f).SetRelative().SetEase(Ease.OutSine);
            nextBlock.DOBlockOffsetY(0.3f, 0.2f).SetRelative().SetEase(Ease.OutSine)
                .SetDelay(0.05f);
            FittingLine fittingLine = nextBlock.fittingLine;
            FittingLine fittingLine2 = nextBlock.fittingLine2;
            // Below fit level 5, only the main line flashes. From level 5 to 8, only the second
            // line shows, as an expanding ring. Above 8, both show, with the main line starting at
            // (level − 8)/5 alpha; level 10 gives 0.4. From() makes each alpha tween start at the
            // given value.
            if (gameController.FitLevel < 5)
            {
                fittingLine.DoAlpha(1f, 0.25f).From().SetEase(Ease.InSine);
            }
            else
            {
                if (gameController.FitLevel > 8)
                {
                    fittingLine.DoAlpha((gameController.FitLevel - 8) / 5f, 0.25f).From().SetEase(Ease.InSine);
                }
                fittingLine2.transform.localScale = fittingLine.transform.localScale;
                // Within this branch FitLevel is at least 5, so the ring starts at 0.6 alpha.
                fittingLine2.alpha = (gameController.FitLevel >= 5 ? 0.6f : 0f);
                // The ring grows to 1 + level/8, so level 8 reaches twice its size.
                fittingLine2.transform.DOScale(1f + gameController.FitLevel / 8f, 0.7f).SetEase(Ease.OutCubic);
                fittingLine2.DoAlpha(0f, 0.6f).SetEase(Ease.OutSine);
            }
            // Keeps the chain within the quality setting by destroying one trailing block once it
            // exceeds the limit.
            if (blockHolder.CurrentBlock.ChildBlockCount > dataManager.CurrentQualityData.maximumDisplayingBlockAmount)
            {
                blockHolder.CurrentBlock.GetLastBlock().Destroy();
            }
            // The stack's new height adds a fixed rise plus a share of the falling speed, so
            // faster play leaves more room above.
            blockHolder.MoveToNext(fittingTime, y + dataManager.gamePlayData.AddHeightWhenSucceed + gameController.CalculatedFallingSpeed * dataManager.gamePlayData.additionalHeightRatioWhenSucceed);
            sceneParticleGenerator.Scroll(fittingTime);
            // The background zooms in 2% per fit, capped at 1.6. From 1.58 it would reach 1.6116,
            // so it is clamped to 1.6.
            float target = background.Scale * 1.02f;
            if (target > 1.6f)
            {
                target = 1.6f;
            }
            DOTween.To(() => background.Scale, delegate (float x)
            {
                background.Scale = x;
            }, target, fittingTime).SetEase(Ease.InOutSine);
            DOTween.To(() => background.Y, delegate (float x)
            {
                background.Y = x;
            }, background.Y - 0.2f, fittingTime).SetEase(Ease.InOutSine);
            backGround.NextColor();
            int loopCount = 0;
            // The counter guards against DestroyStaticCreature failing to lower the count. After
            // 1000 passes it logs an error and stops.
            while (creatureManager.CreatureCount > dataManager.CurrentQualityData.maximumDisplayingCreatureAmount)
            {
                if (loopCount++ > 1000)
                {
                    Debug.LogError("Infinite loop detected.");
                    break;
                }
                creatureManager.DestroyStaticCreature();
            }
            // At most one dynamic creature is made static per fit, even if the count is further
            // over the limit.
            if (creatureManager.DynamicCreatureCount > dataManager.CurrentQualityData.maximumDynamicCreatureAmount)
            {
                creatureManager.MakeStaticCreature();
            }
            creatureHolder.Target = nextBlock;
            // The sad creature on the next block is replaced by a happy dynamic one. It takes the
            // old creature's x and z and the block's y.
            creatureManager.DestroySadCreature(nextBlock.creature);
            Creature creature = creatureManager.GenerateDynamicCreature();
            creature.transform.localScale = new Vector3(Creature.Scale, Creature.Scale, Creature.Scale);
            creature.transform.position = new Vector3(nextBlock.creature.transform.position.x, nextBlock.transform.position.y, nextBlock.creature.transform.position.z);
            creature.MakeHappy();
            creatureHolder.AddCreature(creature);
            GameObject effect = Instantiate(swapEffectPrefab);
            effect.transform.position = creature.transform.position;
            effect.transform.parent = creature.transform;
            effect.transform.localScale = Vector3.one;
            // Creature.Scale is static and shared, so this shrink applies to creatures created
            // afterwards. The holder tweens to the same target over fittingTime.
            DOTween.To(() => Creature.Scale, delegate (float x)
            {
                Creature.Scale = x;
            }, Creature.Scale * dataManager.blockFormatData.reduceCreatureScale, 0.4f).SetEase(Ease.InOutSine);
            creatureHolder.transform.DOScale(Creature.Scale * dataManager.blockFormatData.reduceCreatureScale, fittingTime).SetEase(Ease.InOutSine);
            // Falling and rotation speed increase on every successful fit.
            gameController.FallingSpeed += dataManager.gamePlayData.additionalFallingSpeed;
            gameController.RotationSpeed += dataManager.gamePlayData.additionalRotationSpeed;
            // The tutorial ends once the score passes 3. The play and coin UI are revealed, and
            // the flag is saved so the tutorial is not shown again.
            if (!dataManager.playerData.tutorialPlayed && gameController.CurrentScore > 3)
            {
                ui.tutorialUI.Hide();
                ui.coinUI.Show();
                ui.playUI.Show();
                ui.playUI.SetScore(gameController.CurrentScore);
                dataManager.playerData.tutorialPlayed = true;
                dataManager.SaveData();
            }
            // The phase changes to Moving after about 0.26 seconds. The next block is created 0.05
            // seconds later, still before the 0.4-second stack move finishes.
            yield return new WaitForSeconds(fittingTime * 0.66f);
            gameController.CurrentPhase = GamePhase.Moving;
            yield return new WaitForSeconds(0.05f);
            blockHolder.CreateNextBlock(gameController.CurrentTheme);
            gameController.CurrentPhase = GamePhase.Waiting;
        }
    }
