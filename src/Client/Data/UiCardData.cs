/*
 * Keeps the state behind a card detail panel as a singleton: a snapshot of the owned cards with a
 * current index, the selected card, and the equipment, gem, artifact, suit and experience figures
 * derived from it, plus red-point checks and color helpers. init copies CardList into
 * m_FixCardList. Refresh, SetNext and SetPrev move index and then call UpdateCard, which rebuilds
 * mainPanel and suit from the selected card. msgQualityUp sends a quality step request, and its
 * callback runs UpdateCard again and redraws the card panel. PosEquipList and
 * ShuaiXuanArtifactList return shared list fields that are cleared on every call, so their results
 * must be used before the next call.
 */
namespace Client.Data
{
    using DataMgr;
    using Net;
    using Convert = System.Convert;
    using Net.Data;
    using System;
    using System.Collections.Generic;
    using UI;
    using UnityEngine;

    public class UiCardData : Singleton<UiCardData>
    {
        /// <summary>
        /// Most of these public fields are plain flags and values set and read by panel code. The
        /// ones commented below are also read or written inside this class.
        /// </summary>
        public bool isClick = true;
        public bool mGoIsClick;
        public GameObject mGo;
        public int CurrentClickIndex;
        public NButtonType buttonType;
        public NButtonType otherButtonType;
        public bool jiHuoBtnShow = true;
        private string _str;
        /// <summary>
        /// Position of the selected card in m_FixCardList. SetNext and SetPrev wrap it around, and
        /// UpdateCard only loads a card when it is inside the list.
        /// </summary>
        public int index;
        /// <summary>
        /// Id of a card to select on the next UpdateCard. Zero means none. GetNewCardIndex resets
        /// it to zero only when the id is found in m_FixCardList.
        /// </summary>
        public int m_cardId;
        public Card card;
        public Equip equip;
        /// <summary>
        /// Star level at which UpdateCard sets starMaxExp to -1 instead of reading a star cost.
        /// </summary>
        public int m_cardStarMax = 15;
        public Tab tab;
        public bool isFromExpedFail;
        public bool isShowNeedLevel;
        public int QuaNeedLevel;
        public QualityArea qualityArea = new QualityArea();
        public SkillArea skillArea = new SkillArea();
        public ProfileArea profileArea = new ProfileArea();
        public PropertyArea propertyArea = new PropertyArea();
        public MainPanel mainPanel = new MainPanel();
        public SuitItem suit = new SuitItem();
        /// <summary>
        /// Snapshot of CardList.cards, taken by init. It holds the same card objects in its own
        /// list, so cards added to CardList later only show up after init runs again.
        /// </summary>
        public List<Card> m_FixCardList = new List<Card>();
        public int m_extraVal;
        public int m_extraKey;
        public List<Client.Data.Item> m_items;
        /// <summary>
        /// Indexed by skill slot minus one, for slots 1 to 4 as CheckSkillPointMax walks them. Each
        /// entry is the level a skill in that slot must stay below to count as upgradable.
        /// </summary>
        public int[] SkillMaxLevel = new int[] { 80, 80, 60, 40 };
        /// <summary>
        /// Also indexed by skill slot minus one. A card's Quality must be greater than the entry
        /// for that slot's skill to count toward the skill red point.
        /// </summary>
        public int[] mSkillQualityArray = new int[] { 2, 0, 4, 7 };
        /// <summary>
        /// Sent as the "step" parameter of the card/upstep request in msgQualityUp.
        /// </summary>
        public int m_curQualityStep;
        public int m_openQualityNum;
        public bool m_isShowQualitySuccess;
        public string mShowAddPro;
        public bool mIsShow;
        public bool isClickQuality;
        public bool isBreakOneKeyStep;
        private bool IsBreakKeyStep;
        public int cardQualityNeedCoin;
        public int __itemId;
        public int __ItemNeedCout;
        public bool isCanClick = true;
        /// <summary>
        /// Five colors used by GetColorByQuality, one for each quality band from lowest to highest.
        /// </summary>
        private Color[] ColorLevels = new Color[] { new Color(0.101960786f, 0.8784314f, 0.1254902f, 1f), new Color(0.3372549f, 0.7372549f, 1f, 1f), new Color(0.96862745f, 0.4117647f, 0.9098039f, 1f), new Color(1f, 0.89411765f, 0.011764706f, 1f), new Color(1f, 0f, 0f, 1f) };
        public List<Equip> pChangeEquips = new List<Equip>();
        public List<Client.Data.Item> equipPicecs = new List<Client.Data.Item>();
        private List<Client.Data.Item> _AllEquips;
        private Equip mequip;
        private EquipmentData equipType;
        /// <summary>
        /// Buffer that PosEquipList fills and returns. Every call clears it, and ScreeningEquip
        /// adds to it and sorts it in place through m_equiplist.
        /// </summary>
        public List<Equip> _posEquipList = new List<Equip>();
        public List<Client.Data.Item> _AllArtifacts;
        private Artifact mArtifact;
        private ArtifactTableData artifactData;
        /// <summary>
        /// Buffer that ShuaiXuanArtifactList fills and returns. Every call clears it.
        /// </summary>
        public List<Artifact> _popArtifactList = new List<Artifact>();
        private List<Equip> m_equiplist = new List<Equip>();
        public Equip _onEquip;
        /// <summary>
        /// Set by ScreeningEquip: slot numbers (1 to 4) joined by "-". They pair position for
        /// position with the equip ids in onEquipId.
        /// </summary>
        public string addrId;
        public string onEquipId;
        private bool isMatch;
        /// <summary>
        /// Ids of the cards that CheckRedPoint found needing attention. It is rebuilt on each call.
        /// </summary>
        public List<int> pRedCardId = new List<int>();

