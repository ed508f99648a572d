/*
 * Holds the settings for a boss road as Unity inspector fields, keeps them inside fixed ranges
 * every frame, and round-trips them as attributes on the map's XML root element. MapEditorManager
 * resets them on a new map, reads them on load, writes them on save, and copies them into the
 * binary stream only for random Boss roads.
 */
using System;
using System.Xml;
using UnityEngine;
public class ME_BossInfo : MonoBehaviour
{
    public int iNextRoadLength = 1;
    public string strJiangLiRoadName = string.Empty;
    public int iPlayerSpeed = 20;
    public byte bMinLevel = 1;
    public byte bMaxLevel = 2;
    public string strNextBossRoadName = string.Empty;
    void Start()
    {

    }

    void Update()
    {
        // These clamps run every frame, so inspector edits are pulled back into range; 127 keeps
        // the level bytes positive when the stream writer casts them to sbyte, and speed 1 to 30
        // fits that cast too.
        iPlayerSpeed = Mathf.Clamp(iPlayerSpeed, 1, 30);
        iNextRoadLength = Mathf.Clamp(iNextRoadLength, 1, Int32.MaxValue);
        bMinLevel = (byte)Mathf.Clamp(bMinLevel, 1, 127);
        bMaxLevel = (byte)Mathf.Clamp(bMaxLevel, 1, 127);
    }

    /// <summary>
    /// Restores the same defaults as the field initialisers; the manager calls it when a map is
    /// cleared.
    /// </summary>
    public void Reset()
    {
        iNextRoadLength = 1;
        strJiangLiRoadName = string.Empty;
        iPlayerSpeed = 20;
        bMinLevel = 1;
        bMaxLevel = 2;
        strNextBossRoadName = string.Empty;
    }
    public void Serialize(XmlDocument doc, XmlElement root)
    {
        XmlAttribute attrib = doc.CreateAttribute("iNextRoadLength");
        attrib.Value = iNextRoadLength.ToString();
        root.Attributes.Append(attrib);

        attrib = doc.CreateAttribute("strJiangLiRoadName");
        attrib.Value = strJiangLiRoadName;
        root.Attributes.Append(attrib);

        attrib = doc.CreateAttribute("iPlayerSpeed");
        attrib.Value = iPlayerSpeed.ToString();
        root.Attributes.Append(attrib);

        attrib = doc.CreateAttribute("bMinLevel");
        attrib.Value = bMinLevel.ToString();
        root.Attributes.Append(attrib);

        attrib = doc.CreateAttribute("bMaxLevel");
        attrib.Value = bMaxLevel.ToString();
        root.Attributes.Append(attrib);

        attrib = doc.CreateAttribute("strNextBossRoadName");
        attrib.Value = strNextBossRoadName;
        root.Attributes.Append(attrib);
    }
    public void Deserialize(XmlElement root)
    {
        // A missing iNextRoadLength means the file has no boss data, so the current values (the
        // defaults after a clear) are kept; once it is present, the other numbers must parse or
        // the call throws to Load's handler.
        if(!root.HasAttribute("iNextRoadLength"))
        {
            return;
        }
        iNextRoadLength = int.Parse(root.GetAttribute("iNextRoadLength"));
        strJiangLiRoadName = root.GetAttribute("strJiangLiRoadName");
        iPlayerSpeed = int.Parse(root.GetAttribute("iPlayerSpeed"));
        bMinLevel = byte.Parse(root.GetAttribute("bMinLevel"));
        bMaxLevel = byte.Parse(root.GetAttribute("bMaxLevel"));
        strNextBossRoadName = root.GetAttribute("strNextBossRoadName");
    }
}
