/*
 * Plays one skill sound from the "Audios/skill/" folder after delay seconds, then removes itself.
 * It also waits until the battle's hasInit is true, so the sound can come later than delay.
 */
namespace BattleClient
{
    using UnityEngine;
    
    public class RolePlaySound : MonoBehaviour
    {
        public AudioManager.ChannelName channel = AudioManager.ChannelName.Sound;
        public float delay;
        public float startTime;
        public float endTime;
        public string sound;

        private void Start()
        {
            this.startTime = Time.time + this.delay;
        }

        private void Update()
        {
            if ((Time.time > this.startTime) && Singleton<BattleClient>.me.hasInit)
            {
                // Sets the channel pitch from the current accelerate entry divided by 1.2. An
                // entry of 1.2 gives pitch 1, and 2.4 gives pitch 2.
                SingletonMonoBehaviour<AudioManager>.me.SetPitch(Singleton<BattleClient>.me.accelerateArray[(int)Singleton<BattleClient>.me.currentAccelerate] / 1.2f);
                SingletonMonoBehaviour<AudioManager>.me.Play("Audios/skill/" + this.sound, this.channel, false, true);
                UnityEngine.Object.Destroy(this);
            }
        }
    }
}
