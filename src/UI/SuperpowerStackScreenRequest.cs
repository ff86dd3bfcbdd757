/*
 * Loads the superpower stack prefab and, once it is instantiated, passes the view its data and
 * injected services. The order of calls matters: InitializeView creates the entry views that
 * InitializeLocStrings fills with text.
 */
using BravoNor.Common;
using BravoNor.Core.Utilities;
using BravoNor.Utilities;
using UnityEngine;

namespace BravoNor.UI
{
    public class SuperpowerStackScreenRequest : PrefabListLoadableScreen
    {
        public SuperpowerStackViewData Data;
        [Inject] public CardDataProvider CardDataProvider { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }
        [Inject] public CardInspection.KeywordAbilityInfoProvider KeywordAbilityInfoProvider { private get; set; }
        [Inject] public GameObjectInstantiator GameObjectInstantiator { private get; set; }

        protected override void PrefabInstantiated(string prefabPath, GameObject instantiatedObject)
        {
            SuperpowerStackView view = instantiatedObject.GetComponent<SuperpowerStackView>();
            view.InitializeView(Data, KeywordAbilityInfoProvider, GameObjectInstantiator, CardDataProvider);
            // Must follow InitializeView, because this reads the info views that InitializeView
            // creates.
            view.InitializeLocStrings(LocalizationMapper, CardDataProvider);
        }
    }
}
