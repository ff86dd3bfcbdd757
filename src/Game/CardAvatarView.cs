/*
 * Drives a card avatar's Animator and routes its animation events. On Awake the component caches
 * its sibling components, registers an idle-state entry handler, and collects effect factories,
 * persistent visual factories, event listeners and animation factories. The effect factories and
 * the buff factory form the precache list. Every trigger goes through SetTrigger, which sets the
 * idle speed parameter and then either fires the trigger at once or hands it to the music sync
 * component for timing. Event ids are sent to the first matching effect factory through
 * AnimationEventSignal and to every event listener.
 */
using BravoNor.Common;
using UnityEngine;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using System;
using System.Collections.Generic;

namespace BravoNor.Game
{
	/// <summary>
	/// Payload of AnimationEventSignal. TriggerAnimation sends it with EventId 0, while
	/// factory-driven events carry the factory's id.
	/// </summary>
	public class AnimationEventData
	{
		public AnimationEventType EventType;
		public int EventId;
		public bool ApplyTargetReaction;
	}

	[RequireComponent(typeof(AnimationRepeater), typeof(Animator), typeof(Colorizer))]
	[RequireComponent(typeof(StateMachineBehaviourListener))]
	public class CardAvatarViewComponent : strange.extensions.mediation.impl.View, CardAvatarView, PrecacheableResource
	{
		private const float MIDDLE_SCREEN_X = 0;
		private const float MIDDLE_SCREEN_Y = 0;
		/// <summary>
		/// World y anchors for one-time effects: 4 on the opponent's side and -2 on the local side.
		/// AnchorYPosition chooses between them.
		/// </summary>
		private const float OPPONENT_SIDE_Y_ANCHOR = 4;
		private const float LOCAL_SIDE_Y_ANCHOR = -2;
		/// <summary>
		/// Modifier key used by SetAttackSpeed. It is separate from the "MusicSynch" modifier that
		/// SetTrigger resets.
		/// </summary>
		private const string ATTACK_SPEED_MODIFIER_KEY = "AttackSpeed";
		private const int ANIMATOR_LAYER_INDEX = 0;

		readonly Signal<AnimationEventData> AnimationEventSignal = new Signal<AnimationEventData>();

		public bool UsesBidirectionalAbility;
		public OneTimeEffectAnchorTypeX OneTimeEffectAnchorX;
		public OneTimeEffectAnchorTypeY OneTimeEffectAnchorY;

		Animator Animator;
		StateMachineBehaviourListener StateChangeListener;
		List<CardAvatarAnimationEventListener> AnimationEventListeners;
		List<EffectVisualFactory> EffectFactories;
		List<PersistentVisualFactory> PersistentVisualFactories;
		AttackAnimationFactory AttackAnimationFactory;
		BuffAnimationFactory BuffAnimationFactory;
		RemoveGrantAbilityAnimationFactory RemoveGrantAbilityAnimationFactory;
		Colorizer Colorizer;
		MusicSynchComponent MusicSynchComponent;
		AnimatorSpeedController AnimatorSpeedController;

		/// <summary>
		/// Filled at runtime by CardAvatarAssetTask with the loaded path, so it is not saved with
		/// the prefab.
		/// </summary>
		[NonSerialized]
		public string PrefabPath;

		/// <summary>
		/// Filled during Awake, so Precache must run after Awake.
		/// </summary>
		private readonly List<PrecacheableResource> PrecacheableResources = new List<PrecacheableResource>();
		private int PrecacheCount;
		/// <summary>
		/// Remembered so the speed can be reapplied whenever the idle state is entered or
		/// triggered.
		/// </summary>
		private float DesiredIdleSpeed = 1f;

		protected override void Awake()
		{
			base.Awake();

			Colorizer = GetComponent<Colorizer>();
			MusicSynchComponent = GetComponent<MusicSynchComponent>();
			AnimatorSpeedController = this.GetComponentOrDefault<AnimatorSpeedController>();

			SetupAnimatorEventListeners();
			SetupEffectVisualFactories();
			SetupAnimationFactories();
		}

