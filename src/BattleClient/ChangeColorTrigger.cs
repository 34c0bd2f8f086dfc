/*
 * Holds a start time and a starting color, both set by the constructor. ToString gives
 * m_fStartTime(value) followed by the color's own text.
 */
using UnityEngine;

using BattleInterface;

namespace BattleClient
{
    public class ChangeColorTrigger
    {
        public float    m_fStartTime;
        public Color    m_StartColor;

        public ChangeColorTrigger(float fStartTime,Color colorStart)
        {
            m_fStartTime = fStartTime;
            m_StartColor = colorStart;
        }

        public override string ToString()
        {
            string strValue = string.Empty;
            strValue = strValue + "m_fStartTime(" + m_fStartTime + ")," +
                m_StartColor.ToString();
            return strValue;
        }
    }
}
