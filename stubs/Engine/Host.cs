// Stand-in for the Unity engine (UnityEngine): the host's handle on the scene, the frame loop, lifecycle calls and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs a small imitation of the engine's scene. Host resets the shared static state, registers
    /// and runs level builders, advances frames and sends pause messages. Scene keeps the lists of
    /// objects, behaviours and coroutines, and finds lifecycle methods by reflection, caching them
    /// per type and binding them per instance. While a level builder runs, Awake calls are held
    /// back and made once it returns. Each frame calls Start where it is due, then the fixed steps,
    /// then Update, then steps the coroutines, and Clone copies an object tree, then its
    /// serializable fields with references remapped, and then wakes the copies.
    /// </summary>
    public static class Host
    {
        private static readonly List<Exception> errors = new List<Exception>();

        public static bool QuitRequested { get; internal set; }
        public static List<Exception> Errors { get { return errors; } }

        public static void Clear()
        {
            Scene.Clear();
            Time.Reset();
            Input.Reset();
            Screen.width = 480;
            Screen.height = 800;
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Random.InitState(0);
            Handheld.vibrations = 0;
            QuitRequested = false;
            errors.Clear();
            PlayerPrefs.Invalidate();
        }

        public static void RegisterLevel(int index, Action build)
        {
            Scene.levels[index] = build;
        }

        public static void LoadLevel(int index)
        {
            Scene.RunLevel(index);
        }

        public static void Frame(float dt = 1f / 60f)
        {
            Scene.Frame(dt);
        }

        public static void Frames(int n, float dt = 1f / 60f)
        {
            for (int i = 0; i < n; i++)
            {
                Scene.Frame(dt);
            }
        }

        public static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in Scene.behaviours.ToArray())
            {
                if (Scene.Live(mb) && mb.awoken)
                {
                    Scene.Calls calls = Scene.CallsOf(mb);
                    if (calls.pause != null)
                    {
                        try
                        {
                            calls.pause(paused);
                        }
                        catch (Exception e)
                        {
                            Scene.Report(e, "OnApplicationPause", mb);
                        }
                    }
                }
            }
        }

        public static GameObject MakePrefab(GameObject go)
        {
            Scene.TakeOut(go);
            Scene.prefabs.Add(go);
            return go;
        }
    }

    public sealed class Coroutine
    {
        internal bool done;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> prefabs = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
        private static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static int deferDepth;
        private static double fixedAccumulator;

        internal sealed class Calls
        {
            public Action awake;
            public MethodInfo start;
            public Action update;
            public Action fixedUpdate;
            public Action<bool> pause;
        }

        private sealed class Methods
        {
            public MethodInfo awake, start, update, fixedUpdate, pause;
        }

        private sealed class Routine
        {
            public MonoBehaviour owner;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public Coroutine handle;
            public Coroutine waitFor;
            public double resumeAt;
            public int lastFrame;
        }

        private static readonly Dictionary<Type, Methods> methodCache = new Dictionary<Type, Methods>();
        private static readonly Dictionary<(Type, string), MethodInfo> messageCache = new Dictionary<(Type, string), MethodInfo>();

        internal static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.go.inScene;
        }

        internal static void Report(Exception e, string method, object target)
        {
            Console.Error.WriteLine(e.GetType().Name + " in " + target.GetType().Name + "." + method + ": " + e.Message);
            Console.Error.WriteLine(e.StackTrace);
            Host.Errors.Add(e);
        }

        internal static void Clear()
        {
            foreach (GameObject go in objects.ToArray())
            {
                MarkDestroyed(go);
            }
            foreach (GameObject go in prefabs)
            {
                MarkDestroyed(go);
            }
            objects.Clear();
            prefabs.Clear();
            behaviours.Clear();
            pendingAwake.Clear();
            routines.Clear();
            deferDepth = 0;
            fixedAccumulator = 0;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            go.inScene = false;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static void DestroyTree(GameObject go)
        {
            TakeOut(go);
            MarkDestroyed(go);
            go.transform.SetParentRaw(null);
        }

        internal static void TakeOut(GameObject go)
        {
            go.inScene = false;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    behaviours.Remove(mb);
                    pendingAwake.Remove(mb);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                TakeOut(child.gameObject);
            }
        }

        internal static void Forget(Component c)
        {
            c.destroyed = true;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                behaviours.Remove(mb);
                pendingAwake.Remove(mb);
            }
        }

        internal static Component Construct(Type type, GameObject go)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                throw new ArgumentException("AddComponent: " + type + " is not a component type");
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && go.inScene)
            {
                behaviours.Add(mb);
            }
            return c;
        }

        // Awake now, or after the level builder that is running.
        internal static void Awaken(MonoBehaviour mb)
        {
            if (!mb.go.inScene)
            {
                return;
            }
            if (deferDepth > 0)
            {
                pendingAwake.Add(mb);
            }
            else
            {
                CallAwake(mb);
            }
        }

        static void CallAwake(MonoBehaviour mb)
        {
            if (mb.awoken || !Live(mb))
            {
                return;
            }
            mb.awoken = true;
            Calls calls = CallsOf(mb);
            if (calls.awake != null)
            {
                try
                {
                    calls.awake();
                }
                catch (Exception e)
                {
                    Report(e, "Awake", mb);
                }
            }
        }

        internal static void RunLevel(int index)
        {
            Action build;
            if (!levels.TryGetValue(index, out build))
            {
                throw new ArgumentException("No level registered at index " + index);
            }
            deferDepth++;
            try
            {
                build();
            }
            finally
            {
                deferDepth--;
            }
            if (deferDepth == 0)
            {
                MonoBehaviour[] waiting = pendingAwake.ToArray();
                pendingAwake.Clear();
                foreach (MonoBehaviour mb in waiting)
                {
                    CallAwake(mb);
                }
            }
        }

        // Calls one per-frame method on every started, enabled behaviour still in the scene.
        static void Tick(Func<Calls, Action> pick, string method)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && mb.enabled && Live(mb))
                {
                    Action call = pick(CallsOf(mb));
                    if (call != null)
                    {
                        try
                        {
                            call();
                        }
                        catch (Exception e)
                        {
                            Report(e, method, mb);
                        }
                    }
                }
            }
        }

        internal static void Frame(float dt)
        {
            Time.BeginFrame(dt);

            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && mb.awoken && mb.enabled && Live(mb))
                {
                    CallStart(mb);
                }
            }

            if (Time.timeScale > 0f && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator += (double)dt * Time.timeScale;
                // Nothing caps the number of fixed steps, so one long dt runs all the steps it
                // covers, unlike Unity, which limits a frame's catch-up with
                // Time.maximumDeltaTime. Example: dt 0.1 with fixedDeltaTime 0.02 and timeScale 1
                // gives five FixedUpdate ticks.
                while (fixedAccumulator + 1e-6 >= Time.fixedDeltaTime)
                {
                    fixedAccumulator -= Time.fixedDeltaTime;
                    Time.inFixedUpdate = true;
                    try
                    {
                        Tick(delegate(Calls c) { return c.fixedUpdate; }, "FixedUpdate");
                    }
                    finally
                    {
                        Time.inFixedUpdate = false;
                    }
                    if (Time.timeScale <= 0f || Time.fixedDeltaTime <= 0f)
                    {
                        break;
                    }
                }
            }

            Tick(delegate(Calls c) { return c.update; }, "Update");

            foreach (Routine r in routines.ToArray())
            {
                if (r.handle.done || r.lastFrame == Time.frameCount)
                {
                    continue;
                }
                if (!Live(r.owner))
                {
                    r.handle.done = true;
                    continue;
                }
                if (r.waitFor != null && !r.waitFor.done)
                {
                    continue;
                }
                if (Time.now + 1e-6 < r.resumeAt)
                {
                    continue;
                }
                Step(r);
            }
            routines.RemoveAll(delegate(Routine r) { return r.handle.done; });

            Input.EndFrame();
        }

        static void CallStart(MonoBehaviour mb)
        {
            mb.started = true;
            Calls calls = CallsOf(mb);
            if (calls.start == null)
            {
                return;
            }
            object result;
            try
            {
                result = calls.start.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, "Start", mb);
                return;
            }
            IEnumerator routine = result as IEnumerator;
            if (routine != null)
            {
                StartCoroutine(mb, routine);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator enumerator)
        {
            Routine r = new Routine();
            r.owner = owner;
            r.handle = new Coroutine();
            r.stack.Push(enumerator);
            Step(r);
            if (!r.handle.done)
            {
                routines.Add(r);
            }
            return r.handle;
        }

        // Runs the routine up to its next yield and notes what it waits for.
        static void Step(Routine r)
        {
            r.lastFrame = Time.frameCount;
            r.waitFor = null;
            r.resumeAt = 0;
            while (true)
            {
                IEnumerator top = r.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e, "coroutine", r.owner);
                    r.handle.done = true;
                    return;
                }
                if (!more)
                {
                    r.stack.Pop();
                    if (r.stack.Count == 0)
                    {
                        r.handle.done = true;
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                WaitForSeconds wait = current as WaitForSeconds;
                if (wait != null)
                {
                    r.resumeAt = Time.now + wait.seconds;
                    return;
                }
                Coroutine other = current as Coroutine;
                if (other != null)
                {
                    r.waitFor = other;
                    return;
                }
                IEnumerator nested = current as IEnumerator;
                if (nested != null)
                {
                    r.stack.Push(nested);
                    continue;
                }
                // Any other yielded value, null included, only waits until the next frame's pass,
                // whereas Unity gives its other yield instructions, such as WaitForEndOfFrame and
                // WaitForFixedUpdate, their own timing.
                return;
            }
        }

        internal static Calls CallsOf(MonoBehaviour mb)
        {
            if (mb.calls != null)
            {
                return mb.calls;
            }
            Type type = mb.GetType();
            Methods m;
            if (!methodCache.TryGetValue(type, out m))
            {
                // The frame loop and pause message look up only these five names, while Unity also
                // calls others on its own, such as OnEnable, LateUpdate and OnDestroy.
                m = new Methods();
                m.awake = Lifecycle(type, "Awake");
                m.start = Lifecycle(type, "Start");
                m.update = Lifecycle(type, "Update");
                m.fixedUpdate = Lifecycle(type, "FixedUpdate");
                m.pause = Lifecycle(type, "OnApplicationPause", typeof(bool));
                methodCache[type] = m;
            }
            Calls calls = new Calls();
            calls.awake = Bind<Action>(mb, m.awake);
            calls.start = m.start;
            calls.update = Bind<Action>(mb, m.update);
            calls.fixedUpdate = Bind<Action>(mb, m.fixedUpdate);
            calls.pause = Bind<Action<bool>>(mb, m.pause);
            mb.calls = calls;
            return calls;
        }

        static T Bind<T>(object target, MethodInfo method) where T : class
        {
            if (method == null)
            {
                return null;
            }
            if (method.ReturnType == typeof(void))
            {
                return (T)(object)Delegate.CreateDelegate(typeof(T), target, method);
            }
            // A lifecycle method with a return value (rare): call it through reflection.
            if (typeof(T) == typeof(Action))
            {
                Action a = delegate { Invoke(method, target, null); };
                return (T)(object)a;
            }
            Action<bool> b = delegate(bool v) { Invoke(method, target, new object[] { v }); };
            return (T)(object)b;
        }

        static void Invoke(MethodInfo method, object target, object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static MethodInfo Lifecycle(Type type, string name, params Type[] parameters)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (messageCache.TryGetValue((type, name), out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            messageCache[(type, name)] = found;
            return found;
        }

        // Instantiate: copy the tree, then its state, then wake the copies.
        internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation, Action<Component, Component> onPair)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(original, null, map, pairs);
            root.name = original.name + "(Clone)";
            root.transform.position = position;
            root.transform.rotation = rotation;
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                Component from = pair.Key;
                Component to = pair.Value;
                if (from is Behaviour)
                {
                    ((Behaviour)to).enabled = ((Behaviour)from).enabled;
                }
                to.CopyFrom(from);
                CopyFields(from, to, map, 0);
                if (onPair != null)
                {
                    onPair(from, to);
                }
            }
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                MonoBehaviour mb = pair.Value as MonoBehaviour;
                if (mb != null)
                {
                    Awaken(mb);
                }
            }
            return root;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(original.name, true);
            copy.tag = original.tag;
            map[original] = copy;
            Transform from = original.transform;
            Transform to = copy.transform;
            map[from] = to;
            to.lpos = from.lpos;
            to.lrot = from.lrot;
            to.lscale = from.lscale;
            to.SetParentRaw(parent);
            foreach (Component c in original.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component cc = Construct(c.GetType(), copy);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in from.children)
            {
                CloneTree(child.gameObject, to, map, pairs);
            }
            return copy;
        }

        // The fields the engine would serialize: public or [SerializeField], of a type it can store.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = from.GetType(); t != null && t.Namespace != "UnityEngine" && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
                    {
                        continue;
                    }
                    if (!Storable(f.FieldType))
                    {
                        continue;
                    }
                    f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
                }
            }
        }

        static bool Storable(Type t)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            // Nesting is accepted here, so an array or List whose elements are arrays or Lists
            // counts as storable and is copied, while Unity's serializer skips jagged arrays and
            // lists of lists.
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && Storable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Storable(t.GetGenericArguments()[0]);
            }
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && t.Assembly != typeof(object).Assembly && t.Namespace != "UnityEngine";
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            Object obj = value as Object;
            if (obj != null)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : value;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map, depth));
                }
                return copy;
            }
            if (depth >= 7)
            {
                return value;
            }
            // The copy takes the value's runtime type and a null stays null, whereas Unity's
            // serializer, without SerializeReference, stores such a class by the field's declared
            // type and puts a fresh instance in place of null.
            object plain;
            try
            {
                plain = Activator.CreateInstance(value.GetType(), true);
            }
            catch (MissingMethodException)
            {
                plain = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(value.GetType());
            }
            CopyFields(value, plain, map, depth + 1);
            return plain;
        }
    }
}
