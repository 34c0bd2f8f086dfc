/*
 * Serializable task row: prerequisite id and level, type fields, a finish id and value, a go id
 * and argument, exp, coin, vigour, diamond and soul coin rewards, two item ids with counts, and a
 * description.
 */
using System;

[Serializable]
public class TaskData  {
	public int Id { get ; set; }
	public string Name { get; set; }
	public string Icon {get;set;}
	public int PreId {get;set;}
	public int NeedLevel {get;set;}
	public int Type {get;set;}
	public int QuestType {get;set;}
	public int Quality {get;set;}
	public int FinishId {get;set;}
	public int FinishValue {get;set;}
	public int GoId {get;set;}
	public int GoArgs {get;set;}
	public int Exp {get;set;}
	public int Coin {get;set;}
	public int Vigour {get;set;}
	public int Diamond {get;set;}
	public int SoulCoin {get;set;}
	public int ItemId1 {get;set;}
	public int ItemId2 {get;set;}
	public int ItemCount1 {get;set;}
	public int ItemCount2 {get;set;}
	public string Desc {get;set;}
}