        /// <summary>
        /// Writes the plain item name when CardUtils.GetGemIndex returns 0. Otherwise it appends
        /// "+" and that index, so an index of 3 turns "Stone" into "Stone+3".
        /// </summary>
        public void GetGemColorName(UILabel gemLbl, int gemLv, string itemName)
        {
            int num = CardUtils.GetGemIndex(gemLv);
            gemLbl.text = ((num != 0) ? (itemName + "+" + num) : itemName);
        }

        /// <summary>
        /// True if any skill id of any owned card does not end in the digit 1. Each id is turned
        /// into decimal text and only its last character is compared, so 10512 counts and 10511
        /// does not.
        /// </summary>
        public bool IsHaveSkillup()
        {
            Card[] item = Singleton<CardList>.me.cards.ToArray();
            for (int num = 0; num < item.Length; num++)
            {
                int[] numArray = item[num].card.Skills;
                for (int num2 = 0; num2 < numArray.Length; num2++)
                {
                    this._str = Convert.ToString(numArray[num2]);
                    if (this._str.Substring(this._str.Length - 1, 1) != "1")
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first of positions 1 to 4 for which Utils.getBitValue on the selected card's
        /// Step is false, as a 0-based index. When all four report true it also returns 0, so the
        /// result alone cannot tell "first position open" from "all done".
        /// </summary>
        public int getGuideAdvancedIndex()
        {
            for (int num = 0; num < 4; num++)
            {
                if (!Utils.getBitValue(num + 1, this.card.card.Step))
                {
                    return num;
                }
            }
            return 0;
        }

        /// <summary>
        /// True as soon as any owned card has Quality above 1.
        /// </summary>
        public bool IsHaveQualityup()
        {
            Card[] item = Singleton<CardList>.me.cards.ToArray();
            for (int num = 0; num < item.Length; num++)
            {
                if (item[num].card.Quality > 1)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True as soon as any owned card has a nonzero Step value.
        /// </summary>
        public bool IsHaveQualityStepup()
        {
            Card[] item = Singleton<CardList>.me.cards.ToArray();
            for (int num = 0; num < item.Length; num++)
            {
                if (item[num].card.Step != 0)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsHaveCard(int id)
        {
            Card[] item = Singleton<CardList>.me.cards.ToArray();
            for (int num = 0; num < item.Length; num++)
            {
                if (item[num].card.Id == id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only stores the index. The panel state is rebuilt by UpdateCard, which Refresh calls
        /// next.
        /// </summary>
        public void Init(int index)
        {
            this.index = index;
        }

        /// <summary>
        /// A pending m_cardId wins over the given index, because UpdateCard replaces index whenever
        /// m_cardId is nonzero.
        /// </summary>
        public void Refresh(int index)
        {
            this.Init(index);
            this.UpdateCard();
        }

        /// <summary>
        /// Moves index to the given card's position in m_FixCardList. If the id is not there, index
        /// is left unchanged.
        /// </summary>
        public void RefreshToFirstCard(int cardId)
        {
            for (int num = 0; num < this.m_FixCardList.Count; num++)
            {
                if (this.m_FixCardList[num].card.Id == cardId)
                {
                    this.index = num;
                    return;
                }
            }
        }

        /// <summary>
        /// Same search as RefreshToFirstCard, but it logs the card id and the index it found.
        /// Nothing is logged or changed when the id is missing.
        /// </summary>
        public void ResetSetCardIndex(int cardId)
        {
            // This searches m_FixCardList, the same list that index points into.
            List<Card> list = this.m_FixCardList;
            for (int num = 0; num < list.Count; num++)
            {
                if (list[num].card.Id == cardId)
                {
                    this.index = num;
                    Debuger.Log(string.Concat(new object[] { "ResetSetCardIndex:cardId(", cardId, "),index(", this.index, ")" }));
                    return;
                }
            }
        }

        public void SetTab(Tab tab)
        {
            this.tab = tab;
        }

        /// <summary>
        /// Steps forward and wraps to 0 after the last card. An equipment tab, including the change
        /// view, falls back to the plain equipment tab with no slot selected (equipIndex -1) before
        /// the new card is loaded.
        /// </summary>
        public void SetNext()
        {
            this.index += 1;
            if (this.index >= this.m_FixCardList.Count)
            {
                this.index = 0;
            }
            if (this.tab == Tab.EquipArea || this.tab == Tab.EquipChangeArea)
            {
                this.tab = Tab.EquipArea;
                this.mainPanel.equipIndex = -1;
            }
            this.UpdateCard();
        }

        /// <summary>
        /// Steps back and wraps to the last card. With an empty list, Count - 1 is -1, so the
        /// second check clamps index to 0. The tab reset works the same way as in SetNext.
        /// </summary>
        public void SetPrev()
        {
            this.index -= 1;
            if (this.index < 0)
            {
                this.index = this.m_FixCardList.Count - 1;
                if (this.index < 0)
                {
                    this.index = 0;
                }
            }
            if (this.tab == Tab.EquipArea || this.tab == Tab.EquipChangeArea)
            {
                this.tab = Tab.EquipArea;
                this.mainPanel.equipIndex = -1;
            }
            this.UpdateCard();
        }

        /// <summary>
        /// Reuses the existing m_items list when there is one, so other holders of that list see it
        /// emptied rather than replaced.
        /// </summary>
        public void init()
        {
            if (this.m_items == null)
            {
                this.m_items = new List<Client.Data.Item>();
            }
            else
            {
                this.m_items.Clear();
            }
            this.m_FixCardList = new List<Card>(Singleton<CardList>.me.cards);
        }

        /// <summary>
        /// setCopyCard is called before the request is sent. The request carries the selected
        /// card's id and m_curQualityStep, and UpqualityCallback handles the reply.
        /// </summary>
        public void msgQualityUp()
        {
            DataMgr.DataManager.getUiCardAdvancedData().setCopyCard();
            SingletonMonoBehaviourNoCreate<HttpMgr>.me.SendMsg("card/upstep", new MsgCallBackHandler(this.UpqualityCallback), false, new UrlParam[] { UrlParam.GenParams("id", Singleton<UiCardData>.me.card.card.Id), UrlParam.GenParams("step", this.m_curQualityStep) });
        }

        /// <summary>
        /// Runs once the server answers card/upstep. It plays the sound, opens the success panel
        /// only when m_isShowQualitySuccess is set, rebuilds the card state and then redraws the
        /// card panel. UpdateCard must come before UpdateUiCard so the panel reads the new values.
        /// </summary>
        private void UpqualityCallback(List<MsgData> allData)
        {
            SingletonMonoBehaviour<AudioManager>.me.Play("Audios/ui/U_0007", AudioManager.ChannelName.Sound, false, false);
            if (this.m_isShowQualitySuccess)
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.QualitySuccessPanel, null, true);
            }
            this.UpdateCard();
            this.UpdateUiCard();
        }

        private void UpdateUiCard()
        {
            PanelManage.me.GetPanel<UiCard>(PanelID.CardPanel).UpdateUi(false);
        }

        /// <summary>
        /// Finds the pending m_cardId in m_FixCardList and clears it on a match. On a miss it
        /// returns 0 and keeps m_cardId, so the next UpdateCard searches again.
        /// </summary>
        private int GetNewCardIndex()
        {
            for (int num = 0; num < this.m_FixCardList.Count; num++)
            {
                if (this.m_FixCardList[num].card.Id == this.m_cardId)
                {
                    this.m_cardId = 0;
                    return num;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns three colors for a quality band, from lightest to darkest. Bands: 0-1, 2-3, 4-6,
        /// 7-10, and 11 and up. Negative values also fall to the last branch. These band edges
        /// differ from GetColorByQuality, so the same quality can land in different tiers: quality
        /// 3 is in the second band here and in the second band there too, but quality 7 is in the
        /// fourth band here and only the second there.
        /// </summary>
        public Color[] GetColorsByQuality(int cardquality)
        {
            Color[] colorArray = new Color[3];
            if (cardquality >= 0 && cardquality < 2)
            {
                colorArray[0] = new Color(0.8901961f, 0.9019608f, 0.92156863f, 1f);
                colorArray[1] = new Color(0.6392157f, 0.6627451f, 0.69803923f, 1f);
                colorArray[2] = new Color(0.25490198f, 0.25490198f, 0.25490198f, 1f);
            }
            else if (cardquality >= 2 && cardquality < 4)
            {
                colorArray[0] = new Color(0.101960786f, 0.8784314f, 0.1254902f, 1f);
                colorArray[1] = new Color(0.019607844f, 0.64705884f, 0.10980392f, 1f);
                colorArray[2] = new Color(0.015686275f, 0.28235295f, 0.043137256f, 1f);
            }
            else if (cardquality >= 4 && cardquality < 7)
            {
                colorArray[0] = new Color(0.3372549f, 0.7372549f, 1f, 1f);
                colorArray[1] = new Color(0.039215688f, 0.3882353f, 0.7764706f, 1f);
                colorArray[2] = new Color(0.015686275f, 0.15686275f, 0.27058825f, 1f);
            }
            else if (cardquality >= 7 && cardquality < 11)
            {
                colorArray[0] = new Color(0.96862745f, 0.4117647f, 0.9098039f, 1f);
                colorArray[1] = new Color(0.7176471f, 0.14509805f, 0.6666667f, 1f);
                colorArray[2] = new Color(0.1764706f, 0f, 0f, 1f);
            }
            else
            {
                colorArray[0] = new Color(1f, 0.89411765f, 0.011764706f, 1f);
                colorArray[1] = new Color(1f, 0.5254902f, 0.05882353f, 1f);
                colorArray[2] = new Color(0.3019608f, 0.18431373f, 0.019607844f, 1f);
            }
            return colorArray;
        }

        /// <summary>
        /// Talent 2-3 gets the same colors as quality band 7-10 above, and talent 4 and up gets the
        /// top band's colors. Below 2 the array keeps default Color entries, which are all zero,
        /// alpha included.
        /// </summary>
        public Color[] GetColorGodTalent(int talent)
        {
            Color[] colorArray = new Color[3];
            if (talent >= 2 && talent < 4)
            {
                colorArray[0] = new Color(0.96862745f, 0.4117647f, 0.9098039f, 1f);
                colorArray[1] = new Color(0.7176471f, 0.14509805f, 0.6666667f, 1f);
                colorArray[2] = new Color(0.1764706f, 0f, 0f, 1f);
            }
            else if (talent >= 4)
            {
                colorArray[0] = new Color(1f, 0.89411765f, 0.011764706f, 1f);
                colorArray[1] = new Color(1f, 0.5254902f, 0.05882353f, 1f);
                colorArray[2] = new Color(0.3019608f, 0.18431373f, 0.019607844f, 1f);
            }
            return colorArray;
        }

        /// <summary>
        /// Bands: 0-2, 3-7, 8-12 and 13-17 map to ColorLevels 0 to 3. Anything else, negative or 18
        /// and up, gets ColorLevels[4]. For example, quality 9 gets ColorLevels[2].
        /// </summary>
        public Color GetColorByQuality(int cardquality)
        {
            Color color;
            if (cardquality >= 0 && cardquality <= 2)
            {
                color = this.ColorLevels[0];
            }
            else if (cardquality >= 3 && cardquality <= 7)
            {
                color = this.ColorLevels[1];
            }
            else if (cardquality >= 8 && cardquality <= 12)
            {
                color = this.ColorLevels[2];
            }
            else if (cardquality >= 13 && cardquality <= 17)
            {
                color = this.ColorLevels[3];
            }
            else
            {
                color = this.ColorLevels[4];
            }
            return color;
        }

        /// <summary>
        /// Gradient is switched off so the single band color from GetColorByQuality is what the
        /// label shows.
        /// </summary>
        public void GetColorsByQuality(int cardquality, UILabel _lableText)
        {
            Color color = this.GetColorByQuality(cardquality);
            _lableText.applyGradient = false;
            _lableText.color = color;
        }

        /// <summary>
        /// Rebuilds all derived state for the selected card. The order matters: suit data is
        /// cleared first because the equip loop adds to it, and the card must be chosen before
        /// anything reads this.card.
        /// </summary>
        public void UpdateCard()
        {
            this.suit.mSuit.Clear();
            this.mainPanel.haveFourSuit = false;
            // An empty snapshot means init never ran or the list was empty, so it is refilled from
            // CardList before indexing.
            if (this.m_FixCardList.Count == 0)
            {
                this.init();
            }
            if (this.m_cardId != 0)
            {
                this.index = this.GetNewCardIndex();
            }
            // When index is outside the list, this.card keeps its previous value, and the rest of
            // the method works on that card.
            if (this.index >= 0 && this.index < this.m_FixCardList.Count)
            {
                // The live copy from CardList is preferred. The snapshot entry is used only when
                // CardList no longer returns this id.
                this.card = Singleton<CardList>.me.GetSingleCard(this.m_FixCardList[this.index].card.Id);
                if (this.card != null)
                {
                    this.qualityArea.lastFightPower = this.card.card.Fp;
                }
                else
                {
                    this.card = this.m_FixCardList[this.index];
                    this.qualityArea.lastFightPower = this.card.card.Fp;
                }
                if (DataMgr.DataManager.getGainData().m_panelType == PanelFromType.Card)
                {
                    Singleton<UiCardData>.me.RefreshToFirstCard(this.card.card.Id);
                }
            }
            // Each nonzero equip id fills the same slot of mainPanel.equips, which has four slots.
            // The suit dictionary groups worn pieces by SuiteId: type[Type-1] stores the equip id
            // and onNum counts the pieces. Example: four pieces of suite 12 with Types 1 to 4 set
            // onNum to 4 and haveFourSuit to true. Type must be 1 to 4 to fit the array.
            for (int num = 0; num < this.card.card.Equips.Length; num++)
            {
                if (this.card.card.Equips[num] != 0L)
                {
                    this.mainPanel.equips[num] = Singleton<EquipList>.me.GetSingleEquip(this.card.card.Equips[num]);
                    EquipmentData equipData = this.mainPanel.equips[num].EquipDatas;
                    if (this.suit.mSuit.ContainsKey(this.mainPanel.equips[num].EquipDatas.SuiteId))
                    {
                        this.suit.mSuit[equipData.SuiteId].type[equipData.Type - 1] = equipData.Id;
                        this.suit.mSuit[equipData.SuiteId].onNum += 1;
                        if (this.suit.mSuit[equipData.SuiteId].onNum == 4)
                        {
                            this.mainPanel.haveFourSuit = true;
                        }
                    }
                    else
                    {
                        MSuite suite = new MSuite();
                        suite.onNum = 1;
                        suite.type[equipData.Type - 1] = equipData.Id;
                        this.suit.mSuit.Add(equipData.SuiteId, suite);
                    }
                }
                else
                {
                    this.mainPanel.equips[num] = null;
                }
            }
            // Artifacts and gems are cleared first so that slots the card no longer fills do not
            // keep the previous card's entries.
            for (int num = 0; num < this.mainPanel.artifacts.Length; num++)
            {
                this.mainPanel.artifacts[num] = null;
            }
            for (int num = 0; num < this.mainPanel.gems.Length; num++)
            {
                this.mainPanel.gems[num] = null;
            }
            if (this.card.card.Gem != null)
            {
                for (int num = 0; num < this.card.card.Gem.Length; num++)
                {
                    if (this.card.card.Gem[num] != 0L)
                    {
                        this.mainPanel.gems[num] = Singleton<GemStoneList>.me.GetGemById(this.card.card.Gem[num]);
                    }
                }
            }
            if (this.card.card.Artifacts != null)
            {
                // Artifact keys are 1-based slot numbers, so key 1 fills artifacts[0]. Each value
                // is a bag artifact id, looked up in the player's bag and in both item tables by
                // its ArtifactId.
                foreach (KeyValuePair<int, long> pair in this.card.card.Artifacts)
                {
                    Artifact artifact = new Artifact();
                    artifact.artifect = Singleton<UserData>.me.player.Bag.Artifact[pair.Value];
                    artifact.count = 1;
                    artifact.item = Singleton<Table<ItemData>>.me.GetById(artifact.artifect.ArtifactId);
                    artifact.artifectData = Singleton<Table<ArtifactTableData>>.me.GetById(artifact.artifect.ArtifactId);
                    this.mainPanel.artifacts[pair.Key - 1] = artifact;
                }
            }
            this.mainPanel.levelExp = this.card.card.Exp;
            this.mainPanel.levelMaxExp = Singleton<Table<LevelCardData>>.me.GetById(this.card.card.Level).Exp;
            // These three item ids are the same ones MainPanel.GetDrugId chooses between.
            this.mainPanel.expDrugCount0 = Singleton<UiBagData>.me.GetDrugCountById(2001);
            this.mainPanel.expDrugCount1 = Singleton<UiBagData>.me.GetDrugCountById(2002);
            this.mainPanel.expDrugCount2 = Singleton<UiBagData>.me.GetDrugCountById(2003);
            CardStarData data = this.card.cardStarData;
            // At the star cap there is no next cost, so -1 marks it. Otherwise data.Star[Star] is
            // the item count needed for the next star, compared against starExp, which is how many
            // of that item the bag holds.
            if (this.card.card.Star == this.m_cardStarMax)
            {
                this.mainPanel.starMaxExp = -1;
            }
            else
            {
                this.mainPanel.starMaxExp = data.Star[this.card.card.Star];
            }
            this.mainPanel.starExp = Singleton<UiBagData>.me.GetDrugCountById(data.NeedItemId);
            this.mainPanel.mStarNeedId = data.NeedItemId;
            // The old list is cleared and then replaced by a new list built from the bag's equips,
            // cast to Equip.
            this.pChangeEquips.Clear();
            this.pChangeEquips = Singleton<EquipList>.me.mBagEquip.ConvertAll<Equip>(c => (Equip)c);
            DataMgr.DataManager.getEquipStrengthData().getMasterGrowthLevel(this.card);
            DataMgr.DataManager.getEquipStrengthData().getMasterGrowthLevelUpstar(this.card);
            DataMgr.DataManager.getArtifaceData().getMasterArtifactGrowLv(this.card);
        }

        /// <summary>
        /// Returns 1 when the bag has at least one equip whose Type is equipType + 1 (slot 0 is
        /// Type 1), otherwise 3. mCard is not read.
        /// </summary>
        public int CheckIsCanEquip(int equipType, Card mCard)
        {
            int num = 3;
            List<Equip> list = this.PosEquipList(equipType + 1, false);
            if (list.Count > 0)
            {
                num = 1;
            }
            return num;
        }

        /// <summary>
        /// Returns 1 when the bag holds an artifact of type equipType + 1, otherwise 3. mCard is
        /// not read.
        /// </summary>
        public int CheckIsCanSArtifact(int equipType, Card mCard)
        {
            int num = 3;
            List<Artifact> list = this.ShuaiXuanArtifactList(equipType + 1);
            if (list.Count > 0)
            {
                return 1;
            }
            return num;
        }

        /// <summary>
        /// Collects bag items of ItemType 9 and sorts them with Utils.EquipPicec.
        /// </summary>
        public void GetEquipPicec()
        {
            this.equipPicecs.Clear();
            for (int num = 0; num < Singleton<BagList>.me.mBags.Count; num++)
            {
                Client.Data.Item item = Singleton<BagList>.me.mBags[num];
                if (item.item.ItemType == 9)
                {
                    this.equipPicecs.Add(item);
                }
            }
            this.equipPicecs.Sort(new Comparison<Client.Data.Item>(Utils.EquipPicec));
        }

        /// <summary>
        /// True when any ItemType 9 stack holds at least the item's Value in count. For example, a
        /// count of 30 against a Value of 30 is enough.
        /// </summary>
        public bool RedPointEquipPiece()
        {
            for (int num = 0; num < Singleton<BagList>.me.mBags.Count; num++)
            {
                Client.Data.Item item = Singleton<BagList>.me.mBags[num];
                if (item.item.ItemType == 9 && item.count >= item.item.Value)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// equipPos 0 takes every bag equip. Otherwise only equips whose Type equals equipPos are
        /// kept. The returned list is the shared _posEquipList field, so the next call empties it.
        /// Sorting with CompareTheEquipChange happens only when isEquipMain is set.
        /// </summary>
        public List<Equip> PosEquipList(int equipPos, bool isEquipMain = false)
        {
            this._posEquipList.Clear();
            this._AllEquips = Singleton<UiBagData>.me.GetAllEquipsDataFromBag();
            for (int num = 0; num < this._AllEquips.Count; num++)
            {
                this.mequip = this._AllEquips[num] as Equip;
                this.equipType = this.mequip.EquipDatas;
                if (equipPos == 0)
                {
                    this._posEquipList.Add(this.mequip);
                }
                else if (this.equipType.Type == equipPos)
                {
                    this._posEquipList.Add(this.mequip);
                }
            }
            if (isEquipMain)
            {
                this._posEquipList.Sort(new Comparison<Equip>(Utils.CompareTheEquipChange));
            }
            return this._posEquipList;
        }

        /// <summary>
        /// Keeps bag artifacts whose table Type equals pos and returns the shared _popArtifactList.
        /// </summary>
        public List<Artifact> ShuaiXuanArtifactList(int pos)
        {
            this._popArtifactList.Clear();
            this._AllArtifacts = Singleton<UiBagData>.me.GetAllArtifactFromBag();
            for (int num = 0; num < this._AllArtifacts.Count; num++)
            {
                this.mArtifact = this._AllArtifacts[num] as Artifact;
                this.artifactData = this.mArtifact.artifectData;
                if (pos == this.artifactData.Type)
                {
                    this._popArtifactList.Add(this.mArtifact);
                }
            }
            return this._popArtifactList;
        }

        /// <summary>
        /// For each unlocked slot that has bag candidates, it merges the worn piece into the
        /// candidate list, sorts with CompareByEquip and takes the top entry. If that entry is not
        /// the worn piece, its id goes into onEquipId and its slot number into addrId. Example:
        /// better pieces 501 for slot 1 and 733 for slot 3 give "501-733" and "1-3".
        /// </summary>
        public void ScreeningEquip()
        {
            this.addrId = string.Empty;
            this.onEquipId = string.Empty;
            this.m_equiplist.Clear();
            for (int num = 0; num < 4; num++)
            {
                if (!this.IsUnlock(num))
                {
                    continue;
                }
                bool flag = true;
                // Skipping slots with no bag candidates means every slot that gets past here has a
                // non-empty list, so flag stays true exactly when an id was added to onEquipId.
                if (this.CheckIsCanEquip(num, this.card) != 1)
                {
                    continue;
                }
                // m_equiplist now refers to _posEquipList itself, so the Add and Sort below change
                // that shared buffer.
                this.m_equiplist = this.PosEquipList(num + 1, false);
                if (Singleton<UiCardData>.me.mainPanel.equips[num] != null)
                {
                    this.m_equiplist.Add(Singleton<UiCardData>.me.mainPanel.equips[num]);
                }
                this.m_equiplist.Sort(new Comparison<Equip>(Utils.CompareByEquip));
                if (this.m_equiplist.Count > 0)
                {
                    if (Singleton<UiCardData>.me.mainPanel.equips[num] == null)
                    {
                        this.onEquipId = this.onEquipId + "-" + Convert.ToString(this.m_equiplist[0].equip.Id);
                    }
                    else if (this.m_equiplist[0].equip.Id == Singleton<UiCardData>.me.mainPanel.equips[num].equip.Id)
                    {
                        flag = false;
                    }
                    else
                    {
                        this.onEquipId = this.onEquipId + "-" + Convert.ToString(this.m_equiplist[0].equip.Id);
                    }
                }
                if (flag)
                {
                    this.addrId = this.addrId + "-" + Convert.ToString(num + 1);
                }
            }
            // Each entry was added with a leading "-", so the first character is dropped. Both
            // strings are trimmed together because they always grow together.
            if (this.onEquipId != string.Empty && this.onEquipId != null)
            {
                this.onEquipId = this.onEquipId.Substring(1);
                this.addrId = this.addrId.Substring(1);
            }
        }

        /// <summary>
        /// Maps equipment slots 0 to 3 to their unlock keys. Any other index gives None.
        /// </summary>
        public SystemUnlockType getUnlockId(int index)
        {
            SystemUnlockType type = SystemUnlockType.None;
            switch (index)
            {
                case 0:
                    type = SystemUnlockType.EquipOpen;
                    break;

                case 1:
                    type = SystemUnlockType.EquipOn2;
                    break;

                case 2:
                    type = SystemUnlockType.EquipOn3;
                    break;

                case 3:
                    type = SystemUnlockType.EquipOn4;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Same mapping for gem positions 0 to 3. Other indexes give None.
        /// </summary>
        public SystemUnlockType getUnlcokGemStonId(int index)
        {
            SystemUnlockType type = SystemUnlockType.None;
            switch (index)
            {
                case 0:
                    type = SystemUnlockType.GemStone;
                    break;

                case 1:
                    type = SystemUnlockType.GemStonePos2;
                    break;

                case 2:
                    type = SystemUnlockType.GemStonePos3;
                    break;

                case 3:
                    type = SystemUnlockType.GemStonePos4;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Only artifact slots 0 and 1 have unlock keys. Other indexes give None.
        /// </summary>
        public SystemUnlockType getUnlcokArtifactId(int index)
        {
            SystemUnlockType type = SystemUnlockType.None;
            switch (index)
            {
                case 0:
                    type = SystemUnlockType.AttactArtifact;
                    break;

                case 1:
                    type = SystemUnlockType.DeffenceArtifact;
                    break;
            }
            return type;
        }

        /// <summary>
        /// Indexes with no unlock key (None) count as unlocked, so any slot outside 0 to 3 passes.
        /// </summary>
        public bool IsUnlock(int index)
        {
            SystemUnlockType type = this.getUnlockId(index);
            if (type == SystemUnlockType.None)
            {
                return true;
            }
            return Singleton<SystemUnlockShowData>.me.CanOpen(type, false);
        }

        /// <summary>
        /// False as soon as any of the four slots is empty in the singleton's mainPanel.
        /// </summary>
        public bool isHaveAllEquip()
        {
            bool flag = true;
            for (int num = 0; num < 4; num++)
            {
                if (Singleton<UiCardData>.me.mainPanel.equips[num] == null)
                {
                    flag = false;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// Looks up a bonus label from the quality number: 3, 5, 8 and 12 give "+1", 6, 9 and 13
        /// give "+2", 10 and 14 give "+3", 15 gives "+4", and any other value gives an empty
        /// string. With isAfter the lookup uses Quality - 1, so quality 9 gives "+1".
        /// </summary>
        public string JinjieNum(bool isAfter = false)
        {
            int num = !isAfter ? this.card.card.Quality : (this.card.card.Quality - 1);
            if (num == 3 || num == 5 || num == 8 || num == 12)
            {
                return "+1";
            }
            if (num == 6 || num == 9 || num == 13)
            {
                return "+2";
            }
            if (num == 10 || num == 14)
            {
                return "+3";
            }
            if (num == 15)
            {
                return "+4";
            }
            return string.Empty;
        }

        /// <summary>
        /// False at the card level cap for the player's team level. Otherwise it adds the Value of
        /// each exp item in the bag to the card's current exp, one item at a time and without
        /// multiplying by stack count. It returns true once the sum passes the level's Exp.
        /// Example: exp 80, need 100, values 10 and 15 give 90 and then 105, so true.
        /// </summary>
        public bool CheckHeroShengJi(Card pCheckCard)
        {
            if (pCheckCard.card.Level == Singleton<Table<LevelData>>.me.GetById(Singleton<UserData>.me.player.TeamLevel).CardLvl_Max)
            {
                return false;
            }
            List<Client.Data.Item> list = Singleton<UiBagData>.me.GetAllExpDataFromBag();
            int num = pCheckCard.card.Exp;
            for (int num2 = 0; num2 < list.Count; num2++)
            {
                num += list[num2].item.Value;
                if (num > Singleton<Table<LevelCardData>>.me.GetById(pCheckCard.card.Level).Exp)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Red only when the slot is unlocked, the bag has a piece for it, and the card's slot is
        /// empty (id 0).
        /// </summary>
        public bool CheckIsCanEquipRed(int equipType, Card pCheckCard)
        {
            if (!Singleton<SystemUnlockShowData>.me.CanOpen(this.getUnlockId(equipType), false))
            {
                return false;
            }
            if (pCheckCard.card.Equips.Length > 0 && this.CheckIsCanEquip(equipType, pCheckCard) == 1 && pCheckCard.card.Equips[equipType] == 0L)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A pursuit slot with id 0 counts as not top quality. The red point shows when the card
        /// has reached the CardTalent unlock level, at least one of the two skills is not
        /// SkillQuality 3, and today's roll count is below 3.
        /// </summary>
        public bool CheckIsCaTianFuRed(Card pCheckCard)
        {
            bool flag = false;
            bool flag2 = false;
            bool flag3 = false;
            Net.Data.Card card = pCheckCard.card;
            if (card.PursuitSkills[0] != 0)
            {
                PursuitSkillData data = Singleton<Table<PursuitSkillData>>.me.GetById(card.PursuitSkills[0]);
                if (data.SkillQuality == 3)
                {
                    flag2 = true;
                }
            }
            if (card.PursuitSkills[1] != 0)
            {
                PursuitSkillData data2 = Singleton<Table<PursuitSkillData>>.me.GetById(card.PursuitSkills[1]);
                if (data2.SkillQuality == 3)
                {
                    flag3 = true;
                }
            }
            SystemUnlockData data3 = Singleton<Table<SystemUnlockData>>.me.GetById((int)SystemUnlockType.CardTalent);
            if (card.Level >= data3.NeedLevel && !(flag2 && flag3))
            {
                int num = Singleton<UserData>.me.player.DailyTimes.RollPursuitSkillsTimes;
                if (num < 3)
                {
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Needs CardSkill unlocked and at least 5 skill points. Slot 0 is not checked. Slots 1 and
        /// 2 read active data, and slots 3 and 4 read passive data, where the level gets 20 or 40
        /// added before comparing with the card level. Example: slot 4 at level 10 with card level
        /// 55 gives 10 + 40 = 50 &lt; 55. With quality 8 above 7 and level 10 below 40, the result
        /// is true.
        /// </summary>
        public bool CheckSkillPointMax(Card pCheckCard)
        {
            if (!Singleton<SystemUnlockShowData>.me.CanOpen(SystemUnlockType.CardSkill, false) || Singleton<UserData>.me.player.SkillPoint.Value < 5)
            {
                return false;
            }
            for (int num = 1; num < 5; num++)
            {
                if (num < 3)
                {
                    if (pCheckCard.skills[num].data != null
                        && pCheckCard.skills[num].data.Level < pCheckCard.card.Level
                        && pCheckCard.skills[num].data.Level < Singleton<UiCardData>.me.SkillMaxLevel[num - 1]
                        && pCheckCard.card.Quality > this.mSkillQualityArray[num - 1])
                    {
                        return true;
                    }
                }
                else if (pCheckCard.skills[num].passData != null
                    && pCheckCard.skills[num].passData.Level + 20 * (num - 2) < pCheckCard.card.Level
                    && pCheckCard.skills[num].passData.Level < Singleton<UiCardData>.me.SkillMaxLevel[num - 1]
                    && pCheckCard.card.Quality > this.mSkillQualityArray[num - 1])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Null cards, cards below level 2 and cards at quality 14 or higher return false. True is
        /// returned only when Utils.getBitValue reports true for all five positions 1 to 5 of Step.
        /// </summary>
        public bool CheckHeroJinJie(Card pCheckCard)
        {
            if (pCheckCard == null)
            {
                return false;
            }
            if (pCheckCard.card.Level < 2 || pCheckCard.card.Quality >= 14)
            {
                return false;
            }
            for (int num = 1; num <= 5; num++)
            {
                if (!Utils.getBitValue(num, pCheckCard.card.Step))
                {
                    break;
                }
                if (num == 5)
                {
                    return true;
                }
            }
            for (int num2 = 1; num2 <= 5; num2++)
            {
                if (Utils.getBitValue(num2, pCheckCard.card.Step))
                {
                    continue;
                }
                Singleton<Table<CardQualityLevelData>>.me.GetById(pCheckCard.card.Id * 1000 + pCheckCard.card.Quality * 10 + num2);
            }
            return false;
        }

        /// <summary>
        /// Star 15 or higher and level below 2 return false. NeedLevel and Star are indexed by the
        /// current star, so a card at star 4 needs NeedLevel[4] and Star[4] items of NeedItemId.
        /// </summary>
        public bool CheckHeroShengXing(Card pCheckCard)
        {
            if (pCheckCard.card.Level < 2 || pCheckCard.card.Star >= 15)
            {
                return false;
            }
            CardStarData data = pCheckCard.cardStarData;
            if (data.NeedLevel[pCheckCard.card.Star] <= pCheckCard.card.Level && Singleton<UiBagData>.me.GetDrugCountById(data.NeedItemId) >= data.Star[pCheckCard.card.Star])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks every card without stopping early, so pRedCardId lists every flagged card.
        /// </summary>
        public bool CheckRedPoint()
        {
            this.pRedCardId.Clear();
            bool flag = false;
            List<Card> list = Singleton<CardList>.me.cards;
            for (int num = 0; num < list.Count; num++)
            {
                if (this.CheckHeroRed(list[num]))
                {
                    flag = true;
                    this.pRedCardId.Add(list[num].card.Id);
                }
            }
            return flag;
        }

        /// <summary>
        /// Stops at the first flagged card and leaves pRedCardId untouched.
        /// </summary>
        public bool CheckRedPointForMain()
        {
            for (int num = 0; num < Singleton<CardList>.me.cards.Count; num++)
            {
                if (this.CheckHeroRed(Singleton<CardList>.me.cards[num]))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks are tried in a fixed order and the first true result is returned: star up,
        /// skills, the four equip slots, talent, activation, then the advanced-data check with
        /// UiAdvancedType.Null.
        /// </summary>
        public bool CheckHeroRed(Card pCheckCard)
        {
            if (this.CheckHeroShengXing(pCheckCard))
            {
                return true;
            }
            if (this.CheckSkillPointMax(pCheckCard))
            {
                return true;
            }
            for (int num = 0; num < 4; num++)
            {
                if (this.CheckIsCanEquipRed(num, pCheckCard))
                {
                    return true;
                }
            }
            if (this.CheckIsCaTianFuRed(pCheckCard))
            {
                return true;
            }
            if (this.CheckIsCanActive(pCheckCard))
            {
                return true;
            }
            if (DataMgr.DataManager.getUiCardAdvancedData().CheckRedPoint(pCheckCard, UiAdvancedType.Null))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false for every card, so this step of CheckHeroRed never flags anything.
        /// </summary>
        public bool CheckIsCanActive(Card _card)
        {
            return false;
        }

        /// <summary>
        /// True if any owned card has any of its four slots flagged by CheckIsCanEquipRed.
        /// </summary>
        public bool CheckIsCanEquipOn()
        {
            Card[] item = Singleton<CardList>.me.cards.ToArray();
            for (int num = 0; num < item.Length; num++)
            {
                for (int num2 = 0; num2 < 4; num2++)
                {
                    if (this.CheckIsCanEquipRed(num2, item[num]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A replacement is used only when the channel map has a CN_CHANNEL_ID entry equal to "1"
        /// and the ModelChangeData row for this card has a ModelName other than "0". Otherwise the
        /// name passed in comes back unchanged.
        /// </summary>
        public string GetCardModelName(int cardId, string oldModelName)
        {
            if (GameData.Ins.mAppleLoadingMapData != null
                && GameData.Ins.mAppleLoadingMapData.ContainsKey(SDKParams.CN_CHANNEL_ID)
                && GameData.Ins.mAppleLoadingMapData[SDKParams.CN_CHANNEL_ID] == 1.ToString())
            {
                ModelChangeData data = Singleton<Table<ModelChangeData>>.me.GetById(cardId);
                if (data != null && !data.ModelName.Equals("0"))
                {
                    return data.ModelName;
                }
            }
            return oldModelName;
        }

        /// <summary>
        /// When replaced, it returns a new two-element array with the same name in both places,
        /// whatever the length of the array passed in.
        /// </summary>
        public string[] GetCardModelName(int cardId, string[] oldModelNames)
        {
            if (GameData.Ins.mAppleLoadingMapData != null
                && GameData.Ins.mAppleLoadingMapData.ContainsKey(SDKParams.CN_CHANNEL_ID)
                && GameData.Ins.mAppleLoadingMapData[SDKParams.CN_CHANNEL_ID] == 1.ToString())
            {
                ModelChangeData data = Singleton<Table<ModelChangeData>>.me.GetById(cardId);
                if (data != null && !data.ModelName.Equals("0"))
                {
                    return new string[] { data.ModelName, data.ModelName };
                }
            }
            return oldModelNames;
        }

        /// <summary>
        /// Same rule as GetCardModelName, applied to Card2DFigure.
        /// </summary>
        public string GetCardIconName(int cardId, string oldCardName)
        {
            if (GameData.Ins.mAppleLoadingMapData != null
                && GameData.Ins.mAppleLoadingMapData.ContainsKey(SDKParams.CN_CHANNEL_ID)
                && GameData.Ins.mAppleLoadingMapData[SDKParams.CN_CHANNEL_ID] == 1.ToString())
            {
                ModelChangeData data = Singleton<Table<ModelChangeData>>.me.GetById(cardId);
                if (data != null && !data.Card2DFigure.Equals("0"))
                {
                    return data.Card2DFigure;
                }
            }
            return oldCardName;
        }

        public class SuitItem
        {
            public Dictionary<int, MSuite> mSuit = new Dictionary<int, MSuite>();
        }

        /// <summary>
        /// One suite's state on the selected card. type holds the equip id of each piece, indexed
        /// by equip Type minus one, and onNum counts the pieces worn.
        /// </summary>
        public class MSuite
        {
            public int onNum;
            public int[] type = new int[4];
        }

        public class QualityArea
        {
            public int curFightPower;
            public int lastFightPower;
            /// <summary>
            /// Holds three entries that start as null. Nothing in this class fills them.
            /// </summary>
            public QualityUpgradeItem[] needItems = new QualityUpgradeItem[3];

            public class QualityUpgradeItem
            {
                public int count;
                public int needCount;
                public Client.Data.Item item = new Client.Data.Item();
            }
        }

        public class SkillArea
        {
            public Skill[] items = new Skill[5];
        }

        public class ProfileArea
        {
            public Net.Data.Card card;
            public CardTableData data;
        }

        public class PropertyArea
        {
            public Net.Data.Card card;
            public CardTableData data;
        }

        public class MainPanel
        {
            public bool haveFourSuit;
            public Equip showEquip;
            public bool isOnEquip;
            /// <summary>
            /// Set to -1 by SetNext and SetPrev when they leave an equipment tab.
            /// </summary>
            public int equipIndex;
            public Card card;
            public int expDrugCount0;
            public int expDrugCount1;
            public int expDrugCount2;
            public int levelExp;
            public int levelMaxExp;
            public int starExp;
            public int starMaxExp;
            public int mStarNeedId;
            public bool isNowEquip = true;
            public Equip[] equips = new Equip[4];
            public Artifact[] artifacts = new Artifact[2];
            public int mCurrentUseId = 2001;
            public GemStone[] gems = new GemStone[4];

            /// <summary>
            /// Returns the highest of the three exp items the player holds at least one of,
            /// checking 2003 first, then 2002, then 2001. Returns 0 when none are held.
            /// </summary>
            public int GetDrugId()
            {
                if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(2003) && Singleton<UserData>.me.player.Bag.Item[2003] > 0)
                {
                    return 2003;
                }
                if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(2002) && Singleton<UserData>.me.player.Bag.Item[2002] > 0)
                {
                    return 2002;
                }
                if (Singleton<UserData>.me.player.Bag.Item.ContainsKey(2001) && Singleton<UserData>.me.player.Bag.Item[2001] > 0)
                {
                    return 2001;
                }
                return 0;
            }
        }

        public enum GetmStoneRedType
        {
            none,
            upstar,
            enhance
        }

        public enum NButtonType
        {
            NEquipType,
            NGemType
        }

        public enum Tab
        {
            GrowUpArea,
            SkillArea,
            Cultivate,
            EquipArea,
            TeZhiArea,
            PropertyShowArea,
            QualityArea,
            EquipChangeArea
        }
    }
}
