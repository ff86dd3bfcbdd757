/*
 * Unity view for a card frame. It shows attack, health and sun cost as text, colored by comparing
 * current values with starting values, and fires Animator triggers for card states. Icons and lane
 * base sprites are delegated to two helper views built in Awake. Starting values come from
 * SetInitialAttack, SetInitialHealth and SetSunCost, or from SetDataFromState, and later deltas
 * such as damage, heals, buffs and cost changes move the current values against them. Text is
 * shown and hidden by toggling each text's parent box, and a lock flag stops the attack box from
 * reappearing on its own.
 */
using System;
using BravoNor.Common;
using BravoNor.Engine;
using BravoNor.Engine.Components;
using strange.extensions.mediation.impl;
using TMPro;
using UnityEngine;

namespace BravoNor.Game {
    /// <summary>
    /// These attributes guarantee that the GetComponent calls in Awake find an Animator and a
    /// listener on the same GameObject.
    /// </summary>
    [RequireComponent(typeof(StateMachineBehaviourListener))]
    [RequireComponent(typeof(Animator))]
    public class CardFrameViewComponent : View, CardFrameView, MecanimControlledView, ViewObject {
        // Attack/Health
        public TextMeshPro AttackUI;
        public TextMeshPro HealthUI;
        public TextMeshPro SunCostUI;
        public ParticleSystem HealthEmitter;

        // Overlay Icons
        public CardFrameIconSprites IconSprites;
        public GameObject AttackSprite;
        public GameObject HealthSprite;

        public GameObject TriggeredSprite;

        // OnBoard render
        public CardFrameOnBoardSprites OnBoardSprites;
        public GameObject ZombieBaseFrontSprite;
        public GameObject ZombieBaseBackSprite;

        // Frames / Colors
        public CardFrameViewFrameSprites FrameSprites;
        public SpriteRenderer FrameFrontSprite;
        public ScriptableObjectColorScheme ColorScheme;
        public SpriteRenderer ColorizedBackground;

        // Runtime State
        private Animator Animator;
        private StateMachineBehaviourListener StateChangeListener;

        // Attack/Health
        private int InitialAttack;
        private int CurrentAttack;
        private int InitialHealth;
        /// <summary>
        /// Ceiling for healing. BuffHealth moves it, but damage does not, and PickHealthColor
        /// compares current health against it.
        /// </summary>
        private int MaxHealth;
        private int CurrentHealth;
        private int InitialSunCost;
        private int CurrentSunCost;

        // Complex State
        private bool LockAttackUIVisibility;

        private CardFrameIconView CardFrameIconView;
        private CardFrameOnBoardSpriteView CardFrameOnBoardSpriteView;

        #region Setup
        /// <summary>
        /// The listener receives the Animator before anything else runs. The helper views are
        /// created here, so the icon, ground and triggered-icon methods work only after Awake.
        /// </summary>
        protected override void Awake() {
            base.Awake();
            Animator = GetComponent<Animator>();
            StateChangeListener = GetComponent<StateMachineBehaviourListener>();
            StateChangeListener.SetAnimator(Animator);

            InitializeIconView();
            InitializeOnBoardView();
        }

        private void InitializeIconView() {
            SpriteSetter attackSprite = SpriteSetterFactory.CreateSpriteSetter(AttackSprite);
            SpriteSetter healthSprite = SpriteSetterFactory.CreateSpriteSetter(HealthSprite);
            IconSprites icons = IconSpriteGetter.GetValidIconSprites(IconSprites);

            CardFrameIconView = new CardFrameIconView(
                attackSprite,
                healthSprite,
                TriggeredSprite,
                icons);
        }

        private void InitializeOnBoardView() {
            // Missing base GameObjects become null renderers, which turns SetGroundSprite into a
            // no-op instead of an error.
            var front = ZombieBaseFrontSprite != null ? ZombieBaseFrontSprite.GetComponent<SpriteRenderer>() : null;
            var back = ZombieBaseBackSprite != null ? ZombieBaseBackSprite.GetComponent<SpriteRenderer>() : null;

            CardFrameOnBoardSpriteView = new CardFrameOnBoardSpriteView(OnBoardSprites, front, back);
        }
        #endregion Setup

