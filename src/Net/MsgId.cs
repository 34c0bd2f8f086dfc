using UnityEngine;

namespace Net
{
    /// <summary>
    /// Every id is set explicitly and identifies a server message, so a value must never be changed
    /// or reused for another meaning, and lines may be reordered freely. Sample payloads in the
    /// comments show the Data shape each id carries.
    /// </summary>
    public enum MsgId
    {
        /// <summary>
        /// 0 is also default(MsgId), so an unset id reads as ACK_DEF.
        /// </summary>
        ACK_DEF = 0,    //默认
        ACK_ERROR = 1,  //错误
        ACK_LOGIN = 2,  //登陆
        ACK_USER = 3,   //用户

        ACK_CHAT_WHISPER = 4,     //在线私聊
        ACK_WORLD_CHAT = 5,       //世界聊  							
        ACK_INSTANCE = 6,			                   //{"Request":{"instid":"1-2"}, "Response":[]} 扫荡副本
        ACK_COIN = 7,			                       //金币 {"Data":4015} 显示当前金币总量  4.0.1.15
        ACK_LEVEL_AND_EXP = 8,	                     //等级和经验 {"Data":"{"level":10,"exp":0}"}
        ACK_DIAMOND = 9,		                      //钻石  {"Data":0}  显示当前钻石总量
        ACK_VIGOUR = 10,		                        //活力 {"Data":[11,1320681703]}
        ACK_MAILS = 11,                          //{"Data":{"mails":[{"id":41,"state":0,"time":1320909346,"all":0,"title":"测试邮件快速神圣","from":"\u7ba1\u7406\u5458","content":"sdf\u5730\u5740\u4f60"}],"count":26}}
        ACK_READ_MAIL = 12,                      //阅读邮件 {"Data":"ok"}  
        ACK_DEL_MAIL = 13,	                         //删除邮件  {"Data":"ok"}
        ACK_GET_QUEST = 14,   //接取任务 {"Data":"ok"}
        ACK_FINISH_QUEST = 15,			            //完成任务{"Data":"ok"}
        ACK_CARDS = 16,			                       //卡牌列表 {"Data":{"cards":{"harray":[],"carray":[1001,1002],"help_carray":[{"hid":90003,"level":30,"pid":8,"nick":"12345678901 "}]}}}
        ACK_QUEST_STATE = 17,			               //任务状态 {"data": {question_data}} 每触发一次任务，应该返回任务完成状态。
        ACK_ITEM = 18,			                       //物品 {"Data":{"items":{"303":3}}}
        ACK_CARD_STAR = 19,			                 //卡牌升星 {"Data":[4.5"]}
        ACK_CARD = 20,			                       //卡牌 {"Data":{"card":{"lv":1,"hid":60066,"dlv":0,"star":6,"exp":0,"sid":71000001}}} 用于更新指定卡牌数据。							
        ACK_DIAMOND_COIN = 21,                     //{"Data":[diamond, coin]}   维护金币、钻石同步
        ACK_DIAMOND_VIGOUR = 22,                   //{"Data":{"diamond":0,"times":1}}   小钻石买活力（别处弹出）
        ACK_MAIL = 23,                             //{"Data":{"mail":{"id":42,"state":0,"time":1320937285,"all":0,"title":"fdfdfdf","from":"ddd","content":"fdfdf"}}}  发送邮件返回
        ACK_FRIEND_STATE = 24,                     //{"data": {question_data}} 每触发一次任务，应该返回任务完成状态。
        ACK_NEW_CARD = 25,                         //新卡片提示
        ACK_ROLL_CARD = 26,                        //nomacro板板机  {"Data":{"roll":2,"wroll":[15,2500,2510,3005]}}
        ACK_SHOP_STATE = 27,                       //商店状态
        ACK_TEAM_LEVEL = 28,                       //玩家等级 {"Data":[level, exp]}
        ACK_VIP = 29,                              //切换vip
        ACK_NEW_MAIL = 30,                         //新邮件提示 {"Data":{"newmail":{"type":1}}}
        ACK_ROLL_CARD_STATE = 31,                  //小板机领取状态 （最后其实没用）
        ACK_ROLL_CARD_CD = 32,                     //小板机领取CD
        ACK_DAILY_TIMES = 33,                      // 副本次数 {"Data":[[1001,1],[1002,1]]}
        ACK_READ_MAILS = 34,                       //一键阅读邮件   {"Data":[]}
        ACK_DEL_MAILS = 35,                        //一键删除邮件   {"Data":[[11,1],[264,2]]}
        /// <summary>
        /// Shares its sample payload with ACK_DAILY_TIMES.
        /// </summary>
        ACK_IDLE_TIME =36,                           // 副本次数 {"Data":[[1001,1],[1002,1]]}
        ACK_LOVE_TASKS = 37,                       //爱的余额任务列表
        ACK_LOVE_TASK_FINISHED = 38,               //爱的历练完成任务
        ACK_LP = 39,                               //爱的历练值
        ACK_START_INSTANCE = 40,                   //开始一场战斗
        ACK_LABOUR =41,                            //开启一场劳动战斗
        ACK_LOVE_START_INSTANCE = 42,              //爱的历练开始一场战斗
        ACK_LOVE_FINISH_INSTANCE = 43,             //爱的历练结束一场战斗
        ACK_RAND_NICK = 44,                        //随机昵称
        ACK_NEW_EQUIP = 45,                        //生成新装备
        ACK_DEL_EQUIP = 46,                        //删除一件装备
        ACK_LOVE_ROLL_TIMES = 47,                  //爱的余额抽卡次数
        ACK_UNLOAD_EQUIP = 48,                     //卸下装备
        ACK_ON_EQUIP = 49,                         //穿上装备
        ACK_CHANGE_HEADPORT = 50,                  //头像修改
        ACK_FIGHT_INFO = 51,                       //属性信息     {""}
        ACK_EMBATTLE = 52,                         //阵形信息返回
        ACK_ARENA_TOP50 = 53,                      //竞技场top50
        ACK_ARENA_PVP = 54,                        //竞技场战斗计算
        ACK_ARENA_RAND = 55,                       //竞技场随机目标
        ACK_ARENA_START = 56,                      //开始目标   
        ACK_ARENA_FINISH = 57,                      //结束目标
        ACK_EXPD_START = 58,			           //开始远征 {"Data":"ok"}
        ACK_EXPD_STOP = 59,		                    //放弃远征  {"Data":"ok"}
        ACK_EXPD_GETCHEST= 60,		               
        ACK_EXPD_INFO = 61,			               //远征信息 {"Data":{"time":1320926808,"event":0,"towns":[0,0,0]}}
        ACK_LABOUR_APPLY = 62,	//申请加入军团
        ACK_LABOUR_ADDMEM = 63,	//成员入团
        ACK_LABOUR_DEL = 64,	//驱除军团
        ACK_LABOUR_LIST = 65,	//军团排行
        ACK_LABOUR_SET = 66,	//设置
        ACK_LABOUR_MANAGE = 67,	//委任职位
        ACK_EXPD_EMBATTLE=68,     //阵形信息
        ACK_ARENA_UPDATE= 69,     //刷新竞技场
        ACK_TRIAL_REFTIMES =70,   //返回每天重置时间
        ACK_EXPD_SHOP = 71,   //返回远征的商店
        ACK_ARENA_SHOP = 72,      //返回竞技场商店
        ACK_EXPD_SCORE = 73,    //远征经验值改变
        ACK_LABOUR_QUIT = 74,      //离开军团
        ACK_ARENA_LOG =75,        //竞技场历史
        ACK_LABOUR_CLAIM = 76,	//军团战时间
        ACK_OTHER_ITEM = 77,    //包裹
        ACK_LABOUR_CHAT = 78,		 //回相应的军团聊天内容                           
        ACK_LOVE_POWER = 79,    //体魄改变   表示该系统已经开启
        ACK_LOVE_METTLE = 80,   //勇气改变
        ACK_LOVE_CULTIVATION = 81,  //修养改变
        ACK_LOVE_KNOWLEDGE = 82,  //学识改变
        ACK_LOVE_EVENT = 83,  //爱的余额当前事件
        ACK_LOVE_LEVEL = 84,  //个人爱的余额等级
        ACK_LOVE_HOUSE = 85,  //圣者殿爱的余额总等级
        ACK_LOVE_GLAMOUR = 86,  //人气改变
        ACK_BAG_EMPTY = 87,  //背包空间
        ACK_CHAPTER_OPEN = 88,  //章节解锁&监听
        ACK_ARENA_SCORE = 89,  //获取竞技场积分   
        ACK_LABOUR_ADD = 90,	//申请时推送
        ACK_LABOUR_REFUSE = 91,//拒绝入团
        ACK_TALENT_UP = 92,//卡片天赋升级
        ACK_QUEST_NEW = 93, //添加新的任务到下一章节
        ACK_EVENT_NOTIFY = 94,//提示客户端领取
        ACK_GOLDANDEXP_REFTIMES = 95,	//返回金币经验本剩余次数
        ACK_OFFSET_CHANGE = 96,	//服务器时间轴发生改变
        ACK_ARENA_BUYTIME = 97,	//竞技场购买次数
        ACK_HIGH_INSTANCE_REFTIMES = 98,	//返回困难本剩余次数
        ACK_REFTIME_CHANGE = 99,	//判断当前是否可以重置本

