/*
 * Gives a text button a click sound and a press bounce, which scales it from 0.9 back to its scene
 * scale on each click.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;

public class UITextButton : MonoBehaviour
{
    public TextMeshProUGUI text;
    public Button button;
    public SoundEffector soundEffector;

	void Start ()
    {
        button.onClick.AddListener(() =>
        {
            soundEffector.PlaySound("Click", 1, 1);
            GetComponent<RectTransform>().DOScale(0.9f, 0.2f).From().SetEase(Ease.OutSine);
        });
	}
}
