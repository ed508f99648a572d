/*
 * Represents one floating popup. Set stores the type and configures the tween to rise deltaY units
 * from the start position over fDuration seconds. It also activates only the child group that
 * matches the type and fills in that group's texts and icon. StartMove activates the object and
 * its tween, and MoveOver destroys it at once.
 */
using UnityEngine;
using dradevan.Tools;

public class PopupNode : MonoBehaviour {
    public GameObject objLabelAndIcon;
    public GameObject objLabel;
    public UISprite spriteIcon;
    public UILabel labelIcon;
	public UILabel	labelTitle;
    public UILabel	labelValue;
	public TweenPosition tween;

    PopupLabelBLL.Enum_Type type;
    public GameObject objEarnItemParent;
    public UISprite spriteItemIcon;
    public UILabel labelItemName;
    public UILabel labelItemNum;
	// Use this for initialization
	void Start () {
	}

    public void Set(
        PopupLabelBLL.Enum_Type type,
        Vector3 start,
        string title,
        string strValue,
        Color colorTitle,
        Color colorValue,
        string iconName,
        int deltaY,
        float fDuration)
	{
        this.type = type;
		
		Vector3 end = start;
		// A start of (0,50,0) with PopupLabelBLL's default distance of 150 ends at (0,200,0).
		end.y += deltaY;
		
		tween.from = start;
		tween.to = end;
		tween.duration = fDuration;

        switch(type)
        {
            case PopupLabelBLL.Enum_Type.Label:
                objLabelAndIcon.SetActive(false);
                objLabel.SetActive(true);
                objEarnItemParent.SetActive(false);
                labelTitle.text = title;
                labelTitle.color = colorTitle;
                break;
            case PopupLabelBLL.Enum_Type.LabelAndIcon:
                objLabelAndIcon.SetActive(true);
                objLabel.SetActive(false);
                objEarnItemParent.SetActive(false);
                labelIcon.text = strValue;
                labelIcon.color = colorValue;
                // A null or empty icon name keeps the sprite the prefab already has.
                if(!string.IsNullOrEmpty(iconName))
                {
                    spriteIcon.spriteName = iconName;
                }
                break;
            case PopupLabelBLL.Enum_Type.EarnItem:
                objLabelAndIcon.SetActive(false);
                objLabel.SetActive(false);
                objEarnItemParent.SetActive(true);
                labelItemName.text = title;
                labelItemNum.text = strValue;
                if(!string.IsNullOrEmpty(iconName))
                {
                    spriteItemIcon.spriteName = iconName;
                }
                break;
        }
	}
	
	public void StartMove()
	{
		// Activating the object and enabling the tween together start the rise from the position
		// given in Set.
		gameObject.SetActive(true);
		tween.enabled = true;
	}
	
	public void MoveOver()
	{
		DestroyImmediate(gameObject);
	}
}
