/*
 * Shows a floating number, status icon or buff-name label above one fighter in the battle UI. The
 * static Select and Cal helpers turn a FloatEffectType into display settings: layout kind, digit
 * folder, clip, direction, delay and icon offset. SetInit caches these. ResetStart calls Init to
 * open a time window. An outside ticker then calls OnUpdate every frame, which keeps the effect
 * over the fighter's screen position, builds the content once, plays a clip, and clears the
 * running flag when the window closes. Digit sprites come from a per-instance pool shared by
 * SetText, ClearSpriteArray, CreateNumberObject and ProcessNumberObjectDead. Begin hands creation
 * to the controller from BattleClientSystem.
 */
using System.Collections.Generic;
using UI;
using UnityEngine;

namespace BattleClient
{
    /// <summary>
    /// Floating number or icon shown above one fighter. Set up by SetInit, started by ResetStart,
    /// then stepped by OnUpdate; the content is built once, on the first tick inside the start and
    /// end time window.
    /// </summary>
    public class UiFloatEffect : MonoBehaviour
    {
        /// <summary>
        /// Assigned in SetInit. The model it follows is copied into targetRoleModel at that moment,
        /// so if role.model changes later, this effect does not pick it up.
        /// </summary>
        public ClientRole role;

        /// <summary>
        /// The unconverted effect type. EnableGraphic uses it to look up the icon, and SetText uses
        /// it to choose the sign glyph and the damage-over-time icon.
        /// </summary>
        FloatEffectType type;

        /// <summary>
        /// Cleared by SetInit and set by ResetStart. OnUpdate returns straight away while this is
        /// false.
        /// </summary>
        bool hasStart;

        /// <summary>
        /// Comes from CalDeitaYForGraphic and is written as the icon's whole localPosition, so it
        /// also sets the icon's x and z to 0.
        /// </summary>
        Vector3 deitaYForGraphic; //图片飘血模型高度偏移

        /// <summary>
        /// The numeric value picks the digit folder in SetText, e.g. TextDamage (3) gives
        /// "Number/Number3/&lt;digit&gt;".
        /// </summary>
        TextType textType = TextType.TextDamage;
        /// <summary>
        /// Chosen by SelectAnimationiType. StartAnimation maps it to a clip on the first tick.
        /// </summary>
        AnimationType animationType;
        AnimationDirection animationDirection;
        /// <summary>
        /// Chosen by SelectFloatType. It decides which Enable methods OnUpdate calls when it builds
        /// the content.
        /// </summary>
        UiFloatEffectType floatType;

        /// <summary>
        /// Shown only by EnableTextA, for TextA effects. When it is null, nothing is shown.
        /// </summary>
        string buffName;

        /// <summary>
        /// Lets a value of 0 still be drawn as digits.
        /// </summary>
        public bool forceShow;
        /// <summary>
        /// Returned by IsRunning. Set in ResetStart and cleared once Time.time reaches endTime.
        /// </summary>
        bool m_bIsRunning;
        /// <summary>
        /// Seconds added to Time.time in Init. The value comes from CalDelayTime, so it is either 0
        /// or 0.2.
        /// </summary>
        float delay;
        float startTime;
        float endTime;
        /// <summary>
        /// These two record which parts the Enable calls turned on. OnUpdate reapplies them to the
        /// label and the icon after building the content.
        /// </summary>
        bool showSprite = false;
        bool showLabel = false;

        /// <summary>
        /// When this is null, UpdatePosition leaves the effect where it is.
        /// </summary>
        GameObject targetRoleModel = null;
        int num = 0;

        
        /// <summary>
        /// Needs an Animation component, played in StartAnimation, and a UIWidget component, whose
        /// alpha SetText and Init set back to 1.
        /// </summary>
        public GameObject animationAnchor;
        /// <summary>
        /// Parent of every digit sprite. AddNumberItem scales it by scale; EnableGraphic and the
        /// static animation set it back to 1.
        /// </summary>
        public GameObject scaleAnchor;

        public AnimationClip clip1;

