/*
 * A named quest constraint that, unlike the effect variant, needs an IInjectionBinder to build its
 * EffectComparer.
 */
using BravoNor.Core.Data;
using BravoNor.Core.Utilities;
using UnityEngine;
using BravoNor.Core;
using BravoNor.Engine;
using strange.extensions.injector.api;

namespace BravoNor.Quests.QuestConstraints
{
    public interface GameStateConstraintData : QuestConstraintData
    {
        EffectComparer ToComparer(IInjectionBinder binder);
    }
}
