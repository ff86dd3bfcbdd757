/*
 * Creates the game UI by instantiating the GameView prefab at the constant path under the
 * context's root object. The returned view isn't kept.
 */
using BravoNor.Application;
using strange.extensions.context.api;
using UnityEngine;

namespace BravoNor.Game {
    public class InitializeGameViewCommand : TimedCommand {
        public const string GAME_UI_PREFAB_PATH = "Prefabs/UI/Game/GameUI";

        [Inject(ContextKeys.CONTEXT_VIEW)]
        public GameObject ContextView { private get; set; }

        [Inject]
        public ResourceInstantiator ResInstantiator { private get; set; }

        protected override void OnExecute() {
            ResInstantiator.InstantiatePrefab<GameView>(GAME_UI_PREFAB_PATH, ContextView);
        }
    }
}
