/*
 * Shows floating combat text and per-role health bars on the battle UI. UIFloatEffectCtrl puts
 * each new UiFloatEffect into a queue for the role's index. Ticker subtracts Time.deltaTime, so it
 * is driven once per frame. On each call it starts at most one queued effect per role every 0.15
 * seconds, updates the running effects, and returns finished ones to ObjectsPoolMgr. UIHpBar keeps
 * a static table of 18 bars indexed by roleIndex. The static SetRole, SetRoleBuffs and
 * SetSkillCombo claim a bar from the battle panel through GetBar, and each bar's Update follows
 * its role's model on screen. ResetAll and RemoveAll release bars and effects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BattleClient;
using Holoville.HOTween;
using Newtonsoft.Json;
using Holoville.HOTween.Core;
using Random = UnityEngine.Random;
using UI;

namespace BattleClient
{
    public class UIFloatEffectCtrl
    {
        /// <summary>
        /// One queue per role index: fTime counts down to when the next queued effect may start,
        /// and listFloatEffects holds the waiting effects in creation order.
        /// </summary>
        public class BusyTimeCtrl
        {
            public int iIndex;
            public float fTime = 0;
            public List<UiFloatEffect> listFloatEffects=new List<UiFloatEffect>();
        }

        /// <summary>
        /// A channel is created on a role's first effect and stays until RemoveAll, even while its
        /// queue is empty.
        /// </summary>
        private Dictionary<int, BusyTimeCtrl> m_mapBusyTimeForChanels = new Dictionary<int, BusyTimeCtrl>();

        //运行中的
        private List<UiFloatEffect> m_listFloatEffectRunning = new List<UiFloatEffect>();
        //回收的
        private List<UiFloatEffect> m_listFloatEffectCollect = new List<UiFloatEffect>();

        /// <summary>
        /// Returns anything left from earlier use to the pool so a new battle starts with no
        /// channels or running effects.
        /// </summary>
        public void Init()
        {
            RemoveAll();
            
        }
      

        public UiFloatEffect CreateFloatEffect(ClientRole role, FloatEffectType type, int num=0,bool forceShow=false,string strBuffName=null)
        {
            // Returns null without touching the pool for a missing role or one not in battle, so
            // callers must handle a null result.
            if (role == null || role.isInBattle == false)
                return null;

            // The object goes back to the pool through ProcessEffectObjectDead with the same
            // "UIPrefab/" path in Ticker and RemoveAll.
            GameObject goEffect = ObjectsPoolMgr.me.CreateEffectObject("UIPrefab/", "UiFloatEffectClient", false);
            UI.PanelManage.me.ChangePrebText(goEffect);
            if (goEffect == null)
            {
                Debug.LogWarning("Can't Create UiFloatEffect.");
                return null;
            }

            // The effect is moved under the UI root only when no BattleClientDebug instance
            // exists; otherwise the pooled object keeps its parent.
            if (BattleClientDebug.GetInstance() == null)
            { 
                goEffect.transform.parent = Game.Ins.mUIRoot.transform;
            }
            // Assigning transform.parent keeps the world transform, so the local scale is set back
            // to one afterwards.
            goEffect.transform.localScale = Vector3.one;

            UiFloatEffect result = goEffect.GetComponent<UiFloatEffect>();
            // The effect is only queued here; it starts when Ticker calls ResetStart on it.
            result.SetInit(role, type, num, forceShow, strBuffName);

            AddUiFloatEffect(result);
            return result;
        }

        public void Ticker()
        {
            foreach(var busy in m_mapBusyTimeForChanels.Values)
            {
                // Three effects queued in one frame for the same role start on the next tick,
                // about 0.15 s later and about 0.3 s later, so one role's numbers appear
                // staggered.
                if(busy.fTime>0)
                {
                    busy.fTime-=Time.deltaTime;
                }

                if (busy.fTime <= 0 && busy.listFloatEffects.Count > 0)
                {
                    var floatitem = busy.listFloatEffects[0];
                   
                    floatitem.ResetStart();
                    busy.fTime = 0.15f;
                    busy.listFloatEffects.Remove(floatitem);
                    m_listFloatEffectRunning.Add(floatitem);
                }
            }             

            // Finished effects go into a separate list instead of being removed here, which keeps
            // this index loop valid.
            for (int i = 0; i < m_listFloatEffectRunning.Count; i++)
            {
                UiFloatEffect floatitem = m_listFloatEffectRunning[i];
                floatitem.OnUpdate();
                if (!floatitem.IsRunning())
                {
                    m_listFloatEffectCollect.Add(floatitem);
                }
            }

            for (int i = 0; i < m_listFloatEffectCollect.Count; i++)
            {
                UiFloatEffect curItem = m_listFloatEffectCollect[i];
                m_listFloatEffectRunning.Remove(curItem);

                ObjectsPoolMgr.me.ProcessEffectObjectDead(curItem.gameObject, "UIPrefab/", false, false);
            }

            // Cleared so each finished effect is returned to the pool only once.
            m_listFloatEffectCollect.Clear();
        }

        private void AddUiFloatEffect(UiFloatEffect uiFloat)
        {
            // Keyed by roleIndex, so effects of different roles run side by side while those of
            // one role are staggered.
            int iIndex = uiFloat.role.roleIndex;
            BusyTimeCtrl removeChanel = null;
            
            if (!m_mapBusyTimeForChanels.TryGetValue(iIndex, out removeChanel))
            {
                removeChanel = new BusyTimeCtrl();
                removeChanel.iIndex = iIndex;
                removeChanel.fTime = 0;
                m_mapBusyTimeForChanels.Add(iIndex, removeChanel);
            }
            removeChanel.listFloatEffects.Add(uiFloat);
        }

        /// <summary>
        /// Returns both queued and running effects to the pool and drops every channel, so each
        /// role's timer restarts from zero.
        /// </summary>
        public void RemoveAll()
        {
            foreach (var busyItem in m_mapBusyTimeForChanels.Values)
            {
                for (int i = 0; i < busyItem.listFloatEffects.Count; i++)
                {
                    UiFloatEffect floatitem = busyItem.listFloatEffects[i];
                    if (floatitem != null)
                    {
                        ObjectsPoolMgr.me.ProcessEffectObjectDead(floatitem.gameObject, "UIPrefab/", false, false);
                    }
                }
                busyItem.listFloatEffects.Clear();
            }
            m_mapBusyTimeForChanels.Clear();

            for (int i = 0; i < m_listFloatEffectRunning.Count; i++)
            {
                UiFloatEffect floatitem = m_listFloatEffectRunning[i];
                if (floatitem != null)
                {
                    ObjectsPoolMgr.me.ProcessEffectObjectDead(floatitem.gameObject, "UIPrefab/", false, false);
                }
            }
            m_listFloatEffectRunning.Clear();
        }


    }
}


namespace BattleClient
{
    public class UIHpBar : MonoBehaviour
    {
        /// <summary>
        /// UpdateRole picks green for Card and CardAnimal roles and red for every other role.
        /// </summary>
        public enum Hptype
        {
            green,
            red,
        }

        ClientRole role;
        public GameObject content;
        public UISlider sliderHp, sliderMP;
        public UISprite spriteBg;
        public UISprite spriteCardPro;
        public UISprite[] spriteBuffs;
        int buffindex;
        private List<string> buffIconList = new List<string>();
        public UiComboContent[] contents;

        /// <summary>
        /// A slot holds a bar only while a role has claimed it, and Reset frees it. roleIndex must
        /// be below 18.
        /// </summary>
        static UIHpBar[] bars = new UIHpBar[18];

        /// <summary>
        /// On a role's first request, takes a bar from the BattlePanelClient panel and hides its
        /// content until Update sets visibility. It then binds the bar to the role and caches it.
        /// If the panel has no bar, it returns null and leaves the slot empty so a later call tries
        /// again.
        /// </summary>
        static UIHpBar GetBar(ClientRole role)
        {
            UIHpBar bar = bars[role.roleIndex];
            if (bar == null)
            {
               
                bar = UI.PanelManage.me.GetPanel<UI.UIBelvaVexClient>(UI.PanelID.BattlePanelClient).GetUIHp();

                if (bar == null)
                {
                    return bar;
                }

                bar.content.SetActive(false);
                bar.role = role;
                bars[role.roleIndex] = bar;

                bar.SetCardPro(role);

            }
            return bar;
        }
        public static void SetRole(ClientRole role)
        {
            // Roles out of battle and special bosses never get a bar.
            if (!role.isInBattle || role.IsSpecialBoss())
                return;

            UIHpBar bar = GetBar(role);
            if (bar == null)
                return;

            bar.UpdateRole(role);
        }

        public static void ResetAll()
        {             
            // Reset writes null into bars during this loop; writing elements is allowed while
            // enumerating an array.
            foreach (var bar in bars)
            {
                if (bar != null)
                    bar.Reset();
            }
        }

        public void UpdateRole(ClientRole role)
        {
            if (!role.isInBattle)
                return;

            this.role = role;

            // The ratio is computed in float, so Hp 350 of MaxHp 1000 gives 0.35.
            this.SetHp(1.0f*role.data.Hp/ role.data.MaxHp);
            this.SetMp(1.0f * role.data.Mp / role.data.MaxMp);

            int id = role.data.Id;
            var cardtable = Singleton<Table<CardTableData>>.me.GetById(id);
            if (cardtable != null)
            {
            }

            if (role.type == RoleType.Card || role.type == RoleType.CardAnimal)
            {
                SetType(Hptype.green);
            }
            else
            {
                SetType(Hptype.red);
            }
        }

        /// <summary>
        /// Shows the role's profession icon; it runs once, when GetBar first claims the bar.
        /// </summary>
        private void SetCardPro(ClientRole role)
        {
            
            int dyststar = -1;
            if (role.data.Quality >= 2)
                dyststar++;
            if (role.data.Quality >= 4)
                dyststar++;
            if (role.data.Quality >= 7)
                dyststar++;
            SetCardPro(role.data.CardProf);
            
        }

        public void SetType(Hptype id)
        {
            switch (id)
             {
                case Hptype.green:
                    spriteBg.spriteName = "Battle0031";
                    break;
                case Hptype.red:
                    spriteBg.spriteName = "Battle0032";
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Frees the slot so the next GetBar for that role index takes a bar from the panel again.
        /// </summary>
        public void Reset()
        {
            if (role != null)
            {
                bars[role.roleIndex] = null;
                role = null;
            }
            content.SetActive(false);
        }

        public void Update()
        {
           

            if (role == null)
            {
                return;
            }

            // Recomputed every frame: the bar shows only while the role is in battle, has the
            // ModelVisible mask, is not removed, and the battle client has initialised.
            bool visible = role.isInBattle && role.TestMask(RoleMask.ModelVisible) && !role.isRemoved;

            if (!BattleClient.me.hasInit)
                visible = false;

            content.SetActive(visible);
            if (visible)
            {
                // The MP slider is hidden for monsters without skill exp, or when the battle type
                // is None; nothing here shows it again.
                if (role.type == RoleType.Monster && (!role.IsExistSkillExp() || BattleClient.me.battleType == BattleInterface.BattleType.BattleType_None) )
                {
                    sliderMP.gameObject.SetActive(false);
                }
            }

            // Placed above the model's "w_top" child each frame; the player's animal is not placed here.
            if (role.type != RoleType.CardAnimal )
            {
                if (role.model != null)
                {
                    var targetpos = role.realmodel.transform.FindChild("w_top").position;
                  
                    SetPostion(targetpos);

                    UpdateDynamicScale();
                }
            }
        }

        private void UpdateDynamicScale()
        {
            // Only x and y follow the camera scale factor; z keeps its current value.
            Vector3 now = gameObject.transform.localScale;
            var scaleper = BattleClientScene.GetInstance().GetCameraScalePerNew();
                
            now.x =scaleper;
            now.y = scaleper;
            gameObject.transform.localScale = now;
        }
        
        public void SetPostion(Vector3 pos)
        {
            // Projects the world point to the screen with the battle camera, then back into the UI
            // camera's world, with z flattened to 0. With no current UI camera the bar does not
            // move.
            Vector3 pos1 = BattleClientScene.GetInstance().GetBattleCamera().WorldToScreenPoint(pos);

            Vector3 pos2 = Vector3.zero;
            if (UICamera.currentCamera != null)
            {

                pos2 = UICamera.currentCamera.ScreenToWorldPoint(pos1);
              
                pos2.z = 0;
                gameObject.transform.position = pos2;
              

            }
        }

        void SetHp(float hp)
        {
            // Nonzero HP below one percent is shown as one percent, so 5 of 1000 (0.005) still
            // shows a sliver, while exactly zero stays empty.
            sliderHp.value = (hp < 0.01f && hp != 0) ? 0.01f : hp;
        }

        void SetMp(float mp)
        {
            sliderMP.value = mp;
        }

        public void SetCardPro(int _cardPro)
        {
            // The sprite name is built from the profession number, so 3 gives "Occupation/3".
            spriteCardPro.spriteName = "Occupation/" + _cardPro;
        }

        public static void SetRoleBuffs(ClientRole role)
        {
            if (!role.isInBattle || role.IsSpecialBoss())
                return;

            UIHpBar bar = GetBar(role);
            if (bar != null)
                bar.RefreshBuffsUi();
        }
        /// <summary>
        /// Fills buff slots left to right with distinct icons. It skips null buffs, buffs without
        /// an icon and icons already shown, stops when the slots are full, then hides the rest.
        /// With five slots and icons a, b, a, slots 0 and 1 show a and b, and slots 2 to 4 are
        /// hidden.
        /// </summary>
        void RefreshBuffsUi()
        {

            if (role == null)
                return;

            buffindex = 0;
            buffIconList.Clear();
            for (int i = 0; i < role.buffs.Count; i++)
            {
                if (role.buffs[i] == null || role.buffs[i].data.Icon == null|| buffIconList.Contains(role.buffs[i].data.Icon))
                    continue;


                spriteBuffs[buffindex].gameObject.SetActive(true);
                // In the debug setup slots are switched on, but their atlas and sprite stay as
                // they were.
                if (BattleClientDebug.GetInstance() == null)
                {
                    // The "Icon2" gallery uses atlasIcon2 with the prefix "Buff2/"; any other
                    // gallery uses atlasWord2 with "Icon2/Buff2/".
                    if (role.buffs[i].data.IconGallery.Equals("Icon2") )
                    {
                        //设置图标
                        spriteBuffs[buffindex].atlas = Game.Ins.m_atlasALlPrefab.atlasIcon2;
                        spriteBuffs[buffindex].spriteName = "Buff2/"+role.buffs[i].data.Icon;

                    }
                    else
                    {

                        spriteBuffs[buffindex].atlas = Game.Ins.m_atlasALlPrefab.atlasWord2;
                        spriteBuffs[buffindex].spriteName = "Icon2/Buff2/" + role.buffs[i].data.Icon;
                    }
                }
                    buffIconList.Add(role.buffs[i].data.Icon);
                buffindex++;
                if (buffindex >= spriteBuffs.Length)
                    break;
            }
            if (buffindex != spriteBuffs.Length)
            {
                for (int i = buffindex; i < spriteBuffs.Length; i++)
                {
                    spriteBuffs[i].gameObject.SetActive(false);
                }
            }

        }

        /// <summary>
        /// Draws into the slot for comnum, one slot per combo count; nothing is drawn when the
        /// role has no bar.
        /// </summary>
        public static void SetSkillCombo(ClientRole role,int comboId,int comnum)
        {
            if (!role.isInBattle || role.isSpecialBoss )
                return;

            UIHpBar bar = GetBar(role);
            if (bar == null)
                return;
            // The combo row is found by comboId, and its three icons go to the slot at comnum - 1,
            // so comnum must run from 1 to contents.Length.
            var combodata = Singleton<Table<ComboData>>.me.GetById(comboId);
            for (int i = 0; i < comnum; i++)
            {
                bar.contents[comnum - 1].ShowComboIcon(combodata.AIcon, combodata.BIcon, combodata.CIcon);
            }

        }
    }

}
