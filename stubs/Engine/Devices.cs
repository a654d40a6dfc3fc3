// Stand-in for the Unity engine (UnityEngine): audio, materials, renderers, meshes, camera, raycasts, animation, particles, text and the Android Java bridge.
// The speaker prints what it plays and stops, as the Java bridge prints its calls.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public AudioClip lastOneShot;
        public int oneShots;
        private bool playing;

        /// <summary>
        /// This stays true after Play until Stop, even for a clip that does not loop; in Unity it
        /// turns false when the clip finishes.
        /// </summary>
        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = true;
            Console.Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "play: {0} volume {1:0.##}", clip.name, volume));
        }

        public void Stop()
        {
            if (playing)
            {
                Console.Out.WriteLine("stop: " + clip.name);
            }
            playing = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            lastOneShot = clip;
            oneShots++;
            Console.Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound: {0} volume {1:0.##} pitch {2:0.##}", clip.name, volume, pitch));
        }

        internal override void CopyFrom(Component original)
        {
            AudioSource a = (AudioSource)original;
            clip = a.clip;
            volume = a.volume;
            pitch = a.pitch;
            loop = a.loop;
        }
    }

    public sealed class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material(string name)
        {
            this.name = name;
        }

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            float v;
            return floats.TryGetValue(propertyName, out v) ? v : 0f;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            offsets[propertyName] = offset;
        }

        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 v;
            return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
        }
    }

    public class Renderer : Component
    {
        private bool isEnabled = true;
        private Material[] mats = new Material[0];

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        public Material[] materials
        {
            // Returns the stored array itself, so writing into it changes this renderer; Unity's
            // getter returns a new array of per-renderer material copies.
            get { return mats; }
            set { mats = value ?? new Material[0]; }
        }

        public Material material
        {
            // Returns the shared material, whereas Unity's renderer.material returns a copy made
            // for this renderer.
            get { return mats.Length > 0 ? mats[0] : null; }
            set
            {
                if (mats.Length == 0)
                {
                    mats = new Material[1];
                }
                mats[0] = value;
            }
        }

        internal override void CopyFrom(Component original)
        {
            Renderer r = (Renderer)original;
            isEnabled = r.isEnabled;
            mats = (Material[])r.mats.Clone();
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class TrailRenderer : Renderer
    {
    }

    public sealed class TextMesh : Component
    {
        public string text = "";

        internal override void CopyFrom(Component original)
        {
            text = ((TextMesh)original).text;
        }
    }

    public sealed class ParticleEmitter : Component
    {
        public int emitted;

        public void Emit(int count)
        {
            emitted += count;
        }
    }

    public enum PlayMode
    {
        StopSameLayer = 0,
        StopAll = 4
    }

    public sealed class Animation : Behaviour
    {
        // The clip last asked for; null after Stop.
        public string playing;

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        /// <summary>
        /// Records the name and returns true for any name, ignoring mode; Unity returns false when
        /// there is no such clip.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            playing = animation;
            return true;
        }

        public void Stop()
        {
            playing = null;
        }
    }

    public sealed class Mesh : Object
    {
        private Vector3[] verts = new Vector3[0];
        private Vector2[] uvs = new Vector2[0];
        private int[] tris = new int[0];
        private Bounds box;

        // Like the engine, the arrays are copied in and out.
        public Vector3[] vertices
        {
            get { return (Vector3[])verts.Clone(); }
            set { verts = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])uvs.Clone(); }
            set { uvs = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }

        public int[] triangles
        {
            get { return (int[])tris.Clone(); }
            set
            {
                tris = value == null ? new int[0] : (int[])value.Clone();
                RecalculateBounds();
            }
        }

        public Bounds bounds
        {
            get { return box; }
            set { box = value; }
        }

        /// <summary>
        /// The body is empty, so no normals are computed, unlike Unity.
        /// </summary>
        public void RecalculateNormals()
        {
        }

        public void RecalculateBounds()
        {
            if (verts.Length == 0)
            {
                box = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = verts[0];
            Vector3 max = verts[0];
            foreach (Vector3 v in verts)
            {
                min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
            }
            box = new Bounds((min + max) * 0.5f, max - min);
        }
    }

    public sealed class MeshFilter : Component
    {
        private Mesh m;

        public Mesh mesh
        {
            get
            {
                if (m == null)
                {
                    m = new Mesh();
                }
                return m;
            }
            set { m = value; }
        }

        internal override void CopyFrom(Component original)
        {
            m = ((MeshFilter)original).m;
        }
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        private bool customProjection;
        private Matrix4x4 projection;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Scene.objects)
                {
                    if (go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled)
                        {
                            return c;
                        }
                    }
                }
                return null;
            }
        }

        public Matrix4x4 projectionMatrix
        {
            // The near and far planes are fixed at 0.3 and 1000 here, whereas Unity uses the
            // camera's own clip planes.
            get { return customProjection ? projection : Matrix4x4.Perspective(fieldOfView, (float)Screen.width / Screen.height, 0.3f, 1000f); }
            set
            {
                projection = value;
                customProjection = true;
            }
        }

        // A ray from the camera's position through the given pixel (from the bottom left).
        public Ray ScreenPointToRay(Vector3 position)
        {
            float tanHalf = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float aspect = (float)Screen.width / Screen.height;
            float nx = position.x / Screen.width * 2f - 1f;
            float ny = position.y / Screen.height * 2f - 1f;
            Vector3 local = new Vector3(nx * tanHalf * aspect, ny * tanHalf, 1f);
            // The ray starts at the camera's position and ignores position.z; Unity starts the ray
            // on the near clip plane.
            return new Ray(transform.position, transform.rotation * local);
        }

        internal override void CopyFrom(Component original)
        {
            Camera c = (Camera)original;
            fieldOfView = c.fieldOfView;
            customProjection = c.customProjection;
            projection = c.projection;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        // Against the world-space bounds of every mesh in the scene (rotation ignored); the nearest hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            // Tests the bounds of MeshFilter meshes, shifted by position only, so scale is ignored
            // as well; Unity's Raycast hits colliders.
            hitInfo = new RaycastHit();
            bool hit = false;
            float best = maxDistance;
            foreach (GameObject go in Scene.objects)
            {
                foreach (Component c in go.components)
                {
                    MeshFilter mf = c as MeshFilter;
                    if (mf == null)
                    {
                        continue;
                    }
                    Bounds b = mf.mesh.bounds;
                    Vector3 min = go.transform.position + b.min;
                    Vector3 max = go.transform.position + b.max;
                    float t;
                    if (Slab(ray, min, max, out t) && t <= best)
                    {
                        best = t;
                        hit = true;
                        hitInfo.distance = t;
                        hitInfo.point = ray.GetPoint(t);
                    }
                }
            }
            return hit;
        }

        static bool Slab(Ray ray, Vector3 min, Vector3 max, out float enter)
        {
            double tNear = double.NegativeInfinity;
            double tFar = double.PositiveInfinity;
            enter = 0f;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z };
            float[] hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        return false;
                    }
                    continue;
                }
                double t1 = (lo[i] - o[i]) / (double)d[i];
                double t2 = (hi[i] - o[i]) / (double)d[i];
                tNear = Math.Max(tNear, Math.Min(t1, t2));
                tFar = Math.Min(tFar, Math.Max(t1, t2));
            }
            if (tNear > tFar || tNear < 0)
            {
                return false;
            }
            enter = (float)tNear;
            return true;
        }
    }

    // The Android player's Java bridge: prints each call and answers defaults.
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            // Only the class name is kept: no Java object is created and the constructor arguments
            // are dropped.
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Print(methodName, args);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Print(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            Print(fieldName, null);
            return default(T);
        }

        public void Dispose()
        {
        }

        void Print(string member, object[] args)
        {
            string list = "";
            if (args != null)
            {
                string[] parts = new string[args.Length];
                for (int i = 0; i < args.Length; i++)
                {
                    parts[i] = args[i] == null ? "null" : args[i].ToString();
                }
                list = "(" + string.Join(", ", parts) + ")";
            }
            Console.Out.WriteLine("java: " + className + "." + member + list);
        }

        public override string ToString()
        {
            return className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}
