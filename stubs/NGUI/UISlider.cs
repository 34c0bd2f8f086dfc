// Replacement for NGUI's UISlider (see NGUITools.cs): a progress bar the player can drag.
public class UISlider : UIProgressBar
{
}
