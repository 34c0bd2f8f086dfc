namespace AnimationOrTween
{
	/// <summary>
	/// Disable action to be performed as part of the animation.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Uses the same -1 and 1 as Direction, so a direction value can be compared directly with
		/// the condition.
		/// </summary>
		DisableAfterReverse	= -1,
		DoNotDisable		=  0,
		DisableAfterForward =  1,
	}
}
