/*
 * Maps each server request to its relative route string, grouped by feature through the first path
 * segment, for example "labour/", "seaway/" or "tower/". Every member is a public const, so the C#
 * compiler copies each value into the code that reads it. Changing a route therefore means
 * rebuilding every assembly that references it, not only this one. The class has no state and no
 * methods: callers pick a name and send its string. A few names share one string, and a few
 * strings start with "/" while most do not, so two names are not guaranteed to be two routes.
 */
namespace Net
{
    /// <summary>
    /// 请求地址路径
    /// </summary>
    public static class ReqURL
    {
        //登录
        public const string LOGIN = "login";
        //创建角色
        public const string NEW_ROLE = "newrole";
        //订单请求
        public const string ORDER_REQUEST = "order/request";
        //世界聊天
        public const string CHAT_WORLD = "chat/world";
        //进入世界聊天
        public const string CHAT_WORLD_OPEN = "chat/worldopen";
        //刷新信息
        public const string CHAT_WORLD_REF = "chat/worldref";
        //军团聊天
        public const string CHAT_LABOUR = "chat/labour";
        //进入军团聊天
        public const string CHAT_LABOUR_OPEN = "chat/labouropen";
        //刷新信息
        public const string CHAT_LABOUR_REF = "chat/labourref";
        //私聊
        public const string CHAT_WHISPER = "chat/whisper";
        //加为好友
        public const string CHAT_ADD_FRIEND = "chat/addfriend";
        //删除好友
        public const string CHAT_DEL_FRIEND = "chat/delfriend";
        //邮件读取
        public const string MAIL_GET = "mail/get";
        //阅读邮件
        public const string MAILL_READ = "mail/read";
        //邮件跳转
        public const string MAILL_GO = "mail/go";
        //删除邮件
        public const string MAILL_DEL = "mail/del";
        //发送邮件
        public const string MAILL_SEND = "mail/send";
        //任务完成
        public const string QUEST_FINISH = "quest/finish";
        //任务领取
        public const string QUEST_GET = "quest/get";
        //增加或删除引导
        public const string QUEST_GUIDE = "quest/guide";
        //武将升星
        public const string CARD_UP_STAR = "card/upstar";
        //武将升级技能
        public const string CARD_UP_SKILL = "card/upskill";
        //技能一键强化
        public const string CARD_ONE_UP_SKILL = "card/onekeyupskill";
        //武将升阶
        public const string CARD_UPSTEP = "card/upstep";
        //武将升品
        public const string CARD_UPQUALITY = "card/upquality";
        //武将随机宝箱
        public const string CARD_ROLL = "card/roll";
        //购买武将碎片
        public const string CARD_BUY = "card/buy";
        //武将布阵
        public const string CARD_EMBATTLE = "card/embattle";
        //武将天赋升级
        public const string CARD_TALENTUP = "card/talentup";
        //武将追发结束
        public const string CARD_ROLL_PURSUIT = "card/rollpursuit";
        //武将历练培养
        public const string CARD_UPLEVEL = "card/uplevel";
        //武将培养
        public const string CARD_FOSTER = "card/foster";
        //武将接受培养
        public const string CARD_FOSTER_APPLY = "card/fosterapply";
        //武将转生
        public const string CARD_NEW_BREAK = "card/herobreak";
        //武将极限特性升级
        public const string CARD_UP_PEAK_SKILL = "card/uppeakskill";
        //随机名字
        public const string RANDOM_NICK = "randnick";
        //修改名字
        public const string CHANGE_NICK = "changenick";
        //修改头像
        public const string CHANGE_HEAD = "changehead";
        //修改头像框
        public const string CHANGE_FRAME = "changeframe";
        //物品使用
        public const string ITEM_USE = "item/use";
        //物品兑换
        public const string ITEM_EXCHANGE = "item/exchange";
        //物品出售
        public const string ITEM_SELL = "item/sell";
        //装备直接出售
        public const string EQUIP_SELL = "equip/sell";
        //使用礼包码
        public const string ITEM_CDKEY = "item/cdkey";
        //副本战役开始
        public const string INSTANCE_START = "instance/start";
        //副本战役结束
        public const string INSTANCE_FINISH = "instance/finish";
        //副本战役最后一场扫荡
        public const string INSTANCE_SWEEP = "instance/sweep";
        //副本战役连续扫荡
        public const string INSTANCE_SWEEPNTM = "instance/sweepnth";
        //副本重置
        public const string INSTANCE_RESET = "instance/reset";
        //刷新商店
        public const string SHOP_REF = "shop/ref";
        //开启商店
        public const string SHOP_OPEN = "shop/open";
        //商店购买
        public const string SHOP_BUY = "shop/buy";
        //Vip等级更新
        public const string VIP_UPDATE = "vip/update";
        //装备强化
        public const string EQUIP_AGG = "equip/agg";
        //装备穿戴
        public const string EQUIP_ON = "equip/on";
        //一键强化
        public const string EQUIP_ONEKEYAGG = "equip/onekeyagg";
        //装备附魔
        public const string EQUIP_DISENCHANT = "equip/disenchant";
        //武魂升星
        public const string EQUIP_UPSTAR = "equip/upstar";
        //武魂附魔
        public const string EQUIP_ENCHANT = "equip/enchant";
        //法器合成
        public const string ARTIFACT_MERGE = "artifact/compose";
        //装备合成
        public const string EQUIP_MERGE = "equip/merge";