		private void SetupAnimatorEventListeners()
		{
			Animator = GetComponent<Animator>();
			StateChangeListener = GetComponent<StateMachineBehaviourListener>();
			StateChangeListener.SetAnimator(Animator);
			// Reapplies the desired idle speed every time the animator enters idle. This covers
			// speeds requested while the avatar was in another state.
			StateChangeListener.RegisterEnterAction(AnimatorStates.IdleState.Id, HandleEnterIdleState);
			AnimationEventListeners = new List<CardAvatarAnimationEventListener>(GetComponents<CardAvatarAnimationEventListener>());
		}

		private void SetupEffectVisualFactories()
		{
			this.GetComponentOrDefault<HealEffectVisualFactory, HealEffectVisualFactory>();

			EffectFactories = new List<EffectVisualFactory>(GetComponents<EffectVisualFactory>());
			foreach (EffectVisualFactory factory in EffectFactories)
			{
				// Every effect factory is precached. Of the animation factories, only the buff
				// factory is, added below.
				PrecacheableResources.Add(factory);
			}

			PersistentVisualFactories = new List<PersistentVisualFactory>(GetComponents<PersistentVisualFactory>());
		}

		private void SetupAnimationFactories()
		{
			BuffAnimationFactory   = this.GetComponentOrDefault<BuffAnimationFactory, BuffComponent>();
			AttackAnimationFactory = this.GetComponentOrDefault<AttackAnimationFactory, AttackComponent>();
			RemoveGrantAbilityAnimationFactory = this.GetComponentOrDefault<RemoveGrantAbilityAnimationFactory, NullRemoveGrantAbilityAnimationFactory>();
			PrecacheableResources.Add(BuffAnimationFactory);
		}

		/// <summary>
		/// The count is set before any callback can fire, so callbacks raised synchronously inside
		/// the loop still count down from the full total. Each callback decrements it, and onCached
		/// runs when it reaches zero. For example, with 3 effect factories plus the buff factory,
		/// onCached runs after the 4th callback.
		/// </summary>
		public void Precache(ResourceCache cache, System.Action onCached)
		{
			PrecacheCount = PrecacheableResources.Count;

			foreach (PrecacheableResource resource in PrecacheableResources)
			{
				resource.Precache(cache, () => HandleResourceCached(onCached));
			}
		}

		private void HandleResourceCached(System.Action onAllCached)
		{
			PrecacheCount--;
			if (PrecacheCount == 0)
			{
				onAllCached();
			}
		}

		public void ResetState()
		{
			foreach (CardAvatarAnimationEventListener listener in AnimationEventListeners)
			{
				listener.ResetState();
			}
		}

		public void HandlePlayedToBoard()
		{
			SetTrigger(AnimatorParameters.EnterTrigger);
		}

		public void TurnIntoLane()
		{
			SetTrigger(AnimatorParameters.TurnIntoLaneTrigger);
		}

		public void PlayIdle()
		{
			SetTrigger(AnimatorParameters.IdleTrigger);
		}

		public void TakeDamage()
		{
			SetTrigger(AnimatorParameters.DamagedTrigger);
		}

		public void Die()
		{
			SetTrigger(AnimatorParameters.DieTrigger);
		}

		public void Hide()
		{
			SetTrigger(AnimatorParameters.HiddenTrigger);
		}

		public void ShowForInspection()
		{
			SetTrigger(AnimatorParameters.InspectTrigger);
		}

		/// <summary>
		/// The speed is stored every time but applied at once only when the avatar is settled in
		/// idle. Otherwise HandleEnterIdleState or the next Idle trigger applies it.
		/// </summary>
		public void SetIdleSpeed(float speed)
		{
			DesiredIdleSpeed = speed;
			bool shouldSetIdleSpeed = ShouldSetIdleSpeed();
			if (shouldSetIdleSpeed)
			{
				UpdateIdleSpeedAnimatorParameter(speed);
			}
		}

