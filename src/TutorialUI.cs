using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// The first run's hints: first the planet hint, then the tap guide, each shown by fading the
/// panel with only its own text active.
/// </summary>
public class TutorialUI : UIComponent
{
	public TextMeshProUGUI makeBiggerPlanet;
	public TextMeshProUGUI tapGuide;

	public override void ResetText()
	{
		makeBiggerPlanet.text = dataManager.gameTextData.MakeBiggerPlanet.Text;
		tapGuide.text = dataManager.gameTextData.TapGuide.Text;
	}

	public void ShowMakeBiggerPlanet()
	{
		ResetText();
		makeBiggerPlanet.gameObject.SetActive(true);
		tapGuide.gameObject.SetActive(false);
		this.DoAlpha(1, 0.5f).SetEase(Ease.OutSine);
	}

	public void HideMakeBiggerPlanet()
	{
		this.DoAlpha(0, 0.5f).SetEase(Ease.OutSine);
	}

	public void ShowTapGuide()
	{
		makeBiggerPlanet.gameObject.SetActive(false);
		tapGuide.gameObject.SetActive(true);
		this.DoAlpha(1, 0.5f).SetEase(Ease.OutSine);
	}

	/// <summary>
	/// Pulses the guide while the shapes fit; on the first turn, when the game slows down, it
	/// pulses harder.
	/// </summary>
	public void PlayTapGuide(bool first)
	{
		StopTapGuide();
		tapGuide.transform.DOScale(first ? 1.3f : 1.15f, 0.3f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
	}

	public void StopTapGuide()
	{
		DOTween.Kill(tapGuide.transform);
		tapGuide.transform.localScale = Vector3.one;
	}

	public void Hide()
	{
		StopTapGuide();
		this.DoAlpha(0, 0.5f).SetEase(Ease.OutSine);
	}
}
