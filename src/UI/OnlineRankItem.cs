/*
 * Renders one row of an online arena leaderboard: a player's name, head icon, frame, level, VIP,
 * server name, rank and up to four weekly reward slots. Init must run once to cache the child
 * widgets by path and to hook the row click. After that, either UpdateShow fills the row from
 * another player's entry, or UpdateMyRank fills it from the local player's own data. Both set pos,
 * draw the rank through UpdateRank and then rebuild rewards through UpdateRewardItem.
 * UpdateRewardItem uses pos to pick a reward row from the table that matches the current
 * rankShowType.
 */
using UnityEngine;
using Net.Data;
using Client.Data;
using DataMgr;

namespace UI
{
    public class OnlineRankItem : MonoBehaviour
    {
        /// <summary>
        /// Set by Init and invoked by OnClickHandle, so the handler passed to Init must be non-null
        /// before the row can be clicked.
        /// </summary>
        public OnClick OnClickEventHandle;
        private GameObject mBaseGo;
        private TopData mTopData;

        private UILabel name;
        private UISprite headIcon;
        private UISprite headKuang;
        private UILabel poslbl;
        private UILabel level;
        private UILabel vip;
        private UILabel serverName;
        /// <summary>
        /// One-based rank shown by the row. It is also the key for the reward lookup and the value
        /// passed to the click handler.
        /// </summary>
        private int pos;
        GameObject rankParent;
        /// <summary>
        /// Four reward slot objects, Reward/JiangLi1 to JiangLi4, indexed in step with itemdatas.
        /// </summary>
        GameObject[] items = new GameObject[4];
        /// <summary>
        /// Up to five digit sprites for ranks outside the top three. initialPos keeps their Init
        /// positions so that each centering pass starts from the same layout.
        /// </summary>
        UISprite[] spPaiMingNums = new UISprite[5];
        Vector3[] initialPos = new Vector3[5];
        /// <summary>
        /// One badge object for each of ranks 1, 2 and 3, in that order.
        /// </summary>
        GameObject[] topThree = new GameObject[3];
        /// <summary>
        /// Filled in order by getItemDatas and cleared at the start of each UpdateRewardItem.
        /// </summary>
        itemInfo[] itemdatas = new itemInfo[4];//奖励物品

        public delegate void OnClick(TopData data, int index);
        /// <summary>
        /// Must run before UpdateShow or UpdateMyRank. It caches each widget by its child path and
        /// snapshots the digit sprites' starting positions, which UpdateRank resets to on every
        /// call.
        /// </summary>
        public void Init(OnClick _onClickEventHandle)
        {
            OnClickEventHandle = _onClickEventHandle;
            mBaseGo = base.gameObject;
            name = PanelTools.Find<UILabel>(mBaseGo, "MingZi");
            headIcon = PanelTools.Find<UISprite>(mBaseGo, "TouXiangXinXi/TouXiang");
            headKuang = PanelTools.Find<UISprite>(mBaseGo, "TouXiangXinXi/TouXiangKuang");
            poslbl = PanelTools.Find<UILabel>(mBaseGo, "MingCi/Label");
            level = PanelTools.Find<UILabel>(mBaseGo, "DengJi/DengJi");
            vip = PanelTools.Find<UILabel>(mBaseGo, "Vip/Num");
            serverName = PanelTools.Find<UILabel>(mBaseGo, "FuWuQi/Label");
            rankParent = PanelTools.Find(mBaseGo, "MingCi/Rank");
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = PanelTools.Find(mBaseGo, "Reward/JiangLi" + (i + 1));
            }
            for (int i = 0; i < spPaiMingNums.Length; i++)
            {
                spPaiMingNums[i] = PanelTools.Find<UISprite>(mBaseGo, "MingCi/Rank/Num" + i);
                initialPos[i] = spPaiMingNums[i].transform.localPosition;
            }
            topThree[0] = PanelTools.Find(mBaseGo, "MingCi/First");
            topThree[1] = PanelTools.Find(mBaseGo, "MingCi/Second");
            topThree[2] = PanelTools.Find(mBaseGo, "MingCi/San");
            // A click anywhere on the row goes to OnClickHandle. UpdateMyRank clears this for the
            // player's own row.
            UIEventListener.Get(mBaseGo).onClick = OnClickHandle;
            mBaseGo = base.gameObject;
        }

