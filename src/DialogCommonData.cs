/*
 * Serializable row holding an id, an integer PassDesc and five numbered pairs of Dialog and
 * DialogText strings, with no behaviour.
 */
using System;

[Serializable]
public class DialogCommonData {
    public int Id { get; set; }
    public int PassDesc { get; set; }
    public string Dialog1 { get; set; }
    public string DialogText1 { get; set; }
    public string Dialog2 { get; set; }
    public string DialogText2 { get; set; }
    public string Dialog3 { get; set; }
    public string DialogText3 { get; set; }
    public string Dialog4 { get; set; }
    public string DialogText4 { get; set; }
    public string Dialog5 { get; set; }
    public string DialogText5 { get; set; }

}
