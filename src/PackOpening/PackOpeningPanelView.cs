using System.Collections.Generic;
using BravoNor.Engine.Data;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.PackOpening
{
    /// <summary>
    /// Shows what one opened pack held, a name per line, in its own text.
    /// </summary>
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class PackOpeningPanelView : View
    {
        public readonly Signal<UnopenedBoosterPack> PackSetSignal = new Signal<UnopenedBoosterPack>();

        public void SetPack(UnopenedBoosterPack pack)
        {
            PackSetSignal.Dispatch(pack);
        }

        public void ShowContents(IList<string> names)
        {
            GetComponent<TextMeshProUGUI>().text = string.Join("\n", names);
        }
    }
}
