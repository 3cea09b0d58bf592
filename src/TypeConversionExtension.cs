/*
 * Packs 12-bit values into bytes, two values per three bytes, and unpacks them back. Values must
 * fit in 12 bits for the round trip to hold.
 */
using System;
using UnityEngine;

public static class TypeConversionExtension
{
	public static byte[] ToByteArray(this UInt16[] input)
	{
		byte[] output = new byte[(input.Length * 3 + 1) / 2];
		int i;
		for (i = 0; i < input.Length / 2; i++)
		{
			output[i * 3] = (byte)input[i * 2];
			// For example, {0xABC, 0x123} becomes the bytes 0xBC, 0x3A and 0x12.
			output[i * 3 + 1] = (byte)((input[i * 2] >> 8) | (input[i * 2 + 1] << 4));
			output[i * 3 + 2] = (byte)(input[i * 2 + 1] >> 4);
		}
		if ((input.Length % 2) == 1)
		{
			output[i * 3] = (byte)input[i * 2];
			output[i * 3 + 1] = (byte)(input[i * 2] >> 8);
		}
		return output;
	}
	public static UInt16[] ToUshortArray(this byte[] input)
	{
		UInt16[] output = new UInt16[input.Length * 2 / 3];
		int i;
		for (i = 0; i < input.Length / 3; i++)
		{
			output[i * 2] = (UInt16)(((input[i * 3 + 1] << 8) & 0xf00) | input[i * 3]);
			output[i * 2 + 1] = (UInt16)((input[i * 3 + 2] << 4) | (input[i * 3 + 1] >> 4));
		}
		// An odd leftover value is rebuilt from the final two bytes.
		if (output.Length % 2 == 1)
		{
			output[i * 2] = (UInt16)(((input[i * 3 + 1] << 8) & 0xf00) | input[i * 3]);
		}
		return output;
	}
}
