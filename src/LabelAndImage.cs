using UnityEngine;
using dradevan.Tools;

public class LabelAndImage : MonoBehaviour
{
    public string strInfo;

    public UILabel labelLeft;
    public UILabel labelRight;

    public UISprite spriteMiddle;

    void Start()
    {

    }

    /// <summary>
    /// 设置数值
    /// </summary>
    /// <param name="info"></param>
    public void Set(string info)
    {
        // Without '|' the whole text goes to the left label, and the right label and icon are
        // hidden.
        if (info.IndexOf('|') == -1)
        {
            labelLeft.text = info;
            labelRight.gameObject.SetActive(false);
            spriteMiddle.gameObject.SetActive(false);

            Debug.LogError("No strCutKey1!~");
            return;
        }

        //"299[00ff00]元|[-]每周32个大为道具，限时珍藏|{icon_daojuxiao_s_01}299元"
        string[] arr = info.Split('|');
        if (arr.Length >= 2)
        {
            // The first '|' part containing '{' is parsed (else the first part). It must contain
            // '{' before '}' or Substring throws. For example, "3{ic}5" gives left "3", icon "ic"
            // and right "5".
            string temp = System.Array.Find(arr, s => s.IndexOf("{") != -1) ?? arr[0];
            int index1 = temp.IndexOf("{");
            int index2 = temp.IndexOf("}");

            string s_left = temp.Substring(0, index1);
            string s_right = temp.Substring(index2 + 1);


            labelLeft.text = s_left;
            labelRight.text = s_right;

            string s_icon = temp.Substring(index1 + 1, index2 - index1 - 1);
            spriteMiddle.spriteName = s_icon;
        }
    }
}
