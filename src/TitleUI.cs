/*
 * Title screen. A tap anywhere dispatches "OnTitleClicked", Show fades the screen in over 0.5 s,
 * and Hide moves it up 400 while fading out over 0.6 s. The Animator's "Press" and "Idle" states
 * are played by name.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TitleUI : UIComponent {

	public Image TitleImage;
	public Button tapListener;
	public Image block;
	public Image hole;

	public override void Start(){
		base.Start();
		tapListener.onClick.AddListener(() => {
			DispatchEvent(new GamePlayEvent("OnTitleClicked"));
		});
	}

	public void Show(){
		DOTween.To(() => Alpha, x => Alpha = x, 1, 0.5f);
	}

	public void PlayPressAnimation(){
		GetComponent<Animator>().Play("Press");
	}

	public void Reset(){
		GetComponent<Animator>().Play("Idle");
	}

	public void Hide(){
		GetComponent<RectTransform>().DOLocalMoveY(400, 0.6f).SetEase(Ease.InCubic);
		DOTween.To(() => Alpha, x => Alpha = x, 0, 0.6f);
	}
}
