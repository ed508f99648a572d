/*
 * Drives a map editor scene: it places item prefabs under a model list, sizes the ground to a
 * chosen length, and saves or loads maps. Save writes an XML file under the project assets and
 * then a binary stream file under streaming assets. Scene info, boss info, items, copy groups and
 * events are each written by their own components. Load clears the scene, then rebuilds it from
 * the XML file through the same components. Overwrite and new go through a message box, and its
 * confirm callback does the work.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using dradevan.Item;
using System.Xml;
using dradevan.Data;
using System.IO;
public class MapEditorManager : MonoBehaviour
{
    /// <summary>
    /// Written as text into the XML Version attribute and at the head of the binary stream; Load
    /// passes the file's value on to copy-group deserialization.
    /// </summary>
    public const float fVersion = 1.07f;
    /// <summary>
    /// World length of one ground group; map lengths are multiples of it, so 56 is one group and
    /// 168 is three.
    /// </summary>
    private const int iBaseLength = 56;
    private const int iMapLengthStep = 10;

    public GameObject objFile;
    public GameObject objCameraTool;
    public GameObject objSetLength;
    public GameObject objGroundList;
    public UILabel labelLength;
    public UIInput inputFileName;
    public UIInput inputBeiZhu;
    public ME_MessageBox messageBox;
    public UISlider sliderLength;
    public GameObject objModelList;
    public UILabel labelCurrentFile;
    public ME_EventManager scriptEventManager;
    public Transform transGround;
    /// <summary>
    /// Index n is the toggle for n + 1 ground groups, matching the index arithmetic in
    /// ShowSetLength.
    /// </summary>
    public List<UIToggle> listMapLength = new List<UIToggle>();

    public ME_Info scriptInfo;
    public ME_BossInfo scriptBossInfo;
    /// <summary>
    /// Current map length in world units, starting at one ground group; saved as MapLength and
    /// written to the stream as a 16-bit value.
    /// </summary>
    private int iMapLength = 56;

    void Start()
    {
        if (objSetLength)
        {
        }
        if (objFile)
        {
            objFile.SetActive(false);
        }
        dradevan.Tools.ConstValue.isEditorModel = true;
    }

    /// <summary>
    /// Instantiates a prefab into the model list and gives it the editor components the save code
    /// looks for. An object with an ItemNode is moved to x and z zero, with its bottom point
    /// resting on the ground: with the ground at y 0, the node at y 2 and its bottom point at y
    /// 1.5, the offset is 0.5 and the item lands at y 0.5.
    /// </summary>
    public void AddItem(GameObject objItem)
    {
        GameObject objNew = Instantiate(objItem) as GameObject;
        objNew.transform.parent = objModelList.transform;
        objNew.transform.localScale = Vector3.one;
        GameObject objGroup = null;
        ItemNode node = objNew.GetComponent<ItemNode>();
        if (node)
        {
            Vector3 vBottomPoint = node.transBottomPoint.position;
            Vector3 disPoint = node.transform.position - vBottomPoint;
            Vector3 vPos = Vector3.zero;
            vPos.y = transGround.position.y + disPoint.y;
            objNew.transform.position = vPos;

            string classString = node.type.ToString();
            switch (node.type)
            {
                // Coins and enemies are wrapped in a new group that owns ME_ItemNodeUsed and
                // ME_ItemCopyTools; the original becomes child "0000". The group is named from the
                // shared counter, which then advances so the next group gets a new number.
                case Enum_ItemType.JinBi:
                    objGroup = new GameObject();
                    objGroup.transform.parent = objModelList.transform;
                    objGroup.transform.position = Vector3.zero;
                    objGroup.transform.localScale = Vector3.one;
                    objNew.transform.parent = objGroup.transform;
                    objNew.name = "0000";
                    objGroup.AddComponent<ME_ItemNodeUsed>();
                    ME_ItemCopyTools copyTool = objGroup.AddComponent<ME_ItemCopyTools>();
                    copyTool.Set(transGround, objItem);
                    objGroup.name = "MoneyList" + ME_ItemNodeUsed.iIndex;
                    ME_ItemNodeUsed.iIndex++;
                    break;
                case Enum_ItemType.Enemy:
                    objGroup = new GameObject();
                    objGroup.transform.parent = objModelList.transform;
                    objGroup.transform.position = Vector3.zero;
                    objGroup.transform.localScale = Vector3.one;
                    objNew.transform.parent = objGroup.transform;
                    objNew.name = "0000";
                    objGroup.AddComponent<ME_ItemNodeUsed>();
                    ME_ItemCopyTools enemyCopyTool = objGroup.AddComponent<ME_ItemCopyTools>();
                    enemyCopyTool.Set(transGround, objItem);

                    objGroup.name = "EnemyList" + ME_ItemNodeUsed.iIndex;
                    ME_ItemNodeUsed.iIndex++;

                    break;
                // Colliders keep the component on the item itself and take the counter value in
                // their name without advancing it.
                case Enum_ItemType.Collider:
                    ME_ItemNodeUsed colliderNode = objNew.AddComponent<ME_ItemNodeUsed>();
                    colliderNode.SetPrefabName(objItem.name);
                    objNew.name = "Collider" + ME_ItemNodeUsed.iIndex;
                    break;
                default:
                    ME_ItemNodeUsed itemUsed = objNew.AddComponent<ME_ItemNodeUsed>();
                    itemUsed.SetPrefabName(objItem.name);
                    break;
            }
        }
        // The event component goes on the group when one was made and on the item otherwise, so
        // every added object gets one, even one without an ItemNode.
        ME_EventUsed itemEventUsed = null;
        if (objGroup)
        {
            itemEventUsed = objGroup.AddComponent<ME_EventUsed>();
        }
        else
        {
            itemEventUsed = objNew.AddComponent<ME_EventUsed>();
        }
    }

    public void CloseFile()
    {
        if (objFile)
        {
            objFile.SetActive(false);
        }
    }
    public void OpenFile()
    {
        if (objFile)
        {
            objFile.SetActive(true);
        }
    }
    /// <summary>
    /// Syncs the toggles with the current length: 112 gives 112 / 56 - 1 = 1, the second toggle; a
    /// length that is not a multiple of 56 rounds down.
    /// </summary>
    public void ShowSetLength()
    {
        if (objSetLength)
        {
            objSetLength.SetActive(true);
            int iToggleIndex = iMapLength / iBaseLength - 1;
            listMapLength[iToggleIndex].value = true;
        }
    }

    public void HideSetLength()
    {
        if (objSetLength)
        {
            objSetLength.SetActive(false);
        }
    }

    /// <summary>
    /// Mirrors the sender's UIToggle state onto the camera tool; a sender without a UIToggle
    /// changes nothing.
    /// </summary>
    public void ShowCameraTool(GameObject obj)
    {
        if (!objCameraTool)
        {
            return;
        }
        UIToggle toggle = obj.GetComponent<UIToggle>();
        if (toggle)
        {
            objCameraTool.SetActive(toggle.value);
        }
    }

    /// <summary>
    /// Takes a label like "168米", strips the 米 suffix and parses the number; integer division by 56
    /// gives 3, so children "000" to "002" are shown and the rest are hidden. The local iMapLength
    /// hides the field until the last line stores it, and nothing changes when objGroundList is
    /// unset.
    /// </summary>
    public void SetGroundLength(string length)
    {
        if (objGroundList)
        {
            length = length.Replace("米", string.Empty);
            int iMapLength = int.Parse(length);
            int iMapMultiple = iMapLength / iBaseLength;

            int iGroupCount = objGroundList.transform.childCount;
            for (int i = 0; i < iGroupCount; ++i)
            {
                Transform transGroup = objGroundList.transform.FindChild(i.ToString("000"));
                if (transGroup)
                {
                    transGroup.gameObject.SetActive((i < iMapMultiple));
                }
            }
            this.iMapLength = iMapLength;
        }
    }

    /// <summary>
    /// Routes through SetGroundLength by adding the suffix back, so the ground groups and the field
    /// are updated the same way as from the UI.
    /// </summary>
    void SetMapLength(int length)
    {
        iMapLength = length;
        SetGroundLength(iMapLength + "米");
    }

    /// <summary>
    /// Builds a path relative to the project. When isRandom is true, "Random_" is prefixed unless
    /// the name already contains it anywhere, so "Level1" becomes Random_Level1.xml in the DiWuData
    /// folder.
    /// </summary>
    string GetXMLPath(bool isRandom)
    {
        string baseFileName = inputFileName.value;
        if (isRandom)
        {
            int index = baseFileName.IndexOf("Random_");
            if (index == -1)
            {
                baseFileName = "Random_" + baseFileName;
            }
        }
        string pathInAsset = "Assets/MapEditor/Data/DiWuData/";
        string fileName = baseFileName + ".xml";
        string path = pathInAsset + fileName;
        return path;
    }
    /// <summary>
    /// Rejects an empty name and asks before overwriting an existing file; SaveConfirm does the
    /// writing, either directly or as the Yes callback.
    /// </summary>
    public void Save()
    {
        if (string.IsNullOrEmpty(inputFileName.value))
        {
            messageBox.Show(ME_MessageBox.ButtonType.OK, "文件名不能为空", null);
            return;
        }
        string path = GetXMLPath(scriptInfo.isRandom);
        if (File.Exists(path))
        {
            messageBox.Show(ME_MessageBox.ButtonType.YesNo, "文件已经存在,是否覆盖？", new ME_MessageBox.Confirm(SaveConfirm));
        }
        else
        {
            SaveConfirm();
        }
    }
    /// <summary>
    /// Root carries the header attributes, and ME_Info and ME_BossInfo then add their own
    /// attributes to it. One Item element follows for each top-level child of the model list, then
    /// the event manager's data.
    /// </summary>
    void SaveConfirm()
    {
        try
        {
            string path = GetXMLPath(scriptInfo.isRandom);
            XmlDocument xmlDoc = new XmlDocument();
            XmlElement rootElement = xmlDoc.CreateElement("Root");
            XmlAttribute attrib = xmlDoc.CreateAttribute("SaveTime");
            attrib.Value = DateTime.Now.ToString();
            rootElement.Attributes.Append(attrib);
            attrib = xmlDoc.CreateAttribute("Version");
            attrib.Value = fVersion.ToString();
            rootElement.Attributes.Append(attrib);
            attrib = xmlDoc.CreateAttribute("FileName");
            attrib.Value = inputFileName.value;
            rootElement.Attributes.Append(attrib);

            attrib = xmlDoc.CreateAttribute("MapLength");
            attrib.Value = iMapLength.ToString();
            rootElement.Attributes.Append(attrib);

            // Storing the name counter lets Load restore it, so groups added after a reload do not
            // reuse an existing number.
            attrib = xmlDoc.CreateAttribute("MaxIndex");
            attrib.Value = ME_ItemNodeUsed.iIndex.ToString();
            rootElement.Attributes.Append(attrib);

            attrib = xmlDoc.CreateAttribute("GroundY");
            attrib.Value = transGround.position.y.ToString();
            rootElement.Attributes.Append(attrib);

            attrib = xmlDoc.CreateAttribute("GroundZ");
            attrib.Value = transGround.position.z.ToString();
            rootElement.Attributes.Append(attrib);

            attrib = xmlDoc.CreateAttribute("BeiZhu");
            attrib.Value = inputBeiZhu.value;
            rootElement.Attributes.Append(attrib);

            scriptInfo.Serialize(xmlDoc, rootElement);
            scriptBossInfo.Serialize(xmlDoc, rootElement);
            xmlDoc.AppendChild(rootElement);

            // serialize model
            int iModelCount = objModelList.transform.childCount;
            for (int i = 0; i < iModelCount; ++i)
            {
                // Only direct children get Item elements; an item inside a copy group is left to
                // what the group's components write.
                Transform transItem = objModelList.transform.GetChild(i);
                XmlElement xmlItem = xmlDoc.CreateElement("Item");
                attrib = xmlDoc.CreateAttribute("ObjName");
                attrib.Value = transItem.name;
                xmlItem.Attributes.Append(attrib);


                ME_ItemNodeUsed used = transItem.GetComponent<ME_ItemNodeUsed>();
                if (used)
                {
                    used.Serialize(xmlDoc, xmlItem);
                }
                ME_ItemCopyTools copyTools = transItem.GetComponent<ME_ItemCopyTools>();
                if (copyTools)
                {
                    copyTools.Serialize(xmlDoc, xmlItem);
                }
                rootElement.AppendChild(xmlItem);
            }

            scriptEventManager.Serialize(xmlDoc, rootElement);

            // The binary stream and the success message come only after the XML file is written;
            // any exception along the way is logged and the message is not shown.
            xmlDoc.Save(path);
            SetCurrentFile();
            SaveStream();
            messageBox.Show(ME_MessageBox.ButtonType.OK, "保存成功", null);
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// Same naming rule as GetXMLPath, but with the .btb extension in the StreamDiWu folder of
    /// streaming assets.
    /// </summary>
    string GetStreamPath(bool isRandom)
    {
        string baseFileName = inputFileName.value;
        if (isRandom)
        {
            int index = baseFileName.IndexOf("Random_");
            if (index == -1)
            {
                baseFileName = "Random_" + baseFileName;
            }
        }
        string fileName = baseFileName + ".btb";
        string dir = System.IO.Path.Combine(Application.streamingAssetsPath, "StreamDiWu");
        string path = System.IO.Path.Combine(dir, fileName);
        return path;
    }
    /// <summary>
    /// Passes SaveStreamDelegate to DataWriter as the callback that writes the stream body.
    /// </summary>
    void SaveStream()
    {
        string path = GetStreamPath(scriptInfo.isRandom);
        DataWriter.Save(path, SaveStreamDelegate);
    }
    /// <summary>
    /// The reader must take fields in exactly this order and with these widths. Copy groups get
    /// sequential indices in child order and their members record that index; every item is then
    /// sorted by world z, ascending.
    /// </summary>
    void SaveStreamDelegate(BinaryWriter writer)
    {
        List<ME_ItemCopyTools> listItemCopyTool = new List<ME_ItemCopyTools>();
        List<ItemNode> listItemNode = new List<ItemNode>();
        int iObjCount = objModelList.transform.childCount;
        int iChildObjCount = 0;
        int index = 0;
        Transform transModel = null;
        Transform transNode = null;
        ME_ItemCopyTools copyTool = null;
        ItemNode itemNode = null;
        int iGroupIndex = 0;
        ME_ItemNodeUsed nodeUsedScript = null;
        // A top-level child with ME_ItemCopyTools is a group, and its children are collected; any
        // other child is collected itself.
        for (int i = 0; i < iObjCount; ++i)
        {
            transModel = objModelList.transform.GetChild(i);
            copyTool = transModel.GetComponent<ME_ItemCopyTools>();
            if (copyTool)
            {
                copyTool.iGroupIndex = iGroupIndex++;
                listItemCopyTool.Add(copyTool);
                iChildObjCount = transModel.childCount;
                for (int j = 0; j < iChildObjCount; ++j)
                {
                    transNode = transModel.GetChild(j); 
                    itemNode = transNode.GetComponent<ItemNode>();
                    itemNode.iParentGroupIndex = copyTool.iGroupIndex;
                    listItemNode.Add(itemNode);
                }
            }
            else
            {
                itemNode = transModel.GetComponent<ItemNode>();
                listItemNode.Add(itemNode);
            }
        }
        // OrderBy is a stable sort, so items at equal z keep their collection order.
        var query = from node in listItemNode
                    orderby node.transform.position.z
                    select node;
        listItemNode = query.ToList();
        writer.Write(fVersion.ToString());
        // The optional blocks follow: level, road type and group name only for random maps, and
        // the six boss fields only when that random road type is Boss.
        writer.Write((short)iMapLength);
        writer.Write(scriptInfo.roadEnvironment.ToString());
        writer.Write(scriptInfo.isRandom);
        if (scriptInfo.isRandom)
        {
            writer.Write((sbyte)scriptInfo.level);
            writer.Write(scriptInfo.roadType.ToString());
            writer.Write(scriptInfo.roadGroupName.ToString());
            if(scriptInfo.roadType == dradevan.Road.Enum_RoadTypeOfRandom.Boss)
            {
                writer.Write((sbyte)scriptBossInfo.iNextRoadLength);
                writer.Write(scriptBossInfo.strJiangLiRoadName);
                writer.Write((sbyte)scriptBossInfo.iPlayerSpeed);
                writer.Write((sbyte)scriptBossInfo.bMinLevel);
                writer.Write((sbyte)scriptBossInfo.bMaxLevel);
                writer.Write(scriptBossInfo.strNextBossRoadName);
            }
            
        } 

        scriptEventManager.SerializeStream(writer);

        // serialize ItemCopy
        writer.Write((short)listItemCopyTool.Count);
        // Each block is a 16-bit count followed by its entries: copy groups here, then items.
        for(int i = 0; i < listItemCopyTool.Count; ++i)
        {
            listItemCopyTool[i].SerializeStream(writer);
        }

        // serialize item
        writer.Write((short)listItemNode.Count);
        for (int i = 0; i < listItemNode.Count; ++i)
        {
            // Items carrying ME_ItemNodeUsed write false, then their own data. Others, such as the
            // "0000" children inside groups, write true, an enemy flag with the prefab name and
            // two byte-sized enemy settings, then the parent group index, the world position and
            // the local rotation as x, y, z, w.
            nodeUsedScript = listItemNode[i].transform.GetComponent<ME_ItemNodeUsed>();
            if (nodeUsedScript)
            {
                writer.Write(false);
                nodeUsedScript.SerializeStream(writer);
            }
            else
            {
                writer.Write(true);
                bool isEnemy = (listItemNode[i].type == Enum_ItemType.Enemy);
                writer.Write(isEnemy);
                if (isEnemy)
                {
                    writer.Write(listItemNode[i].strPrefabName);
                    writer.Write((byte)listItemNode[i].enemyShowCondition);
                    writer.Write((byte)listItemNode[i].iEnemyJumpOutDistance);
                }
                writer.Write((short)listItemNode[i].iParentGroupIndex);
                writer.Write(listItemNode[i].transform.position.x);
                writer.Write(listItemNode[i].transform.position.y);
                writer.Write(listItemNode[i].transform.position.z);
                writer.Write(listItemNode[i].transform.localRotation.x);
                writer.Write(listItemNode[i].transform.localRotation.y);
                writer.Write(listItemNode[i].transform.localRotation.z);
                writer.Write(listItemNode[i].transform.localRotation.w);
            }
        }
    }

    /// <summary>
    /// Only the non-random path is checked, so a random map loads when the typed name already
    /// includes "Random_". The scene is cleared before parsing, so an exception after that is
    /// logged and leaves whatever had been rebuilt.
    /// </summary>
    public void Load()
    {
        if (string.IsNullOrEmpty(inputFileName.value))
        {
            messageBox.Show(ME_MessageBox.ButtonType.OK, "文件名不能为空", null);
            return;
        }
        string path = GetXMLPath(false);
        if (!File.Exists(path))
        {
            messageBox.Show(ME_MessageBox.ButtonType.OK, "文件不存在", null);
            return;
        }

        NewConfirm();
        try
        {
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver stops the document from fetching external DTDs or entities while it
            // loads.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(path);// 加载管卡文件
            XmlElement rootElement = xmlDoc.SelectSingleNode("Root") as XmlElement;
            // This is the file's own version, which hides the constant and is passed on to
            // copy-group deserialization.
            float fVersion = float.Parse(rootElement.GetAttribute("Version"));

            scriptInfo.Deserialize(rootElement);
            scriptBossInfo.Deserialize(rootElement);
            // Events are optional; a file without an EventRoot element loads with the cleared
            // event set.
            XmlElement eventRootElement = rootElement.SelectSingleNode("EventRoot") as XmlElement;
            if (eventRootElement != null)
            {
                scriptEventManager.Deserialize(eventRootElement);
            }
            iMapLength = int.Parse(rootElement.GetAttribute("MapLength"));
            SetMapLength(iMapLength);

            ME_ItemNodeUsed.iIndex = int.Parse(rootElement.GetAttribute("MaxIndex"));

            inputBeiZhu.value = rootElement.GetAttribute("BeiZhu");

            XmlNodeList listNodes = rootElement.SelectNodes("Item");
            for (int i = 0; i < listNodes.Count; ++i)
            {
                XmlElement xmlElement = listNodes[i] as XmlElement;
                GameObject objNew = ME_ItemNodeUsed.Deserialize(xmlElement, objModelList);
                // ME_ItemNodeUsed.Deserialize builds the object. When the Item's first child node
                // is Node, the object is a copy group and gets a fresh ME_ItemCopyTools filled
                // from that element.
                if (xmlElement.ChildNodes.Count > 0 && objNew && xmlElement.ChildNodes[0].Name.Equals("Node"))
                {
                    string xmlNodeName = xmlElement.ChildNodes[0].Name;
                    XmlElement nodeElement = xmlElement.SelectSingleNode("Node") as XmlElement;
                    ME_ItemCopyTools copyTools = objNew.AddComponent<ME_ItemCopyTools>();
                    copyTools.Deserialize(nodeElement, fVersion, transGround);
                }
            }
            SetCurrentFile();
            messageBox.Show(ME_MessageBox.ButtonType.OK, "读取成功", null);
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
        }
    }
    /// <summary>
    /// Asks only when the model list has children; with an empty scene it does nothing.
    /// </summary>
    public void New()
    {
        if (objModelList.transform.childCount > 0)
        {
            messageBox.Show(ME_MessageBox.ButtonType.YesNo, "是否新建？", new ME_MessageBox.Confirm(NewConfirm));
        }
    }
    /// <summary>
    /// Children are destroyed from the last index down because DestroyImmediate detaches each one
    /// at once, so counting up would shift the indices and skip every other child.
    /// </summary>
    public void NewConfirm()
    {
        for (int i = objModelList.transform.childCount - 1; i >= 0; --i)
        {
            Transform transModel = objModelList.transform.GetChild(i);
            DestroyImmediate(transModel.gameObject);
        }
        scriptEventManager.Clear();
        scriptBossInfo.Reset();
        scriptInfo.Reset();
    }


    /// <summary>
    /// Shows the typed name plus .xml, without any Random_ prefix the saved file may carry.
    /// </summary>
    void SetCurrentFile()
    {
        if (labelCurrentFile)
        {
            labelCurrentFile.text = inputFileName.value + ".xml";
        }
    }
}
