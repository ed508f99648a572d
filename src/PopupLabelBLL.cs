/*
 * Queues floating popup labels and releases them one at a time. The static Show methods create the
 * root prefab on demand. AddLabel clones objBaseNode under objList, configures its PopupNode and
 * appends it to the queue. A repeating Show call starts the oldest queued node every fMinDeltaTime
 * seconds. The live instance is kept in the static ins, set in Awake and cleared in OnDestroy
 * along with the queue and the repeating call.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan.Tools;

public class PopupLabelBLL : MonoBehaviour {
    public enum Enum_Type
    {
        Label,
        LabelAndIcon,
        EarnItem,
    };
	public GameObject objBaseNode;
	public GameObject objList;
	
	List<PopupNode> list = new List<PopupNode>();
	
	public  int iMoveDistance = 150;
	public  float fDuration = 2f;
	public  float fMinDeltaTime = 0.6f;
	// Use this for initialization
	void Awake () 
	{
		ins = this;
	}
	
	void Start()
	{
		// The interval is read only once here, so later changes to fMinDeltaTime do not alter the
		// spacing. With 0.6, three labels queued together start at 0.1, 0.7 and 1.3 seconds.
		InvokeRepeating("Show", 0.1f, fMinDeltaTime);
		
	}
	
	void Show()
	{
		if(list.Count > 0)
		{
			list[0].StartMove();
			list.RemoveAt(0);
		}
	}
	
	void OnDestroy()
	{
		ins = null;
		list.Clear();
		CancelInvoke("Show");
	}
	
	void AddLabel(
        Enum_Type type,
        Vector3 startPosition,
	    string title,
        string strValue,
	    Color colorTitle,
        Color colorValue,
        string iconName)
	{
		GameObject obj = Instantiate(objBaseNode) as GameObject;
		obj.transform.parent = objList.transform;
		obj.transform.localPosition = startPosition;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;
		
		PopupNode node = obj.GetComponent<PopupNode>();
		// A clone without a PopupNode is still parented under objList but is never queued, so it
		// never starts moving.
		if(node != null)
		{
            node.Set(type, startPosition, title, strValue, colorTitle, colorValue, iconName, iMoveDistance, fDuration);
			list.Add(node);
		}
	}
	
    public static void DestroySelf()
    {
        if (ins != null)
        {
            DestroyImmediate(ins.gameObject);
        }
    }

	public static void ShowLabel(Vector3 startPosition, string title, Color colorTitle)
	{
		if (ins == null) {
			// ins is dereferenced right after loading, so the loaded root must assign it in its
			// Awake. ShowLabelAndIcon and ShowEarnItem follow the same pattern.
			Transform transform = ConstTools.LoadNewPrefab(Enum_PrefabName.PopupLabelRoot.ToString(), Enum_PrefabType.UI
			                           , GodBLL.ins.transform);
			transform.localPosition = new Vector3(1234, 321, 0);
		}
		ins.AddLabel(Enum_Type.Label, startPosition, title, string.Empty, colorTitle, Color.white, string.Empty);
	}

    public static void ShowLabelAndIcon(Vector3 startPosition, string strValue, Color colorValue, string spriteName)
    {
        if (ins == null) {
            Transform transform = ConstTools.LoadNewPrefab(Enum_PrefabName.PopupLabelRoot.ToString(), Enum_PrefabType.UI
                                   , GodBLL.ins.transform);
            transform.localPosition = new Vector3(1234, 321, 0);
        }
        ins.AddLabel(Enum_Type.LabelAndIcon, startPosition, string.Empty, strValue, Color.white, colorValue, spriteName);
    }

    public static void ShowEarnItem(Vector3 startPosition, string itemName, string itemNum, string spriteName)
    {
        if (ins == null) {
            Transform transform = ConstTools.LoadNewPrefab(Enum_PrefabName.PopupLabelRoot.ToString(), Enum_PrefabType.UI
                                   , GodBLL.ins.transform);
            transform.localPosition = new Vector3(1234, 321, 0);
        }
        ins.AddLabel(Enum_Type.EarnItem, startPosition, itemName, itemNum, Color.white, Color.white, spriteName);
    }
	
	static PopupLabelBLL ins = null;
}
