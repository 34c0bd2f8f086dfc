/*
 * Tracks which equipment the player has picked for breakdown and keeps running totals of what that
 * breakdown would return. Equipment enters through AddItem, either one at a time or in bulk by
 * quality through SeletGreenResolve and SeletBlueResolve. It leaves through RemoveItem or
 * ClearItem, which subtract the same amounts AddItem added. FenJieFanHuan, Items and resolveID are
 * totals shared by all three lists, and equipmentSplit caches split-table rows per template so
 * RemoveItem can reverse them. Init must run before any other call, because every collection
 * except the id builder starts out null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UI;
namespace Client.Data
{
	public class FenJieBack
	{
		/// <summary>
		/// Sum of the amounts listed in each selected equip's own Items map for this item id;
		/// RemoveItem lowers it but never below zero.
		/// </summary>
		public int bideNum;
		/// <summary>
		/// Sum of split-table amounts whose probability field is exactly 10000, each scaled by the
		/// equip's ItemData.Value; RemoveItem lowers it with no floor.
		/// </summary>
		public int kenengNum;

	}

	/// <summary>
	/// 装备分解数据
	/// </summary>
	public class UIEquipResolveData
	{
		public ResolveFrom _from = ResolveFrom.card;
		public List<Equip> resolveEquipList;			//要分解的所有装备
		public List<Equip> greenEquip;				//要分解的绿色装备
		public List<Equip> blueEquip;					//要分解的篮色装备

		public Dictionary<int,FenJieBack> FenJieFanHuan;//这个不管有没有装备都要拿出所有装备分解出来 显示方便

		private Dictionary<int,EquipmentSplitData> equipmentSplit;//分解表

		/// <summary>
		/// Split-table amounts whose probability field is positive but not 10000 collect here
		/// instead of in FenJieFanHuan, keyed by item id and clamped at zero on removal.
		/// </summary>
		public Dictionary<int,int> Items;						//分解可以返还的物品

		/// <summary>
		/// Keyed by equip instance id, each value is that id prefixed with "-", so ResolveEquipId
		/// can join them by plain concatenation.
		/// </summary>
		public Dictionary<int,string> resolveID;				//分解的id

		private StringBuilder _equipId = new StringBuilder ();
		/// <summary>
		/// Written only by UpdateDio.
		/// </summary>
		public int dioNum;

		public void Init()
		{
			Items = new Dictionary<int, int> ();
			resolveEquipList = new List<Equip> ();
			greenEquip = new List<Equip> ();
			blueEquip = new List<Equip> ();
			FenJieFanHuan =  new Dictionary<int, FenJieBack>();
			equipmentSplit =  new Dictionary<int, EquipmentSplitData>();
			resolveID = new Dictionary<int, string> ();
		}
		//增加所有绿色装备
		public void SeletGreenResolve()
		{
			// Clearing first subtracts the previous green picks from the totals, so selecting
			// green twice does not count them twice.
			ClearItem (greenEquip);
			for (int i = 0; i < UiCardData.me.pChangeEquips.Count; i++) {
				if(UiCardData.me.pChangeEquips[i].EquipDatas.Quality == (int)EquipQuality.Green)
				{
					AddItem(greenEquip,UiCardData.me.pChangeEquips[i]);
				}
			}
		}

		public void ClearAllItem()
		{
			resolveID.Clear ();
			ClearItem(greenEquip);
			ClearItem(blueEquip);
			ClearItem (resolveEquipList);

		}
		public void SeletBlueResolve()
		{
			ClearItem (blueEquip);
			for (int i = 0; i < UiCardData.me.pChangeEquips.Count; i++) {
				if(UiCardData.me.pChangeEquips[i].EquipDatas.Quality == (int)EquipQuality.Blue)
				{
					AddItem(blueEquip,UiCardData.me.pChangeEquips[i]);
				}
			}
		}

		//第一步先回收物品
		public void AddItem(List<Equip> equips,Equip equip)
		{
			equips.Add (equip);

			//然后叠加可能会出来的物品
			EquipmentSplitData data = new EquipmentSplitData ();
			// Both the ItemData row and the split-table row are looked up by the template id times
			// ten, e.g. template 1203 uses 12030.
			int itemId = equip.EquipDatas.Id * 10;
			ItemData item = Table<ItemData>.me.GetById (itemId);
			// The split row is cached on first use; RemoveItem only reverses split amounts for
			// templates found in this cache.
			if (!equipmentSplit.ContainsKey (itemId)) 
			{
				data = Table<EquipmentSplitData>.me.GetById (itemId);
				equipmentSplit.Add(itemId,data);
				
			}
			else
			{
				data = equipmentSplit[itemId];
			}
			foreach(int dataItem in equip.equip.Items.Keys)
			{
				if(FenJieFanHuan.ContainsKey(dataItem))
				{
					FenJieFanHuan[dataItem].bideNum += equip.equip.Items [dataItem];
				}
				else
				{
					FenJieBack outData = new FenJieBack();
					outData.bideNum = equip.equip.Items [dataItem];
					FenJieFanHuan.Add(dataItem, outData);
				}
			}
			// A probability of exactly 10000 adds to kenengNum in FenJieFanHuan, any other
			// positive value adds to Items, and zero or below adds nothing. Each amount is Count
			// times item.Value, e.g. Item1Count 2 with Value 3 adds 6.
			if (data.Item1Prob > 0)
			{
				if(data.Item1Prob == 10000)
				{
					if(FenJieFanHuan.ContainsKey(data.Item1))
					{
						FenJieFanHuan[data.Item1].kenengNum += data.Item1Count * item.Value;
					}
					else
					{
						FenJieBack outData = new FenJieBack();
						outData.kenengNum =  data.Item1Count * item.Value;
						FenJieFanHuan.Add(data.Item1, outData);
					}
				}
				else
				{
					if(!Items.ContainsKey(data.Item1))
						Items.Add(data.Item1,item.Value * data.Item1Count);
					else
						Items[data.Item1] += item.Value * data.Item1Count;
				}
				
			}

			// The second output slot follows the same three-way split as the first.
			if (data.Item2Prob > 0)
			{
				if(data.Item2Prob == 10000)
				{
					if(FenJieFanHuan.ContainsKey(data.Item2))
					{
						FenJieFanHuan[data.Item2].kenengNum += data.Item2Count * item.Value;
					}
					else
					{
						FenJieBack outData = new FenJieBack();
						outData.kenengNum =  data.Item2Count * item.Value;
						FenJieFanHuan.Add(data.Item2, outData);
					}
				}
				else
				{
					if(!Items.ContainsKey(data.Item2))
						Items.Add(data.Item2,item.Value * data.Item2Count);
					else
						Items[data.Item2] += item.Value * data.Item2Count;
				}
				
			}

			//最后存储分解数据
			if (!resolveID.ContainsKey (equip.equip.Id)) 
			{
				resolveID.Add(equip.equip.Id,"-"+equip.equip.Id);
			}

		}
		/// <summary>
		/// 移除这个装备
		/// </summary>
		/// <param name="equips">列表</param>
		/// <param name="equip">装备</param>
		/// <param name="isremove">是否是在表中删除 false不删除，用于一次性删除 true 删除</param>
		public void RemoveItem(List<Equip> equips,Equip equip,bool isremove = true)
		{
			//然后叠加可能会出来的物品
			foreach(int dataItem in equip.equip.Items.Keys)//减去装备
			{
				// Own Items amounts come off bideNum, clamped at zero; item ids absent from
				// FenJieFanHuan are skipped.
				if(FenJieFanHuan.ContainsKey(dataItem))
				{
					FenJieFanHuan[dataItem].bideNum -= equip.equip.Items [dataItem];
					if(FenJieFanHuan[dataItem].bideNum <=0)
					{
						FenJieFanHuan[dataItem].bideNum =0;
					}
				}
			}
			EquipmentSplitData data = new EquipmentSplitData ();
			int itemId = equip.EquipDatas.Id * 10;
			ItemData item = Table<ItemData>.me.GetById (itemId);
			// With no cached split row for this template, nothing is subtracted from kenengNum or
			// Items.
			if (equipmentSplit.ContainsKey (itemId)) {
				data = equipmentSplit [itemId];
			
				if (data.Item1Prob > 0) {
					if (data.Item1Prob == 10000) {
						if (FenJieFanHuan.ContainsKey (data.Item1)) {
							FenJieFanHuan [data.Item1].kenengNum -= data.Item1Count * item.Value;

							Debug.Log(FenJieFanHuan[data.Item1]);//负数了
						}
					}
					else {
						if (Items.ContainsKey (data.Item1))
						{
							Items [data.Item1] -= item.Value * data.Item1Count;
							if(Items [data.Item1] < 0)
							{
								Items [data.Item1] = 0;
							}
						}
							
					}
						
				}
				
				if (data.Item2Prob > 0) {
					if (data.Item2Prob == 10000) {
						if (FenJieFanHuan.ContainsKey (data.Item2)) {
							FenJieFanHuan [data.Item2].kenengNum -= data.Item2Count * item.Value;
						}
					}
					else {
						if (Items.ContainsKey (data.Item2))
						{
							Items [data.Item2] -= item.Value * data.Item2Count;
							if(Items [data.Item2] < 0)
							{
								Items [data.Item2] = 0;
							}
						}
							
					}
						
				}
			}


			// The id is dropped even when isremove is false.
			if (resolveID.ContainsKey (equip.equip.Id)) {
				resolveID.Remove(equip.equip.Id);
			}
			//只有上面操作需要删除key而表中并不需要删除所以可以设置isremove 来保证正确性降低运行消耗
			if (!isremove) {
				return;
			}
			equips.Remove (equip);
		}

		public void ClearItem(List<Equip> equips)
		{
			// Passing false leaves the list unchanged while it is being indexed, and the single
			// Clear afterwards empties it; removing inside the loop would shift entries and skip
			// every other one.
			for (int i = 0; i < equips.Count; i++) {
				RemoveItem(equips,equips[i],false);
			}
			equips.Clear ();
		}

		public void ClearResID()
		{
			resolveID.Clear ();
		}
		public StringBuilder ResolveEquipId()
		{
			_equipId.Remove (0, _equipId.Length);
			foreach(string equipId in resolveID.Values)
			{
				_equipId.Append(equipId.ToString ());
			}
			// Every stored value starts with "-", so ids 5 and 7 concatenate to "-5-7", and
			// dropping the first character returns "5-7". The same builder is reused, so the
			// returned object changes on the next call.
			return _equipId.Remove(0,1);
		}

		/// <summary>
		/// 分解可以返回的炼币
		/// </summary>
		public long ResolveCoin(int type)//0 经验 1操作
		{
			// Type 0 scales equip.Coin by 0.6, type 1 by 1, and any other type by 0, which leaves
			// only the SellCoin part.
			float size=0;
			if (type == 0) {
				size = 0.6f;
			}
			if (type == 1) {
				size = 1;
			}
			long coin = 0;
			long coinTwo = 0;

			if (greenEquip.Count > 0) {
				for (int i = 0; i < greenEquip.Count; i++) {
					// Each equip adds Ceil(Coin × size) plus its item's SellCoin; for example,
					// Coin 101 at type 0 gives Ceil(60.6) = 61.
					coin += (System.Int64)Mathf.Ceil (greenEquip [i].equip.Coin  * size);
					coinTwo += greenEquip [i].item.SellCoin;
				}
			}
			if (blueEquip.Count > 0) {
				for (int i = 0; i < blueEquip.Count; i++) {
					coin += (System.Int64)Mathf.Ceil (blueEquip [i].equip.Coin  * size);
					coinTwo += blueEquip [i].item.SellCoin;
				}
			}
          
            if (resolveEquipList.Count > 0)
            {
                for (int i = 0; i < resolveEquipList.Count; i++)
                {
                    coin += (System.Int64)Mathf.Ceil(resolveEquipList[i].equip.Coin  * size);
                    coinTwo += resolveEquipList[i].item.SellCoin;
                }
            }

            return coin + coinTwo;
		}

		/// <summary>
		/// 装备强化以及升星所需钻石
		/// </summary>
		public void UpdateDio()
		{
			int num = 0;
			for (int i = 0; i < greenEquip.Count; i++) {
				// An equip counts as upgraded when its Star is not 0 or its Level is not 1.
				if(greenEquip[i].equip.Star != 0 || greenEquip[i].equip.Level != 1)
				{
					num ++;
				}
			}
			for (int i = 0; i < blueEquip.Count; i++) {
				if(blueEquip[i].equip.Star != 0 || blueEquip[i].equip.Level != 1)
				{
					num ++;
				}
			}
			for (int i = 0; i < resolveEquipList.Count; i++) {
				if(resolveEquipList[i].equip.Star != 0 || resolveEquipList[i].equip.Level != 1)
				{
					num ++;
				}
			}

			// Fifty diamonds per upgraded equip, so three upgraded picks give 150.
			dioNum = 50 * num;
		}
	}
}
