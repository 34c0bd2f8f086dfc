/*
 * Shows what raising a card's quality will cost and grant, reading all of its data from the shared
 * UiCardData singleton. Initimp finds the child widgets under Root and starts hidden. onShow fills
 * the need-level, property and coin labels and places one pooled material slot per required item.
 * It also picks a tall layout with a skill preview or a short one. The activate button and
 * OneStepJinJie both go through onClickHandle, which sets flags on UiCardData before calling
 * msgQualityUp. Clicking a material slot opens the gain panel for that item, and hiding the panel
 * deactivates every pooled slot.
 */
using System.Collections.Generic;
using DataMgr;
using UnityEngine;
using Client.Data;

namespace UI{
	public class UIQualityDetails : PanelBase{
	    private const PanelID id = PanelID.CardQualityPanel;

	    /// <summary>
	    /// Pool of material slots, created lazily by GetPoolGo. With three entries,
	    /// UiCardData.me.m_items must hold no more than three items when onShow runs.
	    /// </summary>
	    private GameObject[] m_ItemsGo = new GameObject[3];
	    private UILabel needCoin;
        /// <summary>
        /// Display names indexed by UiCardData.me.m_extraKey, so that key must stay within 0..13
        /// for the fourteen entries here.
        /// </summary>
        public string[] mPropertys = new string[]{
           Singleton<StringManager>.me.GetById(StringIndex.Name93),
            Singleton<StringManager>.me.GetById(StringIndex.Name109),
           Singleton<StringManager>.me.GetById(StringIndex.Name110),
           Singleton<StringManager>.me.GetById(StringIndex.Name111),
          Singleton<StringManager>.me.GetById(StringIndex.Name197),
          Singleton<StringManager>.me.GetById(StringIndex.Name113),
          Singleton<StringManager>.me.GetById(StringIndex.Name114),
          Singleton<StringManager>.me.GetById(StringIndex.Name223),
          Singleton<StringManager>.me.GetById(StringIndex.Name116),
          Singleton<StringManager>.me.GetById(StringIndex.Name117),
          Singleton<StringManager>.me.GetById(StringIndex.Name118),
          Singleton<StringManager>.me.GetById(StringIndex.Name119),
          Singleton<StringManager>.me.GetById(StringIndex.Name120),
		    Singleton<StringManager>.me.GetById(StringIndex.Name199)
		};
        private UIWidget bg2;
        private UIWidget bg;

        private GameObject jihuoBtn;

        private GameObject mItem;

	    private GameObject mSkillPanel;
	    private UISprite mSkillIcon;
	    private UILabel mSkillDesc;
		private UILabel mPropertyLabel;
        private GameObject mMaterialGroups;
        public GameObject mQualityupBtn;

        private UILabel quaNeedLevel;
            
        

	    public UIQualityDetails(){}

        public override string GetResPath()
        {
            return "UiCardAdvancedLight.prefab";
        }

	    public override PanelID GetPanelID()
        {
	        return PanelID.CardQualityPanel;
	    }

        protected override void Initimp(List<GameObject> prefabs)
	    {
			// The second prefab is the template for each material slot, so prefabs must hold at
			// least two entries.
			mItem = prefabs[1];
			mSkillPanel = PanelTools.FindChild(Root, "JiHuoJiNeng");

			mSkillIcon = PanelTools.Find<UISprite>(mSkillPanel, "SkillIcon/skillIcon");

			mSkillDesc = PanelTools.FindChild<UILabel>(mSkillPanel, "desLabel");

		    mPropertyLabel = PanelTools.Find<UILabel>(Root, "JiHuoShuXing/ShuXing");

            mMaterialGroups = PanelTools.FindChild(Root, "CaiLiao");

	        m_clostBtn = PanelTools.FindChild(Root, "CloseButton");

	        bg2 = PanelTools.Find<UIWidget>(Root,"Bg/Bg 2");
	        bg = PanelTools.Find<UIWidget>(Root, "Bg/Bg");

	        jihuoBtn = PanelTools.FindChild(Root, "JiHuoButton");
            quaNeedLevel = PanelTools.Find<UILabel>(Root, "QueNeedLevel");
            needCoin = PanelTools.Find<UILabel>(Root, "Label");
	        // Starts hidden, which also deactivates any pooled slots through the override below.
	        SetVisible(false);
        }