        /// <summary>
        /// Shows the buff name for TextA effects.
        /// </summary>
        public UILabel label;

       
        /// <summary>
        /// The single icon sprite, filled in EnableGraphic from the word2 atlas.
        /// </summary>
        public UISprite sprite;

        /// <summary>
        /// The last value sent to SetText by EnableText. It also backs the text field on the debug
        /// panel.
        /// </summary>
        string text = "123";
           
        /// <summary>
        /// Stays true until the content for the current run has been built. Init sets it back to
        /// true.
        /// </summary>
        bool first = true;

        /// <summary>
        /// With the default 1.2, digits are drawn 20% larger than pixel-perfect size.
        /// </summary>
        public float scale = 1.2f;

        Vector3 offInY = new Vector3(0, 1.3f, 0);

        bool m_bGUIShow = false; //界面显示
        /// <summary>
        /// Template cloned, or taken from the pool, for each digit, sign or damage-over-time icon.
        /// </summary>
        public GameObject goNumber;

        /// <summary>
        /// Pool of digit objects that have been hidden. CreateNumberObject takes from it and
        /// ProcessNumberObjectDead returns to it, so the digits are reused instead of being
        /// instantiated each time.
        /// </summary>
        List<GameObject> m_listNumberObjects = new List<GameObject>();    //伤害数字框列表
        /// <summary>
        /// Sprites shown right now, in left-to-right order. SetText centres them and
        /// ClearSpriteArray sends them back to the pool.
        /// </summary>
        List<UISprite> arrSprites = new List<UISprite>();


        /// <summary>
        /// SelectTextType never returns TextCriticalCure; only the debug buttons in OnGUI use it.
        /// </summary>
        public enum TextType
        {
            TextDamage = 3,       //伤害
            TextCure = 1,     //加血量
            TextCriticalDamage = 4,//暴击伤害
            TextCriticalCure = 2, //暴击加血之类
            TextAddMpBySelf = 5
        }

        //动画方向
        public enum AnimationDirection
        {
            /// <summary>
            /// Left is 1 and Right is 2. SelectAnimationDictionin picks one from the role index.
            /// </summary>
            AnimationDirectionLeft = 1,
            AnimationDirectionRight,
        }

        //动画类型
        public enum AnimationType
        {
            /// <summary>
            /// Plays no clip. StartAnimation only resets the anchor transforms.
            /// </summary>
            AnimalStatic,  //动画静止
            AnimationType1,
            AnimationType2
        }


        #region 获取图集

        /// <summary>
        /// Uses the debug instance's atlases when one exists, otherwise the game's atlases.
        /// </summary>
        public UIAtlas GetAtlasBattle()
        {
            if (BattleClientDebug.GetInstance() != null)
            {
                return BattleClientDebug.GetInstance().m_atlasALlPrefab.atlasBattle;
            }

            return Game.Ins.m_atlasALlPrefab.atlasBattle;
        }

        public UIAtlas GetAtlasWord2()
        {
            if (BattleClientDebug.GetInstance() != null)
            {
                return BattleClientDebug.GetInstance().m_atlasALlPrefab.atlasWord2;
            }

            return Game.Ins.m_atlasALlPrefab.atlasWord2;
        }
        #endregion

        #region 新接口

