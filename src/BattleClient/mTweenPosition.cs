/*
 * Moves an object's world position in a straight line between two points over a timed window, with
 * the variant chosen by tweenType. The static factories attach and configure the component, and
 * Start fixes startTime and endTime. From the first frame at or after startTime, Ready captures
 * the start point once and UpdatePosition interpolates. Once past endTime, each frame snaps to the
 * end point and calls callbackOnTweenFinished; autoDestroy removes the component after that first
 * frame, while without it the snap and callback repeat every frame. Only the Global coordinate
 * type exists, so the other coordinate branches only log.
 */
namespace BattleClient
{
    using System;
    using UnityEngine;

    public class mTweenPosition : MonoBehaviour
    {
        public float delay;
        public float duation;
        public Vector3 fromPos;
        public Vector3 toPos;
        private float startTime;
        private float endTime;
        public bool autoDestroy;
        public OnTweenFinished callbackOnTweenFinished;
        public int slot;
        /// <summary>
        /// True until Ready has run, so the start point is captured only once.
        /// </summary>
        private bool ready = true;
        public Transform toTrans;
        public Vector3 toOffcet;
        public CoordinateType tweenCoordType;
        public CoordinateType offcetCoordType;
        public TweenType tweenType;

        /// <summary>
        /// This overload fixes Global coordinates, FromPosToPos, no delay and autoDestroy, and is
        /// the only factory that sets the callback.
        /// </summary>
        public static mTweenPosition TweenPosition(GameObject go, float duation, Vector3 fromPos, Vector3 toPos, OnTweenFinished callback)
        {
            mTweenPosition position = go.AddComponent<mTweenPosition>();
            position.tweenCoordType = CoordinateType.Global;
            position.tweenType = TweenType.FromPosToPos;
            position.delay = 0f;
            position.duation = duation;
            position.fromPos = fromPos;
            position.toPos = toPos;
            position.autoDestroy = true;
            position.slot = 0;
            position.callbackOnTweenFinished = callback;
            return position;
        }
        public static mTweenPosition TweenPosition(GameObject go, float duation, Vector3 fromPos, Vector3 toPos, float delay = 0, TweenType tweenType = TweenType.FromPosToPos, CoordinateType tweenCoordType = CoordinateType.Global, bool autoDestroy = true, int slot = 0)
        {
            mTweenPosition position = go.AddComponent<mTweenPosition>();
            position.tweenCoordType = tweenCoordType;
            position.tweenType = tweenType;
            position.delay = delay;
            position.duation = duation;
            position.fromPos = fromPos;
            position.toPos = toPos;
            position.autoDestroy = autoDestroy;
            position.slot = slot;
            return position;
        }

        /// <summary>
        /// Durations below 0.1 are raised to 0.1. fromPos is a placeholder that Ready overwrites
        /// with the object's position on the first active frame.
        /// </summary>
        public static mTweenPosition TweenToTrans(GameObject go, float duation, Transform toTrans, Vector3 toOffcet, float delay = 0, CoordinateType tweenCoordType = CoordinateType.Global, bool autoDestroy = true, int slot = 0)
        {
            if (duation < 0.1f)
            {
                Debuger.LogError("The parameter error in tween to trans.");
                duation = 0.1f;
            }
            mTweenPosition position = go.AddComponent<mTweenPosition>();
            position.tweenCoordType = tweenCoordType;
            position.tweenType = TweenType.ToTrans;
            position.delay = delay;
            position.duation = duation;
            position.fromPos = Vector3.zero;
            position.toTrans = toTrans;
            position.toOffcet = toOffcet;
            position.autoDestroy = autoDestroy;
            position.slot = slot;
            return position;
        }

        public void Start()
        {
            this.startTime = Time.time + this.delay;
            this.endTime = this.startTime + this.duation;
        }

