/// <summary>
/// Holds fixed Chinese UI strings as constants: character names, shop and exchange labels, enchant
/// and artifact decomposition prompts, aptitude breakthrough messages and a few composite-format
/// strings. Nothing here is computed, so every value is used exactly as written.
/// </summary>
public class TempTEXT
{
    public const string paojie = "炮姐";
    public const string nvdi = "女帝";
    public const string sanli = "三爷";
    public const string tuanzhang = "团长";
    public const string kuangsan = "时崎狂三";
    public const string baihuzi = "白胡船长";
    public const string bignzhang = "兵长";
    public const string jinmuyan = "金木研";
    public const string xieyan = "邪眼";
    public const string yihui = "不死鸟";
    public const string suolong = "索隆";
    public const string shanzhi = "黑足山治";


    public const string enhanceJIShuxing = "级属性";
    public const string expAdd = "经验 +";
    public const string jifenduihuan = "积分兑换";
    public const string shenqiduihuanb = "神器兑换";
    public const string jiangliyulan = "奖励预览";
    public const string shilianbideFuMo = "十连必得附魔精华";
    public const string shilianrongyaobi = "十连必得1000荣耀币";


    public const string fumoShop = "附魔积分商城";
    public const string shenqiShop = "神器兑换商城";
    public const string fuMotips = "附魔宝箱和附魔分解可以获得附魔积分";
    public const string shenpiTips = "神器宝箱和神器分解可以获得荣耀币";

    // title
    public const string shenqiqianghuadashi = "神器强化大师";
    public const string shenqishengxingdashi = "神器升星大师";

    

    
    //附魔弹窗title
    public const string fumobaoxiang = "附魔宝箱";
    public const string enchangtDao = "附魔道具";
    public const string jifendaojubuzu = "积分或道具不足";

    /// 神器分解弹窗
    public const string artifactBottomTips = "神器分解底部提示";
    public const string artifactBtName = "神器分解";
    public const string artifactBaoxiang = "神器宝箱";
    /// 神器碎片分解弹窗
    public const string artifacePieceBotton = "神器碎片低端提示";
    public const string artifactPiecGFenjie = "神器碎片分解";
    /// 没有神器
    public const string noArtifact = "无神器";
    public const string noArtifactPiect = "无神器碎片";
    /// 兑换界面的item
    public const string artifactItem = "神器分解";
    public const string artifactPiectItem = "神器碎片分解";
    public const string noAddArtrifactPiece = "未添加神器碎片，请添加碎片以分解";
    public const string noAddArtrifact = "未添加神器，请添加以分解";

    public const string currentNoAr = "当前位置无神器";

    /// <summary>
    /// Both skill labels end with a space, so text appended after them stays separated.
    /// </summary>
    public const string zhuliSkill = "[主力技能] ";
    public const string yuanzhuSkill = "[援助技能] ";

    /// <summary>
    /// Composite format string; {0} receives the amount of glory coins gained.
    /// </summary>
    public const string getGloryScore = "获得{0}荣耀币";

    /// <summary>
    /// Status messages numbered 1 to 11. The number is only part of each name; nothing indexes
    /// them.
    /// </summary>
    public const string Aptitude_text1 = "已达成";   
    public const string Aptitude_text2 = "未达成";
    public const string Aptitude_text3 = "可以进行资质突破";
    public const string Aptitude_text4 = "条件不足不能进行资质突破";
    public const string Aptitude_text5 = "已满级";
    public const string Aptitude_text6 = "未解锁";
    public const string Aptitude_text7 = "印记升级消耗";
    public const string Aptitude_text8 = "资质突破消耗";
    public const string Aptitude_text9 = "请将英雄星级提升至";
    public const string Aptitude_text10 = "矿石不足";
    public const string Aptitude_text11 = "所需物品不足";

    /// <summary>
    /// Needs six format arguments, {0} through {5}. The bracketed hex codes colour the text up to
    /// each closing [-] tag.
    /// </summary>
    public const string defeatedAndWonText = "{0}   [FFD164FF]{1}（战力{2}）[-]击败了[FFD164FF]{3}（战力{4}）[-]夺得了[FFFF00FF]{5}[-]";
    // "物品兑换" + "*兑换令"
    public const string duihuanling = "兑换令";
       
    public const string gemCoinTip = "当前占卜币不足";

}
