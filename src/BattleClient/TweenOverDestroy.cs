/*
 * Handlers for the end of a UI flight animation. Each one bumps the battle panel's box or coin
 * counter through BattleDropManager, then returns this object to the UIPrefab/Effect/UI_Effect/
 * pool.
 */
using UnityEngine;
using UI;
using BattleClient;

namespace BattleClient
{
    /// <summary>
    /// UI动画结束调用的类
    /// </summary>
    public class TweenOverDestroy : MonoBehaviour
    {
        /// <summary>
        /// Amount added by TweenOverUpdateCoinCount.
        /// </summary>
        public int coinCount;
        public void TweenOverMoveBoxUI()
        {
            BattleDropManager.GetInstance().AddBoxCount();
            DestroyRes();
        }

        public void TweenOverUpdateCoinCount()
        {
            BattleDropManager.GetInstance().AddCoinCount(coinCount);
            DestroyRes();
        }

        /// <summary>
        /// 死亡，归池
        /// </summary>
        public void DestroyRes()
        {
            Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(gameObject, "UIPrefab/Effect/UI_Effect/", false, false);
        }
    }
}
