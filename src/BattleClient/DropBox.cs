/*
 * Drives one pickup placed by BattleDropManager. Init turns the timers into absolute times and
 * starts the entry animation. Update switches to idle after 0.5 s, and after fTriggerTime seconds
 * it asks BattleDropManager to fly the pickup to the battle UI and then returns the model to the
 * pool. Init must run before Update uses mAnimation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BattleClient
{
    public class DropBox : MonoBehaviour
    {
        /// <summary>
        /// For item boxes this is the item id; for coin and exp pickups it is the amount, stored
        /// negative.
        /// </summary>
        public int itemId;
        public DropBoxType dropBoxType = DropBoxType.DropBoxType_GoldAndExp;

        bool hasTriggerchuchang = false;
        bool hasTriggermove = false;

        private Animation mAnimation;

        void Start()
        {

        }

        /// <summary>
        /// Both times are durations until Init adds Time.time to them; after that, Update compares
        /// them with Time.time.
        /// </summary>
        float chuchangTime = 0.5f;
        public float fTriggerTime = 1.5f;   
        
        void Update()
        {
            if (!hasTriggerchuchang && Time.time > chuchangTime)
            {
                hasTriggerchuchang = true;
                mAnimation.CrossFade("idle");
            }
            if (!hasTriggermove && Time.time > fTriggerTime)
            {
                hasTriggermove = true;
                MoveBoxScreen();
            }
        }

        /// <summary>
        /// 飞掉落物到UI上
        /// </summary>
        void MoveBoxScreen()
        {
            if (dropBoxType == DropBoxType.DropBoxType_Box)
            {
                BattleDropManager.GetInstance().MoveDropBoxToTarget(this.transform);
            }
            else
            {
                // Coin and exp amounts arrive negative from BattleDropManager, hence Mathf.Abs.
                BattleDropManager.GetInstance().MoveCoinToTarget(this.transform, Mathf.Abs(itemId));
            }
            DestroyRes();
        }

        /// <summary>
        /// 死亡，归池
        /// </summary>
        public void DestroyRes()
        {
            StartCoroutine(DestroyResDelay());
        }

        IEnumerator DestroyResDelay()
        {
            // Short delay before the model goes back to the Model/ pool it came from.
            // Destroy(this) removes only this component, not the GameObject.
            yield return new WaitForSeconds(0.1f);
            Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(this.gameObject, "Model/", false, false);
            Destroy(this);
        }

        public void Init()
        {
            hasTriggerchuchang = false;
            hasTriggermove = false;
            mAnimation = GetComponent<Animation>();

            BoxCollider boxColl = GetComponent<BoxCollider>();
            if (boxColl == null)
            {
                boxColl = gameObject.AddComponent<BoxCollider>();
            }
            // Tags the object SceneDropItems after making sure it has a BoxCollider.
            tag = "SceneDropItems";
            this.transform.eulerAngles = new Vector3(0, -135, 0);
            fTriggerTime = Time.time + fTriggerTime;
            chuchangTime = Time.time + chuchangTime;
            mAnimation.CrossFade("chuchang");
        }
    }
}
