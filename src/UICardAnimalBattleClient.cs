/*
 * Drives the player's animal controls on the battle HUD: an energy collector button, two animal
 * skill buttons, and an animal head with HP and MP. Awake caches children by fixed paths, Start
 * wires the clicks and attaches the collecting effect, and InitCardAnimalBattle resets state for
 * each battle. Energy arrives through SetTargetEnergySliderValue, measured against 6000: each
 * quarter lights one of four icons, and reaching 6000 arms the collector. OnButtonCollecting then
 * asks BattleClient to call the animal. The skill buttons queue the animal's skills 1 and 2
 * through OnInput and ManualFireSkill.
 */
using UnityEngine;
using System;
using BattleClient;
using Holoville.HOTween;
using Newtonsoft.Json;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Plugins.Core;
using Random = UnityEngine.Random;
using UI;

public class UICardAnimalBattleClient : MonoBehaviour
{
    private GameObject bottomRight;
    private GameObject bottomLeft;
    private GameObject bottomLeftNo;
    private GameObject bottomCenter;
    public GameObject absorbEngry;
    private GameObject btnSmall;
    private GameObject btnBig;
    public GameObject btnSmallInDeque;
    public GameObject btnBigInDeque;
    public GameObject btnCollecting;
    public GameObject goAnimalHead;
    public UISprite spAnimalHeadIcon;
    public UISlider slMp;
    public UISlider slHp;
    public UILabel lbHp;
    public UILabel lbMp;
    /// <summary>
    /// Last energy value received; a higher next value plays the absorb animation, and the call
    /// button checks it against 6000.
    /// </summary>
    public int currentValue;


    /// <summary>
    /// Starts at -1 so the first SetCardAnimalMPHPValue always writes the HP display.
    /// </summary>
    private int currentHp = -1;
    private int currentMp = -1;

    private UILabel lbAnimalEnergy;
    private UILabel lbOtherAnimalEnergy;
    private UISlider sliderEnergy;
    private TweenScale bigSkillScale;
    private TweenScale smallSkillScale;
    /// <summary>
    /// Set once energy reaches 6000 so the ready animation is armed only once until
    /// InitCardAnimalBattle clears it.
    /// </summary>
    private bool isReadyToCallAnimal = false;
    private GameObject[] AnimalIcons = new GameObject[4];
    /// <summary>
    /// One flag per icon so its sound plays once each time the energy crosses that icon's level.
    /// </summary>
    private bool[] isHaveShowIcon = new bool[4]; 
    private GameObject objEffect;

    /// <summary>
    /// Thresholds on energy divided by 6000; entry i lights AnimalIcons[i].
    /// </summary>
    private float[] persentLevel = new float[4] { 0.25f, 0.5f, 0.75f, 1 };
    private GameObject collectingEffect;
  
        
    private GameObject collectingEnough;

 

    private UITexture textureAdjust;
    private Transform effectTarget;
    private Transform mTransform;
    private UISprite bgHeadIcon;
    private GameObject EffectEnergyBall1;
    private GameObject EffectEnergyBall2;
    private GameObject EffectEnergyBall3;
    private GameObject EffectEnergyBall4;


    /// <summary>
    /// Every tweener restarts from its beginning, so each energy gain replays the whole animation.
    /// </summary>
    public void PlayAbsorbEngry()
    {
        absorbEngry.SetActive(true);
        var result = absorbEngry.GetComponents<UITweener>();
        foreach (var uiTweener in result)
        {
            uiTweener.ResetToBeginning();
            uiTweener.PlayForward();
        }
        
    }

