namespace AnimationOrTween
{
	/// <summary>
	/// Type of event to expect on collider.
	/// </summary>

	public enum Trigger
	{
		/// <summary>
		/// The values 0 to 13 are contiguous. Adding a member anywhere except at the end would
		/// change the stored values of the members after it.
		/// </summary>
		OnClick         = 0,	// Mouse up + was previously pressed on this object.
		OnHover         = 1,	// Mouse over.
		OnPress         = 2,	// Mouse down.
		OnHoverTrue     = 3,	// Mouse over = true.
		OnHoverFalse    = 4,	// Mouse over = false.
        OnPressTrue     = 5,	// Mouse down = true.
        OnPressFalse    = 6,	// Mouse down = false.
        OnActivate      = 7,	// Picker/toggle value change.
        OnActivateTrue  = 8,	// Picker/toggle value = true.
        OnActivateFalse = 9,	// Picker/toggle value = false.
        /// <summary>
        /// This has the same comment as OnClick, but it is a separate trigger with its own value.
        /// </summary>
        OnDoubleClick   = 10,	// Mouse up + was previously pressed on this object.
        OnSelect        = 11,	// Selection change.
        OnSelectTrue    = 12,	// Selection = true.
        OnSelectFalse   = 13,	// Selection = false.
    }
}
