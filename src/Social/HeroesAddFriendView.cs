/*
 * View pairing the add-friend widget with the sound name played on invalid input.
 */
namespace BravoNor.Social
{
    using strange.extensions.mediation.impl;
    using AntFarm;

    public class HeroesAddFriendView : View
    {
        public AddFriendView AddFriendView;

        public string InvalidNameEnteredSoundSignal;
    }
}