        /// <summary>
        /// index is zero-based, so index 0 becomes pos 1 and shows the first top-three badge.
        /// </summary>
        public void UpdateShow(TopData topData, int fp, int index)
        {
            // All badges are hidden first because UpdateRank's digit branch does not touch them.
            for (int i = 0; i < 3; i++)
            {
                topThree[i].SetActive(false);
            }
            pos = index + 1;
            mTopData = topData;
            // The nickname is cut at its first '[', so "Abc[S2]" shows as "Abc". A name without
            // '[' is shown whole.
            int temp = mTopData.Nick.IndexOf('[');
            if (temp != -1)
                name.text = mTopData.Nick.Substring(0, temp);
            else
                name.text = mTopData.Nick;

            // Head 1000 together with Sex 0 uses a fixed sprite name. Every other combination
            // resolves its icon through the head-port lookup.
            if (mTopData.Head == 1000 && mTopData.Sex == 0)
                headIcon.spriteName = "C0000_nv";
            else
                ParameterDef.SetHeadAtlasAndIcon(headIcon, UserData.me.GetHeadPort(mTopData.Head));
            headKuang.spriteName = UserData.me.GetFrameHead(mTopData.Frame);
            UpdateRank(pos);
            level.text = mTopData.Level.ToString();
            vip.text = topData.Vip.ToString();
            serverName.text = DataManager.getArenaOnlineData().GetServerName(topData.ServerId);
            UpdateRewardItem();
        }

        /// <summary>
        /// Fills the row for the local player. Name, head, frame, level and VIP come from UserData
        /// rather than from mTopData.
        /// </summary>
        public void UpdateMyRank()
        {
            for (int i = 0; i < 3; i++)
            {
                topThree[i].SetActive(false);
            }
            mTopData = UserData.me.player.CrossArena.TopData;
            name.text = UserData.me.player.User.Nick;
            // The own-server board takes MyRank as given. The other board converts the zero-based
            // Position to one-based, and uses 10001 when the player has no entry.
            if (DataManager.getArenaOnlineData().rankShowType == RankType.MySever)
            {
                pos = DataManager.getArenaOnlineData().mArenaTopData.MyRank;
            }
            else
            {
                if (mTopData == null)
                {
                    pos = 10001;
                }
                else
                {
                    pos = mTopData.Position + 1;
                }
            }
            if (UserData.me.player.User.HeadPort == 1000 && UserData.me.player.User.Sex == 0)
                headIcon.spriteName = "C0000_nv";
            else
                ParameterDef.SetHeadAtlasAndIcon(headIcon, UserData.me.GetHeadPort(UserData.me.player.User.HeadPort));
            headKuang.spriteName = UserData.me.GetFrameHead(UserData.me.player.User.Frame);
            if (DataManager.getArenaOnlineData().rankShowType == RankType.MySever)
            {
                // On the own-server board a rank of 0 replaces the digits with a text label and
                // hides the digit container.
                if (pos != 0)
                {
                    UpdateRank(pos);
                }
                else
                {
                    poslbl.gameObject.SetActive(true);
                    poslbl.text = Singleton<StringManager>.me.GetById(StringIndex.Name93);
                    rankParent.SetActive(false);
                }
            }
            else
            {
                UpdateRank(pos);
            }
            level.text = UserData.me.player.TeamLevel.ToString();
            vip.text = UserData.me.player.Vip.ToString();
            // With no entry there is no server id to look up, so the label is left empty.
            serverName.text = mTopData == null ? string.Empty : DataManager.getArenaOnlineData().GetServerName(mTopData.ServerId);
            UpdateRewardItem();
            // The player's own row does not raise the click callback.
            UIEventListener.Get(mBaseGo).onClick = null;
        }

