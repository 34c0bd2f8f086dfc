/*
 * Holds a head portrait's sprite, name label, boss marker and card data for one card entry.
 */
using UnityEngine;
using Client.Data;

namespace UI
{
  public class HeadCls : MonoBehaviour
  {
      /// <summary>
      /// 头像image
      /// </summary>
      public UISprite mHeadSprite;
      /// <summary>
      /// boss标记图片
      /// </summary>
      public GameObject mBossTag;
      /// <summary>
      /// 选中武将名字label
      /// </summary>
      public UILabel mNameLbl;
      /// <summary>
      /// 卡牌数据
      /// </summary>
      public CardTableData mCardData;

      /// <summary>
      /// Fills the widget fields by searching children by name and overwrites any Inspector values,
      /// so call it before reading them; cardData is stored as given.
      /// </summary>
      public void Init(CardTableData cardData)
      {
          mHeadSprite = PanelTools.FindChild(gameObject, "HeadTexture").GetComponent<UISprite>();
          mNameLbl = PanelTools.FindChild(gameObject, "HeadTexture").GetComponent<UILabel>();
          mBossTag = PanelTools.FindChild(gameObject, "BossTag");
          mCardData = cardData;
      }

      public void destroy ()
      {
      }
  }
}
