using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Common
{
	/// <summary>
	/// A narrative the player taps through: each tap on ContinueButton shows the next panel, and the
	/// tap after the last panel completes the narrative.
	/// </summary>
	public class NarrativeScreenView : View
	{
		public Button ContinueButton;
		public List<GameObject> Panels;

		public readonly Signal NarrativeCompleteSignal = new Signal();

		private int CurrentPanel;

		protected override void Start()
		{
			base.Start();
			for (int i = 0; i < Panels.Count; i++)
			{
				Panels[i].SetActive(i == 0);
			}
			ContinueButton.onClick.AddListener(ShowNextPanel);
		}

		private void ShowNextPanel()
		{
			if (CurrentPanel + 1 >= Panels.Count)
			{
				ContinueButton.onClick.RemoveListener(ShowNextPanel);
				NarrativeCompleteSignal.Dispatch();
				return;
			}
			Panels[CurrentPanel].SetActive(false);
			CurrentPanel++;
			Panels[CurrentPanel].SetActive(true);
		}
	}
}
