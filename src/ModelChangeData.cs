/*
 * Holds a serializable row of three name strings beside its id, all null until set.
 */
using System;

[Serializable]
public class ModelChangeData  //珠子变身表
{
    public ModelChangeData() { }

    public int Id { get; set; }
    public string CardName { get; set; }
    public string ModelName { get; set; }
    public string Card2DFigure { get; set; }
}
