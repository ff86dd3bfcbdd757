/*
 * Drives one animated dialog box. Show and Hide flip the IsActive flag, play the open or close
 * sound and push the flag into the Animator's bool parameter, and the flag makes repeated calls do
 * nothing. Close clicks are forwarded through OnCloseClicked only while the dialog is active. When
 * the animator leaves the exit state registered in Awake, OnComplete is dispatched one frame
 * later, which is how owners learn the outro has finished.
 */
using System;
using System.Collections;
using BravoNor.Common;
using UnityEngine;
using strange.extensions.signal.impl;
using TMPro;

namespace BravoNor.Matchmaking
{
    public class GameDialogView : MonoBehaviour
    {
        public TextMeshProUGUI Label;
        public readonly Signal OnCloseClicked = new Signal();
        public readonly Signal OnComplete = new Signal();
        public Single TransitionDelay = 0.3f;

        private Animator Animator;
        private StateMachineBehaviourListener AnimatorListener;
        private SoundManager SoundManager;
        private Boolean IsActive;

        public void Awake()
        {
            SoundManager = SoundManager.GetInstance();
            Animator = GetComponent<Animator>();
            Animator.SyncAnimator();
            AnimatorListener = GetComponent<StateMachineBehaviourListener>();
            AnimatorListener.RegisterExitAction(AnimatorStates.ExitState.Id, HandleOutroComplete);
        }

        public void Show()
        {
            if (!IsActive)
            {
                SoundManager.GenericSoundEvent("Play_UI_PVP_DialogBox_Open", gameObject);
                SetIsActive(true);
            }
        }

        public void Show(Single delay)
        {
            // The delayed show runs as a coroutine, so a Hide called before the delay elapses
            // cancels it through StopAllCoroutines.
            StartCoroutine(WaitAndShow(delay));
        }

        private IEnumerator WaitAndShow(Single delay)
        {
            yield return new WaitForSeconds(delay);
            Show();
        }

        public void HandleCloseClick()
        {
            if (IsActive)
            {
                OnCloseClicked.Dispatch();
            }
        }

        public void SetText(String text)
        {
            Label.text = text;
        }

        public void Hide()
        {
            if (IsActive)
            {
                SoundManager.GenericSoundEvent("Play_UI_PVP_DialogBox_Close", gameObject);
                SetIsActive(false);
            }

            // Coroutines are stopped even when the dialog is already inactive, and this also drops
            // a pending OnComplete notification that has not yet fired.
            StopAllCoroutines();
        }

        private void HandleOutroComplete(object sender, StateMachineBehaviourListener.AnimatorEventArgs animatorEventArgs)
        {
            StartCoroutine(SendCompleteNotification());
        }

        private IEnumerator SendCompleteNotification()
        {
            yield return null;
            OnComplete.Dispatch();
        }

        private void SetIsActive(Boolean isActive)
        {
            IsActive = isActive;
            Animator.SetBool(AnimatorParameters.IsActiveBool.Id, IsActive);
        }
    }
}
