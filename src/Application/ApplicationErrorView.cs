/*
 * Reports a fatal error message by writing it to the Unity console as an error.
 */
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Application
{
    public class ApplicationErrorView : View
    {
        public void ShowFatalError(string message)
        {
            Debug.LogError(message);
        }
    }
}
