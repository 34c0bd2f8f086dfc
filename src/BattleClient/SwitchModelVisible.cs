/*
 * Shows or hides every renderer under a role's model, then sets or clears the role's ModelVisible
 * mask to match. Begin attaches the component, Start (or a later Reset) fixes the timing, and the
 * first Update past endTime applies the change and removes the component.
 */
namespace BattleClient
{
    using System;
    using UnityEngine;

    public class SwitchModelVisible : MonoBehaviour
    {
        public float delay;
        public float duation;
        public ClientRole role;
        public float startTime;
        public float endTime;
        public bool showhide;
        public bool force;

        /// <summary>
        /// Returns the component so a caller can call Reset later to restart the timing.
        /// </summary>
        public static SwitchModelVisible Begin(ClientRole role, float delay, float duation, bool showhide, bool force = false)
        {
            SwitchModelVisible visible = role.model.AddComponent<SwitchModelVisible>();
            visible.delay = delay;
            visible.duation = duation;
            visible.showhide = showhide;
            visible.role = role;
            visible.force = force;
            return visible;
        }

        private void Start()
        {
            this.Reset();
        }
        /// <summary>
        /// Restarts the wait from the current time. For example, delay 0.2 and duation 1 at time 5
        /// act after 6.2.
        /// </summary>
        public void Reset()
        {
            this.startTime = Time.time + this.delay;
            this.endTime = this.startTime + this.duation;
        }
        private void Exec()
        {
            // Parsed as force || (isInBattle && isAlive), so force applies the change even to a
            // role that is out of battle or dead.
            if(force || role.isInBattle && role.isAlive)
            {
                // By default only renderers on active objects are returned, so renderers under
                // inactive children keep their state.
                var renders = this.gameObject.GetComponentsInChildren<Renderer>();
                foreach (var r in renders)
                {
                    r.enabled = showhide;
                }

                if (showhide)
                {
                    role.SetMask(RoleMask.ModelVisible);
                }
                else
                {
                    role.ClearMask(RoleMask.ModelVisible);
                }
            }
        }

        private void Update()
        {
            // The change happens at endTime, which is delay plus duation, not at startTime.
            if (Time.time > this.endTime)
            {
                Exec();
                UnityEngine.Object.Destroy(this);
            }
        }
    }
}
