// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            if (other == null || other is Object)
            {
                return this == (Object)other;
            }
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                Scene.DestroyTree(go);
                return;
            }
            Component c = obj as Component;
            if (c != null && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
                Scene.Forget(c);
                return;
            }
            // A Transform, or an Object that is neither a GameObject nor a Component, is only
            // flagged as destroyed here: it then compares equal to null but stays in its object's
            // component list, whereas Unity refuses to destroy a Transform and reports an error.
            obj.destroyed = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject go = original as GameObject;
            if (go != null)
            {
                return Scene.Clone(go, position, rotation, null);
            }
            Component c = original as Component;
            if (c != null)
            {
                Component result = null;
                Scene.Clone(c.gameObject, position, rotation, delegate(Component from, Component to)
                {
                    if (from == c)
                    {
                        result = to;
                    }
                });
                return result;
            }
            // Only GameObjects and Components can be copied in this stub; Unity's Instantiate also
            // clones other Object kinds.
            throw new ArgumentException("Instantiate: cannot copy " + original);
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Scene.objects)
            {
                if (type.IsInstanceOfType(go))
                {
                    return go;
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in Scene.objects)
            {
                // Only components are searched, so asking for GameObject returns an empty array
                // here, while Unity returns the scene's GameObjects.
                found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        private readonly Transform trans;
        private string tagName = "Untagged";

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
            : this(name, true)
        {
        }

        internal GameObject(string name, bool addToScene)
        {
            this.name = name;
            trans = new Transform();
            trans.go = this;
            components.Add(trans);
            if (addToScene)
            {
                inScene = true;
                Scene.objects.Add(this);
            }
        }

        public Transform transform { get { return trans; } }
        public GameObject gameObject { get { return this; } }

        public string tag
        {
            get { return tagName; }
            // Any string is accepted as a tag in this stub, unlike Unity, which throws when the
            // tag is not defined.
            set { tagName = value; }
        }

        public Camera camera { get { return GetComponent<Camera>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type need = req.m_Type0;
                if (need != null && GetComponent(need) == null)
                {
                    AddComponent(need);
                }
            }
            Component c = Scene.Construct(type, this);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                Scene.Awaken(mb);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            foreach (Component c in t.gameObject.components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in t.children)
            {
                Collect(child, found);
            }
        }

        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = Scene.FindMethod(c.GetType(), methodName);
                // A component without the method is skipped silently, and so is a message that no
                // component answers; Unity's default SendMessage reports an error when nothing
                // receives it.
                if (m != null)
                {
                    try
                    {
                        m.Invoke(c, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                }
            }
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Scene.objects)
            {
                if (go.tagName == tag)
                {
                    found.Add(go);
                }
            }
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public Camera camera { get { return go.camera; } }
        public Renderer renderer { get { return go.renderer; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public void SendMessage(string methodName) { go.SendMessage(methodName); }

        // Engine components copy their own state when their object is instantiated.
        internal virtual void CopyFrom(Component original)
        {
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Vector3 lpos = Vector3.zero;
        internal Quaternion lrot = Quaternion.identity;
        internal Vector3 lscale = Vector3.one;
        internal Transform par;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition
        {
            get { return lpos; }
            set { lpos = value; }
        }

        public Quaternion localRotation
        {
            get { return lrot; }
            set { lrot = value; }
        }

        public Vector3 localScale
        {
            get { return lscale; }
            set { lscale = value; }
        }

        public Vector3 position
        {
            get { return par == null ? lpos : par.TransformPoint(lpos); }
            set { lpos = par == null ? value : par.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return par == null ? lrot : par.rotation * lrot; }
            set { lrot = par == null ? value : Quaternion.Inverse(par.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Transform parent
        {
            get { return par; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                // Only world position and rotation are restored after reparenting; localScale
                // stays as it was, while Unity also keeps the world scale.
                SetParentRaw(value);
                position = p;
                rotation = r;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }

        internal void SetParentRaw(Transform p)
        {
            if (par != null)
            {
                par.children.Remove(this);
            }
            par = p;
            if (p != null)
            {
                p.children.Add(this);
            }
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = lpos + lrot * Vector3.Scale(lscale, p);
            return par == null ? q : par.TransformPoint(q);
        }

        internal Vector3 InverseTransformPoint(Vector3 world)
        {
            Vector3 q = par == null ? world : par.InverseTransformPoint(world);
            Vector3 p = Quaternion.Inverse(lrot) * (q - lpos);
            return new Vector3(Div(p.x, lscale.x), Div(p.y, lscale.y), Div(p.z, lscale.z));
        }

        static float Div(float a, float b)
        {
            return b == 0f ? 0f : a / b;
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            // Only the flag is stored; Unity also calls OnEnable or OnDisable when this changes.
            set { isEnabled = value; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        internal Scene.Calls calls;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Scene.StartCoroutine(this, routine);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        /// <summary>
        /// Only one required type can be given here, while Unity's attribute also takes a second
        /// and a third.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
