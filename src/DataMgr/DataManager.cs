/*
 * Holds one shared instance of each per-feature data object and gives the rest of the client
 * static access to them. Init creates every object first, then calls each one's initializer, and
 * keeps the host GameObject alive across scene loads. Each static getter reads a field off the
 * singleton instance `me`, so every caller gets the same object that Init stored and sees changes
 * made by other callers. Getters called before Init has run return null, except getActivityData,
 * which throws in that case because it calls a method on the field. release tears down only the
 * mail data.
 */
using UnityEngine;
using Client.Data;
using UI;
using DataMgr;
using Net;
using Net.Data;

namespace DataMgr
{
    /// <summary>
    /// Every static getter below goes through the base class's `me`, so they all read this one
    /// component's fields rather than holding state of their own.
    /// </summary>
    public class DataManager : SingletonMonoBehaviourNoCreate<DataManager>
    {

        #region Data CacheInstace
        /// <summary>
        /// Public static but neither const nor readonly, so any code can reassign it at run time
        /// and every later reader sees the new value.
        /// </summary>
        public static int OPER_SUCC = 100000;
        /// <summary>
        /// Not constructed like the other fields: Init copies in the UserData singleton's `me`, so
        /// this field and that singleton are the same object. No getter here exposes it.
        /// </summary>
        private UserData mUserData;
        private UiMailData mMailData;
        private UiShopData mShopData;
        private UiCrusadeData mCrusadeData;
        private LabourData mLabourData;
        private UILabourApplyData mLabourApplyLData;
        private UiLoginData mLoginData;
        private GodData mGodData;
        private UiArenaData mArenaData;
        private UiActivityData mActivityData;
        private UiCallRewardData mCallRewardData;
        private UiTeamInfoData mTeamInfoData;
        private UiChatData mChatData;
        private UiMainData mUiMainData;
        private UiQuestData mQuestData;
        private UiGridData mGridData;
        private UiCheckTeamData mCheckTeamData;
        private UiWinData mWinData;
        private UiEquipStrengthData mEquipStrengthData;
        private UITeamData mUiTeamData;
        private UiStarRewardsData mUiStarRewardsData;
        private UiVipData mVipData;
        private UiOnlineData mOnlineData;
        private UiSaintSeiyaData mSaintSeiyaData;
        private UiComboData mComboData;
        private UiTVData mTvData;
        private UIEquipResolveData mEquipResolveData;
        private UiMainActivityData mUiMainActivityData;
        private UiInstanceDescData mUiInstanceDescData;
        private SeawayData mSeawayData;
        private UIVipShopData mVipShopData;
        private GainData mGainData;
        private UiKofData mKofData;
        private UiFrameData mFrameData;
        /// <summary>
        /// Exposed through getLabourTreaCallData, even though the field and type names differ.
        /// </summary>
        private UiLabourTreasureCallData mUiLabourCallBackData;
        private UiLabourInsFinishData mUiLabourInsFinishData;
        private DamagePaiHangData mDamagePaiHangData;
        private HeroTuJianData mHeroTuData;
        private UiCarnivalData mCarnivalData;
        private UiNewActivityData mNewActivityData;
        /// <summary>
        /// Constructed with the others, but set up through a lowercase init() that Init calls last,
        /// not in the main block of Init calls.
        /// </summary>
        private UiAllActivity mAllActivityData;
        private UiDialData mDialData;
        private UiRewardBaseData mRewardBase;
        private UiChallengeData mChallengeData;
        private UIEquipStarMasterData mUIEquipStarMasterData;
        private Client.Data.QianCengTaData mQCTdata;
        private Client.Data.UiWorldBossData mWorldBossData;
        private Client.Data.UiEquipRefineData mEquipRefineData;
        private Client.Data.UiRelifeData mRelifeData;
        private Client.Data.UIEquipRongLianData mRongLianShopData;
        private Client.Data.NewOnlineData mNewOnLineData;
        private Client.Data.ShopPointPanelData mShopPointPanelData;
        private Client.Data.UINewActivityTipsData mNewActivityTipssData;
        private Client.Data.UiBattleHeroShowData mBattleHeroShowData;
        /// <summary>
        /// Typed ShopDataManager but stored and handed out like the other data objects. It is
        /// separate from mShopData and mShopPointPanelData, which have their own getters.
        /// </summary>
        private Client.Data.ShopDataManager mShopDataManager;
        private Client.Data.UiCardAdvancedData mCardAdvancedData;
        private Client.Data.MasterGrowthData mMasterGrowthData;
        private Client.Data.UiFriendShipData mUiFriendShipData;
        private Client.Data.ChooseGiftData mChooseGiftData;
        private Client.Data.UiRankingPanelData mRankingPanelData;
        private UiArenaOnlineData mArenaOnlinedata;
        /// <summary>
        /// A UIChestManager held as chest data. getChestManager hands it out.
        /// </summary>
        private UIChestManager mChestData;
        private ArtifactData mArtifactData;
        private GuildMiningData mGuildMiningData;
        private GemStoneData mGemData;
        private UtilsRewardData mUtilsRewardData;
        /// <summary>
        /// The only object created after the rest, at the end of Init. Until that point,
        /// getWatchVideoData returns null on the first run.
        /// </summary>
        private UiWatchVideoData mWatchVideoData;
        private Client.Data.UiMineData mUiMineData;

