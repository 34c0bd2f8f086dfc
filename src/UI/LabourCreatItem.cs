/*
 * Shows one guild entry in the join list or the search result. Init must run first, because it
 * finds every child widget under "ShenQingXinXi" and stores it in the private fields. UpdateUI
 * then fills those widgets from a LabourListItem and, based on Sign, shows either the apply button
 * or the "already applied" marker.
 */
using UnityEngine;
using Common;
using Net.Data;
using Client.Data;
namespace UI
{
    public class LabourCreatItem : UiCommon
    {
       private UISprite IconSp;
       private UILabel Name;
       private UILabel LvLimit;
       public UIButton ApplyBtn;
       private GameObject pHadShen;
        public int id;
        public int require;
       private UILabel GongHuiRenShu;
       private UILabel nLvel;     

       /// <summary>
       /// The paths are relative to this item's own GameObject, so each instance binds to its own
       /// child widgets.
       /// </summary>
       public override void Init()
       {
           base.Init();
           IconSp = PanelTools.Find<UISprite>(gameObject, "ShenQingXinXi/TouXiang/TuPian");
            Name = PanelTools.Find<UILabel>(gameObject, "ShenQingXinXi/TouXiang/MingZi");
            LvLimit = PanelTools.Find<UILabel>(gameObject, "ShenQingXinXi/DengJiYaoQiu");
            ApplyBtn = PanelTools.Find<UIButton>(gameObject, "ShenQingXinXi/JiaRu");
            pHadShen = PanelTools.Find(gameObject, "ShenQingXinXi/YiShenQing");
            GongHuiRenShu = PanelTools.Find<UILabel>(gameObject, "ShenQingXinXi/GongHuiRenShu");
            nLvel = PanelTools.Find<UILabel>(gameObject, "ShenQingXinXi/LabourLv");
       }

        public void UpdateUI(LabourListItem data)
       {
            // The icon number is appended by string concatenation, not zero-padding. Icon 0 gives
            // "icon/icon0001", but Icon 9 gives "icon/icon00010".
            IconSp.spriteName = "icon/icon000" + (data.Icon + 1);
            Name.text = data.Name;
            LvLimit.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name19), data.Lvllimit);
            // Shows current members over the member cap, for example "12/30".
            GongHuiRenShu.text = data.Members + "/" + data.MaxLimit;
            nLvel.text = "Lv." + data.Level;
            // When Sign is 1 the entry is treated as already applied, so the apply button is
            // replaced by the marker. Any other value shows the button.
            if (data.Sign == 1)
            {
                ApplyBtn.gameObject.SetActive(false);
                pHadShen.gameObject.SetActive(true);
               
            }
            else
            {
                ApplyBtn.gameObject.SetActive(true);
                pHadShen.SetActive(false);
            }

       }
    }
}
