/*
 * A confirmation panel for resetting the current instance. Each time it is shown it fills one
 * label with the value returned by GameData.Ins.UpdateInstanceReset() and another with the user's
 * reset count for GameData.Ins.currentInsanceId. Confirming posts "instance/reset" with that id.
 * The response handler then hides the panel and applies each returned message in list order.
 */
using DataMgr;
using Client.Data;
using Net;
using Net.Data;
using System.Collections.Generic;
using UnityEngine;

namespace UI
{
    public class UiInstanceReset : PanelBase
    {
        /// <summary>
        /// Filled in onShow, not Initimp, so both labels are recomputed on every show.
        /// </summary>
        UILabel mValue;
        UILabel mResetCount;

        const PanelID id = PanelID.InstanceResetPanel;

        public override string GetResPath()
        {
            return "UiCreamBuy.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.InstanceResetPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            mValue = PanelTools.FindChild<UILabel>(Root, "ZuanShiShu");
            mResetCount = PanelTools.FindChild<UILabel>(Root, "ChongZhiCiShu");
            m_clostBtn = PanelTools.FindChild(Root, "QuXiaoButton");

            //初始化确定按钮的回调
            UIEventListener.Get(PanelTools.FindChild(Root, "QueDingButton")).onClick = OnSureClick;

            // The panel is built hidden and only appears through a later show.
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();

            mValue.text = GameData.Ins.UpdateInstanceReset().ToString();
            mResetCount.text = Singleton<UserData>.me.GetRelationResetTimes(GameData.Ins.currentInsanceId) + "";
        }

        void OnSureClick(GameObject go)
        {
            // The id is read at click time, so it is whichever instance is current when the button
            // is pressed.
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("instance/reset",
                InstanceReset, false,
                UrlParam.GenParams("id", GameData.Ins.currentInsanceId));
        }

        void InstanceReset(List<MsgData> allData)
        {
            SetVisible(false);

            for (int i = 0; i < allData.Count; i++)
            {
                if (allData[i].MsgId == System.Convert.ToInt32(MsgId.ACK_REFTIME_CHANGE))
                {
                    // This handler reassigns currentInsanceId, which the reset-times branch below
                    // uses as its dictionary key. When this message comes earlier in the same
                    // list, the times are stored under the new id.
                    InstanceReset data = MsgJson.JsonDeserializeObject<InstanceReset>(allData[i].Data);
                    GameData.Ins.currentInsanceId = data.RefId;
                    PanelManage.me.GetPanel<UiInstanceDesc>(PanelID.InstanceDescPanel).UpdateReset();
                }
                else if (allData[i].MsgId == System.Convert.ToInt32(MsgId.ACK_HIGH_INSTANCE_RESET_TIMES))
                {
                    InstanceResetTime data = MsgJson.JsonDeserializeObject<InstanceResetTime>(allData[i].Data);
                    // The indexer assignment adds the key if it is absent and overwrites it if
                    // present.
                    Singleton<UserData>.me.player.Instance.HighInstanceResetTimes[GameData.Ins.currentInsanceId] = data.Value;
                }
            }
        }
    }
}
