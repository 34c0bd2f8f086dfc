/*
 * Shows a card's two friendship groups: for each open group it lists up to three partner cards,
 * totals the bonus they grant per attribute type, and derives a quality tier for the group from
 * this card's quality and its partners'. UpdateFriendShip rebuilds everything: it resets the
 * per-group arrays, runs FriendShipInit on each open entry to build display records and fill the
 * quality lists, picks the tier, sums SetValue bonuses for it, then shows each open group through
 * FriendShipShow and closes gaps with ItemNewResetPos. The quality lists and accumulators are
 * fields shared across these calls and are cleared at the end of each group. FriendItem draws one
 * partner slot and FriendShipItemData carries one entry's display values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Client.Data;
using UI;
public class UICardTeZhi : UiCommon
{
    public GameObject GuiZiBtn;
    public GameObject guiTips;

    /// <summary>
    /// One record per open entry with its attribute type and current value, rebuilt on each
    /// UpdateFriendShip.
    /// </summary>
    public List<MFriendShip> Flist = new List<MFriendShip>();

    Card card;
    /// <summary>
    /// Display records per group, filled by FriendShipInit and read by FriendShipShow.
    /// </summary>
    private List<FriendShipItemData>[] FriendShipItemList = new List<FriendShipItemData>[2];
    /// <summary>
    /// Set true for both groups at the start of each rebuild and turned false once an open entry's
    /// partner has no relation; it only goes from true to false while a group is built.
    /// </summary>
    private bool[] FriendShipIsActive = new bool[2];
    /// <summary>
    /// Fourteen slots per group, indexed directly by attribute type 1 to 13. Index 0 is never added
    /// to.
    /// </summary>
    private int[][] AddValue = new int[2][];
    private int[][] QualityValue = new int[2][];
    /// <summary>
    /// Local positions of the group roots, captured once when the first entry is built, so
    /// compaction always starts from these first recorded positions.
    /// </summary>
    private List<Vector3> poslist = new List<Vector3>();
    public List<GameObject> itemNew = new List<GameObject>(); 
    /// <summary>
    /// Per-group label showing the summed bonus, found as the value child of each group root.
    /// </summary>
    private UILabel[] valueLables = new UILabel[2];
    /// <summary>
    /// Two groups by three partner slots; FriendShipShow fills columns 0 to 2.
    /// </summary>
    private FriendItem[,] mFriendItem = new FriendItem[2,3];
    /// <summary>
    /// Index 0 colours the group name when the group is active, index 1 when it is not.
    /// </summary>
    private Color[] textColor = new Color[2] { new Color(255 / 255f, 229 / 255f, 0.47555557f, 255 / 255f), new Color(100 / 255f, 100 / 255f, 100 / 255f, 255 / 255f) };

    /// <summary>
    /// Running bonus for the chosen tier, summed by SetValue and shown through qulityString in the
    /// group's QualityValue label; both are reset after each group.
    /// </summary>
    private float qualityNum;
    private string qulityString;
    /// <summary>
    /// Higher of this card's and the last entry's partner quality, as returned by QualityCompare.
    /// </summary>
    private int qualityJiban;
    /// <summary>
    /// Count of open entries built in the current group.
    /// </summary>
    private int qualityIndex;
    private int cardQuality;

    /// <summary>
    /// itemNew is expected to hold exactly two group roots: mFriendItem has two rows, and the label
    /// loop below reads indices 0 and 1. Each root supplies three JiBanItem children for the
    /// partner slots.
    /// </summary>
    public override void Init()
    {
        for (int i = 0; i < itemNew.Count; i++)
        {      
            for (int j = 0; j < 3; j++)
            {
                mFriendItem[i, j] = new FriendItem(PanelTools.Find(itemNew[i], "JiBanItem" + (j + 1)),PanelTools.Find<UISprite>(itemNew[i], "JiBanItem" + (j + 1) + "/TouXiang/Kuang"),PanelTools.Find<UISprite>(itemNew[i], "JiBanItem" + (j + 1) + "/TouXiang/Icon"), PanelTools.Find<UILabel>(itemNew[i], "JiBanItem" + (j + 1) + "/Name"), PanelTools.Find<UILabel>(itemNew[i], "JiBanItem" + (j + 1) + "/ShuXing"),PanelTools.Find(itemNew[i], "JiBanItem" + (j + 1) + "/JiaHao"));
            }          
        }
        for (int i = 0; i < 2; i++)
        {
            valueLables[i] = PanelTools.Find<UILabel>(itemNew[i], "value"); 
        }
        UIEventListener.Get(GuiZiBtn).onClick = GuiZheClick;
        UIEventListener.Get(PanelTools.Find(guiTips, "Sprite")).onClick = closeGuiZhe;
        guiTips.SetActive(false);
    }

    void GuiZheClick(GameObject go)
    {
        guiTips.SetActive(true);
    }

    void closeGuiZhe(GameObject go)
    {
        guiTips.SetActive(false);
    }

    void onOpenTalentPanel(GameObject go)
    {
        // The talent refresh panel opens only when this unlock check passes.
        if (!SystemUnlockShowData.me.CanOpen(SystemUnlockType.CardTalent, true))
            return;

        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.SkillTalentRefreshPanel);
    }
    public override void UpdateUi()
    {
        UpdateFriendShip();
    }


    void UpdateFriendShip()
    {
        HideIitem();
        Flist.Clear();
        card = UiCardData.me.card;
        // This card's quality from the player's cards; QualityCompare measures every partner
        // against it.
        cardQuality = Singleton<UserData>.me.player.Cards[card.data.Id].Quality;
        for (int j = 0; j < AddValue.Length; j++)
        {
            // AddValue gets fourteen slots so attribute types up to 13 index it directly.
            AddValue[j] = new int[14];
            QualityValue[j] = new int[13];
            for (int i = 0; i < AddValue[j].Length; i++)
            {
                AddValue[j][i] = 0;
            }
            for (int i = 0; i < QualityValue[j].Length; i++)
            {
                QualityValue[j][i] = 0;
            }
        }
        FriendShipManager fm = new FriendShipManager(card.data.Id);
        // Group roots are hidden and their text blanked first; only open groups are shown again
        // after the build.
        for (int i = 0; i < itemNew.Count; i++)
            itemNew[i].SetActive(false);

        for (int i = 0; i < itemNew.Count; i++)
        {
            InitItemNew(i);
        }

        FriendShipIsActive[0] = true;
        FriendShipIsActive[1] = true;

        for (int i = 0; i < fm.friendList.Length; i++)
        {
            FriendShipItemList[i] = new List<FriendShipItemData>();
            FriendShipItemList[i].Clear();
            // A closed group keeps an empty list and skips every tier step.
            if (!fm.FriendShipIsOpenByGroup(i))
                continue;
            foreach (Friend item in fm.friendList[i])
            {
                FriendShipInit(i, item, card);
            }
            string str = string.Empty;
            // Sorting then reversing leaves qualityArray in descending order, so element 0 is the
            // highest quality seen.
            qualityArray.Sort();
            qualityArray.Reverse();
            UILabel namelabel = itemNew[i].transform.Find("PinZhiName").GetComponent<UILabel>();
            int _quality = 0;
            // When every open partner has the card's own quality, the tier is one above it;
            // otherwise it is the highest of the per-entry maxima. E.g. card quality 5 with
            // partners 5, 5, 5 gives tier 6 and the Name1128 suffix; partners 3, 7, 5 give maxima
            // 5, 7, 5 and tier 7. With no open entries isAllTrue is true and qualityJiban is 0, so
            // the tier is 1.
            if (isAllTrue())
            {
                str = ((qualityJiban + 1) * qualityIndex).ToString();
                namelabel.text = " " + GetCardLevelStr(qualityJiban + 1) + StringManager.me.GetById(StringIndex.Name1128) + " ：";
                _quality = qualityJiban + 1;
            }
            else
            {
                str = ((qualityArray[0]) * qualityIndex).ToString();
                namelabel.text = " " + GetCardLevelStr(qualityArray[0]) + " ：";
                _quality = qualityArray[0];
            }
            // A quality-14 card with all partners equal would get tier 15 from the branch above;
            // this replaces it with 14 and a fixed label.
            if (isAllTrue() && cardQuality == 14)
            {
                str = StringManager.me.GetById(StringIndex.Name1121); 
                namelabel.text = str;
                _quality = 14;
            }

            // Every entry in the group, open or not, adds its value for the chosen tier.
            foreach (Friend item in fm.friendList[i])
            {
                SetValue(item, _quality);
            }

            Color[] colors = UiCardData.me.GetColorsByQuality(_quality);
            namelabel.gradientTop = colors[0];
            namelabel.gradientBottom = colors[1];
            namelabel.effectColor = colors[2];

            // The shared accumulators are reset so the next group starts empty; they must be
            // cleared before FriendShipInit runs for another group.
            qualityIndex = 0;
            qualityJiban = 0;
            qualityIndexArray.Clear();
            qualityArray.Clear();
            // The label takes the total that SetValue built just above, before it is cleared.
            UILabel label = itemNew[i].transform.Find("QualityValue").GetComponent<UILabel>();
            label.text = qulityString;
            qualityNum = 0;
            qulityString = string.Empty;
        }

        // Open groups are shown and filled only after both groups are built; closed ones stay
        // hidden.
        for (int i = 0; i < fm.friendList.Length; i++)
        {
            if (fm.FriendShipIsOpenByGroup(i))
            {
                itemNew[i].SetActive(true);
                FriendShipShow(i);
            }
            else
            {
                itemNew[i].SetActive(false);
            }
        }
        // Moves the visible groups up into the first recorded positions.
        ItemNewResetPos();
    }

    /// <summary>
    /// Adds the entry's TargetValues element at index quality - 1, so tier 7 reads element 6. Types
    /// 6 and 7 are stored in hundredths and shown as a percent, e.g. 250 becomes 2.5%. The string
    /// format follows the last entry added, while the sum mixes all types.
    /// </summary>
    void SetValue(Friend fm, int quality)
    {
        if (fm.TargetType == 6 || fm.TargetType == 7)
        {
            this.qualityNum += (float)fm.TargetValues[quality - 1] / 100;
            this.qulityString = this.qualityNum + "%";
            return;
        }

        this.qualityNum += (float)fm.TargetValues[quality - 1];
        this.qulityString = this.qualityNum.ToString();
    }

    /// <summary>
    /// Builds one display record for an open entry and records its quality comparison; closed
    /// entries add nothing and do not count toward qualityIndex.
    /// </summary>
    void FriendShipInit(int groupindex, Friend friendShip, Card card, bool isNext = false)
    {
        Net.Data.RelationProperty item;
        CardTableData _card;
        string typeStr = null;
        string cardLevelStr = null;
        string nextValuestr = null;

        if (poslist.Count == 0)
            for (int i = 0; i < itemNew.Count; i++)
            {
                poslist.Add(itemNew[i].transform.localPosition);
            }

        int _quality = 1;

        bool isMax = false;
        float nextvalue = 0;
        bool isHave = false;
        if (friendShip.FriendShipIsOpen)
        {
            cardLevelStr = StringManager.me.GetById(StringIndex.Name93);
            // With a relation, the partner's quality becomes the entry quality and the next value
            // is TargetValues at that quality, one index past the current tier; at a quality equal
            // to the array length there is no next step and Name190 is shown. E.g. quality 3 with
            // five values shows element 3 as the next value.
            if (Singleton<UserData>.me.player.Cards[card.data.Id].Relations[groupindex].ContainsKey(friendShip.TargetId))
            {
                isHave = true;
                item = Singleton<UserData>.me.player.Cards[card.data.Id].Relations[groupindex][friendShip.TargetId];
                cardLevelStr = GetCardLevelStr(Singleton<UserData>.me.player.Cards[friendShip.TargetId].Quality);
                _quality = Singleton<UserData>.me.player.Cards[friendShip.TargetId].Quality;
                if (Singleton<UserData>.me.player.Cards[friendShip.TargetId].Quality == friendShip.TargetValues.Length)
                {
                    //已到最大值
                    nextValuestr = StringManager.me.GetById(StringIndex.Name190);
                    isMax = true;
                }
                else
                {
                    nextvalue = friendShip.TargetValues[Singleton<UserData>.me.player.Cards[friendShip.TargetId].Quality];
                    nextValuestr = StringManager.me.GetById(StringIndex.Name191);
                }
            }
            else
            {
                // Without a relation, a placeholder with type -1 and value 0 stands in, the first
                // tier value is shown as the goal, the quality stays 1 and the whole group is
                // marked inactive.
                item = new Net.Data.RelationProperty();
                item.Type = -1;
                item.Value = 0;
                nextvalue = friendShip.TargetValues[0];
                nextValuestr = StringManager.me.GetById(StringIndex.Name191);
                FriendShipIsActive[groupindex] = false;
            }

            float rpValuePercent = 0;

            // Also adds the relation value into AddValue under this entry's target type.
            typeStr = GetTypeStr(groupindex, friendShip.TargetType, item.Value, rpValuePercent, nextvalue);
            String str;
            MFriendShip mf = new MFriendShip();
            mf.mType = friendShip.TargetType;
            mf.mTypeValue = item.Value;
            Flist.Add(mf);

            if (friendShip.TargetType == 6 || friendShip.TargetType == 7)
            {
                // Types 6 and 7 show hundredths with two decimals, e.g. 1250 as 12.50%.
                str = (item.Value / 100f).ToString("0.00") + "%";
                if (!isMax)
                    nextValuestr += (nextvalue / 100f).ToString("0.00") + "%";
            }
            else
            {
                str = item.Value.ToString();
                if (!isMax)
                    nextValuestr = nextValuestr + nextvalue;
            }
            _card = Singleton<Table<CardTableData>>.me.GetById(friendShip.TargetId);
            // The record captures the group flag as it is now, so entries built before a missing
            // relation keep true.
            FriendShipItemList[groupindex].Add(new FriendShipItemData(_quality, _card, friendShip.Name, _card.CardName, cardLevelStr, typeStr, item.Value, str, nextValuestr, FriendShipIsActive[groupindex], isHave, friendShip.TargetType));
            // The comparison runs after the record is built: qualityArray gets max(card, partner)
            // and qualityIndexArray gets 0 for equal, 1 when the card is higher and 2 when the
            // partner is higher.
            qualityJiban = QualityCompare(_quality);
            qualityArray.Add(qualityJiban);
            qualityIndexArray.Add(compareInt);
            
            qualityIndex++;
        }
    }


    List<int> qualityIndexArray = new List<int>();
    List<int> qualityArray = new List<int>();
    /// <summary>
    /// Code of the last QualityCompare; the initial 4 is overwritten before it is ever read.
    /// </summary>
    int compareInt = 4;

    /// <summary>
    /// True when every recorded comparison was equal, and also when none was recorded.
    /// </summary>
    public bool isAllTrue()
    {
        bool isAll = true;
        foreach (int item in qualityIndexArray)
        {
            if (item != 0)
                isAll = false;
        }
        return isAll;
    }


    /// <summary>
    /// Returns the higher of the card's quality and the given one and leaves their relation in
    /// compareInt, which the caller reads right after.
    /// </summary>
    public int QualityCompare(int quality)
    {
        if (this.cardQuality > quality)
        {
            compareInt = 1;
            return this.cardQuality;
        }
        else if (this.cardQuality < quality)
        {
            compareInt = 2;
            return quality;
        }
        else
        {
            compareInt = 0;
            return this.cardQuality;
        }
    }

    /// <summary>
    /// Levels 1 to 14 map to their own strings; any other value falls back to Name93, the same text
    /// FriendShipInit uses for a partner without a relation.
    /// </summary>
    private string GetCardLevelStr(int level)
    {
        string str = null;
        switch (level)
        {
            case 1:
                str = StringManager.me.GetById(StringIndex.Name200);
                break;
            case 2:
                str = StringManager.me.GetById(StringIndex.Name201);
                break;
            case 3:
                str = StringManager.me.GetById(StringIndex.Name202);
                break;
            case 4:
                str = StringManager.me.GetById(StringIndex.Name203);
                break;
            case 5:
                str = StringManager.me.GetById(StringIndex.Name204);
                break;
            case 6:
                str = StringManager.me.GetById(StringIndex.Name205);
                break;
            case 7:
                str = StringManager.me.GetById(StringIndex.Name206);
                break;
            case 8:
                str = StringManager.me.GetById(StringIndex.Name207);
                break;
            case 9:
                str = StringManager.me.GetById(StringIndex.Name208);
                break;
            case 10:
                str = StringManager.me.GetById(StringIndex.Name209);
                break;
            case 11:
                str = StringManager.me.GetById(StringIndex.Name210);
                break;
            case 12:
                str = StringManager.me.GetById(StringIndex.Name211);
                break;
            case 13:
                str = StringManager.me.GetById(StringIndex.Name212);
                break;
            case 14:
                str = StringManager.me.GetById(StringIndex.Name213);
                break;
            default:
                str = StringManager.me.GetById(StringIndex.Name93);
                break;
        }
        return str;
    }


    /// <summary>
    /// Blanks the group's Name label and the six labels MiaoShu1_1 to MiaoShu3_2.
    /// </summary>
    void InitItemNew(int index)
    {
        string miaoShu = string.Empty;
        string miaoShu2 = string.Empty;
        for (int i = 1; i <= 3; i++)
        {
            miaoShu = "MiaoShu" + i + "_" + 1;
            miaoShu2 = "MiaoShu" + i + "_" + 2;

            itemNew[index].transform.Find("Name").GetComponent<UILabel>().text = string.Empty;
            itemNew[index].transform.Find(miaoShu).GetComponent<UILabel>().text = string.Empty;
            itemNew[index].transform.Find(miaoShu2).GetComponent<UILabel>().text = string.Empty;
        }

    }

    /// <summary>
    /// Each visible root takes the position at its index minus the hidden roots before it; e.g.
    /// with group 0 hidden, group 1 moves to poslist[0]. poslist is filled in FriendShipInit.
    /// </summary>
    void ItemNewResetPos()
    {
        int tem = 0;
        for (int i = 0; i < itemNew.Count; i++)
        {
            if (!itemNew[i].activeSelf)
            {
                tem++;
                continue;
            }
            itemNew[i].transform.localPosition = poslist[i - tem];
        }
    }

    /// <summary>
    /// Entries fill slots in order through a 1-based counter; each group has only three slot
    /// columns, so a count past three logs an error.
    /// </summary>
    void FriendShipShow(int groupIndex)
    {
        string miaoShu = string.Empty;
        string miaoShu2 = string.Empty;
        int index = 0;
        foreach (FriendShipItemData item in FriendShipItemList[groupIndex])
        {
            index++;
            if (index > 3)
                Debug.LogError("不应该大于3");
            miaoShu = "MiaoShu" + index + "_" + 1;
            miaoShu2 = "MiaoShu" + index + "_" + 2;
            SetFriendShipItem(groupIndex, item, miaoShu, miaoShu2,index-1);
        }
    }

    void SetFriendShipItem(int index, FriendShipItemData item,string miaoShu1,string miaoShu2,int friendIndex)
    {
        string miaoShu = string.Empty;
        string miaoShu2Str = string.Empty;


        // The group header is rewritten for every entry, so the last entry's flag decides it;
        // because the flag only turns false, that entry is false whenever any earlier entry lacked
        // a relation.
        if (!item.isGroupActive)
        {
            miaoShu = StringManager.me.GetById(StringIndex.Name192);
            itemNew[index].transform.Find("Name").GetComponent<UILabel>().color = textColor[1];
            
        }
        else
        {
            itemNew[index].transform.Find("Name").GetComponent<UILabel>().color = textColor[0];
        }

        int totalValue = 0;

        // The total is the group's sum over all attribute types, formatted by this entry's type.
        for (int i = 0; i < AddValue[index].Length; i++)
        {
            totalValue += AddValue[index][i];
        }

        if (item.type == 6 || item.type == 7)
        {
            miaoShu2Str = (totalValue / 100f).ToString("0.00") + "%";
        }
        else
        {
            miaoShu2Str = totalValue.ToString();
        }

        itemNew[index].transform.Find("Name").GetComponent<UILabel>().text = item.name + miaoShu + "：" + StringManager.me.GetById(StringIndex.Name811) + item.typeStr;
        valueLables[index].text = "+" + miaoShu2Str;

      mFriendItem[index,friendIndex].ShowItem(item);
    }

    void HideIitem()
    {
        for (int i = 0; i < 2; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                mFriendItem[i,j].Hide();
            }
        }
    }



    /// <summary>
    /// Adds value into AddValue at the attribute type when the type is positive, then returns that
    /// type's display name; rpValuePercent and nextValue do not affect the result.
    /// </summary>
    string GetTypeStr(int groupindex, int id, int value, float rpValuePercent, float nextValue)
    {
        string _str = string.Empty;
        rpValuePercent = 0;
        {
            if (id > 0)
                AddValue[groupindex][id] += value;

            _str = getValueType(id);
        }


        return _str;
    }

    /// <summary>
    /// Types 1 to 13 map to strings; any other id gives an empty string.
    /// </summary>
    string getValueType(int id)
    {
        string _str = string.Empty;
        switch (id)
        {
            case 1:
                _str = StringManager.me.GetById(StringIndex.Name109);
                break;
            case 2:
                _str = StringManager.me.GetById(StringIndex.Name195);
                break;
            case 3:
                _str = StringManager.me.GetById(StringIndex.Name196);
                break;
            case 4:
                _str = StringManager.me.GetById(StringIndex.Name197);
                break;
            case 5:
                _str = StringManager.me.GetById(StringIndex.Name113);
                break;
            case 6:
                _str = StringManager.me.GetById(StringIndex.Name114);
                break;
            case 7:
                _str = StringManager.me.GetById(StringIndex.Name115);
                break;
            case 8:
                _str = StringManager.me.GetById(StringIndex.Name116);
                break;
            case 9:
                _str = StringManager.me.GetById(StringIndex.Name117);
                break;
            case 10:
                _str = StringManager.me.GetById(StringIndex.Name118);
                break;
            case 11:
                _str = StringManager.me.GetById(StringIndex.Name119);
                break;
            case 12:
                _str = StringManager.me.GetById(StringIndex.Name120);
                break;
            case 13:
                _str = StringManager.me.GetById(StringIndex.Name199);
                break;
            default:
                _str = string.Empty;
                break;
        }
        return _str;
    }

}

/// <summary>
/// Holds the widgets of one partner slot and the card id used when the slot is tapped.
/// </summary>
class FriendItem
{
    public UISprite kuang;
    public UISprite icon;
    public UILabel name;
    public UILabel value;
    public GameObject obj;
    public GameObject jiaHao;
    private bool isChouKa;
    private int cardid;

    public FriendItem(GameObject obj, UISprite _kuang, UISprite _icon, UILabel _name, UILabel _value,GameObject jiahao,bool isChouKa = false)
    {
        this.obj = obj;
        this.kuang = _kuang;
        this.icon = _icon;
        this.name = _name;
        this.value = _value;
        this.jiaHao = jiahao;
        this.isChouKa = isChouKa;
    }

    public void ShowItem(FriendShipItemData itemdata)
    {
        obj.SetActive(true);
        // In isChouKa mode the partner is drawn as owned, with the quality-1 frame and no tap
        // action; Init in UICardTeZhi creates its slots with the default false.
        if (isChouKa){
            ParameterDef.SetHeadAtlasFromIcon(icon, itemdata.cardName);
            UIEventListener.Get(obj).onClick = null;
            jiaHao.SetActive(false);
            value.text = itemdata.typeStr + "\n+" + itemdata.rpValuePercent;
            kuang.spriteName = CardUtils.getQualityBoxName(1);
        }else{
            // Without a relation the slot shows Name812, a head drawn with the extra true flag and
            // a plus sign, and a tap opens the gain panel.
            if (!itemdata.IsHavePro)
            {
                value.text = StringManager.me.GetById(StringIndex.Name812);
                ParameterDef.SetHeadAtlasFromIcon(icon, itemdata.cardName,true);
                UIEventListener.Get(obj).onClick = OnObjClick;
                jiaHao.SetActive(true);
            }
            else
            {
                ParameterDef.SetHeadAtlasFromIcon(icon, itemdata.cardName);
                value.text = itemdata.typeStr + "\n+" + itemdata.rpValuePercent;
                UIEventListener.Get(obj).onClick = null;
                jiaHao.SetActive(false);
            }
            
            kuang.spriteName = itemdata.kuang;
        }
        name.text = itemdata.cardName;
        icon.spriteName = itemdata.icon;
        // Stored so OnObjClick can point the gain panel at this partner.
        cardid = itemdata.cardid;
    }

    /// <summary>
    /// Sets the gain panel's target and origin tab before switching, so it returns to the TeZhi
    /// tab.
    /// </summary>
    void OnObjClick(GameObject go){
        UIHeroGain UIgain = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
        DataMgr.DataManager.getGainData().SetType(PanelFromType.Card,UiCardData.Tab.TeZhiArea);
        UIgain.m_GainHeroid = cardid;
        UIgain.m_GainTypeNum = 0;
        
        Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel);
    }

    public void Hide()
    {
        obj.SetActive(false);
    }

}

/// <summary>
/// Display values of one friendship entry; the frame name comes from the entry quality and the icon
/// from the partner card's id and figure.
/// </summary>
class FriendShipItemData
{
    public FriendShipItemData(int quality, CardTableData card, string name, string cardName, string cardLevelStr, string typeStr, int rpValue, string rpValuePercent, string nextAddValue,bool isGroupActive,bool IsHavePro,int valuetype)
    {
        this.name = name;
        this.cardName = cardName;
        this.cardLevelStr = cardLevelStr;
        this.typeStr = typeStr;
        this.rpValue = rpValue;
        this.rpValuePercent = rpValuePercent;
        this.nextAddValue = nextAddValue;
        this.isGroupActive = isGroupActive;
        this.kuang = CardUtils.getQualityBoxName(quality);
        this.icon = UiCardData.me.GetCardIconName(card.Id,card.Card2DFigure);
        this.IsHavePro = IsHavePro;
        this.type = valuetype;
        this.cardid = card.Id;
    }
    public bool isGroupActive { get; set; }
    public string name { get; set; }
    public string cardName { get; set; }
    public string cardLevelStr { get; set; }
    public string typeStr { get; set; }
    public int rpValue { get; set; }
    public string rpValuePercent { get; set; }
    public string nextAddValue { get; set; }
    public string kuang { get; set; }
    public string icon { get; set; }
    public bool IsHavePro { get; set; }
    public int type { get; set; }
    public int cardid { get; set; }
}
