/*
 * Serializable data row for one activity entry, with no behaviour of its own. It holds two integer
 * fields, then strings for identifiers, four numbered condition type/value pairs, four numbered
 * gift type/id/count triples, and display text and image names.
 */
using System;

[Serializable]
public class ActivityData  {
	public int Id {get;set;}
	public int Valid {get;set;}
	public string ActivityId {get;set;}
	public string ActivityTitle {get;set;}
	public string TaskId {get;set;}
	public string TaskKind {get;set;}
	public string CondType1 {get;set;}
	public string CondValue1 {get;set;}
	public string CondType2 {get;set;}
	public string CondValue2 {get;set;}
	public string CondType3 {get;set;}
	public string CondValue3 {get;set;}
	public string CondType4 {get;set;}
	public string CondValue4 {get;set;}
	/// <summary>
	/// Like every field after Valid, the gift ids and counts are stored as strings, so any code
	/// that reads GiftNum values must parse them before doing arithmetic.
	/// </summary>
	public string GiftType1 {get;set;}
	public string GiftId1 {get;set;}
	public string GiftNum1 {get;set;}
	public string GiftType2 {get;set;}
	public string GiftId2 {get;set;}
	public string GiftNum2 {get;set;}
	public string GiftType3 {get;set;}
	public string GiftId3 {get;set;}
	public string GiftNum3 {get;set;}
	public string GiftType4 {get;set;}
	public string GiftId4 {get;set;}
	public string GiftNum4 {get;set;}
	public string TitleName {get;set;}
	public string Describe {get;set;}
	public string IconName {get;set;}
	public string TitleBgName {get;set;}
	public string Desc {get;set;}
}
