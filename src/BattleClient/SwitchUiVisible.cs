/*
 * Shows or hides the battle panel content and the boss effect after a delay, except in KOF
 * battles, then removes itself.
 */
namespace BattleClient
{
    using System;
    using UI;
    using UnityEngine;

    public class SwitchUiVisible : MonoBehaviour
    {
        public float delay;
        public float duation;
        public ClientRole role;
        public float startTime;
        public float endTime;
        public bool showhide;

        public static void Begin(ClientRole role, float delay, float duation, bool showhide)
        {
            SwitchUiVisible visible = role.model.AddComponent<SwitchUiVisible>();
            visible.delay = delay;
            visible.duation = duation;
            visible.showhide = showhide;
            visible.role = role;
        }

        private bool ishaveexec = false;
        private void Start()
        {
            this.ishaveexec = false;
            // With zero delay the change runs at once in Start and duation is ignored. ishaveexec
            // stops Update from running it a second time before the deferred Destroy takes effect.
            if (this.delay == 0)
            {
                this.ishaveexec = true;
                this.Exec();
                UnityEngine.Object.Destroy(this);
            }
            this.startTime = Time.time + this.delay;
            this.endTime = this.startTime + this.duation;
        }

        private void Exec()
        {
            // In KOF battles neither the panel nor the boss effect is touched, though the
            // component is still removed.
            if (Singleton<BattleClient>.me.battleType != BattleInterface.BattleType.BattleType_KOF)
            {
                PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient).ShowContent(showhide);
                BattleClientScene.GetInstance().SetBossEffectVisable(showhide);
            }
        }

        private void Update()
        {
            if (Time.time > this.endTime  && !this.ishaveexec)
            {
                Exec();
                UnityEngine.Object.Destroy(this);
            }
        }
    }
}
