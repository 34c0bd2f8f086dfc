/*
 * Does nothing until the game has started. After that, it advances the client's copy of server
 * time by whole elapsed seconds and sends an idle request every 60 seconds. It also asks the
 * server to restore vigour and skill points when their timers have run out. The two Adding flags
 * stop a second restore request from going out until a reply handler clears them. While a guide
 * step is active, it tells the TV data to show its notice.
 */
using System;

using UnityEngine;

using Net;
using Net.Data;
using Client.Data;
using System.Collections.Generic;

using Json = Net.MsgJson;

/// <summary>
/// 协同处理其他比较杂的东东
/// </summary>
public class CoroutineAidedFile : MonoBehaviour
{
	private float _time;
	private bool mVigourAdding = false;
	private bool mSkillPointAdding = false;

	private float fFixTime;

	void Start () {
	
	}
	

	void Update () {

        if (GameData.Ins.IsStartGame)//已经点击开始游戏
        { 

           if(GameData.Ins.IsFirstLogin)//首次登录
		    {
                GameData.Ins.IsFirstLogin =false;
			    // The one-second clock starts from the first frame after login, so time spent
			    // before login is not counted.
			    _time = Time.unscaledTime;
		    }

           #region 将时间广播到各个cs里   //服务器时钟
		    if(Time.unscaledTime - _time >= 1.0f)
		    {
			    // fFixTime keeps only a fractional part between 0 and 1, while serverTime gains
			    // the whole seconds. For example, 1.3 seconds elapsed adds 1.
			    fFixTime += (Time.unscaledTime-_time)%1;
			    fFixTime -= (int)fFixTime;
			    Singleton<ServerTime>.me.serverTime += (int)(Time.unscaledTime-_time) + (int)fFixTime;
			    _time = Time.unscaledTime;
		    }
        #endregion

           #region 广播1分钟刷新一次时间的消息   如果60秒没有响应任何消息则发包这个刷新时间
		
		    if(Time.unscaledTime - GameData.Ins.PreTime >= 60)
		    {
			    GameData.Ins.PreTime = Time.unscaledTime;
                SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("idle", IdleHandle, false);
		    }
        #endregion

           #region 恢复精力和技能点

		    //恢复精力
		    if(!mVigourAdding && (Singleton<ServerTime>.me.serverTime - Singleton<UserData>.me.player.Vigour.LastReTime >= 360)
			    && Singleton<UserData>.me.player.Vigour.Value < Singleton<UserData>.me.player.Vigour.MaxValue)
		    {
			    mVigourAdding = true;
			    SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("card/rv", OnRecoverHandle, false);
		    }
           
            //恢复技能点
            int iSkillPointMaxValue = Singleton<UserData>.me.player.Vip >= 4 ? 20 : 10;

            long iSkillPointAddValue = 0;
		    // Seconds per skill point: 300 below VIP 6, 90 for VIP 6 to 8, 30 for VIP 9 to 14, and
		    // 5 from VIP 15.
		    iSkillPointAddValue =  Singleton<UserData>.me.player.Vip >= 6 ? 90 : 300;
            iSkillPointAddValue = Singleton<UserData>.me.player.Vip >= 9 ? 30 : iSkillPointAddValue;
		    iSkillPointAddValue = Singleton<UserData>.me.player.Vip >= 15 ? 5 : iSkillPointAddValue;


		    if(!mSkillPointAdding && (Singleton<ServerTime>.me.serverTime - Singleton<UserData>.me.player.SkillPoint.LastReTime >= iSkillPointAddValue)
			    && Singleton<UserData>.me.player.SkillPoint.Value < iSkillPointMaxValue)
		    {
			    mSkillPointAdding = true;
			    SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("card/rs", OnRecoverSkillPointHandle, false);
		    }
		    #endregion

        #region 对话

            if (Singleton<GuideManager>.me.m_curStep != 0)
            {
                DataMgr.DataManager.getTvData().showNotice();
            }

        #endregion



        }




    }

	private void OnRecoverHandle(List<MsgData> allData)
	{
		MsgData single = Singleton<Net.Data.Tools>.me.GetSingleData(Net.Convert.MsgId2Int(Net.MsgId.ACK_VIGOUR), allData);
		if(single != null){
			var msg = Json.JsonDeserializeObject<Net.Data.VigourChange>(single.Data);
			Debuger.Log("vigour = " + msg.Changed);
			// The flag is cleared only when the reply contains the vigour entry. Until that
			// happens, no further vigour request is sent.
			mVigourAdding = false;
		}
	}

	private void OnRecoverSkillPointHandle(List<MsgData> allData)
	{
		mSkillPointAdding = false;
		if(UI.PanelManage.me.IsVisiblePanelById(UI.PanelID.CardPanel))
		{
			UI.PanelManage.me.GetPanel<UI.UiCard>(UI.PanelID.CardPanel).UpdateSkillPointFromServer();
		}
	}

	private void IdleHandle(List<MsgData> allData)
	{
		MsgData single = Singleton<Net.Data.Tools>.me.GetSingleData(Net.Convert.MsgId2Int(Net.MsgId.ACK_IDLE_TIME), allData);
		if(single != null){
            var msg = Json.JsonDeserializeObject<Net.Data.Idle>(single.Data);
			// The reply's Id replaces the local server time outright.
			Singleton<ServerTime>.me.serverTime = msg.Id;
		}
	}

}