        //女尊情缘刷新
        public const string LOVE_REF = "love/ref";
        //情缘约会结束
        public const string LOVE_FINISH = "love/finish";
        //约会战斗开始
        public const string LOVE_INSTANCE_START = "love/instance/start";
        //约会战斗结束
        public const string LOVE_INSTANCE_FINISH = "love/instance/finish";
        //女尊情缘送礼
        public const string LOVE_SEND_GIFT = "love/sendgift";
        //女尊情缘打工结算
        public const string LOVE_SETTLE_WORK = "love/settlework";
        //女尊情缘开始打工
        public const string LOVE_START_WORK = "love/startwork";
        //女尊奖励随机
        public const string LOVE_ROLL = "love/roll";
        //活力值恢复
        public const string VIGOUR_RECOVER = "card/rv";
        //技能恢复
        public const string SKILLPOINT_RECOVER = "card/rs";
        //闲置时间
        public const string IDLE_TIME = "idle";
        //远征打开
        public const string EXPD_OPEN = "expd/open";
        //远征重置
        public const string EXPD_RESET = "expd/reset";
        //远征排名
        public const string EXPD_STORE = "expd/store";
        //远征开始
        public const string EXPD_START = "expd/start";
        //远征结束
        public const string EXPD_FINISH = "expd/finish";
        //远征商店
        public const string EXPD_OPENSHOP = "expd/openshop";
        //刷新
        public const string EXPD_REFSHOP = "expd/refshop";
        //远征兑换
        public const string EXPD_BUYITEM = "expd/buyitem";
        //军团界面
        public const string LABOUR_OPEN = "labour/open";
        //申请中列表
        public const string LABOUR_APPLYLIST = "/labour/applylist";
        //删除军团
        public const string LABOUR_DEL = "labour/del";
        //创建军团
        public const string LABOUR_CREATE = "labour/create";
        //军团申请列表
        public const string LABOUR_APPLY = "labour/apply";
        //添加成员
        public const string LABOUR_ADD = "labour/add";
        //更换军团成员
        public const string LABOUR_CHANGE_MEMBER = "labour/changemem";
        //改变军团建设
        public const string LABOUR_BASESET = "labour/baseset";
        //自己退出军团
        public const string LABOUR_QUIT = "labour/quit";
        //领取每日军团建设值
        public const string LABOUR_CLAIM = "labour/changeclaim";
        //拒绝军团的申请
        public const string LABOUR_REFUSE = "labour/refuse";
        //军团查询
        public const string LABOUR_SEARCH = "labour/search";
        //打开朝拜功能
        public const string LABOUR_OPENWORSHIP = "labour/openworship";
        //开始朝拜
        public const string LABOUR_WORSHIP = "labour/worship";
        //领取朝拜奖励
        public const string LABOUR_TAKEWORSHIP = "labour/takeworship";
        //军团商店打开
        public const string LABOUR_OPENSHOP = "labour/openshop";
        //军团商店刷新
        public const string LABOUR_REFSHOP = "labour/refshop";
        //军团物品购买
        public const string LABOUR_BUYITEMS = "labour/buyitem";
        //军团技能改造
        public const string LABOUR_CHANGESKILL = "labour/changeskill";
        //军团技能升级
        public const string LABOUR_UPSKILL = "labour/upskill";
        //刷新技能
        public const string LABOUR_OPENLABOURSKILL = "labour/getskills";
        //军团探宝 挖
        public const string LABOUR_TREASURE_DIG = "labour/treasuredig";
        //军团探宝 拿
        public const string LABOUR_TREASURE_GET = "labour/treasureget";
        //打开探宝信息
        public const string LABOUR_TREASURE_INFO = "labour/treasureinfo";
        //购买铲子
        public const string LABOUR_TREASURE_BUY = "labour/treasurebuy";
        //军团副本主界面
        public const string LABOUR_OPENINSMAIN = "labour/iopen";
        //开启新副本章节
        public const string LABOUR_ICHAPTER_OPEN = "labour/ichapteropen";
        //重置副本
        public const string LABOUR_IRESET = "labour/ireset";
        //协助战斗
        public const string LABOUR_IASSIST = "labour/iassist";
        //副本掉落顺序
        public const string LABOUR_ILOOTSORDER = "labour/ilootsorder";
        //副本造成伤害总值清零
        public const string LABOUR_IDAMAGER_RESET = "labour/idamagereset";
        //设置副本掉落分配状态
        public const string LABOUR_ILOOTS_DIST = "labour/ilootsdist";
        //掉落记录
        public const string LABOUR_ILOOTS_LOG = "labour/ilootslog";
        //副本布阵
        public const string LABOUR_GRIDLOCK = "labour/iembattle";
        //副本战斗开始
        public const string LABOUR_BATTLEFIGHT = "labour/ifight";
        //副本战斗结束
        public const string LABOUR_BATTLEFINISH = "labour/ifinish";
        //副本战斗退出
        public const string LABOUR_FORGEQUIT = "labour/iabort";

