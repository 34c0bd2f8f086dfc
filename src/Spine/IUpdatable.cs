/*
 * A contract with one parameterless Update method; IConstraint inherits it.
 */
namespace Spine
{
	public interface IUpdatable
	{
		void Update ();
	}
}