        /// <summary>
        /// Rebuilds the four reward slots for the current pos. Flags are cleared first because
        /// getItemDatas only fills slots whose flag is false, so stale flags would keep an earlier
        /// rank's rewards. The no-reward object is shown only when the matching table has no row
        /// for pos, and then every slot stays hidden.
        /// </summary>
        private void UpdateRewardItem()
        {
            for (int i = 0; i < 4; i++)
            {
                itemdatas[i].b = false;
            }
            PanelTools.Find(mBaseGo, "Reward/WuJiangLi").SetActive(false);
            if (DataManager.getArenaOnlineData().rankShowType == RankType.MySever)
            {
                GloryLanData _gloryLanData = UiArenaOnlineData.gloryLanData(pos);
                if (_gloryLanData != null)
                {
                    getItemDatas(_gloryLanData.WeekCoin, _gloryLanData.WeekDiamond, _gloryLanData.WeekGloryCoin, _gloryLanData.Item, _gloryLanData.ItemCount);
                }
                else
                {
                    PanelTools.Find(mBaseGo, "Reward/WuJiangLi").SetActive(true);
                }
            }
            else
            {
                GloryIntData _gloryIntData = UiArenaOnlineData.gloryIntData(pos);
                if (_gloryIntData != null)
                {
                    getItemDatas(_gloryIntData.WeekCoin, _gloryIntData.WeekDiamond, _gloryIntData.WeekGloryCoin, _gloryIntData.Item, _gloryIntData.ItemCount);
                }
                else
                {
                    PanelTools.Find(mBaseGo, "Reward/WuJiangLi").SetActive(true);
                }
            }

            for (int i = 0; i < 4; i++)
            {
                if (!itemdatas[i].b)
                {
                    items[i].SetActive(false);
                }
                else
                {
                    items[i].SetActive(true);
                    SetItem(i, itemdatas[i]);
                }
            }
        }