        //竞技场布阵
        public const string ARENA_EMBATTLE = "arena/embattle";
        //竞技场排行
        public const string ARENA_TOP = "arena/top";
        //竞技场刷新
        public const string ARENA_INFO = "arena/info";
        //竞技场战役刷新
        public const string ARENA_RANDOM = "arena/rand";
        //开始战斗
        public const string ARENA_START = "arena/start";
        //结束战斗
        public const string ARENA_FINISH = "arena/finish";
        //竞技场战报
        public const string ARENA_LOG = "arena/log";
        //竞技场商店打开
        public const string ARENA_OPENSHOP = "arena/openshop";
        //竞技场商店刷新
        public const string ARENA_REFSHOP = "arena/refshop";
        //竞技场物品购买
        public const string ARENA_BUYITEM = "arena/buyitem";
        //竞技场购买次数
        public const string ARENA_BUYTIMES = "arena/buytimes";
        //竞技场重攻击cd
        public const string ARENA_RESETCD = "arena/resetcd";
        //竞技场阅读战报
        public const string ARENA_READLOG = "arena/readlog";

        //战斗校验
        public const string BATTLE_VERIFY = "battle/verify";
        //检测战斗作弊
        public const string BATTLE_CHEAT = "battle/cheat";
        //试练开始
        public const string TRIAL_START = "trial/start";
        //试练结束
        public const string TRIAL_FINISH = "trial/finish";

        //活动开始
        public const string TRIAN_START = "activity/start";

        //活动结束
        public const string TRIAN_FINISH = "activity/finish";
        //购买神兽次数
        public const string GODANIMAL_BUY_TIMES = "animal/buytimes";
        //神兽九鼎开始
        public const string GODANIMAL_START = "animal/start";
        //神兽九鼎结束
        public const string GODANIMAL_FINISH = "animal/finish";
        //航海攻占海岛开始
        public const string ESCORTLAND_START = "seaway/attackislandstart";
        //航海攻占海岛结束
        public const string ESCORTLAND_FINISH = "seaway/attackislandfinish";
        //航海抢夺商船开始
        public const string ESCORTSHIP_START = "seaway/robboatstart";
        //航海抢夺商船结束
        public const string ESCORTSHIP_FINISH = "seaway/robboatfinish";

        //合服有礼,领取完成第7天奖励
        public const string EVENT_SEVEN = "event/seven";

        //通关一星星,两星星,三星星的进度信息刷新和领取
        public const string STAR_REWARDS = "instance/prize";

        //每日签到
        public const string EVENT_ONLINE_REWARD = "event/onlinereward";
        //累计签到领取
        public const string SIGN_DAY = "event/checkin";
        //签到信息刷新
        public const string STAR_INFORMATION = "event/opencheckin";

        //成长基金
        public const string EVENT_GROWTHFUND = "event/fund";
        //成长基金购买
        public const string EVENT_GROWTH_BUYFUND = "event/buyfund";

        //累计签到信息刷新
        public const string SIGN_INFORMATION = "event/opencheckin";
        //获取最高累计登陆
        public const string SIGN_HIGHINFO = "event/getBestCheckinInfo";
        //领取最高累计登陆
        public const string GET_HIGHSIGNREWARD = "event/openBestCheckin";
        //获取本周累计时间
        public const string TOTAL_SINGTIME = "event/getTotalCheckin";

