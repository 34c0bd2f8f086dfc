using UnityEngine;

namespace Spine.Unity {
	/// <summary>
	/// Handlers receive the component that raised the event, so one handler can serve several
	/// skeletons at once.
	/// </summary>
	public delegate void UpdateBonesDelegate (ISkeletonAnimation animatedSkeletonComponent);
	public interface ISkeletonAnimation {
		// Provide access to some callbacks
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;

		/// <summary>
		/// Even if a script component execution order is declared, it does not guarantee
		/// the right order if another script component also defines an execution order.
		/// In such cases call SkeletonAnimation`s LateUpdate() once on beginning of each frame
		/// that does animations calculation.
		/// </summary>
		void LateUpdate ();

		Skeleton Skeleton { get; }
	}
}
