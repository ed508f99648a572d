/*
 * Saves and loads the level editor's event list. Serialize and Deserialize map it to and from XML
 * elements, and SerializeStream writes the same data as compact binary. Each event keeps its
 * index, its repeat flag and its ordered conditions and actions, each of which has a type and two
 * string parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using dradevan.Event;

/// <summary>
/// 关卡编辑器的事件列表: saved as an EventRoot element in the XML and as the event block of the
/// stream, which dradevan.Item.ItemGroupData reads back in the same order.
/// </summary>
public class ME_EventManager : MonoBehaviour
{
    public List<EventNodeData> listEvent = new List<EventNodeData>();

    public void Clear()
    {
        listEvent.Clear();
    }

    public void Serialize(XmlDocument doc, XmlElement root)
    {
        XmlElement eventRoot = doc.CreateElement("EventRoot");
        foreach (EventNodeData data in listEvent)
        {
            XmlElement element = doc.CreateElement("Event");
            element.SetAttribute("Index", data.iIndex.ToString());
            // bool.ToString writes True or False, which bool.Parse in Deserialize reads back.
            element.SetAttribute("Repeat", data.isRepeat.ToString());
            // A null list writes no child elements; after loading it becomes an empty list, not
            // null.
            if (data.listCondition != null)
            {
                foreach (ConditionNodeData con in data.listCondition)
                {
                    element.AppendChild(CreateNode(doc, "Condition", con.conditionType.ToString(), con.strParam1, con.strParam2));
                }
            }
            if (data.listAction != null)
            {
                foreach (ActionNodeData action in data.listAction)
                {
                    element.AppendChild(CreateNode(doc, "Action", action.actionType.ToString(), action.strParam1, action.strParam2));
                }
            }
            eventRoot.AppendChild(element);
        }
        root.AppendChild(eventRoot);
    }

    static XmlElement CreateNode(XmlDocument doc, string name, string type, string param1, string param2)
    {
        XmlElement element = doc.CreateElement(name);
        element.SetAttribute("Type", type);
        // Null parameters are saved as empty strings, so they load back as empty strings.
        element.SetAttribute("Param1", param1 ?? string.Empty);
        element.SetAttribute("Param2", param2 ?? string.Empty);
        return element;
    }

    public void Deserialize(XmlElement eventRoot)
    {
        // The list is cleared before parsing, so a malformed attribute that makes a Parse call
        // throw leaves only the events read so far.
        listEvent.Clear();
        foreach (XmlElement element in eventRoot.SelectNodes("Event"))
        {
            EventNodeData data = new EventNodeData();
            // Index and Repeat must be present, since a missing attribute reads as an empty string
            // and int.Parse or bool.Parse then throws.
            data.iIndex = int.Parse(element.GetAttribute("Index"));
            data.isRepeat = bool.Parse(element.GetAttribute("Repeat"));
            data.listCondition = new List<ConditionNodeData>();
            data.listAction = new List<ActionNodeData>();
            foreach (XmlElement node in element.SelectNodes("Condition"))
            {
                ConditionNodeData con = new ConditionNodeData();
                // Types are stored by enum name, so renaming an enum member makes older files fail
                // to parse.
                con.conditionType = (Enum_ConditionType)Enum.Parse(typeof(Enum_ConditionType), node.GetAttribute("Type"));
                con.strParam1 = node.GetAttribute("Param1");
                con.strParam2 = node.GetAttribute("Param2");
                data.listCondition.Add(con);
            }
            foreach (XmlElement node in element.SelectNodes("Action"))
            {
                ActionNodeData action = new ActionNodeData();
                action.actionType = (Enum_ActionType)Enum.Parse(typeof(Enum_ActionType), node.GetAttribute("Type"));
                action.strParam1 = node.GetAttribute("Param1");
                action.strParam2 = node.GetAttribute("Param2");
                data.listAction.Add(action);
            }
            listEvent.Add(data);
        }
    }

    /// <summary>
    /// int16 count, then per event: int16 index, bool repeat, sbyte condition count and each
    /// (byte type, string, string), sbyte action count and each (byte type, string, string).
    /// </summary>
    public void SerializeStream(BinaryWriter writer)
    {
        // Example: one event with index 3, repeat true, one condition and no actions writes short
        // 3, true, sbyte 1, the condition's type byte and two strings, then sbyte 0.
        writer.Write((short)listEvent.Count);
        foreach (EventNodeData data in listEvent)
        {
            writer.Write((short)data.iIndex);
            writer.Write(data.isRepeat);
            int count = data.listCondition == null ? 0 : data.listCondition.Count;
            // Counts are written as sbyte and types as byte, so up to 127 entries and enum values
            // up to 255 fit.
            writer.Write((sbyte)count);
            for (int i = 0; i < count; i++)
            {
                writer.Write((byte)data.listCondition[i].conditionType);
                // BinaryWriter writes each string with a length prefix, so an empty parameter
                // still takes one byte.
                writer.Write(data.listCondition[i].strParam1 ?? string.Empty);
                writer.Write(data.listCondition[i].strParam2 ?? string.Empty);
            }
            count = data.listAction == null ? 0 : data.listAction.Count;
            writer.Write((sbyte)count);
            for (int i = 0; i < count; i++)
            {
                writer.Write((byte)data.listAction[i].actionType);
                writer.Write(data.listAction[i].strParam1 ?? string.Empty);
                writer.Write(data.listAction[i].strParam2 ?? string.Empty);
            }
        }
    }
}
