using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// 关卡编辑器的复制组: a group of copies of one prefab (a coin line, an enemy row). Its children
/// are the copies; in XML it is a Node element with one Copy element per child, in the stream
/// the prefab name and the group's event block (ItemGroupData reads them).
/// </summary>
public class ME_ItemCopyTools : MonoBehaviour
{
    [HideInInspector]
    public int iGroupIndex;
    public string strPrefabName = string.Empty;
    public Transform transGround;

    public void Set(Transform ground, GameObject objItem)
    {
        transGround = ground;
        strPrefabName = objItem.name;
    }

    public static void SavePosition(XmlDocument doc, XmlElement root, Vector3 pos)
    {
        root.SetAttribute("X", pos.x.ToString());
        root.SetAttribute("Y", pos.y.ToString());
        root.SetAttribute("Z", pos.z.ToString());
    }

    public static void SaveRotation(XmlDocument doc, XmlElement root, Quaternion rotation)
    {
        root.SetAttribute("RotateX", rotation.x.ToString());
        root.SetAttribute("RotateY", rotation.y.ToString());
        root.SetAttribute("RotateZ", rotation.z.ToString());
        root.SetAttribute("RotateW", rotation.w.ToString());
    }

    public void Serialize(XmlDocument doc, XmlElement root)
    {
        XmlElement node = doc.CreateElement("Node");
        node.SetAttribute("PrefabName", strPrefabName);
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            XmlElement copy = doc.CreateElement("Copy");
            SavePosition(doc, copy, child.position);
            SaveRotation(doc, copy, child.localRotation);
            node.AppendChild(copy);
        }
        // Must be the item's first child element: MapEditorManager.Load looks for it there.
        root.PrependChild(node);
    }

    /// <summary>
    /// Rebuilds the copies. Files older than 1.07 have no rotation, so copies keep the prefab's.
    /// </summary>
    public void Deserialize(XmlElement node, float version, Transform ground)
    {
        transGround = ground;
        strPrefabName = node.GetAttribute("PrefabName");
        GameObject prefab = ME_ItemListManager.GetPrefab(strPrefabName);
        if (!prefab)
        {
            return;
        }
        int index = 0;
        foreach (XmlElement copy in node.SelectNodes("Copy"))
        {
            GameObject obj = Instantiate(prefab) as GameObject;
            obj.transform.parent = transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.position = new Vector3(float.Parse(copy.GetAttribute("X")), float.Parse(copy.GetAttribute("Y")), float.Parse(copy.GetAttribute("Z")));
            if (version >= 1.07f && copy.HasAttribute("RotateX"))
            {
                obj.transform.localRotation = new Quaternion(float.Parse(copy.GetAttribute("RotateX")), float.Parse(copy.GetAttribute("RotateY")),
                    float.Parse(copy.GetAttribute("RotateZ")), float.Parse(copy.GetAttribute("RotateW")));
            }
            obj.name = (index++).ToString("0000");
        }
    }

    /// <summary>Prefab name, then bool start-hidden, sbyte event count and int16 indices.</summary>
    public void SerializeStream(BinaryWriter writer)
    {
        writer.Write(strPrefabName);
        ME_EventUsed eventUsed = GetComponent<ME_EventUsed>();
        writer.Write(eventUsed && eventUsed.isStartHide);
        int count = eventUsed ? eventUsed.listEvent.Count : 0;
        writer.Write((sbyte)count);
        for (int i = 0; i < count; i++)
        {
            writer.Write((short)eventUsed.listEvent[i].iIndex);
        }
    }
}