		private bool ShouldSetIdleSpeed()
		{
			AnimatorStateInfo currentState = Animator.GetCurrentAnimatorStateInfo(ANIMATOR_LAYER_INDEX);
			bool isAtIdleState = currentState.shortNameHash == AnimatorStates.IdleState.Id;
			// A transition counts as not idle, because the animator may be leaving the idle state.
			bool isTransitioningAway = Animator.IsInTransition(ANIMATOR_LAYER_INDEX);
			return isAtIdleState && !isTransitioningAway;
		}

		public void SetAttackSpeed(float speed)
		{
			AnimatorSpeedController.SetModifier(ATTACK_SPEED_MODIFIER_KEY, speed);
		}

		private void UpdateIdleSpeedAnimatorParameter(float speed)
		{
			Animator.SetFloat(AnimatorParameters.IdleSpeed.Id, speed);
		}

		/// <summary>
		/// Only axes whose anchor type matches a case are moved. Any other anchor type keeps the
		/// current position on that axis.
		/// </summary>
		public void PositionAsOneTimeEffect(bool isLocalPlayerPlants)
		{
			AnchorXPosition(OneTimeEffectAnchorX);
			AnchorYPosition(OneTimeEffectAnchorY, isLocalPlayerPlants);
		}
		
		public bool IsBidirectionAbilityAnimation()
		{
			return UsesBidirectionalAbility;
		}
		
		private void AnchorXPosition(OneTimeEffectAnchorTypeX anchorType)
		{
			switch(anchorType)
			{
				case OneTimeEffectAnchorTypeX.MiddleScreenPosition:
					transform.position = new Vector3(MIDDLE_SCREEN_X, transform.position.y, transform.position.z);
					break;
			}
		}

		/// <summary>
		/// For example, PlantSide with isLocalPlayerPlants true gives y = -2, and with it false
		/// gives y = 4. ZombieSide gives the opposite values.
		/// </summary>
		private void AnchorYPosition(OneTimeEffectAnchorTypeY anchorType, bool isLocalPlayerPlants)
		{
			switch(anchorType)
			{
				case OneTimeEffectAnchorTypeY.MiddleScreenPosition:
					transform.position = new Vector3(transform.position.x, MIDDLE_SCREEN_Y, transform.position.z);
					break;
				case OneTimeEffectAnchorTypeY.PlantSide:
					float plantSideYPosition = isLocalPlayerPlants ? LOCAL_SIDE_Y_ANCHOR : OPPONENT_SIDE_Y_ANCHOR;
					transform.position = new Vector3(transform.position.x, plantSideYPosition, transform.position.z);
					break;
				case OneTimeEffectAnchorTypeY.ZombieSide:
					float zombieSideYPosition = isLocalPlayerPlants ? OPPONENT_SIDE_Y_ANCHOR : LOCAL_SIDE_Y_ANCHOR;
					transform.position = new Vector3(transform.position.x, zombieSideYPosition, transform.position.z);
					break;
			}
		}

		public Signal<AnimationEventData> GetAnimationEventSignal()
		{
			return AnimationEventSignal;
		}

		public AttackAnimationFactory GetAttackAnimationFactory()
		{
			return AttackAnimationFactory;
		}

		public BuffAnimationFactory GetBuffAnimationFactory()
		{
			return BuffAnimationFactory;
		}

		public RemoveGrantAbilityAnimationFactory GetRemoveGrantAbilityAnimationFactory()
		{
			return RemoveGrantAbilityAnimationFactory;
		}
		
		public GameObject GetGameObject()
		{
			return gameObject;
		}

		public Animator GetAnimator()
		{
			return Animator;
		}

		public StateMachineBehaviourListener GetStateChangeListener()
		{
			return StateChangeListener;
		}

