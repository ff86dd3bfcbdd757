using BravoNor.Application;
using BravoNor.Models;
using BravoNor.Progression;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Utilities
{
    public class DebugMenuMediator : Mediator
    {
    }
}