        /// <summary>
        /// 获取对应的类型对应的角标
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        static string GetSpriteName(FloatEffectType type)
        {
            // Types with no case leave this empty, so the method returns null for them.
            string spriteName = string.Empty;
            switch (type)
            {
                case FloatEffectType.MigicImmune:
                    spriteName = "0002";
                    break;
                case FloatEffectType.PhysicImmune:
                    spriteName = "0003";
                    break;
                case FloatEffectType.SkillImmune:    //新增
                    spriteName = "0033";
                    break;
                case FloatEffectType.Invincible:
                    spriteName = "0014";
                    break;
                case FloatEffectType.JingHua:
                    spriteName = "0005";
                    break;
                case FloatEffectType.QuSan:
                    spriteName = "0006";
                    break;
                case FloatEffectType.KillEnemyReward:
                    spriteName = "0007";
                    break;
                case FloatEffectType.AssistAttack:
                    spriteName = "0008";
                    break;
                case FloatEffectType.Dodge:
                    spriteName = "0009";
                    break;
                case FloatEffectType.JiSi:
                    spriteName = "0010";
                    break;
                case FloatEffectType.FanJi:
                    spriteName = "0012";
                    break;
                case FloatEffectType.MianKong:
                    spriteName = "0013";
                    break;
                case FloatEffectType.AddDamage:
                    spriteName = "0016";
                    break;
                case FloatEffectType.SubDamage:
                    spriteName = "0015";
                    break;
                case FloatEffectType.Critical:    //新增
                    spriteName = "BaoJi";
                    break;
                // The critical damage modifiers share icons with the plain ones: CriticalAddDamage
                // uses the same name as AddDamage, and CriticalSubDamage the same as SubDamage.
                case FloatEffectType.CriticalAddDamage:
                    spriteName = "0016";
                    break;
                case FloatEffectType.CriticalSubDamage:
                    spriteName = "0015";
                    break;
                case FloatEffectType.ApPromopt:
                    spriteName = "0017";
                    break;
                case FloatEffectType.DppPromopt:
                    spriteName = "0018";
                    break;
                case FloatEffectType.DmpPromopt:
                    spriteName = "0019";
                    break;
                case FloatEffectType.CpPropmopt:
                    spriteName = "0020";
                    break;
                case FloatEffectType.DcpPromopt:
                    spriteName = "0021";
                    break;
                case FloatEffectType.TpPromopt:
                    spriteName = "0022";
                    break;
                case FloatEffectType.DtpPromopt:
                    spriteName = "0023";
                    break;
                case FloatEffectType.ApReduce:
                    spriteName = "0024";
                    break;
                case FloatEffectType.DppReduce:
                    spriteName = "0025";
                    break;
                case FloatEffectType.DmpReduce:
                    spriteName = "0026";
                    break;
                case FloatEffectType.CpReduce:
                    spriteName = "0027";
                    break;
                case FloatEffectType.DcpReduce:
                    spriteName = "0028";
                    break;
                case FloatEffectType.TpReduce:
                    spriteName = "0029";
                    break;
                case FloatEffectType.DtpReduce:
                    spriteName = "0030";
                    break;
                case FloatEffectType.SubEngry:    //减怒气
                    spriteName = "0032";
                    break;
                case FloatEffectType.Jeering:
                    spriteName = "ChaoFeng";
                    break;
                case FloatEffectType.AidProtection:
                    spriteName = "YuanHu";
                    break;
                default:
                    break;
            }

            // A null result makes EnableGraphic skip the icon. For example, a Cure effect leaves
            // showSprite false.
            if (string.IsNullOrEmpty(spriteName))
            {
                return null;
            }

            // The path is looked up in the word2 atlas, because EnableGraphic sets that atlas
            // before the name.
            return "Battle/Number/Other/" + spriteName;
        }

        /// <summary>
        /// 获取角标高度偏移
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        static Vector3 CalDeitaYForGraphic(FloatEffectType type)
        {
            // Offsets are in the icon's local UI units. The four damage-modifier icons sit at the
            // origin, Critical sits 45 up, and every other icon sits 10 down.
            if (type == FloatEffectType.AddDamage ||
        type == FloatEffectType.SubDamage ||
        type == FloatEffectType.CriticalAddDamage ||
        type == FloatEffectType.CriticalSubDamage)
            {
                return new Vector3(0, 0, 0);
            }

            if (type == FloatEffectType.Critical)
            {
                return new Vector3(0, 45, 0);
            }

            return new Vector3(0, -10, 0);
        }

