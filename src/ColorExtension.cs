using System;
using UnityEngine;

public static class ColorExtension
{
	/// <summary>
	/// Reads "#rrggbb" as an opaque colour.
	/// </summary>
	public static Color HexToColor(string hex)
	{
		return new Color32(Convert.ToByte(hex.Substring(1, 2), 16), Convert.ToByte(hex.Substring(3, 2), 16), Convert.ToByte(hex.Substring(5, 2), 16), 255);
	}
}
