// Stands in for Unity's engine: built-in components (Camera, colliders, Physics raycasts, renderers, audio).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{

    public sealed partial class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 1f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public Rect rect = new Rect(0, 0, 1, 1);
        float aspectSet = -1f;

        public float aspect { get { return aspectSet > 0 ? aspectSet : pixelRect.height == 0 ? 1f : pixelRect.width / pixelRect.height; } set { aspectSet = value; } }
        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }

        public static Camera main
        {
            get
            {
                Camera[] all = allCameras;
                return all.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? all.FirstOrDefault();
            }
        }
        public static Camera[] allCameras { get { return FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray(); } }

        // Normalised view point (-1..1 across the camera rect) of a screen point.
        Vector2 ToView(Vector3 p) { Rect r = pixelRect; return new Vector2((p.x - r.x) / r.width * 2f - 1f, (p.y - r.y) / r.height * 2f - 1f); }
        float HalfHeightAt(float dist) { return orthographic ? orthographicSize : dist * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Transform t = transform; Vector2 v = ToView(position);
            if (orthographic)
                return new Ray(t.position + t.right * (v.x * orthographicSize * aspect) + t.up * (v.y * orthographicSize) + t.forward * nearClipPlane, t.forward);
            float h = HalfHeightAt(1f);
            return new Ray(t.position + t.forward * nearClipPlane, t.forward + t.right * (v.x * h * aspect) + t.up * (v.y * h));
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Transform t = transform; Vector2 v = ToView(position); float hh = HalfHeightAt(position.z);
            return t.position + t.right * (v.x * hh * aspect) + t.up * (v.y * hh) + t.forward * position.z;
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform; Vector3 d = position - t.position;
            float z = Vector3.Dot(d, t.forward), hh = HalfHeightAt(z);
            float vx = Vector3.Dot(d, t.right) / (hh * aspect), vy = Vector3.Dot(d, t.up) / hh;
            Rect r = pixelRect;
            return new Vector3(r.x + (vx + 1f) * 0.5f * r.width, r.y + (vy + 1f) * 0.5f * r.height, z);
        }
    }

    public partial struct RaycastHit
    {
        public Vector3 point, normal;
        public float distance;
        internal Collider hitCollider;
        public Transform transform { get { return hitCollider == null ? null : hitCollider.transform; } }
    }

    public partial class Collider : Component
    {
        bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            float d;
            hitInfo = new RaycastHit();
            if (!bounds.IntersectRay(ray, out d) || d > distance) return false;
            hitInfo = new RaycastHit { hitCollider = this, distance = d, point = ray.GetPoint(d), normal = -ray.direction };
            return true;
        }
    }

    public partial class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)));
            }
        }
    }

    public static partial class Physics
    {
        public const int DefaultRaycastLayers = -5;

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, Mathf.Infinity, DefaultRaycastLayers); }
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask)
        {
            var hits = new List<RaycastHit>();
            foreach (Object o in Object.FindObjectsOfType(typeof(BoxCollider)))
            {
                BoxCollider c = (BoxCollider)o;
                RaycastHit h;
                if (c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, out h, distance)) hits.Add(h);
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
        {
            RaycastHit[] all = RaycastAll(ray, distance, layerMask);
            hitInfo = all.Length > 0 ? all[0] : new RaycastHit();
            return all.Length > 0;
        }
    }

    public partial class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public partial class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        internal Renderer owner;
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var p in source.props) props[p.Key] = p.Value; }
        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetColor(string n, Color c) { props[n] = c; }
        public Color GetColor(string n) { object v; return props.TryGetValue(n, out v) && v is Color ? (Color)v : Color.white; }
        public void SetTexture(string n, Texture t) { props[n] = t; }
        public Texture GetTexture(string n) { object v; return props.TryGetValue(n, out v) ? v as Texture : null; }
    }

    public partial class Renderer : Component
    {
        Material mat;
        public Material material
        {
            get
            {
                if (mat == null) mat = new Material((Shader)null) { name = "Default-Diffuse" };
                if (!ReferenceEquals(mat.owner, this)) mat = new Material(mat) { name = mat.name.EndsWith(" (Instance)") ? mat.name : mat.name + " (Instance)", owner = this };
                return mat;
            }
            set { mat = value; }
        }
        public Material[] materials { get { return new[] { material }; } set { mat = value != null && value.Length > 0 ? value[0] : null; } }
    }
    public partial class MeshRenderer : Renderer { }
    public partial class MeshFilter : Component
    {
    }

    public partial class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool loop;
        public void Play() { }
        public void Stop() { }
    }
}
