/*
 * Fills a debug menu with entries that open narrative prefabs as an overlay screen. Adventure
 * entries come from a fixed list of prefab names and are always added. Hero entries come from
 * HeroDataService and are added only when CheatsModel reports asset loading as available. Every
 * entry ends in ShowNarrative, which reconfigures the single injected NarrativeLoadableScreen and
 * overlays it. The screen is popped by name when its narrative completes.
 */
using BravoNor.Core.Services;
using BravoNor.Common;
using BravoNor.HeroReward;

namespace BravoNor.Utilities
{
    public class NarrativeDebugEntrySetBuilder : DebugEntrySetBuilder
    {
        [Inject]
        public ScreenLoader ScreenLoader
        {
            private get;
            set;
        }

        /// <summary>
        /// A single injected instance reused by every entry; each ShowNarrative call overwrites its
        /// prefab list, name, touch setting, config and completion handler.
        /// </summary>
        [Inject]
        public NarrativeLoadableScreen Screen
        {
            private get;
            set;
        }

        [Inject]
        public HeroDataService HeroDataService
        {
            private get;
            set;
        }

        [Inject]
        public CheatsModel CheatsModel
        {
            private get;
            set;
        }

        public NarrativeDebugEntrySetBuilder()
        {
        }

        /// <summary>
        /// Adventure entries are added before hero entries, and this is the order they are
        /// registered in the entry set.
        /// </summary>
        public void AddEntries(DebugMenuEntrySet entrySet)
        {
            AddAventureEntries (entrySet);
            AddHeroEntries(entrySet);
        }

        /// <summary>
        /// Nothing here checks the names against the assets, so every listed name gets an entry
        /// whether or not its prefab exists. Unlike hero entries, these do not depend on
        /// CheatsModel.
        /// </summary>
        private void AddAventureEntries(DebugMenuEntrySet entrySet)
        {
            // To Generate the below list run:
            //     find high-level/Assets/_HLAssets/Resources/Prefabs/UI/HeroNarratives/Adventure -name "*.prefab" | awk '{printf "            CreateAdventureNarrativeCheat(entrySet, \"%s\");\n", substr($1,  44, length($1) - 50)}'
            // then dump the output here.
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_BrainFreeze_Pg1");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_BrainFreeze_Pg2");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_BrainFreeze_Pg3");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Chompzilla_Pg1");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Chompzilla_Pg2");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Chompzilla_Pg3");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Citron_Pg1");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Citron_Pg2");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Citron_Pg3");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_ElectricBoogaloo_Page01_anim");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_ElectricBoogaloo_Page02_anim");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_ElectricBoogaloo_Page03_anim");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_GrassKnuckles_Pg1");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_GrassKnuckles_Pg2");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_GrassKnuckles_Pg3");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Greenshadow_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Greenshadow_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Greenshadow_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Immorticia_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Immorticia_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Immorticia_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Impfinity_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Impfinity_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Impfinity_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Neptuna_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Neptuna_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Neptuna_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_NightCap_Pg1");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_NightCap_Pg2");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_NightCap_Pg3");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Professor_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Professor_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Professor_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Rose_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Rose_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Rose_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Rustbolt_Page01_anim");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Rustbolt_Page02_anim");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Rustbolt_Page03_anim");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Smash_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Smash_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Smash_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_SolarFlare_Page01_anim_R001");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_SolarFlare_Page02_anim_R001");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_SolarFlare_Page03_anim_R001");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Spudow_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Spudow_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Spudow_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_SuperBrainz_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_SuperBrainz_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_SuperBrainz_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Torchwood_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Torchwood_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_Torchwood_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_WallKnight_Page01");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_WallKnight_Page02");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_WallKnight_Page03");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_ZMech_Pg1");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_ZMech_Pg2");
            CreateAdventureNarrativeCheat(entrySet, "PvZH_Adv_ZMech_Pg3");
        }

        /// <summary>
        /// Files the entry under the Adventure subtype, so "PvZH_Adv_Rose_Page01" gets the menu
        /// path Narrative/Adventure/PvZH_Adv_Rose_Page01.
        /// </summary>
        private void CreateAdventureNarrativeCheat(DebugMenuEntrySet entrySet, string narrativeName)
        {
            CreateNarrativeCheat(entrySet, "Adventure", narrativeName);
        }

        private void AddHeroEntries(DebugMenuEntrySet entrySet)
        {
            // When asset loading is unavailable, no hero entries are added at all.
            if(!CheatsModel.IsAssetLoadingAvailable())
            {
                return;
            }

            // Hero entries follow the order of the IDs returned here.
            var heroIds = HeroDataService.GetAllHeroIds();
            foreach(var heroId in heroIds)
            {
                // Exact, case-sensitive matches on these two IDs keep them out of the menu.
                if(heroId == "Penelopea" || heroId == "CptBrainz")
                {
                    // skip these heros
                    continue;
                }

                CreateHeroNarrativeCheat(entrySet, heroId);
            }
        }

        /// <summary>
        /// The hero ID itself serves as the narrative name, so the prefab path is
        /// Prefabs/UI/HeroNarratives/&lt;heroId&gt;.
        /// </summary>
        private void CreateHeroNarrativeCheat(DebugMenuEntrySet entrySet, string narrativeName)
        {
            CreateNarrativeCheat(entrySet, "Hero", narrativeName);
        }

        /// <summary>
        /// The lambda captures narrativeName for each call, so each entry opens its own prefab.
        /// Example: subtype Hero and ID X give the menu path Narrative/Hero/X and the prefab path
        /// Prefabs/UI/HeroNarratives/X.
        /// </summary>
        private void CreateNarrativeCheat(DebugMenuEntrySet entrySet, string cheatSubType, string narrativeName)
        {
            entrySet.AddActionEntry ("Narrative/"+cheatSubType+"/"+narrativeName, () => 
                {
                    ShowNarrative("Prefabs/UI/HeroNarratives/"+narrativeName);
                });
        }

        public void ShowNarrative(string prefabLocation)
        {
            // Clearing the list first leaves exactly one prefab path, so a narrative from an
            // earlier entry is not shown again.
            Screen.PrefabPaths.Clear();
            Screen.PrefabPaths.Add(prefabLocation);
            // This name must match the one given to PopScreenByName below, or completion would not
            // remove the overlay.
            Screen.Name = "ProgressionNarrative";
            Screen.EnableTouchScript = true;
            // AddOnce detaches the handler after it fires, so handlers from earlier shows do not
            // pile up on the shared screen's signal.
            Screen.OnNarrativeComplete.AddOnce(() => ScreenLoader.PopScreenByName("ProgressionNarrative"));
            // Only UseFade is set, and every other ScreenConfig setting keeps its default.
            Screen.ScreenConfig = new ScreenConfig()
            {
                UseFade = true,
            };

            // The screen is passed in as configured above, so every setting has to be in place
            // before this call.
            ScreenLoader.OverlayScreenAsync(Screen);
        }
    }
}
