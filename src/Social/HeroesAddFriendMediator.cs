/*
 * Mediator that plays the view's configured sound when the add-friend widget reports an invalid
 * friend. It wraps the sound name in GenericSoundData and dispatches GenericSoundSignal. The
 * listener is removed again in OnRemove.
 */
namespace BravoNor.Social
{
    using strange.extensions.mediation.impl;
    using Game;
    using AntFarm;

    public class HeroesAddFriendMediator : Mediator
    {
        [Inject]
        public HeroesAddFriendView View { get; set; }

        [Inject]
        public GenericSoundSignal GenericSoundSignal { get; set; }

        public override void OnRegister()
        {
            View.AddFriendView.OnInvalidFriendAddedSignal.AddListener(HandleInvalidNameEntered);
        }

        public override void OnRemove()
        {
            View.AddFriendView.OnInvalidFriendAddedSignal.RemoveListener(HandleInvalidNameEntered);
        }

        private void HandleInvalidNameEntered()
        {
            this.GenericSoundSignal.Dispatch(GenericSoundData.GetInstance(this.View.InvalidNameEnteredSoundSignal));
        }
    }
}
