/*
 * Drives one quest popup through its Animator. Awake hides the object. SetPopupType picks the
 * per-type settings from the inspector list and applies the button audio, animator controller and
 * title. Play shows the popup and fires the play trigger. Entering animator states tagged
 * WaitForInput or Complete dispatches the matching signal, and Continue fires the input trigger to
 * move on.
 */
using System;
using BravoNor.Common;
using BravoNor.Quests.HeroQuest;
using BravoNor.Utilities;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.Quests
{
    /// <summary>
    /// Settings edited per type in the inspector. AutoDismissTime is in real-time seconds, since
    /// the mediator compares it with Time.realtimeSinceStartup, and it defaults to 1.5.
    /// </summary>
    [Serializable]
    public class QuestPopupTypeViewArg
    {
        public enum QuestPopupType
        {
            Invalid,
            Progress,
            New,
            Completed,
            HeroProgress,
            HeroCompleted,
            HeroNew,
        }

        public QuestPopupType Type;
        public string HeaderTitle;
        public string ButtonAudioEvent;
        public float AutoDismissTime = 1.5f;

        [PrefabPath(typeof(RuntimeAnimatorController))]
        public string AnimationControllerPath;

        public bool AllowEarlyDismissal;
    }

    [RequireComponent(typeof(StateMachineBehaviourListener))]
    [RequireComponent(typeof(Animator))]
    public class QuestPopupView : strange.extensions.mediation.impl.View
    {
        /// <summary>
        /// Containers for the normal and hero quest panels that the popup factory creates.
        /// </summary>
        [SerializeField] public Transform PanelHolder;
        [SerializeField] public Transform HeroQuestPanelHolder;
        [SerializeField] public Image RewardImage;

        [SerializeField] public LocalizedTextSetter TitleLabel;
        [SerializeField] public AudioEventOnButtonClick AudioEventOnButton;
        [SerializeField] public QuestPopupTypeViewArg[] PopupTypeList;

        /// <summary>
        /// Filled at runtime by the factory; only one of Panel and HeroQuestPanel is set, depending
        /// on the popup type.
        /// </summary>
        [NonSerialized] public QuestPanelView Panel;
        [NonSerialized] public HeroQuestPanelView HeroQuestPanel;
        [NonSerialized] public bool TapToContinue;
        [NonSerialized] public bool IsCompletion;
        [NonSerialized] public GameOver.Rewards Rewards;

        /// <summary>
        /// Entry for the current popup type. It stays null until SetPopupType finds a match, and
        /// GetAutoDismissTime and AllowEarlyDismissal read it without a null check.
        /// </summary>
        private QuestPopupTypeViewArg ViewArg;

        private QuestPanelProgressAndRewardPresentationController PresentationController;
        private Animator Animator;
        private StateMachineBehaviourListener StateChangeListener;
        

        public readonly Signal CompleteSignal = new Signal();
        public readonly Signal WaitForInputSignal = new Signal();
        public readonly Signal InputSignal = new Signal();

        /// <summary>
        /// Trigger names sent to whichever animator controller SetPopupType loaded.
        /// </summary>
        private readonly AnimationParameter PlayTriggerParameter = new AnimationParameter() {Name = "Play_Trigger"};

        private readonly AnimationParameter InputTriggerParameter = new AnimationParameter()
        {
            Name = "Input_Trigger"
        };


        /// <summary>
        /// With no entry for the type, returns early and leaves the button audio, animator
        /// controller and title unchanged.
        /// </summary>
        public void SetPopupType(QuestPopupTypeViewArg.QuestPopupType type, ResourceLoader resourceLoader)
        {
            ViewArg = FindArg(type);
            if (ViewArg == null)
            {
                return;
            }

            AudioEventOnButton.ButtonClickEvent = ViewArg.ButtonAudioEvent;

            var runtimeAnimatorController =
                resourceLoader.LoadResource<RuntimeAnimatorController>(ViewArg.AnimationControllerPath);
            SetRuntimeAnimator(runtimeAnimatorController);

            TitleLabel.SetKey(ViewArg.HeaderTitle);
        }

        public void SetPresentationController(
            QuestPanelProgressAndRewardPresentationController presentationController)
        {
            PresentationController = presentationController;
        }

        /// <summary>
        /// Without a controller the completion callback runs immediately, so the mediator's
        /// auto-dismiss timer still starts.
        /// </summary>
        public void RunPresentationController(Action onCompletion)
        {
            if (PresentationController != null)
            {
                PresentationController.StartPresentation(onCompletion);
            }
            else
            {
                onCompletion();
            }
        }

        /// <summary>
        /// Starts hidden; Play makes it visible.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            Animator = GetComponent<Animator>();
            StateChangeListener = GetComponent<StateMachineBehaviourListener>();
            if (transform != null)
            {
                transform.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Listeners are registered in Start, after Awake has fetched the Animator they attach to.
        /// </summary>
        protected override void Start()
        {
            base.Start();

            StateChangeListener.SetAnimator(Animator);
            StateChangeListener.RegisterEnterAction(AnimatorTags.WaitForInput.Id, OnWaitForInput);
            StateChangeListener.RegisterEnterAction(AnimatorTags.Complete.Id, OnComplete);
        }

        public float GetAutoDismissTime()
        {
            return ViewArg.AutoDismissTime;
        }

        public bool AllowEarlyDismissal()
        {
            return ViewArg.AllowEarlyDismissal;
        }

        public void SetRuntimeAnimator(RuntimeAnimatorController runtimeAnimatorController)
        {
            Animator.runtimeAnimatorController = runtimeAnimatorController;
        }

        public void Play()
        {
            if (transform != null)
            {
                transform.gameObject.SetActive(true);
            }

            Animator.SetTrigger(PlayTriggerParameter.Id);
        }

        public void Continue()
        {
            Animator.SetTrigger(InputTriggerParameter.Id);
        }

        /// <summary>
        /// Both the mediator and the factory's reward-collection hookup listen to InputSignal.
        /// </summary>
        public void OnInput()
        {
            InputSignal.Dispatch();
        }

        private void OnWaitForInput(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            WaitForInputSignal.Dispatch();
        }

        private void OnComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs e)
        {
            CompleteSignal.Dispatch();
        }

        /// <summary>
        /// Returns the first non-null entry whose Type matches, or null if none does.
        /// </summary>
        private QuestPopupTypeViewArg FindArg(QuestPopupTypeViewArg.QuestPopupType type)
        {
            for (int i = 0; i < PopupTypeList.Length; ++i)
            {
                var arg = PopupTypeList[i];
                if (arg == null || arg.Type != type)
                {
                    continue;
                }

                return arg;
            }

            return null;
        }
    }
}
