/*
 * Generic button feedback: each click plays the click sound unless playSound is off, then pulses
 * the scale from 0.9 back to normal.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class UIButton : MonoBehaviour {
    public Button button;
    public SoundEffector soundEffector;

    public bool playSound = true;

    void Start() {
        button.onClick.AddListener(OnClick); 
    }

    void OnClick() {
        if (playSound)
            soundEffector.PlaySound("Click");

        gameObject.GetComponent<RectTransform>().DOScale(0.9f, 0.2f).From().SetEase(Ease.OutSine);
    }
}
