/*
 * An internal two-member enum: Default takes 0 and Fast takes 1, by position.
 */
namespace SDKSelfIos
{
    internal enum EIosApkType
    {
        Default,
        Fast
    }
}