        ACK_LABOUR_WORSHIP = 100,	//膜拜
        ACK_HIGH_INSTANCE_RESET_TIMES = 101,	//返回困难本剩余次数
        ACK_TEAM_LEVEL_UP = 102,//玩家升级

        ACK_ARENA_HISTORY_TOP = 103,	//传回竞技场历史第一。
        ACK_SERVER_NOTIFY = 104,	//系统提示。
        ACK_CARD_TRANSFORM = 105,	//卡片转职
        ACK_WORLD_CHAT_LIST = 106,	//大厅聊天列表
        ACK_LABOUR_CHAT_LIST = 107,	//军团聊天列表
        ACK_SHARE_ARENA_LOG = 108,	//分享竞技场记录
        ACK_DAILY_RESET = 109,	//0点重置内容推送

        ACK_PRIVILEGE = 110, //特权推送。

        ACK_REST_EXP = 111,	 //经验换经验剩余经验数
        ACK_VIP_LEVEL = 112,	//激活领取vip奖励
        ACK_GUIDE = 113,  //新手指引返回
        ACK_LABOUR_WORSHIP_TIMES = 114,	//自己膜拜过谁了
        ACK_DIAMOND_SKILLPOINT = 115,	//钻石购买技能点
        ACK_SKILLPOINT = 116,	//返回技能点总数
        ACK_EVENT_SEVEN = 117,	//cdk
        ACK_STAR_PRIZE = 118,	//星座抽奖
        ACK_ONE_TIME = 119,	//服务器发送第一次标记
        ACK_QUEST_VALUE_NEW = 120,	//任务推进获得进度数量
        ACK_SWEEP_RESULT = 121,	//扫荡的结果
        ACK_EVENT_CHECKIN= 122,	//每日签到
        ACK_EVENT_CHECKIN_INFO = 123,	//签到的信息
        ACK_ONLINE_REWARD = 124,	//在线的时间
        ACK_EVENT_GROWTHFUND = 125,	//成长基金
        ACK_EVENT_FIRSTCHARGE_GIFTS = 126,	//首充礼包
        ACK_PRODUCTS = 127,	//限时单品

