/*
 * Shows the selected beast card from the shared god data in one of three modes chosen by
 * UpdateBtnState: level-up, star-up with a timed training bar, or a locked notice. UpdateUi
 * refreshes the name, power and stars and then calls UpdateBtnState. In star mode that registers
 * UpdateExpStar on the game's CD tick event and calls UpdateTuPo, which recomputes training
 * progress and sets the shared practice state. The training button reads that state in
 * LiftStarFunc to begin training, send the star-up request or open the breakthrough panel, and
 * those requests are given UpdateUi or UpdateTuPo as callbacks. Hide unregisters the tick handler.
 */
using Client.Data;
using DataMgr;
using System;
using System.Collections.Generic;
using UI;
using UnityEngine;
public class UiGodUpLevelAndStarPanel : UiCommon
{

    public UILabel mGodName;                //神兽的名字
    public UILabel mGodLevel;             //神兽的等级
    public UILabel mGodFp;                //神兽的战斗力
    public UILabel mGodProgram;
    public List<GameObject> Stars = new List<GameObject>(); //星级
    public GameObject jiaHao;
    public GameObject UpLevelBtn;

    public GameObject mTuPoBtn;
    public GameObject effectUpStarBtn;
    public GameObject effectUpLevelBtn;

    public UISlider mGodSlider;
    public UILabel mLabel;

    public GameObject obj;

    public GameObject xiulianbtn;      //修炼按钮
    public UILabel tiShiLab;
    public UILabel unlockTip;

    public Action UpdateExp;
    public GameObject redPoint;
    public UILabel timeTishi;
    public UILabel wenzi; //级
    public GameObject EffectUpLevel;
    private GameObject m_practicingTips;    //修炼中提示
    private GameObject m_practicingBtn;  //修炼按钮

    /// <summary>
    /// Id of the card last drawn by UpdateUi; 0 means none, which makes the next UpdateUi write the
    /// power value without animation.
    /// </summary>
    private int cardid = 0;
    private int _totalExp = 0;
    /// <summary>
    /// Star count cached by UpdateTuPo and read by actionClick and OnTuPoClick for their 15-star
    /// cap check; it stays 0 until UpdateTuPo has run.
    /// </summary>
    private int star = 0;
    public override void Init()
    {
        base.Init();
        m_practicingTips = UI.PanelTools.Find(gameObject, "XiuLianZhong");
        UIEventListener.Get(UI.PanelTools.Find(gameObject, "ShengJi/JiaButton")).onClick = OpenUpLevelPanel;
        UIEventListener.Get(UI.PanelTools.Find(gameObject, "ShengJi/Button")).onClick = OnUpLevelClick;
        m_practicingBtn = UI.PanelTools.Find(gameObject, "ShengJi/TuPoButton");
        UIEventListener.Get(m_practicingBtn).onClick = OnTuPoClick;
        UIEventListener.Get(xiulianbtn).onClick = OnPracticingHandler;
        // Scaling to zero hides the training tip while keeping the object active; UpdateTuPo and
        // UpdateBtnState toggle it the same way.
        m_practicingTips.transform.localScale = Vector3.zero;
        mGodFp.text = "0";
    }

