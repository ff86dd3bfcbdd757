/*
 * Confirmation screen view whose Awake binds the yes and no buttons to their signals after
 * base.Awake. The close-button signal the mediator also uses is inherited, not declared here.
 */
using AntFarm;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace BravoNor.Social
{
    public class ConfirmMinimizeAppView : ScreenView
    {
        public Button YesButton;
        public Button NoButton;
        
        public Signal OnYesPressedSignal = new Signal();
        public Signal OnNoPressedSignal = new Signal();

        protected override void Awake()
        {
            base.Awake();
            
            ViewUtils.BindSignalToButton(YesButton, OnYesPressedSignal);
            ViewUtils.BindSignalToButton(NoButton, OnNoPressedSignal);
        }
    }
}
