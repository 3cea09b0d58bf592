/*
 * Drives the settings panel. It fills each button label from the localized game text and the
 * player's saved toggles, hides three buttons at start, turns each click into a named gameplay
 * event, and slides the panel in and out. Start runs ResetText once and wires the click listeners.
 * Show runs ResetText again, so the sound and taptic on/off labels and the no-ads button state
 * match the current player data each time the panel opens.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SettingUI : UIComponent {

	/// <summary>
	/// Event names sent with each GamePlayEvent. A listener can only match a click if it uses the
	/// same string.
	/// </summary>
	public const string ON_SETTING_SOUND_CLICKED = "OnSettingSoundClicked";
	public const string ON_SETTING_FACEBOOK_CLICKED = "OnSettingFacebookClicked";
	public const string ON_SETTING_NOADS_CLICKED = "OnSettingNoadsClicked";
	public const string ON_SETTING_GRAPHICS_CLICKED = "OnSettingGraphicsClicked";
	public const string ON_SETTING_LANGUAGE_CLICKED = "OnSettingLanguageClicked";
	public const string ON_SETTING_RESET_CLICKED = "OnSettingResetClicked";
	public const string ON_SETTING_RESTORE_CLICKED = "OnSettingRestoreClicked";
	public const string ON_SETTING_CLOSE_CLICKED = "OnSettingCloseClicked";
	public const string ON_SETTING_TAPTIC_CLICKED = "OnSettingTapticClicked";

	public Image outLine;
	public TextMeshProUGUI setting;
	public TextMeshProUGUI versionText;
	public CloseButton closeButton;
	public UITextButton facebookLikeButton;
	public UITextButton noAdsButton;
	public UITextButton soundButton;
	public UITextButton languageButton;
	public UITextButton restoreButton;
	public UITextButton tapticButton;

	public UITextButton testAdsButton;

	public override void Start(){
		base.Start();
		ResetText();
		// A duration of 0 snaps the button straight to local x 5000, far to the right of the
		// panel, with no visible tween. The taptic and test-ads buttons below are moved the same
		// way.
		restoreButton.GetComponent<RectTransform>().DOLocalMoveX(5000,0);
		tapticButton.GetComponent<RectTransform>().DOLocalMoveX(5000,0);
		// Keeps the outline's current width and sets only its height, to 475.
		outLine.rectTransform.sizeDelta = new Vector2(outLine.rectTransform.sizeDelta.x,475);
		testAdsButton.GetComponent<RectTransform>().DOLocalMoveX(5000,0);
		closeButton.button.onClick.AddListener(delegate{
			DispatchEvent(new GamePlayEvent(ON_SETTING_CLOSE_CLICKED));
		});
		facebookLikeButton.button.onClick.AddListener(delegate{
			DispatchEvent(new GamePlayEvent(ON_SETTING_FACEBOOK_CLICKED));
		});
		noAdsButton.button.onClick.AddListener(delegate{
			DispatchEvent(new GamePlayEvent(ON_SETTING_NOADS_CLICKED));
		});
		soundButton.button.onClick.AddListener(delegate{
			DispatchEvent(new GamePlayEvent(ON_SETTING_SOUND_CLICKED));
		});
		languageButton.button.onClick.AddListener(delegate{
			DispatchEvent(new GamePlayEvent(ON_SETTING_LANGUAGE_CLICKED));
		});
		restoreButton.button.onClick.AddListener(delegate{
			DispatchEvent(new GamePlayEvent(ON_SETTING_RESTORE_CLICKED));
		});
		tapticButton.button.onClick.AddListener(delegate{
			DispatchEvent(new GamePlayEvent(ON_SETTING_TAPTIC_CLICKED));
		});
		// This button does not dispatch a gameplay event. It opens the ad SDK's mediation test
		// suite directly.
		testAdsButton.button.onClick.AddListener(delegate{
			Heyzap.HeyzapAds.ShowMediationTestSuite();
		});
	}

	public override void ResetText(){
		setting.text = dataManager.gameTextData.Setting.Text;
		versionText.text = "v " + Application.version;
		// "<sprite=0>" is TextMeshPro markup that draws sprite 0 of the text's sprite asset in
		// front of the label.
		facebookLikeButton.text.text = "<sprite=0>" + dataManager.gameTextData.FacebookLike.Text;
		noAdsButton.text.text = dataManager.gameTextData.NoAds.Text;
		// The bold and colour tags are left open, so the On or Off word appended on the next line
		// is drawn bold and coloured. For example, "Sound" followed by "On" shows "On"
		// highlighted.
		soundButton.text.text = dataManager.gameTextData.Sound.Text + "<b><color=#ff5d8f> ";
		soundButton.text.text += dataManager.playerData.sound? dataManager.gameTextData.On.Text : dataManager.gameTextData.Off.Text;
		tapticButton.text.text = dataManager.gameTextData.Taptic.Text + "<b><color=#ff5d8f> ";
		tapticButton.text.text += dataManager.playerData.taptic? dataManager.gameTextData.On.Text : dataManager.gameTextData.Off.Text;
		languageButton.text.text = dataManager.gameTextData.Language.Text + "<b><color=#ff5d8f> " + dataManager.gameTextData.LanguageText.Text;
		restoreButton.text.text = dataManager.gameTextData.IAPRestore.Text;
		// Both branches set the colour and the enabled flag, because ResetText runs again on every
		// Show and must undo an earlier state. Disabling the Button component stops clicks but
		// leaves the button visible in grey.
		if(dataManager.playerData.noads){
			noAdsButton.GetComponent<Image>().color = Color.grey;
			noAdsButton.GetComponent<Button>().enabled = false;
		}else{
			noAdsButton.GetComponent<Image>().color = Color.white;
			noAdsButton.GetComponent<Button>().enabled = true;
		}
	}
	
	/// <summary>
	/// Snaps the panel to local y 600 first, so every opening starts from the same place. It then
	/// fades alpha to 1 in 0.3 s and moves to y 0 in 0.6 s, with OutBack overshooting slightly
	/// before it settles.
	/// </summary>
	public void Show(){
		ResetText();
		GetComponent<RectTransform>().DOLocalMoveY(600,0);
		this.DoAlpha(1,0.3f).SetEase(Ease.OutSine);
		GetComponent<RectTransform>().DOLocalMoveY(0, 0.6f).SetEase(Ease.OutBack);
	}

	/// <summary>
	/// The reverse of Show: the panel moves back to y 600 with InBack and fades to 0, both over 0.5
	/// s.
	/// </summary>
	public void Hide(){
		GetComponent<RectTransform>().DOLocalMoveY(600, 0.5f).SetEase(Ease.InBack);
		this.DoAlpha(0,0.5f).SetEase(Ease.OutSine);
	}



}
