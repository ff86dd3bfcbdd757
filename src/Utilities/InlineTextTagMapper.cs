/*
 * A case-insensitive lookup from tag to replacement text. Tags are lowercased both when stored and
 * when looked up, and storing an existing tag overwrites its text.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BravoNor.Utilities
{
  public class InlineTextTagMapper {

		private readonly Dictionary<string, string> TagToTextDictionary = new Dictionary<string, string>();

	  public bool GetTextForTag(string tag, out string text)
	  {
		  string lowerInputtedTag = tag.ToLower();
		  bool hasKey = TagToTextDictionary.TryGetValue(lowerInputtedTag, out text);

		  return hasKey;
	  }

	  public void AddTextForTag(string tag, string text)
	  {
			TagToTextDictionary[tag.ToLower()] = text;
		}
	}
}
