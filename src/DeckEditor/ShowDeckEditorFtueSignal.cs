/*
 * The signal carries a PlantFtueProgress value. The command picks one of three tutorial script
 * resources for that value and stores an instance on the injected FTUE data provider, together
 * with a default deck name. It then opens the deck editor with a config that names the FTUE
 * controller type and hides the HUD buttons.
 */
using BravoNor.Application;
using BravoNor.Decks;
using BravoNor.DeckEditor.Ftue;
using BravoNor.Progression;
using BravoNor.UI.DeckEditor;

namespace BravoNor.DeckEditor
{
    public class ShowDeckEditorFtueSignal : strange.extensions.signal.impl.Signal<PlantFtueProgress>
    {
    }

    public class ShowDeckEditorFtueCommand : HeroesCommand
    {
        [Inject] public PlantFtueProgress PlantFtueProgress { private get; set; }
        [Inject] public ShowDeckEditorSignal ShowDeckEditorSignal { private get; set; }
        [Inject] public PlayerDeckProvider PlayerDeckProvider { private get; set; }
        [Inject] public FtueDeckEditorDataProvider FtueDeckEditorDataProvider { private get; set; }
        [Inject] public ResourceLoader ResourceLoader { private get; set; }

        public override void Execute()
        {
            // Script must be assigned before the next line, because the deck name uses
            // Script.HeroId. The controller later reads this same provider through the config.
            FtueDeckEditorDataProvider.Script = GetScriptForProgression(PlantFtueProgress);
            FtueDeckEditorDataProvider.DeckName = PlayerDeckProvider.GetDefaultDeckName(FtueDeckEditorDataProvider.Script.HeroId, 1);

            // Setting DeckEditorControllerType is what makes the editor run the scripted tutorial
            // controller with this provider.
            var config = new CardScreenConfig
            {
                HeroId = FtueDeckEditorDataProvider.Script.HeroId,
                DeckEditorControllerType = typeof (DeckEditorFtueFromScriptController),
                DeckEditorDataProvider = FtueDeckEditorDataProvider,
                HideHudButtons = true
            };
            ShowDeckEditorSignal.Dispatch(config, false);
        }

        private DeckEditorFtueScript GetScriptForProgression(PlantFtueProgress progress)
        {
            // Any progress value other than the three deck-builder tutorial values leaves the path
            // empty.
            string scriptPath = string.Empty;
            switch (progress)
            {
                case PlantFtueProgress.InDeckbuilderTutorial1:
                    scriptPath = "DeckEditor/DeckEditorFtue1Script";
                    break;
                case PlantFtueProgress.InDeckbuilderTutorial2:
                    scriptPath = "DeckEditor/DeckEditorFtue2Script";
                    break;
                case PlantFtueProgress.InDeckbuilderTutorial3:
                    scriptPath = "DeckEditor/DeckEditorFtue3Script";
                    break;
            }

            return ResourceLoader.LoadResource<DeckEditorFtueScript>(scriptPath).GetInstance();
        }
    }
}
