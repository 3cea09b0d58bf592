// Stand-in for TextMesh Pro's text components: they hold their text and colour and draw nothing.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	public class TMP_Text : MaskableGraphic
	{
		public string text = "";
		public float fontSize = 36;
		public float alpha { get { return color.a; } set { color = new Color(color.r, color.g, color.b, value); } }
	}
	public class TextMeshProUGUI : TMP_Text { }
	public class TextMeshPro : TMP_Text { }
}
