/*
 * Handles the back key by closing whichever overlay is fully visible, offering to quit on the home
 * screen, or toggling pause during play. Branches are checked in priority order, and only the
 * first match runs. A panel counts as open only when its Alpha is exactly 1. When the UI is
 * blocked, the key is ignored entirely.
 */
using DraronexFramework.MVC;
using DraronexFramework.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnBackKeyClicked : Command
    {
        public GameController gameController;

        public SoundEffector soundEffector;

        public UI ui;
        public override void Execute(eDriven.Core.Events.Event evt)
        {
            if (ui.IsBlocked)
            {
                return;
            }
            // Popups are checked before the panels beneath them, so the topmost layer closes
            // first. On the confirm popup, back acts as confirm: the popup hides first, then its
            // stored callback runs.
            if (ui.confirmPopupUI.Alpha == 1f)
            {
                soundEffector.PlaySound("Click", 1f, 1f);
                ui.popupDimming.Hide();
                ui.confirmPopupUI.Hide();
                if (ui.confirmPopupUI.OnConfirmClicked != null)
                {
                    ui.confirmPopupUI.OnConfirmClicked();
                }
            }
            else if (ui.cancelPopupUI.Alpha == 1f)
            {
                // On the cancel popup, back acts as cancel rather than confirm, so the quit prompt
                // opened below simply closes.
                soundEffector.PlaySound("Click", 1f, 1f);
                ui.popupDimming.Hide();
                ui.cancelPopupUI.Hide();
                if (ui.cancelPopupUI.OnCancelClicked != null)
                {
                    ui.cancelPopupUI.OnCancelClicked();
                }
            }
            else if (ui.languageUI.Alpha == 1f)
            {
                soundEffector.PlaySound("Click", 1f, 1f);
                // The language, setting and challenge panels are not hidden here; the close is
                // delegated by dispatching the same event their close buttons raise.
                CommandManager.DispatchEvent(new GamePlayEvent("OnLanguageCloseClicked"));
            }
            else if (ui.settingUI.Alpha == 1f)
            {
                soundEffector.PlaySound("Click", 1f, 1f);
                CommandManager.DispatchEvent(new GamePlayEvent("OnSettingCloseClicked"));
            }
            else if (ui.challengeUI.Alpha == 1f)
            {
                soundEffector.PlaySound("Click", 1f, 1f);
                CommandManager.DispatchEvent(new GamePlayEvent("OnChallengeCloseClicked"));
            }
            else if (gameController.CurrentPhase == GamePhase.Home)
            {
                soundEffector.PlaySound("Click", 1f, 1f);
                // Both callbacks are reassigned every time, so handlers left by earlier uses of
                // this popup are replaced. Cancelling only removes the dimming here, because the
                // popup itself is hidden by the caller.
                ui.popupDimming.Show();
                ui.cancelPopupUI.Show(gameController.dataManager.gameTextData.Quit.Text);
                ui.cancelPopupUI.OnConfirmClicked = delegate
                {
                    Application.Quit();
                };
                ui.cancelPopupUI.OnCancelClicked = delegate
                {
                    ui.popupDimming.Hide();
                };
            }
            else if (gameController.IsPaused)
            {
                // This check comes before the gameplay phase list, so a second back press while
                // paused resumes instead of pausing again. Neither pause branch plays the click
                // sound.
                gameController.ui.pauseUI.Alpha = 0f;
                gameController.Resume();
            }
            else if (gameController.CurrentPhase == GamePhase.Inserting || gameController.CurrentPhase == GamePhase.Failed || gameController.CurrentPhase == GamePhase.Moving || gameController.CurrentPhase == GamePhase.Waiting || gameController.CurrentPhase == GamePhase.Starting || gameController.CurrentPhase == GamePhase.Tutorial)
            {
                // Pausing only happens in the listed play phases; any other phase reaching this
                // point does nothing.
                ui.pauseUI.Alpha = 1f;
                gameController.Pause();
            }
        }
    }
