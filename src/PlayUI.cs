/*
 * In-game score display. Show chooses whether the best score and crown are visible from the play
 * mode, resets the score to 1 and fades in. SetScore pulses the label on each update and, outside
 * Normal mode, appends the challenge target.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using UnityEngine.UI;

public class PlayUI : UIComponent
{
	public TextMeshProUGUI currentScore;
	public Image crown;
	public TextMeshProUGUI bestScore;
	public LifeIndicator lifeIndicator;
	
	public override void Start()
	{
		// The best score starts hidden. Show re-enables it only in Normal mode.
		HideBestScore();
	}

	public void Show()
	{
		if (GameController.Instance.dataManager.gamePlayData.gamePlayMode == GamePlayData.GamePlayMode.Normal)
		{
			bestScore.gameObject.SetActive(true);
			crown.gameObject.SetActive(true);
		}
		else
		{
			bestScore.gameObject.SetActive(false);
			crown.gameObject.SetActive(false);
		}
		SetScore(1);
		DOTween.To(() => Alpha, delegate(float x) { Alpha = x; }, 1, 0.5f);
	}

	public void Hide()
	{
		DOTween.To(() => Alpha, delegate(float x) { Alpha = x; }, 0, 0.3f);
	}

	public void ShowBestScore()
	{
		crown.gameObject.SetActive(true);
		bestScore.gameObject.SetActive(true);
	}

	public void HideBestScore()
	{
		crown.gameObject.SetActive(false);
		bestScore.gameObject.SetActive(false);
	}

	public void SetScore(int score)
	{
		// The label jumps to 1.2 scale and tweens back to 1 over 0.2 s, giving each score change a
		// short pop.
		currentScore.rectTransform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
		currentScore.rectTransform.DOScale(1, 0.2f).SetEase(Ease.OutSine);

		if (dataManager.gamePlayData.gamePlayMode == GamePlayData.GamePlayMode.Normal)
		{
			currentScore.text = score.ToString();
		}
		else
		{
			// With score 3 and challengeScore 10 the label reads "3 / 10". The suffix uses a
			// larger size, bold, a different font and wider character spacing.
			currentScore.text = score.ToString() + "<size=130><b> / <font=JosefinSans-Regular SDF><cspace=0.35em>"
				+ dataManager.gamePlayData.challengeScore + "</cspace></font></b></size>";
		}
	}
}
