using System;
using UnityEngine;

public static class ColorExtension
{
	/// <summary>
	/// Reads "#rrggbb" or "#rrggbbaa"; without alpha the colour is opaque.
	/// </summary>
	public static Color HexToColor(string hex)
	{
		hex = hex.TrimStart('#');
		byte a = hex.Length >= 8 ? Convert.ToByte(hex.Substring(6, 2), 16) : (byte)255;
		return new Color32(Convert.ToByte(hex.Substring(0, 2), 16), Convert.ToByte(hex.Substring(2, 2), 16), Convert.ToByte(hex.Substring(4, 2), 16), a);
	}
}