        //vip特权礼包福利信息
        public const string EVENT_FCGIFTSINFO = "event/fcgiftsinfo";
        //vip福利特权购买
        public const string EVENT_FCREWARDSINFO = "event/fcrewardsinfo";
        //vip皇冠礼包领取
        public const string EVENT_GET_FCGIFTS = "event/getfcgifts";
        //领取vip等级奖励
        public const string EVENT_CLAIM_FCREWARD = "event/claimfcreward";
        //左手右手刷新
        public const string BATTLE_COMBO = "battle/combo";
        /// <summary>
        /// A single-segment route with no feature prefix, like LOGIN, RANDOM_NICK and IDLE_TIME.
        /// </summary>
        public const string CACHE = "cache";
        //替身宝箱
        public const string GET_SOUL_BOX = "card/getsoulbox";
        /// <summary>
        /// From here through BUY_SEAWAY_BUY every route begins with "seaway/". Several of these
        /// duplicate strings already declared under the ESCORT names above.
        /// </summary>
        public const string GET_ISLAND_REWARD = "seaway/getislandreward";
        public const string OPEN_BOAT = "seaway/openboat";
        public const string BOAT_PRAY = "seaway/boatpray";
        public const string ROLL_QUALITY = "seaway/rollquality";
        public const string OPEN_ISLANDMAP = "seaway/openislandmap";
        public const string SELECT_SEAWAY = "seaway/selectseaway";
        public const string SELF_GUARD = "seaway/selfguard";
        public const string UPDATE_BOATS = "seaway/updateboats";
        public const string ROLL_BOATS = "seaway/rollboats";
        /// <summary>
        /// GET_BOAT_PVP and MY_BOAT_PVP are different routes: this one ends in "getboatpvp", the
        /// other in "getboatembattle".
        /// </summary>
        public const string GET_BOAT_PVP = "seaway/getboatpvp";
        /// <summary>
        /// Holds the same string as ESCORTSHIP_START, so both names reach one route. Editing either
        /// constant leaves the other unchanged.
        /// </summary>
        public const string ROB_BOAT_START = "seaway/robboatstart";
        /// <summary>
        /// Holds the same string as ESCORTSHIP_FINISH. The two constants are independent copies of
        /// one value.
        /// </summary>
        public const string ROB_BOAT_FINISH = "seaway/robboatfinish";
        public const string GET_BOAT_REWARD = "seaway/getboatreward";
        public const string GET_ISLAND_INFO = "seaway/getislandinfo";
        public const string SET_ISLAND_EMBATTLE = "seaway/setislandembattle";
        public const string MY_ISLAND = "seaway/myisland";
        /// <summary>
        /// The name says pvp, but the route is "seaway/getboatembattle". Search by the string, not
        /// the name, when tracing this request.
        /// </summary>
        public const string MY_BOAT_PVP = "seaway/getboatembattle";
        /// <summary>
        /// Holds the same string as ESCORTLAND_START, so a request sent under either name reaches
        /// the same route.
        /// </summary>
        public const string ATTACK_ISLAND_START = "seaway/attackislandstart";
        /// <summary>
        /// Holds the same string as ESCORTLAND_FINISH. Changing one constant does not change the
        /// other.
        /// </summary>
        public const string ATTACK_ISLAND_FINISH = "seaway/attackislandfinish";
        public const string ISLAND_ROB_LOG = "seaway/islandroblog";
        public const string ISLAND_DEFEND_LOG = "seaway/islanddefendlog";
        public const string BUY_ROB_BOAT_TIMES = "seaway/buyrobboattimes";
        public const string BATTLE_LOG = "seaway/battlelog";
        public const string LABOUR_GUARDS = "seaway/labourguards";
        public const string INVITE_GUARD = "seaway/inviteguard";
        public const string SET_ISLAND_FILTER = "seaway/setislandfilter";
        public const string RESET_ROB_CD = "seaway/resetrobcd";
        public const string RESET_ATTACK_ISLANDCD = "seaway/resetattackislandcd";
        /// <summary>
        /// The open, refresh and buy trio repeats the shop pattern used under "arena/", "expd/" and
        /// "labour/", here with the "seaway/" prefix.
        /// </summary>
        public const string OPEN_SEAWAY_SHOP = "seaway/openshop";
        public const string REF_SEAWAY_SHOP = "seaway/refshop";
        public const string BUY_SEAWAY_BUY = "seaway/buyitem";
        /// <summary>
        /// Leaves the seaway group. Both routes here share the "setting/" prefix with CRASH_REPORT
        /// further down.
        /// </summary>
        public const string SET_PUSH_ID = "setting/push";
        public const string LOOP_NOTIFY = "setting/loop";

