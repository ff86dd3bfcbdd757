/*
 * SettableText adapter that assigns text directly to a Unity UI Text component.
 */
using UnityEngine.UI;

namespace BravoNor.Common
{
	public class UnityTextSettableText : SettableText
	{
		private readonly Text Target;

		public UnityTextSettableText(Text target)
		{
			Target = target;
		}

		public void SetText(string text)
		{
			Target.text = text;
		}
	}
}
