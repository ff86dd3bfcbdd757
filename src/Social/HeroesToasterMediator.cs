/*
 * Extends the AntFarm toast mediator to play a chat sound when the toast registers and to ignore
 * the close button once the chat icon has been disabled.
 */
using AntFarm;
using BravoNor.Game;
using strange.extensions.signal.impl;
using UnityEngine.UI;

namespace BravoNor.Social
{
	public class HeroesToasterMediator : ToastViewMediator 
	{
        const string CHAT_SHOWN_SOUND_SIGNAL = "Play_ChatToast_Shown";

		[Inject]
		public DisableChatIconSignal DisableChatIconSignal { private get; set; }

        [Inject]
        public GenericSoundSignal GenericSoundSignal { private get; set; }

        /// <summary>
        /// Set by the signal and never cleared, so once it is true this toast ignores close clicks
        /// until it is removed.
        /// </summary>
        private bool DisabledChatIcon;

        public override void OnRegister()
		{
			base.OnRegister();
			this.DisableChatIconSignal.AddListener(OnChatIconDisabledCallback);
            this.GenericSoundSignal.Dispatch(Game.GenericSoundData.GetInstance(CHAT_SHOWN_SOUND_SIGNAL));
        }

		public override void OnRemove()
		{
			base.OnRemove();
			// Unsubscribes so a removed toast no longer reacts to the signal.
			this.DisableChatIconSignal.RemoveListener(OnChatIconDisabledCallback);
		}

		private void OnChatIconDisabledCallback()
		{
			this.DisabledChatIcon = true;
		}

		protected override void OnCloseButtonClicked()
		{
			if (this.DisabledChatIcon)
			{
				return;
			}

			base.OnCloseButtonClicked();
		}
	}
}
