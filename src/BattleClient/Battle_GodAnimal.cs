/*
 * Runs the switch into a god-animal battle on the client. Init clears the Mp of the role at index
 * 6 of BattleClient.me.roles, and onEvent handles round-over and battle-over events.
 * AnimalToBattle puts the battle into GodAnimalBattle mode and reprocesses the battle data for the
 * animal. For camp 0 it also moves the battle panel into animal mode. It then plays the animal's
 * entrance (chuchang) skill group with the animal as attacker and swaps the scene visibility.
 * GetAnimalToBattleDurationTime measures that same skill group, so a caller can tell how long the
 * transition lasts.
 */
using UI;

namespace BattleClient
{
    /// <summary>
    /// 召唤神兽
    /// </summary>
    public class Battle_GodAnimal : Singleton<Battle_GodAnimal>
    {
        public bool isCallingAnimal;

        public void Init()
        {
            // Reads the entry at index 6 of the local client's role array; a null entry means
            // there is nothing to reset.
            ClientRole role = BattleClient.me.roles[6];
            if (role != null)
            {
                role.data.Mp = 0;       // 说是要召唤坐骑者空神兽的怒气。
            }
        }

        public void onEvent(BattleEvent evt)
        {
            // A round-over event is only logged here; no value is changed.
            if (evt.eventType == BattleEventType.RoundOver)
            {
                Debuger.Log("Battle_GodAnimal get big round reach event to get Energy.");
            }


            if (evt.eventType == BattleEventType.BattleOver)
            {
                ExitCardAnimalBattle();
            }
        }

        /// <summary>
        /// 改变模型显示
        /// </summary>
        public void ChangeVisiblesToAnimal()
        {
            BattleClientScene.GetInstance().ChangeModelsVisible(false);
            BattleClientScene.GetInstance().ChangeEffectsVisible(false);
            BattleClientScene.GetInstance().ChangeModelsVisible1(true);
            BattleClientScene.GetInstance().ChangeFogVisible(false);
        }

        public void AnimalToBattle(ClientRole animalRole)
        {
            // The mode is switched before the battle data is reprocessed for the animal role.
            BattleClient.me.battleModeType = BattleModeType.GodAnimalBattle;
            BattleClient.me.ProcessAnimalRoleInBattleDatas();

			// Only a camp with index 0 moves the battle panel into animal mode; other camps skip
			// the UI change.
			if (animalRole.camp.campIndex == 0)
			{
				PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient).EnterCardAnimalBattle();
			}

            // This is the same chuchang group whose length GetAnimalToBattleDurationTime adds to
            // its 1 second base.
            SkillProcessData processData = new SkillProcessData();
            processData.attacker = animalRole;
            animalRole.expGroupSet.Get((int)BattleInterface.SkillExpGroupUseage.chuchang).Do(processData);

            // Normal models, effects and fog are hidden and the alternate model set is shown only
            // after the entrance group has started.
            ChangeVisiblesToAnimal();
        }

        public void ExitCardAnimalBattle()
        {
        }

        /// <summary>
        /// A 1 second base plus the length of the chuchang (entrance) skill group. For example, a 2.5 s
        /// group gives 3.5 s.
        /// </summary>
        public float GetAnimalToBattleDurationTime(ClientRole targetAnimal)
        {
            float animalTransTime = 1f;

            SkillExpParserGroup callSkillGroup = targetAnimal.expGroupSet.Get((int)BattleInterface.SkillExpGroupUseage.chuchang);
            // If the animal has no entrance group, only the 1 second base is returned.
            if (callSkillGroup != null)
            {
                animalTransTime += callSkillGroup.GetTotalDuation();
            }

            return animalTransTime;
        }
    }
}
