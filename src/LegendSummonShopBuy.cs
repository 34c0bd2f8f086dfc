/*
 * Lets the player pick a purchase quantity and buys the matching product. Steps of 1 cover 1 to
 * 10, and steps of 10 cover 10 to 100. Every change of addCounts refreshes the price by scanning
 * the cached cash-product table, and cost repeats that scan to pass the found product to the VIP
 * payment call. init must run before the buttons are used, since it wires them for the chosen
 * step.
 */
using UnityEngine;
using System.Collections.Generic;
using UI;
using Client.Data;
using DataMgr;

public class LegendSummonShopBuy : UiCommon
{
    public UILabel summonNum;
    public UILabel addNum;
    public UILabel priceNum;
    public GameObject add1Btn;
    public GameObject add10Btn;
    public GameObject sub1Btn;
    public GameObject sub10Btn;
    public GameObject buy;
    public GameObject close;

    private List<CashProductData> cashProductData;
    bool _init;
    private int addCounts = 1;

    public void init(int _counts=1)
    {
        // Only 1 and 10 select a button pair below; any other value leaves all four step buttons
        // with no click handler and their active state unchanged.
        addCounts = _counts;
        addNum.text = string.Empty+addCounts;
        updatePriceText();
        UIEventListener.Get(add1Btn).onClick = null;
        UIEventListener.Get(add10Btn).onClick = null;
        UIEventListener.Get(sub1Btn).onClick = null;
        UIEventListener.Get(sub10Btn).onClick = null;
        UIEventListener.Get(buy).onClick = cost;
        UIEventListener.Get(close).onClick = this.onClose;
        if (addCounts == 1)
        {
            add10Btn.SetActive(false);
            sub10Btn.SetActive(false);
            add1Btn.SetActive(true);
            sub1Btn.SetActive(true);
            UIEventListener.Get(add1Btn).onClick = this.add1;
            UIEventListener.Get(sub1Btn).onClick = this.sub1;
        }
        else if (addCounts == 10)
        {
            add1Btn.SetActive(false);
            sub1Btn.SetActive(false);
            add10Btn.SetActive(true);
            sub10Btn.SetActive(true);
            UIEventListener.Get(add10Btn).onClick = this.add10;
            UIEventListener.Get(sub10Btn).onClick = this.sub10;
        }
    }

    /// <summary>
    /// Loads the product table on the first call only; later calls return the cached list.
    /// </summary>
    private List<CashProductData> getCashProductData()
    {
        if (!_init)
        {
            cashProductData = Singleton<Table<CashProductData>>.me.GetAllDataList();
            _init = true;
        }
        return cashProductData;
    }

    private void updatePriceText()
    {
        cashProductData = getCashProductData();
        for (int i = 0; i < cashProductData.Count; i++)
        {
            // A product matches when its TitleID contains "TurnTable" and ItemNum1 equals the
            // quantity. The first match wins, and with no match the label keeps its old price. The
            // && keeps int.Parse from running on other products' ItemNum1.
            if (cashProductData[i].TitleID.Contains("TurnTable") && int.Parse(cashProductData[i].ItemNum1) == addCounts)
            {
                priceNum.text = "#" + cashProductData[i].Price;
                break;
            }
        }
    }

    public void cost(GameObject go)
    {
        cashProductData = getCashProductData();
        for (int i = 0; i < cashProductData.Count; i++)
        {
            if (cashProductData[i].TitleID.Contains("TurnTable") && int.Parse(cashProductData[i].ItemNum1) == addCounts)
            {
                DataManager.getVipData().PayForProduct(cashProductData[i]);
                break;
            }
        }
    }

    public void onClose(GameObject go)
    {
        this.gameObject.SetActive(false);
    }
    public void add1(GameObject go)
    {
        addCounts++;
        addCounts = addCounts > 10 ? 10 : addCounts;
        addNum.text = string.Empty + addCounts;
        updatePriceText();
    }
    public void add10(GameObject go)
    {
        addCounts=addCounts+10;
        // Example: 95 plus 10 gives 105, capped to 100.
        addCounts = addCounts > 100 ? 100 : addCounts;
        addNum.text = string.Empty + addCounts;
        updatePriceText();
    }

    public void sub1(GameObject go)
    {
        addCounts--;
        addCounts = addCounts <1 ? 1 : addCounts;
        addNum.text = string.Empty + addCounts;
        updatePriceText();
    }
    public void sub10(GameObject go)
    {
        addCounts = addCounts-10;
        // The lower bound is 10 in this mode; e.g. 15 minus 10 gives 5, raised to 10.
        addCounts = addCounts <10 ? 10 : addCounts;
        addNum.text = string.Empty + addCounts;
        updatePriceText();
    }
}
