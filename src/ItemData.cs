/*
 * Serializable item row with a Clone method that copies every property into a new ItemData.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemData {

    public int Id {get;set;}

    public string Name { get; set; }

    public string Icon { get; set; }

    public int ItemType { get; set; }

    public int GroupId {get;set;}

    public int UseType { get; set; }

    public int NeedLevel { get; set; }

    public int Quality { get; set; }

    public int SellCoin { get; set; }

    public int Value { get; set; }

    public string Desc { get; set; }

	/// <summary>
	/// Makes a member-wise copy. Every field is an int or a string, and strings are immutable, so
	/// the copy shares nothing the original can change. Any property added to the class must also
	/// be copied here, or clones leave it at its default.
	/// </summary>
	public ItemData Clone(){
        ItemData temp = new ItemData();
        temp.Id =  this.Id;
        temp.Name =  this.Name;
        temp.Icon =  this.Icon;
        temp.ItemType =  this.ItemType;
        temp.GroupId =  this.GroupId;
        temp.UseType =  this.UseType;
        temp.NeedLevel =  this.NeedLevel;
        temp.Quality =  this.Quality;
        temp.SellCoin =  this.SellCoin;
        temp.Value =  this.Value;
        temp.Desc  = this.Desc;		
		return temp;
	}
}
