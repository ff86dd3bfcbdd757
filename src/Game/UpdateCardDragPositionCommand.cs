/*
 * Stores the injected drag position in the shared DragModel each time the command runs.
 */
using BravoNor.Application;
using UnityEngine;
using strange.extensions.command.impl;

namespace BravoNor.Game
{
    public class UpdateCardDragPositionCommand : HeroesCommand
    {
        [Inject] public Vector3 DragPosition { private get; set; }
        [Inject] public DragModel DragModel { private get; set; }

        public override void Execute()
        {
            DragModel.DragPosition = DragPosition;
        }
    }
}
