// Replacement for NGUI's NGUIText (see NGUITools.cs): the text alignment the labels take.
public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}
