using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using dradevan.Event;

/// <summary>
/// 关卡编辑器: the events an item (or copy group) is bound to, by index, and whether it starts
/// hidden. Saved as attributes only, so the item's child elements stay as they are.
/// </summary>
public class ME_EventUsed : MonoBehaviour
{
    public bool isStartHide;
    public List<EventNodeData> listEvent = new List<EventNodeData>();

    public void Serialize(XmlDocument doc, XmlElement root)
    {
        root.SetAttribute("StartHide", isStartHide.ToString());
        string[] arrIndex = new string[listEvent.Count];
        for (int i = 0; i < listEvent.Count; i++)
        {
            arrIndex[i] = listEvent[i].iIndex.ToString();
        }
        root.SetAttribute("Events", string.Join(",", arrIndex));
    }

    public void Deserialize(XmlElement root)
    {
        listEvent.Clear();
        isStartHide = root.HasAttribute("StartHide") && bool.Parse(root.GetAttribute("StartHide"));
        foreach (string str in root.GetAttribute("Events").Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries))
        {
            EventNodeData data = new EventNodeData();
            data.iIndex = int.Parse(str);
            listEvent.Add(data);
        }
    }
}