        ACK_LABOUR_COIN = 128,		//军团币                
        ACK_LABOUR_SHOP = 129,          //军团商店刷新
        ACK_LABOUR_EXP = 130,          //军团经验
        ACK_LABOUR_SKILL_UP = 131,     //升级技能
        ACK_LABOUR_SKILL = 132,         //技能


        ACK_RELATION = 133,				                   //副本1点物品相关信号通知
        ACK_COMBO = 134,				                   //拼星图触发时的提示
        ACK_CARD_QUALITY = 135,			                   //卡片升品质提示 ，此时前段拿到 卡片数据
        ACK_CARD_FP = 136,				                   //卡片战斗力
        ACK_EQUIP_AGG_LEVELS = 137,
        ACK_EQUIP_ENCHANT_PREVIEW = 138,			       //注魔预览
        ACK_LOGIN_DAYS = 139,				
        ACK_SOULBOX = 140,		
        ACK_PUSH_ID = 141,
		/// <summary>
		/// The KOF requests below use MsgId and UserId fields alongside Data.
		/// </summary>
		ACK_KOF_TOP = 142,			                        //Arena 127.0.0.1 8080 '{"Sign":"0","MsgId":142,"UserId":"10000","Data":{}}'
		ACK_KOF_RAND = 143,			                        //Arena 127.0.0.1 8080 '{"Sign":"0","MsgId":143,"UserId":"10000","Data":{}}'
		ACK_KOF_READY = 144,		                        //Arena 127.0.0.1 8080 '{"Sign":"0","MsgId":144,"UserId":"10000","Data":{}}'
		ACK_KOF_FIGHT = 145,		                        //Arena 127.0.0.1 8080 '{"Sign":"0","MsgId":145,"UserId":"10000","Data":{}}'
		