        /// <summary>
        /// 通过飘血类型来判断字体颜色（纯数字还是带符号的数字）
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        static TextType SelectTextType(FloatEffectType type)
        {
            // Starts at TextCure, so Cure and every type not listed below use digit folder 1.
            TextType t = TextType.TextCure;

            if (type == FloatEffectType.Damage ||
               type == FloatEffectType.PlusSignDamage ||
               type == FloatEffectType.SubSignDamage ||
                type == FloatEffectType.ZhongDu ||
                type == FloatEffectType.LiuXue ||
                type == FloatEffectType.RanShao)
            {
                return TextType.TextDamage;
            }

            // Unlike the damage case above, this sets t without returning. The AddEnergy test
            // below can never match the same type, so t is kept.
            if (type == FloatEffectType.Critical ||
               type == FloatEffectType.CriticalPlusSignDamage ||
               type == FloatEffectType.CriticalSubSignDamage)
            {
                t = TextType.TextCriticalDamage;
            }

            if (type == FloatEffectType.AddEnergy)
            {
                t = TextType.TextAddMpBySelf;
            }

            return t;
        }

        /// <summary>
        /// 通过飘血类型来判断是否有角标和(或)数字
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        static UiFloatEffectType SelectFloatType(FloatEffectType type)
        {
            // Critical is the only Mixed type: its digits plus the BaoJi icon. PassiveSkill is the
            // only label type. Any type not listed, such as Dodge or Jeering, shows only an icon.
            switch (type)
            {
                case FloatEffectType.PlusSignDamage:
                case FloatEffectType.SubSignDamage:
                case FloatEffectType.CriticalPlusSignDamage:
                case FloatEffectType.CriticalSubSignDamage:
                case FloatEffectType.AddEnergy:
                case FloatEffectType.ZhongDu:
                case FloatEffectType.LiuXue:
                case FloatEffectType.RanShao:
                case FloatEffectType.Damage:
                case FloatEffectType.Cure:
                    return UiFloatEffectType.Text;
                case FloatEffectType.Critical:
                    return UiFloatEffectType.Mixed;
                case FloatEffectType.PassiveSkill:
                    return UiFloatEffectType.TextA;
            }//switch(type)

            return UiFloatEffectType.Graphic;
        }

        /// <summary>
        /// 通过飘血类型判断字体动画类型（上下还是下上）
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        static AnimationType SelectAnimationiType(FloatEffectType type)
        {
            // AnimationType1 is the default for every type except Critical and PassiveSkill.
            AnimationType t = AnimationType.AnimationType1;

            if (type == FloatEffectType.Critical)
            {
                t = AnimationType.AnimationType2;
            }
            if (type == FloatEffectType.PassiveSkill)
            {
                t = AnimationType.AnimalStatic;
            }

            return t;
        }

        /// <summary>
        /// 通过角色朝向判断不同方向的动画
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        static AnimationDirection SelectAnimationDictionin(ClientRole role)
        {
            // Role indexes below 9 play the left-hand animation and all others play the right-hand
            // one. The direction only matters for AnimationType2.
            return (role.roleIndex < 9) ? AnimationDirection.AnimationDirectionLeft : AnimationDirection.AnimationDirectionRight;
        }

        /// <summary>
        /// 根据不同的飘血类型确定延时时间（避免重叠）
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        static float CalDelayTime(FloatEffectType type)
        {
            // Types other than the ones listed here are delayed by 0.2; the listed ones show
            // at once.
            if (type != FloatEffectType.PhysicImmune &&
                   type != FloatEffectType.MigicImmune &&
                   type != FloatEffectType.SkillImmune &&
                   type != FloatEffectType.Invincible &&
                   type != FloatEffectType.Dodge &&
                   type != FloatEffectType.AddEnergy)
            {
                // For example, if Damage and Dodge start in the same frame, Dodge appears at once
                // and Damage 0.2 s later. The Damage window then closes 1.2 s after Init.
                return 0.2f;
            }

            return 0;
        }

        /// <summary>
        /// The static entry point for callers. Building, reusing and starting the effect are left
        /// to the controller returned by GetUIFloatEffectCtrl.
        /// </summary>
        public static UiFloatEffect Begin(ClientRole role, FloatEffectType type, int num = 0, bool forceShow = false, string strBuffName = null)
        {
            return BattleClientSystem.GetInstance.GetUIFloatEffectCtrl().CreateFloatEffect(role, type, num, forceShow, strBuffName);
        }

