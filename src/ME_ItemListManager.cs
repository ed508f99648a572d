using System.Collections.Generic;
using UnityEngine;
using dradevan.Tools;

/// <summary>
/// 关卡编辑器的物体列表: finds an item prefab by name, first in the editor's list, then in
/// Resources.
/// </summary>
public class ME_ItemListManager : MonoBehaviour
{
    public static ME_ItemListManager ins;
    public List<GameObject> listPrefab = new List<GameObject>();

    void Awake()
    {
        ins = this;
    }

    public static GameObject GetPrefab(string prefabName)
    {
        for (int i = 0; ins != null && i < ins.listPrefab.Count; i++)
        {
            if (ins.listPrefab[i] && ins.listPrefab[i].name == prefabName)
            {
                return ins.listPrefab[i];
            }
        }
        return Resources.Load(ConstTools.GetPrefabPath(prefabName, Enum_PrefabType.Item)) as GameObject;
    }
}