        /// <summary>
        /// All six kof routes share the "kof/" prefix. The shop for this group is declared
        /// separately as KOF_SHOP_OPEN, KOF_SHOP_REF and KOF_SHOP_BUY.
        /// </summary>
        public const string KOF_RAND = "kof/rand";
        public const string KOF_READY = "kof/ready";
        public const string KOF_FIGHT = "kof/fight";
        /// <summary>
        /// The route is "kof/top"; the number in the name does not appear in the path.
        /// </summary>
        public const string KOF_TOP100 = "kof/top";
        /// <summary>
        /// The route is "kof/buy", whereas other groups spell their purchase-count routes
        /// "buytimes".
        /// </summary>
        public const string KOF_BUY_TIMES = "kof/buy";
        public const string KOF_SELF = "kof/self";

        /// <summary>
        /// The open, refresh and buy trio of SHOP_* is repeated here under "vshop/". VMALL_BUY,
        /// declared later, is a separate "vmall/" route.
        /// </summary>
        public const string VSHOP_REF = "vshop/ref";
        public const string VSHOP_OPEN = "vshop/open";
        public const string VSHOP_BUY = "vshop/buy";
        //vip等级专属礼包
        public const string VIP_PACKAGE = "event/vippackage";
        //月卡信息
        public const string MONTH_CARD = "event/monthcard";
        /// <summary>
        /// Most routes from here to LIMIT_ITEM_VIP_COUNTS sit under "event/". A few "card/" routes
        /// and one "arena/" route are mixed in.
        /// </summary>
        public const string CARNIVAL_GET = "event/carnival";
        public const string FP_TOP = "event/fptop";
        public const string USE_COIN = "event/usecoin";
        public const string USE_DIAM = "event/usediamond";
        public const string DIAMOND_ROLL = "event/diamondroll";
        /// <summary>
        /// DAILY_CHARGE is "event/dailycharge", and Daily_Update extends that same stem to
        /// "event/dailychargeupdate".
        /// </summary>
        public const string DAILY_CHARGE = "event/dailycharge";
        public const string LIMIT_ITEM = "event/limititem";
        public const string CHHARGE_DIAMOND = "event/charge";
        public const string GAIN_FP = "event/gainfp";
        public const string Daily_Update = "event/dailychargeupdate";
        /// <summary>
        /// A "card/" route placed among event routes. The other card routes are collected near
        /// CARD_UP_STAR.
        /// </summary>
        public const string CARD_GUIDEROLL = "card/guideroll";
        /// <summary>
        /// An "arena/" route declared apart from the main arena block that starts at
        /// ARENA_EMBATTLE.
        /// </summary>
        public const string Arena_PosReward = "arena/arenaposreward";
        /// <summary>
        /// LIMIT_ITEM_VIP and LIMIT_ITEM_VIP_COUNTS extend LIMIT_ITEM's "event/limititem" stem with
        /// "vip" and "vipcounts".
        /// </summary>
        public const string LIMIT_ITEM_VIP = "event/limititemvip";
        public const string LIMIT_ITEM_VIP_COUNTS = "event/limititemvipcounts";
        /// <summary>
        /// These three card routes end the mixed block. The names and path tails differ, for
        /// example GOD_XIULIANBEGIN is "card/training".
        /// </summary>
        public const string UP_ANIMAL_STAR = "card/upanimalstar";
        public const string GOD_BREAK = "card/break";
        public const string GOD_XIULIANBEGIN = "card/training";

        //转盘状态
        public const string DIAL_OPENINFO = "event/rouletteinfo";
        //转盘抽奖
        public const string DIAL_LUCKDRAW = "event/roulette";
        //转盘奖品信息
        public const string DIAL_ITEM_INFO = "event/rouletteitem";
        //消耗货币配置
        public const string CFGUSE_COIN = "event/cfgusecoin";
        /// <summary>
        /// Configuration routes under "event/", most with a "cfg" path prefix.
        /// </summary>
        public const string CFGEVENT_INFO = "event/cfgeventinfo";
        public const string CFGUSE_DIAMOND = "event/cfgusediamond";
        public const string CFGUSE_RECHARGE = "event/cfgrecharge";
        /// <summary>
        /// CFFORCE_TO and CFFORCE_UP have no "cfg" in their strings: they are "event/fightreward"
        /// and "event/fightupreward".
        /// </summary>
        public const string CFFORCE_TO = "event/fightreward";
        public const string CFFORCE_UP = "event/fightupreward";
        public const string CFGFINESISTER = "event/cfgfinesister";
        /// <summary>
        /// CFGFINESISTERiNFO extends CFGFINESISTER's path with "info". The name's mixed case is
        /// kept as declared.
        /// </summary>
        public const string CFGFINESISTERiNFO = "event/cfgfinesisterinfo";
        /// <summary>
        /// A "quest/" route declared among event routes, apart from QUEST_FINISH and QUEST_GET.
        /// </summary>
        public const string TASK_ALLREWARDGET = "quest/onekeyget";