        public Animator GetAnimator() {
            return Animator;
        }

        public void SetTrigger(AnimationParameter trigger) {
            Animator.SetTrigger(trigger.Id);
        }

        public StateMachineBehaviourListener GetStateChangeListener() {
            return StateChangeListener;
        }

        /// <summary>
        /// Sets both the starting and the current attack, so the color returns to the plain attack
        /// color.
        /// </summary>
        public void SetInitialAttack(int attack) {
            InitialAttack = attack;
            CurrentAttack = attack;
            UpdateAttackUI(InitialAttack, CurrentAttack);
        }

        public void SetInitialHealth(int health) {
            InitialHealth = health;
            // Max health is reset with the starting value, which discards earlier health buffs.
            MaxHealth = health;
            CurrentHealth = health;
            UpdateHealthUI(InitialHealth, MaxHealth, CurrentHealth);
        }

        private void UpdateAttackUI(int initialAttack, int currentAttack) {
            if (AttackUI) {
                // A hidden attack box is shown again once attack is nonzero, unless locked. A zero
                // attack leaves a hidden box hidden.
                if (!IsAttackVisible && currentAttack != 0 && !LockAttackUIVisibility) {
                    ShowAttack();
                }

                AttackUI.text = CurrentAttack.ToString();
                AttackUI.color = PickAttackColor(initialAttack, currentAttack);
            }
        }

        public void HideAttack() {
            if (AttackUI) {
                // The text's parent is the box, so toggling it hides or shows the box and its text
                // together.
                Transform textBox = AttackUI.gameObject.transform.parent;
                if (textBox) {
                    textBox.gameObject.SetActive(false);
                }
            }
        }

