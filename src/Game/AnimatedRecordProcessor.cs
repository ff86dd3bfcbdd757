/*
 * Subclasses override ProcessRecord and build on the protected helpers, which wrap board work in
 * animations from the injected factory and add them to the injected queue instead of acting at
 * once. QueueChange wraps any action in a callback animation, QueueDelay adds a pause, and
 * QueueCreateCardView builds a card view and hands it to a callback. The lookup helpers read
 * entity ids from the record and resolve them through the board views, the view mapper or the game
 * and entity models.
 */
using System;
using BravoNor.Core.Utilities;
using BravoNor.Engine;
using BravoNor.Engine.Animations;
using BravoNor.Engine.Records;

namespace BravoNor.Game
{
    /// <summary>
    /// Base of the record processors that show a record on the board: each queues the board
    /// change as an animation, so the board follows the history in order.
    /// </summary>
    public abstract class AnimatedRecordProcessor
    {
        [Inject]
        public EffectAnimationFactory AnimationFactory { protected get; set; }

        [Inject]
        public EffectAnimationQueue AnimationQueue { protected get; set; }

        [Inject]
        public BoardViewLookup BoardViews { protected get; set; }

        [Inject]
        public GameModel GameModel { protected get; set; }

        [Inject]
        public EntityModel EntityModel { protected get; set; }

        [Inject]
        public EntityViewMapper ViewMapper { protected get; set; }

        [Inject]
        public ObjectLifecycleManager Destroyer { protected get; set; }

        public abstract void ProcessRecord(DataBagRecord record);

        /// <summary>
        /// The action runs only when the queue reaches this callback animation, after the
        /// animations queued before it, so the change lands in history order rather than when the
        /// record is processed.
        /// </summary>
        protected void QueueChange(Action change)
        {
            var animation = AnimationFactory.CreateEffectAnimation<CallbackEffectAnimation>();
            animation.Callback = change;
            AnimationQueue.AddAnimation(animation);
        }

        /// <summary>
        /// The delay holds back only the animations queued after it; those already queued ahead of
        /// it are unaffected.
        /// </summary>
        protected void QueueDelay(float seconds)
        {
            var delay = AnimationFactory.CreateEffectAnimation<DelayEffectAnimation>();
            delay.Seconds = seconds;
            AnimationQueue.AddAnimation(delay);
        }

        protected CardView GetCardView(DataBagRecord record, RecordKey key)
        {
            return BoardViews.GetCardView(record.GetEntityId(key));
        }

        protected PlayerView GetPlayerView(DataBagRecord record)
        {
            return BoardViews.GetPlayerView(record.GetEntityId(RecordKey.PlayerID));
        }

        /// <summary>
        /// The card's view leaves the match: no longer mapped to its entity, and destroyed.
        /// </summary>
        protected void DestroyCardView(int cardEntityId, CardView card)
        {
            ViewMapper.UnmapView(cardEntityId);
            Destroyer.Destroy(card.GetGameObject());
        }

        protected HandView GetHand(int playerEntityId)
        {
            // Any player id other than the local player's resolves to the opponent's hand, so an
            // unknown id also gets OpponentHand.
            return GameModel.IsLocalPlayer(playerEntityId) ? (HandView)BoardViews.GameView.LocalHand : BoardViews.GameView.OpponentHand;
        }

        /// <summary>
        /// Returns false both for an id with no entity and for a card of any other faction.
        /// </summary>
        protected bool IsPlantCard(int cardEntityId)
        {
            Entity card = EntityModel.GetEntityById(cardEntityId);
            return card != null && card.GetFaction() == FactionType.Plants;
        }

        /// <summary>
        /// The entity id and card guid are read from the record now, at queue time, but the view is
        /// built and onCreated called only when the animation runs.
        /// </summary>
        protected void QueueCreateCardView(DataBagRecord record, RecordKey cardKey, CardViewConfiguration configuration, Action<CardView> onCreated)
        {
            var create = AnimationFactory.CreateEffectAnimation<CreateCardViewAnimation>();
            create.CardEntityId = record.GetEntityId(cardKey);
            create.CardGuid = record.GetInt(RecordKey.CardGuid);
            create.Configuration = configuration;
            create.Parent = BoardViews.GameView.gameObject;
            create.OnCreated = onCreated;
            AnimationQueue.AddAnimation(create);
        }

        /// <summary>
        /// The record's card (TargetID) joins its player's hand: face up in the local hand, as a
        /// card back in the opponent's.
        /// </summary>
        protected void QueueCreateCardInHand(DataBagRecord record)
        {
            int playerId = record.GetEntityId(RecordKey.PlayerID);
            CardViewConfiguration configuration = GameModel.IsLocalPlayer(playerId) ? CardViewConfigurations.FaceUp() : CardViewConfigurations.FaceDown();
            // The hand is looked up inside the callback, once the view exists, rather than when
            // the animation is queued.
            QueueCreateCardView(record, RecordKey.TargetID, configuration, card => GetHand(playerId).AddCard(card));
        }
    }
}
