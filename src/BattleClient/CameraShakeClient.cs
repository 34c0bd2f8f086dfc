/*
 * Shakes its GameObject's local position along one direction for a while, then removes itself.
 * Begin adds the component and sets the parameters. Start runs before the first Update and records
 * the start time and the resting pose. Each Update advances a battle-scaled timer and applies a
 * linearly fading sine or triangular offset. Once the timer passes duation, it restores the pose
 * and destroys the component.
 */
using UnityEngine;
using System;

namespace BattleClient
{
    public class CameraShakeClient : MonoBehaviour
    {
        public enum Waveform
        {
            SineWave,
            TriangularWave,
        }

        Vector3 originPosition;
        Quaternion originRotation;

        public Waveform waveform;

        public float delay;
        public float count;// How many times it repeat 在正弦波中代表震动频率，在三角波中，count的两倍为震动频率
        public float duation;

        public float amplitude;//max distance
        public float angle; //震动方向
		float startTime;
		public float time;

		public static void Begin(GameObject go, Waveform waveform,float delay, float duation,
		                         float count,float amplitude,float angle)
		{
			CameraShakeClient ss = go.AddComponent<CameraShakeClient> ();
			ss.waveform = waveform;
			ss.delay = delay;
			ss.duation = duation;
			ss.count = count;
			ss.amplitude = amplitude;
			ss.angle = angle;
			ss.time = 0.0f;
		}

        void Start()
        {
            startTime = Time.time + delay;
            originPosition = this.transform.localPosition;
            originRotation = this.transform.localRotation;
        }

        void Update()
        {
            if (Time.time < startTime)
            {
                return;
            }

			// The delay is measured with Time.time, but the shake itself runs on real frame time
			// multiplied by the battle speed factor and playpause, so a playpause of 0 freezes the
			// shake where it is.
			time +=Time.unscaledDeltaTime * Singleton<BattleClient>.me.accelerateArray[(int)Singleton<BattleClient>.me.currentAccelerate] *(int)Singleton<BattleClient>.me.playpause;
            if (time > duation)
            {
                transform.localPosition = originPosition;
                transform.localRotation = originRotation;
				UnityEngine.Object.Destroy (this);
                return;
            }

            if (waveform == Waveform.SineWave)
            {
				float f = time;
                // Amplitude fades linearly to zero: amplitude 1, duation 2 and time 0.5 give 0.75.
                // h is cycles per second, so count 4 over duation 2 gives 2 Hz.
                float xAmplitude = amplitude / duation * (duation - f);
                float h = count / duation;
                float i = xAmplitude * Mathf.Sin(h * f * Mathf.PI * 2);
                float j = i * Mathf.Cos(Mathf.Deg2Rad * angle);
                float k = i * Mathf.Sin(Mathf.Deg2Rad * angle);
                Vector3 g = new Vector3(originPosition.x, originPosition.y, originPosition.z);
                g.x += j;
                g.y += k;
                this.transform.localRotation = originRotation;
                this.transform.localPosition = g;
            }
            else if (waveform == Waveform.TriangularWave)
            {
                float count = this.count * 2.0f;
                float period = duation / count;//周波
                // Like the sine branch, this uses the battle time, so speed factor and
                // pause affect it.
                float j = time / period;
                float floor = Mathf.Floor(j);
                float ceil = Mathf.Ceil(j);
                // p1 and p2 are the fading peaks at the half-period boundaries on either side of
                // the current time, negated on even indices so their signs alternate, and Lerp
                // joins them. Example: amplitude 1, count 2 and duation 2 give a period of 0.5; at
                // time 0.75, j is 1.5, p1 is 0.75, p2 is -0.5 and the offset is 0.125.
                float p1 = amplitude / count * (count - floor);
                float p2 = amplitude / count * (count - ceil);
                if ((int)floor % 2 == 0)
                {
                    p1 = -p1;
                }
                if ((int)ceil % 2 == 0)
                {
                    p2 = -p2;
                }

                float part = j - floor;
                float i1 = Mathf.Lerp(p1, p2, part);

                float h = i1 * Mathf.Cos(Mathf.Deg2Rad * angle);
                float k = i1 * Mathf.Sin(Mathf.Deg2Rad * angle);

                Vector3 g = new Vector3(originPosition.x, originPosition.y, originPosition.z);
                g.x += h;
                g.y += k;
                this.transform.localPosition = g;
            }
        }

        void Shake()
        {
            // Restarts the delay window from now and re-reads only the position; the accumulated
            // time is not reset.
            startTime = Time.time;
            originPosition = this.transform.localPosition;
        }
    }
}
