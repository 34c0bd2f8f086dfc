/*
 * Defines skill-script steps: each class turns one tokenised line into fields in Parse and, in Do,
 * schedules its effect on the attacker. Most steps do this by adding a component to the attacker's
 * model that carries the step's delay. Parse calls base.Parse first, and each step reads its own
 * fields from words[2] on. GetTotalDuation reports how long a step runs after the skill starts:
 * delay alone, or delay plus duation where the step has a timed span. SwitchCamera and
 * SwitchVisible act only for an attacker in camps[0] unless npcEnabled is set.
 */
using System;

namespace BattleClient
{
	class SkillExp_PlaySound : SkillExpParser
	{
		public string sound;
		public AudioManager.ChannelName channelName;

		public SkillExp_PlaySound() : base(SkillExpType.PlaySound)
		{
		}

		public override void Parse(string[] words)
		{
			base.Parse(words);
			sound = words[2];
			// words[3] must exist. An empty token picks the SkillSound channel; any other text
			// must name a ChannelName member exactly, or Enum.Parse throws.
			if (string.IsNullOrEmpty(words[3]))
			{
				channelName = AudioManager.ChannelName.SkillSound;
			}
			else
			{
				channelName = (AudioManager.ChannelName)Enum.Parse(typeof(AudioManager.ChannelName), words[3]);
			}
		}

		public override void Do(SkillProcessData skillProcessData)
		{
			// Playback is handed to a RolePlaySound component that carries the delay; nothing
			// plays here directly.
			var com = skillProcessData.attacker.model.AddComponent<RolePlaySound>();
			com.delay = delay;
			com.sound = sound;
			com.channel = channelName;
		}

		public override float GetTotalDuation()
		{
			return delay;
		}
	}

	class SkillExp_ReleaseBuff : SkillExpParser
	{
		public SkillExp_ReleaseBuff() : base(SkillExpType.ReleaseBuff)
		{
		}

		public override void Parse(string[] words)
		{
			base.Parse(words);
		}

		public override void Do(SkillProcessData skillProcessData)
		{
		}

		public override float GetTotalDuation()
		{
			return delay;
		}
	}

	class SkillExp_ReleaseFly : SkillExpParser
	{
		private bool isFirstReleaseSkill = true;
		public bool isLastReleaseSkill = true;
		public bool IsFirstReleaseSkill { get { return isFirstReleaseSkill; } set { isFirstReleaseSkill = value; } }
		public SkillExp_ReleaseFly() : base(SkillExpType.ReleaseFly)
		{
		}

		public override void Parse(string[] words)
		{
			base.Parse(words);
		}

		public override void Do(SkillProcessData skillProcessData)
		{
			Debuger.Log("SkillExp_ReleaseFly.Do:"+ delay);
		}

		public override float GetTotalDuation()
		{
			return delay;
		}
	}

	class SkillExp_ReleaseSkill : SkillExpParser
	{
		public float deathDelay;
		private bool isFirstReleaseSkill = true;
		public bool isLastReleaseSkill = true;
		public bool IsFirstReleaseSkill { get { return isFirstReleaseSkill; } set { isFirstReleaseSkill = value; } }
		public SkillExp_ReleaseSkill() : base(SkillExpType.ReleaseSkill)
		{
		}

		//	delay	deathDelay

		public override void Parse(string[] words)
		{
			base.Parse(words);
			// TryParse leaves deathDelay at 0 when words[2] isn't a number.
			float.TryParse(words[2], out deathDelay);
		}

		public override void Do(SkillProcessData skillProcessData)
		{
		}

		public override float GetTotalDuation()
		{
			return delay;
		}
	}

	class SkillExp_RemoveBuff : SkillExpParser
	{
		public SkillExp_RemoveBuff() : base(SkillExpType.RemoveBuff)
		{
		}
	}

