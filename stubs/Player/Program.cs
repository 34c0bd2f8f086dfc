// The start: a stand-in for the Unity player and the game's first scene, not part of the game. It makes the
// scene objects that the game's code finds by name ("Game" with the Game, HttpMgr, DataManager components and
// its "MessageTransponder" child; "UI Root" with its camera and ScreenBottomBg) and those of the scenes the game
// loads, sets their inspector values (the server address and its public key, from the command line or the
// server stand-in it starts on 127.0.0.1), runs the engine stand-in's frame loop, and reads typed commands:
// show, click PATH, type PATH TEXT, wait SECONDS, quit.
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
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--server") url = args[i + 1];
                else if (args[i] == "--public-key") key = System.IO.File.ReadAllText(args[i + 1]);
            }
            GameServer.Server server = null;
            if (url == null)
            {
                server = new GameServer.Server();
                server.Start();
                url = server.Url;
                key = server.PublicKeyPem;
            }
            Console.WriteLine("server: " + url);
            Boot(url, key);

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

        /// <summary>The first scene: what the game finds by name, with the inspector values it reads.</summary>
        public static Game Boot(string url, string publicKey)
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
            game.isSkipGuid = true;
            game.mUIRoot = uiRoot.GetComponent<UIRoot>();
            game.ScreenBottomBg = screenBottomBg;
            Net.HttpMgr http = go.AddComponent<Net.HttpMgr>();
            if (publicKey != null)
            {
                typeof(Net.HttpMgr).GetField("publickey", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(http, publicKey);
            }
            go.AddComponent<DataMgr.DataManager>();
            GameObject transponder = new GameObject("MessageTransponder");
            transponder.transform.parent = go.transform;
            transponder.AddComponent<MessageTransponder>();
            go.SetActive(true);
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += SceneLoaded;
            return game;
        }

        /// <summary>What the scenes the game loads (not on disk) hold that it finds by name, each a blank placeholder
        /// as a prefab that is not on disk is: the main scene's holders of the team's models (roleGroup) and its
        /// camera, the call scene's summon stage (changjing_chouka). The main scene comes after the tables.</summary>
        static void SceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode)
        {
            if (scene.name == GameData.MainSceneName)
            {
                SceneObject("roleGroup");
                SceneObject("CameraAnchor").transform.Find("Main Camera").tag = "MainCamera";
                ChapterMaps();
            }
            else if (scene.name == GameData.CallSceneName) SceneObject("changjing_chouka");
            else if (scene.name == GameData.SeaWaySceneName) SeawayScene();
            else if (scene.name != GameData.DefSceneName) BattleScene();
        }

        /// <summary>The seaway scene: its camera under CameraAnchor and an island model (daoyu1/HD002_dahanghai_daoyu_N)
        /// for each island id of the route.</summary>
        static void SeawayScene()
        {
            SceneObject("CameraAnchor").transform.Find("Main Camera").tag = "MainCamera";
            Transform islands = SceneObject("daoyu1").transform;
            for (int id = 1; id <= (int)GREATSEAWAY_ISLAND_ID.GREATSEAWAY_ISLAND_ID_MAX; id++) islands.Find("HD002_dahanghai_daoyu_" + id);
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
                case "type":
                    // a path may hold spaces ("Login Input"): the longest start of the rest that names an object
                    string rest = parts.Length > 1 ? parts[1] : "", text = "";
                    GameObject target = Find(rest);
                    for (int i = rest.LastIndexOf(' '); target == null && parts[0] == "type" && i > 0; i = rest.LastIndexOf(' ', i - 1))
                    {
                        target = Find(rest.Substring(0, i));
                        if (target != null) text = rest.Substring(i + 1);
                    }
                    if (target == null)
                    {
                        Console.WriteLine("no active object " + rest);
                        return true;
                    }
                    if (parts[0] == "click") Click(target);
                    else Type(target, text);
                    FrameLoop.Step();
                    return true;
                default:
                    Console.WriteLine("commands: show | click PATH | type PATH TEXT | wait SECONDS | quit");
                    return true;
            }
        }

        /// <summary>An active object by its path under the UI root (or from a scene root); none is made on a placeholder.</summary>
        public static GameObject Find(string path)
        {
            GameObject root = GameObject.Find("UI Root");
            Transform t = root != null ? root.transform.FindNoCreate(path) : null;
            GameObject go = t != null ? t.gameObject : GameObject.Find(path);
            return go != null && go.activeInHierarchy ? go : null;
        }

        /// <summary>A click as NGUI's camera sends it: OnClick to the object, unless its collider is off.</summary>
        public static void Click(GameObject go)
        {
            Collider collider = (Collider)go.GetComponentNoCreate(typeof(Collider));
            if (collider != null && !collider.enabled) return;
            UICamera.hoveredObject = go;
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        public static void Type(GameObject go, string text)
        {
            UIInput input = go.GetComponent<UIInput>();
            input.value = "";
            input.Insert(text);
        }

        /// <summary>The active screens under the UI root as a tree, with label texts, sprite names and input values.</summary>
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
            if (input != null) sb.Append(" [input: \"").Append(input.value).Append("\"]");
            else if (label != null && !string.IsNullOrEmpty(label.text)) sb.Append(" [label: \"").Append(label.text).Append("\"]");
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.Append(" [sprite: ").Append(sprite.spriteName).Append("]");
            sb.AppendLine();
            foreach (Transform child in t) Show(child, indent + "  ", sb);
        }
    }
}
