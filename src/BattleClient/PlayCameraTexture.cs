/*
 * Shows the named background after delay seconds and, once duation has also passed, hides the
 * backgrounds again and removes itself.
 */
using UnityEngine;

namespace BattleClient
{
    public class PlayCameraTexture : MonoBehaviour
    {
        public float delay;
        public float duation;
        public string strBgName;

        private float startTime;
        private float endTime;
        private bool hasShowBg;

        void Start()
        {
            startTime = Time.time + delay;
            endTime = startTime + duation;
            hasShowBg = false;
        }

        void Update()
        {
            // hasShowBg limits the show call to one frame; if both start and end pass in the same
            // frame, the show and the hide both run.
            if (Time.time > startTime && !hasShowBg)
            {
                BattleClientScene.GetInstance().ChangeBgsVisible1(true,strBgName);
                hasShowBg = true;
            }
            if (Time.time > endTime)
            {
                //开启战场背景
                BattleClientScene.GetInstance().ChangeBgsVisible1(false,string.Empty);
                Destroy(this);
            }
        }
    }
}