        /// <summary>
        /// Puts each non-zero reward into the first free slot, in the order coin, diamond, glory
        /// coin, item. Currencies get iconType 1, 2 or 3, while the item stores its id there.
        /// Example: coin 500, diamond 0, glorycoin 20 and item 3001 x2 fill slot 0 with (500, 1),
        /// slot 1 with (20, 3) and slot 2 with (2, 3001), and slot 3 stays empty. With four kinds
        /// and four cleared slots, each kind finds a free slot.
        /// </summary>
        private void getItemDatas(int coin, int diamond, int glorycoin, int itemid, int count)
        {
            if (coin != 0)
            {
                for (int i = 0; i < itemdatas.Length; ++i)
                {
                    if (!itemdatas[i].b)
                    {
                        itemdatas[i].count = coin;
                        itemdatas[i].iconType = 1;
                        itemdatas[i].b = true;
                        break;
                    }
                }

            }
            if (diamond != 0)
            {
                for (int i = 0; i < itemdatas.Length; ++i)
                {
                    if (!itemdatas[i].b)
                    {
                        itemdatas[i].count = diamond;
                        itemdatas[i].iconType = 2;
                        itemdatas[i].b = true;
                        break;
                    }
                }
            }
            if (glorycoin != 0)
            {
                for (int i = 0; i < itemdatas.Length; ++i)
                {
                    if (!itemdatas[i].b)
                    {
                        itemdatas[i].count = glorycoin;
                        itemdatas[i].iconType = 3;
                        itemdatas[i].b = true;
                        break;
                    }
                }
            }
            if (itemid != 0)
            {
                for (int i = 0; i < itemdatas.Length; ++i)
                {
                    if (!itemdatas[i].b)
                    {
                        itemdatas[i].count = count;
                        itemdatas[i].b = true;
                        itemdatas[i].iconType = itemid;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Maps currency types 1 to 3 to sprite names. Any other value gives an empty string.
        /// </summary>
        private string getCurrentyIcon(int type)
        {
            if (type == 1)
            {
                return "JinBi01";
            }
            if (type == 2)
            {
                return "ZuanShi01";
            }
            if (type == 3)
            {
                return "RongYaoBi01";
            }
            return string.Empty;
        }

        /// <summary>
        /// b marks a slot as used. iconType holds either a currency type from 1 to 3 or an item id,
        /// as set by getItemDatas.
        /// </summary>
        struct itemInfo
        {
            public bool b;
            public int count;
            public int iconType;
        }

        /// <summary>
        /// The item table is tried first. When it has no row for iconType, the value is treated as
        /// a currency type. The count is shown with an "x" prefix, e.g. "x500".
        /// </summary>
        private void SetItem(int index, itemInfo info)
        {
            PanelTools.FindChild<UILabel>(items[index], "Num1").text = "x" + info.count;
            string icon = string.Empty;
            ItemData data = Singleton<Table<ItemData>>.me.GetById(info.iconType);
            if (data == null)
            {
                icon = getCurrentyIcon(info.iconType);
            }
            else
            {
                icon = data.Icon;
            }
            ParameterDef.SetItemAtlasAndIcon(items[index].GetComponent<UISprite>(), icon, false);
        }

        /// <summary>
        /// Reports the stored entry and the one-based rank.
        /// </summary>
        void OnClickHandle(GameObject go)
        {
            OnClickEventHandle(mTopData, pos);
        }

        /// <summary>
        /// Ranks 1 to 3 show exactly one badge and no digits. Any other value, including 0, is
        /// drawn digit by digit. The digit container and the text label are both hidden first, so
        /// only one form of rank is visible.
        /// </summary>
        void UpdateRank(int pos)
        {
            rankParent.SetActive(false);
            poslbl.gameObject.SetActive(false);
            if (pos != 0 && pos <= 3)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (i == (pos - 1))
                    {
                        topThree[i].SetActive(true);
                    }
                    else
                    {
                        topThree[i].SetActive(false);
                    }
                }
                return;
            }
            rankParent.SetActive(true);
            // Each character picks the sprite "num/num_" plus that digit. Rank 42 puts num_4 on
            // sprite 0 and num_2 on sprite 1 and hides sprites 2 to 4. Only the first five
            // characters have a sprite.
            string str = pos.ToString();
            Vector3 firstPos = Vector3.zero;
            Vector3 lastPos = Vector3.zero;
            for (int i = 0; i < spPaiMingNums.Length; i++)
            {

                if (i < str.Length)
                {
                    // Positions are reset to the Init snapshot before centering, so repeated calls
                    // do not pile up offsets.
                    spPaiMingNums[i].transform.localPosition = initialPos[i];

                    if (i == 0) firstPos = spPaiMingNums[i].transform.localPosition;
                    lastPos = spPaiMingNums[i].transform.localPosition;
                    spPaiMingNums[i].gameObject.SetActive(true);
                    spPaiMingNums[i].spriteName = "num/num_" + str[i];
                }
                else
                {
                    spPaiMingNums[i].gameObject.SetActive(false);
                }
            }
            UpdatePosSprite(firstPos, lastPos);
        }

        /// <summary>
        /// Centers the used digits by subtracting the midpoint of the first and last used positions
        /// from each active sprite. Example: two digits at x 0 and x 20 give a midpoint of 10 and
        /// move to -10 and 10. Hidden sprites are not moved.
        /// </summary>
        void UpdatePosSprite(Vector3 v1, Vector3 v2)
        {
            Vector3 Offect = (v1 + v2) * 0.5f;
            for (int i = 0; i < 5; i++)
            {
                if (spPaiMingNums[i].gameObject.activeSelf)
                {
                    spPaiMingNums[i].transform.localPosition -= Offect;
                }
            }
        }
    }
}
