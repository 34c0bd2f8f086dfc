// Stand-in for the Spine runtime's MeshAttachment, named by the project's AttachmentLoader; nothing is loaded or drawn here.
namespace Spine
{
    public class MeshAttachment
    {
    }
}
