// Stand-in for the Spine runtime's RegionAttachment (an image on a slot), named by the project's AttachmentLoader; nothing is loaded or drawn here.
namespace Spine
{
    public class RegionAttachment
    {
    }
}
