// Replacement for HOTween's PlugVector3Path (Holoville.HOTween.Plugins): moves a Vector3 along the given
// points, in straight lines or on a Catmull-Rom curve through them.
using Holoville.HOTween.Plugins.Core;
using UnityEngine;

namespace Holoville.HOTween.Plugins
{
    /// <summary>
    /// Splits progress evenly between segments, whatever their lengths, unlike HOTween, which keeps
    /// a constant speed along the path.
    /// </summary>
    public class PlugVector3Path : ABSTweenPlugin
    {
        readonly Vector3[] points;
        readonly PathType pathType;

        public PlugVector3Path(Vector3[] path, PathType pathType)
        {
            points = path;
            this.pathType = pathType;
        }

        public override object Evaluate(float progress)
        {
            int last = points.Length - 1;
            if (last <= 0)
                return points[0];
            float u = Mathf.Clamp01(progress) * last;
            int i = Mathf.Min((int)u, last - 1);
            float t = u - i;
            Vector3 p1 = points[i], p2 = points[i + 1];
            if (pathType == PathType.Linear)
                return p1 + (p2 - p1) * t;
            Vector3 p0 = i > 0 ? points[i - 1] : p1;
            Vector3 p3 = i + 2 <= last ? points[i + 2] : p2;
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }
    }
}
