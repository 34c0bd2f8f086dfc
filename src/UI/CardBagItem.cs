/*
 * Drives one required-item slot of the quality upgrade view. The constructor binds the icon and
 * count label under the given object. Update(pos) reads needItems[pos] from the UiCardData
 * singleton's qualityArea and hides the slot when that entry is null; otherwise it sets the icon
 * and an owned/needed count.
 */
using Client.Data;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 用于显示卡牌培养界面 道具进阶所需道具的item
    /// </summary>
    class CardBagItem
    {
        UISprite lpIcon;
        UILabel lbItemNum;
        /// <summary>
        /// 升级所需道具的需求个数
        /// </summary>
        UILabel lbCondition;
        private GameObject m_thisGo;
        public CardBagItem(GameObject go)
        {
            m_thisGo = go;
            lpIcon = PanelTools.Find<UISprite>(go, "ItemIcon");
            lbItemNum = PanelTools.Find<UILabel>(go, "Label");
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="pos"></param>
        public  void Update(int pos)
        {
            if (Singleton<UiCardData>.me.qualityArea.needItems[pos] != null)
            {
                m_thisGo.SetActive(true);
                ParameterDef.SetItemAtlasAndIcon(lpIcon, Singleton<UiCardData>.me.qualityArea.needItems[pos].item.item.Icon);

                // The count is red when fewer are owned than needed and white otherwise; for
                // example, 3 owned of 5 shows 3/5 in red.
                if (Singleton<UiCardData>.me.qualityArea.needItems[pos].count < Singleton<UiCardData>.me.qualityArea.needItems[pos].needCount)
                {
                    lbItemNum.color = new Color(0.81f, 0.22f, 0.16f);
                }
                else
                { 
                    lbItemNum.color = new Color(1, 1, 1);
                }
                lbItemNum.text = Singleton<UiCardData>.me.qualityArea.needItems[pos].count.ToString() + "/" + Singleton<UiCardData>.me.qualityArea.needItems[pos].needCount.ToString();
            }            
            else
            { 
                m_thisGo.SetActive(false);
            }
        }
    }
}
