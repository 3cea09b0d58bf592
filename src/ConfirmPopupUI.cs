/*
 * Shows a one-message confirmation popup that slides down from above while fading in and slides
 * back up while fading out. It forwards confirm-button clicks to the OnConfirmClicked callback,
 * which does nothing if no callback is assigned.
 */
using UnityEngine;
using DG.Tweening;
using TMPro;

public class ConfirmPopupUI : UIComponent
{
    public TextMeshProUGUI Text;
    public UITextButton ConfirmButton;
                 
    /// <summary>
    /// Assigned by the caller; the listener added in Start invokes it on each confirm click, and
    /// clicks do nothing while it is null.
    /// </summary>
    public System.Action OnConfirmClicked;

    public override void Start()
    {
        base.Start();

        ConfirmButton.button.onClick.AddListener(()=> 
        {
            if(OnConfirmClicked!= null)
                OnConfirmClicked();
        });
    }
    public override void ResetText()
    {
        ConfirmButton.text.text = dataManager.gameTextData.Confirm.Text;
    }
    public void Show(string message)
    {
        Text.text = message;
        ResetText();

        // A zero-duration tween snaps the panel to y = 600 first, so every Show starts the drop
        // from the same point, whatever position Hide left it in.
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
