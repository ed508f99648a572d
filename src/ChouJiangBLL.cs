/*
 * Runs a dice prize draw. YaoJiang rolls once per remaining chance, sets the two dice faces, and
 * after 1.3 seconds shows either the prize panel or the no-prize panel. HideResult grants the
 * prize into publicData, reports it to analytics, and restores the roll button. When no chances
 * remain, the draw screen triggers the account animation and destroys itself. The static chance
 * count is shared across instances and is read by IsEnterChouJiang.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan;
using dradevan.Tools;
using Umeng;
using dradevan.Item;
public class ChouJiangBLL : MonoBehaviour
{


    public UILabel labelTime;

    public GameObject objLingJiang;
    public GameObject objButtonYaoJiang;

    public UISprite spriteJiangPinIcon;
    public UILabel labelJiangPinName;
    public GameObject objGetItemParent;
    public GameObject objNongetItemParent;
    public UILabel labelJiangPinInfo;

    public AccountRoot acc;

    /// <summary>
    /// Percent chance, from 0 to 99, that a roll wins anything; with 70, rolls of 0–69 win.
    /// </summary>
    public int iPercent = 70;
    Enum_ItemID[] arrItemID = { Enum_ItemID.ZhongCaiBuDai, Enum_ItemID.DaCaiBuDai,
                            Enum_ItemID.Skill, Enum_ItemID.Revive,  Enum_ItemID.EnergyItem, Enum_ItemID.HPItem};
    /// <summary>
    /// Per-prize weights matching arrItemID by index, summing to 100.
    /// </summary>
    byte[] arrPercentPerItem = { 45, 5, 20, 5, 20, 5 };



    public List<TestTouZi> listTouZi = new List<TestTouZi>();
    int iResult;


    /// <summary>
    /// Remaining draws, kept static so it persists beyond this screen; the property below also
    /// refreshes labelTime.
    /// </summary>
    public static int iChouJiangTime = 0;

    int attrChouJiangTime
    {
        get { return iChouJiangTime; }
        set {
            iChouJiangTime = value;
            if (labelTime != null)
            {
                labelTime.text = iChouJiangTime + "";
            }
        }
    }

    // Use this for initialization
    void Awake()
    {

        if (labelTime != null)
        {
            labelTime.text = attrChouJiangTime + "";
        }

        RenderSettings.fog = false;

        // Turns fog off and sets a dark grey ambient light of 26/255 per channel for this screen.
        RenderSettings.ambientLight = new Color(26 / 255f, 26 / 255f, 26 / 255f);
    }

    bool isAbleChouJiang = true;
    void Start()
    {

    }

    void Run()
    {

 
        if (!isAbleChouJiang)
            return;
        // With no chances left, a roll closes the screen instead of playing.
        if (attrChouJiangTime <= 0)
        {
            QuitChouJiang();
            return;
        }
        isAbleChouJiang = false;
        attrChouJiangTime--;

        int x = ConstTools.RandomInRange(0, 99);
        int index = 0;
        if (x < iPercent)
        {
            x = ConstTools.RandomInRange(0, 99);
            int len = arrPercentPerItem.Length;
            int i = 0;
            int temp = 0;
            // Walks cumulative weights 45, 50, 70, 75, 95, 100. For example, x = 47 first falls
            // below 50 at index 1, which gives DaCaiBuDai, and both dice show that face.
            for (i = 0; i < len; i++)
            {
                temp = temp + arrPercentPerItem[i];
                if (x < temp)
                {
                    if (listTouZi.Count > 1)
                    {
                        listTouZi[0].SetJiangLi((TestTouZi.Enum_JiangLiType)i);
                        listTouZi[1].SetJiangLi((TestTouZi.Enum_JiangLiType)i);
                       
                        //show Result
                        iResult = i;

                        spriteJiangPinIcon.spriteName = ConstValue.GetPngNameItem(arrItemID[iResult]);
                        spriteJiangPinIcon.MakePixelPerfect();
                        labelJiangPinName.text = Text.arrItemName[(int)arrItemID[iResult]];

                       
                        string str = ConstValue.GetItemMiaoShu(arrItemID[iResult]);
                        if (arrItemID[iResult] == Enum_ItemID.DaCaiBuDai || arrItemID[iResult] == Enum_ItemID.ZhongCaiBuDai)
                        {
                            bool isIn_51 = ActiveDays_CS.IsIn_51();
                            int num=0;
                            switch (arrItemID[iResult])
                            {
                                case Enum_ItemID.DaCaiBuDai:
                                    num = 2000;
                                    break;
                                case Enum_ItemID.ZhongCaiBuDai:
                                    num = 500;
                                    break;
                                case Enum_ItemID.XiaoCaiBuDai:
                                    num = 100;
                                    break;
                            }

                            // For coin bags the info text gets the coin amount, 2000 or 500,
                            // doubled while ActiveDays_CS.IsIn_51 is true.
                            if(isIn_51)
                            {
                                num = num * 2;
                            }

                           
                            str = str + ""+ num; 
                        }
                        labelJiangPinInfo.text = str;
                        
                    }

                    break;
                }
            }
        }
        else
        {
            // A losing roll gives the dice different faces. The first gets temp+2, wrapping to 0
            // once that reaches 6, so for any temp from 0 to 5 it never equals the second die's
            // temp.
            int temp = ConstTools.RandomInRange(0, 5);
            index = temp + 1;
            index++;
            if (index >= arrPercentPerItem.Length)
            {
                index = 0;
            }
            if (listTouZi.Count > 1)
            {
                listTouZi[0].SetJiangLi((TestTouZi.Enum_JiangLiType)index);
                listTouZi[1].SetJiangLi((TestTouZi.Enum_JiangLiType)temp);
            }

            // -1 marks a loss, which ShowResult and HideResult check.
            iResult = -1;
        }

        for (int i = 0; i < listTouZi.Count; i++)
        {
            listTouZi[i].StartThrow();
        }

        // The 1.3-second delay lets the dice throw play out before the result panel appears.
        StartCoroutine(ShowResult(1.3f));
    }

    System.Collections.IEnumerator ShowResult(float time)
    {
        yield return new WaitForSeconds(time);
        ShowHideResult(true);
        bool showWin = iResult != -1;
        ShowWinUI(showWin);
    }

    void AbleChouJiang()
    {
        isAbleChouJiang = true;
    }

    public void YaoJiang()
    {
        Run();
        ShowHideYaoJiangButton(false);
    }

    public void HideResult()
    {
        if (iResult != -1)
        {
            if (GodBLL.publicData != null)
            {
                // Adds one of the won item to publicData, then reports the win. Coin bags are
                // logged as 2000 or 500 earned coins; every other item goes through
                // UM_OtherJiangLi.
                GodBLL.publicData.ChangeItemNum(arrItemID[iResult], 1);
            }
            switch (arrItemID[iResult])
            {
                default:
                    CountTools.UM_OtherJiangLi(arrItemID[iResult], 1, 0, Umeng.GA.BonusSource.骰子奖励);
                    break;
                case Enum_ItemID.DaCaiBuDai:
                    CountTools.UM_EarnCoin(2000, Umeng.GA.BonusSource.骰子奖励);
                    break;
                case Enum_ItemID.ZhongCaiBuDai:
                    CountTools.UM_EarnCoin(500, Umeng.GA.BonusSource.骰子奖励);
                    break;
            }
        }
        ShowHideResult(false);
        ShowHideYaoJiangButton(true);

        if (iChouJiangTime <= 0)
        {
            QuitChouJiang();
        }

        // Re-enables rolling, which Run turned off; the roll button was also shown again just
        // above.
        isAbleChouJiang = true;
    }

    void ShowWinUI(bool show)
    {
        if (null != objGetItemParent)
        {
            objGetItemParent.SetActive(show);
        }

        if (null != objNongetItemParent)
        {
            objNongetItemParent.SetActive(!show);
        }
    }

    void ShowHideResult(bool show)
    {
        if (objLingJiang != null)
        {
            objLingJiang.SetActive(show);
        }
    }

    void ShowHideYaoJiangButton(bool show)
    {
        if (objButtonYaoJiang != null)
        {
            objButtonYaoJiang.SetActive(show);
        }
    }

    public static bool IsEnterChouJiang()
    {
        return iChouJiangTime > 0;
    }
    public void QuitChouJiang()
    {
        if (acc != null)
        {
            acc.RunAnimation();
        }

        DestroyImmediate(gameObject);
    }
}
