/*
 * The challenge selection panel. Start binds each ChallengeButton to the challenge data at the
 * same index and numbers it. ResetText, which Show runs, repaints the progress header, the
 * progress bars and every button state from the player's saved challenge data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using DraronexFramework.MVC;
using DG.Tweening;

public class ChallengeUI : UIComponent {
    public const string ON_CHALLENGE_CLOSE_CLICKED = "OnChallengeCloseClicked";

    public TextMeshProUGUI challengeText;
    public TextMeshProUGUI progressText;

    public ChallengeButton[] challengeButtons;
    public Image[] challengeProgress;

    public CloseButton closeButton;

    public override void Start() {
        closeButton.button.onClick.AddListener(OnChallengeCloseClicked);

        // Assumes dataManager.challengeDatas has at least as many entries as there are buttons.
        for (int i = 0; i < challengeButtons.Length; i++) {
            challengeButtons[i].MakeUncleared();
            challengeButtons[i].gamePlayData = dataManager.challengeDatas[i];

            // Gives a two-digit label: index 0 shows 01 and index 9 shows 10.
            challengeButtons[i].number.text = (i + 1) >= 10 ? (i + 1).ToString() : "0" + (i + 1).ToString();
        }
    }

    public override void ResetText()
    {
        challengeText.text = dataManager.gameTextData.Challenge.Text;
        progressText.text = "- <color=#bc85ff>" + dataManager.playerData.ChallengeScore + "</color>/" + dataManager.challengeDatas.Length + " -";

        // With ChallengeScore 3, bars 0 to 2 get the highlight color and the rest get the dim one.
        for(int i = 0; i < challengeProgress.Length; i++) {
            if(i >= dataManager.playerData.ChallengeScore)
                challengeProgress[i].color = new Color(0.3372549f, 0.3372549f, 0.3372549f);
            else
                challengeProgress[i].color = new Color(0.7372549f, 0.52156866f, 1f);
        }

        for (int i = 0; i < challengeButtons.Length; i++) {
            if (dataManager.playerData.challengeCompleted[i])
                challengeButtons[i].MakeCleared();
            else {
                // Each incomplete challenge starts locked, and is made playable only if it is the
                // first one or the one before it is completed. For completed flags true, false,
                // false the buttons become cleared, playable, locked.
                challengeButtons[i].MakeLocked();

                if (i == 0)
                    challengeButtons[i].MakeUncleared();
                if (i > 0 && dataManager.playerData.challengeCompleted[i - 1])
                    challengeButtons[i].MakeUncleared();
            }
        }
    }
    
    public void Show() {
        ResetText();
        gameObject.GetComponent<RectTransform>().DOLocalMoveY(600, 0);
        this.DoAlpha(1, 0.3f).SetEase(Ease.OutSine);
        gameObject.GetComponent<RectTransform>().DOLocalMoveY(0, 0.6f).SetEase(Ease.OutBack);
    }
    public void Hide() {
        gameObject.GetComponent<RectTransform>().DOLocalMoveY(600, 0.5f).SetEase(Ease.InBack);
        this.DoAlpha(0, 0.5f).SetEase(Ease.OutSine);
    }

    /// <summary>
    /// This listener is added next to CloseButton's own handler on the same Button, so the click
    /// sound and the scale pulse still run.
    /// </summary>
    private void OnChallengeCloseClicked() {
        DispatchEvent(new GamePlayEvent(ON_CHALLENGE_CLOSE_CLICKED));
    }
}
