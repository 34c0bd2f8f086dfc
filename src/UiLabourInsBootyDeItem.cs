/*
 * Draws one applicant row in the booty detail list. UpdateUI fills the frame, head, nickname and
 * level from the labour member with the given pid. It shows the allot button only when isHuiZhang
 * is set. A click raises FenPeiMsg with 0 and the stored pid.
 */
using Client;
using Client.Data;
using Common;
using DataMgr;
using Net.Data;
using UI;
using UnityEngine;

public class UiLabourInsBootyDeItem : MonoBehaviour
{
    public event ClickXiangQing FenPeiMsg;
    public UISprite mKuang;
    public UISprite mIcon;
    public UILabel mName;
    public UILabel mLevel;
    public GameObject fenpei;
    public int pid;
    public bool isCanFenPei;
  
    void Start()
    {
        // The handler is bound in Start, once per row instance.
        UIEventListener.Get(fenpei).onClick = OnFenpeiClick;
    }

    public void UpdateUI(int pid)
    {
        this.pid = pid;
        // If pid is not in Members, the visuals keep whatever the row already showed, but pid is
        // still stored for the click.
        if (Singleton<UserData>.me.player.Labour.Members.ContainsKey(pid))
        {
            LabourMember mlmem = Singleton<UserData>.me.player.Labour.Members[pid];
            mKuang.spriteName = Singleton<UserData>.me.GetFrameHead(mlmem.Frame);
            // HeadPort 1000 combined with Sex 0 uses a fixed sprite instead of the head lookup.
            if ( mlmem.HeadPort == 1000 && mlmem.Sex == 0)//女
            {
                mIcon.spriteName ="C0000_nv";
            }else{
                ParameterDef.SetHeadAtlasAndIcon(mIcon, Singleton<UserData>.me.GetHeadPort(mlmem.HeadPort));
            }
            mName.text = mlmem.Nick;
            mLevel.text = "Lv."+mlmem.TeamLevel;
        }
        if (DataManager.getLabourData().isHuiZhang)
        {
            fenpei.SetActive(true);
        }
        else
        {
            fenpei.SetActive(false);
        }
        
    }

  
    void OnFenpeiClick(GameObject go)
    {
        if (FenPeiMsg != null)
        {
            // The first argument is always 0; the receiver takes the loot slot from bootyData.
            FenPeiMsg(0,pid);
        }
    }
}
