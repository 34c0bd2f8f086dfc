/*
 * Shows the detail popup for one unlockable system. Initimp finds the icon and the name,
 * description and level labels under Root, hides the panel and stores the HeiDi object as
 * m_clostBtn. OnCloseBtnClick only hides the panel. UpdateUi writes a SystemUnlockData record's
 * name, description, level text and icon into those widgets.
 */
using UnityEngine;
using System.Collections.Generic;
namespace UI
{
    public class UiOpenSystemPanel : PanelBase
    {
        const PanelID id = PanelID.OpenSystemPanel;
        UITexture systemIcon;
        UILabel systemName;
        UILabel systemDesc;
        UILabel systemNeedLevel;


        public override PanelID GetPanelID()
        {
            return id;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }
       
        protected override void Initimp(List<GameObject> prefabs)
        {
            systemIcon = PanelTools.Find<UITexture>(Root, "TuBiao");
            systemName = PanelTools.Find<UILabel>(Root, "Name");
            systemDesc = PanelTools.Find<UILabel>(Root, "MiaoShu1");
            systemNeedLevel = PanelTools.Find<UILabel>(Root, "MiaoShu");
            // The panel starts hidden. TuiSongItem switches it in before calling UpdateUi.
            SetVisible(false);
            m_clostBtn = PanelTools.Find(Root, "HeiDi");
        }
        protected override void OnCloseBtnClick(GameObject go)
        {
            SetVisible(false);
        }
        protected override void onShow()
        {
            base.onShow();
        }

        /// <summary>
        /// Must run after Initimp, since it writes to the widgets found there. The level line uses
        /// Name455 as a format string with NeedLevel.
        /// </summary>
        public void UpdateUi(SystemUnlockData data)
        {
            systemName.text = data.Note;
            systemDesc.text = data.PushDesc;
            systemNeedLevel.text = string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name455), data.NeedLevel);
            systemIcon.mainTexture = Resources.Load<Texture>("UiTexUseCode/Word/" + data.PushIcon);
        }
    }
}
