// Stand-in for the Unity engine: Renderer, MeshRenderer, SkinnedMeshRenderer, MeshFilter, Mesh and
// the primitives of GameObject.CreatePrimitive. Nothing is drawn: a renderer keeps its materials
// (reading `material`/`materials` gives this renderer its own copies, as Unity does) and works out
// each frame whether an enabled camera's view holds its bounds, sending OnBecameVisible and
// OnBecameInvisible to the scripts on its object when that changes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public class Renderer : Component, IEngineUpdate, IEngineComponent
    {
        Material[] sharedMaterialsValue = { Primitives.DefaultMaterial };
        bool enabledValue = true;
        [NonSerialized] readonly List<Material> ownCopies = new List<Material>();
        [NonSerialized] bool visible;

        public bool enabled { get => enabledValue; set => enabledValue = value; }

        public Material sharedMaterial
        {
            get => sharedMaterialsValue.Length > 0 ? sharedMaterialsValue[0] : null;
            set => SetFirst(value);
        }

        public Material[] sharedMaterials
        {
            get => (Material[])sharedMaterialsValue.Clone();
            set => sharedMaterialsValue = value == null ? new Material[0] : (Material[])value.Clone();
        }

        public Material material
        {
            get => sharedMaterialsValue.Length > 0 ? OwnCopy(0) : null;
            set => SetFirst(value);
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < sharedMaterialsValue.Length; i++) OwnCopy(i);
                return (Material[])sharedMaterialsValue.Clone();
            }
            set => sharedMaterials = value;
        }

        void SetFirst(Material m)
        {
            if (sharedMaterialsValue.Length == 0) sharedMaterialsValue = new Material[1];
            sharedMaterialsValue[0] = m;
        }

        // The first read of a slot through `material`/`materials` replaces the shared material
        // with a copy of it that only this renderer uses.
        Material OwnCopy(int slot)
        {
            Material m = sharedMaterialsValue[slot];
            if (m == null || ownCopies.Contains(m)) return m;
            var copy = new Material(m) { name = m.name + " (Instance)" };
            ownCopies.Add(copy);
            return sharedMaterialsValue[slot] = copy;
        }

        public bool isVisible => visible && enabledValue && gameObject.activeInHierarchy;

        public bool isPartOfStaticBatch => gameObject.isStatic;

        // The world box around the rendered mesh, as it stands now.
        public Bounds bounds
        {
            get
            {
                Vector3[] corners = WorldCorners();
                var box = new Bounds(corners[0], Vector3.zero);
                foreach (Vector3 corner in corners) box.Encapsulate(corner);
                return box;
            }
        }

        // The mesh drawn; without one the renderer stands for missing art the size of a unit cube.
        internal virtual Mesh RenderedMesh => null;

        internal Vector3[] WorldCorners()
        {
            Bounds local = RenderedMesh != null ? RenderedMesh.bounds : new Bounds(Vector3.zero, Vector3.one);
            Vector3 c = local.center, e = local.extents;
            var corners = new Vector3[8];
            for (int i = 0; i < 8; i++)
                corners[i] = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
            return corners;
        }

        void IEngineUpdate.EngineUpdate(float deltaTime)
        {
            bool now = enabledValue && Camera.AnySees(this);
            if (now == visible) return;
            visible = now;
            gameObject.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
        }

        void IEngineComponent.OnEnabled() { }

        void IEngineComponent.OnDisabled() => visible = false;
    }

    public class MeshRenderer : Renderer
    {
        internal override Mesh RenderedMesh => GetComponent<MeshFilter>()?.sharedMesh;
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    public sealed class Mesh : Object
    {
        public Mesh() { }

        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
    }

    // The built-in meshes and default material that GameObject.CreatePrimitive uses.
    internal static class Primitives
    {
        static Material defaultMaterial;
        static readonly Dictionary<PrimitiveType, Mesh> meshes = new Dictionary<PrimitiveType, Mesh>();

        static Primitives() => Engine.onReset.Add(() => defaultMaterial = null);

        internal static Material DefaultMaterial
            => defaultMaterial ??= new Material(Shader.Find("Standard")) { name = "Default-Material" };

        internal static Mesh MeshFor(PrimitiveType type)
        {
            if (meshes.TryGetValue(type, out Mesh mesh)) return mesh;
            Vector3 size = type == PrimitiveType.Capsule || type == PrimitiveType.Cylinder ? new Vector3(1f, 2f, 1f)
                : type == PrimitiveType.Plane ? new Vector3(10f, 0f, 10f)
                : type == PrimitiveType.Quad ? new Vector3(1f, 1f, 0f) : Vector3.one;
            return meshes[type] = new Mesh { name = type.ToString(), bounds = new Bounds(Vector3.zero, size) };
        }

        // The body of GameObject.CreatePrimitive: the mesh, the default material and the collider
        // Unity gives each primitive.
        internal static GameObject Create(PrimitiveType type)
        {
            var go = new GameObject(type.ToString());
            go.AddComponent<MeshFilter>().sharedMesh = MeshFor(type);
            go.AddComponent<MeshRenderer>().sharedMaterial = DefaultMaterial;
            switch (type)
            {
                case PrimitiveType.Sphere: go.AddComponent<SphereCollider>(); break;
                case PrimitiveType.Capsule:
                case PrimitiveType.Cylinder: go.AddComponent<CapsuleCollider>(); break;
                case PrimitiveType.Cube: go.AddComponent<BoxCollider>(); break;
                default: go.AddComponent<MeshCollider>(); break;
            }
            return go;
        }
    }
}