        #endregion

        /// <summary>
        /// Unity calls this once. Init hides the parts and sets the times, but hasStart is still
        /// false, so nothing shows until ResetStart.
        /// </summary>
        void Start()
        {
            Init();
        }

        /// <summary>
        /// 设置显示数字
        /// </summary>
        void EnableText()
        {
            // A zero value shows no digits unless forceShow is set.
            if (num != 0 || forceShow)
            {
                text = num.ToString();
                SetText(textType, num.ToString());
            }
        }


        void EnableTextA()
        {
            // When buffName is null, showLabel stays false, so OnUpdate keeps the label hidden.
            if (buffName != null)
            {
                label.gameObject.SetActive(true);
                label.text = buffName;
                showLabel = true;
            }
        }


        /// <summary>
        /// 设置不显示数字
        /// </summary>
        void DisableText()
        {
            // The digit sprites go back to the pool instead of being destroyed.
            ClearSpriteArray();
            label.gameObject.SetActive(false);
            showLabel = false;
        }


        /// <summary>
        /// 设置显示角标
        /// </summary>
        void EnableGraphic()
        {
            // For Mixed, OnUpdate calls EnableText first, and its AddNumberItem scales scaleAnchor
            // to 1.2. This line then sets it back to 1, so Critical digits end up at their
            // unscaled size.
            scaleAnchor.transform.localScale = Vector3.one;

            string spriteName = GetSpriteName(type);

            if (spriteName != null)
            {
                sprite.transform.localPosition = deitaYForGraphic;
                sprite.atlas = GetAtlasWord2();
                sprite.spriteName = spriteName;
                sprite.gameObject.SetActive(true);
                // Sizes the icon to its atlas image.
                sprite.MakePixelPerfect();
                
                showSprite = true;
            }
        }

        /// <summary>
        /// 设置不显示角标
        /// </summary>
        void DisableGraphic()
        {
            sprite.gameObject.SetActive(false);
            showSprite = false;
        }



        //当Ticker系统更新Tick的时候调用
        public void OnUpdate()
        {
            // Nothing runs until ResetStart sets hasStart and m_bIsRunning. After endTime,
            // IsRunning reports false so the owner can reclaim this object.
            if (!hasStart) return;

            if (!m_bIsRunning) return;

            // During the delay the content is not built, and Init has hidden the label and the
            // icon.
            if (Time.time < startTime) return;

            if (Time.time < endTime)
            {
                // The position is refreshed on every tick inside the window, not only on the first
                // one.
                UpdatePosition();

                // The content is built only once per run. Init resets first, so a reused effect
                // rebuilds its content.
                if (first)
                {
                    if (floatType == UiFloatEffectType.Text)
                    {
                        EnableText();
                    }
                    else if (floatType == UiFloatEffectType.Graphic)
                    {
                        EnableGraphic();
                    }
                    else if (floatType == UiFloatEffectType.Mixed)
                    {
                        EnableText();
                        EnableGraphic();
                    }
                    else if (floatType == UiFloatEffectType.TextA)
                    {
                        EnableTextA();
                    }

                    // The active flags are reapplied after the Enable calls so that parts which
                    // were never enabled stay hidden.
                    gameObject.SetActive(true);
                    // For example, a Text effect never sets showSprite, so the icon is hidden
                    // again here even if it was active before.
                    sprite.gameObject.SetActive(showSprite);
                    label.gameObject.SetActive(showLabel);
                    StartAnimation(animationType);

                    first = false;
                }
            }
            else
            {
                // Only the flag changes here. The content is neither hidden nor returned by this
                // method.
                m_bIsRunning = false;
            }
        }

