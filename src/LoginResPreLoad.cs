/*
 * At login, queues background music, interface images, simple prefabs and card actor models for
 * download through ResourceDownManager when bundles are in use, and shows progress on the loading
 * panel. PreLoad is a coroutine that calls StartUp and then polls every 0.1 s until m_bIsEnd is
 * set. StartUp collects names into m_mapAllLoadResources with PreLoadAllCardModel and
 * PreLoadOther. PreLoadAllResourceLoad then requests each name and sets m_iTotalCount. Each
 * completion event the manager raises while this object is subscribed adds one to m_iCuLoadCount.
 * When the count reaches the total, actor models that are not type 1 cards are released and the
 * end flag stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Client.Data;
using UnityEngine;
using UI;

public class LoginResPreLoad : Singleton<LoginResPreLoad>
{
	// 预加载资源
	public LoginResPreLoad()
	{
		
	}

	/// <summary>
	/// Exits almost at once when StartUp finds nothing to load, because it sets m_bIsEnd before the
	/// loop is reached. The final zero-second wait yields one more time before the coroutine ends.
	/// </summary>
	public IEnumerator PreLoad()
	{
		StartUp();
		// The loop ends only when m_bIsEnd is set, either by StartUp when nothing was queued or by
		// onDateLoaded once the count catches up with the total.
		while(!m_bIsEnd)
		{
			// 睡眠0.1s
			yield return new WaitForSeconds( 0.1f );
		}
		yield return new WaitForSeconds(0.0f);
	}

	/// <summary>
	/// Nothing sets this back to false, so StartUp does its work once per instance; a later PreLoad
	/// call only waits on the existing m_bIsEnd.
	/// </summary>
	private bool m_bIsStart;
	private bool m_bIsEnd;
	/// <summary>
	/// m_iTotalCount is the number of names requested; m_iCuLoadCount counts completion events
	/// received since StartUp.
	/// </summary>
	private int m_iTotalCount;
	private int m_iCuLoadCount;
	/// <summary>
	/// Actor model names from the card table that are not used by any type 1 card; loaded ones are
	/// collected into m_listCardResUnload and released after all loads finish.
	/// </summary>
	List< string > m_listNonCardModel = new List<string>();
	List< ActorResource > m_listCardResUnload = new List<ActorResource>();
	/// <summary>
	/// Names to request, grouped by type and without duplicates; emptied once the requests have
	/// been made.
	/// </summary>
	Dictionary< ResourceLoadType, List< string > > m_mapAllLoadResources = new Dictionary<ResourceLoadType, List<string>>();

	public void StartUp()
	{
		if ( !m_bIsStart )
		{
			m_bIsStart = true;
			m_bIsEnd = false;

			m_iTotalCount = 0;
			m_iCuLoadCount = 0;
			m_mapAllLoadResources.Clear();
			if ( ResourceLoadConfig.IsUseBundle() )
			{
				// 这个功能是 把全部的卡牌一下子加载进来
				Singleton<ResourceDownManager>.me.addEvent( this.onDateLoaded );
				PreLoadAllResource();
				SetUiLoadingResProgress();
			}
			// With bundles off nothing is queued and the total stays 0, so loading is marked
			// finished at once and PreLoad returns.
			if ( m_iTotalCount == 0 )
			{
				m_bIsEnd = true;
			}
		}
	}

	/// <summary>
	/// Counts every completion the manager reports while subscribed, whoever requested it, and
	/// refreshes the panel after each one.
	/// </summary>
	public void onDateLoaded( ResourceLoadType eType, string strName )
	{
		m_iCuLoadCount++;
		// Only non-card actor models are kept; the resource object is fetched by name so it can be
		// released later.
		if ( eType == ResourceLoadType.Actor && m_listNonCardModel.Contains( strName ) )
		{
			ActorResource kActorRes = Singleton<ResourceDownManager>.me.getResource( 
				ResourceLoadType.Actor, strName ) as ActorResource;
			m_listCardResUnload.Add( kActorRes );
		}
		// Example: with a total of 40, the 40th event unsubscribes, releases the collected models
		// and sets the end flag; the progress update that follows then shows 1.0.
		if ( m_iCuLoadCount >= m_iTotalCount )
		{
			Singleton<ResourceDownManager>.me.removeEvent( this.onDateLoaded );
			CardsResUnload();
			m_bIsEnd = true;
		}
		SetUiLoadingResProgress();
	}

	private void PreLoadAllResource()
	{
		// Order matters: the two collectors fill m_mapAllLoadResources first, then
		// PreLoadAllResourceLoad issues the requests and computes the total.
		PreLoadAllCardModel();
		PreLoadOther();
		PreLoadAllResourceLoad();
		Debuger.Log( "PreLoadAllResource:m_iCuLoadCount(" + m_iCuLoadCount + "),m_iTotalCount(" + m_iTotalCount + ")" );
	}

	#region 卡牌模型
	/// <summary>
	/// 加入预加载列表
	/// </summary>
	/// <param name="eType"></param>
	/// <param name="strName"></param>
	private void PreLoadResource(ResourceLoadType eType, string strName)
	{
		List< string > listAllName = null;
		// The list for a type is created on first use, and a name already present is skipped, so
		// each name is requested once per type.
		if ( !m_mapAllLoadResources.TryGetValue( eType, out listAllName ) )
		{
			listAllName = new List<string>();
			m_mapAllLoadResources.Add( eType, listAllName );
		}
		if ( !listAllName.Contains( strName ) )
		{
			listAllName.Add( strName );
		}
	}

	/// <summary>
	/// 预加载卡牌模型
	/// </summary>
	private void PreLoadAllCardModel()
	{
		// Model names from every card row go into listActorModels, and those from type 1 rows also
		// go into listCardModels. Card models are always queued. Other models are queued only when
		// IsFitLocalVersionResFile reports no matching local file and version. m_listNonCardModel
		// keeps every non-card name, whether it was queued or not.
		m_listNonCardModel.Clear();
		List< string > listActorModels = new List<string>();
		List< string > listCardModels = new List<string>();

		foreach ( CardTableData table in Singleton<Table<CardTableData>>.me.datas )
		{
			// 卡牌模型
			AddModelNameFromArray( Singleton<Client.Data.UiCardData>.me.GetCardModelName( table.Id, table.ModelName ), ref listActorModels );
			if ( table.Type == 1 )
			{
				// 召唤物的模型注册到列表一下
				AddModelNameFromArray( Singleton<Client.Data.UiCardData>.me.GetCardModelName( table.Id, table.ModelName ), ref listCardModels );
			}
		}
		// 添加基础卡牌模型
		Debuger.Log( "listActorModels(" + listActorModels.Count + ")" );
		for ( int i = 0; i < listActorModels.Count; ++i )
		{
			string strModelName = listActorModels[i];
			// Example: card A (type 1) uses "x"; card B (type 0) uses "x" and "y". listActorModels
			// is {x, y}, listCardModels is {x}, so m_listNonCardModel is {y}.
			if ( !listCardModels.Contains( strModelName ) )
			{
				m_listNonCardModel.Add( strModelName );
			}
		}
		Debuger.Log( "PreLoadAllCardModel:listCardModels(" + listCardModels.Count + ")" );
		for ( int i = 0; i < listCardModels.Count; ++i )
		{
			PreLoadResource( ResourceLoadType.Actor, listCardModels[i] );
		}
		Debuger.Log( "PreLoadAllCardModel:m_listNonCardModel(" + m_listNonCardModel.Count + ")" );
		for ( int i = 0; i < m_listNonCardModel.Count; ++i )
		{
			string strModelName = m_listNonCardModel[i];
			if ( !ResourceLoadConfig.IsFitLocalVersionResFile( ResourceLoadType.Actor, strModelName ) )
			{
				PreLoadResource( ResourceLoadType.Actor, strModelName );
			}
		}
	}

	/// <summary>
	/// Appends only names not already in the list, so first-seen order is kept and repeats across
	/// cards collapse to one entry.
	/// </summary>
	private void AddModelNameFromArray( string[] aModelNames, ref List< string > listActorModels )
	{
		for ( int i = 0; i < aModelNames.Length; ++i )
		{
			string strName = aModelNames[i];
			if ( !listActorModels.Contains( strName ) )
			{
				listActorModels.Add( strName );
			}
		}
	}

	/// <summary>
	/// 卸载非召唤卡牌的模型资源
	/// </summary>
	private void CardsResUnload()
	{
		// Each collected actor resource is removed from the download manager's storage and from
		// ActorResMgr. Its bundle is then unloaded with Unload(false), which frees the bundle data
		// but keeps assets already loaded from it. Null entries, from lookups that found nothing,
		// are skipped.
		Debuger.Log( "CardsResUnload:" + m_listCardResUnload.Count );
		for ( int i = 0; i < m_listCardResUnload.Count; ++i )
		{
			ActorResource kActorRes = m_listCardResUnload[i];
			if ( kActorRes != null )
			{
				Singleton<ResourceDownManager>.me.RemoveResource( kActorRes );
				Singleton<ActorResMgr>.me.RemoveActor( kActorRes.name );
				kActorRes.bundle.Unload( false );
				kActorRes = null;
			}
		}
		m_listCardResUnload.Clear();
	}
	#endregion

	/// <summary>
	/// Queues a fixed set of names; it can be called directly, but its names are only requested
	/// when PreLoadAllResourceLoad runs afterwards.
	/// </summary>
	public void PreLoadOther()
	{
		#region 背景音乐
		PreLoadResource(ResourceLoadType.Audio, "bgm/uibgm/denglu");
		PreLoadResource(ResourceLoadType.Audio, "bgm/uibgm/main");
		#endregion

		#region 界面背景
		PreLoadResource(ResourceLoadType.Images, "Bg"); //非卡牌界面背景图
		PreLoadResource(ResourceLoadType.Images, "Bg1"); //非卡牌界面背景图
		PreLoadResource(ResourceLoadType.Images, "SanXuanYi"); //羌界
		PreLoadResource(ResourceLoadType.Images, "ShengXing"); //化形
		PreLoadResource(ResourceLoadType.Images, "TuPoBeiJing1"); //界面背景图-山川地脉
		PreLoadResource(ResourceLoadType.Images, "TuPoBeiJing2"); //界面背景图-峡谷
		PreLoadResource(ResourceLoadType.Images, "WuXingTu"); //界面背景图
		PreLoadResource(ResourceLoadType.Images, "XiLian01"); //界面背景图-无极琉璃
		PreLoadResource(ResourceLoadType.Images, "XiLian02"); //界面背景图-宫殿
		PreLoadResource(ResourceLoadType.Images, "ShopBg1"); 
		PreLoadResource(ResourceLoadType.Images, "BgMission"); //邮件
		#endregion

		#region 奖励界面
		PreLoadResource(ResourceLoadType.Images, "100002"); //界面背景图-宝
		PreLoadResource(ResourceLoadType.Images, "100003"); //界面背景图-宝石
		PreLoadResource(ResourceLoadType.Images, "100004"); //界面背景图-资源
		PreLoadResource(ResourceLoadType.Images, "100005"); //界面背景图-卡牌
		#endregion

		#region 功能界面图
		PreLoadResource(ResourceLoadType.Images, "DiTu01"); //界面中的地图
		#endregion

		#region 地图图标
		PreLoadResource(ResourceLoadType.Images, "Di01"); //家园中写的城堡关卡图标
		#endregion

		#region 其他界面
		PreLoadResource(ResourceLoadType.Images, "Main2Labour"); //劳工
		PreLoadResource(ResourceLoadType.Images, "BgTrial"); //试炼之地
		#endregion

		#region 任务界面
		// Queues twelve task icons, from mission1_01 and mission1_02 up to mission6_01 and
		// mission6_02.
		for ( int i = 1; i <= 6; i++ )
		{
			PreLoadResource(ResourceLoadType.Images, "mission" + i + "_01"); //任务图标
			PreLoadResource(ResourceLoadType.Images, "mission" + i + "_02"); //任务图标
		}
		#endregion

		#region 商店界面
		for ( int i = 0; i < GameData.m_ShopBg.Length; i++ )
		{
			PreLoadResource(ResourceLoadType.Images, GameData.m_ShopBg[i]); //商店背景图
		}
		#endregion

		#region 副本界面
		for (int i = 1; i <= 12; i++)
		{
			// The D2 format pads to two digits; for example, i = 3 gives "FuBenTu03".
			PreLoadResource(ResourceLoadType.Images, "FuBenTu" + string.Format( "{0:D2}", i ) ); //副本背景图
		}
		#endregion

		#region Simple
		PreLoadResource(ResourceLoadType.Simple, "LoginAnim"); //登录动画
		// The title animation is queued only while it has not yet been played.
		if ( !ParameterDef.IsAlreadyPlayStartTitles() )
		{
			PreLoadResource(ResourceLoadType.Simple, "StartTitles"); //开始流动字的动画
		}
		#endregion
	}

	/// <summary>
	/// Skipped while a BattleClientDebug instance exists. Otherwise the ratio is loaded over total,
	/// and it stays at 0 when the total is 0; for example, 12 of 48 gives 0.25.
	/// </summary>
	private void SetUiLoadingResProgress()
	{
		// Battle BackGround 
		if ( BattleClient.BattleClientDebug.GetInstance() == null )
		{
			UiLoadingRes panel = PanelManage.me.GetPanel<UiLoadingRes>( PanelID.LoadingRes );
			float fCuPregress = 0;
			if ( m_iTotalCount > 0 )
			{
				fCuPregress = (float)m_iCuLoadCount / (float)m_iTotalCount;
			}
			panel.SetDownLoadProgress( fCuPregress );
		}
	}

	/// <summary>
	/// 预加载资源
	/// </summary>
	private void PreLoadAllResourceLoad()
	{
		// The total is the sum of all list sizes, so it matches the number of getResource calls
		// made here.
		m_iTotalCount = 0;
		foreach ( KeyValuePair< ResourceLoadType, List< string > > kPair in m_mapAllLoadResources )
		{
			Debuger.Log("PreLoadAllResourceLoad:ResourceLoadType(" + kPair.Key + "),Count(" + kPair.Value.Count + ")");
			for ( int i = 0; i < kPair.Value.Count; ++i )
			{
				// The returned object is not kept; progress is tracked only by counting
				// onDateLoaded events.
				Singleton<ResourceDownManager>.me.getResource( kPair.Key, kPair.Value[i] );
			}
			m_iTotalCount += kPair.Value.Count;
			kPair.Value.Clear();
		}
		m_mapAllLoadResources.Clear();
	}
}
