/*
 * Result panel for the end of a round. Start wires three click handlers to events, sets the gift
 * icon bobbing, and starts endless blink loops on the record, success and fail labels. The Show*
 * methods choose which labels, crown and trophy are visible, then fade the panel in from zero.
 * Normal mode compares the score against the best. Challenge mode shows score over target with a
 * success or fail colouring.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;
using Object = UnityEngine.Object;
using UnityEngine.UI;

public class ResultUI : UIComponent
{
	public const string ON_RESULT_SCORE_CLICKED = "OnResultScoreClicked";
	public const string ON_FREE_GIFT_CLICKED = "OnFreeGiftClicked";
	public UIButton ScoreButton;
	public UIButton FreeGiftButton;
	public Image FreeGift;
	public Image Crown;
	public TextMeshProUGUI BestScore;
	public TextMeshProUGUI CurrentScore;
	public TextMeshProUGUI NewRecord;
	public TextMeshProUGUI TapToRestart;
    public Image trophy;
    public TextMeshProUGUI successText;
    public TextMeshProUGUI failText;
    public Button tapListener;
	
	public RectTransform squareBannerGuideLower;
	public RectTransform squareBannerGuideAbove;

	public override void Start()
	{
		base.Start();
		CurrentScore.text = "0";
		BestScore.text = "0";
		// Tapping anywhere restarts by dispatching a literal event name, not one of the constants
		// above.
		tapListener.onClick.AddListener(() =>
		{
			DispatchEvent(new GamePlayEvent("DoRestartGame"));
		});
		ScoreButton.button.onClick.AddListener(
			() =>
			{
				DispatchEvent(new GamePlayEvent(ON_RESULT_SCORE_CLICKED));
			});
		FreeGiftButton.button.onClick.AddListener(
			() =>
			{
				DispatchEvent(new GamePlayEvent(ON_FREE_GIFT_CLICKED));
			});
		// The icon shifts down 6 at once, then yoyos +12 relative forever, so it bobs between -6
		// and +6 around its placed position.
		FreeGift.rectTransform.DOLocalMoveY(-6, 0).SetRelative();
		FreeGift.rectTransform.DOLocalMoveY(12, 0.3f).SetRelative().SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);

		// Each sequence hides the text instantly, waits 0.1 s, shows it instantly and yoyos
		// forever, which makes it blink. The loops run permanently, so whether each label is seen
		// depends only on its SetActive state.
		Sequence newRecordSequence = DOTween.Sequence();
		newRecordSequence.Append(NewRecord.DOFade(0, 0));
		newRecordSequence.AppendInterval(0.1f);
		newRecordSequence.Append(NewRecord.DOFade(1, 0));
		newRecordSequence.SetLoops(-1, LoopType.Yoyo);

		Sequence successSequence = DOTween.Sequence();
		successSequence.Append(successText.DOFade(0, 0));
		successSequence.AppendInterval(0.1f);
		successSequence.Append(successText.DOFade(1, 0));
		successSequence.SetLoops(-1, LoopType.Yoyo);

		Sequence failSequence = DOTween.Sequence();
		failSequence.Append(failText.DOFade(0, 0));
		failSequence.AppendInterval(0.1f);
		failSequence.Append(failText.DOFade(1, 0));
		failSequence.SetLoops(-1, LoopType.Yoyo);
	}

	public override void ResetText()
	{ 
		NewRecord.text = dataManager.gameTextData.NewRecord.Text;
		TapToRestart.text = dataManager.gameTextData.TapToRestart.Text;
		successText.text = dataManager.gameTextData.Success.Text;
		failText.text = dataManager.gameTextData.Fail.Text;
	}

	public void ShowFreeGift()
	{
		FreeGiftButton.gameObject.SetActive(true);
	}

	public void HideFreeGift()
	{
		FreeGiftButton.gameObject.SetActive(false);
	}

	public void ShowNormalSucceed(int bestScore, int currentScore)
	{
		ResetText();
		successText.gameObject.SetActive(false);
		failText.gameObject.SetActive(false);
		trophy.gameObject.SetActive(false);
		// Combines the localized record label, a space and the best score number.
		BestScore.text = dataManager.gameTextData.Record.Text + " " + bestScore;
		CurrentScore.text = currentScore.ToString();
		// The comparison is strict. A current score of 10 against a best of 10 takes the else
		// branch and shows the crown and best score, not NEW RECORD.
		if (currentScore > bestScore)
		{
			NewRecord.gameObject.SetActive(true);
			Crown.gameObject.SetActive(false);
			BestScore.gameObject.SetActive(false);
		}
		else
		{
			NewRecord.gameObject.SetActive(false);
			Crown.gameObject.SetActive(true);
			BestScore.gameObject.SetActive(true);
		}
		// Alpha is reset to 0 first, so the 0.5 s fade always starts from invisible, even if the
		// panel was already shown.
		Alpha = 0;
		this.DoAlpha(1, 0.5f).SetEase(Ease.OutSine);
	}

	public void ShowChallengeSucceed(int score)
	{
		// The score digits are wrapped in a colour tag. The failure variant below uses a different
		// colour, and the trophy tint matches each variant.
		CurrentScore.text = "<color=#ffffff>" + score.ToString() + "</color><size=130><b> / <font=JosefinSans-Regular SDF><cspace=0.35em>"
			+ dataManager.gamePlayData.challengeScore + "</cspace></font></b></size>";
		successText.gameObject.SetActive(true);
		failText.gameObject.SetActive(false);
		trophy.color = ColorExtension.HexToColor("#ffffff");
		trophy.gameObject.SetActive(true);
		BestScore.gameObject.SetActive(false);
		NewRecord.gameObject.SetActive(false);
		Crown.gameObject.SetActive(false);
		Alpha = 0;
		this.DoAlpha(1, 0.5f).SetEase(Ease.OutSine);
	}

	public void ShowChallengeFailed(int score)
	{
		CurrentScore.text = "<color=#ff5d8f>" + score.ToString() +  "</color><size=130><b> / <font=JosefinSans-Regular SDF><cspace=0.35em>"
			+ dataManager.gamePlayData.challengeScore + "</cspace></font></b></size>";
		successText.gameObject.SetActive(false);
		failText.gameObject.SetActive(true);
		trophy.color = ColorExtension.HexToColor("#ff5d8f");
		trophy.gameObject.SetActive(true);
		BestScore.gameObject.SetActive(false);
		NewRecord.gameObject.SetActive(false);
		Crown.gameObject.SetActive(false);
		Alpha = 0;
		this.DoAlpha(1, 0.5f).SetEase(Ease.OutSine);
	}

	/// <summary>
	/// Hide only fades the panel out and leaves every child's active state unchanged.
	/// </summary>
	public void Hide()
	{
		this.DoAlpha(0, 0.5f).SetEase(Ease.OutSine);
	}
}
