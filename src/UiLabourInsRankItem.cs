/*
 * Fills one ranking row from a DamageData entry and its one-based rank. The player id is looked up
 * in the labour member map for head icon, frame, nick and team level. The bar shows damage divided
 * by the maxDamage stored by the ranking panel. An id missing from the map only logs an error.
 */
using UnityEngine;
using Client.Data;
using Net.Data;
using Net;
using BattleClient;
using DataMgr;
using Client;
using UI;

public class UiLabourInsRankItem : MonoBehaviour
{
    public UISprite mIcon;
    public UISprite mKuang;
    public UILabel mName;
    public UILabel mLevel;
    public UISlider mDamage;
    public UILabel mDamageLab;

    public UISprite shuzhi;
    public GameObject shuangshu;
    public UISprite gewei;
    public UISprite shiwei;

    public void UpdateUi(DamageData data, int index)
    {
        if (Singleton<UserData>.me.player.Labour.Members.ContainsKey(data.Pid))
        {
            LabourMember mMember = Singleton<UserData>.me.player.Labour.Members[data.Pid];

            // HeadPort 1000 together with Sex 0 uses the fixed sprite name; every other pair goes
            // through GetHeadPort.
            if (mMember.HeadPort == 1000 && mMember.Sex == 0)
            {
                mIcon.spriteName = "C0000_nv";
            }
            else
            {
                ParameterDef.SetHeadAtlasAndIcon(mIcon, Singleton<UserData>.me.GetHeadPort(mMember.HeadPort));
            }

            mKuang.spriteName = Singleton<UserData>.me.GetFrameHead(mMember.Frame);
            mName.text = mMember.Nick;
            mLevel.text = "Lv." + mMember.TeamLevel;
            mDamage.value = (float)data.damage / (float)DataManager.getLabourData().maxDamage;
            mDamageLab.text = data.damage.ToString();
            shuzhi.gameObject.SetActive(false);
            shuangshu.SetActive(false);
            // Ranks from 10 upward use two digit sprites; for example, rank 12 gives units num_2
            // and tens num_1. Lower ranks use one sprite, so rank 7 gives num_7.
            if (index >= 10)
            {
                shuangshu.SetActive(true);
                gewei.spriteName = "num/num_" + index % 10;
                shiwei.spriteName = "num/num_" + index / 10;

            }
            else
            {
                shuzhi.gameObject.SetActive(true);
                shuzhi.spriteName = "num/num_" + index;
            }

        }
        else { Debuger.LogError("Don't have this LabourMember" + data.Pid); }
    }
}
