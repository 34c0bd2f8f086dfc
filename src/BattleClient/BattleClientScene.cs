/*
 * Builds and manages the battle stage inside an already loaded Unity scene: loading scenes
 * asynchronously, placing role and monster position layouts, markers and ground rings,
 * backgrounds, fog and camera anchors. InitBattleScene is the entry point and must run before most
 * other members, because it fills the transforms and baselines they read: trsBattleInformation,
 * the layout objects, the camera anchors, the start center and the initial camera color and fog.
 * Station enums are mapped to transforms by searching children of BattleInformations by name.
 * Camera switching for god animal skills is a two-phase protocol: Start records the original
 * anchor position and moves to a target, End moves back and disarms it. Static helpers compute
 * station rows and columns from enum arithmetic.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

namespace BattleClient
{
	class BattleClientScene : MonoBehaviour
	{
		/// <summary>
		/// Prefix of child names in a WinPosDefine layout; GetRoleWinBattleTransform appends the
		/// role index, giving names such as "child0".
		/// </summary>
		const string strPrefixWinRolePos = "child";
		/// <summary>
		/// Ground ring effects, one per monster slot, indexed by station offset from MonsterIndex0;
		/// null slots are filled by InitBattleScene.
		/// </summary>
		public GameObject[] mosterApertures = new GameObject[6];
		GameObject sceneModels;
		/// <summary>
		/// Effect object parented under the battle camera; created once and then only shown or
		/// hidden.
		/// </summary>
		GameObject sceneModels1;
		/// <summary>
		/// Camera-attached quad used as a skill background; recreated on every InitBattleScene and
		/// textured by ChangeBgsVisible1.
		/// </summary>
		GameObject sceneBg;
        GameObject sceneEffects;
		string currentSceneName = string.Empty;
        /// <summary>
        /// Set only when ChangeBgsVisible1 has shown a background; the ChangeShowBattleBg overloads
        /// do nothing while it is false.
        /// </summary>
        bool isHaveBattleBg = false;
		GameObject objMainCamera = null;
		GameObject objCameraAnchor1 = null;
		GameObject objCameraAnchor2 = null;
        /// <summary>
        /// 摄像机动画的初始位置
        /// </summary>
		Vector3 vecCameraAnchor1InitPos;
        /// <summary>
        /// 摄像机动画的左方向目标位置
        /// </summary>
		Vector3 vecCameraAnchorLeftPos;
        /// <summary>
        /// 摄像机动画的右方向目标位置
        /// </summary>
		Vector3 vecCameraAnchorRightPos;
		/// <summary>
		/// Target the anchor is moved to while the god animal camera switch is armed; chosen from
		/// the left or right position in SwitchGodAnimalCameraStart.
		/// </summary>
		Vector3 vecCameraAnchorDestPos;
		/// <summary>
		/// Camera-to-center distance captured at scene init; GetCameraScalePer compares the current
		/// distance against it.
		/// </summary>
		float m_fCameraToSceneStartLength = 1.0f;
		/// <summary>
		/// Arms SwitchGodAnimalCamera; while false that method leaves the anchor untouched.
		/// </summary>
		bool bIsSwitchGodAnimalCameraStart = false;
		public Transform trsBattleInformation;
		public Transform trsBeginPos;
		public Transform trsRolePos;
		public Transform trsEndPos;
		public Transform trsMonsterPos;

        
		public GameObject objRoleDefinePos;
		public GameObject objMonsterDefinePos;
		public GameObject objRoundSign;
		/// <summary>
		/// Instantiated win layout; loaded lazily by LoadAndInitWinBattleTransform and discarded on
		/// each init and on SceneClear so the next battle reloads it.
		/// </summary>
		GameObject objWinPos = null;

		Camera battleCamera = null;

        BattleInterface.BattleType scenebattletype;

        // boss出现的时候背景上出现特效
        bool[] isBossEffectShows = new bool[6];

        // 必杀特效
        private GameObject m_objBigDestLeftEffect = null;
        /// <summary>
        /// Current big skill effects per side; kept so ProcessCollectBigDestEffect can return them
        /// to the pool before new ones are created.
        /// </summary>
        private GameObject m_objBigDestRightEffect = null;
        //相机颜色
        private Color m_colorCameraInitBK;
        /// <summary>
        /// Fog state captured at init, restored by ChangeFogVisible(true) instead of forcing fog
        /// on.
        /// </summary>
        private bool m_bRenderSettingInitFog = false;

        //相机和人物之间的距离
        private Vector3 m_vecPlayerStartCenter = new Vector3();

        /// <summary>
        /// Reference ratio of projected height to screen height in GetCameraScalePerNew; ratios at
        /// or above it give a scale of 1.
        /// </summary>
        const float SCREEN_BASE_PER = 0.23074195f;

        /// <summary>
        /// False until the first InitBattleScene on this component completes; nothing shown resets
        /// it, so ChangeRoleRootPos shifts positions only on that first run.
        /// </summary>
        bool m_bInitSceneEnd = false;

        #region prototype

        /// <summary>
        /// Set in Awake, so GetInstance returns the most recently awoken component, or null before
        /// any has awoken.
        /// </summary>
        static BattleClientScene instance;
		public static BattleClientScene GetInstance()
		{
			return instance;
		}

		void Awake()
		{
			instance = this;
		}

		#endregion


		#region static function

		/// <summary>
		/// Linear scan of objects with the tag, returning the first with an exact name match or
		/// null; Unity's tag lookup covers only active objects.
		/// </summary>
		static GameObject FindWithTagAndName(string tag, string name)
		{
			GameObject[] objs = GameObject.FindGameObjectsWithTag(tag);
			foreach (var item in objs)
				if (item.name == name)
					return item;
			return null;
		}

		#endregion

		public void SwitchScene(string sceneName, Action cb)
		{
			StartCoroutine(_SwitchScene(sceneName, cb));
		}

		/// <summary>
		/// Polls the async load once per frame and invokes the callback only after the new scene is
		/// fully loaded.
		/// </summary>
		IEnumerator _SwitchScene(string sceneName, Action cb)
		{
            AsyncOperation op = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(sceneName);
			while (!op.isDone)
                yield return 0;

			if (cb != null)
				cb();
			yield return 0;
		}

		public void InitBattleScene(BattleInterface.BattleType battletype)
        {
			// The order below matters: BattleInformations must be found before InitCameraAnchor,
			// which searches it for the second anchor, and the camera must be found before the
			// start distance is measured.
			Debuger.Log("InitBattleScene:" );
            scenebattletype = battletype;

            // The monster layout is recreated on every init, so the previous one is destroyed
            // first; destroying it also destroys the rings parented under it.
            if (objMonsterDefinePos != null)
            {
                DestroyImmediate(objMonsterDefinePos);
                objMonsterDefinePos = null;
            }



            if (objWinPos != null)
            {
                DestroyImmediate(objWinPos);
                objWinPos = null;
            }

            if (scenebattletype == BattleInterface.BattleType.BattleType_Exped)
            {
                ExpedBeforeBattle.me.ResetScenePos();
            }

			sceneModels = FindWithTagAndName("BattleScene", "Scene");
			BattleCameraManager.me.InitBattleCamera();
            Transform parentcamera = BattleCameraManager.me.GetBattleCameraTrs();   

			// Created only once per component; later inits just hide it.
			if (sceneModels1 == null)
			{
                GameObject obj = EffectResMgr.me.GetEffectResource("Effects/", "jiuwei_chuxian_BG");
				sceneModels1 = GameObject.Instantiate(obj);
                sceneModels1.transform.parent = parentcamera;
                sceneModels1.transform.ResetLocal();
            }
            
			sceneModels1.SetActive(false);

                // The background is rebuilt on every init, placed 200 units in front of the camera
                // and scaled up 100 times, then kept hidden until ChangeBgsVisible1 shows it.
                if (sceneBg != null)
                    Destroy(sceneBg);
                sceneBg = Instantiate(Resources.Load<GameObject>("BattleSystem/BattleCameraBg"));
           
             
                sceneBg.transform.parent = parentcamera;
                sceneBg.transform.localPosition =new Vector3(0,0,200);
                sceneBg.transform.localRotation = Quaternion.identity;
                sceneBg.transform.localScale = new Vector3(100,100,100);

			sceneBg.SetActive(false);
			
			sceneEffects = FindWithTagAndName("BattleScene", "Effects");
			// Creates an empty tagged container when the scene has none, so the later effect
			// toggles always have a target.
			if (sceneEffects == null)
			{
				sceneEffects = new GameObject();
				sceneEffects.name = "Effects";
				sceneEffects.tag = "BattleScene";
			}
			Utils.ResetTransform(sceneEffects);

            GameObject lightObj1 = GameObject.Find("Light1");
            if (lightObj1 != null)
            {
                lightObj1.transform.parent = sceneEffects.transform;
            }

            GameObject objBattleInformation = GameObject.FindGameObjectWithTag("BattleInformations");
            // Falls back to a name lookup when no object carries the tag.
            if (objBattleInformation == null)
            {
                objBattleInformation = GameObject.Find("BattleInformations");
            }
			trsBattleInformation = objBattleInformation.transform;
			if (trsBattleInformation == null)
			{
				Debuger.LogError(DebugerSystem.Instance.DebugString.DBStrBattleSystem + currentSceneName + " can not find BattleInformations");
			}
			InitCameraAnchor();

            string strMonsterFile = "MosterPosDefine";
			string strRoleFile = "RolePosDefine";
			// The role layout survives across inits and scene loads through BeforeLoadScene, so it
			// is created only when missing, for example after SceneClear.
			if( objRoleDefinePos == null )
			{
				objRoleDefinePos = (GameObject)Instantiate(Resources.Load("BattleSystem/" + strRoleFile));
			}

			objMonsterDefinePos = (GameObject)Instantiate(Resources.Load("BattleSystem/" + strMonsterFile));

            // Created once and hidden until SwitchRoundSign attaches it to a role.
            if (objRoundSign == null)
            {
                GameObject obj = EffectResMgr.me.GetEffectResource("Effects/s_buff/", "s_xuanzhongquan_b");
                objRoundSign = GameObject.Instantiate(obj);
                objRoundSign.SetActive(false);
            }


            trsBeginPos = trsBattleInformation.FindChild("BeginPos");
            trsEndPos = trsBattleInformation.FindChild("EndPos");
            trsMonsterPos = trsBattleInformation.FindChild("MonsterPos");
            trsRolePos = trsBattleInformation.FindChild("RolePos");
            // Runs before m_bInitSceneEnd is set, so the first init on this component can still
            // shift the role and monster roots.
            ChangeRoleRootPos();


			// Removes only the first child of each root, which clears one leftover object per
			// root.
			if (trsMonsterPos.childCount > 0)
				DestroyImmediate(trsMonsterPos.GetChild(0).gameObject);
			if (trsRolePos.childCount > 0)
				DestroyImmediate(trsRolePos.GetChild(0).gameObject);


            // 去掉身上的掉落的标签
            Transform box1Trs = trsBattleInformation.FindChild("CoinBox1");
            if (box1Trs != null && box1Trs.childCount > 0)
            {
                DestroyImmediate(box1Trs.GetChild(0).gameObject);
            }

            // In a fake battle that has reached BattleState_BanchOver, the role layout is left
            // where it is instead of being reset to BeginPos.
            if (BattleClient.me.IsFakeBattle() && BattleClient.me.currentState is BattleState_BanchOver)
            { 
            }
            else
            {
                objRoleDefinePos.transform.parent = trsBattleInformation;
                objRoleDefinePos.transform.ResetLocal();
                objRoleDefinePos.transform.localPosition = trsBeginPos.localPosition;
            }

			objMonsterDefinePos.transform.parent = trsMonsterPos;
            objMonsterDefinePos.transform.ResetLocal();

            // A ring destroyed along with an old monster layout compares equal to null in Unity,
            // so it is recreated under the new layout's MonsterIndex child.
            for (int i = 0; i < 6; i++)
            {
                if (this.mosterApertures[i] == null)
                {
                    GameObject efObj = EffectResMgr.me.GetEffectResource("Effects/s_buff/", "Effect_DiMianGuangQuan");
                    GameObject aperture = GameObject.Instantiate(efObj);
                    this.mosterApertures[i] = aperture;
                    aperture.transform.parent = objMonsterDefinePos.transform.Find("MonsterIndex" + i);
                    aperture.transform.ResetLocal();
                    aperture.SetActive(false);
                }
            }

			if(objWinPos != null)
            {
				Destroy(objWinPos);
			    objWinPos = null;
			}

            // For example, RolePos at (0,0,-4) and MonsterPos at (0,0,4) give a center of (0,0,0).
            m_vecPlayerStartCenter = (trsRolePos.transform.position + trsMonsterPos.transform.position) / 2.0f;
            // Depends on objMainCamera having been set by InitCameraAnchor above.
            m_fCameraToSceneStartLength = GetCurCameraToScenelength();

            // Captures the starting camera color and fog state as baselines for later restores.
            m_colorCameraInitBK = GetBattleCamera().backgroundColor;
            m_bRenderSettingInitFog = RenderSettings.fog;

            // The tower battle type removes the QianCengTaScene component from the scene models
            // after clearing its roles.
            if (battletype == BattleInterface.BattleType.BattleType_ThousandLayersTower) 
            {
                QianCengTaScene qtaScene = sceneModels.GetComponent<QianCengTaScene>();
                qtaScene.ClearRoles();
                qtaScene.enabled = false;
                Destroy(qtaScene);
            }
            m_bInitSceneEnd = true;
		}
        /// <summary>
        /// Widens the gap between sides by one unit on x: RolePos x goes up by 1 and MonsterPos x
        /// down by 1, e.g. 3 becomes 4 and -3 becomes -4. It is skipped for three named scenes and
        /// when ParameterDef.IsNormalScreen returns true.
        /// </summary>
        void ChangeRoleRootPos() 
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("BattleScene030") ||
                UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("BattleScene032") ||
                UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("shengbeizhanzheng02"))
            {
                return;
            }
            if (ParameterDef.IsNormalScreen())
            {
                return;
            }
            if( !m_bInitSceneEnd)
            {
                Vector3 vec = trsRolePos.localPosition;
                Vector3 vec1 = trsMonsterPos.localPosition;
                vec.x++;
                vec1.x--;
                trsRolePos.localPosition = vec;
                trsMonsterPos.localPosition = vec1;
            }
        }
		/// <summary>
		/// Destroys the win layout and the persistent role layout; the next InitBattleScene creates
		/// a new role layout.
		/// </summary>
		public void SceneClear()
		{
            if (objWinPos != null)
            {
                DestroyImmediate(objWinPos);
                objWinPos = null;
            }

            if (objRoleDefinePos != null)
            {
                DestroyImmediate(objRoleDefinePos);
                objRoleDefinePos = null;
            }
		}
		public void ChangeModelsVisible(bool showhide)
		{
			sceneModels.SetActive(showhide);
		}
		public void ChangeModelsVisible1(bool showhide)
		{
			if (sceneModels1 != null)
				sceneModels1.SetActive(showhide);
		}
		public void HideAnimal0()
		{
			// Looks up the role at the PlayerAnimal0 slot of BattleClient's roles array and hides
			// only its real model.
			ClientRole animal0 = BattleClient.me.roles[(int)BattleInterface.Stations.PlayerAnimal0];
			if (animal0 != null && animal0.realmodel != null)
				animal0.realmodel.SetActive(false);
		}
		public void ChangeEffectsVisible(bool showhide)
		{
			if (sceneEffects != null)
				sceneEffects.SetActive(showhide);
		}
		/// <summary>
		/// Loads the named texture from UiTexUseCode/BattleSkillBg and applies it both as the main
		/// texture and as _Base when the shader has that property.
		/// </summary>
		public void ChangeBgsVisible1(bool showhide,string bgName)
		{
            if (showhide)
            {
                if (sceneBg != null)
                {
                    isHaveBattleBg = true;
                    Texture2D tex = Resources.Load<Texture2D>("UiTexUseCode/BattleSkillBg/" + bgName);
                    sceneBg.GetComponent<MeshRenderer>().material.mainTexture = tex;
                    Material mat = sceneBg.GetComponent<MeshRenderer>().material;
                    mat.mainTexture = tex;
                    sceneBg.SetActive(true);

                    if (mat.HasProperty("_Base"))
                    {
                        mat.SetTexture("_Base", tex);
                    }

                }
                else 
                {
                    Debuger.LogWarning("Error ChangeBgsVisible1:sceneBg is null!");
                }
            }
            else 
            {
                isHaveBattleBg = false;
                sceneBg.SetActive(false);
            }

		}

		/// <summary>
		/// Toggles the background only while one has been set through ChangeBgsVisible1.
		/// </summary>
		public void ChangeShowBattleBg()
		{
            if (isHaveBattleBg)
            {
                sceneBg.SetActive(!sceneBg.activeSelf);
            }
		}

        public void ChangeShowBattleBg(bool bShow)
        {
            if (isHaveBattleBg)
            {
                sceneBg.SetActive(bShow);
            }
        }
        public void ChangeFogVisible(bool showhide)
        {
            // Fog in this scene is left unchanged by both show and hide.
            if (BattleClient.me.currentSceneName.Equals("shengbeizhanzheng02"))
            {
                return;
            }
            if (showhide)
            {
                RenderSettings.fog = m_bRenderSettingInitFog;
            }
            else
            {
                RenderSettings.fog = showhide;
            }
        }
		/// <summary>
		/// Attaches the selection marker to the station's transform and zeroes its local transform
		/// so it sits on that role.
		/// </summary>
		public void SwitchRoundSign(BattleInterface.Stations station)
		{
			if (!objRoundSign.activeSelf) objRoundSign.SetActive(true);
			objRoundSign.transform.parent = GetRoleTransform(station);
            objRoundSign.transform.ResetLocal();
		}

        /// <summary>
        /// 显示隐藏选中特效
        /// </summary>
        public void ShowRoundSign(bool isShow)
        {
            if (objRoundSign != null)
                objRoundSign.SetActive(isShow);
        }



		/// <summary>
		/// Finds the transform whose object name equals the station enum's name among children of
		/// BattleInformations.
		/// </summary>
		public Transform GetRoleTransform(BattleInterface.Stations station)
		{
            GameObject obj = Utils.FindGameObjectInChildren(station.ToString(), trsBattleInformation);
            if (obj == null)
            {
                ParameterDef.ReportError("Error GetRoleTransform:station(" + station + "),trsBattleInformation(" + trsBattleInformation.childCount + ")", string.Empty);
            }
            return obj.transform;
		}

		/// <summary>
		/// Loads the layout for the alive count on first use; index 6 maps onto child0.
		/// </summary>
		public Transform GetRoleWinBattleTransform(int roleIndex, int aliveRoleCount)
		{
			LoadAndInitWinBattleTransform(aliveRoleCount);
            if (roleIndex == 6) roleIndex = 0;
			return objWinPos.transform.Find(strPrefixWinRolePos + roleIndex);
		}

        public void SetMonsterEffectVisable(BattleInterface.Stations station, bool show)
		{
			int index = (int)station - (int)BattleInterface.Stations.MonsterIndex0;
            this.mosterApertures[index].SetActive(show);
            this.isBossEffectShows[index] = show;
		}


        public void SetBossEffectVisable(bool show) 
        {
            for (int i = 0; i < mosterApertures.Length; i++)
            {
                if (isBossEffectShows[i])
                {
                    mosterApertures[i].SetActive(show);
                }
            }
        }


		/// <summary>
		/// The prefab number is the alive count minus one: 3 alive roles load WinPosDefine2. Only
		/// the first call after a reset loads, so later calls reuse that layout whatever count they
		/// pass.
		/// </summary>
		void LoadAndInitWinBattleTransform(int aliveRoleCount)
		{
			if (objWinPos == null)
			{
				aliveRoleCount--;
				string winPath = string.Format("WinPosDefine{0}", aliveRoleCount);
                GameObject winObj = Resources.Load<GameObject>("BattleSystem/" + winPath);
				if (winObj != null)
				{
					objWinPos = Instantiate(winObj);
					objWinPos.transform.parent = trsBattleInformation;
                    objWinPos.transform.ResetLocal();

				    // In expedition battles the layout is moved to ExpedBeforeBattle's win
				    // position instead of staying at the local origin.
				    if (scenebattletype == BattleInterface.BattleType.BattleType_Exped)
                    {
				        objWinPos.transform.position = ExpedBeforeBattle.me.trsWinPos.position;
                    }

				}
				else
				{
					Debuger.LogError("can load win pos path define : " + winPath);
				}
			}
		}

		public Transform GetSceneCameraAnchor()
		{
			return GetCameraAnchorObject().transform;
		}




        public Transform GetBattleCameraTrs()
		{
			return GetMainCameraObject().transform;
		}

		/// <summary>
		/// Cached after the first lookup through BattleCameraManager.
		/// </summary>
		public Camera GetBattleCamera()
		{
			if (battleCamera == null)
				battleCamera = BattleCameraManager.me.GetMainCameraObject().GetComponent<Camera>();
			return battleCamera;
		}

        /// <summary>
        /// 获取 同列前排的站位
        /// </summary>
        public static BattleInterface.Stations GetFrontStation(BattleInterface.Stations station)
        {
            int index = (int)station;
            // Stations in the first three player values are front row and returned as is; the next
            // three values map to the station three values lower. Monsters follow the same
            // pattern, and any other station gives None.
            if (index >= (int)BattleInterface.Stations.PlayerIndex0 && index < (int)BattleInterface.Stations.PlayerIndex3)
            {
                return station;
            }
            if (index >= (int)BattleInterface.Stations.PlayerIndex3 && index < (int)BattleInterface.Stations.PlayerAnimal0)
            {
                return (BattleInterface.Stations)(index - 3);
            }
            if (index >= (int)BattleInterface.Stations.MonsterIndex0 && index < (int)BattleInterface.Stations.MonsterIndex3)
            {
                return station;
            }
            if (index >= (int)BattleInterface.Stations.MonsterIndex3 && index < (int)BattleInterface.Stations.MonsterAnimal0)
            {
                return (BattleInterface.Stations)(index - 3);
            }
            return BattleInterface.Stations.None;
        }

        /// <summary>
        /// 根据列和行获取站位
        /// </summary>
        public static BattleInterface.Stations GetStationByColumnAndRow(BattleInterface.Stations column, BattleInterface.Stations row)
        {
            // Keeps the row's group of three and takes the column's position within its group; row
            // value 4 and column value 2 give 4 - 1 + 2 = 5.
            int index = (int)row - (int)row % 3 + (int)column % 3;
            return (BattleInterface.Stations)index;
        }

        public BattleInterface.Stations GetMiddleColumnTargetFrontRow(BattleInterface.Stations station)
        {
            // Relies on every monster station having a value at or above MonsterIndex0.
            if (station >= BattleInterface.Stations.MonsterIndex0)
            {
                return BattleInterface.Stations.MonsterIndex1;
            }
            return BattleInterface.Stations.PlayerIndex1;
        }

        public BattleInterface.Stations GetTargeRowCenter(BattleInterface.Stations station)
        {
            // Returns the middle station of the station's row of three; animal and reserve
            // stations, and any value outside the listed ranges, fall back to the first row's
            // middle.
            BattleInterface.Stations center = BattleInterface.Stations.PlayerIndex1;
            if (station >= BattleInterface.Stations.PlayerIndex0 && station <= BattleInterface.Stations.PlayerReserve)
            {
                if (station >= BattleInterface.Stations.PlayerIndex0 && station <= BattleInterface.Stations.PlayerIndex2)
                {
                    center = BattleInterface.Stations.PlayerIndex1;
                }
                else if (station >= BattleInterface.Stations.PlayerIndex3 && station <= BattleInterface.Stations.PlayerIndex5)
                {
                    center = BattleInterface.Stations.PlayerIndex4;
                }
                else if (station >= BattleInterface.Stations.PlayerAnimal0 && station <= BattleInterface.Stations.PlayerReserve)
                {
                    center = BattleInterface.Stations.PlayerIndex1;
                }
            }
            else if (station >= BattleInterface.Stations.MonsterIndex0 && station <= BattleInterface.Stations.MonsterIndex2)
            {
                center = BattleInterface.Stations.MonsterIndex1;
            }
            else if (station >= BattleInterface.Stations.MonsterIndex3 && station <= BattleInterface.Stations.MonsterIndex5)
            {
                center = BattleInterface.Stations.MonsterIndex4;
            }
            else if (station >= BattleInterface.Stations.MonsterAnimal0 && station <= BattleInterface.Stations.MonsterReserve)
            {
                center = BattleInterface.Stations.MonsterIndex1;
            }
            return center;
        }

        /// <summary>
        /// 战场切换前需要保证主要对象不会被删除
        /// </summary>
        public void BeforeLoadScene() 
        {
            // DontDestroyOnLoad applies only to root objects, so the role layout is detached from
            // its parent first.
            objRoleDefinePos.transform.parent = null;
            DontDestroyOnLoad(objRoleDefinePos);
            DontDestroyOnLoad(BattleClientSystem.GetInstance.gameObject);
            DontDestroyOnLoad(ObjectsPoolMgr.me.GetPoolContainObject());
        }

        public GameObject GetMainCameraObject()
        {
            if (objMainCamera == null)
            {
                // Looks up the camera by object name once and caches it.
                objMainCamera = GameObject.Find("Main Camera");
            }
            return objMainCamera;
        }

        public GameObject GetCameraAnchorObject()
		{

			if (objCameraAnchor1 == null)
			{
				objCameraAnchor1 = GameObject.Find("CameraAnchor1");
			}
			return objCameraAnchor1;
		}

        public GameObject GetCameraAnchorTwoObject()
        {

            if (objCameraAnchor2 == null)
            {
                // Searched only under BattleInformations, so trsBattleInformation must be set
                // first.
                objCameraAnchor2 = Utils.FindGameObjectInChildren("CameraAnchor2", trsBattleInformation);
            }
            return objCameraAnchor2;
        }

        public void MoveCamera()
        {
            // Tweens the first anchor to the position and rotation of the object named
            // targetcamera over 10 seconds at a constant rate.
            GameObject targetobj = GameObject.Find("targetcamera");
            iTween.MoveTo(objCameraAnchor1, iTween.Hash("position", targetobj.transform.position, "time", 10, "EaseType", "linear"));
            iTween.RotateTo(objCameraAnchor1, iTween.Hash("rotation", targetobj.transform.eulerAngles, "time", 10, "EaseType", "linear"));
        }


        public void MoveDragon(ClientRole dragon)
        {
            // The loop animation goes on the real model with state "run", while Flypath is added
            // to the model object.
            LoopAnimation basic = dragon.realmodel.AddComponent<LoopAnimation>();
            basic.m_state = "run";

            // 飞行路径
            GameObject pathObject = GameObject.Find("Flytarget");
            List<Transform> children = new List<Transform>();
            // GetComponentsInChildren includes the parent's own transform first, so it is removed
            // to leave only the waypoints.
            pathObject.transform.GetComponentsInChildren<Transform>(children);
            // 除去自己
            children.RemoveAt(0);
            Transform[] paths = children.ToArray();

            Flypath flypath = dragon.model.AddComponent<Flypath>();
            flypath.paths = paths;
        }

        public void ChangeKOFStationsTranform()
        {
            // Only in KOF battles: the stations with values 0 and 1 are moved onto PlayerIndex2's
            // position, and those with values 9 and 10 onto MonsterIndex2's.
            if (BattleClient.me.battleType == BattleInterface.BattleType.BattleType_KOF)
            {
                BattleInterface.Stations stration1 = BattleInterface.Stations.PlayerIndex2;
                BattleInterface.Stations stration2 = BattleInterface.Stations.MonsterIndex2;
                for (int i = 0; i < 2; i++)
                {
                    Transform trsrole = GetRoleTransform((BattleInterface.Stations)i);
                    trsrole.position = GetRoleTransform(stration1).position;
                    Transform trsmosterrole = GetRoleTransform((BattleInterface.Stations)(i + 9));
                    trsmosterrole.position = GetRoleTransform(stration2).position;
                }
            }
        }

        /// <summary>
        /// 获取 原始屏幕的颜色
        /// </summary>
        public Color GetCameraInitBKColor()
        {
            return m_colorCameraInitBK;
        }

        /// <summary>
        /// 显示必杀技时候特效
        /// </summary>
        public void ShowBigSkillDestEffect(bool bIsLeftCamp, string strEffect)
        {
            // Both sides' previous effects are returned first, so at most one big skill effect is
            // alive at a time.
            ProcessCollectBigDestEffect();

            GameObject effectOjg = Singleton<ObjectsPoolMgr>.me.CreateEffectObject("Effects/", strEffect, true);

            if (bIsLeftCamp)
            {
                m_objBigDestLeftEffect = effectOjg;
                m_objBigDestLeftEffect.transform.parent = objRoleDefinePos.transform;
            }
            else
            {
                m_objBigDestRightEffect = effectOjg;
                m_objBigDestRightEffect.transform.parent = objMonsterDefinePos.transform;
            }
            // Placed at the origin of its side's layout object after parenting.
            effectOjg.transform.localPosition = Vector3.zero;
            effectOjg.SetActive(true);
        }

        /// <summary>
        /// 处理 必杀特效
        /// </summary>
        public void ProcessCollectBigDestEffect()
        {
            if (m_objBigDestLeftEffect != null)
            {
                Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(m_objBigDestLeftEffect, "Effects/", false, false);
                m_objBigDestLeftEffect = null;
            }
            if (m_objBigDestRightEffect != null)
            {
                Singleton<ObjectsPoolMgr>.me.ProcessEffectObjectDead(m_objBigDestRightEffect, "Effects/", false, false);
                m_objBigDestRightEffect = null;
            }
        }

        /// <summary>
        /// 获取 相机当前的距离
        /// </summary>
        public float GetCurCameraToScenelength()
        {
            // Requires InitCameraAnchor to have set objMainCamera.
            return Math.Abs(Vector3.Distance(objMainCamera.transform.position, m_vecPlayerStartCenter));
        }

        /// <summary>
        /// 获取 相机放缩的百分比
        /// </summary>
        public float GetCameraScalePer()
        {
            // Returns 1 when the camera is at or nearer than its start distance; otherwise start
            // over current, e.g. 10 over 12.5 gives 0.8.
            float fCurLength = GetCurCameraToScenelength();
            float fScalePer = 1.0f;
            if (m_fCameraToSceneStartLength < fCurLength)
            {
                fScalePer = m_fCameraToSceneStartLength / fCurLength;
            }
            return fScalePer;
        }

        public Vector3 GetPlayerStartCenterPos()
        {
            return m_vecPlayerStartCenter;
        }

        /// <summary>
        /// 获取 相机放缩的百分比
        /// 应该主相机动，背景不动  游戏中主相机不动
        /// </summary>
        public float GetCameraScalePerNew()
        {
            Vector3 vec = m_vecPlayerStartCenter;
            // Projects the start center and a point 1.7 units above it to the screen, ignores
            // depth and compares their pixel distance with screen height. For example, 200 pixels
            // on a 1080 high screen gives about 0.185, and 0.185 / 0.23074195 is about 0.80;
            // ratios at or above the constant give 1.
            Vector3 vecScr = GetBattleCamera().WorldToScreenPoint(vec);
            Vector3 vec1 = m_vecPlayerStartCenter;
            vec1.y += 1.7f;
            Vector3 vecScr1 = GetBattleCamera().WorldToScreenPoint(vec1);
            vecScr.z = 0f;
            vecScr1.z = 0f;
            float fCurLength = Math.Abs(Vector3.Distance(vecScr, vecScr1));
            float fLengthPer = fCurLength / Screen.height;
            float fScalePer = 1.0f;
            
            if (SCREEN_BASE_PER > fLengthPer)
            {
                fScalePer = fLengthPer / SCREEN_BASE_PER;
            }
            return fScalePer;
        }

        public void ResetBattlePos()
        {
            // Banch 1 and 2 select different expedition layouts and put the role layout at
            // BeginPos or RolePos; other banch values change nothing.
            if (BattleClient.me.banch == 1)
            {
                ExpedBeforeBattle.me.ResetPosPosition(ExpedBeforeBattle.PosType.OneToNine, trsBeginPos, trsRolePos, trsMonsterPos, trsEndPos, objCameraAnchor1.transform);
                objRoleDefinePos.transform.position = trsBeginPos.position;
            }
            else if (BattleClient.me.banch == 2)
            {
                ExpedBeforeBattle.me.ResetPosPosition(ExpedBeforeBattle.PosType.TenInBattle, trsBeginPos, trsRolePos, trsMonsterPos, trsEndPos, objCameraAnchor1.transform);
                objRoleDefinePos.transform.position = trsRolePos.position;
            }
        }

        public void ResetCameraPosMove() 
        {
            if (BattleClient.me.banch == 1)
            {
                ExpedBeforeBattle.me.ResetCameraPosMove(ExpedBeforeBattle.PosType.OneToNine, objCameraAnchor1.transform);
            }
            else if (BattleClient.me.banch == 2)
            {
                ExpedBeforeBattle.me.ResetCameraPosMove(ExpedBeforeBattle.PosType.TenInBattle, objCameraAnchor1.transform);
            }
        }

        /// <summary>
        /// 切换神兽相机角度
        /// </summary>
        /// <param name="bIsChange">true 切换到双方，false切换到原始相机</param>
		public void SwitchGodAnimalCamera(bool bIsChange)
		{
            // Ignored until SwitchGodAnimalCameraStart arms the switch; false restores the
            // position saved at start.
            if (bIsSwitchGodAnimalCameraStart)
            {
                if (bIsChange)
                {
                    objCameraAnchor1.transform.position = vecCameraAnchorDestPos;
                }
                else
                {
                    objCameraAnchor1.transform.position = vecCameraAnchor1InitPos;
                }
            }
		}

        /// <summary>
        /// 神兽开始时开启镜头切换
        /// </summary>
        public void SwitchGodAnimalCameraStart(bool bIsLeft)
        {
            bIsSwitchGodAnimalCameraStart = true;
            // Saves the anchor's current position so SwitchGodAnimalCameraEnd can return to it.
            vecCameraAnchor1InitPos = objCameraAnchor1.transform.position;
            if (IsSpecialScene())
            {
                // Only the left target is fixed here; the right target keeps whatever value it
                // last had.
                vecCameraAnchorLeftPos = new Vector3(28f, 15f, -70f);
            }
            else
            {
                SceneConfigData sceneCfg = Singleton<Table<SceneConfigData>>.me.GetByKey("SceneName", BattleClient.me.currentSceneName);
                if (sceneCfg != null &&
                    sceneCfg.CameraPosLeft != null && sceneCfg.CameraPosRight != null &&
                    sceneCfg.CameraPosLeft.Length == 3 && sceneCfg.CameraPosRight.Length == 3)
                {
                    Vector3 vec = new Vector3(sceneCfg.CameraPosLeft[0], sceneCfg.CameraPosLeft[1], sceneCfg.CameraPosLeft[2]);
                    Vector3 vec1 = new Vector3(sceneCfg.CameraPosRight[0], sceneCfg.CameraPosRight[1], sceneCfg.CameraPosRight[2]);
                    // Config is used only when both arrays have three values and both vectors are
                    // longer than 0.1. Otherwise the targets keep their earlier values, which
                    // after InitCameraAnchor are the anchor's own position, so the switch does not
                    // move the camera.
                    if (vec.magnitude > 0.1f && vec1.magnitude > 0.1f)
                    {
                        vecCameraAnchorLeftPos = vec;
                        vecCameraAnchorRightPos = vec1;
                    }
                }
            }
            Debuger.Log("SwitchGodAnimalCameraStart:vecCameraAnchor1InitPos(" + vecCameraAnchor1InitPos + "),vecCameraAnchorLeftPos(" + vecCameraAnchorLeftPos + "),vecCameraAnchorRightPos(" + vecCameraAnchorRightPos + ")");

            if (bIsLeft)
            {
                vecCameraAnchorDestPos = vecCameraAnchorLeftPos;
            }
            else
            {
                vecCameraAnchorDestPos = vecCameraAnchorRightPos;
            }
            SwitchGodAnimalCamera(true);
        }

        /// <summary>
        /// 神兽释放结束后
        /// </summary>
        public void SwitchGodAnimalCameraEnd()
        {
            // Restores before disarming, because SwitchGodAnimalCamera does nothing once the flag
            // is false.
            SwitchGodAnimalCamera(false);
            bIsSwitchGodAnimalCameraStart = false;
        }

        public void InitCameraAnchor() 
        {
            // Resets both switch targets to the anchor's current position, so a god animal switch
            // without usable config leaves the camera in place.
            objMainCamera = GetMainCameraObject();
            objCameraAnchor1 = GetCameraAnchorObject();
            objCameraAnchor2 = GetCameraAnchorTwoObject();
            bIsSwitchGodAnimalCameraStart = false;
            vecCameraAnchor1InitPos = objCameraAnchor1.transform.position;
            vecCameraAnchorLeftPos = objCameraAnchor1.transform.position;
            vecCameraAnchorRightPos = objCameraAnchor1.transform.position;
        }

        //假战斗的场景中  当自己的人死掉后    再继续剩余的人头顶出现血条
        public void ChangeFakeStationsTranform()
        {
            // Only in fake battles: PlayerIndex2 is moved onto PlayerIndex0's position and
            // MonsterIndex5 onto MonsterIndex4's.
            if (BattleClient.me.IsFakeBattle())
            {
                BattleInterface.Stations stralliance = BattleInterface.Stations.PlayerIndex2;
                BattleInterface.Stations strenamy = BattleInterface.Stations.MonsterIndex5;

                Transform trsrole = GetRoleTransform(stralliance);
                trsrole.position = GetRoleTransform(BattleInterface.Stations.PlayerIndex0).transform.position;
                Transform trsmosterrole = GetRoleTransform(strenamy);
                trsmosterrole.position = GetRoleTransform(BattleInterface.Stations.MonsterIndex4).transform.position;
            }
        }

        bool IsSpecialScene()
        {
            // True only for this scene, and then either in a fake battle or when the player's Expd
            // progress is at least 9.
            if (BattleClient.me.currentSceneName == "shengbeizhanzheng02")
            {
                if (BattleClient.me.IsFakeBattle())
                {
                    return true;
                }
                else 
                {
                    if (Singleton<Client.Data.UserData>.me.player.Expd.Progress >= 9)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
	}
}
