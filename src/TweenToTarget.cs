/*
 * Moves and/or rotates its GameObject toward a target over time seconds, then invokes the callback
 * and removes itself.
 */
using UnityEngine;

public class TweenToTarget : MonoBehaviour {
	public delegate void OnTweenFinished();

	public Transform target;
	public float time;
	private float startTime;
	public bool tweenPosition = true;
	public bool tweenRotation = true;

	public OnTweenFinished onTweenFinished = null;

	/// <summary>
	/// Logs an error and returns null if the object already has this component.
	/// </summary>
	public static TweenToTarget BeginTween(GameObject go, Transform target, float time, OnTweenFinished callback = null)
	{
		TweenToTarget tween = go.GetComponent<TweenToTarget>();
		if(tween != null)
		{
			Debug.LogError("there is a component(TweenToTarget) in target("+ go + ")");
			return null;
		}
		tween = go.AddComponent<TweenToTarget>();
		tween.target = target;
		tween.time = time;
		tween.onTweenFinished = callback;
		return tween;
	}

	void OnEnable()
	{
		// Re-enabling restarts the timing.
		startTime = Time.time;
	}

	void LateUpdate()
	{
		if(Time.time - startTime > time)
		{
			if(onTweenFinished != null)
				onTweenFinished();
			Destroy(this);
			return;
		}
		float delta = (Time.time - startTime) / time;
		if(tweenPosition)
		{
			// Blends from the current position every frame rather than from the start, so the
			// approach is faster than linear.
			transform.position = target.position * delta + transform.position * (1f - delta);
		}
		if(tweenRotation)
		{
			Quaternion quaternion1 = target.rotation;
			// Turned 180 degrees about up, so the object ends facing opposite to the target's
			// forward.
			Quaternion quaternion2 = Quaternion.AngleAxis(180, Vector3.up);
			Quaternion quaternion = quaternion1 * quaternion2;
			transform.rotation = Quaternion.Slerp(transform.rotation, quaternion, delta);
		}

	}
}
