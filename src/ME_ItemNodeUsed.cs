/// <summary>
/// class: 关卡编辑器里的道具节点，带有critsector碰撞范围识别，只有碰撞范围内的目标才能触发道具，道具按触发单位分为，玩家、怪物、怪物子弹、玩家子弹
/// </summary>
using UnityEngine;
using System.Xml;
using System.IO;
using dradevan.Item;

/// <summary>
/// Editor-side record of one placed level item. Update keeps the item on its lane and refreshes the
/// trigger labels. Serialize and SerializeStream write it out as XML or binary, and the static
/// Deserialize rebuilds a GameObject from the XML form.
/// </summary>
public class ME_ItemNodeUsed : MonoBehaviour
{
    public const string strBaseName = "New Item";

    /// <summary>
    /// Update turns Left, Middle and Right into a local x of -fPaoDaoWidth, 0 and +fPaoDaoWidth.
    /// None leaves x wherever it is.
    /// </summary>
    public enum Enum_Road
    {
        None,
        Left,
        Middle,
        Right
    }

    /// <summary>
    /// Counter shared by every instance and advanced in each Awake, so successive items are named
    /// "New Item0", "New Item1" and so on; nothing in this class resets it.
    /// </summary>
    public static int iIndex = 0;

    /// <summary>
    /// Holds the generated name from Awake until Deserialize overwrites it with the saved Name
    /// attribute, which Serialize writes back out.
    /// </summary>
    public string strName = "";

    /// <summary>
    /// Child named "Triggers" whose own children carry the BoxColliders. It is set only for
    /// Collider-type items, and both serializers read it only in that case.
    /// </summary>
    public GameObject objTrigger;
    /// <summary>
    /// Its integer value indexes both label arrays in Update, so the arrays must keep the enum's
    /// order.
    /// </summary>
    public Enum_ItemTriggerEffectType triggerEffectType = Enum_ItemTriggerEffectType.None;
    /// <summary>
    /// The number whose meaning is given by the matching arrTriggerIndexType label, such as a Boss
    /// ID or a dialog ID.
    /// </summary>
    public int iTriggerEffectIndex = 0;

    public Enum_Road road = Enum_Road.None;

    /// <summary>
    /// Changed only through SetPrefabName so isMoveableItem stays in step; Deserialize uses it to
    /// look up the prefab to instantiate.
    /// </summary>
    string strPrefabName = "";
    /// <summary>
    /// Copied from the ItemNode in Start; Collider is the value that adds trigger data to both
    /// serialized forms.
    /// </summary>
    [HideInInspector]
    public Enum_ItemType type = Enum_ItemType.DaoJu;
    public bool isAbleMove = false;
    public float fMoveSpeed = 50;
    [HideInInspector]
    public int iGroupIndex = 0;

    [HideInInspector]
    public bool isMoveableItem = false;

    float fPaoDaoWidth = 2.6667f;//奔跑道具的左右摆的距离

    public string strTriggerType = string.Empty;
    public string strTriggerIndexType = string.Empty;
    /// <summary>
    /// Display names, one per trigger effect, read by the effect's integer value. Both arrays have
    /// 14 entries and must stay the same length and order as each other and the enum.
    /// </summary>
    public static string[] arrTriggerType = { 
                                             "无",
                                             "摄像机停止",//cameraStop 
                                             "显示胜利界面",//cameraOver 
                                             "触发BOSS模式",//bossMode 
                                             "条件触发器",//triggerEvent 

                                             "退出幻境",//quitScene6 
                                             "教学基础操作",//
                                             "教学结束开启操作",//
                                             "增加怒气",//
                                             "显示对话",//showDialog 
                                             "完成教学",//completeTeach

                                             "设置TimeScale",//setTimeScale Maker_SetTimeScale 
                                             "暂停游戏",//pauseGame Maker_PauseGame
                                             "显示弹幕" //showBulletText Maker_ShowBulletText
                                         };
    /// <summary>
    /// Tells the editor what iTriggerEffectIndex means for each effect. For example, the fourth
    /// entry pairs "Boss ID" with the boss-mode effect.
    /// </summary>
    static string[] arrTriggerIndexType = { 
                                             "无",
                                             "无",//cameraStop 
                                             "无",//cameraOver 
                                             "Boss ID",//bossMode 
                                             "触发器ID",//triggerEvent 

                                             "无",//退出幻境
                                             "动作ID",//教学基础操作
                                             "无",//教学结束开启操作
                                             "怒气增加量",//增加怒气
                                             "对话ID",//showDialog 
                                             "无",//completeTeach

                                             "TimeScale值(100倍)",//setTimeScale 
                                             "无", //pauseGame
                                             "弹幕ID"}; //showBulletText

