/*
 * After delay seconds, applies timescale through the battle's SetTimeScale once, then removes
 * itself. If the battle is exiting, it sets Time.timeScale back to 1 instead.
 */
namespace BattleClient
{
    using System;
    using UnityEngine;

    public class TimeScale : MonoBehaviour
    {
        public float duation;
        public float delay;
        public float timescale;
        public float startTime;
        public float endTime;

        private void Start()
        {
            this.startTime = Time.time + this.delay;
            this.endTime = this.startTime + this.duation;
        }

        private void Update()
        {
            if (Time.time > this.startTime)
            {
                if(!Singleton<BattleClient>.me.isExitBattle)
                {
                    Singleton<BattleClient>.me.SetTimeScale(this.timescale);
                }
                else
                {
                    Time.timeScale = 1.0f;
                }
                UnityEngine.Object.Destroy(this);
            }
        }
    }
}
