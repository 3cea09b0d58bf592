/*
 * Runs a "watch ad" popup that slides down into place and fades in, showing a coin amount. Its
 * play button only dispatches an event. Its close button hides the popup and calls an optional
 * callback.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class WatchAdUI : UIComponent
{
	public const string ON_WATCH_AD_BUTTON_CLICKED = "OnWatchAdButtonClicked";

	public CloseButton CloseButton;

	public UIButton PlayButton;

	public TextMeshProUGUI WatchAd;

	public TextMeshProUGUI CoinAmount;

	public System.Action OnCloseClicked;

	/// <summary>
	/// Listeners are added once here; calling Start again would add them a second time.
	/// </summary>
	public override void Start()
	{
		base.Start();
		ResetText();
		PlayButton.button.onClick.AddListener(delegate
		{
			DispatchEvent(new GamePlayEvent(ON_WATCH_AD_BUTTON_CLICKED));
		});
		CloseButton.button.onClick.AddListener(delegate
		{
			Hide();
			if (OnCloseClicked != null)
			{
				OnCloseClicked();
			}
		});
	}

	public override void ResetText()
	{
		WatchAd.text = dataManager.gameTextData.WatchAd.Text;
	}

	public void Show(int coin)
	{
		ResetText();
		CoinAmount.text = coin.ToString();
		// A zero-duration move snaps the popup to Y 600, so the OutBack tween always slides down
		// from the same height to 0.
		GetComponent<RectTransform>().DOLocalMoveY(600f, 0f);
		this.DoAlpha(1f, 0.3f).SetEase(Ease.OutSine);
		GetComponent<RectTransform>().DOLocalMoveY(0f, 0.6f).SetEase(Ease.OutBack);
	}

	/// <summary>
	/// Mirrors Show: it slides back to Y 600 with InBack while fading out over the same 0.5.
	/// </summary>
	public void Hide()
	{
		GetComponent<RectTransform>().DOLocalMoveY(600f, 0.5f).SetEase(Ease.InBack);
		this.DoAlpha(0f, 0.5f).SetEase(Ease.OutSine);
	}
}