        /// <summary>
        /// 更新飘血位置
        /// </summary>
        public void UpdatePosition()
        {
            // Follows the fighter each frame: the point 1.3 units above the model goes from the
            // battle camera to screen space, then through the UI camera to world space, with z
            // flattened to 0.
            if (targetRoleModel != null)
            {
                Vector3 target = targetRoleModel.transform.position + offInY;

                Vector3 vPos = BattleClientScene.GetInstance().GetBattleCamera().WorldToScreenPoint(target);
                Vector3 newPos = Vector3.zero;

                // When there is no current UI camera, the effect keeps its last position for this
                // frame.
                if (UICamera.currentCamera != null)
                {
                    newPos = UICamera.currentCamera.ScreenToWorldPoint(vPos);
                    newPos.z = 0;
                    gameObject.transform.position = newPos;
                }
            }
        }

        /// <summary>
        /// Debug panel, drawn only while m_bGUIShow is true.
        /// </summary>
        public void OnGUI()
        {
            if (!m_bGUIShow)
            {
                return;
            }

            // The debug panel edits text directly. The buttons below play clips or call SetText
            // with the typed string.
            text = GUI.TextField(new Rect(0, 0, 200, 80), text);
            if (GUI.Button(new Rect(100, 0, 200, 100), "Play"))
            {
                animationAnchor.GetComponent<Animation>().Play("uidamage_animation1");
            }
            if (GUI.Button(new Rect(300, 0, 200, 100), "StartAnimation（1）"))
            {
                StartAnimation(AnimationType.AnimationType1);
            }
            if (GUI.Button(new Rect(500, 0, 200, 100), "StartAnimation（2）"))
            {
                animationDirection = AnimationDirection.AnimationDirectionLeft;
                StartAnimation(AnimationType.AnimationType2);
            }
            if (GUI.Button(new Rect(700, 0, 200, 100), "StartAnimation（3）"))
            {
                animationDirection = AnimationDirection.AnimationDirectionRight;
                StartAnimation(AnimationType.AnimationType2);
            }

            int lineY = 200;
            // All five buttons have the same caption. Each passes a different TextType: damage,
            // cure, critical damage, critical cure and added MP, in that order.
            if (GUI.Button(new Rect(0, lineY, 200, 100), "Test Type1"))
            {
                SetText(TextType.TextDamage, text);
            }

            lineY += 80;
            if (GUI.Button(new Rect(0, lineY, 200, 100), "Test Type1"))
            {
                SetText(TextType.TextCure, text);
            }

            lineY += 80;
            if (GUI.Button(new Rect(0, lineY, 200, 100), "Test Type1"))
            {
                SetText(TextType.TextCriticalDamage, text);
            }

            lineY += 80;
            if (GUI.Button(new Rect(0, lineY, 200, 100), "Test Type1"))
            {
                SetText(TextType.TextCriticalCure, text);
            }

            lineY += 80;
            if (GUI.Button(new Rect(0, lineY, 200, 100), "Test Type1"))
            {
                SetText(TextType.TextAddMpBySelf, text);
            }

            if (GUI.Button(new Rect(500, 500, 100, 100), "Begin"))
            {
            }
        }

        //将已存在的数字角标隐藏
        void ClearSpriteArray()
        {
            // Each sprite is hidden and pooled first, and then the list is emptied, so no sprite
            // is referenced twice.
            foreach (UISprite sprite in arrSprites)
            {
                ProcessNumberObjectDead(sprite.gameObject);
            }

            arrSprites.Clear();
        }


        /// <summary>
        /// 开始动画
        /// </summary>
        /// <param name="animationType"></param>
        void StartAnimation(AnimationType animationType)
        {
            // Type1 plays uidamage_animation3. Type2 plays uidamage_animation2 on the left and
            // uidamage_animation1 on the right.
            if (animationType == AnimationType.AnimationType1)
            {
                animationAnchor.GetComponent<Animation>().Play("uidamage_animation3");
            }


            if (animationType == AnimationType.AnimationType2)
            {
                if (animationDirection == AnimationDirection.AnimationDirectionLeft)
                {
                    animationAnchor.GetComponent<Animation>().Play("uidamage_animation2");
                }
                else
                {
                    animationAnchor.GetComponent<Animation>().Play("uidamage_animation1");
                }
            }

            if (animationType == AnimationType.AnimalStatic)
            {
                animationAnchor.transform.localPosition = Vector3.zero;
                animationAnchor.transform.localScale = Vector3.one;
                scaleAnchor.transform.localScale = Vector3.one;
            }
        }