    /// <summary>
    /// When AddComponent is called on an active object, Unity runs Awake at once, so Deserialize
    /// still advances iIndex before it replaces strName.
    /// </summary>
    private void Awake()
    {
        name = strBaseName + iIndex;
        strName = name;
        iIndex++;

    }

    // Use this for initialization
    void Start()
    {
        // An ItemNode on this object decides the type. Only Collider items look up their Triggers
        // child, which the serializers need later.
        ItemNode scriptItemNode = GetComponent<ItemNode>();
        
        if (scriptItemNode)
        {
            string strType = scriptItemNode.type.ToString();
            type = scriptItemNode.type;

            switch (type)
            {
                case Enum_ItemType.Collider:
                    {
                        SetTriggerObject();
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Without an ItemNode on this object, the type is read from the first child;
            // a node with no children keeps its current type.
            Transform child = transform.childCount > 0 ? transform.GetChild(0) : null;
            if (child)
            {
                scriptItemNode = child.GetComponent<ItemNode>();
                if (scriptItemNode)
                {
                    string strType = scriptItemNode.type.ToString();
                    type = scriptItemNode.type;
                }
            }
        }
    }

    /// <summary>
    /// Runs every frame, so while road is not None, any edit to local x is undone. For example,
    /// Left pins x to -2.6667 while y and z stay free.
    /// </summary>
    void Update()
    {
        switch (road)
        {
            case Enum_Road.Left:
                SetPosition(-fPaoDaoWidth);
                break;
            case Enum_Road.Middle:
                SetPosition(0);
                break;
            case Enum_Road.Right:
                SetPosition(fPaoDaoWidth);
                break;
            default:
                break;
        }

        // Refreshed each frame so the inspector text follows any change to triggerEffectType.
        strTriggerType = arrTriggerType[(int)triggerEffectType];
        strTriggerIndexType = arrTriggerIndexType[(int)triggerEffectType];
    }

    void SetTriggerObject()
    {
        // Looks up the direct child named "Triggers"; the object must have one.
        objTrigger = transform.FindChild("Triggers").gameObject;
    }


    void SetPosition(float x)
    {
        Vector3 position = transform.localPosition;
        position.x = x;

        transform.localPosition = position;
    }

    public void SetPrefabName(string prefabName)
    {
        strPrefabName = prefabName;
        
        // Any prefab name containing "_Move" marks a moveable item: "Rock_Move01" gives true,
        // "Rock" gives false.
        isMoveableItem = strPrefabName.IndexOf("_Move") == -1 ? false : true;//名字中有_Move代表是可移动道具
    }

    /// <summary>
    /// Writes the box centre and size as six attributes on the given element, which is a per-child
    /// Collider element rather than the item root. The object must carry a BoxCollider, since the
    /// cast is direct.
    /// </summary>
    void SaveCollider(XmlDocument doc, XmlElement root, GameObject obj)
    {
        BoxCollider collider = (BoxCollider)obj.collider;

        XmlAttribute attr = doc.CreateAttribute("ColliderX");
        attr.Value = collider.center.x.ToString();
        root.Attributes.Append(attr);

        attr = doc.CreateAttribute("ColliderY");
        attr.Value = collider.center.y.ToString();
        root.Attributes.Append(attr);

        attr = doc.CreateAttribute("ColliderZ");
        attr.Value = collider.center.z.ToString();
        root.Attributes.Append(attr);

        attr = doc.CreateAttribute("ColliderSizeX");
        attr.Value = collider.size.x.ToString();
        root.Attributes.Append(attr);

        attr = doc.CreateAttribute("ColliderSizeY");
        attr.Value = collider.size.y.ToString();
        root.Attributes.Append(attr);

        attr = doc.CreateAttribute("ColliderSizeZ");
        attr.Value = collider.size.z.ToString();
        root.Attributes.Append(attr);

        
    }

    /// <summary>
    /// Applies only the first &lt;Collider&gt; element, and only to the first child of the trigger
    /// object; Serialize writes one element per child in index order.
    /// </summary>
    void LoadCollider(XmlElement root)
    {
        if (!objTrigger)
            SetTriggerObject();

        Transform child = objTrigger.transform.GetChild(0);
        if (!child)
            return;


        // Matches only direct child elements named Collider.
        XmlNodeList list = root.SelectNodes("Collider");

        if (list.Count >= 1)
        {
            XmlElement element = list[0] as XmlElement;

            Vector3 center = new Vector3();
            Vector3 size = new Vector3();

            center.x = float.Parse(element.GetAttribute("ColliderX"));
            center.y = float.Parse(element.GetAttribute("ColliderY"));
            center.z = float.Parse(element.GetAttribute("ColliderZ"));

            size.x = float.Parse(element.GetAttribute("ColliderSizeX"));
            size.y = float.Parse(element.GetAttribute("ColliderSizeY"));
            size.z = float.Parse(element.GetAttribute("ColliderSizeZ"));

            BoxCollider collider = (BoxCollider)child.collider;
            if (collider != null)
            {
                collider.center = center;
                collider.size = size;
            }

        }
    }

    /// <summary>
    /// Writes the item as attributes on root, then one Collider element per trigger child, then the
    /// event data. Deserialize reads the same attribute names back.
    /// </summary>
    public void Serialize(XmlDocument doc, XmlElement root)
    {
        XmlAttribute attr = doc.CreateAttribute("ClassType");
        attr.Value = "ME_ItemNodeUsed";
        root.Attributes.Append(attr);

        attr = doc.CreateAttribute("Name");
        attr.Value = strName;
        root.Attributes.Append(attr);

        attr = doc.CreateAttribute("Road");
        attr.Value = road.ToString();
        root.Attributes.Append(attr);

        attr = doc.CreateAttribute("PrefabName");
        attr.Value = strPrefabName;
        root.Attributes.Append(attr);

        attr = doc.CreateAttribute("AbleMove");
        attr.Value = isAbleMove.ToString();
        root.Attributes.Append(attr);

        attr = doc.CreateAttribute("MoveSpeed");
        attr.Value = fMoveSpeed.ToString();
        root.Attributes.Append(attr);

        // Position is saved in world space but rotation in local space; Deserialize assigns them
        // the same way.
        ME_ItemCopyTools.SavePosition(doc, root, transform.position);//position

        ME_ItemCopyTools.SaveRotation(doc, root, transform.localRotation);

        // These two attributes appear only for Collider items, which is why Deserialize checks for
        // them with HasAttribute.
        if (type == Enum_ItemType.Collider)
        {
            attr = doc.CreateAttribute("TriggerEffectIndex");
            attr.Value = iTriggerEffectIndex.ToString();
            root.Attributes.Append(attr);

            attr = doc.CreateAttribute("TriggerEffectType");
            attr.Value = triggerEffectType.ToString();
            root.Attributes.Append(attr);


            // Produces elements with Index 0 to n-1 in child order; a Triggers object with no
            // children writes none.
            int iNum = objTrigger.transform.childCount;
            for (int i = 0; i < iNum; i++)
            {
                XmlElement element = doc.CreateElement("Collider");

                attr = doc.CreateAttribute("Index");
                attr.Value = i.ToString();
                element.Attributes.Append(attr);

                Transform child = objTrigger.transform.GetChild(i);


                SaveCollider(doc, element, child.gameObject);
                root.AppendChild(element);
            }

        }

        // Event data goes last and only when an ME_EventUsed component exists.
        ME_EventUsed scriptEventList = transform.GetComponent<ME_EventUsed>();
        if (scriptEventList)
        {
            scriptEventList.Serialize(doc, root);
        }
    }

    /// <summary>
    /// The field order here is the binary format, and a reader must consume it in the same order.
    /// Strings are length-prefixed by BinaryWriter. The collider block follows only when the flag
    /// is true and holds only the first trigger child. The event block has no marker of its own and
    /// follows only when ME_EventUsed exists.
    /// </summary>
    public void SerializeStream(BinaryWriter writer) 
    {
        writer.Write(strPrefabName);
        writer.Write(isAbleMove);
        writer.Write(fMoveSpeed);
        writer.Write(transform.position.x);
        writer.Write(transform.position.y);
        writer.Write(transform.position.z);
        writer.Write(transform.localRotation.x);
        writer.Write(transform.localRotation.y);
        writer.Write(transform.localRotation.z);
        writer.Write(transform.localRotation.w);
        bool isCollider = type == Enum_ItemType.Collider;
        writer.Write(isCollider);        
        if (isCollider)
        {
            writer.Write((short)iTriggerEffectIndex);
            writer.Write(triggerEffectType.ToString());

            Transform child = objTrigger.transform.GetChild(0);

            BoxCollider collider = (BoxCollider)child.collider;
            writer.Write(collider.center.x);
            writer.Write(collider.center.y);
            writer.Write(collider.center.z);

            writer.Write(collider.size.x);
            writer.Write(collider.size.y);
            writer.Write(collider.size.z);
        }

        ME_EventUsed scriptEventUsed = transform.GetComponent<ME_EventUsed>();
        if (scriptEventUsed)
        {
            writer.Write(scriptEventUsed.isStartHide);
            // An unchecked sbyte cast, so only counts 0 to 127 round-trip; 128 events would be
            // written as -128.
            writer.Write((sbyte)scriptEventUsed.listEvent.Count);
            for (int i = 0; i < scriptEventUsed.listEvent.Count; i++)
            {
                writer.Write((short)scriptEventUsed.listEvent[i].iIndex);
            }
        }
    }

    /// <summary>
    /// Returns null when the named prefab is not found, so callers must handle that. An empty
    /// PrefabName yields a bare GameObject. X, Y, Z and Road must be present and valid, since
    /// float.Parse and Enum.Parse throw otherwise.
    /// </summary>
    public static GameObject Deserialize(XmlElement root, GameObject objParent)
    {
        string strType = root.GetAttribute("ClassType");

        string strPrefabName = root.GetAttribute("PrefabName");
        GameObject objPrefab = null;
        if (string.IsNullOrEmpty(strPrefabName))
        {
            objPrefab = new GameObject();
        }
        else
        {
            GameObject prefab = ME_ItemListManager.GetPrefab(strPrefabName);
            if (prefab)
            {
                objPrefab = Instantiate(prefab) as GameObject;
            }
            else
            {
                Debug.Log("objPrefab is null");
                return null;
            }
        }
        // Scale is reset after parenting so the item keeps unit local scale under any parent.
        objPrefab.transform.parent = objParent.transform;
        objPrefab.transform.localScale = Vector3.one;
        ME_ItemNodeUsed scriptItem = objPrefab.AddComponent<ME_ItemNodeUsed>();
        scriptItem.strName = root.GetAttribute("Name");

        // Goes through SetPrefabName so isMoveableItem is derived from the name.
        scriptItem.SetPrefabName(strPrefabName);

        if (root.HasAttribute("TriggerEffectIndex"))
        {
            scriptItem.iTriggerEffectIndex = int.Parse(root.GetAttribute("TriggerEffectIndex"));
        }
        if (root.HasAttribute("TriggerEffectType"))
        {
            string strTriggerEffectType = root.GetAttribute("TriggerEffectType");
            scriptItem.triggerEffectType = (Enum_ItemTriggerEffectType)System.Enum.Parse(typeof(Enum_ItemTriggerEffectType), strTriggerEffectType);
        }

        if (root.HasAttribute("AbleMove"))
        {
            scriptItem.isAbleMove = bool.Parse(root.GetAttribute("AbleMove"));
            // MoveSpeed is read only when AbleMove exists, so the two must be saved together.
            scriptItem.fMoveSpeed = float.Parse(root.GetAttribute("MoveSpeed"));
        }
        Vector3 pos = new Vector3();
        pos.x = float.Parse(root.GetAttribute("X"));
        pos.y = float.Parse(root.GetAttribute("Y"));
        pos.z = float.Parse(root.GetAttribute("Z"));
        objPrefab.transform.position = pos;

        // Without RotateX, the object keeps the rotation it was created or instantiated with.
        if (root.HasAttribute("RotateX"))
        {
            Quaternion rotation = new Quaternion();
            rotation.x = float.Parse(root.GetAttribute("RotateX"));
            rotation.y = float.Parse(root.GetAttribute("RotateY"));
            rotation.z = float.Parse(root.GetAttribute("RotateZ"));
            rotation.w = float.Parse(root.GetAttribute("RotateW"));
            objPrefab.transform.localRotation = rotation;
        }

        string strRoad = root.GetAttribute("Road");

        scriptItem.road = (Enum_Road)System.Enum.Parse(typeof(Enum_Road), strRoad);
        objPrefab.name = root.GetAttribute("ObjName");
        // The prefab's ItemNode decides whether colliders load, not the saved trigger attributes.
        // SetTriggerObject must run first because LoadCollider reads objTrigger.
        ItemNode scriptItemNode = objPrefab.GetComponent<ItemNode>();
        if (scriptItemNode && scriptItemNode.type == Enum_ItemType.Collider)
        {
            scriptItem.SetTriggerObject();
            scriptItem.LoadCollider(root);
        }

        // An ME_EventUsed is added every time, even when the XML holds no event data.
        ME_EventUsed scriptEventUsed = objPrefab.AddComponent<ME_EventUsed>();
        scriptEventUsed.Deserialize(root);

        return objPrefab;
    }

}
