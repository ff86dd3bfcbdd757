using BravoNor.Core.Data;
using strange.extensions.signal.impl;
using UnityEngine;

namespace BravoNor.Game
{
    /// <summary>
    /// A tutorial message on the board. Its complete signal fires once it has been hidden.
    /// </summary>
    public interface FTUEMessageView
    {
        void Show(float minimumShowSeconds);

        void Hide();

        void SetNarrator(MessageNarrator narrator);

        void SetPosition(float x, float y);

        Signal GetCompleteSignal();

        GameObject GetGameObject();
    }
}
