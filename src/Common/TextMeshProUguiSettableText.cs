/*
 * SettableText adapter that assigns text directly to a TextMeshProUGUI component used in UI
 * canvases.
 */
using TMPro;

namespace BravoNor.Common
{
	public class TextMeshProUguiSettableText : SettableText
	{
		private readonly TextMeshProUGUI Target;

		public TextMeshProUguiSettableText(TextMeshProUGUI target)
		{
			Target = target;
		}

		public void SetText(string text)
		{
			Target.text = text;
		}
	}
}
