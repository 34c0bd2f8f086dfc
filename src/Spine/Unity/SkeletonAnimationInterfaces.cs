using UnityEngine;

namespace Spine.Unity {
	/// <summary>Represents the additional API that a componnent holding a Skeleton instance should provide to be usable by wrapper classes like SkeletonAnimation by, excluding callbacks (<see cref="ISkeletonAnimation"/>)</summary>
	public interface ISkeletonComponent {
		/// <summary>
		/// Both properties are read-only. Wrapper classes can read the asset and skeleton, but
		/// cannot replace them through this interface.
		/// </summary>
		SkeletonDataAsset SkeletonDataAsset { get; }
		Skeleton Skeleton { get; }
	}

	/// <summary>Represents the additional API that a componnent holding calculating the current pose of the skeleton
	/// should provid to be usable by wrapper classes like <see cref="ISkeletonAnimation"/>, excluding callbacks.</summary>
	public interface IAnimationStateComponent {
		AnimationState AnimationState { get; }
	}
}
