using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The life bar of a run: the gauge shows FillRate, from empty (0) to full (1).
/// </summary>
public class LifeIndicator : MonoBehaviour
{
	public Image gauge;

	public float FillRate
	{
		get { return gauge.fillAmount; }
		set { gauge.fillAmount = Mathf.Clamp01(value); }
	}

	public float RemainTime { get; set; }
}
