/*
 * On click, the button grows from 0.9 scale back to full size over 0.2 s, plays the "Click" sound,
 * and then calls OnUnderBannerClicked if a handler has been assigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;


public class UnderBannerButton : MonoBehaviour {

	public Button button;
	public TextMeshProUGUI Text;
	public Action OnUnderBannerClicked;
	public SoundEffector soundEfffector;


	void Start(){
		button.onClick.AddListener(delegate {
			
			GetComponent<RectTransform>().DOScale(0.9f,0.2f).From().SetEase(Ease.OutSine);
			soundEfffector.PlaySound("Click",1,1);
			if(OnUnderBannerClicked != null){
				OnUnderBannerClicked();
			}


		});
	}

}