        //活动大转盘
        public const string CF_GDIAMONDROLL = "event/cfgdiamondroll";
        //活动每日充值
        public const string CFG_DAILY_RECHARGE = "event/cfgdailyrecharge";
        //单笔充值单笔
        public const string CF_SINGLECHARGE = "event/openCnfSingleReCharge";
        //每日充值刷新
        public const string CFG_DAILY_RECHARGEREFRESH = "event/cfgdailyrechargerefresh";

        //英雄试炼开始
        public const string HERO_START_START = "break/start";
        //英雄试炼结束
        public const string HERO_START_FINISH = "break/finish";

        //= =世界boss 打开界面
        public const string WORLDBOSS_OPEN = "worldboss/open";
        //预约？
        public const string WORLDBOSS_APOINTMENT = "worldboss/appointment";
        //取消预约
        public const string WORLDBOSS_APOINTMENT_CANCEL = "worldboss/cancelappointment";
        //buy 次数
        public const string WORLDBOSS_BUYTIME = "worldboss/buytimes";
        //开始战斗
        public const string WORLDBOSS_BATTLE_START = "worldboss/start";
        //结束战斗
        public const string WORLDBOSS_BATTLE_END = "worldboss/finish";

        //千层塔战斗开始
        public const string QCT_FIGHT_STAR = "tower/startfight";
        //千层塔战斗结束
        public const string QCT_FIGHT_FINISH = "tower/finishfight";
        //千层塔购买buff
        public const string QCT_BUY_BUFF = "tower/bugbuff";
        //千层塔排行榜
        public const string QCT_TOP_DATA = "tower/topdata";
        //千层塔箱子
        public const string QCT_BOX = "tower/box";
        //千层塔取消buff
        public const string Buff_CANCEL = "tower/buffcancel";
        //千层塔楼层跳转
        public const string TOWER_JUMP = "tower/jump";
        //千层塔楼层扫荡
        public const string TOWER_SWEEP = "tower/sweep";
        //千层塔宝箱扫荡
        public const string TOWER_SWEEP_BOX = "/tower/sweepbox";
        //千层塔buff扫荡
        public const string TOWER_SWEEP_BUFF = "tower/sweepbuff";
        //千层塔获得自己的排名信息
        public const string TOWER_SELF_FRANK = "tower/selfrank";

        /// <summary>
        /// The last "tower/" route. Tower shop routes are declared further down as QCT_SHOP_OPEN,
        /// QCT_SHOP_REF and QCT_SHOP_BUY.
        /// </summary>
        public const string TOWER_STEP = "tower/stepreward";
        //上传错误信息
        public const string CRASH_REPORT = "setting/crash";
        //装备精炼
        public const string EQUIP_REFINE = "equip/refine";
        //装备熔炼
        public const string EQUIP_SMELT = "equip/smelt";
        //法器熔炼
        public const string ARTIGFACT_SMELT = "artifact/decompose";
        //refinestone合成
        public const string EQUIP_MERGE_REFINESTONE = "item/synthesis";
        //刷新精炼兑换
        public const string SMELT_SHOP_REF = "smeltshop/ref";
        //精炼兑换
        public const string SMELT_SHOP_OPEN = "smeltshop/open";
        //购买
        public const string SMELT_SHOP_BUY = "smeltshop/buy";
        //在线奖励
        public const string EVENT_ONLINE_REWARD_ITEM = "event/onlinerewardItem";
        //连续登陆领取
        public const string EVENT_LOGINVIP = "event/dailylogin";
        //vip商店购买
        public const string VMALL_BUY = "vmall/buy";
        //装备绑定
        public const string EQUIP_BIND = "equip/bind";

        /// <summary>
        /// Three exchange routes are distinct: "event/exchange" here, ITEM_EXCHANGE at
        /// "item/exchange" and EXCHANGE_SHOP at "artifact/exchange".
        /// </summary>
        public const string EVENT_EXCHANGE = "event/exchange";
        //替身店铺
        public const string OPEN_SOUL_SHOP = "soulshop/open";
        /// <summary>
        /// Refresh and buy complete the "soulshop/" trio begun by OPEN_SOUL_SHOP.
        /// </summary>
        public const string REF_SOUL_SHOP = "soulshop/ref";
        public const string BUY_SOUL_SHOP = "soulshop/buy";

