/*
 * Team information panel showing team level and experience, hero level cap, player id, nickname,
 * guild and head icon with frame. Its buttons open the nick, head, frame, settings and
 * exchange-code panels through SwitchPanel, and the account buttons call U8SDKMgr. onShow
 * refreshes everything from UserData each time. UpdateNick, UpdateHead, UpdateRedPoint and
 * RefreshBindAccount are public so other code can refresh single parts, and closing also refreshes
 * the head red point on the main panel.
 */
using Common;
using Client.Data;
using SLG;
using UnityEngine;
using DataMgr;
namespace UI
{
    public class UiTeamInfo : PanelBase
    {
        public UILabel TeamLevel;
        public UILabel TeamExp;
        public UILabel HeroLevelLimit;
        public UILabel UserID;
        public UILabel Nick;
        public UILabel Sociaty;
        public UILabel SociatyID;
        public UIButton NickBtn;
        public UIButton IconBtn;
        public GameObject ChangeFrameBtn;
        public UIButton SetBtn;
        public UIButton DuihuanBtn;
        public UISprite Icon;
        private UISlider teamLevelSlider;
        private GameObject QieHuanObj;
        private GameObject objUserCenter;
        private GameObject objBindAccount;
        private const PanelID id = PanelID.TeamInfoPanel;

        public override string GetResPath()
        {
            return "UiTeamInfo.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.TeamInfoPanel;
        }

        protected override void Initimp( System.Collections.Generic.List<UnityEngine.GameObject> prefabs)
        {
			m_clostBtn = PanelTools.Find(Root ,"TeamInfoButtons/ButtonBack");
            TeamLevel = PanelTools.Find<UILabel>( Root , "Info/lvLabel");
            TeamExp = PanelTools.Find<UILabel>( Root , "Info/expLabel");
            HeroLevelLimit = PanelTools.Find<UILabel>( Root  , "Info/lvLimtLabel");
            UserID = PanelTools.Find<UILabel>( Root  , "Info/uIdLabel");
            Nick = PanelTools.Find<UILabel>( Root  , "TextureNick/nickLabel");
            Sociaty = PanelTools.Find<UILabel>( Root  , "Info/soLabel");
            SociatyID = PanelTools.Find<UILabel>( Root  , "Info/sIdLabel");
            NickBtn = PanelTools.Find<UIButton>( Root  , "TeamInfoButtons/Button1");
            IconBtn = PanelTools.Find<UIButton>( Root  , "TeamInfoButtons/Button2");
            ChangeFrameBtn = PanelTools.Find( Root  , "TeamInfoButtons/Button3");
            SetBtn = PanelTools.FindChild<UIButton>(Root, "SheZhiButton");
			DuihuanBtn = PanelTools.FindChild<UIButton>(Root, "DuiHuanMaButton");
            Icon = PanelTools.Find<UISprite>(Root,"GridUpItem/TouXiang");
            teamLevelSlider = PanelTools.Find<UISlider>(Root,"Info/ZhanDuiJIngYanTiao");
            QieHuanObj = PanelTools.FindChild(Root,"GengHuanButton");
            objUserCenter = PanelTools.FindChild(Root, "AccountButton");
            objBindAccount = PanelTools.FindChild(Root, "BindButton");
            QieHuanObj.SetActive(true);
            // These two lookups are null-checked, so the panel still initializes when either
            // object is absent.
            if (objUserCenter != null)
            {
                objUserCenter.SetActive(true);
                UIEventListener.Get(objUserCenter).onClick = OnUserCenterHandle;
            }
            if (objBindAccount != null)
            {
                // The bind button starts hidden; RefreshBindAccount shows it only for visitor
                // accounts.
                objBindAccount.SetActive(false);
                UIEventListener.Get(objBindAccount).onClick = OnBindAccountHandle;
            }
            if (objUserCenter != null) { 
                // From here on the user-center button stays hidden, and only its click handler
                // from above remains registered.
                objUserCenter.SetActive(false);

            }

            
            UIEventListener.Get(IconBtn.gameObject).onClick = iconClick;
            UIEventListener.Get(NickBtn.gameObject).onClick = nickClick;
            UIEventListener.Get(SetBtn.gameObject).onClick = setClick;
			UIEventListener.Get(DuihuanBtn.gameObject).onClick = duihuanClick;
            UIEventListener.Get(ChangeFrameBtn).onClick = OnChangeFrameHandle;
            UIEventListener.Get(QieHuanObj).onClick = OnChangeAcountHandle;
            SetVisible(false);
        }

        private void OnChangeAcountHandle(GameObject go)
        {
            Debug.Log("OnChangeAcountHandle:");
            // ChangeAcountAc is handed to the prompt, so the SDK logout runs only through that
            // callback.
            PanelManage.me.ShowCommonTips_3(StringManager.me.GetById(StringIndex.Name1398), ErrorID.Def ,ChangeAcountAc, null, true); 
        }