    public GameObject getGuideUpStarBtn()
    {
        return UI.PanelTools.Find(gameObject, "ShengJi/Button");
    }
    private void OpenUpLevelPanel(GameObject go)
    {
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.GodLevelUpPanel, null);
    }
    private void OnUpLevelClick(GameObject go)
    {
        // The beast's level can't exceed the team level, so a level already at or above it shows a
        // tip instead of sending the request.
        if (DataManager.getGodData().mCardData.card.Level >= UserData.me.player.TeamLevel)
        {
            GameData.Ins.ShowTips(StringManager.me.GetById(StringIndex.Name909), 2);
            return;
        }
        DataManager.getGodData().SendUplevel(UpdateUi);
    }
    public override void Show()
    {
        base.Show();
        GuideBase guideBase = GuideManager.me.GetGuideNotForced(GuideNotForced.GodUpStar);
        if (guideBase.IsFitCondition())
        {
            guideBase.ProcessGuide();
        }
    }
    /// <summary>
    /// Picks the training button's action from the practice state that UpdateTuPo last set:
    /// NotPracticing starts training, practicing means star exp is full and sends the star-up
    /// request, and HavePracticing opens the breakthrough panel.
    /// </summary>
    public void LiftStarFunc()
    {
        switch (DataManager.getGodData().m_practiceState)
        {
            case PracticeType.NotPracticing:
                // A non-zero AnimalTraining routes the start through a confirm tip that is given
                // actionClick as its callback; otherwise training starts at once.
                if (UserData.me.player.AnimalTraining != 0)
                {
                    PanelManage.me.ShowCommonTips_3(StringManager.me.GetById(StringIndex.Name1134), ErrorID.Def, actionClick);
                }
                else
                {
                    actionClick();
                }
                break;
            case PracticeType.practicing:
                // This check uses Star >= 15 like the other paths, so a card at exactly 15
                // shows the cap tip instead of sending the request.
                if (DataManager.getGodData().mCardData.card.Star >= 15)
                {
                    GameData.Ins.ShowTips(StringManager.me.GetById(StringIndex.Name908), 2);
                    return;
                }
                DataManager.getGodData().SendUpStar(UpdateUi);
                break;
            case PracticeType.HavePracticing:
                OnTuPoClick(null);
                break;
            default:
                break;

        }
    }

    public override void UpdateUi()
    {
        if (UserData.me.player.TeamLevel >= Singleton<Table<LevelData>>.me.datas.Length)
        {
        }
        else
        {
            int nextLevel = 0; //下一个等级
            int tempExp = Singleton<Table<LevelData>>.me.GetById(UserData.me.player.TeamLevel).AnimalLvl_Max;
            for (int i = UserData.me.player.TeamLevel + 1; i < Singleton<Table<LevelData>>.me.datas.Length; i++)
            {
                if (Singleton<Table<LevelData>>.me.GetById(i).AnimalLvl_Max != tempExp)
                {
                    nextLevel = i;
                    break;
                }
            }
        }
        Card card = DataManager.getGodData().mCardData;
        mGodName.text = card.data.CardName;
        // Power display has three cases: with no previous card the value is written directly; for
        // the same card it animates from the shown number to the new one; for a different card it
        // hides the extra label, resets any rolling counter and writes the new value.
        if (cardid != 0)
        {
            if (cardid == card.card.Id)
            {
                int shownFp = 0;
                // If the label text isn't a plain integer, TryParse leaves shownFp at 0, and a
                // shown 0 or an unchanged value skips the animation; e.g. "1200" going to 1350
                // animates, but "0" does not.
                int.TryParse(mGodFp.text, out shownFp);
                if (shownFp > 0 && shownFp != card.card.Fp)
                {
                    Utils.PlayEffect(mGodFp, shownFp, card.card.Fp);
                }
            }
            else
            {
                GameObject poserLabel = UI.PanelTools.FindChild(mGodFp.gameObject, "poserLabel");
                if (poserLabel != null)
                {
                    poserLabel.SetActive(false);
                }
                NumberRolling fpRolling = mGodFp.GetComponent<NumberRolling>();
                if (fpRolling != null)
                {
                    fpRolling.Reset();
                }
                mGodFp.text = UserData.getPowerStr(card.card.Fp);
            }
        }
        else
        {
            mGodFp.text = UserData.getPowerStr(card.card.Fp);
        }
        // Stored after the comparison above so the next call can tell a refresh of the same card
        // from a switch to another one.
        cardid = card.card.Id;
        CardUtils.CardStarView(Stars, card.card.Star, UI.PanelTools.FindChild(gameObject, "Star"), new Vector3(-100f, -150, 0), 1, 20);
        UpdateBtnState();
    }
    public void resetId()
    {
        cardid = 0;
    }
    public void PlayEffect()
    {
        // Turning the effect off first makes SetActive(true) enable it again, which restarts it
        // even when it was already showing.
        EffectUpLevel.SetActive(false);
        EffectUpLevel.SetActive(true);
    }
    private void updateUplevel()
    {
        // Exp needed for the current level comes from the level table; e.g. 37 of 250 gives a
        // slider of 0.148 and timeTatal (250 - 37) / 10 = 21 by integer division.
        _totalExp = Singleton<Table<LevelAnimalData>>.me.GetById(DataManager.getGodData().mCardData.card.Level).Exp;
        mGodSlider.value = (float)DataManager.getGodData().mCardData.card.Exp / (float)_totalExp;
        DataManager.getGodData().timeTatal = (_totalExp - DataManager.getGodData().mCardData.card.Exp) / 10;
        mGodProgram.text = DataManager.getGodData().mCardData.card.Exp + "/" + _totalExp;
        effectUpLevelBtn.SetActive(redPoint.activeSelf);
    }
    public void OnPracticingHandler(GameObject go)
    {
        Debuger.Log(UserData.me.player.AnimalTraining);
        LiftStarFunc();
    }
    private void actionClick()
    {
        // Callback for starting training: a card with 15 stars or more only gets a tip and a full
        // bar; otherwise the begin request is sent with UpdateTuPo as its callback.
        if (star >= 15)
        {
            GameData.Ins.ShowTips(StringManager.me.GetById(StringIndex.Name981), 2);
            mGodSlider.value = 1f;
        }
        else
        {
            DataManager.getGodData().SendXiuLianBegin(UpdateTuPo);
        }
    }
    private void OnTuPoClick(GameObject go)
    {
        if (star >= 15)
        {
            GameData.Ins.ShowTips(StringManager.me.GetById(StringIndex.Name981), 2);
            mGodSlider.value = 1f;
        }
        else
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.GodTuPoPanel, null);
        }
    }

    /// <summary>
    /// Recomputes star training progress and leaves the shared practice state as practicing when
    /// star exp is full (stored or projected), HavePracticing when this card is the one training
    /// but not full, and NotPracticing otherwise.
    /// </summary>
    public void UpdateTuPo()
    {
        //转换状态
        DataManager.getGodData().m_practiceState = PracticeType.NotPracticing;
        // Defaults are restored first, with the tips hidden and the training button shown, and the
        // branches below override them.
        m_practicingTips.transform.localScale = Vector3.zero;
        m_practicingBtn.transform.localScale = Vector3.one;
        effectUpStarBtn.SetActive(false);

        Card card = DataManager.getGodData().mCardData;
        mGodLevel.gameObject.SetActive(false);
        star = card.card.Star;
        // The star table key combines card id and star count; e.g. card 7 at 3 stars reads row
        // 703.
        AnimationUpStarData animationInfo = Singleton<Table<AnimationUpStarData>>.me.GetById(card.card.Id * 100 + star);
        tiShiLab.text = StringManager.me.GetById(StringIndex.Name916);
        // Stored star exp already meets the need, so the tick handler is removed and the card is
        // marked ready to star up.
        if (card.card.ExpStar >= animationInfo.NeedExp)
        {//经验足够
            mGodSlider.value = 1f;
            mGodProgram.text = card.card.ExpStar + "/" + animationInfo.NeedExp;
            Game.Ins.UpdateCDTimeDo -= UpdateExpStar;
            Game.Ins.CancleInvokeDo();
            mLabel.text = StringManager.me.GetById(StringIndex.Name905);
            DataManager.getGodData().m_practiceState = PracticeType.practicing;
            effectUpStarBtn.SetActive(true);
            if (card.card.Star < 15)
            {
                tiShiLab.text = StringManager.me.GetById(StringIndex.Name914);
            }
            else
            {
                tiShiLab.text = StringManager.me.GetById(StringIndex.Name915);
                timeTishi.gameObject.SetActive(false);
            }
            timeTishi.gameObject.SetActive(false);
        }
        else
        {//经验不够
            mLabel.text = StringManager.me.GetById(StringIndex.Name1133);
            // Progress is projected from elapsed time at 10 exp per whole minute, and an
            // UpStarTime of 0 counts as no time. E.g. 150 s since UpStarTime gives 2 minutes, so
            // ExpStar 30 becomes 50, which gives a slider of 0.5 against NeedExp 100 and timeTatal
            // (100 - 50) / 10 = 5.
            long elapsedSeconds = (card.card.UpStarTime == 0L) ? 0L : (Singleton<ServerTime>.me.serverTime - card.card.UpStarTime);
            int minutes = (int)(elapsedSeconds / 60L);
            int starExp = card.card.ExpStar + minutes * 10;
            mGodSlider.value = (float)starExp / (float)animationInfo.NeedExp;
            effectUpStarBtn.SetActive(false);
            if (starExp >= animationInfo.NeedExp)
            {
                Game.Ins.UpdateCDTimeDo -= UpdateExpStar;
                Game.Ins.CancleInvokeDo();
                // Projected exp is clamped so the label and remaining time never go past NeedExp.
                starExp = animationInfo.NeedExp;
                mLabel.text = StringManager.me.GetById(StringIndex.Name905);
                DataManager.getGodData().m_practiceState = PracticeType.practicing;
                effectUpStarBtn.SetActive(true);
                if (card.card.Star < 15)
                {
                    tiShiLab.text = StringManager.me.GetById(StringIndex.Name914);
                }
                else
                {
                    tiShiLab.text = StringManager.me.GetById(StringIndex.Name915);
                    timeTishi.gameObject.SetActive(false);
                }
            }
            else
            {
                // Only the card named by AnimalTraining is shown as in training; the tips replace
                // the training button.
                if (DataManager.getGodData().mCardData.card.Id == UserData.me.player.AnimalTraining)
                {
                    mLabel.text = StringManager.me.GetById(StringIndex.Name1132);
                    effectUpStarBtn.SetActive(false);
                    DataManager.getGodData().m_practiceState = PracticeType.HavePracticing;
                    m_practicingTips.transform.localScale = Vector3.one;
                    m_practicingBtn.transform.localScale = Vector3.zero;
                }
                if (card.card.Star >= 15)
                {
                    tiShiLab.text = StringManager.me.GetById(StringIndex.Name915);
                    timeTishi.gameObject.SetActive(false);
                    obj.SetActive(false);
                }
            }
            timeTishi.gameObject.SetActive(true);
            DataManager.getGodData().timeTatal = (animationInfo.NeedExp - starExp) / 10;
            mGodProgram.text = starExp + "/" + animationInfo.NeedExp;
            timeTishi.text = DataManager.getGodData().GetUpNeedTime();
        }
        // For 15 stars or more these run last and override the settings above: no bar text, no
        // timer and a full slider.
        if (card.card.Star >= 15)
        {
            effectUpStarBtn.SetActive(false);
            mGodSlider.value = 1f;
            timeTishi.gameObject.SetActive(false);
            mGodProgram.text = string.Empty;
        }
        // Optional hook invoked after every recompute.
        if (UpdateExp != null)
        {
            UpdateExp();
        }
    }

    private void UpdateExpStar()
    {
        // Runs on every CD tick while registered but only refreshes when elapsed seconds are a
        // multiple of 60, that is once a minute; with UpStarTime 0, elapsed stays 0, so every tick
        // refreshes.
        long elapsedSeconds = (DataManager.getGodData().mCardData.card.UpStarTime == 0L) ? 0L : (Singleton<ServerTime>.me.serverTime - DataManager.getGodData().mCardData.card.UpStarTime);
        if (elapsedSeconds % 60L == 0L)
        {
            UpdateTuPo();
        }
    }

    public void UpdateBtnState()
    {
        unlockTip.text = string.Empty;
        // Level-up mode applies when the shared tag says so; otherwise star-up mode applies if
        // that system is unlocked, and if not, the locked notice is shown.
        if (DataManager.getGodData().showTag == GodTag.UpLevel)
        {//升级
            mGodSlider.gameObject.SetActive(true);
            obj.SetActive(false);
            mTuPoBtn.SetActive(false);
            jiaHao.SetActive(true);
            UpLevelBtn.SetActive(true);
            mGodLevel.gameObject.SetActive(true);
            wenzi.gameObject.SetActive(true);
            timeTishi.gameObject.SetActive(false);
            xiulianbtn.SetActive(false);
            updateUplevel();
            m_practicingTips.transform.localScale = Vector3.zero;
        }
        else if (SystemUnlockShowData.me.CanOpen(SystemUnlockType.GodUpStar))
        {//升星
            mGodSlider.gameObject.SetActive(true);
            obj.SetActive(true);
            // Removing before adding keeps exactly one subscription however often this branch
            // runs.
            Game.Ins.UpdateCDTimeDo -= UpdateExpStar;
            Game.Ins.UpdateCDTimeDo += UpdateExpStar;
            Game.Ins.InvokeRepet();
            mTuPoBtn.SetActive(true);
            jiaHao.SetActive(false);
            UpLevelBtn.SetActive(false);
            mGodLevel.gameObject.SetActive(false);
            wenzi.gameObject.SetActive(false);
            timeTishi.gameObject.SetActive(true);
            xiulianbtn.SetActive(true);
            UpdateTuPo();
        }
        else
        {//神兽未解锁
            unlockTip.text = SystemUnlockShowData.me.unlockText;
            mGodSlider.gameObject.SetActive(false);
            obj.SetActive(false);
            mTuPoBtn.SetActive(false);
            jiaHao.SetActive(false);
            UpLevelBtn.SetActive(false);
            mGodLevel.gameObject.SetActive(false);
            wenzi.gameObject.SetActive(false);
            timeTishi.gameObject.SetActive(false);
            xiulianbtn.SetActive(false);
            m_practicingTips.transform.localScale = Vector3.zero;
        }

        mGodLevel.text = DataManager.getGodData().mCardData.card.Level.ToString();
    }

    /// <summary>
    /// 当面板关闭时 计时器销毁 
    /// </summary>
    public void ResTimeCD()
    {
        Game.Ins.UpdateCDTimeDo -= UpdateExpStar;
        Game.Ins.CancleInvokeDo();
    }

    public override void Hide()
    {
        base.Hide();
        // Unregisters the tick handler so UpdateExpStar stops running once the panel is hidden.
        ResTimeCD();
    }
}