		ACK_SEAWAY_BOAT = 146,			                    //离船信息
		ACK_SEAWAY_BOATS = 147,			                    //离船列表
		ACK_SEAWAY_BOAT_PVP = 148,		                    //离船PVP
		ACK_SEAWAY_ISLAND = 149,		                    //获取岛屿信息
		ACK_SEAWAY_ISLANDMAP = 150,		                    //获取岛屿地图信息
		ACK_SEAWAY_LOG = 151,			                    //获取海域战报
		ACK_SEAWAY_LABOUR_GUARDS = 152,	                    //防守列表
		ACK_SEAWAY_LABOUR_GUARD_PVP = 153,	                //PVP防守部队
		ACK_SEAWAY_ROB_BOAT_START = 154,	                //开始抢船
		ACK_SEAWAY_ROB_BOAT_FINISH = 155,	                //完成抢船
		ACK_SEAWAY_ISLAND_PVP_INFO = 156,	                //获取当前岛屿PVP阵型信息
		ACK_SEAWAY_ATTACK_ISLAND_START = 157,	            //开始攻打小岛
		ACK_SEAWAY_ATTACK_ISLAND_FINISH = 158,	            //完成攻打小岛
		ACK_SEAWAY_ISLAND_LEAVE = 159,	                    //失去岛屿
		ACK_SEAWAY_ISLAND_LOSE = 160,	                    //失去岛屿桩柱子
		ACK_SEAWAY_BOAT_ARRIVED = 161,		                //离船到达
		ACK_KOF_BUY_TIMES = 162,		                    //Arena 127.0.0.1 8080 '{"Sign":"0","MsgId":162,"UserId":"10000","Data":{}}'
		ACK_FRAME_NEW = 163,			                    //头像框
		ACK_CHANGE_FRAME = 164,			                    //头像框
		ACK_KOF_RESULT = 165,			                    //Arena 127.0.0.1 8080 '{"Sign":"0","MsgId":165,"UserId":"10000","Data":{}}'
		ACK_FRAME_EXPIRE = 166,
		
		ACK_PURSUIT_SKILLS = 167,	                        //异步额外技

