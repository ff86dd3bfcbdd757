// Stand-in for UnityEngine.RuntimeAnimatorController: an animator controller without clips, read from a .controller file (JSON of its states).
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
        // The base layer's states; the first is the default state.
        public List<State> states = new List<State>();

        protected RuntimeAnimatorController()
        {
        }

        public class State
        {
            public string name;

            // Parameter name -> the state it leads to from this one: a trigger (used up by the transition) or a bool that is
            // true; "!Name" is a bool that is false.
            public Dictionary<string, string> on = new Dictionary<string, string>();

            // The state this one goes on to after its blank clip's frames (none: the state holds).
            public string next;
            public int frames = 1;

            // An animation event of the state's clip: the method that the animator's object receives (as SendMessage) when the state plays.
            public string @event;

            public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        }
    }
}
