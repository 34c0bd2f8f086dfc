/*
 * Serializable purchasable-product row, with no behaviour of its own. It holds an integer id,
 * product id and limit, a float Price, four numbered item type/id/count slots stored as strings,
 * and display text and image names.
 */
using System;

[Serializable]
public class CashProductData  {
	public int Id {get;set;}
	public int ProductId {get;set;}
	public int Limit {get;set;}
	public float Price {get;set;}
	public string ItemType1 {get;set;}
	public string ItemId1 {get;set;}
	public string ItemNum1 {get;set;}
	public string ItemType2 {get;set;}
	public string ItemId2 {get;set;}
	public string ItemNum2 {get;set;}
	public string ItemType3 {get;set;}
	public string ItemId3 {get;set;}
	public string ItemNum3 {get;set;}
	public string ItemType4 {get;set;}
	public string ItemId4 {get;set;}
	public string ItemNum4 {get;set;}
	public string TitleName {get;set;}
	public string ButtonText {get;set;}
	public string IconName {get;set;}
	public string TitleBgName {get;set;}
	public string TitleID {get;set;}
}
