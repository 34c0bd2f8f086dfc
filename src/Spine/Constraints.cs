/*
 * IConstraint adds a read-only integer Order to IUpdatable's Update. The enums list position,
 * spacing and rotate modes.
 */
namespace Spine
{
	public interface IConstraint : IUpdatable
	{
		int Order { get; }
	}

	public enum PositionMode
	{
		Fixed, Percent
	}

	public enum SpacingMode
	{
		Length, Fixed, Percent
	}

	public enum RotateMode
	{
		Tangent, Chain, ChainScale
	}
}
