/*
 * Shows a name in a text label and hides the whole object when the name is null or empty.
 */
using strange.extensions.mediation.impl;
using UnityEngine.UI;

namespace BravoNor.Social
{
	public class SocialNameDisplayView : View
	{
		public Text NameText;
		public string FallbackText;

		public void SetNameText(string text)
		{
			NameText.text = text;
			this.gameObject.SetActive(!string.IsNullOrEmpty(text));
		}
	}
}
