/*
 * Queues popup notices for earned items and finished missions and shows them one at a time. The
 * static add methods reach the single live instance, which clones a template node for each notice.
 * Each node calls back when its closing tween ends, and the queue then drops that node and shows
 * the next one.
 */
using UnityEngine;
using System.Collections.Generic;


public class GamePopupBLL : MonoBehaviour
{
    public Transform transListItem;
    public GameObject objBaseItem;

    List<GamePopupNode> list = new List<GamePopupNode>();

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; the static add methods return without effect while it
    /// is null.
    /// </summary>
    static GamePopupBLL ins = null;

    // Use this for initialization
    void Awake()
    {
        ins = this;        
    }

    // Use this for initialization
    void Start()
    {
        
    }

    void OnDestroy()
    {        
        ins = null;
    }

    void AddToList(Enum_PopupType type, string missionTitle, string missionInfo, string itemName, string itemNum, string itemSpriteName)
    {
        GameObject obj = (GameObject)GameObject.Instantiate(objBaseItem);
        obj.transform.parent = transListItem;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        GamePopupNode node = obj.GetComponent<GamePopupNode>();
        if (node != null)
        {
            node.Set(type, missionTitle, missionInfo, itemName, itemNum, itemSpriteName);
            node.OnTweenOver = TweenOverMethod;
            list.Add(node);

            // Only a notice that lands in an empty queue is shown at once; later ones wait for the
            // callback.
            if (list.Count == 1)
            {
                PlayNext(false);
            }
        }
    }

    void PlayNext(bool deleTop)
    {
        // The head is the notice that has just closed, so it is removed before the new head is
        // shown.
        if (list.Count > 0 && deleTop)
        {
            list.RemoveAt(0);
        }
        if (list.Count > 0)
        {
            list[0].Show();
        }
    }

    void TweenOverMethod()
    {
        PlayNext(true);
    }

    public static void AddEarnItemPopup(string itemName, string itemNum, string itemSpriteName)
    {
		if (ins == null)
			return;
			
        ins.AddToList(Enum_PopupType.EarnItem, "", "", itemName, itemNum, itemSpriteName);
    }

    public static void AddMissionFinishPopup(string missionTitle, string missionInfo)
    {
		if (ins == null)
			return;
        ins.AddToList(Enum_PopupType.MissionFinish, missionTitle, missionInfo, "", "", "");
    }

    public enum Enum_PopupType
    { 
        EarnItem,
        MissionFinish
    }
}
