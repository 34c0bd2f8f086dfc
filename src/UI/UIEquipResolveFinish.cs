/*
 * Result panel shown after a breakdown or a synthesis. UpdataUi fills the grid with an optional
 * coin cell and one cell per returned item, while HeChengUpdate shows a single equipment cell.
 * Both reset the grid and scroll first, then start UpdateGrid to lay the cells out a moment later.
 * Colliders on the cells and on the Bg/Bg1 backdrop are turned off for short result lists, and
 * always for the single synthesis result. The OK button hides the panel through the panel
 * switcher.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;
using Client.Data;
namespace UI
{
    public class UIEquipResolveFinish : PanelBase
    {
        private const PanelID id = PanelID.EquipResolveFinish;

        GameObject okBtn;//确定按钮

        UIGrid mGrid;

        public GameObject item;

        UIScrollView mScrollView;

        UILabel wenzi;
        public override string GetResPath()
        {
            return "UiEquipResolveFinish.prefab";
        }

        public override PanelID GetPanelID()
        {
            return id;
        }



        protected override void Initimp(List<GameObject> prefabs)
        {
            okBtn                   = PanelTools.FindChild(this.Root, "QueDingButton");
            UIEventListener.Get(okBtn).onClick              =OnOkBtnClick;

            mGrid = PanelTools.Find<UIGrid>(this.Root, "ScrollViewBody/ScrollView/Grid");
            mScrollView = PanelTools.Find<UIScrollView>(this.Root, "ScrollViewBody/ScrollView");
            wenzi = PanelTools.Find<UILabel>(this.Root, "Bg/WenZi");
            SetVisible(false);

            // Cell template, taken from the second prefab.
            item = prefabs[1];
        }
        public void UpdataUi(int coin, List<Net.Data.Item> items)
        {
			wenzi.text = StringManager.me.GetById (StringIndex.Name666);
			PanelTools.DestroyGameObject(mGrid.gameObject);
			Singleton<GameUIManager>.me.SetTopPanelDepth(mScrollView.gameObject);
			mGrid.Reposition ();
			mScrollView.ResetPosition ();
            // A zero coin amount adds no coin cell.
            if (coin != 0)
            {
				//显示奖励金币
                GameObject goItem = PanelTools.AddChild(mGrid.gameObject, this.item);
				Client.Data.Item disCoin = Utils.CreateClientItem (coin, 100002 ,StringManager.me.GetById(StringIndex.Name577),"JinBi01",10000,true);
                goItem.GetComponent<BagItem>().InitShow(disCoin, true, BagItem.BagItemPanelType.Default);

				// The threshold counts items only, so a coin cell plus three items, four cells in
				// all, still has its colliders off.
				if(items.Count <= 3)
				{
					goItem.GetComponent<BoxCollider>().enabled = false;
				}
            }
			for (int i = 0; i < items.Count; i++) {
				GameObject goItem = PanelTools.AddChild(mGrid.gameObject, this.item);
				Client.Data.Item cItem = new Client.Data.Item();
				cItem.ShowName = true;
				// Each cell shows the item's Changed value as its count.
				cItem.count = items[i].Changed;
				cItem.item = Table<ItemData>.me.GetById(items[i].Id);
				goItem.GetComponent<BagItem>().InitShow(cItem, true, BagItem.BagItemPanelType.Default);

				if(items.Count <= 3)
				{
					goItem.GetComponent<BoxCollider>().enabled = false;
				}
			}

			// Bg/Bg1's collider is set both ways because the panel is reused between calls.
			if (items.Count <= 3) 
			{
					PanelTools.Find<BoxCollider>(this.Root, "Bg/Bg1").enabled = false;
			}else{
				PanelTools.Find<BoxCollider>(this.Root, "Bg/Bg1").enabled = true;
			}
			// Layout is run again after a short wait so it includes the cells just added.
			Game.Ins.StartCoroutine (UpdateGrid ());
        }

		public void HeChengUpdate(Net.Data.Equip _item)
		{
			wenzi.text = StringManager.me.GetById (StringIndex.Name667);
			PanelTools.DestroyGameObject(mGrid.gameObject);
			Singleton<GameUIManager>.me.SetTopPanelDepth(mScrollView.gameObject);
			mGrid.Reposition ();
			mScrollView.ResetPosition ();
			
				GameObject goItem = PanelTools.AddChild(mGrid.gameObject, item);
				Client.Data.Item cItem = new Client.Data.Item();
				cItem.ShowName = true;
				cItem.item = Table<ItemData>.me.GetById(_item.EquipId);
				goItem.GetComponent<BagItem>().InitShow(cItem, true, BagItem.BagItemPanelType.Default);
			
						PanelTools.Find<BoxCollider>(this.Root, "Bg/Bg1").enabled = false;
			goItem.GetComponent<BoxCollider>().enabled = false;
			Game.Ins.StartCoroutine (UpdateGrid ());
		}

		/// <summary>
		/// Waits 0.01 seconds, then repositions the grid.
		/// </summary>
		IEnumerator UpdateGrid()
		{
			yield return new WaitForSeconds(0.01f);
			mGrid.Reposition ();
		}

        void OnOkBtnClick(GameObject go)
        {
            mGrid.Reposition();
            mScrollView.ResetPosition();
            Game.Ins.SwitchPanel(SwitchPanelType.SwitchHidePanel, PanelID.EquipResolveFinish, null, true);
        }
    }
}
