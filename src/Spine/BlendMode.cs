/*
 * Four blend modes with lowercase names, numbered 0 to 3 in order.
 */
namespace Spine
{
	public enum BlendMode
	{
		normal, additive, multiply, screen
	}
}