        private void OnUserCenterHandle(GameObject go)
        {
            Debug.Log("OnUserCenterHandle:");
            U8SDKMgr.me.OnUserCenter();
        }

        private void OnBindAccountHandle(GameObject go)
        {
            Debug.Log("OnBindAccountHandle:");
            U8SDKMgr.me.OnBindAccount();
        }

        private void ChangeAcountAc()
        {
            Debug.Log("ChangeAcountAc:");
            U8SDKMgr.me.OnLogoutSDK();
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
            // The main panel's head red point is refreshed on every close of this panel.
            PanelManage.me.GetPanel<UiMain>(PanelID.MainPanel).RefreshTouXiangRedPoint();
        }
        
        protected override void onShow()
        {
			base.onShow ();
            TeamLevel.text = UserData.me.player.TeamLevel.ToString(); 
            // Experience is measured against the current level's row, unlike the peak panel's
            // next-level row. At level 10 with 300 experience and a row value of 1000, it shows
            // "300/1000" and the slider is at 0.3.
            TeamExp.text = UserData.me.player.TeamExp.ToString() + "/" + Singleton<Table<LevelData>>.me.GetById(UserData.me.player.TeamLevel).Exp.ToString(); 
            teamLevelSlider.value =  (float)UserData.me.player.TeamExp / (float)Singleton<Table<LevelData>>.me.GetById(UserData.me.player.TeamLevel).Exp;
            // The hero level cap comes from the same level row.
            HeroLevelLimit.text = Singleton<Table<LevelData>>.me.GetById(UserData.me.player.TeamLevel).CardLvl_Max.ToString();
            UserID.text = UserData.me.player.User.Pid.ToString();

            // A guild id of 0 is treated as no guild, and both guild labels then show the same
            // string.
            if (UserData.me.player.Labour.Id == 0)
            {
                Sociaty.text = StringManager.me.GetById(StringIndex.Name93);                
                SociatyID.text = StringManager.me.GetById(StringIndex.Name93);
            }
            else
            {
                Sociaty.text = UserData.me.player.Labour.Name.ToString();                
                SociatyID.text = UserData.me.player.Labour.Id.ToString();
            }

            UpdateRedPoint();

            UpdateHead();
            UpdateNick();
            RefreshBindAccount();
        }
       
        public void UpdateNick()
        {
            Nick.text = Client.Data.UserData.me.player.User.Nick;
        }

        public void UpdateRedPoint()
        {
            // The frame button's red point follows GetNewFrame on each call.
            if (DataManager.getFrameData().GetNewFrame())
            {
                PanelTools.FindChild(ChangeFrameBtn, "RedPoint").SetActive(true);
            }
            else
            {
                PanelTools.FindChild(ChangeFrameBtn, "RedPoint").SetActive(false);
            }
        }

		void duihuanClick( GameObject go ){
			Game.Ins.SwitchPanel( SwitchPanelType.SwitchOnlyPanel, UI.PanelID.TeamExchangePanel ,null, true);
		}

        void setClick(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.UISystemSetPanel, null, true);
        }

        public void UpdateHead()
        {
            // For this head port with sex 0, a fixed sprite is used and the method returns early,
            // skipping both the frame and the atlas setup below.
            if ( Client.Data.UserData.me.player.User.HeadPort == 1000 && Client.Data.UserData.me.player.User.Sex == 0 ){
                Icon.spriteName = "C0000_nv";
                return;
            }

            // The frame sprite is on the icon's parent object, so the frame and the head are set
            // separately.
            Icon.transform.parent.GetComponent<UISprite>().spriteName = Client.Data.UserData.me.GetFrameHead(Client.Data.UserData.me.player.User.Frame);
            ParameterDef.SetHeadAtlasAndIcon(Icon, Client.Data.UserData.me.GetHeadPort());
        }

        void nickClick( GameObject go){
            Game.Ins.SwitchPanel( SwitchPanelType.SwitchOnlyPanel, UI.PanelID.TeamNameRandomPanel ,null, true);
        }

        void iconClick( GameObject go ){
            Game.Ins.SwitchPanel( SwitchPanelType.SwitchOnlyPanel, UI.PanelID.TeamNameHeadPanel ,null, true);
        }

        void OnChangeFrameHandle(GameObject go)
        {
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, UI.PanelID.FrameTeamPanel, null, true);
        }

        public void RefreshBindAccount()
        {
            if ( objBindAccount != null )
            {
                // The bind button is visible exactly when the SDK reports a visitor account;
                // without the object, nothing happens.
                bool isVisitor = U8SDKMgr.me.IsVisitor();
                objBindAccount.SetActive(isVisitor);
            }
        }
    }
}