        /// <summary>
        /// These two card routes differ from EQUIP_ENCHANT, which is "equip/enchant", even though
        /// the path tails match.
        /// </summary>
        public const string CARD_ENHANCE = "card/enhance";
        public const string CARD_ENCHANT = "card/enchant";
        //道具分解
        public const string RESOVE_PUB = "item/decompose";
        //重生
        public const string RELIFE_PREVIEW = "card/rebornpv";
        /// <summary>
        /// Pairs with the preview route "card/rebornpv". ARTIFACT_PREVIEW and Gem_RebornPV reuse
        /// the "rebornpv" tail under their own prefixes.
        /// </summary>
        public const string RELIFE_REBORN = "card/reborn";
        //神灵潜能商店
        public const string ENCHANT_SHOP = "enchantshop/buy";
        //物品选择
        public const string ITEM_CHOOSE = "item/itemchoose";
        //累计登录
        public const string CFLOGIN_TOTAL = "event/cfgtotallogin";
        //千层塔商店开启刷新
        public const string QCT_SHOP_OPEN = "tower/shopopen";
        /// <summary>
        /// Refresh and buy complete the tower shop trio begun by QCT_SHOP_OPEN.
        /// </summary>
        public const string QCT_SHOP_REF = "tower/shoprefresh";
        public const string QCT_SHOP_BUY = "tower/shopbuy";
        //武极商店开启刷新
        public const string KOF_SHOP_OPEN = "kof/shopopen";
        /// <summary>
        /// Refresh and buy complete the kof shop trio begun by KOF_SHOP_OPEN.
        /// </summary>
        public const string KOF_SHOP_REF = "kof/shoprefresh";
        public const string KOF_SHOP_BUY = "kof/shopbuy";
        /// <summary>
        /// An "event/" route with no sibling routes nearby.
        /// </summary>
        public const string EVENTID_UPDATE = "event/refreshevent";
        /// <summary>
        /// The "rank/" group: data, embattle, and a second embattle route.
        /// </summary>
        public const string RANKING_MSG = "rank/data";
        public const string RANK_EMBATTLE = "rank/embattle";
        /// <summary>
        /// The only three-segment route in this group. It is kept as its own constant beside
        /// RANK_EMBATTLE, so both routes stay available.
        /// </summary>
        public const string RANK_EMBATTLE_NEW = "rank/embattle/v2";
        /// <summary>
        /// Each reward route here uses its own feature prefix: "seaway/", "labour/" and "expd/".
        /// </summary>
        public const string SEAWAY_REWARD = "seaway/seareward";
        public const string LABOUR_REWARD = "labour/labreward";
        public const string EXPD_REWARD = "expd/expdreward";
        /// <summary>
        /// The "cross/" group runs through CROSS_LOGS, and CROSS_SWEEP joins it later. Its shop
        /// routes use the "glory/" prefix instead.
        /// </summary>
        public const string CROSS_EMBATTLE = "cross/embattle";
        public const string CROSS_INFO = "cross/info";
        public const string CROSS_RAND = "cross/rand";
        public const string CROSS_BATTLE_START = "cross/start";
        /// <summary>
        /// The route is "cross/finish"; the name is kept as declared.
        /// </summary>
        public const string CROSS_BATTL_FINISH = "cross/finish";
        public const string CROSS_BUYTIMES = "cross/buytimes";
        public const string CROSS_RANK = "cross/rank";
        public const string CROSS_REWARD = "cross/reward";
        public const string CROSS_REWARD_ALL = "cross/rewardall";
        public const string CROSS_LOGS = "cross/logs";
        //战斗勋章商店打开
        public const string CROSS_SHOP_OPEN = "glory/open";
        //战斗勋章商店刷新
        public const string CROSS_SHOP_REF = "glory/refresh";
        //战斗勋章商店购买
        public const string CROSS_SHOP_BUY = "glory/buy";
        //战斗勋章奖励表
        public const string CROSS_SHOP_REWARD = "glory/reward";
        //协助扫荡
        public const string CROSS_SWEEP = "cross/sweep";


        //法器佩戴
        public const string ARTIFACT_PUT_DOWN = "artifact/fitoutin";
        //法器星级上升
        public const string ARTIFACT_UP_STAR = "artifact/upstar";

        //神灵体魄经验
        public const string APTITUDE_EXPERIENCE = "card/aptitudestep";

        //神灵体魄星级
        public const string APTITUDE_STEP = "card/aptitudebreak";

        //兑换商店
        public const string EXCHANGE_SHOP = "artifact/exchange";

        //法器重生预览
        public const string ARTIFACT_PREVIEW = "artifact/rebornpv";

        //翡翠矿坑
        public const string MINE_INFO = "mine/info";
        /// <summary>
        /// Search and receive join MINE_INFO under the "mine/" prefix. This group is separate from
        /// the "minecave/" group below.
        /// </summary>
        public const string MINE_SEARCH = "mine/search";
        public const string MINE_RECIVE = "mine/recive";

