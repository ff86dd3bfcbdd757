using System;
using strange.extensions.injector.api;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// Builds card views from a card id: the pieces load side by side and the callback gets the
    /// assembled view. The returned request cancels the build.
    /// </summary>
    public class CardViewFactory
    {
        [Inject]
        public IInjector Injector { private get; set; }

        public ResourceLoadRequest CreateCardAsync(int cardGuid, CardViewConfiguration config, Action<CardView> onCreated, GameObject parent = null)
        {
            var task = new CardAssetsTask();
            Injector.Inject(task);
            task.Configure(config, cardGuid, parent);
            task.CompleteSignal.AddOnce(onCreated);
            return task.Start();
        }
    }
}
