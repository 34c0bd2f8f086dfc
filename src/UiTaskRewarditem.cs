/*
 * Fills one reward cell. It shows "X" and the count, a fragment marker for equipment-piece items,
 * an icon from the head or item atlas depending on IsCard, and a quality frame and background. The
 * icon is then forced to 50 by 50.
 */
using UnityEngine;

public class UiTaskRewarditem : UiCommon
{
    public UISprite mSprite;
    public UILabel NumLbl;
    public GameObject suiPian;
    public UISprite kuang;
    public UISprite Di;

    public void UpdateUi(Client.Data.Item item, int num, bool isTeamExp = false)
	{
        NumLbl.text = "X" + num.ToString();
        suiPian.SetActive(item.item.ItemType == (int)Client.Data.ENUM_ITEMTYPE.EquipPicec ? true : false);

        if (item.IsCard)
        {
            ParameterDef.SetHeadAtlasAndIcon(mSprite, item.item.Icon);
            kuang.spriteName = CardUtils.getQualityBoxName(item.item.Quality);
        }
        else
        {
            ParameterDef.SetItemAtlasAndIcon(mSprite, item.item.Icon, false);
            kuang.spriteName = CardUtils.getQualityBoxName(item.item.Quality);
        }

        // Quality is 1-based here: Quality 1 uses m_BgQuality[0].
        Di.spriteName = GameData.m_BgQuality[item.item.Quality - 1];

        // The size is set after the atlas and icon calls, so it overrides whatever size they
        // leave.
        mSprite.width = 50;
        mSprite.height = 50;
    }
	
}
