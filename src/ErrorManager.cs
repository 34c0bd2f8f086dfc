/*
 * Turns server error objects into client UI reactions. ErrorDistributionHandler casts the error id
 * to the ERROR enum and picks one reaction: a tip, an error box, a panel or scene switch, or a
 * state change such as a refresh flag. Ids without a case fall back to a plain tip showing the
 * server's description. LonginSystemHandler parses a JSON message and shows its Desc only when its
 * Id reads "0".
 */
using System;
using UnityEngine;
using LitJson;
using UI;
using DataMgr;
using Client.Data;

/// <summary>
/// 错误带处理
/// </summary>
public class ErrorManager : Singleton<ErrorManager>
{
    public System.Action BackFunc;
    #region 错误编程系统

    /// <summary>
    /// 错误分配处理
    /// </summary>
    /// <param name="error"></param>
    public void ErrorDistributionHandler(Net.Data.Error error)
    {
        // The raw id is cast straight to ERROR. Any value with no matching case, including one not
        // defined in the enum, goes to the default tip.
        switch ((ERROR)error.Id)
        {
            //调用PanelManage处理
            case ERROR.NOTLOGINED:
                UI.PanelManage.me.ShowCommonTips_2(error.Desc, UI.ErrorID.E_TO_LOGIN);
                break;
            case ERROR.ARENA_RIVAL_CHANGED:
                UI.PanelManage.me.ShowCommonTips(error.Desc, UI.ErrorID.Def);
                // The refresh flag is set before the switch, so anything that reads it while the
                // arena panel opens already sees true.
                GameData.Ins.m_isRefreshArenaTimes = true;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ArenaPanel);
                break;
            case ERROR.COIN_NOT_ENOUGH:
            case ERROR.GOLD_NOT_ENOUGH:
                // Both currency errors ignore error.Desc and show a fixed localized string fetched
                // by index.
                UI.PanelManage.me.ShowCommonTips_3(Singleton<StringManager>.me.GetById(StringIndex.Name368), UI.ErrorID.E_TO_COINHAND);
                break;
            case ERROR.LOST_LAND1:
                // Acts only when the seaway data reports GreatMyIsland as its panel and that panel
                // is visible. Otherwise this error is silently dropped.
                if (DataManager.getSeawayData().showPanelID == PanelID.GreatMyIsland && PanelManage.me.IsVisiblePanelById(PanelID.GreatMyIsland))
                {
                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.GreatMyIsland);
                    PanelManage.me.getPanelById(PanelID.GreatMyIsland).SetVisible(false);
                    DataManager.getSeawayData().SendGetIslandChanged();
                }
                break;
            case ERROR.NOT_ANY_FLEET_AT_LOST_LAND1:
                PanelManage.me.GetPanel<UIGreatRoutePanel>(PanelID.GreatRoute).OnMyBoatStateChanged(StateType.Stop);
                break;
            // Deliberately shows nothing, unlike unhandled ids, which get the default tip.
            case ERROR.HasBuy:
                break;
            case ERROR.TEAM_INVITE_LEAVED_TEAM:
                // Hides every panel and clears the open-panel list before the tip, then resets the
                // back-jump state and returns to the main scene.
                UI.PanelManage.me.HideAll();
                UI.PanelManage.me.ClearOpenPanels();
                UI.PanelManage.me.ShowCommonTips(error.Desc, UI.ErrorID.Def);
                Game.Ins.BackJumpInitNull();
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.MainPanel, GameData.MainSceneName);
                break;
            case ERROR.IRREPARABLE:
                UI.PanelManage.me.ShowCommonError(error.Desc, false);
                break;
            case ERROR.ARENA_RECORD_FIGHTING:
                UI.PanelManage.me.ShowCommonError(error.Desc, false);
                break;
            case ERROR.SAINTSEIYA_GAME_FAST:
                UI.PanelManage.me.ShowCommonError(error.Desc, false);
                break;
            case ERROR.FAST_SWEEP_OTHER_MODE:
				// Hides the sweep panel's root only if it is active. Otherwise no feedback is
				// shown.
				if(PanelManage.me.GetPanel<UIInstanceSweep>(PanelID.InstanceSweepPanel).Root.activeSelf)
				{
					PanelManage.me.GetPanel<UIInstanceSweep>(PanelID.InstanceSweepPanel).Root.SetActive(false);
				}
				break;
            case ERROR.HERO_CARRY_LIMIT :
                //ToGain
                DataManager.getGainData().SetType(PanelFromType.Card, UiCardData.Tab.GrowUpArea, PanelID.Null);
                UIHeroGain heroGain = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
                // Uses the card currently held by UiCardData, looks up its star data by card id,
                // and points the gain panel at that data's NeedItemId with a count of 0.
                Card card = Singleton<UiCardData>.me.card;
                heroGain.m_GainHeroid = Singleton<Table<CardStarData>>.me.GetById(card.card.Id).NeedItemId;
                heroGain.m_GainTypeNum = 0;
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel);
                //tips
                PanelManage.me.ShowCommonTips(error.Desc, UI.ErrorID.Def);
                break;
            case ERROR.ONLINE_REWARDS_TOO_FAST:
                UI.PanelManage.me.ShowCommonError(error.Desc, false);
                break;
            // Shows the tip first, then clears back-jump state and all panels before loading the
            // ArenaOnlineScreen scene.
            case ERROR.ARENA_ONLINE_START_TIME_WRONG:   //时空竞技当前没有开启
                UI.PanelManage.me.ShowCommonTips(error.Desc, UI.ErrorID.Def);
                Game.Ins.BackJumpInitNull();
                UI.PanelManage.me.HideAll();
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchSceneAndPanel, PanelID.ArenaOnline, "ArenaOnlineScreen");
                break;
            default:
                UI.PanelManage.me.ShowCommonTips(error.Desc, UI.ErrorID.Def);
                break;
        }
    }

    public void LonginSystemHandler(string msg)
    {
        JsonData jsonData = JsonMapper.ToObject(msg);
        // The Id is compared as text. Any other value, such as "1", produces no UI at all.
        if (jsonData["Id"].ToString() == "0")
        {
            UI.PanelManage.me.ShowCommonTips(jsonData["Desc"].ToString(), UI.ErrorID.Def);
        }
    }


    #endregion
}
