/*
 * On register the mediator fills its own selection model through a signal, then sends the selected
 * faction to the view as a metadata string. Each faction button turns its string into a faction
 * and repeats that step, so the model and the player metadata stay in step. Setting an opponent
 * shows that friend's cached rank profile. Sending the challenge dispatches the model to be
 * committed. Every listener added in OnRegister is removed in OnRemove.
 */
using AntFarm;
using BravoNor.Engine;
using strange.extensions.mediation.impl;

namespace BravoNor.Social
{
    /// <summary>
    /// Fills the challenge's faction and deck from the player's last choices, sends the chosen
    /// faction as challenge metadata, and saves the choice once the challenge is sent.
    /// </summary>
    public class HeroesChallengeMenuMediator : Mediator
    {
        [Inject]
        public HeroesChallengeMenuView View { private get; set; }

        [Inject]
        public HeroesChallengeMetadataParser MetadataParser { private get; set; }

        [Inject]
        public IFriendsRankService FriendsRankService { private get; set; }

        [Inject]
        public InitializeChallengeMenuDeckSelectionModelFromGlobalStateSignal InitializeSelectionSignal { private get; set; }

        [Inject]
        public CommitChallengeMenuDeckSelectionSignal CommitSelectionSignal { private get; set; }

        private readonly HeroesChallengeMenuDeckSelectionModel SelectionModel = new HeroesChallengeMenuDeckSelectionModel();

        public override void OnRegister()
        {
            View.FactionSelectedSignal.AddListener(HandleFactionSelected);
            View.ChallengeMenuView.FriendSetSignal.AddListener(HandleOpponentSet);
            View.ChallengeMenuView.ChallengeSentSignal.AddListener(HandleChallengeSent);
            // This is dispatched before SelectFaction because Strange signals run their listeners
            // during Dispatch. The next line therefore reads the faction that the listener wrote
            // into the model, not the model's default.
            InitializeSelectionSignal.Dispatch(SelectionModel);
            SelectFaction(SelectionModel.SelectedFaction);
        }

        public override void OnRemove()
        {
            View.FactionSelectedSignal.RemoveListener(HandleFactionSelected);
            View.ChallengeMenuView.FriendSetSignal.RemoveListener(HandleOpponentSet);
            View.ChallengeMenuView.ChallengeSentSignal.RemoveListener(HandleChallengeSent);
        }

        /// <summary>
        /// The buttons send the metadata's faction strings ("P", "Z").
        /// </summary>
        private void HandleFactionSelected(string factionString)
        {
            // A temporary metadata object is used only to parse the button's string into a
            // faction.
            SelectFaction(new HeroesChallengeMetadata { FactionString = factionString }.GetFaction());
        }

        private void SelectFaction(FactionType faction)
        {
            SelectionModel.SelectedFaction = faction;
            // A new metadata object is built with only the faction set, so the string handed to
            // the view carries nothing else set here.
            HeroesChallengeMetadata metadata = new HeroesChallengeMetadata();
            metadata.SetFaction(faction);
            View.ChallengeMenuView.SetPlayerMetadata(MetadataParser.ParseToMetadataString(metadata));
        }

        private void HandleOpponentSet(FriendRecord opponent)
        {
            // A friend with no cached rank shows the default, unranked profile.
            View.OpponentProfile.SetProfileViewData(FriendsRankService.GetProfileData(opponent.PersonaId));
        }

        private void HandleChallengeSent()
        {
            // The commit happens only here, so closing the menu without sending a challenge
            // dispatches nothing.
            CommitSelectionSignal.Dispatch(SelectionModel);
        }
    }
}
