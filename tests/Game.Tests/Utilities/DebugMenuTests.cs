using System.Linq;
using BravoNor.Application;
using BravoNor.Utilities;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Utilities
{
    [Collection("Engine")]
    public class DebugMenuTests
    {
        private class MenuContext : MVCSContext
        {
            public MenuContext(MonoBehaviour view) : base(view) { }

            protected override void mapBindings()
            {
                injectionBinder.Bind<DefineReader>().ToSingleton();
            }
        }

        private static Button Item(GameObject root, string itemName)
        {
            return root.GetComponentsInChildren<Button>(true).Single(b => b.name == "Menu Item: " + itemName);
        }

        private static bool HasLevel(GameObject root, string levelName)
        {
            return root.GetComponentsInChildren<Transform>(true).Any(t => t.gameObject != null && t.name == "Menu Level: " + levelName);
        }

        [Fact]
        public void SelectingAnotherItemClosesTheOpenSubMenuAndRunsThatItemsAction()
        {
            bool? loggingVerbose = null;
            var entrySet = new DebugMenuEntrySet();
            entrySet.AddToggleEntry("PVP/Verbose", false, value => loggingVerbose = value);
            entrySet.AddInfoEntry("Game/Turn: 3");
            var tree = new DebugEntryNode { Name = "Root" };
            var pvp = new DebugEntryNode(tree) { Name = "PVP" };
            var verbose = entrySet.Entries[0].Value;
            verbose.Name = "Verbose";
            tree.Children.Add(pvp);
            tree.Children.Add(verbose);
            var game = new DebugEntryNode(tree) { Name = "Game" };
            var turn = entrySet.Entries[1].Value;
            turn.Name = "Turn: 3";
            game.Children.Add(turn);
            tree.Children.Add(game);

            var root = new GameObject("Root");
            var contextView = root.AddComponent<ContextView>();
            contextView.context = new MenuContext(contextView);
            var menu = new GameObject("Debug").AddComponent<DebugMenuComponent>();
            menu.transform.SetParent(root.transform);
            try
            {
                menu.ShowMenu(tree);
                Item(root, "Game").onClick.Invoke();
                Assert.True(HasLevel(root, "Game"));

                Item(root, "Verbose").onClick.Invoke();
                EngineLoop.RunFrame();

                Assert.False(HasLevel(root, "Game"));
                Assert.True(loggingVerbose);
                Assert.Equal("Verbose: True", Item(root, "Verbose").GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
            }
            finally
            {
                Object.DestroyImmediate(root);
            }
        }
    }
}
