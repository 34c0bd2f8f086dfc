/*
 * Wraps the ParticleSystem on the same object and times one run against its main duration. When
 * the run ends, it stops the system, re-enables clicking and runs the callback given to Play once.
 */
using UnityEngine;

//特效类
public class MyParticleSystem : MonoBehaviour
{
    public ParticleSystem mParticle;        //粒子发射器
    private float time;                     //粒子播放总时间
    private System.Action endDo;             //结束后执行的方法
    private float net;                      //已播放时间

    private void Awake()
    {
        mParticle = gameObject.GetComponent<ParticleSystem>();
        time = mParticle.main.duration;
        mParticle.Stop();
    }

    //播放粒子特效
    public void Play(System.Action _endDo, bool clickControl)
    {
        endDo = _endDo;
        // Elapsed time is reset only here; the parameterless Play keeps the previous count.
        net = 0;
        mParticle.Play();
        //粒子播放期间不让人乱点
        if (clickControl)
            GameData.Ins.IsCanClick = false;
    }

    public void Play()
    {
        mParticle.Play();
    }

    //停止粒子特效
    public void Stop()
    {
        mParticle.Stop();
        GameData.Ins.IsCanClick = true;
    }

    private void Update()
    {
        if (mParticle.isPlaying)
        {
            net += Time.deltaTime;
            // With a 2 s duration at 60 fps, this is reached after about 120 frames.
            if (net >= time)
            {
                ParticlePlayEndDo();
            }
        }
    }

    private void ParticlePlayEndDo()
    {
        Stop();
        if (null != endDo)
        {
            endDo();
            endDo = null;
        }
    }
}
