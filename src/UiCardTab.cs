/*
 * Builds a vertical column of tab buttons for the card panel and turns clicks into tab switches in
 * UiCardData, followed by a redraw of the panel's right side. Awake must run before InitTab,
 * because it creates the button list and the localized labels. InitTab destroys the old buttons
 * and creates one button for each unlocked label index. It then selects the requested tab through
 * the same handler a click uses. A button's id is its label index, while its height comes from the
 * count of buttons created so far. A locked tab therefore leaves no gap. onDelayFun shows or hides
 * a tip marker from a guide flag and the card level, and clicking the skill tab clears that
 * marker.
 */
using UnityEngine;
using System.Collections.Generic;
using Client.Data;
using UI;

public class UiCardTab : MonoBehaviour
{
	/// <summary>
	/// Holds only buttons that currently exist; their ids may skip locked tabs.
	/// </summary>
	List<MenuBtnCls> m_goBtn; //item列表
	/// <summary>
	/// The array index of each label is the tab id its button reports.
	/// </summary>
	string[] m_menuBtn;

	public GameObject mBtnPrefab;
    public GameObject mTeZhiTip;
	/// <summary>
	/// Counts buttons created during the current InitTab pass and sets each new button's row.
	/// </summary>
	int m_index = 0;

	/// <summary>
	/// Wraps one instantiated button together with its tab id and the callback that a click
	/// forwards to.
	/// </summary>
	class MenuBtnCls
	{
		public int mId;
		public GameObject mSelf;
		public delegate void ClickEventHandler(int id);
		public ClickEventHandler onClickEventHandler;
		public MenuBtnCls(int id, string tabName, GameObject parent, GameObject prefab, int index)
		{
			mSelf = PanelTools.AddChild(parent, prefab);
			// Rows are 60 units apart downward, e.g. the third created button (index 2) sits at y
			// = -120.
			mSelf.transform.localPosition = new Vector3(0, -60 * index, 0);

			mId = id;
			PanelTools.Find<UILabel>(mSelf, "WenZiHui").text = tabName;
			// Each click forwards mId to onClickEventHandler when one is set.
			UIEventListener.Get(mSelf).onClick = onClickHandler;
		}

		void onClickHandler(GameObject go)
		{
			if (onClickEventHandler != null)
			{
				onClickEventHandler(mId);
			}
		}

		public void setSelectShow(bool b)
		{
			GameObject go = PanelTools.Find(mSelf, "Select");
			go.SetActive(b);
		}

		public void setArrowShow(bool b)
		{
			GameObject go = PanelTools.Find(mSelf, "JianTou");
			go.SetActive(b);
		}

		public void setRedPointShow(bool b)
		{
			GameObject go = PanelTools.Find(mSelf, "RedPoint");
			go.SetActive(b);
		}
	}

	void Awake()
	{
		m_goBtn = new List<MenuBtnCls>();
		m_menuBtn = new string[]{
			Singleton<StringManager>.me.GetById(StringIndex.Name1291),
			Singleton<StringManager>.me.GetById(StringIndex.Name1292),
			Singleton<StringManager>.me.GetById(StringIndex.Name1293),
			Singleton<StringManager>.me.GetById(StringIndex.Name1294),
			Singleton<StringManager>.me.GetById(StringIndex.Name1295),
			Singleton<StringManager>.me.GetById(StringIndex.Name1296)
		};
	}

	//检查功能是否开启
	bool CheckMenuIsUnlock(int menu_id)
	{
		// Ids 2 and 3 need the team level to reach the unlock table's NeedLevel, e.g. team level
		// 20 against NeedLevel 25 hides the tab. Ids 0, 1, 4 and 5 always pass, and any other id
		// fails.
		switch (menu_id)
		{
			//成长
			case 0:
				return true;
			//技能
			case 1:
				return true;
			//培养
			case 2:
				SystemUnlockData cultivateUnlockData = Table<SystemUnlockData>.me.GetById((int)SystemUnlockType.CardPeiYang);
				if (UserData.me.player.TeamLevel >= cultivateUnlockData.NeedLevel)
				{
					return true;
				}
				break;
			//装备
			case 3:
				SystemUnlockData equipoidsUnlockData = Table<SystemUnlockData>.me.GetById((int)SystemUnlockType.EquipOpen);
				if (UserData.me.player.TeamLevel >= equipoidsUnlockData.NeedLevel)
				{
					return true;
				}
				break;
            //属性
            case 4:
                return true;
            //切换
            case 5:
                return true;
			default:
				break;
		}
		return false;
	}

