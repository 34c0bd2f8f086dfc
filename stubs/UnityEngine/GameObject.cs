// Stand-in for the Unity engine's GameObject: a node of the scene tree holding its components.
// A placeholder (a prefab that is not on disk) makes the children and components asked of it on demand.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        static readonly List<GameObject> s_roots = new List<GameObject>();
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_inScene;
        internal bool m_dontDestroy;
        internal bool m_placeholder;
        string m_tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_inScene = inScene;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (inScene) s_roots.Add(this);
        }

        /// <summary>A blank object standing in for a prefab that is not on disk.</summary>
        internal static GameObject Placeholder(string name)
        {
            var go = new GameObject(name, false);
            go.m_placeholder = true;
            return go;
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_transform; } }
        /// <summary>
        /// Any int is kept as the layer here. Unity accepts only layers 0 to 31 and logs an error
        /// for any other value.
        /// </summary>
        public int layer { get; set; }
        public bool isStatic { get; set; }
        /// <summary>
        /// Any string is stored as the tag here. Unity throws a UnityException when the tag is not
        /// defined in its tag manager.
        /// </summary>
        public string tag { get { return m_tag; } set { m_tag = value; } }
        public bool CompareTag(string tag) { return m_tag == tag; }
        /// <summary>
        /// Always the active scene here. Unity returns the scene the object belongs to, which can
        /// differ when several scenes are loaded.
        /// </summary>
        public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.GetActiveScene(); } }
        public bool activeSelf { get { return m_activeSelf; } }
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                    if (!t.m_gameObject.m_activeSelf) return false;
                return true;
            }
        }
        internal bool Live { get { return m_inScene && !m_destroyed && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value) return;
            m_activeSelf = value;
            RefreshTree();
        }
        public void SetActiveRecursively(bool state)
        {
            foreach (var go in SelfAndDescendants()) go.m_activeSelf = state;
            RefreshTree();
        }

        // ---- scene bookkeeping
        internal static List<GameObject> SceneRoots() { return new List<GameObject>(s_roots); }
        internal static void RemoveRoot(GameObject go) { s_roots.Remove(go); }
        internal static void AddRoot(GameObject go) { if (!s_roots.Contains(go)) s_roots.Add(go); }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (var child in m_transform.ChildrenSnapshot())
                foreach (var go in child.m_gameObject.SelfAndDescendants()) yield return go;
        }
        internal List<Component> ComponentsSnapshot() { return new List<Component>(m_components); }

        /// <summary>Brings the components of this tree in line with whether it is live: Awake/OnEnable or OnDisable (an
        /// Animation plays its default clip).</summary>
        internal void RefreshTree()
        {
            foreach (var go in new List<GameObject>(SelfAndDescendants()))
            {
                if (go.m_destroyed) continue;
                bool live = go.Live;
                foreach (var c in go.ComponentsSnapshot())
                {
                    if (c is Animation animation) animation.SetLive(live && animation.enabled);
                    if (!(c is MonoBehaviour mb) || c.m_destroyed) continue;
                    if (live && go.Live) mb.Wake();
                    else if (!live) mb.Sleep();
                }
            }
        }

        internal void EnterScene()
        {
            Transform p = m_transform.m_parent;
            bool inScene = p == null || p.m_gameObject.m_inScene;
            if (!inScene) return;
            foreach (var go in SelfAndDescendants()) go.m_inScene = true;
            if (p == null) AddRoot(this);
            RefreshTree();
        }

        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false);
            go.m_activeSelf = src.m_activeSelf;
            go.m_placeholder = src.m_placeholder;
            go.m_tag = src.m_tag;
            go.layer = src.layer;
            go.isStatic = src.isStatic;
            map[src] = go;
            map[src.m_transform] = go.m_transform;
            go.m_transform.CopyLocal(src.m_transform);
            foreach (var c in src.m_components)
            {
                if (c is Transform) continue;
                var copy = (Component)InstanceCopier.NewInstance(c.GetType());
                copy.m_gameObject = go;
                go.m_components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.m_transform.m_children)
            {
                var cc = CloneTree(child.m_gameObject, map);
                cc.m_transform.m_parent = go.m_transform;
                go.m_transform.m_children.Add(cc.m_transform);
            }
            return go;
        }

        internal void DestroyTree()
        {
            if (m_destroyed) return;
            var all = new List<GameObject>(SelfAndDescendants());
            foreach (var go in all)
                foreach (var c in go.ComponentsSnapshot())
                    if (c is MonoBehaviour mb) mb.Sleep();
            foreach (var go in all)
            {
                foreach (var c in go.ComponentsSnapshot())
                {
                    if (c is MonoBehaviour mb) mb.Die();
                    c.m_destroyed = true;
                }
                go.m_destroyed = true;
            }
            Transform p = m_transform.m_parent;
            if (p != null) p.m_children.Remove(m_transform);
            m_transform.m_parent = null;
            RemoveRoot(this);
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb) { mb.Sleep(); mb.Die(); }
            c.m_destroyed = true;
            m_components.Remove(c);
        }

        // ---- components
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_transform;
            foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && !t.IsAbstract && GetComponentNoCreate(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            m_components.Add(c);
            // Unlike Unity, a script added to a placeholder has its empty GameObject and component
            // fields filled with blank children. This happens only while fewer than three fillings
            // are under way, so blanks made for blanks stop three levels down.
            if (m_placeholder && c is MonoBehaviour && s_filling < 3) FillInspectorFields(c);
            if (c is MonoBehaviour mb && Live) mb.Wake();
            return c;
        }

        static int s_filling;
        /// <summary>The size of an array or list the inspector would have set and the code leaves unmade.</summary>
        const int BlankArrayLength = 8;
        /// <summary>The size of a list the inspector would have set and the code makes empty (rows of a screen).</summary>
        const int BlankListLength = 2;
        /// <summary>A script on a placeholder gets what its prefab would have wired in the inspector: each empty
        /// public or [SerializeField] GameObject/Component field (and empty slot of such an array; an array or list
        /// not made gets BlankArrayLength entries, a list made empty BlankListLength) a blank child named after the
        /// field.</summary>
        void FillInspectorFields(Component c)
        {
            s_filling++;
            try
            {
                for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
                        bool isList = f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>);
                        Type e = f.FieldType.IsArray ? f.FieldType.GetElementType() : isList ? f.FieldType.GetGenericArguments()[0] : f.FieldType;
                        if (e != typeof(GameObject) && !typeof(Component).IsAssignableFrom(e)) continue;
                        if (f.FieldType.IsArray)
                        {
                            var arr = (Array)f.GetValue(c);
                            if (arr == null) f.SetValue(c, arr = Array.CreateInstance(e, BlankArrayLength));
                            for (int i = 0; i < arr.Length; i++)
                                if (arr.GetValue(i) == null) arr.SetValue(Blank(m_transform.MakeChild(f.Name + i).gameObject, e), i);
                        }
                        else if (isList)
                        {
                            var list = (System.Collections.IList)f.GetValue(c);
                            int n = list == null ? BlankArrayLength : list.Count == 0 ? BlankListLength : 0;
                            if (list == null) f.SetValue(c, list = (System.Collections.IList)Activator.CreateInstance(f.FieldType));
                            for (int i = 0; i < n; i++) list.Add(Blank(m_transform.MakeChild(f.Name + i).gameObject, e));
                        }
                        else if (f.GetValue(c) == null) f.SetValue(c, Blank(m_transform.MakeChild(f.Name).gameObject, e));
                    }
            }
            finally { s_filling--; }
        }
        /// <summary>What an inspector field of a prefab holds: the object, or a component of it (one the game adds
        /// where it is missing too, as the prefab set it).</summary>
        static object Blank(GameObject go, Type type)
        {
            if (type == typeof(GameObject)) return go;
            return go.GetComponent(type) ?? go.AddComponent(type.IsAbstract ? ConcreteOf(type) : type);
        }

        internal Component GetComponentNoCreate(Type type)
        {
            foreach (var c in m_components)
                if (type.IsInstanceOfType(c) && !c.m_destroyed) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        /// <summary>
        /// Unity returns null when the object has no such component. A placeholder here adds one
        /// instead, choosing the plainest concrete kind for an abstract type, unless the game's own
        /// scripts add that type themselves where it is missing. An ordinary object returns null,
        /// as Unity does.
        /// </summary>
        public Component GetComponent(Type type)
        {
            var c = GetComponentNoCreate(type);
            if (c == null && m_placeholder && !m_destroyed && typeof(Component).IsAssignableFrom(type) && !AddedWhereMissing(type))
            {
                Type made = type.IsAbstract ? ConcreteOf(type) : type;
                if (made != null) c = AddComponent(made);
            }
            return c;
        }

        static HashSet<Type> s_addedWhereMissing;
        /// <summary>Whether the game's own scripts (source outside stubs/) add this component, one of their own, where it
        /// is missing (<c>if (!GetComponent&lt;T&gt;()) { AddComponent&lt;T&gt;(); Init(); }</c> in one method, or a helper of
        /// theirs doing so for its T, as <c>Utils.getComponentSingleton&lt;T&gt;</c>) and ask for it nowhere without a null
        /// check: a prefab does not hold it, so a placeholder does not make it on demand.
        /// The engine's and NGUI's components, and those some code uses unchecked, are held by prefabs.</summary>
        static bool AddedWhereMissing(Type type)
        {
            lock (s_concrete)
            {
                if (s_addedWhereMissing == null)
                {
                    s_addedWhereMissing = new HashSet<Type>();
                    foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                        if (Array.Exists(assembly.GetReferencedAssemblies(), a => a.Name == typeof(GameObject).Assembly.GetName().Name))
                            FindAddedWhereMissing(assembly);
                }
                return s_addedWhereMissing.Contains(type);
            }
        }
        static void FindAddedWhereMissing(System.Reflection.Assembly assembly)
        {
            string pdbPath = System.IO.Path.ChangeExtension(assembly.Location, ".pdb");
            if (assembly.Location.Length == 0 || !System.IO.File.Exists(pdbPath)) return;
            var scripts = new HashSet<Type>();
            var addedWhereMissing = new HashSet<Type>();
            var usedUnchecked = new HashSet<Type>();
            var helpers = new HashSet<System.Reflection.MethodBase>();
            var calls = new List<Tuple<System.Reflection.MethodBase, System.Reflection.MethodBase, Type>>();
            using (var provider = System.Reflection.Metadata.MetadataReaderProvider.FromPortablePdbStream(System.IO.File.OpenRead(pdbPath)))
            {
                var pdb = provider.GetMetadataReader();
                foreach (var handle in pdb.MethodDebugInformation)
                {
                    var document = pdb.GetMethodDebugInformation(handle).Document;
                    if (document.IsNil || pdb.GetString(pdb.GetDocument(document).Name).Replace('\\', '/').Contains("/stubs/")) continue;
                    var method = assembly.ManifestModule.ResolveMethod(System.Reflection.Metadata.Ecma335.MetadataTokens.GetToken(handle.ToDefinitionHandle()));
                    scripts.Add(method.DeclaringType);
                    byte[] il = method.GetMethodBody()?.GetILAsByteArray();
                    if (il == null) continue;
                    var asked = new HashSet<Type>();
                    var usedHere = new HashSet<Type>();
                    var added = new HashSet<Type>();
                    // a call (0x28) or callvirt (0x6F) of a generic method's instantiation (a MethodSpec token, table 0x2B)
                    for (int i = 0; i + 4 < il.Length; i++)
                    {
                        if (il[i] != 0x28 && il[i] != 0x6F || il[i + 4] != 0x2B) continue;
                        System.Reflection.MethodBase called;
                        try { called = method.Module.ResolveMethod(BitConverter.ToInt32(il, i + 1), method.DeclaringType.IsGenericType ? method.DeclaringType.GetGenericArguments() : null, method.IsGenericMethod ? method.GetGenericArguments() : null); }
                        catch (ArgumentException) { continue; }
                        if (called.DeclaringType != typeof(GameObject) && called.DeclaringType != typeof(Component))
                        {
                            calls.Add(Tuple.Create(method, (System.Reflection.MethodBase)((System.Reflection.MethodInfo)called).GetGenericMethodDefinition(), called.GetGenericArguments()[0]));
                            continue;
                        }
                        Type component = called.GetGenericArguments()[0];
                        if (called.Name == "AddComponent") added.Add(component);
                        else if (called.Name != "GetComponent") continue;
                        else if (NullChecked(il, i + 5, method.Module)) asked.Add(component);
                        else usedHere.Add(component);
                    }
                    // a get-or-add helper: it asks for and adds a component of the kind its caller names
                    if (method.IsGenericMethodDefinition && added.Overlaps(method.GetGenericArguments()) && (asked.Overlaps(added) || usedHere.Overlaps(added))) helpers.Add(method);
                    usedHere.ExceptWith(added);
                    usedUnchecked.UnionWith(usedHere);
                    asked.IntersectWith(added);
                    addedWhereMissing.UnionWith(asked);
                }
            }
            // a helper calling a helper for its own T is one too; each call of a helper for a kind adds that kind where missing
            for (bool more = true; more; )
            {
                more = false;
                foreach (var call in calls)
                    if (helpers.Contains(call.Item2) && call.Item3.IsGenericMethodParameter && call.Item3.DeclaringMethod == call.Item1) more |= helpers.Add(call.Item1);
            }
            foreach (var call in calls)
                if (helpers.Contains(call.Item2) && !call.Item3.IsGenericParameter) addedWhereMissing.Add(call.Item3);
            addedWhereMissing.IntersectWith(scripts);
            addedWhereMissing.ExceptWith(usedUnchecked);
            s_addedWhereMissing.UnionWith(addedWhereMissing);
        }
        /// <summary>Whether the value a call left (the IL from at) is compared with null: at once, or kept in a local
        /// and compared where the local is first loaded again; an engine object's ==, != or bool, or a branch on it.</summary>
        static bool NullChecked(byte[] il, int at, System.Reflection.Module module)
        {
            int local = -1;
            if (at < il.Length && il[at] >= 0x0A && il[at] <= 0x0D) local = il[at++] - 0x0A;     // stloc.0-3
            else if (at + 1 < il.Length && il[at] == 0x13) { local = il[at + 1]; at += 2; }       // stloc.s
            for (; local >= 0 && at < il.Length; at = NextInstruction(il, at))
                if (local < 4 ? il[at] == 0x06 + local : il[at] == 0x11 && il[at + 1] == local) { at += local < 4 ? 1 : 2; break; }  // ldloc.0-3, ldloc.s
            if (at < il.Length && il[at] == 0x14) at++;                               // ldnull
            if (at >= il.Length) return false;
            if (il[at] == 0x2C || il[at] == 0x2D || il[at] == 0x39 || il[at] == 0x3A) return true;  // brfalse, brtrue
            if (il[at] != 0x28 || at + 4 >= il.Length) return false;
            try { return module.ResolveMethod(BitConverter.ToInt32(il, at + 1)).DeclaringType == typeof(Object); }
            catch (ArgumentException) { return false; }
        }

        static Dictionary<short, System.Reflection.Emit.OpCode> s_opCodes;
        /// <summary>Where the IL's instruction after the one at at starts (past its operand).</summary>
        static int NextInstruction(byte[] il, int at)
        {
            if (s_opCodes == null)
            {
                s_opCodes = new Dictionary<short, System.Reflection.Emit.OpCode>();
                foreach (var f in typeof(System.Reflection.Emit.OpCodes).GetFields())
                {
                    var code = (System.Reflection.Emit.OpCode)f.GetValue(null);
                    s_opCodes[code.Value] = code;
                }
            }
            var op = s_opCodes[il[at] == 0xFE ? (short)(0xFE00 | il[at + 1]) : il[at]];
            at += op.Size;
            switch (op.OperandType)
            {
                case System.Reflection.Emit.OperandType.InlineNone: return at;
                case System.Reflection.Emit.OperandType.ShortInlineBrTarget:
                case System.Reflection.Emit.OperandType.ShortInlineI:
                case System.Reflection.Emit.OperandType.ShortInlineVar: return at + 1;
                case System.Reflection.Emit.OperandType.InlineVar: return at + 2;
                case System.Reflection.Emit.OperandType.InlineI8:
                case System.Reflection.Emit.OperandType.InlineR: return at + 8;
                case System.Reflection.Emit.OperandType.InlineSwitch: return at + 4 + 4 * BitConverter.ToInt32(il, at);
                default: return at + 4;
            }
        }

        static readonly Dictionary<Type, Type> s_concrete = new Dictionary<Type, Type>();
        /// <summary>What a prefab holds where an abstract component is asked of it: a kind of it, the plainest one
        /// (fewest steps down from it, then first by name) of those in its own assembly.</summary>
        static Type ConcreteOf(Type type)
        {
            lock (s_concrete)
            {
                if (s_concrete.TryGetValue(type, out var found)) return found;
                int depth = int.MaxValue;
                foreach (var t in type.Assembly.GetTypes())
                {
                    if (t.IsAbstract || t.IsGenericTypeDefinition || !type.IsAssignableFrom(t)) continue;
                    int d = 0;
                    for (Type b = t; b != type; b = b.BaseType) d++;
                    if (d < depth || d == depth && string.CompareOrdinal(t.FullName, found.FullName) < 0) { found = t; depth = d; }
                }
                return s_concrete[type] = found;
            }
        }
        public Component GetComponent(string type)
        {
            foreach (var c in m_components)
                if (c.GetType().Name == type) return c;
            return null;
        }
        List<T> ComponentsOf<T>()
        {
            var list = new List<T>();
            foreach (var c in m_components) if (c is T t) list.Add(t);
            return list;
        }
        /// <summary>A placeholder answers an empty search with one blank component of its own.</summary>
        T[] OrPlaceholder<T>(List<T> found)
        {
            // Unity returns an empty array when nothing matches. Here a placeholder returns the
            // one component that GetComponent adds, or stays empty when GetComponent makes none.
            if (found.Count == 0 && m_placeholder && GetComponent(typeof(T)) is T made) found.Add(made);
            return found.ToArray();
        }
        public T[] GetComponents<T>() { return OrPlaceholder(ComponentsOf<T>()); }
        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponents<T>());
        }
        public Component[] GetComponents(Type type)
        {
            var list = new List<Component>();
            foreach (var c in m_components) if (type.IsInstanceOfType(c)) list.Add(c);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            foreach (var go in SelfAndDescendants())
            {
                if (!includeInactive && !go.activeInHierarchy && go.m_inScene) continue;
                var c = go.GetComponentNoCreate(type);
                if (c != null) return c;
            }
            // Unity returns null here. A placeholder falls back to GetComponent, which may add the
            // component to this object.
            return m_placeholder ? GetComponent(type) : null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            foreach (var go in SelfAndDescendants())
            {
                if (!includeInactive && !go.activeInHierarchy && go.m_inScene) continue;
                list.AddRange(go.ComponentsOf<T>());
            }
            return OrPlaceholder(list);
        }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            result.AddRange(GetComponentsInChildren<T>(includeInactive));
        }
        public void GetComponentsInChildren<T>(List<T> result) { GetComponentsInChildren(false, result); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            foreach (var go in SelfAndDescendants())
            {
                if (!includeInactive && !go.activeInHierarchy && go.m_inScene) continue;
                list.AddRange(go.GetComponents(type));
            }
            return list.ToArray();
        }

        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
        /// <summary>
        /// Inactive objects are searched too here. Unity's GetComponentInParent skips components on
        /// inactive objects by default.
        /// </summary>
        public Component GetComponentInParent(Type type)
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                var c = t.m_gameObject.GetComponentNoCreate(type);
                if (c != null) return c;
            }
            return m_placeholder ? GetComponent(type) : null;
        }
        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }
        /// <summary>
        /// includeInactive is ignored, so inactive parents always count. Unity leaves them out when
        /// it is false.
        /// </summary>
        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            var list = new List<T>();
            for (Transform t = m_transform; t != null; t = t.m_parent)
                list.AddRange(t.m_gameObject.ComponentsOf<T>());
            return OrPlaceholder(list);
        }

        // ---- messages
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        /// <summary>
        /// Here the message reaches components on inactive objects too. Unity sends no messages to
        /// inactive objects.
        /// </summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (var c in ComponentsSnapshot())
                if (c is MonoBehaviour mb && !mb.m_destroyed) received |= mb.CallMessage(methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        /// <summary>
        /// options is ignored, and each level is sent with DontRequireReceiver. So no error is
        /// logged when nothing receives the message, unlike Unity with RequireReceiver.
        /// </summary>
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
                t.m_gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        /// <summary>
        /// options is ignored, and each object gets DontRequireReceiver. So no error is logged when
        /// nothing receives the message, unlike Unity with RequireReceiver.
        /// </summary>
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            foreach (var go in new List<GameObject>(SelfAndDescendants()))
                if (go.activeInHierarchy) go.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        // ---- finding
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                foreach (var root in s_roots)
                {
                    if (root.name != first || !root.m_activeSelf) continue;
                    if (slash < 0) return root;
                    Transform t = root.m_transform.FindNoCreate(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                if (name.StartsWith("/")) return null;
                foreach (var root in SceneRoots())
                    foreach (var go in root.SelfAndDescendants())
                    {
                        if (!go.activeInHierarchy) continue;
                        Transform t = go.m_transform.FindNoCreate(name);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (var root in SceneRoots())
                foreach (var go in root.SelfAndDescendants())
                    if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            var all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }
        /// <summary>
        /// An undefined tag simply finds nothing here, for this method and FindGameObjectWithTag
        /// alike. Unity throws a UnityException for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var list = new List<GameObject>();
            foreach (var root in SceneRoots())
                foreach (var go in root.SelfAndDescendants())
                    if (go.m_tag == tag && go.activeInHierarchy) list.Add(go);
            return list.ToArray();
        }

        /// <summary>
        /// Only an empty object named after the type is made here. Unity's primitive also carries a
        /// MeshFilter, a MeshRenderer and a matching collider.
        /// </summary>
        public static GameObject CreatePrimitive(PrimitiveType type) { return new GameObject(type.ToString()); }
    }
}
