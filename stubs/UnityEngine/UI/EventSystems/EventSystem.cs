// Stand-in for UnityEngine.EventSystems.EventSystem: the current event system, its drag threshold and selection.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> Systems = new List<EventSystem>();

        [SerializeField] private int m_DragThreshold = 10;

        [NonSerialized] private GameObject Selected;
        [NonSerialized] private bool SelectionGuard;

        public static EventSystem current
        {
            get { return Systems.Count > 0 ? Systems[0] : null; }
        }

        public int pixelDragThreshold
        {
            get { return m_DragThreshold; }
            set { m_DragThreshold = value; }
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            SetSelectedGameObject(selected, new BaseEventData(this));
        }

        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            // A call made while a selection is already under way returns silently in this stub,
            // unlike Unity, which logs an error first.
            if (SelectionGuard || selected == Selected)
            {
                return;
            }
            SelectionGuard = true;
            ExecuteEvents.Execute(Selected, pointer, ExecuteEvents.deselectHandler);
            Selected = selected;
            ExecuteEvents.Execute(Selected, pointer, ExecuteEvents.selectHandler);
            SelectionGuard = false;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!Systems.Contains(this))
            {
                Systems.Add(this);
            }
        }

        protected override void OnDisable()
        {
            Systems.Remove(this);
            base.OnDisable();
        }
    }
}
