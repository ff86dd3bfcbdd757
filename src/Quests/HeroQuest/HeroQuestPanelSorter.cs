/*
 * Orders hero quest panels and then mirrors that order in the scene hierarchy. The list is sorted
 * by chain status (in progress, complete, locked), then for in-progress panels by IsNew, then by
 * faction, and finally by hero name. After sorting, each panel's sibling index is set to its list
 * position so the on-screen layout follows the sort.
 */
using System;
using System.Collections.Generic;
using BravoNor.Quests;
using UnityEngine;

namespace BravoNor.Quests.HeroQuest
{
    internal class HeroQuestPanelSorter : IComparer<HeroQuestPanelView>
    {
        public void Sort(List<HeroQuestPanelView> panels)
        {
            // Sorting the list must come before SortList, because sibling indices are assigned
            // from list positions.
            panels.Sort(this);
            SortList(panels);
        }

        public int Compare(HeroQuestPanelView x, HeroQuestPanelView y)
        {
            int xStatusOrder = GetQuestChainStatusOrder(x.ChainProgressStatus);
            int yStatusOrder = GetQuestChainStatusOrder(y.ChainProgressStatus);
            int statusOrder = xStatusOrder.CompareTo(yStatusOrder);
            if (statusOrder != 0)
            {
                return statusOrder;
            }

            // Both panels have the same status rank here, so checking x alone is enough. IsNew
            // sorts false before true, so panels that are not new come first.
            if (x.ChainProgressStatus == QuestChainStatus.InProgress)
            {
                int newOrder = x.IsNew.CompareTo(y.IsNew);
                if (newOrder != 0)
                {
                    return newOrder;
                }
            }

            int factionOrder = x.Faction.CompareTo(y.Faction);
            if (factionOrder != 0)
            {
                return factionOrder;
            }

            // The ordinal comparison reads each panel's HeroName, which is the label's current
            // text, so panels must have their data set before sorting.
            return string.Compare(x.HeroName, y.HeroName, StringComparison.Ordinal);
        }

        private void SortList(IList<HeroQuestPanelView> panels)
        {
            for (int i = 0; i < panels.Count; i++)
            {
                HeroQuestPanelView heroQuestPanelView = panels[i];
                heroQuestPanelView.transform.SetSiblingIndex(i);
            }
        }

        private int GetQuestChainStatusOrder(QuestChainStatus status)
        {
            switch (status)
            {
                case QuestChainStatus.InProgress:
                    return 0;
                case QuestChainStatus.Complete:
                    return 1;
                case QuestChainStatus.Locked:
                    return 2;
                default:
                    // Any status other than the three listed makes Compare, and so Sort, throw.
                    throw new ArgumentOutOfRangeException("status", status, null);
            }
        }
    }
}
