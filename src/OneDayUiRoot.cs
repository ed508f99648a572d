/*
 * Shows the seven-day sign-in calendar and hands out the current day's reward. Start builds one
 * cell per entry of pos, then reads the day counter from PlayerPrefs to mark earlier days as
 * claimed and highlight today. Get stores the next day index, the total day count and today's
 * date, adds the reward items, and opens a message box; confirming it sets ConstValue.isGeted and
 * removes the calendar. The arrays of day objects are filled by index in Start, so they need at
 * least as many entries as pos has rows.
 */
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using static CollectData;
using static Umeng.GA;

/// <summary>
/// 新手登录的首次签到
/// </summary>
public class OneDayUiRoot : MonoBehaviour
{
    public GameObject[] objDay_yes;
    public GameObject[] objDay_no;
    public GameObject[] objDay_icon;
    public UILabel[] objDay_label;
    public GameObject[] objKuang;

    [HideInInspector]
    public int iDayCurr = 0;

    /// <summary>
    /// Local positions for the seven cells: four across the top row at y=80 and three across the
    /// bottom row at y=-55.
    /// </summary>
    public static int[,] pos = { { -165, 80 }, { -55, 80 }, { 55, 80 }, { 165, 80 }, { -110, -55 }, { 0, -55 }, { 110, -55 } };

    public GameObject objParent;
    /// <summary>
    /// PlayerPrefs key under which Get stores the sign-in date; an empty value there is read as a
    /// first sign-in.
    /// </summary>
    public string strKey = null;
    private int len;

    void Start()
    {
        strKey = Enum_PlayerPrefsKey.KeySavedLogin.ToString();

        // On a first login the calendar is not shown: the FirstLogin preference is saved and the
        // object destroys itself.
        if (ConstValue.isFirstLogin)
        {
            PlayerPrefs.SetString("FirstLogin", "Logined");
            PlayerPrefs.Save();
            this.DestroyMyself();
            return;
        }

        Object a = Resources.Load("Prefabs/UI/dayLogin");
        GameObject oneDay = a as GameObject;

        // One cell is made per row of pos, so len is seven.
        len = pos.GetLength(0);

        //一共7个
        for (int i = 0; i < len; i++)
        {
            GameObject temp = Instantiate(oneDay, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            temp.transform.parent = this.objParent.transform;
            temp.transform.name = "day " + (i + 1);

            temp.transform.localPosition = new Vector3(pos[i, 0], pos[i, 1], 0);
            temp.transform.localScale = new Vector3(1, 1, 1);

            objDay_yes[i] = temp.transform.FindChild("ok").gameObject;
            objDay_no[i] = temp.transform.FindChild("no").gameObject;

            objDay_icon[i] = temp.transform.FindChild("Sprite icon").gameObject;

            // Column 11 of LOGIN_REWARD holds "itemId*count"; only the id is used here for the
            // icon, while column 2 gives the reward text.
            string[] arrTempData = GodBLL.missionData.LOGIN_REWARD[i, 11].Split('*');

            Enum_ItemID itemID = (Enum_ItemID)(int.Parse(arrTempData[0]));

            UISprite uis = objDay_icon[i].GetComponent<UISprite>();
            uis.spriteName = ConstValue.GetPngNameItem(itemID);
            uis.MakePixelPerfect();

            UILabel labelA = temp.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
            labelA.text = "第" + (i + 1) + "天";
            labelA.effectStyle = UILabel.Effect.Shadow;

            //Label 奖励
            objDay_label[i] = temp.transform.FindChild("Label 2").gameObject.GetComponent<UILabel>();
            objDay_label[i].text = GodBLL.missionData.LOGIN_REWARD[i, 2];
            objDay_label[i].effectStyle = UILabel.Effect.Shadow;

            objKuang[i] = temp.transform.FindChild("no/UI_liudongStar").gameObject;
        }

        string strGetTime = PlayerPrefs.GetString(strKey);

        // With no saved date the counter starts at day 1 and the total is reset to zero; otherwise
        // the stored day counter is used, with 1 as fallback.
        if (string.IsNullOrEmpty(strGetTime))
        {
            //第一次登陆
            iDayCurr = 1;

            GodBLL.LoginDaysTotal = 0;
        }
        else
        {
            //找到总天数
            string key2 = Enum_PlayerPrefsKey.KeyLoginDays.ToString();
            if (PlayerPrefs.HasKey(key2))
            {
                iDayCurr = PlayerPrefs.GetInt(key2);
            }
            else
            {
                iDayCurr = 1;
            }
        }

        //渲染每一天
        for (int i = 0; i < len; i++)
        {
            // Days before the current one show as claimed; for iDayCurr = 3, days 1 and 2 show
            // "ok" and days 3 to 7 show "no".
            if (i < iDayCurr - 1)
            {
                objDay_yes[i].SetActive(true);
                objDay_no[i].SetActive(false);
            }
            else
            {
                objDay_yes[i].SetActive(false);
                objDay_no[i].SetActive(true);
            }
        }

        for (int i = 0; i < len; i++)
        {
            // Only the current day's cell has its highlight turned on; for iDayCurr = 3 that is
            // index 2.
            if (iDayCurr - 1 == i)
            {
                objKuang[i].SetActive(true);
            }
            else
            {
                objKuang[i].SetActive(false);
            }
        }
    }

    public void Get()
    {
        // iDayCurr must lie from 1 to len, and a claim already confirmed through the message box
        // blocks another one.
        if (iDayCurr < 1 || iDayCurr > len)
            return;

        if (ConstValue.isGeted)
            return;

        objDay_yes[iDayCurr - 1].SetActive(true);
        objDay_no[iDayCurr - 1].SetActive(false);

        // After day 7 the counter wraps to 1; any other day stores the next day number.
        if (iDayCurr == 7)
        {
            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyLoginDays.ToString(), 1);
        }
        else
        {
            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyLoginDays.ToString(), iDayCurr + 1);
        }

