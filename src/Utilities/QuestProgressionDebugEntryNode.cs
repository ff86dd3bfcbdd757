/*
 * A debug menu node for picking a linear quest progress value, which reports the choice through
 * SetProgressionSignal. It supports two renderers. For the uGUI menu it adds one clickable child
 * for each value from 0 to ProgressionMax inclusive. For the legacy IMGUI menu, DrawControls draws
 * a scrolling column of buttons for 0 to ProgressionMax - 1.
 */
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
public class QuestProgressionDebugEntryNode : DebugEntryNode
{
	private const float VERT_SCROLLBAR_WIDTH = 30.0f;
	private readonly int ProgressionMax;
	private Vector2 ControlsScrollPos;

	private readonly GUIStyle ButtonStyle = new GUIStyle("button");
	private readonly GUIStyle VerticalScrollbarStyle = new GUIStyle("verticalScrollbar");
	private readonly GUIStyle HorizontalScrollbarStyle = new GUIStyle("horizontalScrollbar");
	private readonly float ColumnAdjustmentForOverrideScrollbarWidth;

	public Signal<int> SetProgressionSignal = new Signal<int>();

	public QuestProgressionDebugEntryNode(int progressionMax)
	{
		// Computed while the style still has its default fixed width. DrawControls later sets that
		// width to 30, and the scroll view is widened by the difference.
		ColumnAdjustmentForOverrideScrollbarWidth = VERT_SCROLLBAR_WIDTH - VerticalScrollbarStyle.fixedWidth;
		ProgressionMax = progressionMax;
		AddChildrenForUguiMenuRenderer();
	}

	private void AddChildrenForUguiMenuRenderer()
	{
		for (var progress = 0; progress <= ProgressionMax; ++progress)
		{
			// Copied so each click lambda captures its own value, since the for-loop variable is
			// shared across iterations.
			var progressValue = progress;
			var child = new NotifierDebugEntryNode
			{
				Depth = Depth + 1,
				Parent = this,
				Name = progressValue.ToString()
			};

			child.Clicked.AddListener(() => SetProgressionSignal.Dispatch(progressValue));
			Children.Add(child);
		}
	}

	public override bool Draw(bool active)
	{
		// Returns true on the frame the header button is clicked.
		var clicked = GUILayout.Button(FormattedName(active), GUILayout.Height(LegacyGuiDebugRendererConstants.MinButtonHeight));
		return clicked;
	}

	public override void DrawControls()
	{
		// The override is applied on every draw, before the scroll view that uses this style
		// begins.
		VerticalScrollbarStyle.fixedWidth = VERT_SCROLLBAR_WIDTH;
		ControlsScrollPos = GUILayout.BeginScrollView(ControlsScrollPos, HorizontalScrollbarStyle, VerticalScrollbarStyle, GUILayout.Width(LegacyGuiDebugRendererConstants.ColumnWidth + ColumnAdjustmentForOverrideScrollbarWidth), GUILayout.Height(LegacyGuiDebugRendererConstants.ColumnHeight));
		var buttonWidth = GUILayout.Width(LegacyGuiDebugRendererConstants.ButtonWidth);
		var buttonHeight = GUILayout.Height(LegacyGuiDebugRendererConstants.MinButtonHeight);

		ButtonStyle.wordWrap = true;

		// Draws values 0 to ProgressionMax - 1; with 23 that is 0 to 22, while the uGUI children
		// go up to 23.
		for (var i = 0; i < ProgressionMax; ++i)
		{
			if (GUILayout.Button(i.ToString(), ButtonStyle, buttonWidth, buttonHeight))
			{
				SetProgressionSignal.Dispatch(i);
			}
		}

		GUILayout.EndScrollView();
	}
}
}