        /// <summary>
        /// For ToDeitaPos, toPos is an offset: at (1,0,0) with toPos (0,2,0), the tween runs to
        /// (1,2,0). ToPos and ToTrans start from wherever the object is when Ready runs, and
        /// FromPosToPos keeps the given fromPos. ready is cleared on every path, so the error logs
        /// appear only once.
        /// </summary>
        private void Ready()
        {
            if (this.tweenCoordType == CoordinateType.Global)
            {
                if (this.tweenType == TweenType.ToDeitaPos)
                {
                    this.fromPos = base.transform.position;
                    this.toPos = base.transform.position + this.toPos;
                }
                else if (this.tweenType == TweenType.ToPos)
                {
                    this.fromPos = base.transform.position;
                }
                else if (this.tweenType == TweenType.ToTrans)
                {
                    this.fromPos = base.transform.position;
                }
                else if (tweenType == TweenType.FromPosToPos)
                {

                }
                else
                {
                    Debug.LogError("Unrealized");
                }
            }
            else
            {
                Debug.LogError("Unrealized");
            }
            this.ready = false;
        }

        public void Update()
        {
            if (Time.time > this.endTime)
            {
                // Destroy is deferred to the end of the frame, so the final position update and
                // the callback below still run.
                if (this.autoDestroy)
                {
                    UnityEngine.Object.Destroy(this);
                }
                // Ready also runs here, so a tween whose window passed before any active frame
                // still captures its start and snaps to the end.
                if (this.ready)
                {
                    this.Ready();
                }
                this.UpdatePosition();
                if (this.callbackOnTweenFinished != null)
                {
                    this.callbackOnTweenFinished();
                }
            }
            else
            {
                if (Time.time >= this.startTime)
                {
                    if (this.ready)
                    {
                        this.Ready();
                    }
                    this.UpdatePosition();
                }
            }

        }

        private Vector3 GetTweenStartPosition()
        {
            return this.fromPos;
        }

        private Vector3 GetTweenEndPosition()
        {
            if (this.tweenType == TweenType.ToTrans)
            {
                // The end point is read each frame, so a moving target is followed until the end.
                return this.toTrans.position + this.toOffcet;
            }
            return this.toPos;
        }
        private void UpdatePosition()
        {
            // Fraction of the window elapsed. For example, start 10, end 12 and time 11 give 0.5.
            // Windows shorter than 0.01 seconds count as complete, and clamping keeps the value
            // between 0 and 1.
            float timer = (Time.time - this.startTime) / (this.endTime - this.startTime);
            if ((endTime - startTime) < 0.01)
            {
                timer = 1;
            }
            timer = Mathf.Clamp01(timer);
            if (this.tweenCoordType == CoordinateType.Global)
            {
                if (this.tweenType == TweenType.ToTrans)
                {
                    // If the target transform is gone, the position is left unchanged for this
                    // frame.
                    if (this.toTrans == null)
                    {
                        return;
                    }
                }
                Vector3 startPosition = this.GetTweenStartPosition();
                Vector3 endPosition = this.GetTweenEndPosition();
                if (this.tweenType == TweenType.FromPosToPos
                    || this.tweenType == TweenType.ToDeitaPos
                    || this.tweenType == TweenType.ToPos
                    || this.tweenType == TweenType.ToTrans)
                {
                    this.transform.position = Vector3.Lerp(startPosition, endPosition, timer);
                }
                else
                {
                    Debuger.Log("Error in mTweenPosition:Unrealized type " + this.tweenCoordType.ToString() + " " + this.tweenCoordType.ToString());
                }
            }
            else
            {
                Debuger.Log("Error in mTweenPosition:Unrealized type " + this.tweenCoordType.ToString() + " " + this.tweenCoordType.ToString());
            }
        }

        public enum CoordinateType
        {
            Global,
        }

        public delegate void OnTweenFinished();

        public enum TweenType
        {
            ToPos,
            /// <summary>
            /// Tween type whose toPos Ready adds to the current position.
            /// </summary>
            ToDeitaPos,
            ToTrans,
            FromPosToPos,
        }
    }
}