        protected override void onShow()
	    {
            
	        base.onShow();

            // The need-level label appears only when UiCardData asks for it, and the formatted
            // text is wrapped in parentheses.
            if (UiCardData.me.isShowNeedLevel)
            {
                quaNeedLevel.gameObject.SetActive(true);
                quaNeedLevel.text = "(" + string.Format(StringManager.me.GetById(StringIndex.Name475), UiCardData.me.QuaNeedLevel) + ")";
            }
            else
            {
                quaNeedLevel.gameObject.SetActive(false);
            }

            jihuoBtn.SetActive(UiCardData.me.jiHuoBtnShow);
		    // With a positive extra value the label reads "name: value" and UiCardData also gets
		    // "name+value" with mIsShow set. For example, a value of 15 gives "name: 15" and
		    // "name+15". Otherwise only the name is shown, and mShowAddPro and mIsShow keep
		    // whatever they held before.
		    if(UiCardData.me.m_extraVal>0)
		    {
                mPropertyLabel.text = mPropertys[UiCardData.me.m_extraKey] + ": " + UiCardData.me.m_extraVal;
                UiCardData.me.mShowAddPro = mPropertys[UiCardData.me.m_extraKey] + "+" + UiCardData.me.m_extraVal;
                UiCardData.me.mIsShow = true;
		    }
		    else
		    {
                mPropertyLabel.text = mPropertys[UiCardData.me.m_extraKey] ;
		    }
			// Each required item gets the slot of the same index, spaced 100 units apart along x,
			// so the third item sits at x = 200.
			for( int i = 0; i < UiCardData.me.m_items.Count; i ++)
            {
                GameObject go = GetPoolGo(i);
                go.SetActive(true);
                go.GetComponent<BagSubItem>().Init(UiCardData.me.m_items[i], onItemClickHandle);

                go.transform.localPosition = new Vector3(i*100,0f,0f);
            }

            // The null check means the click handler is attached to the activate button on the
            // first show only.
            if (mQualityupBtn == null)
            {
                mQualityupBtn = jihuoBtn;
                UIEventListener.Get(mQualityupBtn).onClick = onClickHandle;
            }

            // Stage 4 uses the tall layout with the skill preview, but only if the next quality
            // has a skill listed in the switch below.
            if (UiCardData.me.m_openQualityNum == 4)//开启了品质4级阶段
            {
                mSkillPanel.SetActive(true);
                bg2.height = 376;
                bg2.transform.localPosition = new Vector3(0,0,0);
                bg.height = 480;
                bg.transform.localPosition = new Vector3(0,-49,0);
                jihuoBtn.transform.localPosition = new Vector3(0,-249,0);
                needCoin.transform.localPosition = new Vector3(-78,-207,0);
                // The next quality chooses which skill to preview. Quality 1 becomes 2 and shows
                // skills[1].data, while 3 becomes 4 and 6 becomes 7, showing the passive data of
                // skills[3] and skills[4]. Any other value falls back to the same short layout as
                // the else branch.
                switch (UiCardData.me.card.card.Quality + 1)
                {
                        case 2:
                        mSkillDesc.text = UiCardData.me.card.skills[1].data.SkillName + "\n" + UiCardData.me.card.skills[1].data.GetNewDesc();

                        ParameterDef.SetSkillAtlasAndIcon(mSkillIcon, UiCardData.me.card.skills[1].data.Icon);
                        break;
                        case 4:

                        mSkillDesc.text = UiCardData.me.card.skills[3].passData.SkillName + "\n" + UiCardData.me.card.skills[3].passData.GetNewDesc();

                        ParameterDef.SetSkillAtlasAndIcon(mSkillIcon, UiCardData.me.card.skills[3].passData.Icon);
                        break;
                        case 7:
                        mSkillDesc.text = UiCardData.me.card.skills[4].passData.SkillName + "\n" + UiCardData.me.card.skills[4].passData.GetNewDesc();
                        ParameterDef.SetSkillAtlasAndIcon(mSkillIcon, UiCardData.me.card.skills[4].passData.Icon);
                        break;
                    default:
                        mSkillPanel.SetActive(false);
                        bg2.height = 102;
                        bg2.transform.localPosition = new Vector3(0, -23, 0);
                        bg.height = 364;
                        bg.transform.localPosition = new Vector3(0, 9, 0);
                        jihuoBtn.transform.localPosition = new Vector3(0, -138, 0);
                        needCoin.transform.localPosition = new Vector3(-78, -93, 0);
                        break;
                }
            }
            else
            {
                mSkillPanel.SetActive(false);
                bg2.height = 102;
                bg2.transform.localPosition = new Vector3(0, -23, 0);
                bg.height = 364;
                bg.transform.localPosition = new Vector3(0, 9, 0);
                jihuoBtn.transform.localPosition = new Vector3(0, -138, 0);
                needCoin.transform.localPosition = new Vector3(-78, -93, 0);
            }
            // The coin label is a localized prefix followed by the coin cost.
            needCoin.text =  StringManager.me.GetById(StringIndex.Name668) + UiCardData.me.cardQualityNeedCoin.ToString();
	    }

        protected override void onInitView()
	    {
	        if (!isInit)
	        {
	            return;   
	        }
        }


