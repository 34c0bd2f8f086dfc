/*
 * Abstract base for the chest variants. It holds the display and price fields that subclasses fill
 * and declares the operations that the roll and shop code call through it. The constructor calls
 * the virtual Init, so an override runs during base construction, before the subclass's own
 * constructor body.
 */
using System;
using UI;
using System.Collections.Generic;
using UnityEngine;

namespace Client.Data
{
    public abstract class ChestDataBase
    {
        public ChestType chestType;
        public UiCallReward _callReward;
        public string exchangeBtnName;
        public string exhachangeBtnIcon;
        public string rewardIcon;
        public string rewardName;
        /// <summary>
        /// This stays 0 unless a subclass's Init assigns it.
        /// </summary>
        public int shilianCoin = 0;
        public string shopDes;
        public string shilianwenzi;
        public string URL;
        public string shopName;
        public bool isArtifact = false;
        public Action acBack;
        public string boxName;
        public string shopTitleIcon1;

        public ChestDataBase()
        {
            Init();
        }
        public virtual void Init()
        {
        }
        /// <summary>
        /// chestType changes only through this protected setter or by direct assignment to the
        /// public field.
        /// </summary>
        protected void SetChestType(ChestType _chestType)
        {
            chestType = _chestType;
        }
        public abstract string getChestName();
        public abstract int[] getJilvIds();
        public abstract System.Collections.Generic.List<int> getPreviewIds();
        public abstract bool IsRed();
        public abstract string GetOnePrice();
        public abstract void OnRollOneHandle();
        public abstract void OnRollTenHandl();
        public abstract int getMyCoin();
        public abstract int getSinglePrice();
        public abstract List<int> getData();
        public abstract int getPosId();
        public abstract bool Is2CanNeed();
    }
}
