// Stand-in for NGUI's input controls (UIInput, UISlider, UIScrollBar, UIToggle); NGUI is not available here.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    string strValue = "";

    // The typed text; shown on the label.
    public string value
    {
        get { return strValue; }
        set { strValue = value ?? ""; if (label != null) label.text = strValue; }
    }
}

public class UISlider : MonoBehaviour { }

public class UIScrollBar : MonoBehaviour
{
    float fValue;
    float fBarSize = 1f;

    public float value { get { return fValue; } set { fValue = Mathf.Clamp01(value); } }
    public float barSize { get { return fBarSize; } set { fBarSize = Mathf.Clamp01(value); } }
}

public class UIToggle : MonoBehaviour
{
    public bool value;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    void OnClick() { value = !value; EventDelegate.Execute(onChange); }
}
