/*
 * Restores a role model's local transform after a delay and reapplies a uniform scale, mirrored on
 * x if asked. Begin attaches the component, Start fixes the time, and the first Update past it
 * applies the change and removes the component.
 */
namespace BattleClient
{
    using System;
    using UnityEngine;
    
    public class RoleReset : MonoBehaviour
    {
        public float delay;
        public bool isMirror;
        public float scale;
        public float startTime;
        public float endTime;

        /// <summary>
        /// Attaches to role.model, so the reset acts on the model's transform. Start later converts
        /// delay into an absolute time.
        /// </summary>
        public static void Begin(ClientRole role, float delay, bool isMirror = false, float scale = 1f)
        {
            RoleReset reset = role.model.AddComponent<RoleReset>();
            reset.delay = delay;
            reset.isMirror = isMirror;
            reset.scale = scale;
        }

        private void Start()
        {
            this.startTime = Time.time + this.delay;
        }

        private void Update()
        {
            if (Time.time > this.startTime)
            {
                base.transform.ResetLocal();
                if (isMirror)
                {
                    // Mirroring negates only x. For example, scale 1.5 gives (-1.5, 1.5, 1.5).
                    base.transform.localScale = new Vector3(-scale, scale, scale);
                }
                else
                {
                    base.transform.localScale = new Vector3(scale, scale, scale);
                }
                UnityEngine.Object.Destroy(this);
            }
        }
    }
}
