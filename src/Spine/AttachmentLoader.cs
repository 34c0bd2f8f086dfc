/*
 * Contract for creating each attachment kind for a skin. Region and mesh creation take a path;
 * bounding box and path creation do not.
 */
using System;

namespace Spine
{
	public interface AttachmentLoader
	{
		RegionAttachment NewRegionAttachment (Skin skin, String name, String path);
		MeshAttachment NewMeshAttachment (Skin skin, String name, String path);
		BoundingBoxAttachment NewBoundingBoxAttachment (Skin skin, String name);
		PathAttachment NewPathAttachment (Skin skin, String name);
	}
}
