// Stand-in for the Spine Unity runtime's SkeletonDataAsset (a skeleton file asset), named by the
// project's ISkeletonComponent; no skeleton files are read here.
namespace Spine.Unity
{
    public class SkeletonDataAsset
    {
    }
}
