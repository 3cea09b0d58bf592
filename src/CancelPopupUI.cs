/*
 * A confirmation popup with a message and confirm and cancel buttons. Show fills in the text, then
 * slides the panel down from above while fading it in. Hide slides it back up and fades it out.
 * Button clicks are passed to the OnConfirmClicked and OnCancelClicked callbacks, if the caller
 * has set them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using DG.Tweening;

public class CancelPopupUI : UIComponent {
    public TextMeshProUGUI Text;
    public UITextButton ConfirmButton;
    public UITextButton CancelButton;

    public System.Action OnConfirmClicked;
    public System.Action OnCancelClicked;

    public override void Start()
    {
        base.Start();
        ConfirmButton.button.onClick.AddListener(OnConfirmButtonClick);
        CancelButton.button.onClick.AddListener(OnCancelButtonClick);
    }

    public override void ResetText()
    {
        ConfirmButton.text.text = dataManager.gameTextData.Confirm.Text.ToUpper();
        CancelButton.text.text = dataManager.gameTextData.Cancel.Text.ToUpper();
    }

    public void Show(string text) {
        Text.text = text;
        ResetText();
        // This zero-length tween snaps the panel to y 600 first, so every slide-in starts from the
        // same place.
        gameObject.GetComponent<RectTransform>().DOLocalMoveY(600, 0);
        this.DoAlpha(1, 0.3f).SetEase(Ease.OutSine);
        gameObject.GetComponent<RectTransform>().DOLocalMoveY(0, 0.6f).SetEase(Ease.OutBack);
    }
    public void Hide() {
        gameObject.GetComponent<RectTransform>().DOLocalMoveY(600, 0.5f).SetEase(Ease.InBack);
        this.DoAlpha(0, 0.5f).SetEase(Ease.OutSine);
    }

    /// <summary>
    /// Confirm leaves the popup visible; any callback that wants it closed must hide it.
    /// </summary>
    void OnConfirmButtonClick() {
        if(OnConfirmClicked != null)
            OnConfirmClicked();
    }
    void OnCancelButtonClick() {
        Hide();

        if (OnCancelClicked != null)
            OnCancelClicked();
    }
}
