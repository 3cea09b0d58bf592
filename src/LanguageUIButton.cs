using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One language choice in LanguageUI; its label is the language's name in that language.
/// </summary>
public class LanguageUIButton : MonoBehaviour
{
	public DataManager dataManager;
	public Button button;
	public Image image;
	public TextMeshProUGUI text;
	public GameLanguage language;

	void Start()
	{
		text.text = dataManager.gameTextData.LanguageText.GetTextByLanguage(language);
	}

	public Color ButtonColor
	{
		set { image.color = value; }
	}

	public Color TextColor
	{
		set { text.color = value; }
	}
}
