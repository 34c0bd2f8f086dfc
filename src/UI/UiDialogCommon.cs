/*
 * Runs a scripted story scene on screen. Say gathers every StoryDialogData row matching a group id
 * and type into an ordered list, and ExecuteAction steps through it. Each row's Method names a
 * DialogState method, which is invoked by reflection and calls back into ChangeIndex, so Execute
 * acts on the returned command code. Codes that show a line, a choice or a panning picture stop
 * and wait, while music and background codes advance at once, so several rows can run in one call
 * chain. A left click, a choice button or a timer advances the flow, and StopGlobalClick blocks
 * clicks while a choice, a zoom or the ending is active. The scene ends through StoryEndDo, which
 * hides the panel and reports back to the caller when the group id is nonzero.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Resources;
using BattleClient;
using BattleInterface;
using Client.Data;

namespace UI
{
    public class UiDialogCommon : PanelBase
    {
        /// <summary>
        /// Links a story row to the next row of the same group, or to null for the last one;
        /// SetTileAndHead reads nextLog to preview the following speaker.
        /// </summary>
        public class MStoryDialog
        {
            public StoryDialogData nowLog { get; set; }
            public StoryDialogData nextLog { get; set; }
        }

        private List<Texture> m_textureGoList;
        public GameObject ImgLeft;
        public GameObject ImgRight;
        public GameObject ImgCenter;
        public int type;
        public int Id;
        public bool IsDebug = false;

        public UITexture BgTexture;
        public UITexture BgContClearTexture;
        public UITexture BgNormalTexture;
        
        public GameObject MaskBg;

        /// <summary>
        /// Receives the reflected calls from ExecuteAction; its callback is wired to ChangeIndex in
        /// Initimp.
        /// </summary>
        private DialogState dlgState = null;
        /// <summary>
        /// Index into m_listDialogData of the row last run; ExecuteAction increments it before
        /// reading, so setting it to i makes row i+1 run next.
        /// </summary>
        private int curDialogIndex = 0;
        private string[] AllDialog = null;
        /// <summary>
        /// When true, update ignores left clicks; choices, the picture zoom, the failed-battle
        /// resume and the ending set it.
        /// </summary>
        bool StopGlobalClick = false;
        
        /// <summary>
        /// Target Method labels of the two choice buttons, filled by command -3 and read by
        /// OnSelectBackHandle.
        /// </summary>
        string[] SelectGroup = null;
        string[] CollectGroup = null;
        /// <summary>
        /// Shared DialogData reference from the last DialogState callback; Execute reads its
        /// fields.
        /// </summary>
        DialogData DlgData;

        private int mCurrentHeadIndex;
        private int mSelectIndex;
        private UiDialogTalk talkPanel;

        int m_curGroudId;
        int m_curGroudType;
        int m_curCardId;

        public GameObject passBtn;
        public GameObject passBtn2;

        private new const PanelID id = PanelID.DialogPanel;

        /// <summary>
        /// Rows of the current scene in table order, rebuilt by ProcessStoryData on each Say.
        /// </summary>
        private List<MStoryDialog> m_listDialogData = new List<MStoryDialog>();

        TweenPosition maskTop;
        TweenPosition maskButton;

        MStoryDialog nowStoryData;

        /// <summary>
        /// Index of the previous choice in this scene, -1 until the first choice after Say.
        /// </summary>
        private int prevChoice = -1;

        /// <summary>
        /// Caller's callback from Say; StoryEndDo invokes it with id 100 when the group id is
        /// nonzero.
        /// </summary>
        private Action<ActionObject> m_actionBackFun = null;
        #region  override from PanelBase

        public UiDialogCommon()
        {
        }

        public override string GetResPath()
        {
            return "UiDialogCommon.prefab";
        }

        public override PanelID GetPanelID()
        {
            return PanelID.DialogPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            m_textureGoList = new List<Texture>();     

            ImgLeft = PanelTools.FindChild(Root, "Img_Left");
            ImgRight = PanelTools.FindChild(Root, "Img_Right");
            ImgCenter = PanelTools.FindChild(Root, "Img_Center");

            passBtn = PanelTools.FindChild(Root, "JumpPass");
            passBtn2 = PanelTools.FindChild(Root, "JumpPass2");

            BgTexture = PanelTools.FindChild(Root, "bg").GetComponent<UITexture>();
            BgNormalTexture = PanelTools.FindChild(Root, "bgNormal").GetComponent<UITexture>();
            BgContClearTexture = PanelTools.FindChild(Root, "bgFix").GetComponent<UITexture>();

            MaskBg = PanelTools.FindChild(Root, "MaskBg");

            SelectGroup = new string[2];
            CollectGroup = new string[4];

            dlgState = new DialogState();
            // Every DialogState command comes back through ChangeIndex, which forwards its code to
            // Execute.
            dlgState.CallBackFun += ChangeIndex;


            passBtn2.SetActive(false);
            UIEventListener.Get(passBtn).onClick = OnPassHandle;
            UIEventListener.Get(passBtn2).onClick = OnPassHandle2;

            talkPanel = PanelTools.FindChild<UiDialogTalk>(Root, "UiDialogTalk");

            SetVisible(false);

            // On screens that are not normal, the side portraits move 60 units inward, e.g. a left
            // portrait at x -300 goes to -240.
            bool normalScreen = ParameterDef.IsNormalScreen();
            if (!normalScreen)
            {
                Vector3 vPos;
                vPos = ImgLeft.transform.localPosition;
                vPos.x = vPos.x + 60;
                ImgLeft.transform.localPosition = vPos;

                vPos = ImgRight.transform.localPosition;
                vPos.x = vPos.x - 60;
                ImgRight.transform.localPosition = vPos;
            }

            maskTop = PanelTools.Find<TweenPosition>(Root, "MaskTween/MaskTop");
            maskButton = PanelTools.Find<TweenPosition>(Root, "MaskTween/MaskButton");


            // Places both mask bars at their tween end points, the state PlayForward ends in and
            // PlayReverse starts from.
            maskTop.gameObject.transform.localPosition = maskTop.to;
            maskButton.gameObject.transform.localPosition = maskButton.to;
        }

        /// <summary>
        /// Removes both possible finish handlers before adding ShowStory, so the finish of the
        /// forward play starts the story and nothing else.
        /// </summary>
        void ResetTweenMask() {
            maskTop.RemoveOnFinished(new EventDelegate(ShowStory));
            maskTop.RemoveOnFinished(new EventDelegate(StoryEndDo));
            maskTop.onFinished.Add(new EventDelegate(ShowStory));
            maskTop.ResetToBegin();
            maskButton.ResetToBegin();
            maskTop.GetComponent<UISprite>().depth = 2;
            maskButton.GetComponent<UISprite>().depth = 2;
            maskTop.PlayForward();
            maskButton.PlayForward();
        }

        /// <summary>
        /// Plays the mask bars in reverse at depth 99 and ends the story with StoryEndDo once the
        /// top bar finishes.
        /// </summary>
        void PlayOverTween()
        {
            maskTop.RemoveOnFinished(new EventDelegate(ShowStory));
            maskTop.RemoveOnFinished(new EventDelegate(StoryEndDo));
            maskTop.GetComponent<UISprite>().depth = 99;
            maskButton.GetComponent<UISprite>().depth = 99;
            maskTop.AddOnFinished(StoryEndDo);
            maskTop.PlayReverse();
            maskButton.PlayReverse();
        }

        void StoryEndDo()
        {
            // Blocks clicks so update cannot advance a scene that is closing.
            StopGlobalClick = true;
            // Group id 0 only hides; any other id also reports action id 100 through the callback
            // stored by Say, which must have run first.
            if (m_curGroudId == 0)
            {
                SetVisible(false);
            }
            else
            {
                SetVisible(false);

                ActionObject actionObject = new ActionObject();
                actionObject.id = 100;
                m_actionBackFun(actionObject);
            }
        }

        /// <summary>
        /// Starts the scene for a group and returns false when no story rows match, in which case
        /// the panel has already been made visible.
        /// </summary>
        public bool Say(int cardId, int groudId, int groudType, Action<ActionObject> action, bool showmask = true)
        {
            ImgLeft.SetActive(false);
            ImgRight.SetActive(false);
            ImgCenter.SetActive(false);

            Debuger.LogWarning("Say:cardId(" + cardId + "),groudId(" + groudId + "),groudType(" + groudType + ")");

            MaskBg.SetActive(showmask);

            GameData.Ins.LoveGroupId = groudId;
            SetVisible(true);
            // Resets the choice history so the first choice of this scene does not combine with
            // one from an earlier scene.
            prevChoice = -1;

            m_actionBackFun = action;

            m_curGroudId = groudId;
            m_curGroudType = groudType;
            m_curCardId = cardId;

            ImgLeft.SetActive(false);
            ImgRight.SetActive(false);
            ImgCenter.SetActive(false);

            BgTexture.gameObject.SetActive(false);
            BgContClearTexture.gameObject.SetActive(false);

            // onHide removes this handler once, so each Say is expected to be followed by a hide
            // before the next Say; otherwise the handler is subscribed twice and each choice runs
            // it twice.
            talkPanel.myDelegate += OnSelectBackHandle;
            talkPanel.SetTitlelabel(string.Empty);
            talkPanel.Setlabel(string.Empty);
            talkPanel.HideBtn();
            if (!ProcessStoryData())
            {
                return false;
            }
            ShowStory();

            return true;
        }

        void ShowStory() {
            // LoveDialogIndex 0 starts from the top: with curDialogIndex at -1, Execute(-2) calls
            // ExecuteAction, which steps to row 0.
            if (GameData.Ins.LoveDialogIndex == 0)
            {
                curDialogIndex = -1;
                Execute(-2);
            }
            else
            {
                // A nonzero LoveDialogIndex is cleared so the next Say starts from the top, and
                // the battle outcome flag picks where the flow continues.
                GameData.Ins.LoveDialogIndex = 0;
                if (!GameData.Ins.battleIsSuccess)
                {
                    // On failure the flow jumps to the first row whose Method is BattleFailed;
                    // Execute(-9) blocks clicks and advances past it, so a marker at row 7 makes
                    // row 8 run. With no such row, curDialogIndex keeps its value.
                    for (int i = 0; i < m_listDialogData.Count; i++)
                    {
                        if (m_listDialogData[i].nowLog.Method == "BattleFailed")
                        {
                            curDialogIndex = i;
                            break;
                        }
                    }
                    Execute(-9);
                }
                else
                {
                    // On success curDialogIndex is not reset, so the flow continues from its
                    // current value.
                    Execute(-2);
                }
            }
        }

        /// <summary>
        /// Rebuilds the row list from the StoryDialogData table in table order, keeping rows whose
        /// GroudType and GroudID match, and returns false when none are kept.
        /// </summary>
        bool ProcessStoryData()
        {
            m_listDialogData.Clear();
            MStoryDialog msd = null;

            foreach (StoryDialogData storyData in Singleton<Table<StoryDialogData>>.me.datas)
            {
                if (m_curGroudType == storyData.GroudType && m_curGroudId == storyData.GroudID)
                {
                    MStoryDialog ms = new MStoryDialog();
                    ms.nowLog = storyData;
                    // The previously kept row gets this one as nextLog; the final row's nextLog
                    // stays null.
                    if (msd != null)
                    {
                        msd.nextLog = storyData;
                    }
                    msd = ms;
                    m_listDialogData.Add(ms);

                }
            }

            Debuger.Log("listDialogData(" + m_listDialogData.Count + ")");
            if (m_listDialogData.Count <= 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sets the speaker name and portrait from "CardId|PosId|ExpressId". Part 0 is the card id,
        /// or 0 when it is not numeric, and part 1 is the slot, or -1 when it is not numeric. Slots
        /// 1, 2 and 3 use the left, center and right portrait, while slot 0 only sets a name.
        /// </summary>
        private void SetTileAndHead(string str)
        {
            string name = string.Empty;
            string[] strArr = str.Split('|');
            GameObject o = null;
            int index;
            try
            {
                index = int.Parse(strArr[0]);
            }
            catch (Exception e)
            {
                index = 0;
            }

            int type;
            int.TryParse(strArr[1], out type);
            // The int.Parse result replaces the TryParse value, falling back to -1 on failure.
            try
            {
                type = int.Parse(strArr[1]);
            }
            catch (Exception e)
            {
                type = -1;
            }

            switch (type)
            {
                // Slot 0 sets a name with no portrait: card id 1000 gives the player's nickname,
                // any other id the card's CardName. Since o stays null, the index switch below is
                // skipped and this name is kept.
                case 0:
                    if (int.Parse(strArr[0]) == 1000)
                    {
                        name = Singleton<UserData>.me.player.User.Nick;
                    }
                    else
                    {
                        name = Singleton<Table<CardTableData>>.me.GetById(int.Parse(strArr[0])).CardName;
                    }
                    break;
                case 1:
                    ImgLeft.SetActive(true);
                    talkPanel.UpdateNameDiPos(true);
                    o = ImgLeft;

                    int sID;
                    // Loads the next row's speaker into the opposite portrait unless that speaker
                    // uses the same slot or has card id 0. This reads nowStoryData.nextLog, so the
                    // current row must not be the last one.
                    int.TryParse(nowStoryData.nextLog.CardId, out sID);

                    CardTableData ssTable = Singleton<Table<CardTableData>>.me.GetById(sID);
                    string sModelName = sID == 0 ? string.Empty : Singleton<UiCardData>.me.GetCardModelName(ssTable.Id, ssTable.ModelName[0]);
                    if (nowStoryData.nextLog.PosId == "1")
                    {
                        sModelName = string.Empty;
                    }

                    // An empty model name makes getTexture return without changing the portrait.
                    if (sModelName == string.Empty)
                    {
                        getTexture(ImgRight, sModelName, true, 0);
                    }
                    else
                    {
                        getTexture(ImgRight, sModelName, true, ssTable.Type);
                    }
                    break;
                case 2:
                    ImgCenter.SetActive(true);
                    o = ImgCenter;


                    int iID;
                    int.TryParse(nowStoryData.nextLog.CardId, out iID);

                    CardTableData ccTable = Singleton<Table<CardTableData>>.me.GetById(iID);
                    string cModelName = iID == 0 ? string.Empty : Singleton<UiCardData>.me.GetCardModelName(ccTable.Id, ccTable.ModelName[0]);
                    if (nowStoryData.nextLog.PosId == "2")
                    {
                        cModelName = string.Empty;
                    }

                    if (cModelName == string.Empty)
                    {
                        getTexture(ImgRight, cModelName, true, 0);
                    }
                    else
                    {
                        getTexture(ImgRight, cModelName, true, Singleton<Table<CardTableData>>.me.GetById(iID).Type);
                    }
                    break;
                case 3:
                    talkPanel.UpdateNameDiPos(false);
                    ImgRight.SetActive(true);
                    o = ImgRight;

                    int iiID;
                    int.TryParse(nowStoryData.nextLog.CardId, out iiID);

                    CardTableData iTable = Singleton<Table<CardTableData>>.me.GetById(iiID);
                    string iModelName = iiID == 0 ? string.Empty : Singleton<UiCardData>.me.GetCardModelName(iTable.Id, iTable.ModelName[0]);
                    if (nowStoryData.nextLog.PosId == "3")
                    {
                        iModelName = string.Empty;
                    }

                    if (iModelName == string.Empty)
                    {
                        getTexture(ImgLeft, iModelName, true, 0);
                    }
                    else
                    {
                        getTexture(ImgLeft, iModelName, true, Singleton<Table<CardTableData>>.me.GetById(iiID).Type);
                    }
                    break;
                case -1:
                    ImgCenter.SetActive(false);
                    ImgLeft.SetActive(false);
                    ImgRight.SetActive(false);
                    break;
                default:
                    break;

            }
            // All portraits are deactivated here, so only the speaker portrait o is shown again by
            // getTexture below; a model loaded above stays set but hidden.
            ImgCenter.SetActive(false);
            ImgLeft.SetActive(false);
            ImgRight.SetActive(false);
            if (o != null)
            {
                // Card id 0 clears the name and shows no portrait; -2 and -3 keep the name empty
                // as well.
                switch (index)
                {
                    case 0:
                        name = string.Empty;
                        break;
                    // -1 takes the portrait from the first card in CardList, which must hold at
                    // least one card or GetRange throws. The name from that card's table entry
                    // replaces any name set above.
                    case -1:
                        List<Card> cards = Singleton<CardList>.me.cards.GetRange(0, 1);
                        if (int.Parse(strArr[0]) == 1000)
                        {
                            name = Singleton<UserData>.me.player.User.Nick;
                            if (Singleton<UserData>.me.player.User.Sex == 1)
                            {
                                getTexture(o, "w001_saber", false, 0);
                            }
                            else
                            {
                                getTexture(o, "w001_saber", false, 0);
                            }
                        }
                        else
                        {
                            CardTableData cardTableData = Singleton<Table<CardTableData>>.me.GetById(int.Parse(strArr[0]));
                            // The name is "CardName2·CardName", or CardName alone when CardName2
                            // is "0"; e.g. CardName2 A and CardName B give A·B.
                            name = cardTableData.CardName2 == "0" ? cardTableData.CardName : cardTableData.CardName2 + "·" + cardTableData.CardName;
                            getTexture(o, Singleton<UiCardData>.me.GetCardModelName(cards[0].data.Id, cards[0].data.ModelName[0]), false, cardTableData.Type);
                        }
                        CardTableData table = Singleton<Table<CardTableData>>.me.GetById(cards[0].card.Id);
                        name = table.CardName2 == "0" ? table.CardName : table.CardName2 + "·" + table.CardName;
                        break;
                    case -2:
                        break;
                    case -3:
                        break;
                    // Any other value is a card id, with 1000 standing for the player, who gets a
                    // fixed model and the nickname.
                    default:
                        if (index == 1000)
                        {
                            name = Singleton<UserData>.me.player.User.Nick;
                            if (Singleton<UserData>.me.player.User.Sex == 1)
                            {
                                getTexture(o, "w001_saber", false, 0);
                            }
                            else
                            {
                                getTexture(o, "w001_saber", false, 0);
                            }
                        }
                        else
                        {
                            CardTableData cardTableData = Singleton<Table<CardTableData>>.me.GetById(index);
                            name = cardTableData.CardName2 == "0" ? cardTableData.CardName : cardTableData.CardName2 + "·" + cardTableData.CardName;
                            getTexture(o, Singleton<UiCardData>.me.GetCardModelName(cardTableData.Id, cardTableData.ModelName[0]), false, cardTableData.Type);
                        }
                        break;
                }
            }
            talkPanel.SetTitlelabel(name);

            // The English release keeps the names but shows no portraits.
            if (Game.Ins.eReleaseVersion == EReleaseVersion.ENGLISH)
            {
                ImgCenter.SetActive(false);
                ImgLeft.SetActive(false);
                ImgRight.SetActive(false);
            }
        }

        private void UpdateHeroHead()
        {
        }

        /// <summary>
        /// Shows a card model in a portrait object; an empty name leaves the object untouched. Card
        /// types 2 and 5 get the texture shifted down 163 units and an orthographic size of 48, and
        /// every other type gets a centered texture and size 3.
        /// </summary>
        void getTexture(GameObject go, string str, bool b, int type)
        {
            if(string.IsNullOrEmpty(str)){
                return;
            }

            go.SetActive(true);
            UiDialogModel d = go.GetComponent<UiDialogModel>();

            d.SwitchModel(str);
            Debuger.Log("type = " + type);
            if (type == 2 || type == 5)
            {
                d.txModelTexture.transform.localPosition = new Vector3(0 , -163, 0);
                d.caModelCamera.orthographicSize = 48;
            }
            else
            {
                d.txModelTexture.transform.localPosition = Vector3.zero;
                d.caModelCamera.orthographicSize = 3f;
            }
        }

        protected override void onHide()
        {
            // isInit guards against hiding before Initimp has found the child objects.
            if (isInit)
            {
				StopGlobalClick = false;
                // Undoes the subscription made in Say, then stops dialogue audio and calls the
                // pool's background texture unload.
                talkPanel.myDelegate -= OnSelectBackHandle;
                talkPanel.destroy();
                base.onHide();
                SingletonMonoBehaviour<AudioManager>.me.StopChannel(AudioManager.ChannelName.Dialogue);
                for(int i = 0; i < m_textureGoList.Count; i++)
                {
                    m_textureGoList[i] = null;
                }

                m_textureGoList.Clear();
                Singleton<ResourcesPoolMgr>.me.UnloadBgTexture();
            }
        }
        #endregion

        #region UI event

        void OnSelectBackHandle(BackType cID)
        {
            talkPanel.UIAnyLabel.SetActive(true);
            talkPanel.HideBtn();
			StopGlobalClick = false;
			int index = 0;
			// select1 maps to 0, select2 to 1, and any other value to 0.
			switch (cID) {
			case BackType.select1:	
				index = 0;
				break;
			case BackType.select2:
				index = 1;
				break;
			default:
				break;
			}
			// From the second choice on, mSelectIndex encodes the pair: previous 1 and current 0
			// give 1*2+0 = 2.
			if (prevChoice != -1) {
				mSelectIndex = (prevChoice * 2) + index;
			}
			prevChoice = index;
			// Jumps to the first row whose Method equals the chosen group label, and Execute(-2)
			// then runs the row after it. An unmatched label leaves the position unchanged.
			string group = SelectGroup [index];
			for (int i = 0; i < m_listDialogData.Count; i++) {
				if (m_listDialogData [i].nowLog.Method == group) {
					curDialogIndex = i;
					break;
				}
			}
            Execute(-2);
        }

        #endregion

        /// <summary>
        /// Callback from every DialogState method; keeps the shared DialogData for Execute and
        /// dispatches its Id.
        /// </summary>
        void ChangeIndex(DialogData dlgData)
        {
            DlgData = dlgData;
            Execute(dlgData.Id);

        }

        public void Execute(int id)
        {
            // Every code first shows the talk box and resets the moving picture to hidden, origin,
            // unit scale and full alpha, with the fade target transparent, so a picture effect
            // lasts only until the next Execute.
            talkPanel.Show();
            BgTexture.gameObject.SetActive(false);
            BgTexture.transform.localPosition = Vector3.zero;
            BgTexture.gameObject.transform.localScale = new Vector3(1, 1, 1);
            BgTexture.alpha = 1f;
            
            BgNormalTexture.alpha = 0f;
            switch (id)
            {
                case -4://panel.end panel.close
                    StoryEndDo();
                    break;

                // Shows a line and waits: the flow advances only on a click, and a click while
                // text is typing only finishes the text.
                case -1://panel.dialog
                    talkPanel.StarupTextAnimation();
                    SetTileAndHead(DlgData.CardId + "|" + DlgData.PosId + "|" + DlgData.ExpressId);
                    StopGlobalClick = false;
                    talkPanel.Setlabel(DlgData.DialogContent);
                    break;

                // Advances to the next row at once.
                case -2://panel.music
                    ExecuteAction();
                    break;
                // Stores the two jump labels and blocks clicks; only a choice button continues the
                // flow, through OnSelectBackHandle.
                case -3://panel.select
                    SelectGroup[0] = DlgData.SelectDialogGroup1;
                    SelectGroup[1] = DlgData.SelectDialogGroup2;
                    StopGlobalClick = true;
                    talkPanel.ShowSelect(DlgData.SelectDialogGroup1Args, DlgData.SelectDialogGroup2Args);
                    break;

                case -7:
                    StopGlobalClick = true;
                    break;

                // BgContClearTexture is not reset at the top of Execute, so this background stays
                // on screen across later rows; the flow advances immediately.
                case -8://panel.bg1
                    talkPanel.Hide();
                    StopGlobalClick = false;
                    BgContClearTexture.gameObject.SetActive(true);
                    BgContClearTexture.mainTexture = Singleton<ResourceManager>.me.Load<Texture2D>(DlgData.BgUrl);
                    BgContClearTexture.MakePixelPerfect();

                        UIStretch us = BgContClearTexture.gameObject.GetComponent<UIStretch>();
                        if (us != null)
                        {
                            us.enabled = true;
                        }
                    
                    ExecuteAction();
                    break;

                // Blocks clicks and advances; ShowStory uses it when resuming at a BattleFailed
                // marker.
                case -9:
                    StopGlobalClick = true;
                    ExecuteAction();
                    break;

                // Also copies the texture to BgNormalTexture, which a later -11 fades in; this
                // code then waits for a click.
                case -10://panel.picturemove
                    talkPanel.Hide();
                    BgTexture.gameObject.SetActive(true);
                    BgTexture.mainTexture = Singleton<ResourceManager>.me.Load<Texture2D>(DlgData.BgUrl);
                    BgTexture.MakePixelPerfect();
                    BgNormalTexture.mainTexture = BgTexture.mainTexture;
                    BgTexture.gameObject.transform.localScale = new Vector3(1, 1, 1);
                    // Starts the picture with its bottom edge at the screen bottom and pans
                    // linearly to the top edge over Time seconds. For example, a texture 1800 high
                    // on a 1080 screen with adjustment 1 gives (1800-1080)/2 = 360, so the picture
                    // moves from y 360 to y -360.
                    int height = (BgTexture.height - (int)(Screen.height * Game.Ins.mUIRoot.pixelSizeAdjustment)) / 2;
                    BgTexture.gameObject.transform.localPosition = new Vector3(0, height, 0);

                    iTween.MoveTo(BgTexture.gameObject, iTween.Hash("islocal", true, "position",
                        new Vector3(0, -BgTexture.gameObject.transform.localPosition.y, 0), "time", DlgData.Time, "easetype", iTween.EaseType.linear));
                    break;

                case -11://panel.pictureforward

                    talkPanel.Hide();
                    StopGlobalClick = true;
                    BgTexture.gameObject.SetActive(true);
                    BgTexture.mainTexture = Singleton<ResourceManager>.me.Load<Texture2D>(DlgData.BgUrl);
                    BgTexture.gameObject.transform.localScale = new Vector3(1, 1, 1);
                    // Zooms to twice the size over 1.9 s after a 0.1 s delay, with clicks blocked.
                    // At 2 s PictureForwardDelay crossfades to BgNormalTexture, which holds the
                    // texture of the last -10, and 1 s later PictureForwardOver advances.
                    iTween.ScaleTo(BgTexture.gameObject, iTween.Hash("scale", new Vector3(2, 2, 1), "time", 1.9f, "delay", 0.1f, "easetype", iTween.EaseType.linear));

                    Game.Ins.InvokeFun(PictureForwardDelay, 2f);


                    break;
                    
                // Same display as -1.
                case -12://panel.dialogShake
                    talkPanel.StarupTextAnimation();

                    SetTileAndHead(DlgData.CardId + "|" + DlgData.PosId + "|" + DlgData.ExpressId);

                    StopGlobalClick = false;
                    talkPanel.Setlabel(DlgData.DialogContent);
                    break;
            }
        }

        void PictureForwardDelay()
        {
            // Fades the zoomed picture out and BgNormalTexture in, each over 0.5 s.
            TweenAlpha.Begin(BgTexture.gameObject, 0.5f, 0);
            TweenAlpha.Begin(BgNormalTexture.gameObject, 0.5f, 1);
     
            
            Game.Ins.InvokeFun(PictureForwardOver, 1.0f);
        }
        /// <summary>
        /// Tells the guide manager the fake-battle subtitles are over and hides the first pass
        /// button; the dialog flow itself is left as it is.
        /// </summary>
        void OnPassHandle(GameObject go)
        {
            BattleStartData bdata = new BattleStartData();
            bdata.battleType = BattleType.BattleType_FakeBattle;
            Singleton<GuideManager>.me.OnFakeBattleSubtitleOver();
            passBtn.SetActive(false);
        }

        /// <summary>
        /// In a fake battle, ends the battle as a break and switches back to the main background
        /// music. Otherwise it empties the row list, so ExecuteAction has nothing left, and closes
        /// through code -4.
        /// </summary>
        void OnPassHandle2(GameObject go)
        {
            Singleton<GuideManager>.me.DataeyeStep(GuideTypeData.V6);
            if (Singleton<BattleClient.BattleClient>.me.battleType == BattleType.BattleType_FakeBattle)
            {
                UiDialogCommon uiCommon;
                // Hides the pass button on the panel registered as DialogPanel as well as on this
                // instance.
                uiCommon = PanelManage.me.GetPanel<UiDialogCommon>(PanelID.DialogPanel);
                uiCommon.passBtn.SetActive(false);
                passBtn.SetActive(false);
                BattleManageController.Instance.EndBattle(BattleResultType.BattleBreak);
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/bgm/uibgm/main", AudioManager.ChannelName.BgMusic, true, false);
            }
            else
            {
                m_listDialogData.Clear();
                Execute(-4);
			}
        }

        /// <summary>
        /// Last step of the -11 zoom: hides the picture and runs the next row.
        /// </summary>
        void PictureForwardOver()
        {
            BgTexture.gameObject.SetActive(false);
            ExecuteAction();
        }

        void ExecuteAction()
        {
            curDialogIndex++;

            // Past the last row nothing runs and nothing closes the panel; a scene ends only
            // through a row that calls end.
            if (curDialogIndex >= m_listDialogData.Count)
            {
                return;
            }
            string[] strArr;
            StoryDialogData storyData = m_listDialogData[curDialogIndex].nowLog;
            nowStoryData = m_listDialogData[curDialogIndex];
            List<string> list = new List<string>();
            // The Method name becomes the first argument and fills each DialogState method's fun
            // parameter.
            list.Add(storyData.Method);

            // dialog rows always pass four fields, even empty ones, while other rows pass only
            // their non-empty fields in the order CardId, PosId, ExpressId, DialogContent. The
            // count must match the target's parameters: a bgMusic row with only CardId set yields
            // two arguments, fitting bgMusic(fun, bgmusic).
            if (storyData.Method == "dialog")
            {
                list.Add(storyData.CardId);
                list.Add(storyData.PosId);
                list.Add(storyData.ExpressId);
                list.Add(storyData.DialogContent);
            }
            else
            {
                if (!string.IsNullOrEmpty(storyData.CardId))
                {
                    list.Add(storyData.CardId);
                }
                if (!string.IsNullOrEmpty(storyData.PosId))
                {
                    list.Add(storyData.PosId);
                }
                if (!string.IsNullOrEmpty(storyData.ExpressId))
                {
                    list.Add(storyData.ExpressId);
                }
                if (!string.IsNullOrEmpty(storyData.DialogContent))
                {
                    list.Add(storyData.DialogContent);
                }
            }
            strArr = list.ToArray();
            Debuger.Log("ExecuteAction:curDialogIndex(" + curDialogIndex + "),Method(" + strArr[0] + ")");
            // Method must name a public DialogState method, or GetMethod returns null. The invoked
            // method calls back through ChangeIndex into Execute, so rows that advance at once
            // recurse within this call.
            System.Reflection.MethodInfo method = dlgState.GetType().GetMethod(strArr[0]);
            
            method.Invoke(dlgState, strArr);
        }

        public override void update()
        {
            // A left click finishes any text still typing first; only a click with no text typing
            // advances with Execute(-2).
            if (Input.GetMouseButtonDown(0) && !StopGlobalClick)
            {
                if (talkPanel.Istalking)
                {
                    talkPanel.immediatelyFinish();
                    return;
                }
                Execute(-2);
            }
        }

        void OnAlphaHandle()
        {
        }
    }

}
