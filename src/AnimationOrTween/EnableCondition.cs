namespace AnimationOrTween
{
    /// <summary>
    /// Enable action to be performed before the animation takes place.
    /// </summary>

    public enum EnableCondition
    {
        /// <summary>
        /// DoNothing is 0, so it is the default when nothing is set.
        /// </summary>
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }
}
