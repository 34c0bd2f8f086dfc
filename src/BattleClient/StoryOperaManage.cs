/*
 * Picks and runs the scripted sequence for the current battle wave. CreateStoryOpera reads the
 * BattleClient's current state and fake-battle status to choose a story type, and a factory turns
 * the type into a StoryOperaCtrl subclass. The manager keeps only that one controller, forwards
 * OnUpdate to it, and reports its end flag through IsEndStoryOpera.
 */
using Client;
using UnityEngine;

namespace BattleClient
{
    public class StoryOperaManage
    {
        /// <summary>
        /// Holds one controller at a time; creating a new one replaces the previous controller
        /// without calling its LeaveState.
        /// </summary>
        StoryOperaCtrl m_curStroyCtrl;
        public StoryOperaManage()
        {
            Init();
        }
        public void Init()
        {
            
        }
        public void OnUpdate()
        {
            // Before any controller exists, updates do nothing.
            if (m_curStroyCtrl != null)
            {
                m_curStroyCtrl.OnUpdate();
            }
        }
        public void CreateStoryOpera()
        {
            BattleClient client = Singleton<BattleClient>.me;
            BattleState state = client.currentState;
            // Wave-start states get a start sequence. Fake battles use special ones for waves 1
            // and 2, and every other wave falls back to the normal sequence.
            if (state is BattleState_BanchStart)
            {
                StoryOperaType eType = StoryOperaType.BanchStartNormal;
                if (client.IsFakeBattle())
                {
                    if (client.banch == 1)
                    {
                        eType = StoryOperaType.BanchStartFakeOne;
                    }
                    else if (client.banch == 2)
                    {
                        eType = StoryOperaType.BanchStartFakeTwo;
                    }
                }
                m_curStroyCtrl = CreateStoryOperaCtrl(eType);
            }
            else if (state is BattleState_BanchOver)
            {
                StoryOperaType eType = StoryOperaType.BanchOverNormal;
                // Every wave-over state in a fake battle uses the FakeOne sequence, whatever the
                // wave number.
                if (client.IsFakeBattle())
                {
                    eType = StoryOperaType.BanchOverFakeOne;
                }
                m_curStroyCtrl = CreateStoryOperaCtrl(eType);
            }
            else
            {
                // For any other state, only an error is logged, and the previous controller stays
                // in place.
                Debuger.LogError("Error StoryOperaManage;stateName("+state.stateName+")");
            }
        }
        public void CreateStoryOperaStartNormal()
        {
            m_curStroyCtrl = CreateStoryOperaCtrl(StoryOperaType.BanchStartNormal);
        }
        StoryOperaCtrl CreateStoryOperaCtrl(StoryOperaType eStoryType)
        {
            Debuger.Log("CreateStoryOperaCtrl:eStoryType(" + eStoryType + ")_"+Time.time);
            StoryOperaCtrl contrl;
            switch (eStoryType)
            {
                case StoryOperaType.BanchOverNormal:
                    contrl = new StoryOperaBanchOverNormal(eStoryType);
                    break;
                case StoryOperaType.BanchStartFakeOne:
                    contrl = new StoryOperaBanchStartFakeOne(eStoryType);
                    break;
                case StoryOperaType.BanchOverFakeOne:
                    contrl = new StoryOperaBanchOverFakeOne(eStoryType);
                    break;
                case StoryOperaType.BanchStartFakeTwo:
                    contrl = new StoryOperaBanchStartFakeTwo(eStoryType);
                    break;
                case StoryOperaType.BanchStartNormal:
                // Any type without its own case, BanchStartNormal included, gets the normal start
                // sequence.
                default:
                    contrl = new StoryOperaBanchStartNormal(eStoryType);
                    break;
            }
            return contrl;
            
        }
        public bool IsEndStoryOpera()
        {
            // Returns false when no controller has been created, so callers waiting for the end
            // keep waiting.
            if (m_curStroyCtrl != null)
            {
                return m_curStroyCtrl.IsEndStoryOpera();
            }
            return false;
        }
    }
}
