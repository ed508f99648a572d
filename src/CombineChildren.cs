using UnityEngine;
using System.Collections;

[AddComponentMenu("Mesh/Combine Children")]

public class CombineChildren : MonoBehaviour
{
    /// Usually rendering with triangle strips is faster.
    /// However when combining objects with very low triangle counts, it can be faster to use triangles.
    /// Best is to try out which value is faster in practice.
    public bool generateTriangleStrips = true;

    /// <summary>
    /// Runs once: merges the meshes of all enabled child renderers by shared material, then turns
    /// this script off.
    /// </summary>
    void Start()
    {
        // Get a list of all the mesh filters we're going to combine
        Component[] filters = GetComponentsInChildren(typeof(MeshFilter));
        // The transform is usually identity.
        // We're going to move all child meshes to be relative to this transform.
        Matrix4x4 myTransform = transform.worldToLocalMatrix;

        // Store all combined meshes, by material. Each item contains a list of all meshes using that material, and a list of the transforms of all those meshes
        Hashtable combines = new Hashtable();

        // Collect all meshes

        for (int i = 0; i < filters.Length; i++)
        {
            MeshFilter meshFilter = (MeshFilter)filters[i];
            Renderer curRenderer = filters[i].renderer;
            MeshCombineUtility.MeshInstance instance = new MeshCombineUtility.MeshInstance();
            instance.mesh = meshFilter.sharedMesh;

            if (curRenderer != null && curRenderer.enabled && instance.mesh != null)
            {
                // Child local to world, then world to this object's local space.
                instance.transform = myTransform * meshFilter.transform.localToWorldMatrix;

                Material[] materials = curRenderer.sharedMaterials;
                for (int m = 0; m < materials.Length; m++)
                {
                    // When a renderer has more materials than submeshes, the extra materials reuse
                    // the last submesh. For example, with 3 materials and 2 submeshes, m = 2 maps
                    // to index 1.
                    instance.subMeshIndex = System.Math.Min(m, instance.mesh.subMeshCount - 1);

                    ArrayList objects = (ArrayList)combines[materials[m]];
                    if (objects != null)
                    {
                        objects.Add(instance);
                    }
                    else
                    {
                        objects = new ArrayList();
                        objects.Add(instance);
                        combines.Add(materials[m], objects);
                    }
                }

                // NOTE: this is a departure from the behaviour of CombineMeshes().
                // We disable the mesh renderer... rather than destroy the mesh filter / renderer.
                // This is a very slow operation.

                curRenderer.enabled = false;
            }

            // Every collected filter's object other than this one is deactivated, including those
            // skipped above, so none of them render on their own afterwards.
            if (meshFilter.gameObject != gameObject)
                meshFilter.gameObject.SetActive(false);
        }

        foreach (DictionaryEntry de in combines)
        {
            ArrayList elements = (ArrayList)de.Value;
            MeshCombineUtility.MeshInstance[] instances = (MeshCombineUtility.MeshInstance[])elements.ToArray(typeof(MeshCombineUtility.MeshInstance));

            {
                #region 单图
                // With a single material the result goes onto this object, adding a filter and
                // renderer if absent. Otherwise each material gets its own child.
                if (combines.Count == 1)
                {
                    if (GetComponent(typeof(MeshFilter)) == null)
                        gameObject.AddComponent(typeof(MeshFilter));

                    if (!GetComponent("MeshRenderer"))
                        gameObject.AddComponent("MeshRenderer");

                    MeshFilter filter = (MeshFilter)(GetComponent(typeof(MeshFilter)));
                    filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
                    renderer.material = (Material)de.Key;
                    renderer.enabled = true;
                }
                else
                {
                    GameObject go = new GameObject("Combined mesh");
                    go.transform.parent = transform;
                    // The identity local transform is required because the vertices are already
                    // expressed in this object's local space.
                    go.transform.localScale = Vector3.one;
                    go.transform.localRotation = Quaternion.identity;
                    go.transform.localPosition = Vector3.zero;
                    go.AddComponent(typeof(MeshFilter));
                    go.AddComponent("MeshRenderer");

                    go.renderer.material = (Material)de.Key;
                    MeshFilter filter = (MeshFilter)(go.GetComponent(typeof(MeshFilter)));
                    filter.mesh = MeshCombineUtility.Combine(instances, generateTriangleStrips);
                }
                #endregion
            }


        }

        enabled = false;

    }


}
