/*
 * Plays scripted dialogue at set points of a battle through the shared dialog panel. For normal
 * instance battles, the dialogue id comes from a '|'-separated list in the instance's table row.
 * For the fake battle, a lazily built step-to-dialogue map supplies the id, and each entry is
 * removed once used. A BattleClientDebug instance disables both paths.
 */
using System;
using System.Collections.Generic;
using UI;
using Client.Data;
using UnityEngine;


namespace BattleClient
{
	public class ClientPlaystory
	{
        public ClientPlaystory()
		{
		}
		
        /// <summary>
        /// Returns false without showing anything when debugging, outside BattleType_None, or when
        /// the player already has a record for the current instance. For example, with Dialogue
        /// "0|5|7", idx 1 plays dialogue 5, idx 0 returns false, and idx 3 is out of range.
        /// </summary>
        public static bool PlayInstanceStroy(int idx, Action<ActionObject> action)
		{
            if (BattleClientDebug.GetInstance() != null) return false;
            if (Singleton<BattleClient>.me.battleType != BattleInterface.BattleType.BattleType_None) return false;
            if (Singleton<UserData>.me.player.Instance.Instances.ContainsKey(GameData.Ins.currentInsanceId)) { return false; }

			string dynamicDialogue = Singleton<Table<InstanceData>>.me.GetById(GameData.Ins.currentInsanceId).Dialogue;
			if ( dynamicDialogue == null ) return false;

			string[] diaArr = dynamicDialogue.Split('|');
			if ( idx > diaArr.Length -1) return false;

			// int.Parse throws if the entry is not numeric. A value of 0 marks "no dialogue here".
			int diaId = int.Parse( diaArr[idx] );
			if ( diaId == 0) return false;

			if(!PanelManage.me.GetPanel<UiDialogCommon>(PanelID.DialogPanel)
						.Say( 1000, diaId, 101, action, true))
			{
				Debuger.LogWarning("Play Instance Story Error with dialogid(" + diaId + ").");
				return false;
			}

			// The battle panel is hidden only after Say succeeds. action is handed to Say and is
			// not called here.
			PanelManage.me.getPanelById(PanelID.BattlePanelClient).SetVisible(false);
            return true;
		}

        /// <summary>
        /// Outside a fake battle, cb runs at once. Otherwise cb runs at once when the step has no
        /// entry or Say fails, or is passed to the dialog's completion action.
        /// </summary>
        public static void PlayFakeBattleStory(int step, Action cb)
        {
            if (BattleClientDebug.GetInstance() != null && cb != null)
            {
                cb();
                return;
            }
            if (Singleton<BattleClient>.me.battleType != BattleInterface.BattleType.BattleType_FakeBattle)
            {
                if (cb != null) { cb(); }
                return;
            }

            if (fakeBattleStory == null) { InitFakeBattleStoryData();};
			Debuger.LogWarning("PlayFakeBattleStory:step(" + step + ")");
            if (fakeBattleStory.ContainsKey(step))
            {
                int key = fakeBattleStory[step];
                // Removed before playing, so each step's dialogue plays at most once while this
                // static map lives.
                fakeBattleStory.Remove(step);

                if (!PanelManage.me.GetPanel<UiDialogCommon>(PanelID.DialogPanel)
                            .Say(1000, key, 102, o =>
                            {
                                if (cb != null) { cb(); }
                                return;
                            }, true))
                {
                    if (cb != null) { cb(); }
                }
                return;
            }
            if (cb != null) { cb(); }
        }
        private static void InitFakeBattleStoryData()
        {
            fakeBattleStory = new Dictionary<int, int>();
            fakeBattleStory.Add(1, 101);
            fakeBattleStory.Add(4, 102);
            fakeBattleStory.Add(8, 103);
            fakeBattleStory.Add(11, 106);
            fakeBattleStory.Add(15, 108);
            fakeBattleStory.Add(20, 109);

            fakeBattleStory.Add(99, 99);
            fakeBattleStory.Add(100, 100);
            fakeBattleStory.Add(101, 104);
            fakeBattleStory.Add(102, 105);
        }

        /// <summary>
        /// Null until the first fake-battle call, then built by InitFakeBattleStoryData.
        /// </summary>
        public static Dictionary<int,int> fakeBattleStory;
	}
}
