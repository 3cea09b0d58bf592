/*
 * A close button that plays a click sound, pulses its scale from 0.9 back to normal, then calls
 * OnCloseButtonClicked if it is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class CloseButton : MonoBehaviour {
    public Button button;
    public SoundEffector soundEffector;

    public System.Action OnCloseButtonClicked;

    void Start() {
        button.onClick.AddListener(OnClick); 
    }

    void OnClick() {
        soundEffector.PlaySound("Click");
        gameObject.GetComponent<RectTransform>().DOScale(0.9f, 0.2f).From().SetEase(Ease.OutSine);

        if (OnCloseButtonClicked != null)
            OnCloseButtonClicked();
    }
}
