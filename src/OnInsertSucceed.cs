using DG.Tweening;
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using System.Collections;
using UnityEngine;

/// <summary>
/// Handles a successful fit: drops the current block into the next one, then updates score, coins,
/// speed, effects, camera backdrop and creatures before the next block is spawned.
/// </summary>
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

        /// <summary>
        /// Phases run Inserting, then Moving once the scroll is two-thirds done, then Waiting after
        /// the next block exists. Input checks these phases, so the order matters.
        /// </summary>
        public IEnumerator ExecuteCoroutine()
        {
            // Pending delayed calls from the previous fit, such as its combo melody, are cancelled
            // so they cannot fire during this one.
            DelayedCaller.KillEvery();
            gameController.CurrentPhase = GamePhase.Inserting;
            Block block = blockHolder.CurrentBlock;
            Block nextBlock = blockHolder.NextBlock;
            // Settle time grows with the gap between the blocks. For example, a distance of 5
            // gives 5 / 25 + 0.06 = 0.26 s.
            float num = blockHolder.DistanceBetweenBlocks / 25f + 0.06f;
            float num2 = 0.4f;
            // The height is read before the block is reparented. It is the base for the holder's
            // next target height.
            float y = block.transform.localPosition.y;
            block.currentStatus = BlockStatus.Inactive;
            nextBlock.currentStatus = BlockStatus.Active;
            nextBlock.AddChild(block);
            nextBlock.Color = Color.grey;
            nextBlock.FitGuideAlpha = 0f;
            // Running tweens are killed first so the settle rotation and drop below are not
            // overridden by older tweens on the same targets.
            block.DOKill();
            nextBlock.DOKill();
            nextBlock.transform.DOKill();
            block.transform.DOKill();
            creatureHolder.transform.DOKill();
            block.transform.DOLocalRotate(nextBlock.GetNearestFittingAngle(block), num).SetEase(Ease.Linear);
            block.transform.DOLocalMoveY(0f, num).SetEase(Ease.InSine);
            // The extra 0.01 s lets both settle tweens finish before the rotation is zeroed to
            // snap exactly into place.
            yield return new WaitForSeconds(num + 0.01f);
            creatureHolder.transform.parent = null;
            block.transform.localEulerAngles = Vector3.zero;
            gameController.FitCombo++;
            GameController obj = gameController;
            obj.CumulativeFit = obj.CumulativeFit + 1;
            // Every slowerSpeedAtEvery cumulative fits, the speed step is raised and the combo
            // restarts at 1. A zero setting would throw here.
            if ((int)gameController.CumulativeFit % dataManager.gamePlayData.slowerSpeedAtEvery == 0)
            {
                gameController.ChangeSpeed((int)gameController.CumulativeFit / dataManager.gamePlayData.slowerSpeedAtEvery);
                gameController.FitCombo = 1;
            }
            // The skin switches four points before the theme event, so the upcoming blocks already
            // use the new skin when the theme change fires.
            if (((int)gameController.CurrentScore + 4) % dataManager.gamePlayData.changeThemeAtEvery == 0)
            {
                gameController.CurrentTheme.NextBlockSkin();
            }
            // The score has not been incremented yet, so this fires when the score before this fit
            // is a multiple of changeThemeAtEvery.
            if ((int)gameController.CurrentScore % dataManager.gamePlayData.changeThemeAtEvery == 0)
            {
                CommandManager.DispatchEvent(new GamePlayEvent("OnThemeChanged", gameController.CurrentTheme));
            }
            GameController obj2 = gameController;
            obj2.CurrentScore = obj2.CurrentScore + 1;
            ui.playUI.SetScore((int)gameController.CurrentScore);
            // The score here already includes this fit. Players with noads get double coins, and
            // the shown total is the saved coins plus the coins earned this run.
            if ((int)gameController.CurrentScore % dataManager.gamePlayData.giveCoinEvery == 0 && dataManager.gamePlayData.giveCoinEnabled)
            {
                GameController obj3 = gameController;
                obj3.EarnedCoin = obj3.EarnedCoin + dataManager.gamePlayData.coinAmount * ((!dataManager.playerData.noads) ? 1 : 2);
                ui.coinUI.SetCoin((int)dataManager.playerData.coin + (int)gameController.EarnedCoin);
            }
            // The combo bonus is paid at combos 8, 15, 22 and so on: more than 5 and one past a
            // multiple of 7.
            if (gameController.FitCombo > 5 && (gameController.FitCombo - 1) % 7 == 0 && dataManager.gamePlayData.giveCoinEnabled)
            {
                GameController obj4 = gameController;
                obj4.EarnedCoin = obj4.EarnedCoin + dataManager.gamePlayData.bonusCoinAmount * ((!dataManager.playerData.noads) ? 1 : 2);
                ui.coinUI.SetCoin((int)dataManager.playerData.coin + (int)gameController.EarnedCoin);
                soundEffector.PlaySound("Coins", 1f, 1f);
                // The coin effect is created once and reused on later fits.
                if (coinEffect == null)
                {
                    coinEffect = Object.Instantiate(coinEffectPrefab).GetComponent<ParticleEffector>();
                }
                coinEffect.transform.position = nextBlock.transform.position + new Vector3(0f, 1f, 0f);
                coinEffect.Burst(15);
            }
            soundEffector.PlaySound("Fit", 1f, 1f);
            // The melody is delayed so it follows the fit sound, and it rises with the combo.
            DelayedCaller.DelayedCall(0.11f, delegate
            {
                soundEffector.PlayMelody(gameController.FitCombo);
            });
            if (dataManager.CurrentQualityData.emitFittingParticle)
            {
                if (fittingEffect == null)
                {
                    fittingEffect = Object.Instantiate(fittingEffectPrefab).GetComponent<ParticleEffector>();
                }
                fittingEffect.transform.position = nextBlock.transform.position + new Vector3(0f, 1f, 0f);
                fittingEffect.Burst(gameController.FitParticleAmount);
            }
            // The dip is 0.3 down over 0.05 s and 0.3 back over 0.2 s, so the net offset is zero.
            nextBlock.DOBlockOffsetY(-0.3f, 0.05f).SetRelative().SetEase(Ease.OutSine);
            nextBlock.DOBlockOffsetY(0.3f, 0.2f).SetRelative().SetEase(Ease.OutSine)
                .SetDelay(0.05f);
            FittingLine fittingLine = nextBlock.fittingLine;
            FittingLine fittingLine2 = nextBlock.fittingLine2;
            // Below level 5 only the main line flashes. From level 9 it also flashes with stronger
            // alpha, for example (10 - 8) / 5 = 0.4 at level 10. From level 5 the second line
            // expands and fades.
            if (gameController.FitLevel < 5)
            {
                fittingLine.DoAlpha(1f, 0.25f).From().SetEase(Ease.InSine);
            }
            else
            {
                if (gameController.FitLevel > 8)
                {
                    fittingLine.DoAlpha((float)(gameController.FitLevel - 8) / 5f, 0.25f).From().SetEase(Ease.InSine);
                }
                fittingLine2.transform.localScale = fittingLine.transform.localScale;
                fittingLine2.alpha = ((gameController.FitLevel >= 5) ? 0.6f : 0f);
                fittingLine2.transform.DOScale(1f + (float)gameController.FitLevel / 8f, 0.7f).SetEase(Ease.OutCubic);
                fittingLine2.DoAlpha(0f, 0.6f).SetEase(Ease.OutSine);
            }
            // Only one block past the display limit is removed per fit.
            if (blockHolder.CurrentBlock.ChildBlockCount > dataManager.CurrentQualityData.maximumDisplayingBlockAmount)
            {
                blockHolder.CurrentBlock.GetLastBlock().Destroy();
            }
            blockHolder.MoveToNext(num2, y + dataManager.gamePlayData.AddHeightWhenSucceed + gameController.CalculatedFallingSpeed * dataManager.gamePlayData.additionalHeightRatioWhenSucceed);
            sceneParticleGenerator.Scroll(num2);
            // The background zooms 2% per fit, capped at 1.6.
            float target = background.Scale * 1.02f;
            if (target > 1.6f)
            {
                target = 1.6f;
            }
            DOTween.To(() => background.Scale, delegate (float x)
            {
                background.Scale = x;
            }, target, num2).SetEase(Ease.InOutSine);
            DOTween.To(() => background.Y, delegate (float x)
            {
                background.Y = x;
            }, background.Y - 0.2f, num2).SetEase(Ease.InOutSine);
            backGround.NextColor();
            // The counter bounds the loop in case DestroyStaticCreature fails to lower the count.
            int num3 = 0;
            while (creatureManager.CreatureCount > dataManager.CurrentQualityData.maximumDisplayingCreatureAmount)
            {
                if (num3++ > 1000)
                {
                    Debug.LogError("Infinite loop detected.");
                    break;
                }
                creatureManager.DestroyStaticCreature();
            }
            if (creatureManager.DynamicCreatureCount > dataManager.CurrentQualityData.maximumDynamicCreatureAmount)
            {
                creatureManager.MakeStaticCreature();
            }
            // The sad creature on the receiving block is swapped for a happy dynamic one at its x
            // and z, on the block's height.
            creatureHolder.Target = nextBlock;
            creatureManager.DestroySadCreature(nextBlock.creature);
            Creature creature = creatureManager.GenerateDynamicCreature();
            creature.transform.localScale = new Vector3(Creature.Scale, Creature.Scale, Creature.Scale);
            creature.transform.position = new Vector3(nextBlock.creature.transform.position.x, nextBlock.transform.position.y, nextBlock.creature.transform.position.z);
            creature.MakeHappy();
            creatureHolder.AddCreature(creature);
            GameObject gameObject = Object.Instantiate(swapEffectPrefab);
            gameObject.transform.position = creature.transform.position;
            gameObject.transform.parent = creature.transform;
            gameObject.transform.localScale = Vector3.one;
            // The creature scale shrinks every fit, so the creature and holder scales are both
            // multiplied by reduceCreatureScale.
            DOTween.To(() => Creature.Scale, delegate (float x)
            {
                Creature.Scale = x;
            }, Creature.Scale * dataManager.blockFormatData.reduceCreatureScale, 0.4f).SetEase(Ease.InOutSine);
            creatureHolder.transform.DOScale(Creature.Scale * dataManager.blockFormatData.reduceCreatureScale, num2).SetEase(Ease.InOutSine);
            gameController.FallingSpeed += dataManager.gamePlayData.additionalFallingSpeed;
            gameController.RotationSpeed += dataManager.gamePlayData.additionalRotationSpeed;
            // The tutorial ends after the score passes 3. The flag is saved so it ends only once.
            if (!dataManager.playerData.tutorialPlayed && (int)gameController.CurrentScore > 3)
            {
                ui.tutorialUI.Hide();
                ui.coinUI.Show();
                ui.playUI.Show();
                ui.playUI.SetScore((int)gameController.CurrentScore);
                dataManager.playerData.tutorialPlayed = true;
                dataManager.SaveData();
            }
            yield return new WaitForSeconds(num2 * 0.66f);
            gameController.CurrentPhase = GamePhase.Moving;
            yield return new WaitForSeconds(0.05f);
            blockHolder.CreateNextBlock(gameController.CurrentTheme);
            gameController.CurrentPhase = GamePhase.Waiting;
        }
    }
