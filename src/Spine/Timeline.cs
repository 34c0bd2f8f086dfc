/*
 * Timeline exposes an integer PropertyId and an Apply over a skeleton between a last and a current
 * time. Apply collects events into a list and takes an alpha weight. TimelineType lists fourteen
 * kinds, numbered by position from Rotate at 0.
 */
namespace Spine
{
	public interface Timeline
	{
		int PropertyId { get; }
		void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha, bool setupPose, bool mixingOut);
	}

	enum TimelineType
	{
		Rotate, Translate, Scale, Shear, Attachment, Color, Deform, Event, DrawOrder,
		IkConstraint, TransformConstraint, PathConstraintPosition, PathConstraintSpacing, PathConstraintMix
	}
}