	class SkillExp_RepeatFly : SkillExpParser
	{
		private bool isFirstReleaseSkill = true;
		public bool isLastReleaseSkill = true;
		public bool IsFirstReleaseSkill { get { return isFirstReleaseSkill; } set { isFirstReleaseSkill = value; } }

		public SkillExp_RepeatFly() : base(SkillExpType.RepeatFly)
		{
		}

		public override void Parse(string[] words)
		{
			base.Parse(words);
		}

		public override void Do(SkillProcessData skillProcessData)
		{
		}

		public override float GetTotalDuation()
		{
			return delay;
		}
	}

	class SkillExp_ResetRole : SkillExpParser
	{
		public float duation;
		public SkillExp_ResetRole() : base(SkillExpType.ResetRole)
		{
		}

		public override void Parse(string[] words)
		{
			base.Parse(words);
			// A duation of 0, including one from an unparsable words[2], selects the instant reset
			// in Do.
			duation = 0;
			float.TryParse(words[2], out duation);
		}

		public override void Do(SkillProcessData skillProcessData)
		{
			// With no duation the model is snapped back by a RoleReset at delay. Otherwise it
			// travels back over duation seconds, using the rollback clip when the real model has
			// one.
			if (duation == 0)
			{
				var com = skillProcessData.attacker.model.AddComponent<RoleReset>();
				com.isMirror = skillProcessData.attacker.shouldMirror;
				com.delay = delay;
				com.isMirror = skillProcessData.attacker.shouldMirror;
				com.scale = skillProcessData.attacker.data.ModelScale;
			}
			else
			{
				if (HasRollbackAnimation(skillProcessData.attacker))
				{
					MoveBackWithRollback(skillProcessData.attacker);
				}
				else
				{
					MoveBackWithRun(skillProcessData.attacker);
				}
			}
		}

