/*
 * Enums for texture pixel formats, filters and wrap modes. Every value is numbered by position
 * from zero.
 */
namespace Spine
{
	public enum Format
	{
		Alpha,
		Intensity,
		LuminanceAlpha,
		RGB565,
		RGBA4444,
		RGB888,
		RGBA8888,
	}

	public enum TextureFilter
	{
		Nearest,
		Linear,
		MipMap,
		MipMapNearestNearest,
		MipMapLinearNearest,
		MipMapNearestLinear,
		MipMapLinearLinear,
	}

	public enum TextureWrap
	{
		MirroredRepeat,
		ClampToEdge,
		Repeat,
	}
}
