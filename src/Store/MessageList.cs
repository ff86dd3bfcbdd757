/*
 * Inspector data: a tap delay and an ordered list of message ids that the tutorial mediator passes
 * to its message runner.
 */
using System.Collections.Generic;
using UnityEngine;
using BravoNor.Utilities;

namespace BravoNor.Store
{
    public class MessageList : MonoBehaviour
    {
        public float TapDelay;

        public List<string> MessageIds = new List<string>();
    }
}
