/*
 * Draws line effects between the attacker's fire bone and each target's bone for a timed window.
 * Update creates the pooled line objects on the first frame inside the window and repositions them
 * every frame until m_fEndTime. After that it returns them to the effect pool and removes the
 * component. RayLine and ReverseRayLine use one two-point line per target, kept in
 * m_mapLineRenders; MulLine uses a single shared line through the attacker and all targets. Init
 * sets the window and is called from Start.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BattleClient
{
    public class LinkCtrl : MonoBehaviour
    {
		public float m_fDelay = 0.0f;
        public LinkType m_eLineType;
        public string m_strLineRes;
        public float m_fDuation;
		public string m_strFireBone;
		public string m_strTargetBone;
        /// <summary>
        /// Set by Init from m_fDelay and m_fDuation; the active window is [m_fStartTime,
        /// m_fEndTime).
        /// </summary>
        private float m_fStartTime;
        private float m_fEndTime;
        /// <summary>
        /// Guards CreateLine so the lines are built only once per window.
        /// </summary>
        private bool m_bFire;

        public float m_fFireStartTime;          //飞行动画开始时间，<=0时直接持续
        public float m_fFireFinishTime;         //飞行动画时间，<=0时直接持续
        public ClientRole[] m_aTargetRoles;
		public ClientRole m_attacker;

        private GameObject m_objLine;
        private LineRenderer m_line;        //共用，多线
        /// <summary>
        /// Maps each per-target line object to its LineRenderer; used only by the one-to-one types.
        /// </summary>
        private Dictionary<GameObject, LineRenderer> m_mapLineRenders = new Dictionary<GameObject, LineRenderer>() ;

        void Start()
        {
            Init();
        }

        public void Init()
        {
			m_fStartTime = Time.time + m_fDelay;
            m_fEndTime = m_fStartTime + m_fDuation;
            m_bFire = false;
        }

        void Update()
        {
            if (Time.time >= m_fStartTime && Time.time < m_fEndTime)
            {
                if (!m_bFire)
                {
                    CreateLine();
                    m_bFire = true;
                }
                UpdateLine();
            }
            else if (Time.time >= m_fEndTime)
            {
                ProcessEnd();
                Destroy(this);
            }
        }

        //创建线条
        private void CreateLine()
        {                       
            // RayLine and ReverseRayLine get one two-point line per target; MulLine gets one line
            // with a point for the attacker plus one per target.
            if (m_eLineType == LinkType.RayLine || m_eLineType == LinkType.ReverseRayLine)
            { //一对一
                for (int i = 0; i < m_aTargetRoles.Length; i++)
                {
                    GameObject objLine = Singleton<ObjectsPoolMgr>.me.CreateEffectObject("Effects/", m_strLineRes, true);
                    LineRenderer line = objLine.GetComponent<LineRenderer>();
                    line.numPositions = 2;
                    m_mapLineRenders.Add(objLine, line);
                }
            }
            else if (m_eLineType == LinkType.MulLine)
            { //一对多
                m_objLine = Singleton<ObjectsPoolMgr>.me.CreateEffectObject("Effects/", m_strLineRes, true);
                m_line = m_objLine.GetComponent<LineRenderer>();
                m_line.numPositions = m_aTargetRoles.Length + 1;
            }
        }

        //跟时间更新线条位置 (一对多，一对一 可以根据线条类型做下处理)
        private void UpdateLine()
        {
            // fLerp stays 1 except during the grow phase at the start and the retract phase at the
            // end; if the two phases overlap, the grow phase wins because it is tested first.
            float fLerp = 1.0f;
            float fTime = Time.time;
            bool bReverseRayline = false;
            if (Time.time <= (m_fStartTime + m_fFireStartTime) && m_fFireStartTime > 0)
            {
                fLerp = (fTime - m_fStartTime) / m_fFireStartTime;
            }
            else if (Time.time >= (m_fEndTime - m_fFireFinishTime) && m_fFireFinishTime > 0)
            {
                // Retract phase: e.g. end 3 and finish time 0.5 give, at 2.75, 1 - 0.25/0.5 = 0.5,
                // falling to 0 at the end.
                fLerp = 1.0f - (fTime - (m_fEndTime - m_fFireFinishTime)) / m_fFireFinishTime;
                // The endpoints are swapped while retracting, so each line shrinks toward the end
                // it grew to.
                bReverseRayline = true;
            }           

            if (m_eLineType == LinkType.RayLine)
            {   //一对一
                int index = 0;
                Vector3 vecPointBegin = GetLinePoint(m_attacker, m_strFireBone);
                // Each enumerated line is paired with m_aTargetRoles[index] by counting.
                foreach (KeyValuePair<GameObject, LineRenderer> pair in m_mapLineRenders)
                {
                    Vector3 vecPointEnd = GetLinePoint(m_aTargetRoles[index], m_strTargetBone);
                    if (!bReverseRayline)
                    {
                        SetLinePoint(pair.Value, vecPointBegin, vecPointEnd, fLerp);
                    }
                    else
                    {
                        SetLinePoint(pair.Value, vecPointEnd, vecPointBegin, fLerp);
                    }      
                    index++;
                }
            }
            else if (m_eLineType == LinkType.MulLine)
            {   //一对多
                // MulLine ignores fLerp: every point jumps straight to its bone.
                if (m_line != null)
                {
                    SetLinePoint(m_line, m_attacker, m_strFireBone, 0);
                    if (m_aTargetRoles != null)
                    {
                        for (int i = 0; i < m_aTargetRoles.Length; i++)
                        {
                            SetLinePoint(m_line, m_aTargetRoles[i], m_strTargetBone, i + 1);
                        }
                    }
                }
            }
            else if (m_eLineType == LinkType.ReverseRayLine)
            {
                int index = 0;
                // Same as RayLine with the ends swapped: lines grow from each target's bone toward
                // the attacker.
                Vector3 vecPointEnd = GetLinePoint(m_attacker, m_strFireBone);
                foreach (KeyValuePair<GameObject, LineRenderer> pair in m_mapLineRenders)
                {
                    Vector3 vecPointBegin = GetLinePoint(m_aTargetRoles[index], m_strTargetBone);
                    if (!bReverseRayline)
                    {
                        SetLinePoint(pair.Value, vecPointBegin, vecPointEnd, fLerp);
                    }
                    else
                    {
                        SetLinePoint(pair.Value, vecPointEnd, vecPointBegin, fLerp);
                    }   
                    index++;
                }
            }
        }

        /// <summary>
        /// Leaves the point at its previous position when the role, the line or the bone is
        /// missing.
        /// </summary>
        private void SetLinePoint(LineRenderer line, ClientRole role, string strBone, int iPointIndex)
        {
            if (role != null && line != null)
            {
                GameObject objBone = Utils.FindGameObjectInChildren(strBone, role.model.transform);
                if (objBone != null)
                {
                    line.SetPosition(iPointIndex, objBone.transform.position);
                }
            }
        }

        //销毁相关
        private void ProcessEnd()
        {
            if (m_eLineType == LinkType.RayLine || m_eLineType == LinkType.ReverseRayLine)
            {
                foreach (KeyValuePair<GameObject, LineRenderer> pair in m_mapLineRenders)
                {
                    // Points are cleared before the objects go back to the pool, so the lines draw
                    // nothing.
                    pair.Value.numPositions = 0;
                    Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(pair.Key, "Effects/", false, false);
                }

                m_mapLineRenders.Clear();
            }
            else if (m_eLineType == LinkType.MulLine)
            {
                if (m_line != null)
                {
                    m_line.numPositions = 0;
                }
                Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(m_objLine, "Effects/", false, false);
            }
        }

        private Vector3 GetLinePoint(ClientRole role, string strBone)
        {
            // Falls back to the world origin when the role is null or the bone is not found.
            Vector3 vecPoint = Vector3.zero;
            if (role != null)
            {
                GameObject objBone = Utils.FindGameObjectInChildren(strBone, role.model.transform);
                if (objBone != null)
                {
                    vecPoint = objBone.transform.position;
                }
            }
            return vecPoint;
        }

        //两点之间插值 
        private void SetLinePoint(LineRenderer line, Vector3 vecPoint0, Vector3 vecPoint1, float fLerp)
        {
            if (line != null)
            {
                // Point 1 is placed fLerp of the way from vecPoint0 to vecPoint1; e.g. 0.5 puts it
                // at the midpoint.
                Vector3 vecPoint = (vecPoint1 - vecPoint0) * fLerp + vecPoint0;
                line.SetPosition(0, vecPoint0);
                line.SetPosition(1, vecPoint);
            }
        }
    }
}
