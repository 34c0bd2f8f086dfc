/*
 * A top bar that shows the player's coin, diamond and vigour totals. Start looks up the labels and
 * their tweeners by child path and wires press and click handlers. Update rewrites the labels
 * every frame from the player data. It replays the pop tweens when the main UI data raises
 * IfCoinSure or IfVigourSure, and shows the tips panel once the vigour box has been held for more
 * than half a second. The plus buttons open the coin exchange, vigour purchase or VIP panels, but
 * only when IsCanClick allows it.
 */
using UnityEngine;

using UI;

namespace UI
{
    public class TopMoney : MonoBehaviour 
    {

        private UILabel coinTxt;//X虫子货币
        private UILabel diamondTxt;//X魔术师钻石
        private UILabel vigourTxt;//X武士体力货币

        private UITweener _cointxt;
        private UITweener _vigourtxt;
        private UITweener _diamondtxt;

        private float mPressTime = 0f;
        private bool mPressState = false;

        void Start () 
        {
            coinTxt = PanelTools.Find<UILabel>(this.gameObject, "CoinSprite/ShuZi");
            diamondTxt = PanelTools.Find<UILabel>(this.gameObject, "DiamoadSprite/ShuZi");
            vigourTxt = PanelTools.Find<UILabel>(this.gameObject, "VigourSprite/BgSprite/Label");

            // The tweeners must be on the label objects themselves.
            _cointxt = coinTxt.GetComponent<UITweener>();
            _vigourtxt = vigourTxt.GetComponent<UITweener>();
            _diamondtxt = diamondTxt.GetComponent<UITweener>();

            // The vigour box uses press rather than click so that a long hold can bring up the
            // tips panel.
            UIEventListener.Get(PanelTools.Find(gameObject, "VigourSprite/BgSprite")).onPress = onPressHandle;



            UIEventListener.Get(PanelTools.Find(gameObject, "CoinSprite/JiaSprite")).onClick = ShowDiamondtoCoin;
            UIEventListener.Get(PanelTools.Find(gameObject, "VigourSprite/JiaSprite")).onClick = ShowDiamondtoVigour;
            UIEventListener.Get(PanelTools.Find(gameObject, "DiamoadSprite/JiaSprite")).onClick = ShowDiamondChongzhi;
    	}



    	void Update () 
        {
            coinTxt.text = Client.Data.UserData.me.player.Coin.ToString();
            diamondTxt.text = Client.Data.UserData.me.player.Diamond.ToString();
            vigourTxt.text = Client.Data.UserData.me.player.Vigour.Value.ToString() + "/" + Client.Data.UserData.me.player.Vigour.MaxValue ;

            if (DataMgr.DataManager.getUiMainData().IfCoinSure)
            {
                _cointxt.ResetToBeginning();
                _diamondtxt.ResetToBeginning();
                _cointxt.PlayForward();
                _diamondtxt.PlayForward();
                // The flag is cleared after replaying so that each request plays the tweens only
                // once.
                DataMgr.DataManager.getUiMainData().IfCoinSure = false;
            }
            if (DataMgr.DataManager.getUiMainData().IfVigourSure)
            {
                _vigourtxt.ResetToBeginning();
                _diamondtxt.ResetToBeginning();
                _vigourtxt.PlayForward();
                _diamondtxt.PlayForward();
                DataMgr.DataManager.getUiMainData().IfVigourSure = false;
            }
            // The visibility check stops the switch from repeating on every frame after the tips
            // panel is already shown.
            if(mPressState && (Time.time - mPressTime) > 0.5f && !PanelManage.me.getPanelById(PanelID.TipsPanel).IsVisible())
            {
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.TipsPanel, null, true);
            }
    	}
        #region



        void ShowDiamondChongzhi(GameObject go)
        {

            if (!IsCanClick())
                return;
            // With the wiring in Start, the clicked object is the plus sprite, so the VIP panel
            // opens in its details mode unless the name contains "Vip".
            PanelManage.me.GetPanel<UiVip>(PanelID.VipPanel).SetisInDetails(!go.name.Contains("Vip"));
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.VipPanel, null, true);
        }

        void ShowDiamondtoCoin(GameObject go)
        {
            if (!IsCanClick())
            {
                return;
            }
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchOnlyPanel, PanelID.ChangeToCoin, null, true);
        }
        void ShowDiamondtoVigour(GameObject go)
        { 
            if(!IsCanClick())
            {
                return;
            }
            // Once 20 vigour purchases are reached, a tip string is shown instead of the purchase
            // panel.
            if (Client.Data.UserData.me.player.Vigour.BuyTimes >= 20)
            {
                GameData.Ins.ShowTips(Singleton<StringManager>.me.GetById(StringIndex.Name274), 2);
                return;
            }
            else
            {
                GameData.Ins.ShowVigourPanel();
            }
        }
        #endregion

        private void onPressHandle(GameObject go, bool isPress)
        {
            mPressState = isPress;
            if (isPress)
            {
                // Records where the tips panel should appear, shifted 0.3 world units to the left
                // of the pressed box.
                GameData.Ins.MousePressPos = go.transform.position - new Vector3(0.3f,0,0);
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TipsPanel, null, true);
                // The press time is what Update compares against the 0.5 second hold threshold.
                mPressTime = Time.time;
            }
            else
            {
                // Releasing hides the tips panel and also clears mPressState, so Update stops
                // trying to show it.
                Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.TipsPanel, null, true);
            }

        }

        /// <summary>
        /// Blocks clicks only while the card panel is visible and its data marks clicks as
        /// disallowed; in every other case it returns true.
        /// </summary>
        private bool IsCanClick()
        {
            if (PanelManage.me.IsVisiblePanelById(PanelID.CardPanel))
            {
                if (!Client.Data.UiCardData.me.isCanClick)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
