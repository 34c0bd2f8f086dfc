// Stand-in for the Spine runtime's AtlasPage, named by the project's TextureLoader; no atlas is read here.
namespace Spine
{
    public class AtlasPage
    {
    }
}
