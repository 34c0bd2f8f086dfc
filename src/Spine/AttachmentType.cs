/*
 * Attachment kinds, numbered by position from Region at 0 to Path at 4.
 */
namespace Spine
{
	public enum AttachmentType
	{
		Region,
		Boundingbox,
		Mesh,
		Linkedmesh,
		Path
	}
}
