/*
 * Polls the touches every frame and, while the injected InputNotifierState allows it, calls every
 * registered handler when a touch begins outside all exclusion rectangles. Other code registers
 * the handlers and zones, and each zone is tested against its screen-space corners.
 */
using System;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace BravoNor.Application
{
    /// <summary>
    /// Calls its handlers when a touch begins anywhere on screen except inside the exclusion zones.
    /// </summary>
    public class InputNotifier : View
    {
        [Inject]
        public InputNotifierState InputNotifierState { private get; set; }

        private readonly List<Action> InputStartHandlers = new List<Action>();
        private readonly List<RectTransform> ExclusionZones = new List<RectTransform>();
        /// <summary>
        /// The buffer is reused by every zone test, so the per-frame corner lookup allocates no new
        /// array.
        /// </summary>
        private readonly Vector3[] ZoneCorners = new Vector3[4];

        public void AddInputStartHandler(Action handler)
        {
            InputStartHandlers.Add(handler);
        }

        public void AddExclusionZone(RectTransform zone)
        {
            ExclusionZones.Add(zone);
        }

        public void RemoveExclusionZone(RectTransform zone)
        {
            ExclusionZones.Remove(zone);
        }

        private void Update()
        {
            // The flag is read every frame, so switching it off takes effect on the next Update
            // without removing any handlers or zones.
            if (!InputNotifierState.AllowTouchDetection)
            {
                return;
            }
            foreach (Touch touch in Input.touches)
            {
                // A touch that began inside a zone is skipped, but another touch in the same frame
                // that began outside every zone still triggers the handlers.
                if (touch.phase == TouchPhase.Began && !IsInExclusionZone(touch.position))
                {
                    // One notification a frame, however many touches began.
                    foreach (Action handler in InputStartHandlers.ToArray())
                    {
                        // The loop runs over a copy, so a handler that registers another handler
                        // does not break the iteration; the new handler first runs on the next
                        // notification.
                        handler();
                    }
                    return;
                }
            }
        }

        private bool IsInExclusionZone(Vector2 screenPosition)
        {
            foreach (RectTransform zone in ExclusionZones)
            {
                // Zones are on screen-space overlay canvases, where world corners are screen
                // positions.
                zone.GetWorldCorners(ZoneCorners);
                // GetWorldCorners fills the corners in the order bottom-left, top-left, top-right,
                // bottom-right, so [0] holds the minimum and [2] the maximum, and edges count as
                // inside. For example, with a zone from (100,50) to (300,150), a touch at (300,80)
                // is excluded.
                if (screenPosition.x >= ZoneCorners[0].x && screenPosition.x <= ZoneCorners[2].x
                    && screenPosition.y >= ZoneCorners[0].y && screenPosition.y <= ZoneCorners[2].y)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
