/*
 * Drives one row of the labour instance chapter list. Init binds the row's widgets once and sends
 * the challenge and cleared buttons through a team level check to the owner's callback. UpdateShow
 * reloads the chapter table row for id and decides whether the chapter is unlocked from the
 * previous chapter's clear flag. It then shows how much of the total boss HP has been removed, as
 * a percentage, and calls ResBtnState, which needs data loaded and leaves one of the three buttons
 * visible.
 */
using Client.Data;
using Net.Data;
using System;
using UnityEngine;
using DataMgr;
namespace UI
{
    /// <summary>
    /// 劳工副本Item
    /// </summary>
    class LabourInsItem
    {
        /// <summary>
        /// Chapter table id, set by the owner before UpdateShow, which looks the row up with it.
        /// </summary>
        public int id = 0;
        /// <summary>
        /// Id of the chapter listed just before this one; 0 marks the first row, which UpdateShow
        /// treats as always unlocked.
        /// </summary>
        public int lastId = 0;
        UILabel mInsName;
        UILabel mPrograss;
        UISprite mInsIcon;

        GameObject mTiaoZhanBtn;
        GameObject mTongGuanBtn;
        GameObject mWeiKaiQiBtn;

        bool isInit = false;

        /// <summary>
        /// Full HP of all bosses in the chapter, summed in UpdateShow(true) and used as the divisor
        /// for progress.
        /// </summary>
        long topHp = 0L;

        Action<GameObject> clickDo;

        InstanceChapterData data;

        public void Init(GameObject item, Action<GameObject> c)
        {
            // Later calls are ignored, so the callback from the first call stays in place.
            if (!isInit)
            {
                mInsName = PanelTools.Find<UILabel>(item, "Name");
                mPrograss = PanelTools.Find<UILabel>(item, "JinDu");
                mInsIcon = PanelTools.Find<UISprite>(item, "TuBiao/Icon");

                mTiaoZhanBtn = PanelTools.Find(item, "TiaoZhanButton");
                mTongGuanBtn = PanelTools.Find(item, "YiTongGuanButton");
                mWeiKaiQiBtn = PanelTools.Find(item, "WeiKaiQiButton");

                // The locked button gets no handler, so clicks on it do nothing here.
                UIEventListener.Get(mTiaoZhanBtn).onClick = OnBtnClick;
                UIEventListener.Get(mTongGuanBtn).onClick = OnBtnClick;

                clickDo = c;
                isInit = true;

            }
        }

        void OnBtnClick(GameObject go)
        {
            // Relies on data loaded by UpdateShow; a team below the chapter level gets a warning
            // with the required level, and the callback is not run.
            if (data.Level > UserData.me.player.TeamLevel)
            {
                GameData.Ins.ShowTips(string.Format(Singleton<StringManager>.me.GetById((int)StringIndex.Name883), data.Level),TipsLevel.TipsLevel_WARN);
                return;
            }

            if (clickDo != null)
            {
                clickDo(go);
            }
        }


        public void UpdateShow(bool isFirst = false)
        {
            data = Singleton<Table<InstanceChapterData>>.me.GetById(id);

            if (isFirst)
            {
                mInsName.text = data.Desc + ":" + data.Name;
                mInsIcon.spriteName = "FuBen/" + id;

                // Start and End are inclusive stage ids, e.g. Start 10 and End 12 cover 10, 11 and
                // 12; stages absent from the HP table add nothing.
                for (int i = 0; i <= data.End - data.Start; i++)
                {
                    if (DataManager.getLabourData().bossToalHp.ContainsKey(data.Start + i))
                    {
                        topHp += (long)DataManager.getLabourData().bossToalHp[data.Start + i];
                    }
                }
            }

            //解锁
            bool isOpen = false;
            if (lastId != 0)
            {
                // The clear flag is keyed by the previous chapter id minus 300, e.g. lastId 302
                // reads key 2; a missing key leaves the row locked.
                if (UserData.me.player.Labour.Instance.ChapterClear.ContainsKey(lastId - 300))
                {
                    isOpen = UserData.me.player.Labour.Instance.ChapterClear[lastId - 300];
                }
            }
            else
            {
                isOpen = true;
            }


            bool isTongGuan = false;
            long curHp = 0;
            //计算进度
            if (!isOpen)
            {
                mPrograss.text = "0" + "/100";
            }
            else
            {
                for (int i = 0; i <= data.End - data.Start; i++)
                {
                    // A stage with no recorded remaining HP counts at its full table HP, so an
                    // untouched chapter shows 0 progress.
                    if (UserData.me.player.Labour.Instance.BossesHp.ContainsKey(data.Start + i))
                    {
                        curHp += UserData.me.player.Labour.Instance.BossesHp[data.Start + i];
                    }
                    else
                    {
                        if (DataManager.getLabourData().bossToalHp.ContainsKey(data.Start + i))
                        {
                            curHp += (long)DataManager.getLabourData().bossToalHp[data.Start + i];
                        }

                    }
                }

                Debuger.Log(curHp + "/" + topHp);
                // Percent removed, truncated: curHp 250 of topHp 1000 leaves 25 percent, so p is
                // 75.
                int p = 100 - (int)(curHp / ((float)topHp) * 100);
                mPrograss.text = p.ToString() + "/100";
            }

            ResBtnState(isOpen, isTongGuan);
        }

        public void ResBtnState(bool isOpen, bool isTongGuan)
        {
            // All three start hidden, so one is visible after this method returns.
            mTiaoZhanBtn.SetActive(false);
            mTongGuanBtn.SetActive(false);
            mWeiKaiQiBtn.SetActive(false);

            if (!isOpen)
            {
                mWeiKaiQiBtn.SetActive(true);
                return;
            }

            if (isTongGuan)
            {
                mTongGuanBtn.SetActive(true);
                return;
            }

            mTiaoZhanBtn.SetActive(true);

            // The challenge button stays visible when the level is too low; only its label changes
            // to show the required level, and OnBtnClick does the blocking.
            if (data.Level > UserData.me.player.TeamLevel)
            {
                PanelTools.Find<UILabel>(mTiaoZhanBtn, "Label").text = string.Format(Singleton<StringManager>.me.GetById((int)StringIndex.Name885), data.Level);
            }
            else
                PanelTools.Find<UILabel>(mTiaoZhanBtn, "Label").text = Singleton<StringManager>.me.GetById((int)StringIndex.Name884);
        }

    }
}
