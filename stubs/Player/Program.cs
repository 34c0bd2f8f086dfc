// The start: a stand-in for the Unity player and the game's first scene, not part of the game. It makes the
// scene objects that the game's code finds by name ("Game" with the Game, HttpMgr, DataManager components and
// its "MessageTransponder" child; "UI Root" with its camera and ScreenBottomBg) and those of the scenes the game
// loads, sets their inspector values (the server address and its public key, from the command line or the
// server stand-in it starts on 127.0.0.1; the login type; whether the guide runs), runs the engine stand-in's
// frame loop, and reads typed commands: show, click PATH, press PATH, release PATH, type PATH TEXT,
// drag PATH TARGETPATH, key KEYCODE, signin ACCOUNT, wait SECONDS, quit.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string url = null, key = null;
            ELoginType loginType = ELoginType.UseDefault;
            bool guide = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--guide") guide = true;
                else if (i + 1 == args.Length) break;
                else if (args[i] == "--server") url = args[++i];
                else if (args[i] == "--public-key") key = System.IO.File.ReadAllText(args[++i]);
                else if (args[i] == "--login-type") loginType = (ELoginType)Enum.Parse(typeof(ELoginType), args[++i]);
            }
            GameServer.Server server = null;
            if (url == null)
            {
                server = new GameServer.Server();
                server.Store.GuideAccounts = guide;
                server.Start();
                url = server.Url;
                key = server.PublicKeyPem;
            }
            Console.WriteLine("server: " + url);
            Boot(url, key, loginType, guide);

            var lines = new BlockingCollection<string>();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true };
            reader.Start();

            while (!FrameLoop.QuitRequested)
            {
                string line;
                if (lines.TryTake(out line, 33))
                {
                    if (!Run(line.Trim())) break;
                }
                else if (lines.IsCompleted) break;
                FrameLoop.Step();
            }
            FrameLoop.Quit();
            if (server != null) server.Stop();
            return 0;
        }

        /// <summary>The first scene: what the game finds by name, with the inspector values it reads (the login type;
        /// the guide is skipped unless asked for).</summary>
        public static Game Boot(string url, string publicKey, ELoginType loginType = ELoginType.UseDefault, bool guide = false)
        {
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();

            GameObject uiRoot = new GameObject("UI Root");
            uiRoot.AddComponent<UIRoot>();
            uiRoot.AddComponent<UIUtility>().rootPanel = uiRoot;
            GameObject uiCamera = new GameObject("Camera");
            uiCamera.transform.parent = uiRoot.transform;
            uiCamera.AddComponent<Camera>();
            uiCamera.AddComponent<UICamera>();
            GameObject screenBottomBg = new GameObject("ScreenBottomBg");
            screenBottomBg.transform.parent = uiRoot.transform;
            screenBottomBg.SetActive(false);

            GameObject go = new GameObject("Game");
            go.SetActive(false);
            Game game = go.AddComponent<Game>();
            game.useOutNetUrl = false;
            game.localUrlpath = url;
            game.isSkipGuid = !guide;
            game.m_eLoginType = loginType;
            game.mUIRoot = uiRoot.GetComponent<UIRoot>();
            game.ScreenBottomBg = screenBottomBg;
            Net.HttpMgr http = go.AddComponent<Net.HttpMgr>();
            if (publicKey != null)
            {
                typeof(Net.HttpMgr).GetField("publickey", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(http, publicKey);
            }
            go.AddComponent<DataMgr.DataManager>();
            // the game's clock: the server time ticks, a clock request (idle) each minute, vigour and skill points come back
            go.AddComponent<CoroutineAidedFile>();
            GameObject transponder = new GameObject("MessageTransponder");
            transponder.transform.parent = go.transform;
            transponder.AddComponent<MessageTransponder>();
            go.SetActive(true);
            Prefabs();
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += SceneLoaded;
            GuideModel();
            return game;
        }

        /// <summary>The guide's model (a prefab that is not on disk) holds its clips, idle and an action, which the guide
        /// screen plays at random (UiGuideModel.randomPlay).</summary>
        static void GuideModel()
        {
            Animation animation = Resources.Load<GameObject>("Actor/xinshouzhidaoyuan").GetComponent<Animation>();
            animation.GetClip("idle");
            animation.GetClip("attack");
        }

        /// <summary>What the screens' prefabs (not on disk) hold that the code reads from them: the card screen's
        /// equipment and artifact slots named with their index where UiCard reads it (the 12th and 15th character),
        /// the skill tab's second talent name and the smelting picker row's talent in slots of their own (the code hides
        /// their parents: an empty second talent, a row that is not a hero fragment),
        /// the settings screen's toggles in their on layout (the "Guan" marker of each hidden, the knob right of
        /// the middle, whose side UISystemSet flips and reads as a push topic's state), as UISystemSet shows them
        /// unless a setting is off, and the guide's figure with an action besides idle, one of which
        /// UiGuideModel.randomPlay plays, the cave's mine screen with its five mine slots (Kuang/1 to 5, the anchors
        /// of its model), and the bag's list as OptimizeScroll reads it (a clip of four lines of four cells, the 16 items UIBag
        /// shows unscrolled; the grid holds its UIGrid and OptimizeScroll, the clipping panel and scroll view are its
        /// parent's), whose rows (UiBagItem) hand their drags to the list above them, and its item details' property lines
        /// (ShuXingLab0-7) under EquipProperty, which the details hide for a plain item; the rankings' tab toggles one group, and the
        /// beasts' practice tiers' toggles (XiuLianClass/PuTing/Toggle ...) another, each calling PracticToggle.IsActive, and the
        /// line-up's beast toggles (Bg/XuanZhongZu/1-5) a third, each calling UIGridSelectGod.IsActive; the beast
        /// screen's five star sprites (UpLevelAndStar's Stars, a tier's as CardStarView shows them).</summary>
        static void Prefabs()
        {
            GameObject card = Resources.Load<GameObject>("UIPrefab/UiCard/UiCard2");
            UiEquipsBg slots = card.transform.Find("UiCardMain/UiCardEquipGroup").GetComponent<UiEquipsBg>();
            for (int i = 0; i < slots.pEquipsBg.Length; i++) slots.pEquipsBg[i].name = "pEquipsBg".PadRight(11, '_') + i;
            for (int i = 0; i < slots.pArtifactBg.Length; i++) slots.pArtifactBg[i].name = "pArtifactBg".PadRight(14, '_') + i;
            UiCardSkill skills = card.transform.Find("UiCardSkill").GetComponent<UiCardSkill>();
            skills.skill2Name.transform.parent = skills.transform.Find("TianFu2");
            UiEquipRongLianSelectItem smeltRow = Resources.Load<GameObject>("UIPrefab/UiEquip2/UiEquipSelectItem").GetComponent<UiEquipRongLianSelectItem>();
            smeltRow.talent.transform.parent = smeltRow.transform.Find("Talent");
            // the treasure dig's magnifier: its clip, played as it shows, tells animationFinish at its end (the dig is sent then)
            Animation lens = Resources.Load<GameObject>("UIPrefab/UiLabour/UiLabourTreasureMain").transform.Find("UI_Effect_FoundTreasure").GetComponent<Animation>();
            lens.clip = lens.GetClip("UI_Effect_FoundTreasure");
            lens.clip.AddEvent(new AnimationEvent { time = lens.clip.length, functionName = "OnFinished" });
            GameObject settings = Resources.Load<GameObject>("UIPrefab/Team/UiSystemSet");
            foreach (string path in new[] { "soundPanel/Music/MusicButton", "soundPanel/Sound/SoundButton", "TuiSong/Pk/Button", "TuiSong/TiLi/Button",
                "TuiSong/Boss/Button", "TuiSong/HangLu/Button", "TuiSong/Shop/Button" })
            {
                Transform knob = settings.transform.Find(path);
                knob.parent.Find("Guan").gameObject.SetActive(false);
                knob.localPosition = new Vector3(30, 0, 0);
            }
            Animation figure = Resources.Load<GameObject>("Actor/xinshouzhidaoyuan").GetComponent<Animation>();
            figure.GetClip("idle");
            figure.GetClip("attack");
            // the rankings' tabs: their toggles are one group, so a tab picked switches the one on before off
            Resources.Load<GameObject>("UIPrefab/Ranking/UiMainRankingClassItem").transform.Find("Toggle").GetComponent<UIToggle>().group = 2;
            // the beasts' practice tiers: each tier's toggle (its parent names the tier) one group, wired to XiuLianClass's PracticToggle.IsActive
            Transform tiers = Resources.Load<GameObject>("UIPrefab/UiGodAnimal/UiTuPo").transform.Find("XiuLianClass");
            foreach (string tier in new[] { "PuTing", "GaoJi", "HaoHua" })
            {
                Transform toggle = tiers.Find(tier + "/Toggle");
                toggle.GetComponent<UIToggle>().group = 3;
                toggle.gameObject.AddComponent<PracticTierToggle>().practic = tiers.GetComponent<PracticToggle>();
            }
            // the line-up's beast toggles (Bg/XuanZhongZu/1-5, named by their slot) one group, wired to XuanZhongZu's UIGridSelectGod.IsActive
            Transform godSelect = Resources.Load<GameObject>("UIPrefab/grid/UIGrid").transform.Find("Bg/XuanZhongZu");
            for (int i = 1; i <= 5; i++)
            {
                Transform toggle = godSelect.Find(i.ToString());
                toggle.GetComponent<UIToggle>().group = 4;
                toggle.gameObject.AddComponent<GodSelectToggle>().select = godSelect.GetComponent<UIGridSelectGod>();
            }
            // the beast screen's star sprites, one a star of a tier as CardStarView shows them (five)
            UiGodUpLevelAndStarPanel beastStars = Resources.Load<GameObject>("UIPrefab/UiGodAnimal/UiGodAnimalMain").transform.Find("UpLevelAndStar").GetComponent<UiGodUpLevelAndStarPanel>();
            for (int i = beastStars.Stars.Count; i < 5; i++) beastStars.Stars.Add(beastStars.transform.Find("Stars" + i).gameObject);
            Transform mineSlots = Resources.Load<GameObject>("UIPrefab/UiMine/UiMineMain1").transform;
            for (int i = 1; i <= 5; i++) mineSlots.Find("Kuang/" + i);
            // the bag's list: a clip of four lines of four 100-unit cells (UIBag scrolls above 16 items); its grid holds no more
            // than its UIGrid and OptimizeScroll, which finds the panel and scroll view above it; a row's drag finds the list when it starts
            Transform bagList = Resources.Load<GameObject>("UIPrefab/UIBag").transform.Find("ScrollViewList");
            // the item details' property lines are the equipment's (EquipProperty's), shown and hidden with it
            UIBagDetails details = bagList.parent.Find("DetailPanel").GetComponent<UIBagDetails>();
            foreach (UILabel line in details.ShuXingLab) line.transform.parent = details.EquipProperty.transform;
            UIPanel bagClip = bagList.GetComponent<UIPanel>();
            bagClip.clipping = UIDrawCall.Clipping.SoftClip;
            bagClip.baseClipRegion = new Vector4(150f, -150f, 400f, 400f);
            bagList.GetComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
            UIGrid bagGrid = bagList.Find("grid").gameObject.AddComponent<OptimizeScroll>().GetComponent<UIGrid>();
            bagGrid.maxPerLine = 4;
            bagGrid.cellWidth = bagGrid.cellHeight = 100f;
            bagGrid.gameObject.m_placeholder = false;
            UIDragScrollView rowDrag = Resources.Load<GameObject>("UIPrefab/UiBagItem").AddComponent<UIDragScrollView>();
            GameObject.DestroyImmediate(rowDrag.scrollView.gameObject);
            rowDrag.scrollView = null;
        }

        /// <summary>What the scenes the game loads (not on disk) hold that it finds by name, each a blank placeholder
        /// as a prefab that is not on disk is: the main scene's holders of the team's models (roleGroup) and its
        /// camera, the call scene's summon stage (changjing_chouka) with its reveal clip's event, the seaway scene's
        /// camera and islands, and each other scene (the battle scenes the tables name) a battle's; the tower scene
        /// also its models (Scene) with its stage script (QianCengTaScene), the expedition's scene its models with the
        /// gate (Scene/men) and its stations found by tag. The main scene comes after the tables.</summary>
        static void SceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
        {
            if (scene.name == GameData.MainSceneName)
            {
                SceneObject("roleGroup");
                SceneObject("CameraAnchor").transform.Find("Main Camera").tag = "MainCamera";
                ChapterMaps();
            }
            else if (scene.name == GameData.CallSceneName)
            {
                // the reveal clip calls its script back when it has played (its event at its end)
                AnimationClip reveal = SceneObject("changjing_chouka").GetComponent<Animation>().GetClip("shangkan");
                reveal.AddEvent(new AnimationEvent { time = reveal.length, functionName = "AnimationComplete" });
            }
            else if (scene.name == GameData.SeaWaySceneName) SeawayScene();
            else if (scene.name == "qiancengta") TowerScene();
            else if (scene.name != GameData.DefSceneName)
            {
                BattleScene();
                if (scene.name == ExpedBeforeBattle.SCENE_NAME)
                {
                    // the expedition's march: the scene's models with its gate (Scene/men), its stations found by tag
                    SceneObject("Scene").tag = "BattleScene";
                    GameObject.Find("BattleInformations").tag = "BattleInformations";
                }
            }
        }

        /// <summary>The seaway scene: its camera under CameraAnchor (the Camera that Camera.main finds), with the scene's tap
        /// script (GreatSceneTouch), and an island model (daoyu1/HD002_dahanghai_daoyu_N, with its collider) for each island
        /// id of the route.
        /// The anchor stands where the game's view of the route (SceneTouch: the camera at (-301.45, 65.2, 15) under it,
        /// turned (41.1, 180, 0), then moved 129.5 to its left) looks at the scene's origin, where the boats the game makes
        /// stand; the islands stand in a row across it, none at the origin itself, where the ray would meet the activity hall's
        /// GoTo (still active under the route screen) first, their colliders wide enough (4) that a tap meets them though the
        /// view springs back a little as it is pressed.</summary>
        static void SeawayScene()
        {
            GameObject anchor = SceneObject("CameraAnchor");
            anchor.transform.position = new Vector3(171.95f, 0f, 59.6f);
            GameObject camera = anchor.transform.Find("Main Camera").gameObject;
            camera.GetComponent<Camera>().tag = "MainCamera";
            camera.AddComponent<GreatSceneTouch>();
            Transform islands = SceneObject("daoyu1").transform;
            for (int id = 1; id <= (int)GREATSEAWAY_ISLAND_ID.GREATSEAWAY_ISLAND_ID_MAX; id++)
            {
                Transform island = islands.Find("HD002_dahanghai_daoyu_" + id);
                island.position = new Vector3((id - 8.5f) * 6f, 0f, 0f);
                island.gameObject.AddComponent<BoxCollider>().size = new Vector3(4f, 4f, 4f);
            }
        }

        /// <summary>The tower's scene (the battle scene BattleManageController names for a tower fight): a battle's
        /// objects and its models' root "Scene" (tag BattleScene), whose QianCengTaScene holds the enemy anchor, the six
        /// hero slots and the three animations that its inspector sets.</summary>
        static void TowerScene()
        {
            BattleScene();
            GameObject models = SceneObject("Scene");
            models.tag = "BattleScene";
            QianCengTaScene tower = models.GetComponent<QianCengTaScene>();
            tower.enemy = models.transform.Find("enemy");
            for (int i = 0; i < tower.myHero.Length; i++) tower.myHero[i] = models.transform.Find("myHero" + i);
            for (int i = 0; i < tower.mAnimas.Length; i++) tower.mAnimas[i] = models.transform.Find("anima" + i).GetComponent<Animation>();
        }

        /// <summary>A battle scene: its camera, the camera's anchor and the stations the fight is placed at
        /// (BattleInformations/BeginPos, EndPos, MonsterPos, RolePos), found by name.</summary>
        static void BattleScene()
        {
            SceneObject("Main Camera").tag = "MainCamera";
            SceneObject("CameraAnchor1");
            SceneObject("BattleInformations");
        }

        /// <summary>The chapter maps (prefabs that are not on disk) hold a stage object a stage of their Chapter row,
        /// named Mission1, Mission2 ... as the instance screen reads them.</summary>
        static void ChapterMaps()
        {
            foreach (InstanceChapterData chapter in Table<InstanceChapterData>.me.GetAllDataList())
            {
                GameObject map = (GameObject)Resources.Load("UIPrefab/instance/InstanceItem" + chapter.Id);
                GameObject[] stages = new GameObject[chapter.End - chapter.Start + 1];
                for (int i = 0; i < stages.Length; i++) stages[i] = map.transform.Find("Mission" + (i + 1)).gameObject;
                map.GetComponent<UiInstanceGroup>().InstanceGroup = stages;
            }
        }

        static GameObject SceneObject(string name)
        {
            GameObject go = GameObject.Placeholder(name);
            go.EnterScene();
            return go;
        }

        /// <summary>One typed command; false to stop.</summary>
        public static bool Run(string line)
        {
            if (line.Length == 0) return true;
            string[] parts = line.Split(new[] { ' ' }, 2);
            switch (parts[0])
            {
                case "quit":
                    return false;
                case "show":
                    Console.Write(Show());
                    return true;
                case "wait":
                    // at the pace of the clock, so the game's own loading threads keep up with its frames
                    float seconds = parts.Length > 1 ? float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : 1f;
                    for (float t = 0; t < seconds && !FrameLoop.QuitRequested; t += FrameLoop.FrameTime)
                    {
                        FrameLoop.Step();
                        Thread.Sleep((int)(FrameLoop.FrameTime * 1000));
                    }
                    return true;
                case "click":
                case "press":
                case "release":
                case "type":
                case "drag":
                    // a path may hold spaces ("Login Input"): the longest start of the rest that names an object
                    string rest = parts.Length > 1 ? parts[1] : "", after = "";
                    GameObject target = parts[0] == "type" ? FindStart(rest, text => true, out after)
                        : parts[0] == "drag" ? FindStart(rest, path => Find(path) != null, out after) : Find(rest);
                    if (target == null)
                    {
                        Console.WriteLine("no active object " + rest);
                        return true;
                    }
                    if (parts[0] == "click" && target.transform.root.name != "UI Root") Tap(target);
                    else if (parts[0] == "click") Click(target);
                    else if (parts[0] == "type") Type(target, after);
                    else if (parts[0] == "drag") Drag(target, Find(after));
                    else Press(target, parts[0] == "press");
                    FrameLoop.Step();
                    return true;
                case "signin":
                    // the channel SDK's own sign-in (under --login-type UseU8SDK)
                    U8SDKInterface.Instance.SignIn(parts.Length > 1 ? parts[1] : "");
                    FrameLoop.Step();
                    return true;
                case "key":
                    KeyCode key;
                    if (parts.Length < 2 || !Enum.TryParse(parts[1], out key))
                    {
                        Console.WriteLine("no key " + (parts.Length > 1 ? parts[1] : ""));
                        return true;
                    }
                    // down for one frame
                    Input.SetKey(key, true);
                    FrameLoop.Step();
                    Input.SetKey(key, false);
                    FrameLoop.Step();
                    return true;
                default:
                    Console.WriteLine("commands: show | click PATH | press PATH | release PATH | type PATH TEXT | drag PATH TARGETPATH | key KEYCODE | signin ACCOUNT | wait SECONDS | quit");
                    return true;
            }
        }

        /// <summary>An active object by its path under the UI root (or from a scene root); none is made on a placeholder.
        /// A segment NAME#N is the N-th active child of that name, counting from 1.</summary>
        public static GameObject Find(string path)
        {
            return Find(null, path);
        }

        static GameObject Find(Transform from, string path)
        {
            int mark = path.IndexOf('#');
            if (mark >= 0)
            {
                int slash = path.LastIndexOf('/', mark), end = path.IndexOf('/', mark), n;
                if (end < 0) end = path.Length;
                string name = path.Substring(slash + 1, mark - slash - 1);
                // a name alone: among the siblings of the first object of that name, as a name alone finds it
                GameObject uiRootOfName = slash < 0 && from == null ? GameObject.Find("UI Root") : null;
                Transform firstOfName = uiRootOfName != null ? uiRootOfName.transform.FindNoCreate(name) : null;
                GameObject first = firstOfName != null ? firstOfName.gameObject : slash < 0 && from == null ? Find(name) : null;
                GameObject parent = slash >= 0 ? Find(from, path.Substring(0, slash)) : from != null ? from.gameObject
                    : first != null && first.transform.parent != null ? first.transform.parent.gameObject : null;
                if (parent == null || !int.TryParse(path.Substring(mark + 1, end - mark - 1), out n)) return null;
                foreach (Transform child in parent.transform)
                {
                    if (child.name != name || !child.gameObject.activeSelf || --n > 0) continue;
                    return end == path.Length ? child.gameObject : Find(child, path.Substring(end + 1));
                }
                return null;
            }
            GameObject uiRoot = GameObject.Find("UI Root");
            Transform start = from != null ? from : uiRoot != null ? uiRoot.transform : null;
            Transform t = start != null ? start.FindNoCreate(path) : null;
            GameObject go = t != null ? t.gameObject : from == null ? GameObject.Find(path) : null;
            // a screen shown beside a hidden copy of the same name (two line-up grids): the first active copy
            int segment = path.IndexOf('/');
            if (go != null && !go.activeInHierarchy && from == null && t != null)
                return Find(segment < 0 ? path + "#1" : path.Substring(0, segment) + "#1" + path.Substring(segment));
            return go != null && go.activeInHierarchy ? go : null;
        }

        /// <summary>The longest start of text (up to a space) that names an active object and leaves a rest that fits.</summary>
        static GameObject FindStart(string text, Func<string, bool> fits, out string after)
        {
            for (int i = text.Length; i > 0; i = text.LastIndexOf(' ', i - 1))
            {
                after = i < text.Length ? text.Substring(i + 1) : "";
                GameObject go = Find(text.Substring(0, i));
                if (go != null && fits(after)) return go;
            }
            after = "";
            return null;
        }

        /// <summary>A click as NGUI's camera sends it: a press, its release and OnClick to the object, unless its collider is off;
        /// during OnClick the finger that ends there is the one touch (Input.GetTouch(0)), at the object's point on the screen.</summary>
        public static void Click(GameObject go)
        {
            if (!Press(go, true)) return;
            Press(go, false);
            Vector3 point = UICamera.currentCamera != null ? UICamera.currentCamera.WorldToScreenPoint(go.transform.position) : Vector3.zero;
            Input.SetTouches(new Touch { position = point, phase = TouchPhase.Ended, tapCount = 1 });
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            Input.SetTouches();
        }

        /// <summary>A tap on a scene object (not a screen's): the left button down for a frame at the object's point on the
        /// main camera's screen, over no screen; the scene's own script casts the ray.</summary>
        public static void Tap(GameObject go)
        {
            Input.mousePosition = Camera.main.WorldToScreenPoint(go.transform.position);
            UICamera.hoveredObject = null;
            Input.SetMouseButton(0, true);
            FrameLoop.Step();
            Input.SetMouseButton(0, false);
        }

        /// <summary>A press (or its release) as NGUI's camera sends it: OnPress to the object under the pointer,
        /// unless its collider is off; the mouse button is held down meanwhile (Input.GetMouseButtonDown).</summary>
        public static bool Press(GameObject go, bool pressed)
        {
            Collider collider = (Collider)go.GetComponentNoCreate(typeof(Collider));
            if (collider != null && !collider.enabled) return false;
            UICamera.hoveredObject = go;
            Input.SetMouseButton(0, pressed);
            go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
            return true;
        }

        /// <summary>A drag and drop as NGUI's camera delivers it: the press, the drag's start and move to the object
        /// dragged (a clone, where the object makes one), then over the target its end, the release and OnDrop.</summary>
        public static void Drag(GameObject go, GameObject target)
        {
            UICamera.MouseOrTouch touch = new UICamera.MouseOrTouch();
            touch.dragged = go;
            UICamera.currentTouch = touch;
            if (Press(go, true))
            {
                Vector3 delta = target.transform.position - go.transform.position;
                touch.totalDelta = new Vector2(delta.x, delta.y);
                UICamera.Notify(go, "OnDragStart", null);
                UICamera.Notify(touch.dragged, "OnDrag", touch.totalDelta);
                UICamera.hoveredObject = target;
                UICamera.Notify(touch.dragged, "OnDragEnd", null);
                UICamera.Notify(go, "OnPress", false);
                UICamera.Notify(target, "OnDrop", touch.dragged);
            }
            UICamera.currentTouch = null;
        }

        public static void Type(GameObject go, string text)
        {
            UIInput input = go.GetComponent<UIInput>();
            input.value = "";
            input.Insert(text);
        }

        /// <summary>The active screens under the UI root as a tree, with label texts, sprite names, input values and the bars' values.</summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            GameObject root = GameObject.Find("UI Root");
            if (root != null)
            {
                foreach (Transform child in root.transform) Show(child, "", sb);
            }
            return sb.ToString();
        }

        static void Show(Transform t, string indent, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf) return;
            sb.Append(indent).Append(t.name);
            UIInput input = (UIInput)t.gameObject.GetComponentNoCreate(typeof(UIInput));
            UILabel label = (UILabel)t.gameObject.GetComponentNoCreate(typeof(UILabel));
            UISprite sprite = (UISprite)t.gameObject.GetComponentNoCreate(typeof(UISprite));
            UIProgressBar bar = (UIProgressBar)t.gameObject.GetComponentNoCreate(typeof(UIProgressBar));
            if (input != null) sb.Append(" [input: \"").Append(input.value).Append("\"]");
            else if (label != null && !string.IsNullOrEmpty(label.text)) sb.Append(" [label: \"").Append(label.text).Append("\"]");
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(" [sprite: ").Append(sprite.spriteName).Append("]");
            if (bar != null) sb.Append(" [value: ").Append(bar.value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)).Append("]");
            sb.AppendLine();
            foreach (Transform child in t) Show(child, indent + "  ", sb);
        }
    }

    /// <summary>A practice tier's toggle as the beasts' practice screen's prefab wires it: its onChange calls the screen's
    /// PracticToggle.IsActive (a reference that a copy of the screen points at its own copy).</summary>
    public class PracticTierToggle : MonoBehaviour
    {
        public PracticToggle practic;

        void Awake() { EventDelegate.Add(GetComponent<UIToggle>().onChange, practic.IsActive); }
    }

    /// <summary>A beast toggle of the line-up screen as its prefab wires it: its onChange calls the screen's
    /// UIGridSelectGod.IsActive (a reference that a copy of the screen points at its own copy).</summary>
    public class GodSelectToggle : MonoBehaviour
    {
        public UIGridSelectGod select;

        void Awake() { EventDelegate.Add(GetComponent<UIToggle>().onChange, select.IsActive); }
    }
}
