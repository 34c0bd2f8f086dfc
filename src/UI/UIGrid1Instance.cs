using System.Collections.Generic;
using Client.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The line-up of a stage of the adventure (GridType.InstanceGrid): the stage's recommended
    /// cards are marked, the last line-up is restored, and the tutorial steps of the first
    /// stages point at its tabs, cards and battle button.
    /// </summary>
    public class UIGrid1Instance : UIGridLineup
    {
        /// <summary>The spirit tab (the guide opens it).</summary>
        public GameObject m_godTab;

        /// <summary>The button that goes on to the battle (the guide points at it).</summary>
        public GameObject m_close_Btn;

        public UIGrid1Instance()
            : base(PanelID.GridInstancePanel, true, PlayerPreName.GridInstancePutongLast, PlayerPreName.GridInstancePutongLast1)
        {
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            base.Initimp(prefabs);
            m_godTab = mBtnList[1].gameObject;
            m_close_Btn = m_BtnNext;
        }

        protected override void onShow()
        {
            base.onShow();
            updateGuide();
        }

        /// <summary>A tab picked: the tutorial's next step on this screen (the spirit tab's: a divine beast) is asked.</summary>
        public override void OnTabClick(GameObject go)
        {
            base.OnTabClick(go);
            updateGuide();
        }

        /// <summary>The card cell of the list that holds cardId (the guide points at it).</summary>
        public GameObject GetGuideItem(int cardId)
        {
            return getCreateObj(cardId);
        }

        /// <summary>The guide's click on a card of the list: it goes into the line-up and the guide goes on.</summary>
        public void GuideClickGridCard(GameObject go)
        {
            go.GetComponent<UIGrid1Item>().OnClickCard(go);
            updateGuide();
        }

        /// <summary>Starts the tutorial step of this screen that is due, if one is.</summary>
        public void updateGuide()
        {
            GuideManager guide = Singleton<GuideManager>.me;
            if (guide.StartGuide(GuideType.GridSelectCard1) || guide.StartGuide(GuideType.GridSelectCard2) || guide.StartGuide(GuideType.GridStartBattle)
                || guide.StartGuide(GuideType.GridStartBattle2) || guide.StartGuide(GuideType.GridStartBattle3) || guide.StartGuide(GuideType.GridStartBattle4Next)
                || guide.StartGuide(GuideType.GridSelectCard3) || guide.StartGuide(GuideType.GridStartBattle5) || guide.StartGuide(GuideType.Instance6_76)
                || guide.StartGuide(GuideType.GridInstanceSelectGodTab) || guide.StartGuide(GuideType.GridInstanceSelectGod))
            {
            }
        }
    }
}
