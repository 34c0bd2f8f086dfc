// Replacement for NGUI's UIDrawCall (see NGUITools.cs): a batch of widgets sent to the renderer, with
// its render queue, and the panel clipping modes. Nothing is rendered here, so none is ever made.
public class UIDrawCall
{
    public enum Clipping { None = 0, TextureMask = 1, SoftClip = 3, ConstrainButDontClip = 4 }

    public int renderQueue;
}