	void onClickMenuHandler(int id)
	{
		//标记是否能点击
        if (!UiCardData.me.isCanClick) 
        {
            // While clicks are disabled nothing changes, not even the highlight.
            return;
        }

        // Ids 3, 6 and 7 all require EquipOpen. InitTab never creates buttons for 6 or 7, but
        // those ids still arrive through OnTabClick or InitTab's tabIndex.
        if (id == 3 || id == 6 || id == 7)
		{
			if (!UI.SystemUnlockShowData.me.CanOpen(SystemUnlockType.EquipOpen, true))
			{
				return;
			}
		}

		UiCardData.me.isBreakOneKeyStep = true;
		// The highlight moves before the switch. Case 2 can still refuse after this point, leaving
		// the new highlight on the old tab.
		setBtnShowStatue(id);
		switch (id)
		{
			//成长
			case 0:
				UiCardData.me.SetTab(UiCardData.Tab.GrowUpArea);
				break;
			//技能
			case 1:
				UiCardData.me.SetTab(UiCardData.Tab.SkillArea);
                // When the tip is showing, the first skill-tab click hides it, records the
                // CardTalent bit in Guide.ClickFunc and saves it to the server.
                if (mTeZhiTip.activeSelf) 
                {
                    mTeZhiTip.SetActive(false);
                    UserData.me.player.Guide.ClickFunc = Utils.setGuideCommonValue((int)SystemUnlockType.CardTalent, UserData.me.player.Guide.ClickFunc);
		GuideManager.me.SendToSeverSave(false);
                }
				break;
			//培养
			case 2:
				{
					// When CanOpen refuses, the tab stays unchanged, but the right side is still
					// redrawn below.
					if (UI.SystemUnlockShowData.me.CanOpen(SystemUnlockType.CardPeiYang, true))
					{
						UiCardData.me.SetTab(UiCardData.Tab.Cultivate);
					}
				}
				break;
			//装备
			case 3:
				// equipIndex is reset to -1 before the equipment tab opens; case 7 opens the same
				// tab without this reset.
				UiCardData.me.mainPanel.equipIndex = -1;
				UiCardData.me.SetTab(UiCardData.Tab.EquipArea);
				UI.PanelManage.me.GetPanel<UI.UiCard>(UI.PanelID.CardPanel).uiCardEquip.SetShowType(0);
				break;
			//特质
			case 4:
				UiCardData.me.SetTab(UiCardData.Tab.TeZhiArea);
				break;
			//属性
			case 5:
				UiCardData.me.SetTab(UiCardData.Tab.PropertyShowArea);
				break;
			//装备切换
			case 6:
				UiCardData.me.SetTab(UiCardData.Tab.EquipChangeArea);
				break;
            case 7:
                UiCardData.me.SetTab(UiCardData.Tab.EquipArea);
			    UI.PanelManage.me.GetPanel<UI.UiCard>(UI.PanelID.CardPanel).uiCardEquip.SetShowType(0);
                break;
			default:
				break;
		}
        // Runs after every accepted click, including unknown ids that match no case.
        UI.PanelManage.me.GetPanel<UI.UiCard>(UI.PanelID.CardPanel).UpdataRightUI();
   
	}

    //点击tab
    public void OnTabClick(int id)
    {
        onClickMenuHandler(id);
    }

	//设置按钮显示状态
	void setBtnShowStatue(int id)
	{
		// Only the button whose id matches gets the arrow and the select mark; every button also
		// loses its red point.
		for (int i = 0; i < m_goBtn.Count; i++)
		{
			//选中显示
			if (m_goBtn[i].mId == id)
			{
				m_goBtn[i].setArrowShow(true);
				m_goBtn[i].setSelectShow(true);
			}
			else
			{
				m_goBtn[i].setArrowShow(false);
				m_goBtn[i].setSelectShow(false);
			}
			m_goBtn[i].setRedPointShow(false);
		}
	}
	
	//设置某个按钮的红点显示状态
	public void setBtnShowRedPointStatue(int id, bool b)
	{
		// Stops at the first button with this id; an id with no button changes nothing.
		for (int i = 0; i < m_goBtn.Count; i++)
		{
			if (m_goBtn[i].mId == id)
			{
				m_goBtn[i].setRedPointShow(b);
				break;
			}
		}
	}

	public void InitTab(int tabIndex)
	{
		// The row counter restarts so that rebuilt buttons start at the top instead of below the
		// old rows.
		m_index = 0;
		destroyGameobject();
		for (int i = 0; i < m_menuBtn.Length; i++)
		{
			if (CheckMenuIsUnlock(i))
			{
				MenuBtnCls btnCls = new MenuBtnCls(i, m_menuBtn[i], this.gameObject, mBtnPrefab, m_index);
				btnCls.onClickEventHandler = onClickMenuHandler;
				m_goBtn.Add(btnCls);
				m_index++;
			}
		}
		// The initial selection goes through the click handler, so it is skipped entirely while
		// isCanClick is false.
		onClickMenuHandler(tabIndex);
	}

	void destroyGameobject()
	{
		// Destroys the button objects before clearing the list, so no button is left in the scene
		// without a list entry.
		for (int i = 0; i < m_goBtn.Count; i++)
		{
			PanelTools.DestroyGameObjectItem(m_goBtn[i].mSelf);
		}
		m_goBtn.Clear();
	}

	public GameObject GetGoById(int id)
	{
		// Looks up the button by its tab id rather than its list position; null when that tab is
		// locked.
		for (int i = 0; i < m_goBtn.Count; i++)
		{
			if (m_goBtn[i].mId == id)
			{
				return m_goBtn[i].mSelf;
			}
		}
		return null;
	}

	public void resTab()
	{
		// Moves the highlight to tab 0 and assigns tab directly, without calling SetTab or
		// redrawing the right side.
		setBtnShowStatue(0);
		UiCardData.me.tab = UiCardData.Tab.GrowUpArea;
	}

    void showGuide()
    {
        // Runs onDelayFun after 0.1 seconds through Game.Ins.InvokeFun.
        Game.Ins.InvokeFun(onDelayFun, 0.1f);
    }

    void onDelayFun() 
    {
        SystemUnlockData data = Table<SystemUnlockData>.me.GetById((int)SystemUnlockType.CardTalent);
        bool isGuide = Utils.getGuideCommonValue((int)SystemUnlockType.CardTalent, UserData.me.player.Guide.ClickFunc);

        // The tip shows only when the CardTalent guide bit is unset and the card level reaches the
        // unlock level, e.g. bit unset, card level 30, NeedLevel 25 shows it.
        if (!isGuide)
        {
            if (UiCardData.me.card.card.Level >= data.NeedLevel)
            {
                mTeZhiTip.SetActive(true);
            }
            else 
            {
                mTeZhiTip.SetActive(false);
            }
        }
        else 
        {
            mTeZhiTip.SetActive(false);
        }
    }

    public void ShowGuide() 
    {
        showGuide();
    }
}
