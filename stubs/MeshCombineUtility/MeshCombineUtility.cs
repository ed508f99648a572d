// Stand-in for MeshCombineUtility from Unity's standard assets: merges sub-meshes into one mesh.
using System.Collections.Generic;
using UnityEngine;

public class MeshCombineUtility
{
    public struct MeshInstance
    {
        public Mesh mesh;
        public int subMeshIndex;
        public Matrix4x4 transform;
    }

    // Vertices and normals are moved by each instance's matrix; plain triangles are written (strips are not generated here)
    public static Mesh Combine(MeshInstance[] combines, bool generateStrips)
    {
        List<Vector3> listVertex = new List<Vector3>();
        List<Vector3> listNormal = new List<Vector3>();
        List<Vector2> listUv = new List<Vector2>();
        List<int> listTriangle = new List<int>();
        foreach (MeshInstance combine in combines)
        {
            if (combine.mesh == null) continue;
            int iOffset = listVertex.Count;
            Vector3[] arrVertex = combine.mesh.vertices;
            Vector3[] arrNormal = combine.mesh.normals;
            Vector2[] arrUv = combine.mesh.uv;
            for (int i = 0; i < arrVertex.Length; i++)
            {
                listVertex.Add(combine.transform.MultiplyPoint(arrVertex[i]));
                listNormal.Add(i < arrNormal.Length ? combine.transform.MultiplyVector(arrNormal[i]).normalized : Vector3.up);
                listUv.Add(i < arrUv.Length ? arrUv[i] : Vector2.zero);
            }
            foreach (int index in combine.mesh.GetTriangles(combine.subMeshIndex)) listTriangle.Add(index + iOffset);
        }
        // Only positions, normals and the first UV set reach the result; Unity's standard-asset
        // version also copies tangents, the second UV set and colours, which stay empty here.
        Mesh mesh = new Mesh();
        mesh.name = "Combined Mesh";
        mesh.vertices = listVertex.ToArray();
        mesh.normals = listNormal.ToArray();
        mesh.uv = listUv.ToArray();
        mesh.triangles = listTriangle.ToArray();
        return mesh;
    }
}
