// Stand-in for the Unity engine's AnimationCullingType: the enum
namespace UnityEngine
{
    public enum AnimationCullingType { AlwaysAnimate, BasedOnRenderers, BasedOnClipBounds, BasedOnUserBounds }
}
