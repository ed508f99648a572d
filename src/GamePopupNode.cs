/*
 * Displays one popup notice in either the earned-item or the finished-mission layout and runs its
 * open-then-close tween cycle. The end of the open tween enables the close tween. The end of the
 * close tween fires OnTweenOver once and destroys the node.
 */
using UnityEngine;


public class GamePopupNode : MonoBehaviour 
{
    public TweenScale tweenOpen;
    public TweenScale tweenClose;

    public GameObject objParentEarnItem;
    public GameObject objParentMissionFinish;

    public UILabel labelMissionTitle;
    public UILabel labelMissionValue;
    public UISprite spriteEarnItemIcon;
    public UILabel labelEarnItemName;
    public UILabel labelEarnItemNum;


    // Use this for initialization
    void Start() 
    {
	
	}

    /// <summary>
    /// Activates only the child group for the given type and ignores the strings meant for the
    /// other type.
    /// </summary>
    public void Set(GamePopupBLL.Enum_PopupType type, string missionTitle, string missionInfo, string itemName, string itemNum, string itemSpriteName)
    {
        switch (type)
        { 
            case GamePopupBLL.Enum_PopupType.EarnItem:
                objParentEarnItem.SetActive(true);
                objParentMissionFinish.SetActive(false);
                
				labelEarnItemName.text = itemName;
                labelEarnItemNum.text = itemNum;
                spriteEarnItemIcon.spriteName = itemSpriteName;
                spriteEarnItemIcon.MakePixelPerfect();
                break;
            case GamePopupBLL.Enum_PopupType.MissionFinish:
                objParentEarnItem.SetActive(false);
                objParentMissionFinish.SetActive(true);

                labelMissionTitle.text = missionTitle;
                labelMissionValue.text = missionInfo ;
                
				// With no detail line, the title is moved to the local origin of its parent.
				if (string.IsNullOrEmpty(missionInfo))
                {
                    labelMissionTitle.transform.localPosition = Vector3.zero;
                }
                break;
        }       
    }
    public void Show()
    {
        gameObject.SetActive(true);
    }


    // Called By TWeenOpen
    public void OnTweenOpenOver()
    {
        tweenClose.enabled = true;
    }

    // Called By TweenClose
    public void OnTweenCloseOver()
    {
        if (OnTweenOver != null)
        {
            OnTweenOver();
            // Cleared after the call so the queue owner is notified at most once for this node.
            OnTweenOver = null;
        }
        Destroy(gameObject);
    }

    public delegate void TweenOver();
    /// <summary>
    /// Assigned by the popup queue so it can advance to the next notice.
    /// </summary>
    public TweenOver OnTweenOver;

    
}
