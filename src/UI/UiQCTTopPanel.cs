/*
 * Shows the tower ranking list. onShow copies the non-null entries from the shared QCT top data
 * and sorts them with Utils.CompareByTowerTopData. It then creates one TowerTopItem per entry
 * under the grid, with the rank equal to the sorted position plus one. It also finds the player's
 * own rank by Pid for the footer label, and turns dragging off when there are three rows or fewer.
 * Rows are removed only in OnCloseBtnClick, so the grid is expected to be empty each time onShow
 * runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Common;
using Client.Data;
using Net.Data;

namespace UI
{
    public class UiQCTTopPanel : PanelBase
    {
        UIScrollView view;
        UIGrid grid;
        UIDragScrollView dragView;
        GameObject itemPre;
        const PanelID id = PanelID.QCTTop;
        UILabel lblMyRank;
        public UiQCTTopPanel()
            : base()
        {
            
        }
        public override PanelID GetPanelID()
        {
            return PanelID.QCTTop;
        }

        public override string GetResPath()
        {
            return string.Empty;
        }

        protected override void Initimp(List<GameObject> prefabs)
        {
            // The row prefab is the second entry of the prefab list passed in.
            itemPre = prefabs[1];
            view = PanelTools.Find<UIScrollView>(Root, "ScrollViewBody/ScrollView");
            grid = PanelTools.Find<UIGrid>(Root, "ScrollViewBody/ScrollView/Grid");
            dragView = PanelTools.Find<UIDragScrollView>(Root, "ScrollViewBody");
            this.m_clostBtn = PanelTools.Find(Root, "ButtonClose");
            lblMyRank = PanelTools.Find<UILabel>(Root, "MingCiMe/ZhanLi");
            SetVisible(false);
        }

        protected override void OnCloseBtnClick(GameObject go)
        {
            if (grid.transform.childCount > 0)
            {
                // Object.Destroy takes effect at the end of the frame, so childCount and the child
                // indexes stay stable while this loop runs.
                for (int i = 0; i < grid.transform.childCount; i++)
                {
                    GameObject.Destroy(grid.transform.GetChild(i).gameObject);
                }
            }
            SetVisible(false);
        }

        protected override void onShow()
        {
            base.onShow();
            Singleton<GameUIManager>.me.SetUIPanelDepth(view.gameObject);
            // Null slots in topData are dropped before sorting, so ranks count only filled
            // entries.
            List<Net.Data.TowerTopData> userDatas = new List<Net.Data.TowerTopData>();
            for (int i = 0; i < DataMgr.DataManager.getQCTdata().topData.Length; i++)
            {
                if (DataMgr.DataManager.getQCTdata().topData[i] != null)
                {
                    userDatas.Add(DataMgr.DataManager.getQCTdata().topData[i]);
                }
            }

            userDatas.Sort(Utils.CompareByTowerTopData);
            int myrank = 0;
            int cot = userDatas.Count;
            for (int i = 0; i < cot; i++)
            {
                if (userDatas[i] != null)
                {
                    GameObject item = PanelTools.AddChild(grid.gameObject, itemPre);
                    TowerTopItem infoitem = new TowerTopItem();
                    infoitem.Init(item);
                    infoitem.UpdateShow(userDatas[i], i + 1);
                    // With three rows or fewer, dragging is disabled on each row here and on the
                    // body further down.
                    if (cot <= 3)
                    {
                        item.GetComponent<UIDragScrollView>().enabled = false;
                    }

                    if (userDatas[i].Pid == Singleton<UserData>.me.player.User.Pid)
                    {

                        myrank = i + 1;
                    }
                }
            }
            // myrank stays 0 when the player's Pid is not in the list. That selects the Name877
            // text instead of the formatted rank.
            lblMyRank.text = myrank == 0 ? Singleton<StringManager>.me.GetById(StringIndex.Name877) : string.Format(Singleton<StringManager>.me.GetById(StringIndex.Name1041), myrank);
            view.ResetPosition();
            grid.Reposition();
            if (cot <= 3)
            {
                dragView.enabled = false;
            }
            else
            {
                dragView.enabled = true;
            }
        }
    }

  /// <summary>
  /// Fills one ranking row. Init must run before UpdateShow, because UpdateShow uses the widgets
  /// that Init finds.
  /// </summary>
  public  class TowerTopItem
    {
      UISprite numge;
      UISprite numshi;
      UISprite num;
      UISprite icon;
      UISprite kuang;
      UILabel name;
      UILabel labourName;
      UILabel fp;
      UILabel jifen;
      UILabel star;

      GameObject numPar;

      public TowerTopItem()
      {
          
      }

      public void Init(GameObject obj)
      {
          numPar = PanelTools.Find(obj, "MingCi/GameObject");
          num = PanelTools.Find<UISprite>(obj, "MingCi/Num2");
          numshi = PanelTools.Find<UISprite>(obj, "MingCi/GameObject/Num");
          numge = PanelTools.Find<UISprite>(obj, "MingCi/GameObject/Num1");
          icon = PanelTools.Find<UISprite>(obj, "TouXiangXinXi/TouXiang");
          kuang = PanelTools.Find<UISprite>(obj, "TouXiangXinXi/TouXiangKuang");
          name = PanelTools.Find<UILabel>(obj, "TouXiangXinXi/MingZi");
          labourName = PanelTools.Find<UILabel>(obj, "TouXiangXinXi/GongHui");
          fp = PanelTools.Find<UILabel>(obj, "TouXiangXinXi/ZhanDouLi/ZhanLi");
          jifen = PanelTools.Find<UILabel>(obj, "XinXi/JiFen");
          star = PanelTools.Find<UILabel>(obj, "XinXi/XingShu");
           
      }

      public void UpdateShow(Net.Data.TowerTopData data, int index)
      {
          // Ranks 1 to 3 use one sprite, such as num/03. Higher ranks use two digit sprites, so
          // rank 27 shows num/num_2 for the tens and num/num_7 for the units.
          if (index <= 3)
          {
              num.gameObject.SetActive(true);
              numPar.SetActive(false);
              num.spriteName = "num/0" + index;
          }
          else
          {
              num.gameObject.SetActive(false);
              numPar.SetActive(true);
              numge.spriteName = "num/num_" + index % 10;
              numshi.spriteName = "num/num_" + index / 10;
          }
          labourName.text = data.LabourName;
          jifen.text = data.Progress.ToString();
          fp.text = UserData.getPowerStr(data.FP);

          // A Head of 10000000 or more is reduced modulo 10000000 before the card lookup, so
          // 10000123 looks up card 123. Smaller values are used as they are.
          if (data.Head / 10000000 > 0)
          {
              CardTableData cardata = Singleton<Table<CardTableData>>.me.GetById(data.Head % 10000000);
              ParameterDef.SetHeadAtlasAndIcon(icon, Singleton<Client.Data.UiCardData>.me.GetCardIconName(cardata.Id, cardata.Card2DFigure));
          }
          else
          {
              CardTableData cardata = Singleton<Table<CardTableData>>.me.GetById(data.Head);
              ParameterDef.SetHeadAtlasAndIcon(icon, Singleton<Client.Data.UiCardData>.me.GetCardIconName(cardata.Id, cardata.Card2DFigure));
          }
          // The frame number is appended to the sprite name, so a Frame of 2 gives Team/Frame1002.
          kuang.spriteName = "Team/Frame100" + data.Frame;
          name.text = data.Nick;
          star.text = data.Star.ToString();
      }
    }
}
