/*
 * Language-selection panel. Each language button writes its language into player data and marks it
 * as chosen by the user. It then refreshes this panel's text and button highlight, broadcasts
 * ON_LANGUAGE_CHANGED so listeners can react, and saves. The close button only dispatches an
 * event. Show and Hide slide the panel vertically while fading it.
 */
using UnityEngine;
using TMPro;
using DG.Tweening;

public class LanguageUI : UIComponent
{
	public const string ON_LANGUAGE_CHANGED = "OnLanguageChanged";
	public const string ON_LANGUAGE_CLOSE_CLICKED = "OnLanguageCloseClicked";
	public CloseButton CloseButton;
	public TextMeshProUGUI Setting;
	public TextMeshProUGUI Language;
	public LanguageUIButton[] buttons;
	
	public override void Start()
	{
		base.Start();

		foreach (LanguageUIButton button in buttons)
		{
			// Since C# 5 the foreach variable is scoped per iteration, so each lambda captures its
			// own button and language.
			button.button.onClick.AddListener(() =>
			{
				dataManager.playerData.language = button.language;
				dataManager.playerData.languageChangedByUser = true;
				// The panel refreshes itself before the event is dispatched. Saving comes last and
				// persists both player-data fields.
				ResetText();
				ResetColor();
				DispatchEvent(new GamePlayEvent(ON_LANGUAGE_CHANGED));
				dataManager.SaveData();
			});
		}

		CloseButton.button.onClick.AddListener(() =>
		{
			DispatchEvent(new GamePlayEvent(ON_LANGUAGE_CLOSE_CLICKED));
		});
	}

	public override void ResetText()
	{
		Setting.text = dataManager.gameTextData.Setting.Text;
		Language.text = "- " + dataManager.gameTextData.Language.Text + " -";
	}

	public void ResetColor()
	{
		foreach (LanguageUIButton button in buttons)
		{
			// Buttons matching the current language get the highlight colour pair, and every other
			// button gets the default pair.
			if (button.language == dataManager.playerData.language)
			{
				button.ButtonColor = ColorExtension.HexToColor("#ff5d8f");
				button.TextColor = Color.white;
			} else
			{
				button.ButtonColor = Color.white;
				button.TextColor = ColorExtension.HexToColor("#565656");
			}
		}
	}

	public void Show()
	{
		ResetText();
		ResetColor();
		// A zero duration snaps the panel 600 units up, so the slide-in always starts from the
		// same offset.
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