        /// <summary>
        /// Compares each required item's count with the amount in the player's bag, where an item
        /// absent from the bag counts as 0. If every item is covered, it triggers the upgrade
        /// through onClickHandle with a null source object and returns true. If any item falls
        /// short, it returns false and sends nothing. An empty requirement list counts as covered.
        /// </summary>
        public bool OneStepJinJie()
	    {
	        bool isCan = true;
	        for (int i = 0; i < UiCardData.me.m_items.Count; i++)
	        {
	            int count = 0;
	            if (UserData.me.player.Bag.Item.ContainsKey(UiCardData.me.m_items[i].item.Id))
	            {
                    count = UserData.me.player.Bag.Item[UiCardData.me.m_items[i].item.Id];
	            }
                if (count < UiCardData.me.m_items[i].count)
                {
                    isCan = false;
                }
	        }
	        if (isCan)
	        {
	            onClickHandle(null);
	        }
	        return isCan;
	    }
		/// <summary>
		/// Stores the click flags and the source object on UiCardData before calling msgQualityUp,
		/// so they are already set when it runs. For the button the source is the button itself,
		/// and from OneStepJinJie it is null.
		/// </summary>
		public void onClickHandle(GameObject go)
        {
            UiCardData.me.isClick = true;
            if (UiCardData.me.isClick == true)
            {
                UiCardData.me.mGoIsClick = true;
            }else{
                UiCardData.me.mGoIsClick = false;
            }

            UiCardData.me.isClickQuality = true;
            UiCardData.me.mGo = go;
            UiCardData.me.msgQualityUp();
		}

		/// <summary>
		/// Creates a slot the first time an index is asked for by cloning the template under the
		/// material group and nesting a bag item prefab inside it. Later shows reuse the same
		/// object.
		/// </summary>
		private GameObject GetPoolGo(int index)
		{
	        if (m_ItemsGo[index] == null)
	        {
	            m_ItemsGo[index] = PanelTools.AddChild(mMaterialGroups, mItem);
                m_ItemsGo[index].SetActive(true);
                PanelTools.AddChild(m_ItemsGo[index], Game.Ins.mBagItemPrefab);
	        }

			return m_ItemsGo[index];
		}
        /// <summary>
        /// Sets up the gain panel for the clicked material and marks the card grow-up tab as where
        /// the request came from. Item type 1 uses gain type 0 with the hero id field. Every other
        /// type, equip included, uses gain type 1 with the item id field.
        /// </summary>
        private void onItemClickHandle(int id)
        {
                    int gotoItemId = id;
                    UIHeroGain gainPanel = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
                    DataManager.getGainData().SetType(PanelFromType.Card, UiCardData.Tab.GrowUpArea);
                    switch (Singleton<Table<ItemData>>.me.GetById(gotoItemId).ItemType)
                    {
                        case 1:
                            gainPanel.m_GainTypeNum = 0;
                            gainPanel.m_GainHeroid = gotoItemId;
                            break;
                        case (int)ENUM_ITEMTYPE.Equip:
                            gainPanel.m_GainTypeNum = 1;
                            gainPanel.m_GainItemId = gotoItemId;
                            break;
                        default:
                            gainPanel.m_GainTypeNum = 1;
                            gainPanel.m_GainItemId = gotoItemId;
                            break;
                    }

            // Passes the required count for the clicked item to the gain panel through GameData,
            // or 0 when the item is not one of this upgrade's materials.
            bool isItemInUiCardData = false;
            for (int i = 0; i < UiCardData.me.m_items.Count; i++)
            {
                Debuger.Log(UiCardData.me.m_items[i].item.Id + " - " + id + " - " + UiCardData.me.m_items[i].count);
                if(id == UiCardData.me.m_items[i].item.Id){
                    isItemInUiCardData = true;
                    GameData.Ins.mGetItemNeedCount = UiCardData.me.m_items[i].count;
                    break;

                }
            }
                    if(!isItemInUiCardData){//不在改造消耗里的道具
                        GameData.Ins.mGetItemNeedCount = 0;
                    }

                    Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel);
        }
        /// <summary>
        /// Reads the item id from the clicked slot's BagSubItem and sets up the gain panel the same
        /// way, but without the source type or the needed count.
        /// </summary>
        private void onItemClickHandle(GameObject go)
        {
            BagSubItem b = go.GetComponent<BagSubItem>();
            int id = b.m_itemData.item.Id;

            int gotoItemId = id;
            UIHeroGain gainPanel = PanelManage.me.GetPanel<UIHeroGain>(PanelID.GainPanel);
            switch (Singleton<Table<ItemData>>.me.GetById(gotoItemId).ItemType)
            {
                case 1:
                    gainPanel.m_GainTypeNum = 0;
                    gainPanel.m_GainHeroid = gotoItemId;
                    break;
                case (int)ENUM_ITEMTYPE.Equip:
                    gainPanel.m_GainTypeNum = 1;
                    gainPanel.m_GainItemId = gotoItemId;
                    break;
                default:
                    gainPanel.m_GainTypeNum = 1;
                    gainPanel.m_GainItemId = gotoItemId;
                    break;
            }
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.GainPanel);
        }

        protected override void onHide()
	    {
	        base.onHide();
	    }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }

        /// <summary>
        /// When hidden, every pooled slot is deactivated. onShow reactivates only the first
        /// m_items.Count slots, so extra slots left over from a card with more materials stay
        /// hidden.
        /// </summary>
        public override void SetVisible(bool value)
        {
            base.SetVisible(value);

            if (!value)
            {
                for (int i = 0; i < m_ItemsGo.Length; ++i)
                {
                    if (m_ItemsGo[i] != null)
                    {
                        m_ItemsGo[i].SetActive(false);
                    }
                }
            }
        }
	}
}
