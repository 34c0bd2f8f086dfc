// Stand-in for the Unity engine's Animator: a plain class that keeps what is set on it; it moves nothing
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> m_params = new Dictionary<string, object>();
        AnimatorStateInfo m_state;
        public float speed { get; set; } = 1f;
        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        /// <summary>
        /// The layer and normalizedTime are ignored here, whereas Unity starts the state on that
        /// layer at that time.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { m_state = new AnimatorStateInfo(stateName); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return m_state; }
        public void SetInteger(string name, int value) { m_params[name] = value; }
        public int GetInteger(string name) { object v; return m_params.TryGetValue(name, out v) ? (int)v : 0; }
        public void SetBool(string name, bool value) { m_params[name] = value; }
        public bool GetBool(string name) { object v; return m_params.TryGetValue(name, out v) && (bool)v; }
        public void SetFloat(string name, float value) { m_params[name] = value; }
        public void SetTrigger(string name) { m_params[name] = true; }
    }
}