		/// <summary>
		/// Looks in realmodel's legacy Animation component for a clip named rollback; a missing
		/// role, model or component counts as no clip.
		/// </summary>
		public bool HasRollbackAnimation(ClientRole r)
		{
			if (r != null && r.realmodel != null)
			{
				UnityEngine.Animation ani = r.realmodel.GetComponent<UnityEngine.Animation>();
				if (ani != null && ani.GetClip("rollback") != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Schedules the move back, a run clip and a 180 degree turn at delay, then a reset and
		/// idle at delay + duation. For example, delay 0.5 and duation 1 turn and run from 0.5 s
		/// and reset and idle at 1.5 s, matching GetTotalDuation.
		/// </summary>
		public void MoveBackWithRun(ClientRole r)
		{
			var ComeBack = r.model.AddComponent<RoleComeback>();
			ComeBack.isMirror = r.shouldMirror;
			ComeBack.delay = delay;
			ComeBack.isMirror = r.shouldMirror;
			ComeBack.scale = r.data.ModelScale;
			ComeBack.duation = duation;
			r.AddPlayAnim("run", duation, delay);
			var Rotate = r.model.AddComponent<RoleRotate>();
			Rotate.role = r;
			Rotate.delay = delay;
			Rotate.angle = 180;
			var Reset = r.model.AddComponent<RoleReset>();
			Reset.isMirror = r.shouldMirror;
			Reset.delay = delay + duation;
			Reset.isMirror = r.shouldMirror;
			Reset.scale = r.data.ModelScale;
			r.AddPlayAnim("idle", 0, delay + duation);
		}

		/// <summary>
		/// Unlike MoveBackWithRun, this path adds no turn, reset or idle step; only the rollback
		/// clip plays for duation.
		/// </summary>
		public void MoveBackWithRollback(ClientRole r)
		{
			var ComeBack = r.model.AddComponent<RoleComeback>();
			ComeBack.isMirror = r.shouldMirror;
			ComeBack.delay = delay;
			ComeBack.isMirror = r.shouldMirror;
			ComeBack.scale = r.data.ModelScale;
			ComeBack.duation = duation;
			r.AddPlayAnim("rollback", duation, delay);
		}

		public override float GetTotalDuation()
		{
			return delay + duation;
		}
	}

	class SkillExp_RotateModel : SkillExpParser
	{
		private float duation;

		public SkillExp_RotateModel() : base(SkillExpType.RotateModel)
		{
		}

		public override void Parse(string[] words)
		{
			base.Parse(words);
			// float.Parse throws if words[2] is missing or not a number.
			duation = float.Parse(words[2]);
		}

		public override void Do(SkillProcessData skillProcessData)
		{
			var com = skillProcessData.attacker.model.AddComponent<RotateModel>();
			com.delay = delay;
			com.duation = duation;
		}

		public override float GetTotalDuation()
		{
			return delay;
		}
	}

	class SkillExp_SwitchCamera : SkillExpParser
	{
		public float duation;
		public SwitchTo switchTo;
		public bool npcEnabled;
		public SkillExp_SwitchCamera() : base(SkillExpType.SwitchCamera)
		{
		}

		public override void Parse(string[] words)
		{
			base.Parse(words);
			// duation and switchTo are required; npcEnabled falls back to false when words[4]
			// isn't True or False.
			duation = float.Parse(words[2]);
			switchTo = (SwitchTo)Enum.Parse(typeof(SwitchTo), words[3]);
			Boolean.TryParse(words[4], out npcEnabled);
		}

		public override void Do(SkillProcessData skillProcessData)
		{
			// myCamp is true for an attacker in camps[1] and is passed only to the skill camera.
			// SwitchTo values other than SceneCamera and SkillCamera do nothing.
			bool myCamp = skillProcessData.attacker.camp == BattleClient.me.camps[1];
			if (npcEnabled || skillProcessData.attacker.camp == BattleClient.me.camps[0])
			{
				if (switchTo == SwitchTo.SceneCamera)
				{
					SwitchCamera.ToSceneCamera(skillProcessData.attacker.model, delay, duation);
				}
				else if (switchTo == SwitchTo.SkillCamera)
				{
					SwitchCamera.ToSkillCamera(skillProcessData.attacker.model, delay, duation, myCamp);
				}
			}
		}

		public override float GetTotalDuation()
		{
			return delay + duation;
		}
	}

	class SkillExp_SwitchVisible : SkillExpParser
	{
		public float duation;
		private VisibleObjects objects;
		public bool showhide;
		public bool npcEnabled;

		public SkillExp_SwitchVisible() : base(SkillExpType.SwitchVisible)
		{
		}

		public override void Parse(string[] words)
		{
			base.Parse(words);

			// duation is never read from words, so it stays 0 and GetTotalDuation equals delay.
			duation = 0;
			objects = (VisibleObjects)Enum.Parse(typeof(VisibleObjects), words[2]);

			// Boolean.Parse accepts only True or False, ignoring case, and throws otherwise, while
			// npcEnabled falls back to false.
			showhide = Boolean.Parse(words[3]);
			Boolean.TryParse(words[4], out npcEnabled);
		}

		private void AddAllRolesTo(ref System.Collections.Generic.List<ClientRole> roles)
		{
			foreach (var item in BattleClient.me.roles)
			{
				// Roles with null data are left out.
				if (item != null && item.data != null)
				{
					roles.Add(item);
				}
			}
		}

		private void RemoveRoleFrom(ref System.Collections.Generic.List<ClientRole> roles, ClientRole r)
		{
			roles.Remove(r);
		}

		/// <summary>
		/// List.Remove drops one occurrence per target and ignores targets not in the list.
		/// </summary>
		private void RemoveRolesFrom(ref System.Collections.Generic.List<ClientRole> roles, ClientRole[] rs)
		{
			for (int i = 0; i < rs.Length; i++)
			{
				var r = rs[i];
				roles.Remove(r);
			}
		}

		/// <summary>
		/// In GodAnimalBattle, CardAnimal roles keep their current visibility.
		/// </summary>
		private void ChangeRolesVisible(System.Collections.Generic.List<ClientRole> roles, bool showhide)
		{
			foreach (var item in roles)
			{
				if (BattleClient.me.battleModeType == BattleModeType.GodAnimalBattle)
				{
					if (item.type != RoleType.CardAnimal)
					{
						SwitchModelVisible.Begin(item, delay, duation, showhide);
					}
				}
				else
					SwitchModelVisible.Begin(item, delay, duation, showhide);
			}
		}

		private void SwitchVisible_AttacksBuffEffect(SkillProcessData skillProcessData)
		{
			// The mask change is deferred by a DelayOperation on the attacker's model so it
			// happens at delay, like the other cases.
			var delay_operation = skillProcessData.attacker.model.AddComponent<DelayOperation>();
			delay_operation.delay = delay;
			if (showhide)
				delay_operation.operFunc = () => { skillProcessData.attacker.SetMask(RoleMask.ShowBuffEffect); };
			else
				delay_operation.operFunc = () => { skillProcessData.attacker.ClearMask(RoleMask.ShowBuffEffect); };
		}

		private void SwitchVisible_AllExceptAttacker(SkillProcessData skillProcessData)
		{
			var roles = new System.Collections.Generic.List<ClientRole>();
			AddAllRolesTo(ref roles);
			RemoveRoleFrom(ref roles, skillProcessData.attacker);
			ChangeRolesVisible(roles, showhide);
		}

		private void SwitchVisible_ExceptAttackAndTarget(SkillProcessData skillProcessData)
		{
			var roles = new System.Collections.Generic.List<ClientRole>();
			AddAllRolesTo(ref roles);
			RemoveRoleFrom(ref roles, skillProcessData.attacker);
			RemoveRolesFrom(ref roles, skillProcessData.skillTargets);
			ChangeRolesVisible(roles, showhide);
		}

		public override void Do(SkillProcessData skillProcessData)
		{
			if (npcEnabled || skillProcessData.attacker.camp == BattleClient.me.camps[0])
			{
				// Scene cases are skipped entirely in GodAnimalBattle, and any VisibleObjects
				// value without a case does nothing.
				switch (objects)
				{
					case VisibleObjects.SceneModel:
					case VisibleObjects.SceneEffects:
					case VisibleObjects.SceneFog:
					case VisibleObjects.SceneModel1:
						if (BattleClient.me.battleModeType == BattleModeType.GodAnimalBattle)
						{
							return;
						}
						SwitchSceneVisible.Begin(skillProcessData.attacker.model, delay, duation, objects, showhide);
						break;
					case VisibleObjects.AttacksModel:
						SwitchModelVisible.Begin(skillProcessData.attacker, delay, duation, showhide);
						break;
					case VisibleObjects.ExceptAttackAndTarget:
						SwitchVisible_ExceptAttackAndTarget(skillProcessData);
						break;
					case VisibleObjects.BattleUi:
						SwitchUiVisible.Begin(skillProcessData.attacker, delay, duation, showhide);
						break;
					case VisibleObjects.AllExceptAttacker:
						SwitchVisible_AllExceptAttacker(skillProcessData);
						break;
					case VisibleObjects.AttacksBuffEffect:
						SwitchVisible_AttacksBuffEffect(skillProcessData);
						break;
					default:
						break;
				}
			}
		}

		public override float GetTotalDuation()
		{
			return delay + duation;
		}
	}

	class SkillExp_TimeScale : SkillExpParser
	{
		private float timescale;

		public SkillExp_TimeScale() : base(SkillExpType.TimeScale)
		{
		}

		//	delay	timescale

		public override void Parse(string[] words)
		{
			base.Parse(words);
			timescale = float.Parse(words[2]);
		}

		public override void Do(SkillProcessData skillProcessData)
		{
			// TimeScale receives the delay and the target scale; the step's reported duration
			// counts only the delay.
			var com = skillProcessData.attacker.model.AddComponent<TimeScale>();
			com.delay = delay;
			com.timescale = timescale;
		}

		public override float GetTotalDuation()
		{
			return delay;
		}
	}
}
