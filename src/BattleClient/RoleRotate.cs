/*
 * After delay seconds, turns role.model by angle degrees about its own up axis once, then removes
 * itself; Transform.Rotate with an axis uses local space by default.
 */
namespace BattleClient
{
    using System;
    using UnityEngine;
    
    public class RoleRotate : MonoBehaviour
    {
        public float angle;
        public float delay;
        public ClientRole role;
        public float startTime;

        private void Start()
        {
            this.startTime = Time.time + this.delay;
        }

        private void Update()
        {
            if (Time.time > this.startTime)
            {
                this.role.model.transform.Rotate(Vector3.up, this.angle);
                UnityEngine.Object.Destroy(this);
            }
        }
    }
}
