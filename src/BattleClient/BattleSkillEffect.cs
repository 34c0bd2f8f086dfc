/*
 * Spawns pooled effect objects and returns them to the pool once their lifetime runs out, next to
 * two small one-shot triggers. PlayEffect takes an object from ObjectsPoolMgr, places it and wraps
 * it in an EffectLifeCtrl that records its lifetime and pool path. Each manager OnUpdate advances
 * every wrapper by Time.deltaTime and hands expired objects back through ProcessEffectObjectDead
 * under the path they were created with. Callers poll TimePoint and Counter themselves.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

namespace BattleClient {
	public class TimePoint {
		public float delay;
		public float startTime;
		public float realstartTime;
		/// <summary>
		/// Starts true, so Try and TryReal return false until Reset arms the point.
		/// </summary>
		public bool hasTriggerd = true;

		public TimePoint() {
		}

		public void Disable() {
			hasTriggerd = true;
		}

		public void Reset(float delay) {
			hasTriggerd = false;
			this.delay = delay;
			startTime = Time.time + delay;
			realstartTime = Time.unscaledTime + delay;
		}

		/// <summary>
		/// Fires at most once per Reset: the first call at or after startTime returns true and
		/// disarms the point. Try and TryReal share the flag, so whichever fires first consumes it.
		/// </summary>
		public bool Try() {
			if (!hasTriggerd && Time.time >= startTime) {
				hasTriggerd = true;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same as Try but on unscaled time, so it keeps counting when Time.timeScale slows or
		/// pauses the game.
		/// </summary>
		public bool TryReal() {
			if (!hasTriggerd && Time.unscaledTime >= realstartTime) {
				hasTriggerd = true;
				return true;
			}
			return false;
		}
	}

	public class Counter {
		public Int32 counter;

		public Counter() {
		}

		public void Reset(Int32 counter) {
			this.counter = counter;
		}

		/// <summary>
		/// Returns true only on the call that takes the count from 1 to 0. After Reset(3) the calls
		/// return false, false, true, and then false, because a count of 0 is never decremented.
		/// </summary>
		public bool Try() {
			if (counter > 0) {
				counter--;
				if (counter == 0) {
					return true;
				}
			}
			return false;
		}

		public void Disable() {
			counter = 0;
		}
	};

	public class EffectLifeCtrl {
		private GameObject m_objEffect;
		private float m_fLifeTime;
		private float m_fElapseTime;
		private bool m_bIsDead;
		public string m_strEffectPath = "Effects/s_buff/";

		public EffectLifeCtrl(GameObject objEffect, float fLifeTime) {
			m_objEffect = objEffect;
			m_fLifeTime = fLifeTime;
			m_fElapseTime = 0.0f;
			m_bIsDead = false;
		}

		public void OnUpdate(float deltaTime) {
			m_fElapseTime += deltaTime;
			// A lifetime of 0 or less marks the effect dead on its first update.
			if (m_fElapseTime >= m_fLifeTime) {
				m_bIsDead = true;
			}
		}

		public bool IsDead() {
			return m_bIsDead;
		}

		public GameObject GetEffectObject() {
			return m_objEffect;
		}
	}

	public class BelvaVexEffectManager {
		public List<string> effectPrefabPath = new List<string>();

		private List<EffectLifeCtrl> m_listEffects = new List<EffectLifeCtrl>();
		private List<EffectLifeCtrl> m_listCollectEffects = new List<EffectLifeCtrl>();

		// path -> GameObject
		public Dictionary<string, GameObject> prefabDic;

		public BelvaVexEffectManager() {
		}

		void Awake() {

		}

		void Start() {
		}



		public void Init() {

			for (int i = 0; i < effectPrefabPath.Count; i++) {
				string effectName = effectPrefabPath[i];
				GameObject prefab = EffectResMgr.me.GetEffectResource("Effects/", effectName);
				prefabDic[effectName] = prefab;
			}
		}

		public void PlayEffect(string strEffectName, Vector3 pos, Quaternion rotation, float fLifeTime = 2.5f, string strEffectPath = "Effects/s_buff/") {

			if (strEffectName == null) {
				return;
			}

			GameObject objEffect = ObjectsPoolMgr.me.CreateEffectObject(strEffectPath, strEffectName, true);
			if (objEffect != null) {
				objEffect.transform.localScale = Vector3.one;
				objEffect.transform.position = pos;
				objEffect.transform.rotation = rotation;

				EffectLifeCtrl effectLifeCtrl = new EffectLifeCtrl(objEffect, fLifeTime);
				// Kept so the object goes back to the same pool path it was taken from.
				effectLifeCtrl.m_strEffectPath = strEffectPath;
				m_listEffects.Add(effectLifeCtrl);
			}
		}

		public void ClearEffects() {

		}

		public void OnUpdate() {

			var updateTime = Time.deltaTime;
			for (int i = 0; i < m_listEffects.Count; i++) { 
				EffectLifeCtrl objEffectLifeCtrl = m_listEffects[i];

				objEffectLifeCtrl.OnUpdate(updateTime);
				if (objEffectLifeCtrl.IsDead()) {
					m_listCollectEffects.Add(objEffectLifeCtrl);
				}
			}

			// Dead entries are collected first and removed in a second pass, so the first loop
			// never changes m_listEffects while indexing it. With the default 2.5 s lifetime at
			// about 60 fps, an effect is returned after roughly 150 updates.
			for (int i = 0; i < m_listCollectEffects.Count; i++) { 
				EffectLifeCtrl objEffectLifeCtrl = m_listCollectEffects[i];

				ObjectsPoolMgr.me.ProcessEffectObjectDead(objEffectLifeCtrl.GetEffectObject(), objEffectLifeCtrl.m_strEffectPath);

				m_listEffects.Remove(objEffectLifeCtrl);
			}

			// Emptied so the next OnUpdate doesn't hand the same objects back to the pool a second
			// time.
			if (m_listCollectEffects.Count > 0) {
				m_listCollectEffects.Clear();
			}
		}
	}
}
