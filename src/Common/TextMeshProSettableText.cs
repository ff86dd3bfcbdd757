/*
 * SettableText adapter that assigns text directly to a world-space TextMeshPro component.
 */
using TMPro;

namespace BravoNor.Common
{
	public class TextMeshProSettableText : SettableText
	{
		private readonly TextMeshPro Target;

		public TextMeshProSettableText(TextMeshPro target)
		{
			Target = target;
		}

		public void SetText(string text)
		{
			Target.text = text;
		}
	}
}
