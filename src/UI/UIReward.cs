/*
 * Shows a card's like-point change with a rolling number, a coin text, the card's head texture and
 * a grid of reward items taken from GameData.Ins.RewardItemId. The rewards are shown in two
 * passes. A normal show lists every item whose id is not 1000. A left click handled in update then
 * hides the panel; if the list contains id 1000, it sets a flag, replaces the coin text and makes
 * the panel visible again. With the flag set, onShow lists only the id-1000 items and then clears
 * both the reward list and the flag. Item objects from the previous show are destroyed each time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UI {
    /// <summary>
    ///爱情奖励输出界面
    /// </summary>
    public class UIReward : PanelBase {
        public UILabel LikeNum;

        public UILabel CoinNum;

        public UITexture HeadTexture;

        public GameObject ItemPrefab;

        public UIGrid grid;
        private List<GameObject> GoArr;
        private bool showLoveReward = false;
        //自己的ID
        private const PanelID id = PanelID.LoveRewardPanel;

        public override string GetResPath() {
            return "UILoveReward.prefab";
        }

        public override PanelID GetPanelID() {
            return PanelID.LoveRewardPanel;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            GoArr = new List<GameObject>();
            // Index 1 of the prefab list is used as the item template, so Initimp requires at
            // least two prefabs.
            ItemPrefab = prefabs[1];
            LikeNum = PanelTools.FindChild(this.Root, "LPLabel").GetComponent<UILabel>();
            CoinNum = PanelTools.FindChild(this.Root, "CoinLabel").GetComponent<UILabel>();
            HeadTexture = PanelTools.FindChild(this.Root, "headTexture").GetComponent<UITexture>();
            grid = PanelTools.FindChild(Root, "Grid").GetComponent<UIGrid>();
            SetVisible(false);
        }
        public override void update() {
            // Any left mouse press dismisses the panel. The loop then decides whether a second
            // pass is needed, and each id-1000 entry also overwrites LoveCoinNum with the Name338
            // string.
            if(Input.GetMouseButtonDown(0)){
                SetVisible(false);
                for (int i= 0; i < GameData.Ins.RewardItemId.Count; i++)
                {
                    if (GameData.Ins.RewardItemId[i].item.Id == 1000)
                    {
                        showLoveReward = true;
                        GameData.Ins.LoveCoinNum = Singleton<StringManager>.me.GetById(StringIndex.Name338);
                    }
                }
                if (showLoveReward)
                {
                    SetVisible(true);
                    
                }
                else
                {
                    SetVisible(false);
                }
            }
        }
        protected override void onShow()
        {
            base.onShow();
            if (this.LikeNum.gameObject.GetComponent<NumberRolling>() == null)
            {
                this.LikeNum.gameObject.AddComponent<NumberRolling>();
                // The NumberRolling component is added on the first show and reused after that;
                // both branches make the same call. For example, with Lp 120 and LoveLikeNum 20,
                // it receives 120 and 100 with a duration of 2.0.
                this.LikeNum.gameObject.GetComponent<NumberRolling>().ItweenValueTo(this.LikeNum.gameObject, Singleton<Client.Data.UserData>.me.player.Cards[GameData.Ins.CardId].Lp, Singleton<Client.Data.UserData>.me.player.Cards[GameData.Ins.CardId].Lp - GameData.Ins.LoveLikeNum, 2.0f, null);
            }
            else
            {
                this.LikeNum.gameObject.GetComponent<NumberRolling>().ItweenValueTo(this.LikeNum.gameObject, Singleton<Client.Data.UserData>.me.player.Cards[GameData.Ins.CardId].Lp, Singleton<Client.Data.UserData>.me.player.Cards[GameData.Ins.CardId].Lp - GameData.Ins.LoveLikeNum, 2.0f,null);
            }
            CoinNum.text = GameData.Ins.LoveCoinNum;
            CardTableData cardTable = Singleton<Table<CardTableData>>.me.GetById(GameData.Ins.LoveCardId);
            // The texture path is "Cards/" plus an icon name built from the card table id and its
            // Card2DFigure field.
            HeadTexture.mainTexture = Resources.Load("Cards/" + Singleton<Client.Data.UiCardData>.me.GetCardIconName(cardTable.Id, cardTable.Card2DFigure), typeof(Texture2D)) as Texture2D;
            // Items from the previous show are destroyed before the grid is refilled, so repeated
            // shows do not stack entries.
            for (int i = 0; i < GoArr.Count; i++)
            {
                Object.Destroy(GoArr[i]);
            }
            GoArr.Clear();
            if (showLoveReward)
            {
                
                for (int i = 0; i < GameData.Ins.RewardItemId.Count; i++)
                {
                    if (GameData.Ins.RewardItemId[i].item.Id == 1000)
                    {
                        GameObject go = NGUITools.AddChild(grid.gameObject, ItemPrefab);
                        GoArr.Add(go);
                        go.name = "reward" + i;
                        go.GetComponent<BagItem>().InitShow(GameData.Ins.RewardItemId[i], true, BagItem.BagItemPanelType.Default);
                    }
                }
                grid.repositionNow = true;
                // Clearing the list and the flag ends the sequence: on the next click update finds
                // no id-1000 entry, and the panel stays hidden.
                GameData.Ins.RewardItemId.Clear();
                showLoveReward = false;
            }
            else
            {
                // The first pass leaves the list intact, so update can still find any id-1000
                // entries for the second pass.
                for (int i = 0; i < GameData.Ins.RewardItemId.Count; i++)
                {
                    if (GameData.Ins.RewardItemId[i].item.Id!=1000)
                    {
                        GameObject go = NGUITools.AddChild(grid.gameObject, ItemPrefab);
                        GoArr.Add(go);
                        go.name = "reward" + i;
                        go.GetComponent<BagItem>().InitShow(GameData.Ins.RewardItemId[i], true, BagItem.BagItemPanelType.Default);
                    }
                }
                grid.repositionNow = true;
            }
        }
    }
}