        GodBLL.LoginDaysTotal++;
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyLoginDaysTotal.ToString(), GodBLL.LoginDaysTotal);

        string temp = GodBLL.missionData.LOGIN_REWARD[iDayCurr - 1, 11];

        string[] arrTempData = temp.Split('*');

        Enum_ItemID itemID = (Enum_ItemID)(int.Parse(arrTempData[0]));
        string daoju_name = ConstValue.GetNameItem(itemID);
        int iGetNum = int.Parse(arrTempData[1]);

        //保存时间
        string strDateTime = System.DateTime.Now.Date.ToShortDateString();
        PlayerPrefs.SetString(strKey, strDateTime);

        PlayerPrefs.Save();

        //--------------增加道具-------------
        GodBLL.publicData.ChangeItemNum(itemID, iGetNum);
        string iteName = ConstValue.GetPngNameItem(itemID);

        int jinbi = 0;
        // Coin bag items give a coin amount per unit: 2000, 500 or 100, so three ZhongCaiBuDai
        // give 1500; other items give 0.
        switch (itemID)
        {
            case Enum_ItemID.DaCaiBuDai:
                jinbi = 2000 * iGetNum;
                break;
            case Enum_ItemID.ZhongCaiBuDai:
                jinbi = 500 * iGetNum;
                break;
            case Enum_ItemID.XiaoCaiBuDai:
                jinbi = 100 * iGetNum;
                break;
        }

        // jinbi is passed by reference, so its value after this call decides which message text is
        // built and whether the coin display is redrawn.
        ActiveDays_CS.SetActiveData(ref jinbi);

        string str;
        if (jinbi == 0)
        {
            str = Text.textPublic[6] + ConstValue.strColor_red + daoju_name + "[-] x" + iGetNum + "\n" + Text.arrItemMiaoShu[int.Parse(arrTempData[0])];
        }
        else
        {
            str = Text.textPublic[6] + ConstValue.strColor_red + daoju_name + "[-] x" + iGetNum + "\n" + Text.arrItemMiaoShu[int.Parse(arrTempData[0])] + " " + jinbi;
            GodBLL.ins.anchorRT.DrawJinBi();
        }

        //每日签到数量
        GodBLL.missionData.AddOtherCount(Enum_CountType.SignInNum, 1);

        // Confirming the box calls OnButtonYesEvent1, which sets isGeted and closes the calendar.
        Transform tran = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, str, OnButtonYesEvent1);
        MessageBox.SetMessageBox(tran, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "zjm-an-z1", "zjm-an-z2", string.Empty, string.Empty);

        //------------------------统计--------------------
        CountTools.UM_OtherJiangLi(itemID, iGetNum, 0, BonusSource.登陆奖励);
    }

    void OnButtonYesEvent1()
    {
        ConstValue.isGeted = true;
        this.DestroyMyself();
    }

    void Del()
    {
        ConstValue.isGeted = true;
        this.DestroyMyself();
    }

    /// <summary>
    /// After destroying the calendar it tells GodBLL to move on with PushActiveView.
    /// </summary>
    public void DestroyMyself()
    {
        if (gameObject != null)
        {
            Destroy(gameObject);
            GodBLL.ins.PushActiveView();
        }
    }

    void OnEnable()
    {

    }
}
