/*
 * Builds a card's bond panel. For the given card it asks a FriendShipManager for the bond groups,
 * builds display data for each open bond in each open group, and places up to three bonds in each
 * group panel. UpdateFriendShip runs the whole pass in order: it resets the per-group totals,
 * lists and active flags, calls FriendShipInit for each bond, then calls FriendShipShow for each
 * open group, and finally moves the visible panels up into the places of hidden ones. The slot
 * widgets form a fixed two-group by three-slot grid.
 */
using UI;
using UnityEngine;
using Object = UnityEngine.Object;
using System;
using System.Collections.Generic;
using DataMgr;
using Client.Data;
using Net.Data;
using Common;

public class ChouKaJiBan : MonoBehaviour
{
	/// <summary>
	/// FriendShipInit adds one entry here for each opened bond, holding its type and the player's
	/// current value. The list is cleared at the start of every UpdateFriendShip.
	/// </summary>
	public List<MFriendShip> Flist = new List<MFriendShip>();
	//临时本地数据
	private List<FriendShipItemData>[] FriendShipItemList = new List<FriendShipItemData>[2] {null, null};
	/// <summary>
	/// Each group has 14 totals, indexed by bond type id. GetTypeStr adds each bond's current value
	/// into the slot for its type, so type ids must stay below 14.
	/// </summary>
	private int[][] AddValue = new int[2][]{null, null};
	public List<GameObject> itemNew = new List<GameObject>();
	/// <summary>
	/// Holds the slot widgets for two group panels with three bonds each. Awake builds it once from
	/// the JiBanItem1..3 children of each itemNew entry, so itemNew may hold at most two panels.
	/// </summary>
	private FriendItem[,] mFriendItem = new FriendItem[2,3];

	/// <summary>
	/// The first FriendShipInit call records the panels' starting local positions here, before
	/// anything moves. ItemNewResetPos uses them as the ordered places to pack visible panels into.
	/// </summary>
	private List<Vector3> poslist = new List<Vector3>();

	/// <summary>
	/// A group's flag stays true until one of its bonds has no relation on the player's card.
	/// FriendShipShow then copies the group's final flag onto every item, so items read before the
	/// missing bond are marked too.
	/// </summary>
	private bool[] FriendShipIsActive = new bool[] {false, false};

	void Awake ()
	{
		for (int i = 0; i < itemNew.Count; i++)
		{
			for(int j = 0; j<3;j++)
			{
				mFriendItem[i, j] = new FriendItem(
					PanelTools.Find(itemNew[i], "JiBanItem" + (j + 1)),
					PanelTools.Find<UISprite>(itemNew[i], "JiBanItem" + (j + 1)+"/TouXiang/Kuang"),
					PanelTools.Find<UISprite>(itemNew[i], "JiBanItem" + (j + 1)+"/TouXiang/Icon"),
					PanelTools.Find<UILabel>(itemNew[i], "JiBanItem" + (j + 1)+"/Name"),
					PanelTools.Find<UILabel>(itemNew[i], "JiBanItem" + (j + 1)+"/ShuXing"),
					PanelTools.Find(itemNew[i], "JiBanItem" + (j + 1)+"/JiaHao"),
					true);
			}
		}
	}
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void UpdateFriendShip(CardTableData cardtabledata)
	{
		HideIitem();
		Flist.Clear();
		// Each group gets fresh zeroed totals, so values from a previously shown card are not
		// added on.
		for (int k = 0; k < AddValue.Length; k++)
		{
            AddValue[k] = new int[14];
			for (int i = 0; i < AddValue[k].Length; i++)
			{
				AddValue[k][i] = 0;
			}
		}
		FriendShipManager datamanager = new FriendShipManager(cardtabledata.Id);
		// Every panel is hidden and its labels are blanked before rebuilding. The loop further
		// down switches only the open groups back on.
		for (int i = 0; i < itemNew.Count; i++)
		{
			itemNew[i].SetActive(false);
			InitItemNew(i);
		}
		FriendShipIsActive[0] = true;
		FriendShipIsActive[1] = true;
		// Data for all groups is built first and shown in a second loop, because a group's active
		// flag is only final once all of its bonds have been read.
		for (int i = 0; i < datamanager.friendList.Length; i++)
		{
			FriendShipItemList[i] = new List<FriendShipItemData>();
			FriendShipItemList[i].Clear();
			if (datamanager.FriendShipIsOpenByGroup(i))
			{
				foreach (Friend f in datamanager.friendList[i])
				{
					FriendShipInit(i, f, cardtabledata);
				}
			}
		}
		for (int i = 0; i < datamanager.friendList.Length; i++)
		{
			if (datamanager.FriendShipIsOpenByGroup(i))
			{
				itemNew[i].SetActive(true);
				FriendShipShow(i);
			}
			else
			{
				itemNew[i].SetActive(false);
			}
		}
		ItemNewResetPos();
	}

