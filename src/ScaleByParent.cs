/*
 * Scales every child particle system's start size by the parent's x local scale each frame, using
 * the sizes captured in Start as the base.
 */
using UnityEngine;

public class ScaleByParent : MonoBehaviour {
	ParticleSystem[] particles;
	float[] testIndex;
	Transform parentTrs;
	float scaleIndex;

	// Use this for initialization
	void Start () {
		particles = gameObject.GetComponentsInChildren<ParticleSystem>();
		testIndex = new float[particles.Length];
		parentTrs = gameObject.transform.parent;
        for (int i = 0; i < particles.Length; i++)
        {
            // Base sizes are stored once so Update multiplies from the originals rather than
            // compounding; base 2 with parent scale 1.5 gives 3 on every frame.
            testIndex[i] = particles[i].startSize;
        }
	}
	
	// Update is called once per frame
	void Update () {
		for (int i = 0; i < particles.Length; i++)
		{
            particles[i].startSize = testIndex[i] * parentTrs.localScale.x;
		}
	}
}
