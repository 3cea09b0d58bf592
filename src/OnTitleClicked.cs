/*
 * Responds to a title tap by blocking input, playing the press animation, a sound and a brief
 * screen flash, then hiding the title. It then starts either the home screen or the tutorial,
 * depending on the saved tutorial flag. Input is blocked here but not unblocked, so the dispatched
 * command must handle that.
 */
using DG.Tweening;
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using System.Collections;
using UnityEngine;

public class OnTitleClicked : Command
    {
        public GameController gameController;

        public SnapFitCamera snapFitCamera;

        public DataManager dataManager;

        public UI ui;

        public SoundEffector soundEffector;

        public ADSManager adsManager;

        public override void Execute(eDriven.Core.Events.Event evt)
        {
            StartCoroutine(ExecuteCoroutine());
        }

        public IEnumerator ExecuteCoroutine()
        {
            DelayedCaller.KillEvery();
            ui.Block();
            ui.titleUI.PlayPressAnimation();
            yield return new WaitForSeconds(0.3f);
            soundEffector.PlaySound("Fit", 1f, 1f);
            soundEffector.PlayMelody(1);
            // With From(), the fader jumps to 0.5 intensity and eases back to its current value
            // over 0.3 seconds, producing a flash.
            DOTween.To(() => snapFitCamera.cameraFader.intensity, delegate (float x)
            {
                snapFitCamera.cameraFader.intensity = x;
            }, 0.5f, 0.3f).From().SetEase(Ease.InSine);
            yield return new WaitForSeconds(0.5f);
            ui.titleUI.Hide();
            // Players who have finished the tutorial go straight to home; everyone else is sent to
            // the tutorial first.
            if (dataManager.playerData.tutorialPlayed)
            {
                CommandManager.DispatchEvent(new GamePlayEvent("DoStartHome"));
            }
            else
            {
                CommandManager.DispatchEvent(new GamePlayEvent("DoStartTutorial"));
            }
        }
    }
