/*
 * Root of the user interface. It holds every panel and overlay and turns them all on in Awake. It
 * also lets any code block or unblock input through global CommandManager events. The black fader
 * starts opaque, and Start removes the input blocker, so FadeIn is needed to reveal the scene.
 * Reset sets every panel's alpha to 0, and ResetText refreshes the localized labels.
 */
using DG.Tweening;
using eDriven.Core.Events;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UI : MonoBehaviour {

	public const string DO_BLOCK_UI = "DoBlockUI";
	public const string DO_DISBLOCK_UI = "DoDisblockUI";

	public RectTransform holder;
	public CanvasGroup blackFader;
	public TitleUI titleUI;
	public HomeUI homeUI;
	public TutorialUI tutorialUI;
	public CoinUI coinUI;
	public PlayUI playUI;
	public SaveLifeUI saveLifeUI;
	public ResultUI resultUI;
	public SettingUI settingUI;
	public LanguageUI languageUI;
	public WatchAdUI watchAdUI;
	public ConfirmPopupUI confirmPopupUI;
	public CancelPopupUI cancelPopupUI;
	public UnderBannerUI underBannerUI;
	public FreeGiftUI freeGiftUI;
	public ChallengeUI challengeUI;
	public PauseUI pauseUI;

	public Dimming dimming;
	public Dimming popupDimming;
	public Button blocker;


	private void Awake(){
		// The screen starts fully black, so nothing shows until FadeIn lowers the alpha.
		blackFader.alpha = 1;
		dimming.gameObject.SetActive(true);
		popupDimming.gameObject.SetActive(true);
		blackFader.gameObject.SetActive(true);
		playUI.gameObject.SetActive(true);
		titleUI.gameObject.SetActive(true);
		saveLifeUI.gameObject.SetActive(true);
		resultUI.gameObject.SetActive(true);
		homeUI.gameObject.SetActive(true);
		tutorialUI.gameObject.SetActive(true);
		settingUI.gameObject.SetActive(true);
		languageUI.gameObject.SetActive(true);
		watchAdUI.gameObject.SetActive(true);
		confirmPopupUI.gameObject.SetActive(true);
		cancelPopupUI.gameObject.SetActive(true);
		underBannerUI.gameObject.SetActive(true);
		freeGiftUI.gameObject.SetActive(true);
		challengeUI.gameObject.SetActive(true);
		pauseUI.gameObject.SetActive(true);

		// These handlers are registered by event name, so code that only dispatches DO_BLOCK_UI or
		// DO_DISBLOCK_UI can toggle the blocker without a reference to this object.
		DraronexFramework.MVC.CommandManager.AddEventListener(DO_BLOCK_UI,(eDriven.Core.Events.Event evt) => {
			Block();
		});
		DraronexFramework.MVC.CommandManager.AddEventListener(DO_DISBLOCK_UI,(eDriven.Core.Events.Event evt) => {
			DisBlock();
		});

	}

	

	/// <summary>
	/// Coin, language and free-gift panels are not in this list, so their labels are not refreshed
	/// here.
	/// </summary>
	public void ResetText(){
		playUI.ResetText();
		titleUI.ResetText();
		saveLifeUI.ResetText();
		resultUI.ResetText();
		homeUI.ResetText();
		tutorialUI.ResetText();
		settingUI.ResetText();
		watchAdUI.ResetText();
		confirmPopupUI.ResetText();
		cancelPopupUI.ResetText();
		underBannerUI.ResetText();
		challengeUI.ResetText();
		pauseUI.ResetText();
	}

	/// <summary>
	/// Sets every panel's alpha to 0 and hides both dimmings. The coin panel also gets its own
	/// Reset.
	/// </summary>
	public void Reset(){
		dimming.Hide();
		popupDimming.Hide();
		coinUI.Alpha = 0;
		playUI.Alpha = 0;
		titleUI.Alpha = 0;
		saveLifeUI.Alpha = 0;
		resultUI.Alpha = 0;
		homeUI.Alpha = 0;
		tutorialUI.Alpha = 0;
		settingUI.Alpha = 0;
		languageUI.Alpha = 0;
		watchAdUI.Alpha = 0;
		confirmPopupUI.Alpha = 0;
		cancelPopupUI.Alpha = 0;
		underBannerUI.Alpha = 0;
		freeGiftUI.Alpha = 0;
		challengeUI.Alpha = 0;
		pauseUI.Alpha = 0;
		coinUI.Reset();

	}

	void Start(){
		DisBlock();

	}

	public void FadeIn(float time){
		// The fader is deactivated only after reaching alpha 0, so it stays in the hierarchy while
		// the fade is still running.
		DOTween.To(() => blackFader.alpha, x => blackFader.alpha = x, 0, time).OnComplete(delegate{
			blackFader.gameObject.SetActive(false);
		});
	}

	public void FadeOut(float time){
		// Reactivating first is required, because a completed FadeIn leaves the fader inactive and
		// the fade back to 1 would not show.
		blackFader.gameObject.SetActive(true);
		DOTween.To(() => blackFader.alpha, x => blackFader.alpha = x, 1, time);
	}

	public void Block(){
		blocker.gameObject.SetActive(true);
	}

	public void DisBlock(){
		blocker.gameObject.SetActive(false);
	}

	/// <summary>
	/// Reads activeSelf, so it reports the blocker's own flag even when a parent object is
	/// inactive.
	/// </summary>
	public bool IsBlocked{
		get{ return blocker.gameObject.activeSelf;}
	}
}
