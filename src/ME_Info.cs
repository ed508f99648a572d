/*
 * Holds the road settings of the edited group, writes them as five attributes on the group's root
 * element and reads them back in Deserialize.
 */
using System;
using System.Xml;
using UnityEngine;
using dradevan.Road;

/// <summary>
/// 关卡编辑器: the road settings of the group being edited, saved as root attributes.
/// </summary>
public class ME_Info : MonoBehaviour
{
    public Enum_RoadEnvironment roadEnvironment = Enum_RoadEnvironment.City;
    public bool isRandom;
    public int level = 1;
    public Enum_RoadTypeOfRandom roadType = Enum_RoadTypeOfRandom.Base;
    public Enum_RoadGroupName roadGroupName = Enum_RoadGroupName.City01;

    /// <summary>
    /// These defaults match the field initializers, so Reset gives the same state as a new
    /// component.
    /// </summary>
    public void Reset()
    {
        roadEnvironment = Enum_RoadEnvironment.City;
        isRandom = false;
        level = 1;
        roadType = Enum_RoadTypeOfRandom.Base;
        roadGroupName = Enum_RoadGroupName.City01;
    }

    public void Serialize(XmlDocument doc, XmlElement root)
    {
        // Enums are saved by name, so Deserialize's Enum.Parse needs the same member names to read
        // a file back.
        root.SetAttribute("RoadEnvironment", roadEnvironment.ToString());
        root.SetAttribute("IsRandom", isRandom.ToString());
        root.SetAttribute("Level", level.ToString());
        root.SetAttribute("RoadType", roadType.ToString());
        root.SetAttribute("RoadGroupName", roadGroupName.ToString());
    }

    /// <summary>Files without these attributes keep the current values.</summary>
    public void Deserialize(XmlElement root)
    {
        // Only RoadEnvironment is checked. Once it is present the other four must be too, since a
        // missing one reads as an empty string and its Parse call throws.
        if (!root.HasAttribute("RoadEnvironment"))
        {
            return;
        }
        roadEnvironment = (Enum_RoadEnvironment)Enum.Parse(typeof(Enum_RoadEnvironment), root.GetAttribute("RoadEnvironment"));
        isRandom = bool.Parse(root.GetAttribute("IsRandom"));
        level = int.Parse(root.GetAttribute("Level"));
        roadType = (Enum_RoadTypeOfRandom)Enum.Parse(typeof(Enum_RoadTypeOfRandom), root.GetAttribute("RoadType"));
        roadGroupName = (Enum_RoadGroupName)Enum.Parse(typeof(Enum_RoadGroupName), root.GetAttribute("RoadGroupName"));
    }
}
