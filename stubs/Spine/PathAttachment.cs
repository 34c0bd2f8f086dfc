// Stand-in for the Spine runtime's PathAttachment, named by the project's AttachmentLoader; nothing is loaded here.
namespace Spine
{
    public class PathAttachment
    {
    }
}
