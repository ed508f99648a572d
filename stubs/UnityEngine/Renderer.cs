// Stand-in for UnityEngine's Renderer, Material, Texture, Mesh and MeshFilter (engine not available here): they hold values, nothing renders.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> dicProp = new Dictionary<string, object>();

        public int renderQueue = 2000;

        public Material() { SetColor("_Color", Color.white); }

        public Material(Material source)
        {
            name = source.name;
            renderQueue = source.renderQueue;
            dicProp = new Dictionary<string, object>(source.dicProp);
        }

        T Get<T>(string key) { object v; return dicProp.TryGetValue(key, out v) ? (T)v : default(T); }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetColor(string propertyName, Color color) { dicProp[propertyName] = color; }
        public Color GetColor(string propertyName) { return Get<Color>(propertyName); }
        public void SetTexture(string propertyName, Texture texture) { dicProp[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { dicProp[propertyName + "_ST.offset"] = offset; }
        public void SetTextureScale(string propertyName, Vector2 scale) { dicProp[propertyName + "_ST.scale"] = scale; }
    }

    public class Renderer : Behaviour
    {
        Material[] arrMaterial = new Material[0];
        bool bInstanced;

        public Material[] sharedMaterials
        {
            get { return (Material[])arrMaterial.Clone(); }
            set { arrMaterial = value == null ? new Material[0] : (Material[])value.Clone(); bInstanced = false; }
        }

        public Material sharedMaterial
        {
            get { return arrMaterial.Length > 0 ? arrMaterial[0] : null; }
            set { Material[] arr = arrMaterial.Length > 0 ? (Material[])arrMaterial.Clone() : new Material[1]; arr[0] = value; arrMaterial = arr; bInstanced = false; }
        }

        // Reading material gives this renderer its own copies of the shared materials, as in Unity.
        public Material material { get { MakeInstances(); return sharedMaterial; } set { sharedMaterial = value; bInstanced = true; } }

        void MakeInstances()
        {
            if (bInstanced) return;
            Material[] arr = new Material[arrMaterial.Length];
            for (int i = 0; i < arr.Length; i++)
                arr[i] = arrMaterial[i] == null ? null : new Material(arrMaterial[i]);
            arrMaterial = arr;
            bInstanced = true;
        }
    }

    public class Mesh : Object
    {
        List<int[]> listSubMesh = new List<int[]> { new int[0] };

        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];

        public int subMeshCount { get { return listSubMesh.Count; } }

        /// <summary>
        /// This setter checks nothing, whereas Unity rejects indices past the vertex count and a
        /// length that is not a multiple of three.
        /// </summary>
        public int[] triangles { get { List<int> l = new List<int>(); foreach (int[] a in listSubMesh) l.AddRange(a); return l.ToArray(); } set { listSubMesh = new List<int[]> { (int[])value.Clone() }; } }
        public int[] GetTriangles(int submesh) { return (int[])listSubMesh[submesh].Clone(); }
    }

    public class MeshFilter : Component
    {
        // One mesh serves both names: nothing here edits a mesh behind another renderer's back.
        public Mesh sharedMesh;
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }
}
