/*
 * Serializable row for one quality step of a card: required level and coin, a property and value,
 * display strings, and the integer arrays Item and ItemNum.
 */
using System;

[Serializable]
public class CardQualityLevelData {

	public int Id { get; set; }
	public int CardId {get;set;}
    public string ColorDesc { get; set; }
    public string StepName { get; set; }
    public int Quality { get; set; }
    public string CardName { get; set; }
    public int Step { get; set; }
    public int NeedLevel { get; set; }
    public int Property { get; set; }
    public int Value { get; set; }
    public int[] Item { get; set; }
    public int[] ItemNum { get; set; }
    public int NeedCoin { get; set; }
    public string StepIcon { get; set; }
	
}
