// Stand-in for the Spine Unity runtime's SubmeshInstruction, named by the project's mesh generator interfaces; no
// meshes are made here.
namespace Spine.Unity.MeshGeneration
{
    public class SubmeshInstruction
    {
    }
}