    /// <summary>
    /// Child paths are fixed; if Find returns null, reading .gameObject throws.
    /// </summary>
    void Awake()
    {
        mTransform = gameObject.transform;
        bottomLeft = mTransform.Find("BottomLeft").gameObject;
        bottomLeftNo = mTransform.Find("BottomLeftNo").gameObject;
        bottomCenter = mTransform.Find("BottomCenter").gameObject;
        bottomRight = mTransform.Find("BottomRight").gameObject;

        btnSmall = mTransform.Find("BottomCenter/Content/ButtonSmall").gameObject;
        btnSmallInDeque = btnSmall.transform.Find("InDeque").gameObject;
        btnBig = mTransform.Find("BottomCenter/Content/ButtonBig").gameObject;
        btnBigInDeque = btnBig.transform.Find("InDeque").gameObject;
        btnCollecting = mTransform.Find("BottomLeft/Content/ButtonCollectting").gameObject;
        absorbEngry = mTransform.Find("BottomLeft/AbsorbEngry").gameObject;
        effectTarget = mTransform.Find("BottomLeft/Content/ButtonCollectting/effectTarget");

        smallSkillScale = mTransform.Find("BottomCenter/Content/ButtonSmall/Light").GetComponent<TweenScale>();
        bigSkillScale = mTransform.Find("BottomCenter/Content/ButtonBig/Light").GetComponent<TweenScale>();
        objEffect = mTransform.Find("BottomLeft/Content/ButtonCollectting").gameObject;

        goAnimalHead = bottomRight.transform.Find("AnimalHead").gameObject;
        spAnimalHeadIcon = goAnimalHead.transform.Find("Tu").GetComponent<UISprite>();
        slMp = goAnimalHead.transform.Find("Mp").GetComponent<UISlider>();
        slHp = goAnimalHead.transform.Find("Hp").GetComponent<UISlider>();
        lbMp = goAnimalHead.transform.Find("Mp/mp").GetComponent<UILabel>();
        lbHp = goAnimalHead.transform.Find("Hp/hp").GetComponent<UILabel>();
        
        bgHeadIcon = PanelTools.FindChild<UISprite>(btnCollecting, "Icon");
        collectingEnough = PanelTools.FindChild(btnCollecting, "SkillCanRelease");
        var gobjAnimalIcons = PanelTools.FindChild(btnCollecting, "Huan");
        // The four icons are the children named "0" to "3" under "Huan".
        for (int i = 0; i < 4; i++)
        {
            AnimalIcons[i] = PanelTools.FindChild(gobjAnimalIcons, i.ToString());
        }
        
        absorbEngry.SetActive(false);
    }
    /// <summary>
    /// Called for each battle. It clears the ready flag and the HP and MP caches so the next values
    /// are written, and hides the effects, icons and head.
    /// </summary>
    public void InitCardAnimalBattle()
    {
        isReadyToCallAnimal = false;
        currentHp = -1;
        currentMp = -1;
        // collectingEffect is created in Start, so it may not exist yet here.
        if (collectingEffect != null)
        {
            collectingEffect.SetActive(false);
        }
        if (collectingEnough != null)
        {
            collectingEnough.SetActive(false);
        }
        for (int i = 0; i < 4; i++ )
        {
            AnimalIcons[i].SetActive(false);
            isHaveShowIcon[i] = false;
        }
        goAnimalHead.SetActive(false);
    }

    public void OnUIBattlePanelRefresh()
    {
        absorbEngry.SetActive(false);
        UpdateAnimalsIcon();
        UpdateSkillIcon();
        var animalRole = BattleClient.BattleClient.me.camps[0].GetCampAnimal();
        // The head with bars replaces the collector only in GodAnimalBattle mode while camp 0's
        // animal is in battle.
        if ((BattleClient.BattleClient.me.battleModeType == BattleClient.BattleModeType.GodAnimalBattle) && animalRole != null && animalRole.isInBattle)
        {
            goAnimalHead.SetActive(true);
            btnCollecting.SetActive(false);
        }
        else
        {
            goAnimalHead.SetActive(false); 
            btnCollecting.SetActive(true);
        }
    }

    public void UpdateSkillIcon()
    {
        // 技能图标
        BattleClient.BattleClient me = BattleClient.BattleClient.me;
        bool isbigDeque = false;
        bool issmallDeque = false;
        // Both queued markers are hidden on each refresh; a skill button shows its marker again
        // only when its click is accepted.
        btnSmallInDeque.SetActive(isbigDeque);
        btnBigInDeque.SetActive(issmallDeque);
        var animalRole = BattleClient.BattleClient.me.camps[0].GetCampAnimal();
        if (me.hasInit)
        {
            if (animalRole != null)
            {
                int oneSkillId = 0;
                int seondSkillId = 0;
                // Skill slots 1 and 2 feed the small and big buttons. Their data is read without
                // null checks, so the animal must have both skills.
                BattleClient.Skill oneSkill = animalRole.GetSkillFromIndex(1);
                BattleClient.Skill secondSkill = animalRole.GetSkillFromIndex(2);
                    oneSkillId = oneSkill.data.Id;
                    seondSkillId = secondSkill.data.Id;

                var secondSkillData = Singleton<Table<SkillTableData>>.me.GetById(seondSkillId);
                var firstSkillData = Singleton<Table<SkillTableData>>.me.GetById(oneSkillId);
                ParameterDef.SetSkillAtlasAndIcon(btnBig.transform.Find("Tu").GetComponent<UISprite>(), secondSkillData.Icon);
                ParameterDef.SetSkillAtlasAndIcon(btnSmall.transform.Find("Tu").GetComponent<UISprite>(), firstSkillData.Icon);
            }
        }
    }
    void Start()
    {
        UIEventListener.Get(btnSmall).onClick = OnButtonSmallSkill;
        UIEventListener.Get(btnBig).onClick = OnButtonBigSkill;
        UIEventListener.Get(btnCollecting).onClick = OnButtonCollecting;
        // The effect is loaded from Resources, placed under the collect button with a reset
        // transform, and starts hidden.
        GameObject effectPrefab = (GameObject)Resources.Load("UIPrefab/Effect/UI_Effect/UI_Effect_XiQuNengLiang");
        GameObject effect = GameObject.Instantiate(effectPrefab);
        if (effect != null)
        {
            effect.transform.parent = objEffect.transform;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localRotation = Quaternion.identity;
            effect.transform.localScale = Vector3.one;
            collectingEffect = effect;
        }
        Debuger.Log("------OnStart()------");
        collectingEffect.SetActive(false);
        collectingEnough.SetActive(false);
    }


