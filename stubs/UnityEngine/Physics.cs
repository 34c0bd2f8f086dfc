// Stand-in for the Unity engine's Physics: a ray is tested against the box colliders of the active scene (nothing is simulated)
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, Mathf.Infinity); }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, -1); }

        /// <summary>The nearest enabled box collider that the ray meets within maxDistance (the box's own space, slab by slab).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (!box.enabled) continue;
                Vector3 origin = box.transform.InverseTransformPoint(ray.origin) - box.center;
                Vector3 direction = box.transform.InverseTransformVector(ray.direction);
                float near = 0f, far = maxDistance;
                for (int axis = 0; axis < 3 && near <= far; axis++)
                {
                    float half = box.size[axis] * 0.5f;
                    if (direction[axis] == 0f)
                    {
                        if (Mathf.Abs(origin[axis]) > half) far = -1f;
                        continue;
                    }
                    float t1 = (-half - origin[axis]) / direction[axis], t2 = (half - origin[axis]) / direction[axis];
                    near = Mathf.Max(near, Mathf.Min(t1, t2));
                    far = Mathf.Min(far, Mathf.Max(t1, t2));
                }
                if (near > far || (hitInfo.collider != null && near >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit { collider = box, distance = near, point = ray.GetPoint(near) };
            }
            return hitInfo.collider != null;
        }
    }
}
