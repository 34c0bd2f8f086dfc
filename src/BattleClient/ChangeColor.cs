/*
 * Temporarily turns the battle camera's background into a solid color. Once delay has passed,
 * Update applies color and calls ChangeShowBattleBg one time. After a further duation, it restores
 * the scene's initial background color, but only if IsChangeBKColor allows, and then removes
 * itself. Several instances can overlap on one GameObject, and an instance skips the restore while
 * another one still holds its color.
 */
using UnityEngine;

namespace BattleClient
{
    public class ChangeColor : MonoBehaviour
    {
		public float delay;
		public float duation;
        public Color color;

        Color oldColor;
        public float startTime;
        public float endTime;
        public bool first;

        
        void Start()
        {
            startTime = Time.time + delay;
            endTime = startTime + duation;
            first = true;
        }

        void Update()
        {
            if (first && Time.time > startTime)
            {
                var cam = BattleClientScene.GetInstance().GetBattleCamera();

                cam.clearFlags = CameraClearFlags.SolidColor;
                // The color restored later is the scene's initial background color, not whatever
                // the camera was showing before this instance.
                oldColor = BattleClientScene.GetInstance().GetCameraInitBKColor();
                cam.backgroundColor = this.color;

                first = false;

                //banclick blackbg
                BattleClientScene.GetInstance().ChangeShowBattleBg();
            }

            if (Time.time > endTime)
            {
                if (IsChangeBKColor())
                {
                    var cam = BattleClientScene.GetInstance().GetBattleCamera();
                    cam.clearFlags = CameraClearFlags.SolidColor;
                    cam.backgroundColor = oldColor;
                    //full check all window visiable
                    BattleClientScene.GetInstance().ChangeShowBattleBg();
                }
                first = false;
                GameObject.Destroy(this);
            }
        }

        //检查此时此刻是否修改背景
        public bool IsChangeBKColor()
        {
            // Returns false while any other ChangeColor on this object has already applied its
            // color. Example: A applies, then B applies; when A ends, B blocks the restore, and
            // when B ends later, A is gone, so B restores.
            bool result = false;

            ChangeColor[] arrCmdCmp = this.gameObject.GetComponents<ChangeColor>();

            if (arrCmdCmp.Length <= 1)
            {
                result = true;
            }
            else
            {
                result = true;
                for (int i = 0; i < arrCmdCmp.Length; ++i)
                {
                    ChangeColor tmpCmd = arrCmdCmp[i];
                    if (tmpCmd != this)
                    {
                        if (tmpCmd.first == false)
                            result = false;
                    }
                }
            }
            return result;
        }

    }
}