		ACK_EQUIP_UPSTAR = 168,		                        //装备升星
		ACK_CARD_FPS = 169,			                        //客户端解析格式错误修正接收的战力
		ACK_FRAME_USED = 170,			                    //服务器通知订单已使用
		ACK_KOF_SELF_TOP = 171,		                        //top耗时方案 请求自己的信息
		ACK_SEAWAY_SHOP = 172,			                    //获取海域商店信息
		ACK_SEAWAY_COIN = 173,		                        //获取海域金币信息
		ACK_SEAWAY_CD_TIMES = 174,	                        //获取海域KD信息
		ACK_SEAWAY_CAPTURE_ISLAND = 175,                    //发起新的离岛攻击占领获得格子状态反馈
		ACK_SEAWAY_ISLAND_CHANGE = 176,	                    //获得离岛可以攻击的变化
		ACK_VIP_SHOP = 177,			                        //返回vip商品兑换信息
		ACK_LABOUR_DIG_TIMES = 178,		                    //挖矿更新体力
		ACK_LABOUR_BUY_DIG_TIMES = 179,	                    //购买的体力
		ACK_LABOUR_GET_TREASURE = 180,		                //获得宝藏
		ACK_LABOUR_FOUND_TREASURE = 181,	                //宝藏触发
		ACK_LABOUR_TREASURE = 182,		                    //宝箱内容
		ACK_LABOUR_CD_TIMES = 183,		                    //挖矿冷却时间
		ACK_LABOUR_INSTANCE = 184,		                    //军团副本普通副本
		ACK_LABOUR_INSTANCE_CHAPTER = 185,	                //副本章节
		ACK_LABOUR_INSTANCE_LOOTS_LOG = 186,	                //开始奖池
		ACK_LABOUR_LITE_INSTANCE = 187,	                    //军团副本内容
		ACK_EVENT_EXT_TIMES = 188,		                    //活动扩散副本次数
		ACK_LABOUR_INSTANCE_LOOTS_ORDER = 189,	            //军团副本奖池
		ACK_LABOUR_INSTANCE_EMBATTLE = 190,	                //军团副本阵形
		ACK_LABOUR_INSTANCE_FINISH = 191,                   //军团副本完成
		ACK_ARENA_FIGHT_SCORE = 192,		                //竞技场积分更改
		ACK_EVENT_VIPPKG = 193,		                        //vip奖励。
		ACK_MONTH_CARD = 194,                               //激活月卡前端
		ACK_EVENT_USECOIN = 195,	                        //金币池消耗
		ACK_EVENT_USEDIAMOND = 196,	                        //钻石池消耗
		ACK_EVENT_DIAMONDROLL = 197,	                    //钻石转盘抽奖活动
		ACK_CARNIVAL = 198,                                     //嘉年华
		ACK_DAILYCHARGE = 199,                              //放出每日奖励次数
		ACK_EVENT_LIMITDISCOUNT = 200,	                    //限时折扣通知
		ACK_FP_EVENT = 201,			                        //战力达成
		ACK_HISTORY_FP = 202,			                    //英雄战力谱最高战力
		ACK_FP_EVENT_TOP_LIST = 203,	                    //战力达成
		ACK_ORDER_REQUEST = 204,		                    //客户端发送订单通知
		ACK_ARENA_POS = 205,			                    //竞技场获取当前位置
		ACK_CHEAT = 206,			                        //cheat指令用 
		ACK_EVENT_LIMITVIPDISCOUNT = 207,	                //VIP折扣
		ACK_EVENT_LIMITVIPCOUNTS = 208,	                    //VIP次数
		ACK_CARD_ANIMALSTAR = 209,		                    //圣兽升星
		ACK_EVENT_RECHARGE = 210,		                    //返回水晶充值信息 
		ACK_LABOUR_SKILLS = 211,		                    //获得劳动练功的 所有的技能	
		ACK_VIP_SHOP_TRIGGER = 212,		                    //VIP商店开启时间
		ACK_EVENT_LUCKDRAWINFO = 213,	                    //1探宝开出的东西
		ACK_EVENT_LUCKDRAW = 214,		                    //2探宝开出的东西
		ACK_EVENT_LUCKDRAWITEM = 215,	                    //探宝开出某个物品
		ACK_EVENT_CNFUSECOIN = 216,	                        //金币消费池
		ACK_EVENT_CNFUSEDIAMOND = 217,	                    //金币消费池
		ACK_EVENT_CNFRECHARGE = 218,	                    //钻石充值
		ACK_EVENT_CFGEVENTINFO = 219,	                    //阳历活动
		
