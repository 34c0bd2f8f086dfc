/*
 * Fills one row of the ranking list and lets the player view another player's lineup. Init finds
 * the row's labels, head sprites and five star objects, and wires a click handler unless the row
 * is the main one. UpdateUi writes rank, name and level and picks the power column value by the
 * ranking type held in DataManager. It also sets the head and frame, and shows the hero card only
 * for the best-card ranking. A click sends a rank/embattle request with the row's pid, and the
 * reply opens the combat comparison tips panel with the returned lineup.
 */
using System.Collections.Generic;
using UnityEngine;
using Client.Data;
using DataMgr;
using UI;
using Net.Data;
using Net;
using Card = Net.Data.Card;

/// <summary>
/// 排行榜列表
/// </summary>
public class UiRankingItem:MonoBehaviour {

    UILabel lblRank;        //排名
    UILabel lblName;        //名称
    UILabel lblLevel;       //等级
    UILabel lblPower;       //战力
    UISprite icon;          //卡牌头像的图片
    UISprite kuang;         //头像框

    GameObject cardObj;     //英雄头像的父级物体
    UISprite cardKuang;     //英雄头像底框
    UISprite cardIcon;      //英雄头像本体

    /// <summary>
    /// Set by UpdateUi and sent by OnItemClick, so a click before the first UpdateUi sends pid 0.
    /// </summary>
    long pid = 0;           //该排行数据的玩家pid

    /// <summary>
    /// Filled by Init with StarClone0 to StarClone4 in that order. UpdateCardInfo lays the stars
    /// out under the first one's parent.
    /// </summary>
    List<GameObject> stars = new List<GameObject>();

    /// <summary>
    /// 初始化items
    /// </summary>
    /// <param name="go"></param>
    public void Init(GameObject go, bool ismain)
    {
        lblRank = PanelTools.Find<UILabel>(go, "MySelf/Rank");
        lblName = PanelTools.Find<UILabel>(go, "MySelf/Name");
        lblLevel = PanelTools.Find<UILabel>(go, "MySelf/Lv/Label");
        lblPower = PanelTools.Find<UILabel>(go, "MySelf/ZhanLi");
        cardObj = PanelTools.Find(go, "MySelf/YingXiongTouXiang");
        icon = PanelTools.Find<UISprite>(go, "MySelf/TouXiang/ItemIcon");
        kuang = PanelTools.Find<UISprite>(go, "MySelf/TouXiang/bg");
        cardKuang = PanelTools.FindChild<UISprite>(cardObj, "bg");
        cardIcon = PanelTools.FindChild<UISprite>(cardObj, "ItemIcon");
        for (int i = 0; i < 5; i++)
        {
            stars.Add(PanelTools.Find(cardObj, "Stars/StarClone" + i));
        }
        // Rows built with ismain true get no click handler, so they never send the lineup request.
        if(ismain == false)
        {
            UIEventListener.Get(go).onClick = OnItemClick;
        }

    }

    void OnItemClick(GameObject go)
    {
        // The reply is handled by NETBack. The type parameter comes from the new activity data,
        // not from the ranking type.
        SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("rank/embattle",
                                                         NETBack,
                                                         false,
                                                         UrlParam.GenParams("pid", pid),
                                                         UrlParam.GenParams("type", DataManager.getNewActivityData().GetTypeInt()));
    }

    void NETBack(List<MsgData> listData)
    {
        // A reply can carry several messages. Only ACK_RANK_EMBATTLE entries are handled, and each
        // one found switches to the tips panel and refills it.
        for (int i = 0; i < listData.Count; i++)
        {
            if (listData[i].MsgId == (int)MsgId.ACK_RANK_EMBATTLE)
            {
                //排行榜对手阵容
                RankEmbattle extraInfo = MsgJson.JsonDeserializeObject<RankEmbattle>(listData[i].Data);
                // The panel is switched in before GetPanel, so UpdateRankGridList acts on the
                // shown instance.
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ZhanLiBiPinTips, null, true);
                PanelManage.me.GetPanel<UiZhanLiTips>(PanelID.ZhanLiBiPinTips).UpdateRankGridList(extraInfo.PvpData);
            }
        }
    }

    /// <summary>
    /// 用Ranking数据刷新该值
    /// </summary>
    /// <param name="rankData"></param>
    public void UpdateUi( RankIngItemData rankData)
    {
        bool isShowCardItem = IsShowCardItem();
        UiRankingPanelData.RankingType type = DataManager.getRankingData().showType;
        
        cardObj.SetActive(isShowCardItem);

        // Rank 0 shows the Name1373 text instead of a number, while rank 3 shows "3".
        lblRank.text = rankData.rankIndex == 0? Singleton<StringManager>.me.GetById(StringIndex.Name1373) : rankData.rankIndex.ToString();
        lblName.text = rankData.Name;
        lblLevel.text = rankData.level.ToString();

        pid = rankData.pid;

        // Power column by type: best-card shows the single card's power and hero-grid shows total
        // power. Arena shows the arena value, blank when it is 0, and jewel-hole shows the mine
        // level. Any other type repeats the player level.
        if (type == UiRankingPanelData.RankingType.BsetestCardRank)
        {
            lblPower.text = UserData.getPowerStr(rankData.singleCardFp);
        }
        else if (type == UiRankingPanelData.RankingType.HeroGridRank)
        {
            lblPower.text = UserData.getPowerStr(rankData.power);
        }
        else if (type == UiRankingPanelData.RankingType.ArenaRank)
        {
            lblPower.text = rankData.arena == 0? string.Empty : rankData.arena.ToString();
        }
        else if (type == UiRankingPanelData.RankingType.JewHoledRank)
        {
            lblPower.text = rankData.mineLevel.ToString();
        }
        else
        {
            lblPower.text = rankData.level.ToString();
        }

        icon.spriteName = Utils.GetHeadName(rankData.iconCardId);
        // The frame sprite name is "Team/" followed by the FrameFigure of the FrameTeamData row
        // for rankData.Frame.
        kuang.spriteName = "Team/" + Singleton<Table<FrameTeamData>>.me.GetById(rankData.Frame).FrameFigure;

        // Card details are filled only when the card object is visible, which happens only for the
        // best-card ranking.
        if (isShowCardItem)
            UpdateCardInfo(rankData.mCard);
    }

    /// <summary>
    /// 是否显示卡牌信息
    /// </summary>
    /// <returns></returns>
    bool IsShowCardItem()
    {
        return DataManager.getRankingData().showType == UiRankingPanelData.RankingType.BsetestCardRank;
    }

    /// <summary>
    /// 显示英雄信息
    /// </summary>
    void UpdateCardInfo(Card _card)
    {
        // A null card leaves whatever the card widgets showed before.
        if (_card == null)
            return;

        // Sets the quality frame and the 2D head, then shows _card.Star stars laid out under the
        // first star's parent.
        cardKuang.spriteName = CardUtils.getQualityBoxName(_card.Quality);
        ParameterDef.SetHeadAtlasAndIcon(cardIcon, Utils.GetCard2DFigurelName(_card.Id, _card.Foster, false));

        //显示星星
        CardUtils.CardStarView(stars, _card.Star, stars[0].transform.parent.gameObject, new Vector3(0, -40, 0), 1, 20);
    }

}
