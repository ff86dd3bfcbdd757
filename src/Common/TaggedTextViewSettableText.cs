/*
 * SettableText adapter that sends text through TaggedTextView's tagged-text parsing, not a plain
 * assignment.
 */
using BravoNor.UI;

namespace BravoNor.Common
{
	public class TaggedTextViewSettableText : SettableText
	{
		private readonly TaggedTextView Target;

		public TaggedTextViewSettableText(TaggedTextView target)
		{
			Target = target;
		}

		public void SetText(string text)
		{
			Target.SetTextFromTaggedText(text);
		}
	}
}