		ACK_EVENT_FINESISTERINFO = 220,	                    //拼星图 读表活动2
		ACK_EVENT_FINESISTER = 221,	                        //拼星图 读表活动3
		ACK_EVENT_CFGEVENTNOTIFY = 222,	                    //可领取活动1/2/3/4
		ACK_EQUIP_UPSTAR_NEED_DIAMOND = 223,	            //装备升星需要的钻石
		ACK_LOOP_NOTIFY = 224,		                        //审核专用错误代码返回
		ACK_EVENT_OPENCFGEVENTACTIVE = 225,	                //开启一个活动通知
		ACK_EVENT_CFGLIMITITEM = 226,	                    //限时秒杀 
		ACK_EVENT_CFGDIAMONDROLL = 227,	                    //转盘活动
		ACK_EVENT_CFGDAILYRECHARGE = 228,	                //每日充值活动
		ACK_CARD_FOSTER = 229,				                //开始进阶
		ACK_WORLD_BOSS_INFO = 230,	                        //世界boss数据
		ACK_DROP_RATE = 231,                                //千层塔普通副本概率
        ACK_TOWER_INFO = 232,//千层塔进入信息
        ACK_TOWER_START = 233,//开始战斗
        ACK_TOWER_STOP = 234,//暂离
        ACK_TOWER_EMBATTLE = 235,//阵型信息
        ACK_TOWER_TOPDATA = 236,//更新banner信息
        ACK_TOWER_BOX = 237,//开出的宝箱信息
        ACK_TOWER_BUFF = 238,//购买buff反馈
        ACK_TOWER_BUFFCANCEL = 239,//取消购买buff反馈
        ACK_TOWER_BUFFINFO = 240,//过下一层时显示的buff信息
        ACK_TOWER_SWEEPDONE = 241,//扫荡
        ACK_TOWER_SWEEPBOXDONE = 242,//扫荡宝箱
        ACK_TOWER_SWEEPBUFFDONE = 243,//扫荡buff
		ACK_WORLD_BOSS_INSTANCE_FINISH = 244,	            //世界boss战斗可以返场信号
		ACK_NEW_TOWER = 245,	                            //千层塔推送通知
		ACK_WORLD_BOSS_RANK_CHANGE = 246,	                //世界boss排行有变化
		ACK_TOWER_RANKREWARD = 247,	                        //千层塔排行奖励
		ACK_EQUIP_REFINE = 248,             //装备精炼
		ACK_LABOUR_APPLY_LIST = 249,	                    //军团申请列表提示
		ACK_SMELT_COIN = 250,	                            //熔炼商店相关
		ACK_SMELT_SHOP = 251,	                            //熔炼商店相关
		ACK_EVENT_LUCKDRAWFIVE = 252,	                    //探宝活动 连续五次增加保底
		ACK_ARENA_LOG_STATE = 253,	                        //竞技场头像下方提示
		ACK_ARENA_BEATEN = 254,	                            //竞技场被打败状态同步
        ACK_ONLINE_ROLLITEM = 255,//在线时获得了一个板子道具
        ACK_TOWER_STEPREWARD = 256,				//千层塔阶段奖励
		ACK_EVENT_FIGHT = 257,	                            //战力福利活动
		ACK_EVENT_FIGHTUP = 258,                            //战力福利 随时触发
		ACK_CARD_ANIMALTRAINING = 259,	                    //圣兽卡片培养
		ACK_SEAWAY_ROB_ISLAND = 260,	                    //圣域离岛跳转状态
		ACK_PEAK_TEAM_LEVEL = 261,	                        //巅峰等级
		ACK_PEAK_SKILL_LEVEL = 262,	                        //巅峰技能树派发
		ACK_EVENT_DAILY_LOGIN_BIT = 263,	                //每日登录推送
		ACK_VIP_COIN = 264,                                 //vip减免的金币数量
		ACK_VIP_MALL_LIMIT = 265,	                        //特惠礼包额度触发
		ACK_EXT_DROP = 266,                                 //扩散本所有数量
        ACK_EVENT_CFGEXCHANGE=267,                          //强制兑换回复
        ACK_SOUL_COIN=268,                                 //魂匣商店币
        ACK_SHOP_SOUL=269,                                 //魂匣商店
        ACK_REBORN_PREVIEW=270,                            //预览重生和熔炼
        ACK_ENCHANT_COIN = 271,                            //附魔商店币 
		ACK_EVENT_CNFTOTALLOGIN = 272,	                    //总登录天数
		ACK_KOF_SHOP = 273,			
		ACK_TOWER_SHOP = 274,		
		ACK_KOF_COIN = 275,			
		ACK_TOWER_COIN = 276,		

		ACK_EVENT_IDS = 277,		                        //全局触发活动id

		ACK_RANK_LEVEL = 278,		                        //top10玩家等级

		ACK_RANK_CARDGRID = 279,	                        //top10英雄

		ACK_RANK_AREAN = 280,		                        //top10竞技场积分

		ACK_RANK_BESTCARD = 281,	                        //阵型top10高基因英雄

		ACK_RANK_EMBATTLE = 282,	                        //阵型信息

		ACK_REWARD_SEAWAY = 283,	                        //海域军团代币信息

		ACK_REWARD_EXPD = 284,		                        //远征军团代币信息

		ACK_REWARD_LABOUR = 285,	                        //劳动军团代币信息


		ACK_LABOUR_MYEXP = 286,		                        //劳动个人经验

		ACK_EXPD_WINCOUNT = 287,	                        //远征连胜次数
		ACK_SEAWAY_ROBBOATTIME= 288,                        // 海域劫船cd


		ACK_EVENT_TOTAL_CHECKIN = 289,	                    //连续签到
		ACK_EVENT_BEST_CHECKIN_INFO = 290,	                //连续签到信息 
		ACK_EVENT_BEST_CHECKIN = 291,	                    //连续签到签到

		ACK_EVENT_SINGLE_RECHARGE = 292,	                //单笔充值

