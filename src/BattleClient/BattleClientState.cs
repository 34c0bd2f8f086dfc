/*
 * Runs a client battle as a state machine whose states are lazily created singletons that subclass
 * BattleState and read or write the shared Singleton<BattleClient>. The usual path is BattleStart,
 * BanchStart, then repeated StepStart and StepOver pairs. StepOver may detour through
 * AnimalToBattle or AnimalQuit and back to StepStart, or move on to BanchOver or BattleOver.
 * BattleOver leads to BattleSucceed or BattleFailed, each of which quits the battle and ends it or
 * returns to the debug scene. States move on by calling SetNextState, and many schedule their
 * steps with TimePoint objects that are armed with Reset and polled with Try on each Update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BattleInterface;
using UI;

namespace BattleClient
{
	/// <summary>
	/// Base of every battle state: stateName labels the state, and Enter, Update and Exit are empty
	/// hooks that subclasses override. The protected helpers wrap BattleClient queries, so
	/// subclasses can choose their next state through calls such as CanEnterBattleOver().
	/// </summary>
	public class BattleState
	{
		public string stateName;
		public BattleState(string stateName) { this.stateName = stateName; }
		public virtual void Enter() { }
		public virtual void Update() { }
		public virtual void Exit() { }

		/// <summary>
		/// Each CanEnter helper returns the matching BattleClient query unchanged. The ternary maps
		/// true to true and false to false.
		/// </summary>
		public bool CanEnterAnimalEnterState()
		{
			return Singleton<BattleClient>.me.IsAnimalEnter() ? true : false;
		}

		protected bool CanEnterAnimalQuitState()
		{
			return Singleton<BattleClient>.me.IsAnimalQuit() ? true : false;
		}

		protected bool CanEnterBattleOver()
		{
			return Singleton<BattleClient>.me.IsBattleOver() ? true : false;
		}
		
		protected bool CanEnterBanchOver()
		{
			return Singleton<BattleClient>.me.IsBanchOver() ? true : false;
		}

		protected bool CanEnterBattleSucceed()
		{
			return Singleton<BattleClient>.me.IsBanchWin() ? true : false;
		}

		protected bool CanEnterBattleFailed()
		{
			// This is the exact negation of CanEnterBattleSucceed, because both read IsBanchWin.
			// BattleOver.Enter checks the two in turn, so it moves to Succeed or Failed based on
			// that one query.
			return !Singleton<BattleClient>.me.IsBanchWin() ? true : false;
		}

		/// <summary>
		/// Returns true only when the client's current state is a BattleOver instance and the
		/// battle type is BattleType_FakeBattle. Every other combination returns false.
		/// </summary>
		protected bool CanQuitBattle()
		{
			if (Singleton<BattleClient>.me.currentState is BattleState_BattleOver
				&& Singleton<BattleClient>.me.battleType == BattleType.BattleType_FakeBattle)
				return true;
			return false;
		}

		/// <summary>
		/// Camp index 1 holds the side that MoveRole hides and that ChangeBattleModeType reads as
		/// red. Camp 0 is the blue side.
		/// </summary>
		protected void EnemyToDeath()
		{
			Singleton<BattleClient>.me.camps[1].RemoveAll();
		}

	}

	/// <summary>
	/// Plays the exit of the god animal returned by GetAnimalRole and then restores the normal
	/// battle scene. When it finishes it hands control back to StepStart.
	/// </summary>
	public class BattleState_AnimalQuit : BattleState
	{
		public BattleState_AnimalQuit() : base("AnimalOffBattle") { }
		private static readonly object _lockHelper = new object();
		private static volatile BattleState_AnimalQuit _instance = null;
		/// <summary>
		/// Double-checked locking with a volatile field creates exactly one instance per state
		/// class, even if two threads call at once. The instance is reused on every entry, so
		/// fields from an earlier entry persist unless Enter resets them.
		/// </summary>
		public static BattleState_AnimalQuit GetInstance()
		{
			if (_instance == null)
			{
				lock (_lockHelper)
				{
					if (_instance == null)
					{
						_instance = new BattleState_AnimalQuit();
					}
				}
			}
			return _instance;
		}

		/// <summary>
		/// The effect name, anchor bone and begin time are filled per animal Id in
		/// PlayTimeQuitAniAndEffect. AnimalPlayEffectTime holds the length of the "lichang" clip.
		/// </summary>
		private ClientRole animalToQuit;
		private string AnimalQuitEffectName;
		private string AnimalQuitEffectAnchor;
		private float AnimalQuitBeginTime;
		private float AnimalPlayEffectTime;

		/// <summary>
		/// Each TimePoint marks one step of the exit sequence. Update runs a step on the frame its
		/// Try returns true.
		/// </summary>
		private TimePoint timeToMakeAnimalPlayAni = new TimePoint();
		private TimePoint timeToPlayQuitEffect = new TimePoint();
		private TimePoint timeToMakeAnimalDisappear = new TimePoint();
		private TimePoint timeToSwitchScene = new TimePoint();
		private TimePoint timeToShowBrithEffect = new TimePoint();
		private TimePoint timeToRoleOccur = new TimePoint();
		private TimePoint timeToLeaveState = new TimePoint();

		public override void Enter()
		{
			Debuger.Log("BattleState_AnimalQuit.Enter:");

			animalToQuit = GetAnimalToQuit();

			// The long version, with the "lichang" animation and effect, runs only for an animal
			// that has fought, is still alive, and only when nAnimalRound is 1. Any other case,
			// including a null animal, goes straight to the short sequence.
			if (animalToQuit != null && animalToQuit.isHadInBattle
				&& animalToQuit.isAlive && Singleton<BattleClient>.me.nAnimalRound == 1)
			{
				PlayTimeQuitAniAndEffect();
			}
			else
			{
				MakeAnimalPlayQuit();
			}
		}

		/// <summary>
		/// Configures and starts the long exit. Once timeToMakeAnimalPlayAni fires after the clip
		/// length, Update chains into MakeAnimalPlayQuit, which starts the short sequence.
		/// </summary>
		void PlayTimeQuitAniAndEffect()
		{
			switch (animalToQuit.data.Id)
			{
				case 100001:
					AnimalQuitEffectName = "jiuwei_chuxian_effect";
					AnimalQuitEffectAnchor = "Dummy01";
					AnimalQuitBeginTime = 3.52f;
					break;
				case 100002:
					AnimalQuitEffectName = "shenlong_lichang_sf";
					AnimalQuitEffectAnchor = "Dummy01";
					AnimalQuitBeginTime = 0.0f;
					break;
				case 100003:
					AnimalQuitEffectName = "jilian_lichang_sf";
					AnimalQuitEffectAnchor = "w_fly";
					AnimalQuitBeginTime = 0.0f;
					break;
				// An Id that matches no case keeps whatever name, anchor and begin time the
				// singleton's fields already hold from an earlier entry.
				default:
					break;
			}
			// The clip length serves twice: as the duration of the quit effect, and as the Reset
			// value that starts the rest of the sequence. For Id 100002 the effect begins at 0 and
			// the chain begins at the clip length.
			AnimalPlayEffectTime = animalToQuit.updateRoleAnim.GetAnimLength("lichang");
			timeToPlayQuitEffect.Reset(AnimalQuitBeginTime);
			timeToMakeAnimalPlayAni.Reset(AnimalPlayEffectTime);
			animalToQuit.realmodel.GetComponent<Animation>().Play("lichang");
		}

		void PlayAnimalQuitEffect()
		{
			Singleton<BattleClient>.me.GetEffectManager().PlayEffect(AnimalQuitEffectName, animalToQuit.GetBonePosition(AnimalQuitEffectAnchor), Quaternion.identity, AnimalPlayEffectTime, "Effects/");
		}

		/// <summary>
		/// Schedules the short exit with values 0, 0.5, 1, 1.5 and 3 for disappear, scene switch,
		/// birth effect, role appearance and leaving the state. ResetAnimalState is called once the
		/// schedule is set.
		/// </summary>
		void MakeAnimalPlayQuit()
		{
			timeToMakeAnimalDisappear.Reset(0f);
			timeToSwitchScene.Reset(0.5f);
			timeToShowBrithEffect.Reset(1f);
			timeToRoleOccur.Reset(1.5f);
			timeToLeaveState.Reset(3f);
			Singleton<BattleClient>.me.ResetAnimalState();
		}

		ClientRole GetAnimalToQuit()
		{
			return Singleton<BattleClient>.me.GetAnimalRole();
		}

		/// <summary>
		/// The checks run in a fixed order each frame. If several TimePoints report true in the
		/// same frame, their handlers run in this order and not in the order of their Reset values.
		/// </summary>
		public override void Update()
		{
			if (timeToPlayQuitEffect.Try())
			{
				PlayAnimalQuitEffect();
			}

			if (timeToMakeAnimalPlayAni.Try())
			{
				MakeAnimalPlayQuit();
			}

			if (timeToMakeAnimalDisappear.Try())
			{
				MakeAnimalDisappear();
			}

			if (timeToShowBrithEffect.Try())
			{
				ShowBrithEffect();
			}

			if (timeToSwitchScene.Try())
			{
				SwitchScene();
			}

			if (timeToRoleOccur.Try())
			{
				RoleOccur();
			}

			if (timeToLeaveState.Try())
			{
				LeaveState();
			}
		}

		void MakeAnimalPlay()
		{
			animalToQuit.realmodel.GetComponent<Animation>().Play("lichang");
		}
		void MakeAnimalDisappear()
		{
			if (animalToQuit != null)
			{
				animalToQuit.SetEnable(false);
			}
			// Hiding the animal also sets the battle mode back to NormalBattle, whether or not
			// animalToQuit was null.
			Singleton<BattleClient>.me.battleModeType = BattleModeType.NormalBattle;
		}

		void ChangeBattleModeType()
		{
			bool blueHasAnimal = Singleton<BattleClient>.me.camps[0].HasAnimalInBattle();
			bool redHasAnimal = Singleton<BattleClient>.me.camps[1].HasAnimalInBattle();
			if (!blueHasAnimal && !redHasAnimal)
			{
				Singleton<BattleClient>.me.battleModeType = BattleModeType.NormalBattle;
			}
		}

		/// <summary>
		/// Plays the spawn effect for 3 seconds at each role in slots 0 to 5 that is non-null and
		/// not marked hasDeath. Null slots and dead roles are skipped.
		/// </summary>
		void ShowBrithEffect()
		{
			//与服务器协商，此特效播放逻辑客户端完成
			for (int monsterPos = 0; monsterPos < 6; monsterPos++)
			{
				ClientRole role = Singleton<BattleClient>.me.roles[monsterPos];
				if (role != null && !role.hasDeath)
				{
					Singleton<BattleClient>.me.GetEffectManager().PlayEffect("s_guai_chusheng", role.model.transform.position, Quaternion.identity, 3f, "Effects/s_buff/");
				}
			}
		}

		/// <summary>
		/// Shows the models, effects and fog again and hides the second model set. It then ends the
		/// god animal camera.
		/// </summary>
		void SwitchScene()
		{
			BattleClientScene.GetInstance().ChangeModelsVisible(true);
			BattleClientScene.GetInstance().ChangeEffectsVisible(true);
			BattleClientScene.GetInstance().ChangeFogVisible(true);
			BattleClientScene.GetInstance().ChangeModelsVisible1(false);
			ClientRole animalRole = Singleton<BattleClient>.me.camps[0].GetCampAnimal();
			// The exit of the card animal panel runs only when the blue camp's animal exists and
			// has been in battle.
			if (animalRole != null && animalRole.isHadInBattle)
			{
				PanelManage.me.GetPanel<UIBelvaVexClient>(PanelID.BattlePanelClient).ExitCardAnimalBattle();
			}
			BattleClientScene.GetInstance().SwitchGodAnimalCameraEnd();
		}

		void RoleOccur()
		{
			Singleton<BattleClient>.me.ProcessAnimalRoleInBattleDatas();
		}

		void LeaveState()
		{
			Singleton<BattleClient>.me.SetNextState(BattleState_StepStart.GetInstance());
		}
	}

	/// <summary>
	/// Brings the god animal into battle. It plays the entry script on the first frame where
	/// timeToPlayScript fires, then returns to StepStart after the duration that Battle_GodAnimal
	/// reports for that animal.
	/// </summary>
	public class BattleState_AnimalToBattle : BattleState
	{
		public BattleState_AnimalToBattle() : base("AnimalToBattle") { }
		private static readonly object _lockHelper = new object();
		private static volatile BattleState_AnimalToBattle _instance = null;
		public static BattleState_AnimalToBattle GetInstance()
		{
			if (_instance == null)
			{
				lock (_lockHelper)
				{
					if (_instance == null)
					{
						_instance = new BattleState_AnimalToBattle();
					}
				}
			}
			return _instance;
		}

		public ClientRole targetAnimal;

		private TimePoint timeToPlayScript = new TimePoint();
		private TimePoint timeToLeaveState = new TimePoint();

		public override void Enter()
		{
			Debuger.Log("BattleState_AnimalToBattle.Enter:");

			targetAnimal = GetAnimalToBattle();
			// The flag is set on entry, which makes this animal pass the isHadInBattle checks in
			// AnimalQuit.Enter and SwitchScene later on.
			targetAnimal.isHadInBattle = true;
			// This is the full entry length, used as the Reset value for leaving the state. The
			// script itself is scheduled at 0.
			float battleLength = Singleton<Battle_GodAnimal>.me.GetAnimalToBattleDurationTime(targetAnimal);

			timeToPlayScript.Reset(0f);
			timeToLeaveState.Reset(battleLength);

			Singleton<BattleClient>.me.ResetAnimalState();
		}

		/// <summary>
		/// UIHpBar.SetRole runs in the same frame as the script, so the health bar follows the
		/// entering animal.
		/// </summary>
		public override void Update()
		{
			if (timeToPlayScript.Try())
			{
				PlayScript();
				UIHpBar.SetRole(targetAnimal);
			}
			if (timeToLeaveState.Try())
			{
				LeaveState();
			}
		}

		void PlayScript()
		{
			// Stations below 9 count as the blue side. For example, station 3 gives isBlue true
			// and station 10 gives false, and the camera starts on the matching side.
			bool isBlue = (int)targetAnimal.statioin < 9 ? true : false;
			BattleClientScene.GetInstance().SwitchGodAnimalCameraStart(isBlue);
			Singleton<Battle_GodAnimal>.me.AnimalToBattle(targetAnimal);
		}

		void LeaveState()
		{
			Singleton<BattleClient>.me.SetNextState(BattleState_StepStart.GetInstance());
		}

		ClientRole GetAnimalToBattle()
		{
			return Singleton<BattleClient>.me.GetAnimalRole();
		}
	}

	/// <summary>
	/// Ends a banch. It raises the BanchOver event, runs a story opera to its end, and then chooses
	/// the next state.
	/// </summary>
	public class BattleState_BanchOver : BattleState
	{
		public BattleState_BanchOver() : base("BanchOver") { }
		private static readonly object _lockHelper = new object();
		private static volatile BattleState_BanchOver _instance = null;
		public static BattleState_BanchOver GetInstance()
		{
			if (_instance == null)
			{
				lock (_lockHelper)
				{
					if (_instance == null)
					{
						_instance = new BattleState_BanchOver();
					}
				}
			}
			return _instance;
		}

		public override void Enter()
		{
			Debuger.Log("BattleState: Banch Over");
			BattleEvent ev = new BattleEvent(BattleEventType.BanchOver);
			BattleClientSystem.GetInstance.onEvent(ev);

			// CreateStoryOpera runs on entry. Update keeps calling OnUpdate on the opera and
			// switches state once IsEndStoryOpera is true.
			Singleton<BattleClient>.me.m_StoryOperaManager.CreateStoryOpera();
		}

		public override void Update()
		{
			Singleton<BattleClient>.me.m_StoryOperaManager.OnUpdate();
			if (Singleton<BattleClient>.me.m_StoryOperaManager.IsEndStoryOpera())
			{
				SwitchState();
			}
		}

		/// <summary>
		/// If the whole battle is over, this goes straight to BattleSucceed and bypasses
		/// BattleOver. Otherwise the next banch begins at BanchStart.
		/// </summary>
		public void SwitchState()
		{
			Debuger.Log("BattleState_BanchOver.SwitchState:");
			if (Singleton<BattleClient>.me.IsBattleOver())
			{
				Singleton<BattleClient>.me.SetNextState(BattleState_BattleSucceed.GetInstance());
			}
			else
			{
				Singleton<BattleClient>.me.SetNextState(BattleState_BanchStart.GetInstance());
			}
		}
	}

	/// <summary>
	/// Starts a banch. It records the step at which the banch began, runs a story opera, and enters
	/// StepStart when the opera ends.
	/// </summary>
	public class BattleState_BanchStart : BattleState
	{
		public BattleState_BanchStart() : base("BanchStart") { }
		private static readonly object _lockHelper = new object();
		private static volatile BattleState_BanchStart _instance = null;
		public static BattleState_BanchStart GetInstance()
		{
			if (_instance == null)
			{
				lock (_lockHelper)
				{
					if (_instance == null)
					{
						_instance = new BattleState_BanchStart();
					}
				}
			}
			return _instance;
		}

		public override void Enter()
		{
			Debuger.Log("BattleState: Enter BanchStart.");
			// Zeroing the shared stateTimer clears any time left from the previous state.
			// banchStartStep keeps the current step so the client can refer back to where this
			// banch began.
			Singleton<BattleClient>.me.stateTimer = 0f;
			Singleton<BattleClient>.me.banchStartStep = Singleton<BattleClient>.me.step;
			Singleton<BattleClient>.me.m_StoryOperaManager.CreateStoryOpera();
		}

		public override void Update()
		{
			Singleton<BattleClient>.me.m_StoryOperaManager.OnUpdate();
			if (Singleton<BattleClient>.me.m_StoryOperaManager.IsEndStoryOpera())
			{
				LeaveState();
			}
		}

		private void LeaveState()
		{
			Singleton<BattleClient>.me.SetNextState(BattleState_StepStart.GetInstance());
		}
	}

	/// <summary>
	/// Handles defeat. It kills the roles in slots 0 to 5, raises BattleFailed, and after a 2.5
	/// second countdown quits the battle once.
	/// </summary>
	public class BattleState_BattleFailed : BattleState
	{
		public BattleState_BattleFailed() : base("BattleFailed") { }
		private static readonly object _lockHelper = new object();
		private static volatile BattleState_BattleFailed _instance = null;
		public static BattleState_BattleFailed GetInstance()
		{
			if (_instance == null)
			{
				lock (_lockHelper)
				{
					if (_instance == null)
					{
						_instance = new BattleState_BattleFailed();
					}
				}
			}
			return _instance;
		}

		private float fTimeToFinish = 2.5f;
		private bool hasTrigger;

		public override void Enter()
		{
			Debuger.Log("Enter State BattleFailed.");
			UIHpBar.ResetAll();
			// The countdown and trigger flag are reset on entry because the singleton instance is
			// reused. Without this, a second defeat would fire at once or not at all.
			fTimeToFinish = 2.5f;
			hasTrigger = false;

			// Only non-null roles are touched. ExpdBattleToDeath is called on each one.
			for (int i = 0; i < 6; i++)
			{
				if (Singleton<BattleClient>.me.roles[i] != null)
				{
					Singleton<BattleClient>.me.roles[i].ExpdBattleToDeath();
				}
			}
			BattleEvent rEv = new BattleEvent(BattleEventType.BattleFailed);
			BattleClientSystem.GetInstance.onEvent(rEv);
		}
		public override void Update()
		{
			// The countdown runs on frame time. At 60 frames per second 2.5 seconds is about 150
			// frames, and hasTrigger keeps RealFailBattle from running on later frames.
			fTimeToFinish -= Time.deltaTime;
			if (fTimeToFinish <= 0f && !hasTrigger)
			{
				hasTrigger = true;
				RealFailBattle();
			}
		}

		/// <summary>
		/// QuitBattle always runs first. The result then goes to BattleManageController, unless a
		/// BattleClientDebug instance exists, in which case control returns to the debug screen.
		/// </summary>
		void RealFailBattle()
		{
			Singleton<BattleClient>.me.QuitBattle();
			if (BattleClientDebug.GetInstance() == null)
			{
				BattleManageController.Instance.EndBattle(BattleResultType.BattleFailed);
			}
			else
			{
				BattleClientDebug.GetInstance().BackToBattleDebug();
			}
		}
	}

	/// <summary>
	/// Decides how a finished battle ends. Enter does all the work and Update is empty.
	/// </summary>
	public class BattleState_BattleOver : BattleState
	{
		public BattleState_BattleOver() : base("BattleOver") { }
		private static readonly object _lockHelper = new object();
		private static volatile BattleState_BattleOver _instance = null;
		public static BattleState_BattleOver GetInstance()
		{
			if (_instance == null)
			{
				lock (_lockHelper)
				{
					if (_instance == null)
					{
						_instance = new BattleState_BattleOver();
					}
				}
			}
			return _instance;
		}

		public override void Enter()
		{
			Debuger.Log("BattleState_BattleOver.Enter:_" + Time.time);

			// The BattleOver event is processed before the object pool and the small-battle data
			// are cleared.
			Singleton<BattleClient>.me.ProcessEvent(new BattleEvent(BattleEventType.BattleOver));

			// 清空删除对象池准备池里的东西,避免下一场战斗开始拾取到前一场的对象池中的东西
			Singleton<ObjectsPoolMgr>.me.RemoveAll();

			Singleton<BattleClient>.me.ClearWhenQuitSmallBattle();

			// A fake battle whose current state is BattleOver quits with BattleBreak. Otherwise
			// IsBanchWin picks Succeed or Failed.
			if (CanQuitBattle())
			{
				QuitBattle();
			}
			else if (CanEnterBattleSucceed())
			{
				Singleton<BattleClient>.me.SetNextState(BattleState_BattleSucceed.GetInstance());
			}
			else if (CanEnterBattleFailed())
			{
				Singleton<BattleClient>.me.SetNextState(BattleState_BattleFailed.GetInstance());
			}
			else
			{
				Debuger.LogError("Should not enter state BattleOver.");
			}
		}

		public override void Update()
		{

		}

		/// <summary>
		/// Sends BattleBreak only when no BattleClientDebug instance exists. With a debug instance,
		/// nothing further happens here.
		/// </summary>
		void QuitBattle()
		{
			if (BattleClientDebug.GetInstance() == null)
			{
				BattleManageController.Instance.EndBattle(BattleResultType.BattleBreak);
			}
		}
	}

	/// <summary>
	/// Starts the battle. It plays the background music named in the current scene's
	/// SceneConfigData and moves on to BanchStart during Enter.
	/// </summary>
	public class BattleState_BattleStart : BattleState
	{
		public BattleState_BattleStart() : base("BattleStart") { }
		private static readonly object _lockHelper = new object();
		private static volatile BattleState_BattleStart _instance = null;
		public static BattleState_BattleStart GetInstance()
		{
			if (_instance == null)
			{
				lock (_lockHelper)
				{
					if (_instance == null)
					{
						_instance = new BattleState_BattleStart();
					}
				}
			}
			return _instance;
		}

		public override void Enter()
		{
			Debuger.Log("BattleState_BattleStart.Enter:"
				+ "battleType("+Singleton<BattleClient>.me.battleType+")");
			// 播放战斗背景音乐
			SceneConfigData sceneCfgData = Singleton<Table<SceneConfigData>>.me.GetByKey<string>("SceneName", Singleton<BattleClient>.me.currentSceneName);
			if (sceneCfgData != null)
			{
				// Playback starts only if that clip is not already on the BgMusic channel, so a
				// track carried over from before keeps playing without restarting. If no config
				// row matches the scene, no music is started.
				if (!SingletonMonoBehaviour<AudioManager>.me.IsPlaying(AudioManager.ChannelName.BgMusic, "Audios/battle/" + sceneCfgData.BgMusic))
				{
					SingletonMonoBehaviour<AudioManager>.me.Play("Audios/battle/" + sceneCfgData.BgMusic,
						AudioManager.ChannelName.BgMusic, true, false);
				}
			}

			// The move to BanchStart happens within Enter, so Update on this state has nothing to
			// do.
			Singleton<BattleClient>.me.SetNextState(BattleState_BanchStart.GetInstance());
		}

		public override void Update()
		{

		}

		public override void Exit()
		{
			Debuger.Log("BattleState: Exist BattleStart.");
		}
	}

	/// <summary>
	/// Handles victory. After an optional story, the blue roles run to their win positions,
	/// everyone cheers, and the battle ends.
	/// </summary>
	public class BattleState_BattleSucceed : BattleState
	{
		public BattleState_BattleSucceed() : base("BattleSucceed") { }
		private static readonly object _lockHelper = new object();
		private static volatile BattleState_BattleSucceed _instance = null;
		public static BattleState_BattleSucceed GetInstance()
		{
			if (_instance == null)
			{
				lock (_lockHelper)
				{
					if (_instance == null)
					{
						_instance = new BattleState_BattleSucceed();
					}
				}
			}
			return _instance;
		}

		private TimePoint fTimeMoveRole = new TimePoint();
		private TimePoint fTimeToCheer = new TimePoint();
		private TimePoint fTimeToFinish = new TimePoint();

		/// <summary>
		/// canContinue gates Update. While a story plays it stays false, and OnStoryOver sets it to
		/// true.
		/// </summary>
		private bool	canContinue = false;

		public override void Enter()
		{
			Debuger.Log("BattleState_BattleSucceed.Enter_" + Time.time);

			UIHpBar.ResetAll();

			// PlayInstanceStroy reports whether a story started with OnStoryOver as its callback.
			// When none started, OnStoryOver is called here directly with a new ActionObject, so
			// the sequence is scheduled in either case.
			canContinue = !ClientPlaystory.PlayInstanceStroy(3, OnStoryOver);
			if (canContinue)
			{
				OnStoryOver(new ActionObject());
			}

			// 通知“战斗胜利”事件
			BattleEvent evtBattleSucceed = new BattleEvent(BattleEventType.BattleSucceed);
			BattleClientSystem.GetInstance.onEvent(evtBattleSucceed);

		}

		public override void Update()
		{
			// No timer is polled until OnStoryOver has armed them.
			if (!canContinue)
			{
				return;
			}

			if (fTimeMoveRole.Try())
			{
				MoveRole();
			}
			if (fTimeToCheer.Try())
			{
				Cheer();
			}
			if (fTimeToFinish.Try())
			{
				RealBattleSuccess();
			}
		}

		/// <summary>
		/// Picks one role in slots 0 to 8 that is in battle, alive and has data.Type 1, and plays
		/// its dialogue clip. The clip path is built from the role's Id followed by "_0".
		/// </summary>
		void PlayRolesSound()
		{
			List<ClientRole> cardRoles = new List<ClientRole>();
			for (int i = 0; i < 9; i++)
			{
				ClientRole role = Singleton<BattleClient>.me.roles[i];
				if (role != null && role.isInBattle && role.isAlive && role.data.Type == 1)
				{
					cardRoles.Add(role);
				}
			}

			if (cardRoles.Count > 0)
			{
				// The integer Random.Range excludes its upper bound, so with 3 candidates index is
				// 0, 1 or 2.
				int index = UnityEngine.Random.Range(0, cardRoles.Count);
				SingletonMonoBehaviour<AudioManager>.me.Play("Audios/duibai/choukaduibai/"
					+ cardRoles[index].data.Id + "_0", AudioManager.ChannelName.Dialogue, false, false);
			}
			else
			{
				Debuger.LogWarning("Error PlayRolesSound:roles is 0 !");
			}
		}

		/// <summary>
		/// Tweens each blue role in battle to the win transform for its index among bRoles.Length
		/// roles. Each red role in battle is hidden along with its monster effect.
		/// </summary>
		void MoveRole()
		{
			Debuger.Log("MoveRole:_" + Time.time);
			ClientRole[] bRoles = Singleton<BattleClient>.me.camps[0].InBattle();
			ClientRole[] rRoles = Singleton<BattleClient>.me.camps[1].InBattle();

			for (int i = 0; i < bRoles.Length; i++)
			{
				ClientRole role = bRoles[i];
				Transform winTransform = BattleClientScene.GetInstance().GetRoleWinBattleTransform(i, bRoles.Length);
				float disWin = (winTransform.position - role.model.transform.position).magnitude;
				// Duration is distance divided by 4, a constant speed of 4 units per second. A
				// role 8 units away tweens and plays "run" for 2 seconds.
				float durationWin = disWin / 4;
				mTweenPosition.TweenPosition(role.model, durationWin, role.model.transform.position, winTransform.position, null);
				role.AddPlayAnim("run", disWin / 4, 0f);
			}

			for (int i = 0; i < rRoles.Length; i++)
			{
				ClientRole role = rRoles[i];
				BattleClientScene.GetInstance().SetMonsterEffectVisable(role.statioin , false);
				role.model.SetActive(false);
			}
		}

		/// <summary>
		/// Plays one dialogue line, then gives every alive, in-battle role in slots 0 to 8 a 1
		/// second "win" animation.
		/// </summary>
		void Cheer()
		{
			PlayRolesSound();

			for (int i = 0; i < 9; i++)
			{
				ClientRole role = Singleton<BattleClient>.me.roles[i];
				if (role != null && role.isInBattle && role.isAlive)
				{
					role.AddPlayAnim("win", 1f, 0f);
				}
			}
		}

		void OnStoryOver(ActionObject actObj)
		{
			// If playback is paused, it is set back to Play so the win sequence runs
			// through on its own.
			if (Singleton<BattleClient>.me.playpause == BattlePlayPause.Pause)
			{
				Singleton<BattleClient>.me.SetPlayPause(BattlePlayPause.Play);
			}
			// The Reset values 0.2, 2.2 and 3.2 separate the move, the cheer and the finish by 2
			// seconds and then 1 second. MoveRole's run time depends on distance and is not tied
			// to these values.
			fTimeMoveRole.Reset(0.2f);
			fTimeToCheer.Reset(2.2f);
			fTimeToFinish.Reset(3.2f);

			canContinue = true;
		}

		/// <summary>
		/// Mirrors RealFailBattle but reports BattleSucceed to BattleManageController.
		/// </summary>
		void RealBattleSuccess()
		{
			Singleton<BattleClient>.me.QuitBattle();
			
			if (BattleClientDebug.GetInstance() == null)
			{
				BattleManageController.Instance.EndBattle(BattleResultType.BattleSucceed);
			}
			else
			{
				BattleClientDebug.GetInstance().BackToBattleDebug();
			}
		}
	}

	/// <summary>
	/// Clears buffStep and stateTimer. During Enter it moves to BattleOver if the battle is over,
	/// otherwise to RoundStart.
	/// </summary>
	public class BattleState_RoundOver : BattleState
	{
		public BattleState_RoundOver() : base("RoundOver") { }
		private static readonly object _lockHelper = new object();
		private static volatile BattleState_RoundOver _instance = null;
		public static BattleState_RoundOver GetInstance()
		{
			if (_instance == null)
			{
				lock (_lockHelper)
				{
					if (_instance == null)
					{
						_instance = new BattleState_RoundOver();
					}
				}
			}
			return _instance;
		}

		public override void Enter()
		{
			Debuger.Log("BattleState: Enter RoundOver.");
			Singleton<BattleClient>.me.buffStep = 0;
			Singleton<BattleClient>.me.stateTimer = 0f;

			if (CanEnterBattleOver())
			{
				Singleton<BattleClient>.me.SetNextState(BattleState_BattleOver.GetInstance());
			}
			else
			{
				Singleton<BattleClient>.me.SetNextState(BattleState_RoundStart.GetInstance());
			}

		}

		public override void Update()
		{

		}
	}

	/// <summary>
	/// Waits on the shared stateTimer and then moves to StepStart.
	/// </summary>
	public class BattleState_RoundStart : BattleState
	{
		public BattleState_RoundStart() : base("RoundStart") { }
		private static readonly object _lockHelper = new object();
		private static volatile BattleState_RoundStart _instance = null;
		public static BattleState_RoundStart GetInstance()
		{
			if (_instance == null)
			{
				lock (_lockHelper)
				{
					if (_instance == null)
					{
						_instance = new BattleState_RoundStart();
					}
				}
			}
			return _instance;
		}

		public override void Enter()
		{
			Debuger.Log("BattleState: Enter Round Start.");
		}

		public override void Update()
		{
			// When arriving from RoundOver, stateTimer is 0, so the first Update with a positive
			// deltaTime drops it below zero and leaves at once.
			Singleton<BattleClient>.me.stateTimer -= Time.deltaTime;
			if (Singleton<BattleClient>.me.stateTimer < 0)
			{
				Singleton<BattleClient>.me.SetNextState(BattleState_StepStart.GetInstance());
			}
		}
	}

	/// <summary>
	/// Ends a step. It processes the step-over data, raises StepOver, waits for the fake-battle
	/// story callback, and then chooses the next state.
	/// </summary>
	public class BattleState_StepOver : BattleState
	{
		/// <summary>
		/// Set to false on Enter and to true in OnPlayStoryOver.
		/// </summary>
		public bool hasFinishStory;
		public int frameToContinue;

		TimePoint timeToLeaveCurrentState = new TimePoint();

		public BattleState_StepOver() : base("StepOver") { }
		private static readonly object _lockHelper = new object();
		private static volatile BattleState_StepOver _instance = null;
		public static BattleState_StepOver GetInstance()
		{
			if (_instance == null)
			{
				lock (_lockHelper)
				{
					if (_instance == null)
					{
						_instance = new BattleState_StepOver();
					}
				}
			}
			return _instance;
		}

		public override void Enter()
		{
			Singleton<BattleClient>.me.ProcessStepOverOutDatas();
			Singleton<BattleClient>.me.ProcessEvent(new BattleEvent(BattleEventType.StepOver));

			hasFinishStory = false;
			// Nothing leaves this state until OnPlayStoryOver arms timeToLeaveCurrentState.
			// Without that callback, Update only keeps counting stateTimer down.
			ClientPlaystory.PlayFakeBattleStory(Singleton<BattleClient>.me.step, OnPlayStoryOver);
		}

		public override void Update()
		{
			Singleton<BattleClient>.me.stateTimer -= Time.deltaTime;
			if (timeToLeaveCurrentState.Try())
			{
				LeaveCurrentState();
			}
		}

		/// <summary>
		/// Arms the leave timer at 0 and zeroes stateTimer, so the next Update can leave the state.
		/// </summary>
		public void OnPlayStoryOver()
		{
			timeToLeaveCurrentState.Reset(0f);
			Singleton<BattleClient>.me.stateTimer = 0f;
			hasFinishStory = true;
		}

		/// <summary>
		/// Checks run in priority order: animal entering, animal quitting, battle over, banch over,
		/// and otherwise the next step. Entering an animal also clears isCallingAnimal on
		/// Battle_GodAnimal.
		/// </summary>
		void LeaveCurrentState()
		{
			if (CanEnterAnimalEnterState())
			{
				Singleton<Battle_GodAnimal>.me.isCallingAnimal = false;
				Singleton<BattleClient>.me.SetNextState(BattleState_AnimalToBattle.GetInstance());
			}
			else if (CanEnterAnimalQuitState())
			{
				Singleton<BattleClient>.me.SetNextState(BattleState_AnimalQuit.GetInstance());
			}
			else if (CanEnterBattleOver())
			{
				Singleton<BattleClient>.me.SetNextState(BattleState_BattleOver.GetInstance());
			}
			else if (CanEnterBanchOver())
			{
				Singleton<BattleClient>.me.SetNextState(BattleState_BanchOver.GetInstance());
			}
			else
			{
				Singleton<BattleClient>.me.SetNextState(BattleState_StepStart.GetInstance());
			}
		}
	}

	/// <summary>
	/// Runs one step of battle data and hands off to StepOver once the client reports that
	/// processing has ended.
	/// </summary>
	public class BattleState_StepStart : BattleState
	{
		public BattleState_StepStart() : base("StepStart") { }
		private static readonly object _lockHelper = new object();
		private static volatile BattleState_StepStart _instance = null;
		public static BattleState_StepStart GetInstance()
		{
			if (_instance == null)
			{
				lock (_lockHelper)
				{
					if (_instance == null)
					{
						_instance = new BattleState_StepStart();
					}
				}
			}
			return _instance;
		}

		public override void Enter()
		{
			Debuger.LogWarning("BattleState_StepStart.Enter:step("
				+ Singleton<BattleClient>.me.step + "),round(" + Singleton<BattleClient>.me.round + ")_" + Time.time);
			HostProcessStepData();
		}

		void ProessShot(ShotData shotData)
		{
			
		}

		public override void Update()
		{
			Singleton<BattleClient>.me.stateTimer -= Time.deltaTime;
			// While stateTimer is negative and data remains, ShowOutDataIndex is called each
			// frame. Once IsProcessDataEnd is true, role positions are reset and the collected
			// effect is processed before StepOver.
			if (Singleton<BattleClient>.me.stateTimer < 0)
			{
				if (Singleton<BattleClient>.me.IsProcessDataEnd())
				{
					Singleton<BattleClient>.me.ResetRolePos();
					BattleClientScene.GetInstance().ProcessCollectBigDestEffect();
					Singleton<BattleClient>.me.SetNextState(BattleState_StepOver.GetInstance());
				}
				else
				{
					Singleton<BattleClient>.me.ShowOutDataIndex();
				}
			}
		}

		/// <summary>
		/// Picks the data source in order: reserved out-data first, then fake battle data, and
		/// otherwise the host's next OutStepData.
		/// </summary>
		void HostProcessStepData()
		{
			BattleClient client = Singleton<BattleClient>.me;
			//如果有预留OutDatas则处理
			if (Singleton<BattleClient>.me.IsExistReserveOutDatas())
			{
				client.ProcessReserveOutDatas();
			}
			else if (client.IsFakeBattle())					//demo情况
			{
				client.ProcessFakeBattleData();
			}
			else
			{
				OutStepData outStep = client.GetHostNextOutStep();
				client.ProcessHostStepData(outStep);
			}
		}
	}

	/// <summary>
	/// Shows a debug label above a GameObject. The label floats upward for 1.8 seconds and is then
	/// destroyed.
	/// </summary>
	class DebugUiFloatEffect : MonoBehaviour
	{
		public FloatEffectType type;
		public GameObject poster;
		public float startTime;
		public float endTime;
		public float duation;
		public float x;
		public float y;
		public string text;
		public static int index;
		private int realIndex;

		/// <summary>
		/// Does nothing unless a BattleClientDebug instance exists with DebugFloatEffect set. It
		/// then instantiates the prefab and fills in its fields, with the label text taken from the
		/// effect type's name.
		/// </summary>
		public static void Begin(GameObject poster, FloatEffectType type)
		{
			BattleClientDebug bInfo = BattleClientDebug.GetInstance();
			if (bInfo == null || !bInfo.debugInfo.DebugFloatEffect)
			{
				return;
			}
			GameObject o = Resources.Load<GameObject>("UIPrefab/DebugUiFloatEffectClient");
			GameObject f = Instantiate(o);
			DebugUiFloatEffect d = f.GetComponent<DebugUiFloatEffect>();
			d.type = type;
			d.poster = poster;
			d.text = d.type.ToString();
			// index is a static counter shared by all labels, and it increases on every Begin
			// call.
			index++;
			d.realIndex = index;
		}

		public static void Begin(GameObject poster, string text)
		{
			BattleClientDebug bInfo = BattleClientDebug.GetInstance();
			if (bInfo == null || !bInfo.debugInfo.DebugFloatEffect)
			{
				return;
			}
			GameObject o = Resources.Load<GameObject>("UIPrefab/DebugUiFloatEffectClient");
			GameObject f = Instantiate(o);
			DebugUiFloatEffect d = f.GetComponent<DebugUiFloatEffect>();
			d.type = FloatEffectType.None;
			d.poster = poster;
			d.text = text;
			index++;
		}

		/// <summary>
		/// This static offset staggers labels that start close together in time.
		/// </summary>
		static float deitaY = 0;
		public void Start()
		{
			Vector3 position = BattleClientScene.GetInstance().GetBattleCamera().WorldToScreenPoint(poster.transform.position);
			x = position.x;
			// Screen points count y from the bottom, while GUI rectangles count from the top. The
			// label is flipped into GUI space and raised 80 pixels above the target.
			y = Screen.height - position.y - 80;
			y += deitaY;
			// Offsets cycle 0, 20, 40, 60 and back to 0. After 60 the value becomes 80, which
			// exceeds 60 and is reset.
			deitaY += 20f;
			if (deitaY > 60)
			{
				deitaY = 0;
			}

			duation = 1.8f;
			startTime = Time.time;
			endTime = Time.time + duation;
		}

		public void OnGUI()
		{
			// The label is drawn at y, and y then drops by one pixel on each OnGUI call, so the
			// label drifts upward.
			GUI.Label(new Rect(x, y--, 100f, 100f), text);
		}

		public void Update()
		{
			// Destroys the label's GameObject once endTime, set in Start to 1.8 seconds after it
			// began, has passed.
			if (Time.time > endTime)
			{
				Destroy(this.gameObject);
			}
		}
	}
}