        #endregion

        #region Insatnce Get
        /// <summary>
        /// Like the getters that follow, this returns the stored field unchanged. Before Init it
        /// gives null; after Init it gives the shared instance, never a copy.
        /// </summary>
        public static Client.Data.MasterGrowthData getMasterGrowthData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mMasterGrowthData;
        }

        public static Client.Data.UiCardAdvancedData getUiCardAdvancedData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mCardAdvancedData;
        }

        public static UiArenaOnlineData getArenaOnlineData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mArenaOnlinedata;
        }

        public static Client.Data.UiRankingPanelData getRankingData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mRankingPanelData;
        }

        public static ChooseGiftData getUiChooseData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mChooseGiftData;
        }

        public static Client.Data.ShopDataManager getShopDataManager()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mShopDataManager;
        }


        public static NewOnlineData getNewOnlineData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mNewOnLineData;
        }

        public static GuildMiningData getGuildMiningData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mGuildMiningData;
        }

        public static Client.Data.UiBattleHeroShowData getBattleHeroShowData()
        {
                return SingletonMonoBehaviourNoCreate<DataManager>.me.mBattleHeroShowData;
        }

        public static Client.Data.ShopPointPanelData getShopPointPanelData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mShopPointPanelData;
        }

        public static UiMainData getUiMainData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mUiMainData;
        }

        public static Client.Data.UiCallRewardData getCallRewardData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mCallRewardData;
        }

        public static Client.Data.QianCengTaData getQCTdata()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mQCTdata;
        }


        public static UiMailData getMailData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mMailData;
        }

        public static HeroTuJianData getHeroTuJianData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mHeroTuData;
        }

        public static UiShopData getShopData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mShopData;
        }

        public static UIEquipRongLianData getRongLianShopData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mRongLianShopData;
        }



        public static UiCrusadeData getCrusadeData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mCrusadeData;
        }

        public static LabourData getLabourData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mLabourData;
        }

        /// <summary>
        /// Returns mLabourApplyLData. getLabourData returns a separate object.
        /// </summary>
        public static UILabourApplyData getLabourApplyListData()
        {
                return SingletonMonoBehaviourNoCreate<DataManager>.me.mLabourApplyLData;
        }

        public static GainData getGainData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mGainData;
        }

        public static UiLoginData getLoginData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mLoginData;
        }
        public static GodData getGodData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mGodData;
        }

        public static UiEquipRefineData getEquipRefineData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mEquipRefineData;
        }

        /// <summary>
        /// Returns mRelifeData. The getter's spelling differs from the field's, so search by field
        /// when tracing uses.
        /// </summary>
        public static UiRelifeData getRelifiData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mRelifeData;
        }


        public static UiArenaData getArenaData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mArenaData;
        }

        /// <summary>
        /// The only getter with a side effect. It runs DataInit on the shared activity object on
        /// every call before returning it, so a caller still holding an earlier reference sees that
        /// object reset by another caller's fetch.
        /// </summary>
        public static  Client.Data.UiActivityData getActivityData()
        {
            // If Init has not run, mActivityData is null and this line throws a
            // NullReferenceException, where the other getters would just return null.
            SingletonMonoBehaviourNoCreate<DataManager>.me.mActivityData.DataInit();
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mActivityData;
        }
        public static UiTeamInfoData getTeamInfoData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mTeamInfoData;
        }

        public static UiChatData getChatData()
        {
                return SingletonMonoBehaviourNoCreate<DataManager>.me.mChatData;
        }

        public static UiQuestData getQuestData()
        {
                return SingletonMonoBehaviourNoCreate<DataManager>.me.mQuestData;
        }

        public static UiGridData getGridData()
        {
                return SingletonMonoBehaviourNoCreate<DataManager>.me.mGridData;
        }

        public static UiCheckTeamData getCheckTeamData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mCheckTeamData;
        }


        public static UiWinData getWinData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mWinData;
        }

        public static UiEquipStrengthData getEquipStrengthData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mEquipStrengthData;
        }


        public static UITeamData getUiTeamData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mUiTeamData;
        }

        public static UiMainActivityData getMainActivityData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mUiMainActivityData;
        }


        public static UiStarRewardsData getStarRewardsData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mUiStarRewardsData;
        }

        public static UiVipData getVipData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mVipData;
        }

        public static UiOnlineData getOnlineData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mOnlineData;
        }
        /// <summary>
        /// Returns mSaintSeiyaData, not mOnlineData. mOnlineData comes from getOnlineData.
        /// </summary>
        public static UiSaintSeiyaData getOnlineSaintSeiyaData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mSaintSeiyaData;
        }
        public static UiComboData getComboData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mComboData;
        }

        public static UiTVData getTvData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mTvData;
        }

        public static UIEquipResolveData getEquipResolveData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mEquipResolveData;
        }

        public static UiInstanceDescData getInstaceDescData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mUiInstanceDescData;
        }

        public static SeawayData getSeawayData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mSeawayData;
        }

        public static UiKofData getKofData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mKofData;
        }

        public static UiFrameData getFrameData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mFrameData;
        }
        public static UIVipShopData getVipShopData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mVipShopData;
        }

        /// <summary>
        /// Reads mUiLabourCallBackData, whose type is UiLabourTreasureCallData.
        /// </summary>
        public static UiLabourTreasureCallData getLabourTreaCallData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mUiLabourCallBackData;
        }

        public static UiLabourInsFinishData getLabourInsFinishData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mUiLabourInsFinishData;
        }

        public static DamagePaiHangData getDamagePaiHangData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mDamagePaiHangData;
        }

        public static UiCarnivalData getCarnivalData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mCarnivalData;
        }

        public static UiNewActivityData getNewActivityData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mNewActivityData;
        }

        public static UiAllActivity getAllActivityData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mAllActivityData;
        }


        public static UiDialData getDialData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mDialData;
        }

        public static UiRewardBaseData getRewardBaseData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mRewardBase;
        }

        public static UiChallengeData getChallengeData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mChallengeData;
        }

        public static UIEquipStarMasterData getEquipStarMasterData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mUIEquipStarMasterData;
        }


        /// <summary>
        /// Returns mWorldBossData despite the spelling of the method name.
        /// </summary>
        public static UiWorldBossData getWordBossData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mWorldBossData;
        }

        public static UINewActivityTipsData getUiNewActivityTipsssData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mNewActivityTipssData;
        }

        public static UiFriendShipData getFriendShipData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mUiFriendShipData;
        }

        /// <summary>
        /// Declared return type is Client.Data.UIChestManager. The field is named as chest data.
        /// </summary>
        public static Client.Data.UIChestManager getChestManager()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mChestData;
        }

        /// <summary>
        /// Returns mArtifactData. Keep the getter's spelling when calling it.
        /// </summary>
        public static Client.Data.ArtifactData getArtifaceData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mArtifactData;
        }

        public static Client.Data.GemStoneData getGemData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mGemData;
        }

        public static UtilsRewardData getUtilsRewardData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mUtilsRewardData;
        }

        public static UiWatchVideoData getWatchVideoData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mWatchVideoData;
        }

        public static Client.Data.UiMineData getMineData()
        {
            return SingletonMonoBehaviourNoCreate<DataManager>.me.mUiMineData;
        }



        #endregion

        #region init
        /// <summary>
        /// Runs when the base singleton sets up this component. Step order: keep the GameObject
        /// across scenes, run the base setup, link the user data, construct every feature object,
        /// call their initializers, then add the watch-video data and run the all-activity init().
        /// </summary>
        protected override void Init()
        {
            // Keeps this GameObject when a new scene loads, so every cached data object and its
            // state survive scene switches instead of being rebuilt.
            DontDestroyOnLoad(gameObject);
            base.Init();

            // Shares the existing UserData singleton, so user state is not duplicated here.
            mUserData = Client.Data.UserData.me;
            // Construction of every object finishes before any Init call below. If one object's
            // Init reaches another through a getter, it gets a non-null object, though that
            // object's own Init may not have run yet.
            this.mMailData = new UiMailData();
            this.mShopData = new UiShopData();
            this.mCrusadeData = new UiCrusadeData();
            this.mLabourData = new LabourData();
            this.mLabourApplyLData = new UILabourApplyData();
            this.mLoginData = new UiLoginData();
            this.mGodData = new GodData();
            this.mArenaData = new UiArenaData();
            this.mActivityData = new UiActivityData();
            this.mCallRewardData = new UiCallRewardData();
            this.mTeamInfoData = new UiTeamInfoData();
            this.mChatData = new UiChatData();
            this.mUiMainData = new UiMainData();
            this.mQuestData = new UiQuestData();
            this.mGridData = new UiGridData();
            this.mCheckTeamData = new UiCheckTeamData();
            this.mWinData = new UiWinData();
            this.mUiTeamData = new UITeamData();
            this.mEquipStrengthData = new UiEquipStrengthData();
            this.mUiStarRewardsData = new UiStarRewardsData();
            this.mVipData = new UiVipData();
            this.mOnlineData = new UiOnlineData();
            this.mSaintSeiyaData = new UiSaintSeiyaData();
            this.mComboData = new UiComboData();
            this.mTvData = new UiTVData();
            this.mEquipResolveData = new UIEquipResolveData();
            this.mUiMainActivityData = new UiMainActivityData();
            this.mUiInstanceDescData = new UiInstanceDescData();
            this.mSeawayData = new SeawayData();
            this.mKofData = new UiKofData();
            this.mFrameData = new UiFrameData();
            this.mVipShopData = new UIVipShopData();
            this.mUiLabourCallBackData = new UiLabourTreasureCallData();
            this.mUiLabourInsFinishData = new UiLabourInsFinishData();
            this.mDamagePaiHangData = new DamagePaiHangData();
            this.mGainData = new GainData();
            this.mCarnivalData = new UiCarnivalData();
            this.mNewActivityData = new UiNewActivityData();
            this.mAllActivityData = new UiAllActivity();
            this.mRewardBase = new UiRewardBaseData();
            this.mDialData = new UiDialData();
            this.mHeroTuData = new HeroTuJianData();
            mChallengeData = new UiChallengeData();
            mUIEquipStarMasterData = new UIEquipStarMasterData();
            mQCTdata = new QianCengTaData();
            mWorldBossData = new UiWorldBossData();
            mEquipRefineData = new UiEquipRefineData();
            mRelifeData = new UiRelifeData();
            mRongLianShopData = new UIEquipRongLianData();
            mNewOnLineData = new NewOnlineData();
            mShopPointPanelData = new ShopPointPanelData();
            mNewActivityTipssData  = new UINewActivityTipsData();
            mBattleHeroShowData = new UiBattleHeroShowData();
            mShopDataManager = new ShopDataManager();
            mMasterGrowthData = new MasterGrowthData();
            mCardAdvancedData = new UiCardAdvancedData();
            mUiFriendShipData = new UiFriendShipData();
            mChooseGiftData = new ChooseGiftData();
            mRankingPanelData = new UiRankingPanelData();
            mArenaOnlinedata = new UiArenaOnlineData();
            mGuildMiningData = new GuildMiningData();
            mChestData = new UIChestManager();
            mArtifactData = new ArtifactData();
            mGemData = new GemStoneData();
            mUtilsRewardData = new UtilsRewardData();
            mUiMineData = new UiMineData();

            // The Init calls run in this list's order, not the construction order above. Moving a
            // line changes which objects are already initialized when each Init runs.
            mGuildMiningData.Init();
            mGainData.Init();
            mMailData.Init();
            mShopData.Init();
            mCrusadeData.Init();
            mLabourData.Init();
            mLabourApplyLData.Init();
            mArenaData.Init();
            mActivityData.Init();
            mCallRewardData.Init();
            mTeamInfoData.Init();
            mChatData.Init();

            // Some objects constructed above get no Init call in this list: mCheckTeamData,
            // mEquipStrengthData, mUiStarRewardsData, mTvData, mUiMainActivityData,
            // mChallengeData, mUIEquipStarMasterData, mNewActivityTipssData, mBattleHeroShowData,
            // mRankingPanelData, mArenaOnlinedata and mGemData. They exist only as constructed.
            mArtifactData.Init();
            mUiMainData.Init();
            mGodData.Init();
            mLoginData.Init();
            mQuestData.Init();
            mGridData.Init();
            mWinData.Init();
            mUiTeamData.Init();
            this.mVipData.Init();
            this.mOnlineData.Init();
            mSaintSeiyaData.Init();
            this.mComboData.Init();
            this.mEquipResolveData.Init();
            this.mUiInstanceDescData.Init();
            this.mSeawayData.Init();
            this.mKofData.Init();
            mFrameData.Init();
            this.mVipShopData.Init();
            this.mUiLabourCallBackData.Init();
            this.mUiLabourInsFinishData.Init();
            this.mDamagePaiHangData.Init();
            this.mCarnivalData.Init();
            this.mNewActivityData.Init();
            this.mHeroTuData.Init();
            // mUiMainData.Init was already called above, so its initializer runs twice during each
            // DataManager Init.
            this.mUiMainData.Init();
            this.mDialData.Init();
            this.mRewardBase.Init();
            this.mQCTdata.Init();
            this.mWorldBossData.Init();
            this.mEquipRefineData.Init();
            this.mRelifeData.Init();
            this.mRongLianShopData.Init();
            this.mNewOnLineData.Init();
            this.mShopPointPanelData.Init();
            this.mShopDataManager.Init();
            this.mCardAdvancedData.Init();
            mChooseGiftData.Init();
            mMasterGrowthData.Init();
            mUiFriendShipData.Init();
            mUtilsRewardData.Init();
            mChestData.Init();
            mUiMineData.Init();
            
            if (this.mUserData != null)
            {
            }

            // Created and initialized only after every other Init call, so none of those calls can
            // reach this object on the first run.
            mWatchVideoData = new UiWatchVideoData();
            mWatchVideoData.Init();
            // Uses lowercase init() and comes last, after all other objects exist and have been
            // initialized, including the watch-video data.
            mAllActivityData.init();
        }

        /// <summary>
        /// Only the mail data is released. Every other object stays as it is. The null check covers
        /// release being called before Init has created the mail object.
        /// </summary>
        public void release()
        {
            if (this.mMailData != null)
            {
                this.mMailData.release();
            }
        }

        #endregion
    }
}
