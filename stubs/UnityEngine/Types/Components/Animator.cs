// Stand-in for UnityEngine.Animator: holds parameters and runs its controller's base-layer states (see RuntimeAnimatorController) once a frame, calling the states' StateMachineBehaviours and animation events; clips are blank, so every state reports itself finished.
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<int, object> Parameters = new Dictionary<int, object>();
        private readonly HashSet<int> Triggers = new HashSet<int>();
        private readonly Dictionary<int, AnimatorStateInfo> States = new Dictionary<int, AnimatorStateInfo>();

        [SerializeField] private RuntimeAnimatorController m_Controller;
        [System.NonSerialized] private RuntimeAnimatorController.State Current;
        [System.NonSerialized] private int FramesInState;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; Current = null; }
        }

        public float speed { get; set; } = 1f;

        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? string.Empty))
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    crc = (crc & 1u) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
                }
            }
            return (int)~crc;
        }

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id)
        {
            Parameters[id] = true;
            Triggers.Add(id);
        }
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => Parameters[id] = value;
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => Parameters.TryGetValue(id, out object v) && v is bool b && b;
        public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
        public void SetInteger(int id, int value) => Parameters[id] = value;
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => Parameters.TryGetValue(id, out object v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public void SetFloat(int id, float value) => Parameters[id] = value;

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            RuntimeAnimatorController.State state = m_Controller?.states.FirstOrDefault(s => StringToHash(s.name) == stateNameHash);
            if (layer <= 0 && state != null)
            {
                Enter(state);
                return;
            }
            States[layer < 0 ? 0 : layer] = new AnimatorStateInfo(stateNameHash);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (layerIndex == 0 && Current != null)
            {
                return new AnimatorStateInfo(StringToHash(Current.name));
            }
            return States.TryGetValue(layerIndex, out AnimatorStateInfo info) ? info : new AnimatorStateInfo(0);
        }

        /// <summary>
        /// Transitions in this stub switch state at once, so there is no next state and never a
        /// transition in progress, unlike Unity, where a transition blends over time.
        /// </summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) => default;

        public bool IsInTransition(int layerIndex) => false;

        // One step of the state machine, as the engine's animation update does each frame (or a call updates it by hand).
        public void Update(float deltaTime)
        {
            // deltaTime and speed are ignored here: time in a state is counted in calls, unlike
            // Unity, which advances the state machine by deltaTime scaled by speed.
            if (m_Controller == null || m_Controller.states.Count == 0)
            {
                return;
            }
            if (Current == null)
            {
                Enter(m_Controller.states[0]);
                return;
            }
            FramesInState++;
            foreach (KeyValuePair<string, string> transition in Current.on)
            {
                string parameter = transition.Key.TrimStart('!');
                int id = StringToHash(parameter);
                if (GetBool(id) != transition.Key.StartsWith("!"))
                {
                    if (Triggers.Remove(id))
                    {
                        Parameters.Remove(id);
                    }
                    Enter(Find(transition.Value));
                    return;
                }
            }
            if (Current.next != null && FramesInState >= Current.frames)
            {
                Enter(Find(Current.next));
            }
        }

        private RuntimeAnimatorController.State Find(string name)
        {
            return m_Controller.states.FirstOrDefault(s => s.name == name) ?? throw new UnityException("Animator controller " + m_Controller.name + " has no state " + name);
        }

        private void Enter(RuntimeAnimatorController.State state)
        {
            RuntimeAnimatorController.State left = Current;
            Current = state;
            FramesInState = 0;
            if (left != null)
            {
                foreach (StateMachineBehaviour behaviour in left.behaviours)
                {
                    behaviour.OnStateExit(this, new AnimatorStateInfo(StringToHash(left.name)), 0);
                }
            }
            foreach (StateMachineBehaviour behaviour in state.behaviours)
            {
                behaviour.OnStateEnter(this, new AnimatorStateInfo(StringToHash(state.name)), 0);
            }
            if (state.@event != null)
            {
                // The event is sent as soon as the state is entered, whereas Unity fires a clip's
                // events at their own times within the clip.
                SendMessage(state.@event);
            }
        }
    }
}
