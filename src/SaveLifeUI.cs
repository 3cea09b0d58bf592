using DG.Tweening;
using UnityEngine;

/// <summary>
/// The offer to go on with a failed run after a rewarded ad; OnAcceptClicked and OnDeclineClicked
/// answer its buttons.
/// </summary>
public class SaveLifeUI : UIComponent
{
	public UITextButton acceptButton;
	public UITextButton declineButton;

	public System.Action OnAcceptClicked;
	public System.Action OnDeclineClicked;

	public override void Start()
	{
		base.Start();
		acceptButton.button.onClick.AddListener(() =>
		{
			if (OnAcceptClicked != null)
				OnAcceptClicked();
		});
		declineButton.button.onClick.AddListener(() =>
		{
			if (OnDeclineClicked != null)
				OnDeclineClicked();
		});
	}

	public override void ResetText()
	{
		acceptButton.text.text = dataManager.gameTextData.SaveLife.Text;
		declineButton.text.text = dataManager.gameTextData.Cancel.Text;
	}

	/// <summary>
	/// Snaps 600 units above, then drops into place while fading in, like the other popups.
	/// </summary>
	public void Show()
	{
		ResetText();
		GetComponent<RectTransform>().DOLocalMoveY(600, 0);
		this.DoAlpha(1, 0.3f).SetEase(Ease.OutSine);
		GetComponent<RectTransform>().DOLocalMoveY(0, 0.6f).SetEase(Ease.OutBack);
	}

	public void Hide()
	{
		GetComponent<RectTransform>().DOLocalMoveY(600, 0.5f).SetEase(Ease.InBack);
		this.DoAlpha(0, 0.5f).SetEase(Ease.OutSine);
	}
}