	private void FriendShipInit(int groupindex, Friend friendShip, CardTableData tabledata)
	{
		RelationProperty relation;
		CardTableData targetCard;
		string rpStr = null;
		string targetName = null;
		string targetRPStr = null;
		if (poslist.Count == 0)
		{
			for (int i = 0; i < itemNew.Count; i++)
			{
				poslist.Add(itemNew[i].transform.localPosition);
			}
		}
		// A bond that is not open adds nothing: no item, no Flist entry and no total.
		if (friendShip.FriendShipIsOpen)
		{
			int targetQuality = 1;
			bool isMax = false;
			float targetValue = 0f;
			bool isHave = false;
			targetName = Singleton<StringManager>.me.GetById(StringIndex.Name93);
			if (Singleton<UserData>.me.player.Cards[tabledata.Id].Relations[groupindex].ContainsKey(friendShip.TargetId))
			{
				isHave = true;
				relation =
					Singleton<UserData>.me.player.Cards[tabledata.Id].Relations[groupindex][friendShip.TargetId];
				targetQuality = Singleton<UserData>.me.player.Cards[friendShip.TargetId].Quality;
				// Example: with three TargetValues, quality 3 counts as the maximum and shows no
				// next value, while quality 1 shows TargetValues[1] as the next target.
				if (Singleton<UserData>.me.player.Cards[friendShip.TargetId].Quality == friendShip.TargetValues.Length)
				{
					targetRPStr = Singleton<StringManager>.me.GetById(StringIndex.Name190);
					isMax = true;
				}
				else
				{
					targetValue =
						friendShip.TargetValues[Singleton<UserData>.me.player.Cards[friendShip.TargetId].Quality];
					targetRPStr = Singleton<StringManager>.me.GetById(StringIndex.Name191);
				}
			}
			else
			{
				// A bond the player lacks gets a placeholder relation with value 0 and the first
				// threshold as its target. It also turns the whole group inactive.
				relation = new RelationProperty();
				relation.Type = -1;
				relation.Value = 0;
				targetValue = friendShip.TargetValues[0];

				targetRPStr = Singleton<StringManager>.me.GetById(StringIndex.Name191);
				//重置为未开启状态
				this.FriendShipIsActive[groupindex] = false;
			}
			float rpValuePercent = 0;
			rpStr = GetTypeStr(groupindex, friendShip.TargetType, relation.Value, rpValuePercent,
				targetValue);
			MFriendShip f = new MFriendShip();
			f.mType = friendShip.TargetType;
			f.mTypeValue = relation.Value;
			Flist.Add(f);
			string rpValueStr;
			// For types 6 and 7 the value is divided by 100 and shown with two decimals and a
			// percent sign, so 1250 becomes 12.50%. Other types show the raw integer.
			if (friendShip.TargetType == 6 || friendShip.TargetType == 7)
			{
				rpValueStr = ((float)(relation.Value) / 100).ToString("0.00") + "%";
				if (!isMax)
				{
					targetRPStr = targetRPStr + ((float)(targetValue) / 100).ToString("0.00") + "%";
				}
			}
			else
			{
				rpValueStr = relation.Value.ToString();
				if(!isMax)
				{
					targetRPStr = targetRPStr + targetValue;
				}
			}
			targetCard = Singleton<Table<CardTableData>>.me.GetById(friendShip.TargetId);
			FriendShipItemList[groupindex].Add(new FriendShipItemData(targetQuality, targetCard, friendShip.Name, targetCard.CardName,
				targetName,
				rpStr, relation.Value,
				rpValueStr,
				targetRPStr, this.FriendShipIsActive[groupindex],isHave, friendShip.TargetType));
			}
		}

