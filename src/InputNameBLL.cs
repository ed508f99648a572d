/*
 * Handles the player's name. An empty entry gets a default, and a name with censored words is
 * rejected with a message box. An accepted name is stored in ConstValue and PlayerPrefs, the
 * endless ranking is refreshed, and then this dialog is destroyed.
 */
using UnityEngine;

using dradevan.Tools;

public class InputNameBLL : MonoBehaviour 
{
    public UIInput input;
    PaiHangName names;
    public AccountRoot_Endless endless;
	// Use this for initialization
	void Start () 
    {
        // RandomName reads this list, so it only works once Start has run.
        names = new PaiHangName();
	}


    public void SubmitName(string str)
    {
        if (string.IsNullOrEmpty(str))
        {
            str = "火焰神";
        }
        // 含敏感词的名字不收, 输入框留着重填
        if (CensorWorldFilter.singleton().hasCensorWorld(str))
        {
            MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "名字含有敏感词\n请重新输入", null, null);
            return;
        }
        ConstValue.strPlayerName = str;

       string key = Enum_PlayerPrefsKey.KeyPlayerName.ToString();

        

       PlayerPrefs.SetString(key, str);
       PlayerPrefs.Save();

       if (endless != null)
       {
           endless.PaiHangBang();
       }

        Destroy(this.gameObject);
    }

    public void RandomName()
    {
        if (input != null)
        {
            int _index = ConstTools.RandomInRange(0, names.strPlayerName.Length);
            input.value = names.strPlayerName[_index];
        }
    }


    /// <summary>
    /// True only when no name was ever set; an empty string counts as present.
    /// </summary>
    public static bool IsNameMissing()
    {
        return ConstValue.strPlayerName == null;
    }
}
