/*
 * A modal prompt. Show picks the visible button group, sets the label text, stores the callback
 * and activates the box. ClickConfirm hides the box and runs the stored callback at most once;
 * ClickCancel hides it and drops the callback.
 */
using UnityEngine;

public class ME_MessageBox : MonoBehaviour {

    public enum ButtonType
    {
        YesNo,
        OK
    }

    public delegate void Confirm();

    public UILabel labelInfo;

    public GameObject objButtonYesNo;
    public GameObject objButtonOK;

    public Confirm OnConfirm = null;

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Calling Show again before a click replaces the earlier callback. A null callback makes
    /// confirm simply close the box.
    /// </summary>
    public void Show(ButtonType type,string info,Confirm OnConfirm)
    {
        switch(type)
        {
            case ButtonType.OK:
                objButtonYesNo.SetActive(false);
                objButtonOK.SetActive(true);
                break;
            case ButtonType.YesNo:
                objButtonYesNo.SetActive(true);
                objButtonOK.SetActive(false);
                break;
            default:
                break;
        }

        if(labelInfo)
        {
            labelInfo.text = info;
        }

        this.OnConfirm = OnConfirm;

        gameObject.SetActive(true);
    }

    public void ClickConfirm()
    {
        gameObject.SetActive(false);

        if(OnConfirm != null)
        {
            Confirm callback = OnConfirm;

            // Cleared before the call, so a second click does nothing; a Show made inside the
            // callback keeps its own callback.
            OnConfirm = null;
            callback();
        }
    }
    /// <summary>
    /// Dropping the callback means a later confirm runs only what the next Show supplies.
    /// </summary>
    public void ClickCancel()
    {
        OnConfirm = null;
        gameObject.SetActive(false);
    }
}
