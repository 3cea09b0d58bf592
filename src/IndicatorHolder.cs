using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of dots, one per theme, with the dot of the current theme lit.
/// </summary>
public class IndicatorHolder : MonoBehaviour
{
	const float SPACING = 30f;

	List<Image> indicators = new List<Image>();

	public void Reset(int count)
	{
		foreach (Image indicator in indicators)
			Destroy(indicator.gameObject);
		indicators.Clear();
		for (int i = 0; i < count; i++)
		{
			Image indicator = new GameObject("indicator" + i).AddComponent<Image>();
			indicator.transform.SetParent(transform, false);
			indicator.rectTransform.anchoredPosition = new Vector2((i - (count - 1) * 0.5f) * SPACING, 0f);
			indicators.Add(indicator);
		}
	}

	public void SetCursor(int index)
	{
		for (int i = 0; i < indicators.Count; i++)
			indicators[i].color = i == index ? Color.white : new Color(1f, 1f, 1f, 0.3f);
	}
}
