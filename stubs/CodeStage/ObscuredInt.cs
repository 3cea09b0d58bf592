// Stand-in for the anti-cheat package's ObscuredInt (CodeStage.AntiCheat.ObscuredTypes): holds a plain int and is saved as one.
using System;
using Newtonsoft.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	[JsonConverter(typeof(ObscuredIntConverter))]
	public struct ObscuredInt
	{
		int value;

		public ObscuredInt(int value) { this.value = value; }

		public static implicit operator ObscuredInt(int value) { return new ObscuredInt(value); }
		public static implicit operator int(ObscuredInt o) { return o.value; }
		public static ObscuredInt operator ++(ObscuredInt o) { return new ObscuredInt(o.value + 1); }
		public override string ToString() { return value.ToString(); }
	}

	// Writes and reads an ObscuredInt as a plain JSON number.
	public class ObscuredIntConverter : JsonConverter
	{
		public override bool CanConvert(Type objectType) { return objectType == typeof(ObscuredInt); }

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			writer.WriteValue((int)(ObscuredInt)value);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			return new ObscuredInt(Convert.ToInt32(reader.Value));
		}
	}
}
