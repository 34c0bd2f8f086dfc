namespace AnimationOrTween
{
	/// <summary>
	/// A handy enum variable type that sets the animation playback direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The sign gives the playback direction: -1 plays in reverse and 1 plays forward. Code may
		/// multiply by this value.
		/// </summary>
		Reverse = -1,
		Toggle	= 0,	// Activate if not active. Reverse direction if active.
		Forward	= 1,	// Always activate and play in a forward direction.
	}
}