        /// <summary>
        /// 设置允许显示的数字
        /// </summary>
        /// <param name="textType"></param>
        /// <param name="t"></param>
        void SetText(TextType textType, string t)
        {
            // The widget's alpha is set back to fully opaque before the new digits are laid out.
            animationAnchor.GetComponent<UIWidget>().alpha = 1;

            ClearSpriteArray();

            // Throws on an empty string, because Substring(0, 1) needs at least one character.
            if (t.Substring(0, 1) != "-")
            {
                t = "-" + t;
            }

            float allWidth = 0;
            string str = string.Empty;

            // A new empty list replaces the one ClearSpriteArray has just emptied.
            arrSprites = new List<UISprite>();


            string nameDICQita = string.Empty;

            // Damage-over-time types put their icon in front of the digits, and its width counts
            // toward the centring.
            if (type == FloatEffectType.ZhongDu ||
                type == FloatEffectType.LiuXue ||
                type == FloatEffectType.RanShao)
            {
                switch (type)
                {
                    case FloatEffectType.LiuXue:
                        nameDICQita = "LiuXue";
                        break;
                    case FloatEffectType.RanShao:
                        nameDICQita = "RanShao";
                        break;
                    case FloatEffectType.ZhongDu:
                        nameDICQita = "ZhongDu";
                        break;
                    default:
                        break;
                }

                // The damage-over-time icon comes from the word2 atlas and the digits from the
                // battle atlas. The icon is added to arrSprites first, so it is placed to the left
                // of the digits.
                int w = AddNumberItem(GetAtlasWord2(), "Battle/Number/Other/"+nameDICQita);
                allWidth += w;
            }

            foreach (char c in t)
            {
                bool isShow = false;

                // The sign glyphs are in the same folder as the digits, for example
                // Number/Number3/Jian for a SubSignDamage value.
                if (c == '-' && (type == FloatEffectType.SubSignDamage || type == FloatEffectType.CriticalSubSignDamage))
                {
                    str = "Jian";
                    isShow = true;
                }
                else if (c == '-' && (type == FloatEffectType.PlusSignDamage || type == FloatEffectType.CriticalPlusSignDamage))
                {
                    str = "Jia";
                    isShow = true;
                }
                else if (c == '-')
                {
                    isShow = false;
                }
                else
                {
                    str = c.ToString();
                    isShow = true;
                }

                if (isShow)
                {
                    // For example, TextCriticalDamage and the character '7' give
                    // "Number/Number4/7".
                    int w = AddNumberItem(GetAtlasBattle(), "Number/Number" + ((int)textType).ToString() + "/" + str);
                    allWidth += w;
                }
            }

            // adjust offset
            float x = -allWidth / 2;
            // For example, three sprites 20 wide give an allWidth of 60. They are placed at x =
            // -30, -10 and 10, so the row is centred on the anchor.
            foreach (UISprite s in arrSprites)
            {
                s.transform.localPosition = new Vector3(x, s.transform.localPosition.y, s.transform.localPosition.z);
                x += s.width;
            }
        }


        /// <summary>
        /// 向数字开始位置添加角标
        /// </summary>
        /// <param name="str">数字角标的prefab名称</param>
        int AddNumberItem(UIAtlas atlas, string str)
        {
            // The scale is set again for each item added, so scale must be chosen before SetText
            // runs.
            scaleAnchor.transform.localScale = scale * Vector3.one;

            // Returns null if goNumber is unset, and the next line would then throw.
            GameObject go = CreateNumberObject(goNumber);
            go.SetActive(true);
            go.transform.parent = scaleAnchor.transform;
            go.transform.ResetLocal();

            // The template must carry a UISprite, because the lines below use it without a null
            // check.
            UISprite sprite = go.GetComponent<UISprite>();

			arrSprites.Add(sprite);
			
			sprite.atlas = atlas;
			sprite.spriteName = str;
            sprite.MakePixelPerfect();

            // The width is read after MakePixelPerfect, so it is the image width. SetText adds
            // these widths up to centre the row.
            return sprite.width;
        }


