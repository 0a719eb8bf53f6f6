// Stands in for Unity's rendering components and assets (renderers, materials, textures, sprites, meshes,
// lights, cameras, canvases): nothing is drawn; they keep the values that are set. A renderer's `material(s)`
// getter makes a per-renderer copy of the shared material once, and MeshFilter.mesh one of the shared mesh, as Unity does.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        Dictionary<string, object> props = new Dictionary<string, object>();
        Material self;
        internal Renderer owner;

        public Material() { self = this; }
        public Material(Material source) { name = source.name; props = new Dictionary<string, object>(source.P); self = this; }

        // Instantiate copies a material member by member: the copy takes its own property table on first use.
        Dictionary<string, object> P
        {
            get
            {
                if (!ReferenceEquals(self, this)) { props = new Dictionary<string, object>(props); self = this; owner = null; }
                return props;
            }
        }

        internal bool OwnedBy(Renderer r) { return ReferenceEquals(self, this) && ReferenceEquals(owner, r); }
        T Get<T>(string key, T none) { return P.TryGetValue(key, out object v) ? (T)v : none; }

        public void SetColor(string name, Color value) { P["c" + name] = value; }
        public Color GetColor(string name) { return Get("c" + name, default(Color)); }
        public void SetFloat(string name, float value) { P["f" + name] = value; }
        public float GetFloat(string name) { return Get("f" + name, 0f); }
        public void SetTexture(string name, Texture value) { P["t" + name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>("t" + name, null); }
        public void SetTextureOffset(string name, Vector2 value) { P["o" + name] = value; }
        public void SetTextureScale(string name, Vector2 value) { P["s" + name] = value; }
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        public bool enabled = true;

        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }

        public Material material { get { return mats.Length > 0 ? Own(0) : null; } set { sharedMaterial = value; } }

        public Material[] materials
        {
            get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
            set { mats = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        Material Own(int i)
        {
            Material m = mats[i];
            if (m == null || m.OwnedBy(this)) return m;
            return mats[i] = new Material(m) { name = m.name + " (Instance)", owner = this };
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class TrailRenderer : Renderer
    {
        public float startWidth = 1f;
    }

    // The arrays are copied in and out, as Unity's are.
    public class Mesh : Object
    {
        Vector3[] verts = new Vector3[0];
        int[] tris = new int[0];
        internal Object owner;

        public Mesh() { }
        internal Mesh(Mesh source) { if (source == null) return; name = source.name + " Instance"; verts = source.verts; tris = source.tris; }

        public Vector3[] vertices { get { return (Vector3[])verts.Clone(); } set { verts = (Vector3[])value.Clone(); } }
        public int[] triangles { get { return (int[])tris.Clone(); } set { tris = (int[])value.Clone(); } }
    }

    public class MeshFilter : Component
    {
        Mesh shared;

        public Mesh sharedMesh { get { return shared; } set { shared = value; } }

        public Mesh mesh
        {
            get { if (shared == null || !ReferenceEquals(shared.owner, this)) shared = new Mesh(shared) { owner = this }; return shared; }
        }
    }

    public enum LightType { Directional, Point }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public LightType type = LightType.Point;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f;
        public int cullingMask = -1;
    }

    public class Canvas : Behaviour
    {
        /// <summary>
        /// This does nothing in this stub, whereas Unity rebuilds the layout and geometry of every
        /// canvas right away.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
