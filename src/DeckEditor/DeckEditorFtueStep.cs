/*
 * Base for tutorial steps: StartStep begins the step and calls onComplete when it is done, and
 * OnDeckContentsChanged lets waiting steps re-check their condition; both default to no-ops.
 */
using System;
using UnityEngine;

namespace BravoNor.DeckEditor
{
	public class DeckEditorFtueStep : ScriptableObject
	{
		public virtual void StartStep(DeckEditorFtueFromScriptController controller, Action onComplete)
		{
		}

		public virtual void OnDeckContentsChanged()
		{
		}
	}
}