    private void UpdateAnimalsIcon()
    {
        var animalRole = BattleClient.BattleClient.me.camps[0].GetCampAnimal();
        if (animalRole != null) {
            // The sprite name comes from the animal's data Id, so Id 12 gives "Battling/12", used
            // by both the collect button and the head.
            string str = "Battling/" + BattleClient.BattleClient.me.camps[0].GetCampAnimal().data.Id.ToString();
            this.bgHeadIcon.spriteName = str;
			this.spAnimalHeadIcon.spriteName = str;
        }
    }

    private void Update()
    {
        
    }

    void OnButtonSmallSkill(GameObject obj)
    {
        // Clicks are ignored during auto battle.
        if (BattleClient.BattleClient.me.IsAutoBattle)
            return;
        // Both buttons send index 6, and the second argument picks skill 1 or 2. OnInput must
        // accept before ManualFireSkill runs and the queued marker shows.
        var previousSkillIndex = 6;
        bool result = BattleClient.BattleClient.me.OnInput(previousSkillIndex, 1, false);
        if (result)
        {
            BattleClient.BattleClient.me.ManualFireSkill(previousSkillIndex, 1);
            btnSmallInDeque.SetActive(true);
        }
    }

    void OnButtonBigSkill(GameObject obj)
    {
        if (BattleClient.BattleClient.me.IsAutoBattle)
            return;
        var previousSkillIndex = 6;
        bool result = BattleClient.BattleClient.me.OnInput(previousSkillIndex, 2, false);
        if (result)
        {
            BattleClient.BattleClient.me.ManualFireSkill(previousSkillIndex, 2);
            btnBigInDeque.SetActive(true);
        }
    }

  

    public void ActiveBigSkill(bool isActive)
    {
        bigSkillScale.gameObject.SetActive(isActive);
        bigSkillScale.enabled = isActive;
        bigSkillScale.PlayForward();
    }

    /// <summary>
    /// Unlike ActiveBigSkill, the tween plays only when activating.
    /// </summary>
    public void ActiveSmallSkill(bool isActive)
    {
        smallSkillScale.gameObject.SetActive(isActive);
        smallSkillScale.enabled = isActive;
        if(isActive)
            smallSkillScale.PlayForward();
    }

    public void ReadyToCollectingNo(bool show)
    {
        bottomLeftNo.SetActive(show);
    }

    public void ReadyToCollecting(bool show)
    {
        SetActiveOfContent( show, false);
        bigSkillScale.gameObject.SetActive(false);
        smallSkillScale.gameObject.SetActive(false);
    }


    public void EnterCardAnimalBattle()
    {
        SetActiveOfContent(false, true);
    }
    
    public void ExitCardAnimalBattle()
    {
        SetActiveOfContent(false, false);
    }
    
