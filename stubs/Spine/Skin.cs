// Stand-in for the Spine runtime's Skin, named by the project's AttachmentLoader; no skins are loaded here.
namespace Spine
{
    public class Skin
    {
    }
}
