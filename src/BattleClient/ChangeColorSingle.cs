/*
 * Schedules camera background colour changes as a time-sorted list of triggers, each holding a
 * moment and a colour. AddChangeColor adds a pair per request: one that switches to the requested
 * colour at its start and one that switches back at its end, and it drops any older triggers that
 * fall between them. Update applies every trigger whose time has come and removes it. Once the
 * list is empty, Update hands the view back to the battle background.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace BattleClient
{
    //只支持单个指定颜色
    public class ChangeColorSingle : MonoBehaviour
    {
        /// <summary>
        /// Kept sorted by m_fStartTime; AddChangeColor depends on this order when it places new
        /// triggers.
        /// </summary>
        public List<ChangeColorTrigger> m_listTriggers = new List<ChangeColorTrigger>();
        /// <summary>
        /// Scratch list, so due triggers are removed after the scan rather than while
        /// m_listTriggers is being indexed.
        /// </summary>
        private List<ChangeColorTrigger> m_listFinishTrigger = new List<ChangeColorTrigger>();

        void Update()
        {
            for (int i = 0; i < m_listTriggers.Count; i++)
            {
                ChangeColorTrigger trigger = m_listTriggers[i];
                // Due triggers are applied in list order, so when several fall due in one frame
                // the colour of the latest one is what remains.
                if (trigger.m_fStartTime <= Time.time)
                {
                    SetColor(trigger.m_StartColor);
                    m_listFinishTrigger.Add(trigger);
                }
            }
            for (int i = 0; i < m_listFinishTrigger.Count; i++)
            {
                m_listTriggers.Remove(m_listFinishTrigger[i]);
                // Runs when the last trigger is consumed, after SetColor has already hidden the
                // battle background in this frame.
                if (m_listTriggers.Count == 0)
                {
                    BattleClientScene.GetInstance().ChangeShowBattleBg(true);
                }
            }
            m_listFinishTrigger.Clear();
        }

        public void Init()
		{
			m_listTriggers.Clear();
		}

        public void AddChangeColor(float fDelay, float fDuration, Color colorInput)
		{
			// fDelay and fDuration are seconds from now; e.g. delay 1 and duration 2 at time 10
			// give a pair at 11 and 13.
			float fStartTime = Time.time + fDelay;
			float fEndTime = fStartTime + fDuration;
            Color colorFrom = BattleClientScene.GetInstance().GetCameraInitBKColor();

			ChangeColorTrigger triggerFrom = new ChangeColorTrigger(fStartTime, colorInput);
			// By default the end trigger restores the camera's initial colour; the middle branch
			// below may replace this with the colour in effect at fEndTime.
			ChangeColorTrigger triggerTo = new ChangeColorTrigger(fEndTime, colorFrom);

			if (m_listTriggers.Count > 0)
			{
				ChangeColorTrigger triggerLast = m_listTriggers[m_listTriggers.Count - 1];
				ChangeColorTrigger triggerFirst = m_listTriggers[0];
				// Ties go before existing triggers with the same time, both here and in the scan
				// below.
				if (fStartTime <= triggerFirst.m_fStartTime)
				{
					m_listTriggers.Insert(0, triggerFrom);
				}
				else if (fStartTime > triggerLast.m_fStartTime)
				{
					m_listTriggers.Add(triggerFrom);
				}
				else
				{
					int iSize = m_listTriggers.Count;
					int indexInsert = 0;
					for (int i = 0; i < iSize; i++)
					{
						ChangeColorTrigger triggerTemp = m_listTriggers[i];
						if (triggerTemp.m_fStartTime >= fStartTime)
						{
							indexInsert = i;
							break;
						}
					}
					m_listTriggers.Insert(indexInsert, triggerFrom);
				}

				int indexFromTrigger = m_listTriggers.IndexOf(triggerFrom);
				// triggerFirst and triggerLast are the bounds from before triggerFrom was
				// inserted.
				if (fEndTime >= triggerLast.m_fStartTime)
				{
					m_listTriggers.Add(triggerTo);
				}
				else if (fEndTime < triggerFirst.m_fStartTime)
				{
					m_listTriggers.Insert(1, triggerTo);
				}
				else
				{
					int iSize = m_listTriggers.Count;
					int indexInsert = iSize - 1;
					for (int i = iSize - 1; i >= 0; i--)
					{
						ChangeColorTrigger triggerTemp = m_listTriggers[i];
						if (triggerTemp.m_fStartTime <= fEndTime)
						{
							indexInsert = i;
							break;
						}
					}

					// Worked case: list [5 red, 6 blue (new), 8 initial] with fEndTime 7; the
					// backward scan stops at 6, which is the new trigger itself, so the colour
					// before it, red, is restored at 7.
					if (indexFromTrigger == indexInsert)
					{
						triggerTo.m_StartColor = m_listTriggers[indexInsert - 1].m_StartColor;
					}
					else
					{
						triggerTo.m_StartColor = m_listTriggers[indexInsert].m_StartColor;
					}
					m_listTriggers.Insert((indexInsert + 1), triggerTo);
				}
				int indexToTrigger = m_listTriggers.IndexOf(triggerTo);
				// Triggers strictly between the new pair are removed, so the new colour holds for
				// its whole span.
				if ((indexToTrigger - indexFromTrigger) > 1)
				{
					for (int i = (indexToTrigger - 1); i > indexFromTrigger; i--)
					{
						m_listTriggers.RemoveAt(i);
					}
				}
			}
			else
			{
				m_listTriggers.Add(triggerFrom);
				m_listTriggers.Add(triggerTo);
			}
		}

        private void SetColor(Color colorInput)
        {
            Camera camera = BattleClientScene.GetInstance().GetBattleCamera();
			camera.clearFlags = CameraClearFlags.SolidColor;
            camera.backgroundColor = colorInput;

            BattleClientScene.GetInstance().ChangeShowBattleBg(false);
        }

		public void Show()
		{
			Debug.Log("Show:" + m_listTriggers.Count);
			for (int i = 0; i < m_listTriggers.Count; i++)
			{
				ChangeColorTrigger trigger = m_listTriggers[i];
				Debug.Log("index(" + i + "):" + trigger.ToString());
			}
		}
    }
}
