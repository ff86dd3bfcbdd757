/*
 * A container view that owns the quest step buttons for one hero chain. The public PopulatePanel
 * only records NumQuests and CurrentQuestNumber. The internal PopulatePanel then destroys the
 * existing buttons and asks the configurator given to Init to build new ones from those counts. So
 * Init must run before the internal PopulatePanel, and the counts should be set before it.
 */
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Quests.HeroQuest
{
	public class HeroQuestProgressButtonPanel : View
	{
		private HeroQuestProgressQuestSelectionButtonConfigurator ButtonConfigurator;

		private readonly List<HeroQuestProgressQuestSelectionButton> QuestButtons = new List<HeroQuestProgressQuestSelectionButton>();

		/// <summary>
		/// Indexes the buttons in the order Add received them, which is their Index order when the
		/// configurator builds them.
		/// </summary>
		public HeroQuestProgressQuestSelectionButton this[int index]
		{
			get
			{
				return QuestButtons[index];
			}
		}

		public int NumQuests { get; private set; }

		public int CurrentQuestNumber { get; private set; }

		public void Init(HeroQuestProgressQuestSelectionButtonConfigurator buttonConfigurator)
		{
			ButtonConfigurator = buttonConfigurator;
		}

		public void Add(HeroQuestProgressQuestSelectionButton button)
		{
			QuestButtons.Add(button);
		}

		public void PopulatePanel(int numQuests, int currentQuestNumber)
		{
			NumQuests = numQuests;
			CurrentQuestNumber = currentQuestNumber;
		}

		internal void PopulatePanel()
		{
			Clear();
			ButtonConfigurator.ConfigPanel(this);
		}

		/// <summary>
		/// Destroys each button's GameObject, skipping entries Unity already reports as destroyed,
		/// then empties the list so later indexing starts fresh.
		/// </summary>
		public void Clear()
		{
			for (int i = 0; i < QuestButtons.Count; i++)
			{
				HeroQuestProgressQuestSelectionButton heroQuestProgressQuestSelectionButton = QuestButtons[i];
				if (heroQuestProgressQuestSelectionButton == null || heroQuestProgressQuestSelectionButton.gameObject == null)
				{
					continue;
				}

				Destroy(heroQuestProgressQuestSelectionButton.gameObject);
			}

			QuestButtons.Clear();
		}
	}
}
