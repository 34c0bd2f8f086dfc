/*
 * Serves combo entries to the UI from the combo table and the player's battle bit set.
 * GetComboList rebuilds and sorts the cached list on each call, and SendGetMailMsg posts a combo
 * request only for an id whose bit is still clear. Init must run first.
 */
namespace Client.Data
{
    using Net;
    using Net.Data;
    using System;
    using System.Collections.Generic;

    public class UiComboData
    {
        public List<ComboData> mTableCombo;

        public void Init()
        {
            this.mTableCombo = new List<ComboData>();
        }

        public bool SendGetMailMsg(int comboId)
        {
            if (!Singleton<UserData>.me.player.Battle.BattleBytes.Get(comboId))
            {
                HttpMgr.me.SendMsg("battle/combo", delegate (List<MsgData> listData)
                {
                }, false, new UrlParam[] { UrlParam.GenParams("id", comboId) });
                return true;
            }
            return false;
        }

        public List<ComboData> GetComboList()
        {
            this.mTableCombo.Clear();
            for (int i = 0; i < Singleton<Table<ComboData>>.me.datas.Length; i++)
            {
                // IsOpen is written onto the shared table rows themselves, not onto copies.
                Singleton<Table<ComboData>>.me.datas[i].IsOpen = Singleton<UserData>.me.player.Battle.BattleBytes.Get(Singleton<Table<ComboData>>.me.datas[i].Id);
                this.mTableCombo.Add(Singleton<Table<ComboData>>.me.datas[i]);
            }
            this.mTableCombo.Sort(new Comparison<ComboData>(Utils.CompareByCombo));
            return this.mTableCombo;
        }
    }
}