		/// <summary>
		/// Does not consult the factories. It dispatches a generic event with id 0 and target
		/// reaction enabled.
		/// </summary>
		public void TriggerAnimation(AnimationEventType type)
		{
			var data = new AnimationEventData
			{
				EventType = type,
				EventId = 0,
				ApplyTargetReaction = true
			};
			AnimationEventSignal.Dispatch(data);
		}

		/// <summary>
		/// The first factory with this id raises a signal, and every listener then receives the id
		/// whether or not a factory matched.
		/// </summary>
		public void TriggerAnimationForSpecificEvent(int eventId)
		{
			NotifyRelevantEffectVisuals(eventId);
			NotifyRelevantComponents(eventId);
		}

		private void NotifyRelevantEffectVisuals(int eventId)
		{
			foreach (var factory in EffectFactories)
			{
				if (factory.EventId == eventId)
				{
					var data = new AnimationEventData
					{
						EventType = factory.EventType,
						EventId = eventId,
						ApplyTargetReaction = factory.ApplyTargetReaction
					};
					AnimationEventSignal.Dispatch(data);
					// Stops after the first match, so at most one signal is sent per event id. If
					// nothing matches, nothing is sent.
					return;
				}
			}
		}

		private void NotifyRelevantComponents(int eventId)
		{
			foreach (var listener in AnimationEventListeners)
			{
				listener.HandleEvent(eventId);
			}
		}

		public int GetEventIdForRequiredEvent(AnimationEventType type)
		{
			foreach (var factory in EffectFactories)
			{
				if (factory.EventType == type)
				{
					return factory.EventId;
				}
			}
			// Returns 0 when no factory has this type, the same id that TriggerAnimation uses.
			return 0;
		}

		public EffectVisualFactory GetEffectVisualFactory(AnimationEventType type, int eventId)
		{
			foreach (var factory in EffectFactories)
			{
				if (factory.EventType == type && factory.EventId == eventId)
				{
					return factory;
				}
			}
			return null;
		}

		public PersistentVisualFactory GetPersistentVisualFactory(AnimationEventType type, int eventId)
		{
			foreach (var factory in PersistentVisualFactories)
			{
				if (factory.EventType == type && factory.EventId == eventId)
				{
					return factory;
				}
			}
			return null;
		}

		public Colorizer GetColorizer()
		{
			return Colorizer;
		}

		public string GetPrefabPath()
		{
			return PrefabPath;
		}

		public bool Overlaps(Vector2 point)
		{
			// Always false: the avatar takes no part in point hit-testing.
			return false;
		}

		public void SetTrigger(AnimationParameter parameter)
		{
			// Compares by reference with the IdleTrigger instance. Any other trigger resets the
			// idle speed parameter to 1 so non-idle states play at normal speed.
			if (ReferenceEquals(parameter, AnimatorParameters.IdleTrigger))
			{
				UpdateIdleSpeedAnimatorParameter(DesiredIdleSpeed);
			}
			else
			{
				UpdateIdleSpeedAnimatorParameter(1);
			}
			if (MusicSynchComponent != null)
			{
				// With a music sync component, the trigger and its speed update are handed over in
				// a callback that the component runs when it decides to. Without one, the trigger
				// fires now and the "MusicSynch" speed modifier is reset to 1.
				MusicSynchComponent.CheckMusicDelayForAnimatorTrigger(parameter.Id, () => SetAnimatorTrigger(parameter.Id));
			}
			else
			{
				Animator.SetTrigger(parameter.Id);
				AnimatorSpeedController.SetModifier("MusicSynch", 1);
			}
		}

		private void SetAnimatorTrigger(int paramId)
		{
			Animator.SetTrigger(paramId);
			MusicSynchComponent.UpdateAnimatorSpeed(Animator, AnimatorSpeedController, paramId);
		}

		void HandleEnterIdleState(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
		{
			UpdateIdleSpeedAnimatorParameter(DesiredIdleSpeed);
		}
	}
}
