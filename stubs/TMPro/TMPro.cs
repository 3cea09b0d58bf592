// Stand-in for TMPro's TextMeshProUGUI: it holds its text and colour and draws nothing.
using UnityEngine.UI;

namespace TMPro
{
	public class TextMeshProUGUI : Graphic
	{
		public string text = "";
	}
}