        /// <summary>
        /// 初始化，字段赋值
        /// </summary>
        public void Init()
        {
            // The delay is added to the time of this call, so the window starts when Init runs.
            // TextA lasts 1.5 s and every other type lasts 1 s.
            startTime = Time.time + delay;

            // TextA, the buff-name label, stays up for 1.5 s. Digits and icons stay up for 1 s.
            // Both are counted after the delay.
            if (floatType == UiFloatEffectType.TextA)
            {
                endTime = startTime + 1.5f;
            }
            else
            {
                endTime = startTime + 1f;
            }

            // Both parts stay hidden until the first tick inside the window builds the content.
            label.gameObject.SetActive(false);
            sprite.gameObject.SetActive(false);

            UIWidget widget = animationAnchor.GetComponent<UIWidget>();
            widget.alpha = 1;
            first = true;

            // Digits from a previous run go back to the pool, so a reused effect starts with none.
            ClearSpriteArray();
        }

        GameObject CreateNumberObject(GameObject objResNum)
        {
            if (objResNum == null)
            {
                return null;
            }

            GameObject goResult = null;

            if (m_listNumberObjects.Count > 0)
            {
                // Takes the first pooled object. Remove then deletes that entry from the pool.
                goResult = m_listNumberObjects[0];

                m_listNumberObjects.Remove(goResult);
            }

            // The pool is empty, so a new clone is made. Copying the template's name keeps
            // "(Clone)", which Unity adds, out of the object's name.
            if (goResult == null)
            {
                goResult = GameObject.Instantiate(objResNum);
                goResult.name = objResNum.name;
            }
            else
            {
                goResult.SetActive(true);
            }

            return goResult;
        }

        /// <summary>
        /// Returns false only for null. The shown caller, ClearSpriteArray, ignores the result.
        /// </summary>
        bool ProcessNumberObjectDead(GameObject objDead)
        {
            if (objDead == null)
            {
                return false;
            }

            // The object stays under scaleAnchor while it is hidden. AddNumberItem gives it its
            // parent and local transform again when it is reused.
            objDead.SetActive(false);

            m_listNumberObjects.Add(objDead);

            return true;
        }

        /// <summary>
        /// Only caches settings and hides the previous content; it does not start the effect. Call
        /// ResetStart afterwards.
        /// </summary>
        public void SetInit(ClientRole role, FloatEffectType eType, int iNum, bool bForceShow, string strBuffName)
        {
            this.role = role;
            // OnUpdate stays idle from here until ResetStart runs, even if an earlier run was
            // still going.
            hasStart = false;
            floatType = SelectFloatType(eType);
            textType = SelectTextType(eType);
            animationType = SelectAnimationiType(eType);
            // Depends only on the role index, so the same fighter always uses the same Type2
            // direction.
            animationDirection = SelectAnimationDictionin(role);
            // role.model is read here, so the role must not be null.
            targetRoleModel = role.model;
            forceShow = bForceShow;
            num = iNum;

            // Only stored here. Init turns it into startTime, so the delay counts from ResetStart,
            // not from this call.
            delay = CalDelayTime(eType);  //飘血延时

            type = eType;
            deitaYForGraphic = CalDeitaYForGraphic(eType);

            // Hides the icon and sends the current digits back to the pool, so the previous
            // content is gone before the new settings are used.
            DisableGraphic();
            DisableText();

            buffName = strBuffName;
        }


        /// <summary>
        /// 重新开始飘血
        /// </summary>
        public void ResetStart()
        {
            // Init runs before the running flags are set, so the timing window is fresh before
            // OnUpdate can act.
            Init();

            // Both flags are set together. While either one is false, OnUpdate does nothing.
            hasStart = true;
            m_bIsRunning = true;
        }


        /// <summary>
        /// Returns false both before ResetStart and after the window has ended.
        /// </summary>
        public bool IsRunning()
        {
            return m_bIsRunning;
        }
    }//public class UiFloatEffect : MonoBehaviour
}
