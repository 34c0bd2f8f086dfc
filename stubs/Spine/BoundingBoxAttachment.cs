// Stand-in for the Spine runtime's BoundingBoxAttachment, named by the project's AttachmentLoader; nothing is loaded here.
namespace Spine
{
    public class BoundingBoxAttachment
    {
    }
}
