// Stand-in for the Unity engine (UnityEngine): cameras project world points to the screen from their transform, field
// of view (or orthographic size) and the screen size; colliders give world bounds for the trigger pass.
using System;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float depth;
        public int cullingMask = -1;
        public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public float pixelWidth { get { return Screen.width; } }
        public float pixelHeight { get { return Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Scene.Live())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
        public static Camera[] allCameras
        {
            get
            {
                System.Collections.Generic.List<Camera> r = new System.Collections.Generic.List<Camera>();
                foreach (GameObject go in Scene.Live()) if (go.activeInHierarchy) { Camera c = go.GetComponent<Camera>(); if (c != null && c.enabled) r.Add(c); }
                return r.ToArray();
            }
        }

        float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float hh = HalfHeight(l.z), hw = hh * aspect;
            if (Math.Abs(hh) < 1e-6f) return new Vector3(0.5f, 0.5f, l.z);
            return new Vector3(0.5f + l.x / (2f * hw), 0.5f + l.y / (2f * hh), l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float hh = HalfHeight(v.z), hw = hh * aspect;
            Vector3 l = new Vector3((v.x - 0.5f) * 2f * hw, (v.y - 0.5f) * 2f * hh, v.z);
            return transform.position + transform.rotation * l;
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 a = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane)), b = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane + 1));
            return new Ray(a, b - a);
        }
        /// <summary>
        /// Renders nothing in this stub and always gives true, whereas Unity renders the scene into
        /// the cubemap's faces.
        /// </summary>
        public bool RenderToCubemap(Cubemap c) { return true; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { for (Transform t = transform; t != null; t = t.parent) { Rigidbody r = t.GetComponent<Rigidbody>(); if (r != null) return r; } return null; } }
        internal virtual void OnAdded() { }
        protected Bounds World(Vector3 center, Vector3 size) { return World(transform, center, size); }
        /// <summary>The world bounds of a box given in the transform's local space.</summary>
        internal static Bounds World(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 h = size / 2f;
            Bounds b = new Bounds(t.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                b.Encapsulate(t.TransformPoint(center + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z)));
            return b;
        }
        public virtual Bounds bounds { get { return World(Vector3.zero, Vector3.one); } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;
        public override Bounds bounds { get { return World(center, size); } }
        internal override void OnAdded()
        {
            // A new box fits the object's text, as Unity fits it to the renderer's bounds.
            TextMesh tm = GetComponent<TextMesh>();
            if (tm != null) size = new Vector3(Math.Max(1, tm.text.Length) * 0.5f * tm.characterSize, tm.characterSize, 0.1f);
        }
    }
    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        public bool convex;
        public override Bounds bounds
        {
            get
            {
                Mesh m = sharedMesh ?? (GetComponent<MeshFilter>() != null ? GetComponent<MeshFilter>().mesh : null);
                return m == null ? World(Vector3.zero, Vector3.one) : World(m.bounds.center, m.bounds.size);
            }
        }
    }
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic, useGravity;
        public float mass = 1f;
        /// <summary>
        /// Does nothing in this stub, whereas Unity wakes a sleeping body.
        /// </summary>
        public void WakeUp() { }
        /// <summary>
        /// The change is applied at once in this stub, whereas Unity applies a force at the next
        /// physics step.
        /// </summary>
        public void AddForce(Vector3 f) { velocity += f / mass * Time.fixedDeltaTime; }
        public void AddTorque(Vector3 t) { angularVelocity += t / mass * Time.fixedDeltaTime; }
    }
    /// <summary>
    /// Holds only the other collider in this stub, whereas Unity's Collision also carries contact
    /// points and relative velocity.
    /// </summary>
    public class Collision { public Collider collider; public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } } }
}