        ACK_ARTIFACT=293,//神器
        ACK_ARTIFACT_UPSTAR = 294,//升星
        ACK_ARTIFACT_LEVEL_AND_EXP=295,//神器强化
        ACK_ARTIFACT_REST_EXP = 296,//等级经验重置
        ACK_ARTIFACT_DECOMPOSE = 297,//神器分解
        ACK_GLORY_COIN = 298,//光复币
        ACK_ARTIFACT_REBORN_PREVIEW = 299,//预览重生

        ACK_APTITUDES = 300,//资质本功能特殊
		ACK_WATCH_VIDEO_INFO = 301,
		ACK_WATCH_VIDEO_END = 302,
		//军团矿区
		ACK_MINECAVE_INFO = 303,
		ACK_MINECAVE_LIST = 304,
		ACK_MINECAVE_OWNER = 305,
		ACK_MINECAVE_CHECK_REWARD = 306,
		ACK_MINECAVE_BUYTIMES = 307,
		ACK_MINECAVE_READ_REWARD = 308,
		ACK_MINECAVE_EVENTS = 309,
		ACK_MINE_EMBATTLE = 310,
		ACK_BATTLE_LOGS = 311,
		ACK_RANK_MINE = 312,
		/// <summary>
		/// Ids from 314 to 399 are unused; the next block starts at 400.
		/// </summary>
		ACK_EVENT_FIRSTCHARGES_GIFTS = 313,		//初次充值

        #region //SDK
        /// <summary>
        /// Numbers between the groups (404 to 409, 413 to 499) are left unassigned.
        /// </summary>
        ACK_GET_ALL_ACTIVITY = 400,		//下发服务器的活动信息数据	
		ACK_ACTV_CHECK_GROWTH_FUND = 401,	//检查是否购买成长基金
		ACK_ACTV_BUY_GROWTH_FUND = 402,	//购买成长基金
		ACK_ACTV_SINGLE_ACTIVITY = 403,	//购买成长基金

		ACK_CASHPRODUCT_GETREMAIN = 410,	//单品货币返回剩余时间
		ACK_SUPERCAST_ITEMCOUNT = 411,	//拉取超级签孵化数值
		ACK_CASHPRODUCT_SEND = 412,	//把可以购买的物品发送到客户端先显示出来

		/// <summary>
		/// Cross-server ids run without gaps from 500 to 518.
		/// </summary>
		ACK_CROSS_ARENA_RAND = 500, 
		ACK_CROSS_ARENA_FINISH = 501,		
		ACK_CROSS_ARENA_PVP = 502,			
		ACK_CROSS_EMBATTLE = 503,			
		ACK_CROSS_ARENA_START = 504,	
		ACK_CROSS_ARENA_TOPDATA = 505,	
		ACK_CROSS_ARENA_DATA = 506,		
		ACK_CROSS_ARENA_REFRESHTIMES = 507,
		ACK_CROSS_ARENA_LOGS = 508,		
		ACK_CROSS_ARENA_RANK = 509,		
		ACK_COIN_GLORYCOIN = 510,			
		ACK_CROSS_BITSETUPDATE = 511,		
		ACK_CROSS_BATTLETIMES = 512,		
		ACK_CROSS_GLORYSHOP	= 513,		
		ACK_CROSS_ARENA_VALUE = 514,		
		ACK_CROSS_SHOP_REWARD= 515,		
		ACK_CROSS_ARENA_HISTORY_TOP = 516,	

        ACK_CROSS_MINE_INFO = 517,  //矿区信息
        ACK_MINE_SEARCH = 518,  //搜索结果

        /// <summary>
        /// 519, 520 and 522 are skipped, so these ids do not run on from the mine block.
        /// </summary>
        ACK_GEMCOIN=521,//魔石币
        ACK_GEM_SHOE=523,//魔石商店
        ACK_GEMTOKEN=524,//浴火晶核
        ACK_GEMREWARD=525,//返回恶魔半身像

		/// <summary>
		/// Sits at 600, apart from the ACK_ ids.
		/// </summary>
		INFO_CLIENT_MESSAGE_BOX = 600,		

		/// <summary>
		/// Far above the other ids; MAX is exactly one more than this value.
		/// </summary>
		ACK_GET_GEM_STATUS = 2101,

		/// <summary>
		/// MAX is one past the highest id, so a table indexed by MsgId needs 2102 slots, most of
		/// them unused.
		/// </summary>
		MAX = 2102,
        #endregion
    }
}
