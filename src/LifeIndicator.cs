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
		set { gauge.fillAmount = value; }
	}

	public float RemainTime { get; set; }
}