	private void InitItemNew(int index)
	{
        string miaoShu1 = string.Empty;
        string miaoShu2 = string.Empty;
		for (int i = 1; i <= 3; i++)
		{
			miaoShu1 = "MiaoShu" + i + "_1";
			miaoShu2 = "MiaoShu" + i + "_2";
			itemNew[index].transform.Find("Name").GetComponent<UILabel>().text = string.Empty;
			itemNew[index].transform.Find(miaoShu1).GetComponent<UILabel>().text = string.Empty;
			itemNew[index].transform.Find(miaoShu2).GetComponent<UILabel>().text = string.Empty;
		}
	}

	/// <summary>
	/// Packs visible panels upward. t counts the hidden panels seen so far, so panel j moves to the
	/// position first held by panel j - t. Example: with panel 0 hidden and panel 1 shown, panel 1
	/// takes panel 0's place.
	/// </summary>
	private void ItemNewResetPos()
	{
		int t = 0;
		for (int j = 0; j < itemNew.Count; j++)
		{
			if (itemNew[j].activeSelf == false)
			{
				t++;
			}
			else
			{
				itemNew[j].transform.localPosition = poslist[j - t];
			}
		}
	}

	/// <summary>
	/// Puts a group's items into slots 0, 1 and 2 in list order.
	/// </summary>
	private void FriendShipShow(int groupIndex)
	{
		string miaoShu1 = string.Empty;
		string miaoShu2 = string.Empty;
		int index = 0;
		foreach (FriendShipItemData item in FriendShipItemList[groupIndex])
		{
			index++;
			if (index > 3)
				Debug.LogError("不应该大于3");
			miaoShu1 = "MiaoShu" + index + "_1";
			miaoShu2 = "MiaoShu" + index + "_2";
			item.isGroupActive = FriendShipIsActive[groupIndex];
			SetFriendShipItem(groupIndex, item, miaoShu1, miaoShu2, index - 1);
		}
	}

	/// <summary>
	/// index is the group and friendIndex is the slot. The group panel's Name label takes the
	/// item's name, and the slot's FriendItem draws the item.
	/// </summary>
	private void SetFriendShipItem(int index, FriendShipItemData item, string miaoShu1, string miaoShu2, int friendIndex)
	{
		string noactiveStr = string.Empty;
		if (!item.isGroupActive)
		{
			noactiveStr = Singleton<StringManager>.me.GetById(StringIndex.Name192);
		}
		else
		{
		}
		int value = 0;
		string valueStr2 = string.Empty;
		for (int i = 0; i < AddValue[index].Length; i++)
		{
			value += AddValue[index][i];
		}
		if (item.type == 6 || item.type == 7)
		{
			valueStr2 = ((float)value / 100).ToString("0.00") + "%";
		}
		else
		{
			valueStr2 = value.ToString();
		}
		itemNew[index].transform.Find("Name").GetComponent<UILabel>().text = item.name;
		mFriendItem[index, friendIndex].ShowItem(item);
	}

	/// <summary>
	/// Hides all six slot widgets, so slots a smaller group leaves unused stay hidden.
	/// </summary>
	private void HideIitem()
	{
		for (int i = 0; i < 2; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				mFriendItem[i, j].Hide();
			}
		}
	}

	/// <summary>
	/// When id is positive, adds value into the group's total for that bond type, then returns the
	/// type's label from getValueType.
	/// </summary>
	private string GetTypeStr(int groupindex, int id, int value, float rpValuePercent, float nextValue)
	{
		string result = string.Empty;
		rpValuePercent = 0f;
		if (id > 0)
		{
			AddValue[groupindex][id] += value;
		}

		result = getValueType(id);
		return result;
	}

	/// <summary>
	/// Maps bond type ids 1 to 13 to localized labels. Any other id gives an empty string.
	/// </summary>
	private string getValueType(int id)
	{
        string str = string.Empty;
        switch (id)
        {
            case 1:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name109);
                break;
            case 2:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name195);
                break;
            case 3:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name196);
                break;
            case 4:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name197);
                break;
            case 5:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name113);
                break;
            case 6:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name114);
                break;
            case 7:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name115);
                break;
            case 8:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name116);
                break;
            case 9:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name117);
                break;
            case 10:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name118);
                break;
            case 11:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name119);
                break;
            case 12:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name120);
                break;
            case 13:
                str = Singleton<StringManager>.me.GetById(StringIndex.Name199);
                break;
            default:
                str = string.Empty;
                break;
        }
        return str;
	}
}