        public void ShowAttack() {
            if (AttackUI) {
                Transform textBox = AttackUI.gameObject.transform.parent;
                if (textBox) {
                    textBox.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Reads activeSelf of the parent box, so it reports the box's own flag even when an
        /// ancestor is inactive.
        /// </summary>
        public bool IsAttackVisible { get { return AttackUI.transform.parent.gameObject.activeSelf; } }

        /// <summary>
        /// Example: starting attack 3 gives AttackColor at 3, buffed at 5 and debuffed at 1.
        /// </summary>
        private Color PickAttackColor(int initialAttack, int currentAttack) {
            if (currentAttack == initialAttack) {
                return ColorScheme.AttackColor;
            }

            return currentAttack > initialAttack
                    ? ColorScheme.AttackColorBuffed
                    : ColorScheme.AttackColorDebuffed;
        }

        private void UpdateHealthUI(int initialHealth, int maxHealth, int currentHealth) {
            if (HealthUI) {
                HealthUI.text = currentHealth.ToString();
                HealthUI.color = PickHealthColor(initialHealth, maxHealth, currentHealth);
            }
        }

        /// <summary>
        /// Any health below max uses HealthColorLessThanMax whatever the buffs. At max, the
        /// comparison is with starting health. Example: starting 4, buff +2 gives 6/6 (buffed).
        /// Taking 1 damage gives 5/6 (less than max). Buff −2 from 4/4 gives 2/2 (debuffed).
        /// </summary>
        private Color PickHealthColor(int initialHealth, int maxHealth, int currentHealth) {
            if (currentHealth == maxHealth) {

                if (currentHealth == initialHealth) {
                    return ColorScheme.HealthColor;
                }

                return currentHealth < initialHealth
                        ? ColorScheme.HealthColorDebuffed
                        : ColorScheme.HealthColorBuffed;
            }

            return ColorScheme.HealthColorLessThanMax;
        }

        public void SetSunCost(int sunCost) {
            InitialSunCost = sunCost;
            CurrentSunCost = sunCost;
            UpdateSunCostUI(InitialSunCost, CurrentSunCost);
        }

        private void UpdateSunCostUI(int initialSunCost, int currentSunCost) {
            if (SunCostUI) {
                SunCostUI.text = currentSunCost.ToString();
                SunCostUI.color = PickSunCostColor(initialSunCost, currentSunCost);
            }
        }

        /// <summary>
        /// The comparison is reversed from attack, because a lower cost counts as buffed. Example:
        /// starting 3 and current 2 gives SunCostColorBuffed.
        /// </summary>
        private Color PickSunCostColor(int initialSunCost, int currentSunCost) {
            if (currentSunCost == initialSunCost) {
                return ColorScheme.SunCostColor;
            }

            return currentSunCost < initialSunCost
                    ? ColorScheme.SunCostColorBuffed
                    : ColorScheme.SunCostColorDebuffed;
        }

        public void Die() {
            SetTrigger(AnimatorParameters.DieTrigger);
        }

        public void TurnIntoLane() {
            SetTrigger(AnimatorParameters.TurnIntoLaneTrigger);
        }

        /// <summary>
        /// The lock flag is stored whatever the value of visible, and the same visible flag applies
        /// to all three boxes.
        /// </summary>
        public void SetTextElementVisibility(bool visible, bool lockVisibility = false) {
            LockAttackUIVisibility = lockVisibility;
            if (SunCostUI) {
                SunCostUI.transform.parent.gameObject.SetActive(visible);
            }

            if (HealthUI) {
                HealthUI.transform.parent.gameObject.SetActive(visible);
            }

            if (AttackUI) {
                AttackUI.transform.parent.gameObject.SetActive(visible);
            }
        }

        public void HealDamage(int healAmount) {
            // Heals are capped at MaxHealth. Example: 2/5 healed by 4 ends at 5. The healed
            // trigger fires even when no health is gained.
            CurrentHealth = Mathf.Min(CurrentHealth + healAmount, MaxHealth);
            Animator.SetTrigger(AnimatorParameters.HealedTrigger.Id);
            UpdateHealthUI(InitialHealth, MaxHealth, CurrentHealth);
        }

        public void SetHealth(int knownHealth) {
            // Updates only when the known value differs, and clamps negative values to 0.
            if (CurrentHealth != knownHealth) {
                CurrentHealth = Math.Max(knownHealth, 0);
                UpdateHealthUI(InitialHealth, MaxHealth, CurrentHealth);
            }
        }

        public void SetColor(CardColor cardColor) {
            Color color = ColorScheme.GetVisualColorForCardColor(cardColor);
            ColorizedBackground.color = color;
        }

        /// <summary>
        /// Reapplies the stored starting values, so current values, MaxHealth and the text colors
        /// reset. Icons and background color are left as they are.
        /// </summary>
        public void ResetState() {
            SetInitialAttack(InitialAttack);
            SetInitialHealth(InitialHealth);
            SetSunCost(InitialSunCost);
        }

        public void TakeDamage(int damage) {
            // Health stops at 0. Particles equal to the raw damage are emitted even when clamping
            // absorbed part of it, and 0 damage emits none.
            CurrentHealth = Math.Max(CurrentHealth - damage, 0);
            Animator.SetTrigger(AnimatorParameters.DamagedTrigger.Id);
            UpdateHealthUI(InitialHealth, MaxHealth, CurrentHealth);
            HealthEmitter.Emit(damage);
        }

        /// <summary>
        /// The delta may be negative. Current and max are clamped to 0 on their own. Example: 3/4
        /// with +2 gives 5/6.
        /// </summary>
        public void BuffHealth(int healthDelta) {
            CurrentHealth = Math.Max(CurrentHealth + healthDelta, 0);
            MaxHealth = Math.Max(MaxHealth + healthDelta, 0);
            UpdateHealthUI(InitialHealth, MaxHealth, CurrentHealth);
        }

        public void BuffAttack(int attackDelta) {
            // Attack has no clamp and may go below zero. Sun cost below works the same way.
            CurrentAttack += attackDelta;
            UpdateAttackUI(InitialAttack, CurrentAttack);
        }

        public void ModifySunCost(int sunCostDelta) {
            CurrentSunCost += sunCostDelta;
            UpdateSunCostUI(InitialSunCost, CurrentSunCost);
        }

        public void HandlePlayedToBoard() {
            Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
        }

        public void Hide() {
            Animator.SetTrigger(AnimatorParameters.HiddenTrigger.Id);
        }

        public void ShowInHand() {
            Animator.SetTrigger(AnimatorParameters.InHandTrigger.Id);
        }

        public void ShowFacedown() {
            Animator.SetTrigger(AnimatorParameters.FacedownTrigger.Id);
            // Hides the triggered icon without clearing its remembered state, so a later Reveal
            // can bring it back.
            CardFrameIconView.SetTriggeredIconVisible(false);
        }

        public void ShowForInspection() {
            Animator.SetTrigger(AnimatorParameters.EnterTrigger.Id);
            // Uses the same trigger as HandlePlayedToBoard but hides all text boxes. No lock is
            // set, so a nonzero attack change can reshow the attack box.
            SetTextElementVisibility(false);
        }

        /// <summary>
        /// The health box is always shown. The attack box is shown only for nonzero attack, and its
        /// lock is lifted. The sun cost box is not touched here.
        /// </summary>
        public void Reveal() {
            Animator.SetTrigger(AnimatorParameters.RevealTrigger.Id);
            if (HealthUI) {
                HealthUI.transform.parent.gameObject.SetActive(true);
            }

            if (AttackUI) {
                LockAttackUIVisibility = false;
                if (CurrentAttack != 0) {
                    AttackUI.transform.parent.gameObject.SetActive(true);
                }
            }

            RefreshTriggeredIcon();
        }

        public void CardReveal() {
            Animator.SetTrigger(AnimatorParameters.CardRevealTrigger.Id);
        }

        public GameObject GetGameObject() {
            return gameObject;
        }

        public bool Overlaps(Vector2 point) {
            return false;
        }

        #region Iconography
        public void SetTriggeredIconActive(bool isActive) {
            CardFrameIconView.SetTriggeredIconActive(isActive);
        }

        public void RefreshTriggeredIcon() {
            CardFrameIconView.RefreshTriggeredIcon();
        }

        public void AddAttackSprite(SpecialAbilityType attackType) {
            CardFrameIconView.AddAttackSprite(attackType);
        }

        public void RemoveAttackSprite(SpecialAbilityType attackType) {
            CardFrameIconView.RemoveAttackSprite(attackType);
        }

        public void AddHealthSprite(SpecialAbilityType healthType) {
            CardFrameIconView.AddHealthSprite(healthType);
        }

        public void RemoveHealthSprite(SpecialAbilityType healthType) {
            CardFrameIconView.RemoveHealthSprite(healthType);
        }
        #endregion Iconography

        #region OnBoardView
        public void SetGroundSprite(LaneType laneType) {
            CardFrameOnBoardSpriteView.SetGroundSprite(laneType);
        }
        #endregion OnBoardView

        #region Frame and Background Sprites
        public void SetFrameSprites(CardFrameSpriteData data) {
            if (FrameFrontSprite != null) {
                // Each renderer is optional. FrameSprites is used whenever a renderer is present.
                FrameFrontSprite.sprite = FrameSprites.GetFrameFrontSprite(data);
            }

            if (ColorizedBackground != null) {
                ColorizedBackground.sprite = FrameSprites.GetFrameBackgroundSprite(data.IsFighter);
            }
        }
        #endregion Frame and Background Sprites

        /// <summary>
        /// Takes starting attack and health from the entity state and rebuilds the icons. Sun cost
        /// keeps its current values.
        /// </summary>
        public void SetDataFromState(EntityState state) {
            SetInitialAttack(state.Attack);
            SetInitialHealth(state.Health);
            SetSpecialAbilitySprites(state);
        }

        private void SetSpecialAbilitySprites(EntityState state) {
            // Both lists are cleared first, so abilities no longer in the state lose their icons
            // before each current ability is routed again.
            CardFrameIconView.ClearAllEnabledAttackSprites();
            CardFrameIconView.ClearAllEnabledHealthSprites();

            for (int i = 0; i < state.Abilities.Count; i++) {
                SpecialAbilityType ability = state.Abilities[i];
                CardFrameIconView.AddSpecialAbilitySprite(ability);
            }
        }
    }
}
