/*
 * Event payloads passed around the battle client. Each event is set once at construction and can
 * be read by its type: the base class holds a fixed event type, and subclasses add the affected
 * role and the data for a property change, damage, buff, state, mask, animation speed or danger
 * tip. Most subclasses fix their own event type, while BattleEvent_Role and
 * BattleEvent_RoleBuffAttached take it from the caller.
 */
using UnityEngine;

namespace BattleClient
{
    /// <summary>
    /// The type is private with a read-only accessor, so it cannot change after construction;
    /// listeners can check eventType before casting to a subclass.
    /// </summary>
    public class BattleEvent
    {
        private BattleEventType type;
        public BattleEvent( BattleEventType type )
        {
            this.type = type;
        }

        public BattleEventType eventType
        {
            get { return type; }
        }
    }

    //具有角色的事件===================
    class BattleEvent_Role : BattleEvent
    {
        /// <summary>
        /// Public and also returned by GetRole, so it can be reassigned after the event is built.
        /// </summary>
        public ClientRole role;
        public BattleEvent_Role( BattleEventType type, ClientRole role )
            : base( type )
        {
            this.role = role;
        }
        public ClientRole GetRole()
        {
            return role;
        }
    }

    class BattleEvent_RolePropertyChanged : BattleEvent_Role
    {
        public BattleInterface.RoleProperty property;
        public BattleInterface.GainLose gainlose;
        public float deita;
        public BattleInterface.ChangePropertyByWayType waytype;
        /// <summary>
        /// Defaults to None when the constructor is called without a buff type.
        /// </summary>
        public BattleInterface.BuffStatusType typeBuffStatus;

        /// <summary>
        /// buff正面效果回血 1/eff
        /// </summary>
        /// <param name="role"></param>
        /// <param name="property"></param>
        /// <param name="gainlose"></param>
        /// <param name="deita"></param>
        /// <param name="waytype"></param>
        /// <param name="buffType"></param>
        public BattleEvent_RolePropertyChanged( ClientRole role, BattleInterface.RoleProperty property, BattleInterface.GainLose gainlose, float deita, BattleInterface.ChangePropertyByWayType waytype ,BattleInterface.BuffStatusType buffType = BattleInterface.BuffStatusType.None )
            : base( BattleEventType.RolePropertyChanged, role )
        {
            this.property = property;
            this.gainlose = gainlose;
            this.deita = deita;
            this.waytype = waytype;
            this.typeBuffStatus = buffType;
        }
    }



    class BattleEvent_RoleBeDamage : BattleEvent_Role
    {
        public BeDamageData data;
        
    
        /// <summary>
        /// Builds a new BeDamageData from the attacker, the skill and the first-release flag.
        /// </summary>
        public BattleEvent_RoleBeDamage( ClientRole role , ClientRole attacker, Skill skill, bool isFirstRelease)
            : base( BattleEventType.RoleBeDamage, role )
        {
            data = new BeDamageData();
            data.attacker = attacker;
            data.skill = skill;
            data.isFirstRelease = isFirstRelease;
        }

        /// <summary>
        /// Keeps the given BeDamageData object rather than copying it, so changes made elsewhere
        /// show through this event.
        /// </summary>
        public BattleEvent_RoleBeDamage(ClientRole role,  BeDamageData data)
            : base(BattleEventType.RoleBeDamage, role)
        {
            this.data = data;
        }

        public ClientRole GetAttacker()
        {
            return data.attacker;
        }

        public Skill GetSkill()
        {
            return data.skill;
        }
    }

    /// <summary>
    /// Takes the event type from the caller, so one payload class can back more than one buff
    /// event.
    /// </summary>
    class BattleEvent_RoleBuffAttached : BattleEvent_Role
    {
        public ClientBuff buff;

        public BattleEvent_RoleBuffAttached(BattleEventType type, ClientRole role, ClientBuff buff)
            : base(type, role)
        {
            this.buff = buff;
        }
    }

    class BattleEvent_RoleBuffRemoved : BattleEvent_Role
    {
        public ClientBuff buff;

        public BattleEvent_RoleBuffRemoved( ClientRole role, ClientBuff buff )
            : base( BattleEventType.RoleBuffRemoved, role )
        {
            this.buff = buff;
        }
    }

    /// <summary>
    /// Not tied to a role: it carries only an animation name and speed.
    /// </summary>
    class BattleEvent_RoleAnimationSpeed : BattleEvent
    {
        public string aniName;
        public float aniSpeed;

        public BattleEvent_RoleAnimationSpeed(string aniName, float aniSpeed)
            : base(BattleEventType.RoleAnimationSpeedChange)
        {
            this.aniName = aniName;
            this.aniSpeed = aniSpeed;
        }
    }

    // 角色状态 +异常
    class BattleEvent_RoleStateChanged : BattleEvent_Role
    {
        /// <summary>
        /// The attacker is kept next to the affected role so listeners can tell who caused the
        /// state change.
        /// </summary>
        public ClientRole attacker;
        public RoleStatusChangeType changeType;
        public BattleInterface.BuffStatusType status;

        public BattleEvent_RoleStateChanged(ClientRole role, ClientRole attacker,RoleStatusChangeType changeType, BattleInterface.BuffStatusType status)
            : base(BattleEventType.RoleStateChanged , role)
        {
            this.attacker = attacker;
            this.changeType = changeType;
            this.status = status;
        }

        public ClientRole GetAttacker()
        {
            return attacker;
        }
    }

    class BattleEvent_RoleMaskChanged : BattleEvent_Role
    {
        public RoleMask mask;
        public BattleInterface.GainLose gainlose;

        public BattleEvent_RoleMaskChanged( ClientRole role, RoleMask mask, BattleInterface.GainLose gainlose )
            : base( BattleEventType.RoleMaskChanged, role )
        {
            this.mask = mask;
            this.gainlose = gainlose;
        }
    }

    class BattleEvent_ShowDanger : BattleEvent
    {
        public string strTip;

        public BattleEvent_ShowDanger( string str )
            : base( BattleEventType.ShowDanger )
        {
            strTip = str;
        }
    }

}
