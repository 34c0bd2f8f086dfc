/*
 * Fills one shop entry from a ProductData. UpdateUi stores the data, sets the icon, name and price
 * text, and may toggle a mask. RefreshUi rebuilds the description from the stored m_data, so
 * UpdateUi must run before it.
 */
using UnityEngine;

public class ProductItem : MonoBehaviour
{
    public UISprite pIcon;
    public UILabel pName;
    public UILabel pRMB;
    public UILabel pDesc;
    public GameObject pMask;

    public ProductData m_data;
    public UITexture effectTex;
    public UITexture effectTex1;

    public void UpdateUi(ProductData productData)
    {
        m_data = productData;
        pIcon.spriteName = productData.ProductIcon;
        pName.text = productData.ProductName;
        pRMB.text = productData.Price + StringManager.me.GetById(StringIndex.Name266);

        // The mask changes only when the payment flow came from the sign panel. It then covers
        // every product except the one whose Id equals payTypeFromSign; otherwise the mask keeps
        // its earlier state.
        if(DataMgr.DataManager.getVipData().payFrom == PayFropPanel.SignPanel)
        {
            bool Mask = productData.Id != DataMgr.DataManager.getVipData().payTypeFromSign;
            pMask.SetActive(Mask);
        }
    }

    public void RefreshUi()
    {
        // Month-card products return early with a day count formatted into a string. Type 6 uses
        // 270 with Name1467, types 1 and 3 use 200 and 600 with Name880, and any other month-card
        // type formats 0.
        if (ParameterDef.IsMonthCardByBuyProduct(m_data))
        {
            int day = 0;
            if (m_data.ProductType == 6)
            {
                day = 270; 
                pDesc.text = string.Format(StringManager.me.GetById(StringIndex.Name1467), day);
            }
            else
            {
                if (m_data.ProductType == 1)
                {
                    day = 200;
                }
                else if (m_data.ProductType == 3)
                {
                    day = 600;
                }
                pDesc.text = string.Format(StringManager.me.GetById(StringIndex.Name880), day);
            }
            return;
        }
		// A product already in the player's Product map shows the PlusDiamond text, which is
		// blanked when PlusDiamond is 0. A product not in the map shows the FirstDiamond text
		// instead.
		if (Singleton<Client.Data.UserData>.me.player.Product.ContainsKey(m_data.Id))
        {
			pDesc.text = StringManager.me.GetById(StringIndex.Name267) + m_data.PlusDiamond + StringManager.me.GetById(StringIndex.Name268);
            if (m_data.PlusDiamond == 0)
            {
                pDesc.text = string.Empty;
            }
        }
        else
        {
            pDesc.text = StringManager.me.GetById(StringIndex.Name269) + m_data.FirstDiamond + StringManager.me.GetById(StringIndex.Name268);
        }
        
    }
}
