using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BravoNor.UI
{
    /// <summary>
    /// Runs an action on each item in turn, TimeBetweenActions seconds apart, then the completion
    /// action; the behaviour removes itself when done.
    /// </summary>
    public class ActionSequencingBehaviour<T> : MonoBehaviour
    {
        private List<T> Items;
        private Action<T> ItemAction;
        private float TimeBetweenActions;

        public void SetParameters(List<T> items, Action<T> itemAction, float timeBetweenActions)
        {
            Items = items;
            ItemAction = itemAction;
            TimeBetweenActions = timeBetweenActions;
        }

        public void StartSequence(Action onComplete)
        {
            StartCoroutine(RunSequence(onComplete));
        }

        private IEnumerator RunSequence(Action onComplete)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (i > 0)
                {
                    yield return new WaitForSeconds(TimeBetweenActions);
                }
                ItemAction(Items[i]);
            }
            onComplete();
            Destroy(this);
        }
    }
}
