/*
 * Each frame, advances every particle system on this object by the real time that has passed,
 * including child systems. Because it uses unscaled real time, their motion does not depend on
 * Time.timeScale.
 */
using UnityEngine;

public class pauseparticle : MonoBehaviour
{
    double lastTime;
    ParticleSystem particle;
    ParticleSystem[] particles;

    void Awake()
    {
        particles = GetComponents<ParticleSystem>();
    }

    void Start()
    {
        lastTime = Time.realtimeSinceStartup;
    }

    void Update()
    {
        float deltaTime = Time.realtimeSinceStartup - (float)lastTime;
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Simulate(deltaTime, true, false);
        }
        lastTime = Time.realtimeSinceStartup;
    }
}