    /// <summary>
    /// ReadyToCollecting shows only the left group, EnterCardAnimalBattle shows the head and
    /// centre, and ExitCardAnimalBattle hides all three.
    /// </summary>
    private void SetActiveOfContent(bool left, bool right)
    {
        bottomLeft.SetActive(left);     
        goAnimalHead.SetActive(right);
        bottomCenter.SetActive(right);
    }
    public void SetTargetEnergySliderValue(int current, int target, float fTime)
    {
        if (current > currentValue)
        {
            PlayAbsorbEngry();
        }
        currentValue = current;
        // At 3200 the ratio is about 0.53, lighting the 0.25 and 0.5 icons but not 0.75; dropping
        // to 1000 (about 0.17) hides both again. The first three icons play U_0020, and the fourth
        // plays U_0021 and calls onStartCanSkill.
        float processValue = current / 6000f;
        for (int i = 0; i < persentLevel.Length; i++)
        {
            if (processValue >= persentLevel[i]&& isHaveShowIcon[i]==false)
            {
                isHaveShowIcon[i] = true;
                AnimalIcons[i].SetActive(true);
                if (i != 3)
                {
                    AudioManager.me.Play("Audios/ui/U_0020", AudioManager.ChannelName.TiShi, false, false);
                }
                else if (i == 3)
                {
                    AudioManager.me.Play("Audios/ui/U_0021", AudioManager.ChannelName.TiShi, false, false);
                    onStartCanSkill();
                }
            }
            else if (processValue < persentLevel[i] && isHaveShowIcon[i])
            {
                isHaveShowIcon[i] = false;
                AnimalIcons[i].SetActive(false);
            }
        }
    }

    private void onStartCanSkill()
    {
        // Arms only once per battle. Switching collectingEnough off and on makes its components go
        // through OnEnable again.
        if(currentValue>=6000&&isReadyToCallAnimal==false)
        {
            isReadyToCallAnimal = true;
            collectingEnough.transform.localScale = Vector3.one;
            collectingEnough.SetActive(false);
            collectingEnough.SetActive(true);
        }
    }

    /// <summary>
    /// Each bar is written only when its value differs from the last one, so HP 450 of 900 gives
    /// slider 0.5 and label "450/900".
    /// </summary>
    public void SetCardAnimalMPHPValue(int currentHp, int maxHp, int currentMp, int maxMp)
    {
        if (this.currentHp != currentHp)
        {
            this.currentHp = currentHp;
            slHp.value = 1.0f * currentHp / maxHp;
            lbHp.text = currentHp + "/" + maxHp;
        }
        if (this.currentMp != currentMp)
        {
            slMp.value = 1.0f * currentMp / maxMp;
            lbMp.text = currentMp + "/" + maxMp;
        }
    }

    public void OnButtonCollecting(GameObject obj)
    {
        // The calling flag is set on every click, but the call is requested only at 6000 energy or
        // more once the battle client has initialised.
        Battle_GodAnimal.me.isCallingAnimal = true;
        if (currentValue >= 6000 && BattleClient.BattleClient.me.hasInit)
        {
            GuideManager.me.DataeyeStep(GuideTypeData.V8);
            BattleClient.BattleClient.me.ManualCallAnimal();
        }

    }


    public void PlayEffectByDefinePath(Transform[] tras, float duration)
    {
        // Needs at least two transforms. Their positions at z 1 form the path, with effectTarget
        // added as the end, so three transforms give four waypoints.
        if (tras != null && tras.Length > 1)
        {
            Vector3[] m_TrailWayPoints = new Vector3[tras.Length + 1];
            for (int i = 0; i < tras.Length; i++)
            {
                m_TrailWayPoints[i] = tras[i].position;
                m_TrailWayPoints[i].z = 1;
            }
            m_TrailWayPoints[tras.Length] = effectTarget.position;

            GameObject objEFX = Singleton<ObjectsPoolMgr>.me.CreateParticlesTrailObject("UI_Effect_LiZi_Trail", m_TrailWayPoints[0]);
            if (objEFX != null) 
            {
                objEFX.transform.parent = UIUtility.GetInstance().rootPanel.transform;
                objEFX.transform.position = m_TrailWayPoints[0];
                objEFX.transform.rotation = Quaternion.identity;
                objEFX.transform.localScale = Vector3.one;
                
                // The object moves along a curved path through the waypoints over duration.
                // DestroyByTimeCtrl is set to duration plus 0.1 s so the object outlasts the
                // tween.
                HOTween.To(objEFX.transform, duration, new TweenParms()
                    .Prop("position", new PlugVector3Path(m_TrailWayPoints, PathType.Curved))
                    .Ease(EaseType.EaseInOutQuart)
                    .OnStepComplete(PathCycleComplete));

                DestroyByTimeCtrl effectCtr = Utils.getComponentSingleton<DestroyByTimeCtrl>(objEFX);
                effectCtr.Init(false, string.Empty, 0);
                effectCtr.duation = duration + 0.1f;

                objEFX.SetActive(true);
            }
        }
    }
    private void PathCycleComplete()
    {
    }
}