        //宝石升级
        public const string GEM_BREAK = "gem/break";
        //宝石合成
        public const string GEM_ENHANCE = "gem/enhance";
        //宝石转换
        public const string GEM_MERGE = "gem/merge";
        //宝石镶嵌
        public const string GEM_WEAR = "gem/install";
        //宝石取出
        public const string GEM_UNWEAR = "gem/uninstall";
        //宝石分解预览
        public const string Gem_BreakPreview = "gem/breakdownpv";
        //宝石分解
        public const string Gem_Break = "gem/breakdown";
        //宝石转生预览
        public const string Gem_RebornPV = "gem/rebornpv";
        //宝石转生
        public const string Gem_Reborn = "gem/reborn";
        //宝石商店
        public const string Gem_Shop = "gem/shopopen";
        //宝石购买
        public const string Gem_Shop_buy = "gem/shopbuy";
        //宝石奖励
        public const string Gem_Reward_buy = "gem/gemreward";

        //宝石碎片分解
        public const string Gem_PieceResolve = "gem/chipbreakdown";

        //玉矿洞
        public const string MINECAVE_INFO = "minecave/info";
        /// <summary>
        /// From here through MINECAVE_EVENT every route begins with "minecave/".
        /// </summary>
        public const string MINECAVE_LIST = "minecave/minelist";
        public const string MINECAVE_EMBATTLE = "minecave/embattle";
        public const string MINECAVE_START = "minecave/start";
        public const string MINECAVE_FINISH = "minecave/finish";
        public const string MINECAVE_OWNER = "minecave/owner";
        public const string MINECAVE_BUYTIMES = "minecave/buytimes";
        public const string MINECAVE_SETTLE = "minecave/settle";
        public const string MINECAVE_REWARD = "minecave/reward";
        /// <summary>
        /// The path tail is "viewreward", not "checkreward" as the name suggests.
        /// </summary>
        public const string MINECAVE_CHECK_REWARD = "minecave/viewreward";
        public const string MINECAVE_LOG = "minecave/log";
        /// <summary>
        /// The route is "minecave/arealog", which differs from the name's "mine log".
        /// </summary>
        public const string MINECAVE_MINE_LOG = "minecave/arealog";
        public const string MINECAVE_ADD_TIME = "minecave/addtime";
        public const string MINECAVE_EVENT = "minecave/event";

	    //新嘉年华
        public const string NEWCARNIVAL = "carnival";
        //领取新嘉年华宝箱
        public const string NEWCARNIVAL_REWARDS = "carnival/rewards";

        //视频广告
        public const string WATCH_VIDEO_INFO = "watchvideo/info";
        /// <summary>
        /// Pairs with WATCH_VIDEO_INFO under "watchvideo/".
        /// </summary>
        public const string WATCH_VIDEO_FINISH = "watchvideo/finish";

        //获取所有活动
        public const string GET_ALL_ACTIVITIES = "actv/all";

        /// <summary>
        /// An "actv/" route without a leading slash, like GET_ALL_ACTIVITIES.
        /// </summary>
        public const string CLAIM_ACTIVITIES = "actv/claim";

        /// <summary>
        /// This string begins with "/", unlike GET_ALL_ACTIVITIES and CLAIM_ACTIVITIES in the same
        /// "actv" group.
        /// </summary>
        public const string GET_SINGLE_ACTIVITIES = "/actv/single";

        /// <summary>
        /// Begins with "/" and nests a third segment, "growthfund", under "actv".
        /// EVENT_GROWTH_BUYFUND is a separate "event/buyfund" route.
        /// </summary>
        public const string BUY_GROWTHFUND = "/actv/growthfund/buy";

        /// <summary>
        /// The same "/actv/growthfund" stem as BUY_GROWTHFUND, without the "buy" segment.
        /// </summary>
        public const string CHECK_ACTIVITIES = "/actv/growthfund";

        //查询返利道具数量
        public const string CHECK_REBATE = "/cashproduct/remain";

        //购买返利商品
        public const string BUY_REBATE = "/cashproduct/remain";

        //扭一扭
        public const string SUPERCAST_TURN_TIMES = "/actv/supercast";

        /// <summary>
        /// Written without a leading slash, while SUPERCAST_TURN_TIMES and ADD_SUPERCAST_ITEM begin
        /// with "/".
        /// </summary>
        public const string CHECK_SUPERCAST_ITEM = "actv/supercast/castitem";

        /// <summary>
        /// Extends CHECK_SUPERCAST_ITEM's path with "add" and adds a leading "/".
        /// </summary>
        public const string ADD_SUPERCAST_ITEM = "/actv/supercast/castitem/add";

    }
}
