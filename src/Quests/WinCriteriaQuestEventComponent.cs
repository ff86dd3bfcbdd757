/*
 * Converts the win criteria set in the inspector (game type, faction, hero id, win count and
 * colours) into a WinCriteriaQuestEventConfig with a WinLoss record trigger of type
 * TransientModel.
 */
using System;
using System.Collections.Generic;
using BravoNor.Core.Data;
using BravoNor.Engine;
using UnityEngine;
using BravoNor.Engine.Records;
using BravoNor.Engine.Components;

namespace BravoNor.Quests
{
    [AddComponentMenu("Quest - Win Criteria")]
    public class WinCriteriaQuestEventComponent : QuestEventDataComponent
    {
        public int Wins;

        public GameType GameType;

        /// <summary>
        /// A newly added component starts with All, which matches either faction.
        /// </summary>
        public FactionType Faction = FactionType.All;

        public System.String HeroId = String.Empty;

        public List<Engine.Components.CardColor> Colors;

        public override QuestEventConfig ToQuestEventConfig()
        {
            var config = new WinCriteriaQuestEventConfig
            {
                GameType = GameType,
                Faction = Faction,
                HeroId = HeroId,
                Wins = Wins
            };

            // The listed colours are merged by adding their integer values, starting from 0:
            // entries valued 1 and 4 give the config a Color of 5, and an empty list leaves 0.
            CardColor color = 0;
            foreach (var c in Colors)
            {
                color = (CardColor)((int)color + (int)c);
            }

            config.Color = color;
            // The trigger fields are set on the object from GetTriggerConfig after the initializer
            // has run.
            config.GetTriggerConfig().RecordType = RecordType.WinLoss;
            config.GetTriggerConfig().Type = GameEventTriggerType.TransientModel;
            return config;
        }
    }
}
