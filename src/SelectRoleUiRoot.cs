/*
 * Runs a hero selection screen built from a strip of hero icons, sliding description labels,
 * unlock and level-up dialogs, and a SelectHeroRoot that swaps 3D models. Start lays out the icon
 * strip, reads the current role from GodBLL, sets buttons and arrows from
 * ConstValue.iSelectRoleState, and binds the camera and hero root taken from MainMenuBLL. Arrow
 * clicks and drag releases lead to ClickIcon, which updates GodBLL.roleType and then tweens the
 * icons, swaps the model and runs a text animation chain. Each step of that chain is stored in
 * ShowTextEndCall and runs when ShowText finishes. Unlocks are stored in PlayerPrefs under strKey
 * entries, levels are stored in GodBLL.roleData and saved after each change, and payments go
 * through PayALL with its callback set just before Pay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dradevan.Tools;
/// <summary>
/// 选择英雄  界面 UIroot 脚本 
/// </summary>
public class SelectRoleUiRoot : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs keys, indexed by (int)GodBLL.roleType. A non-empty string stored under a key
    /// marks that hero as unlocked, because JudgeBuyHero only tests IsNullOrEmpty.
    /// </summary>
    [HideInInspector]
    public static string[] strKey = { "BuyKey0", "BuyKey1", "BuyKey2", "BuyKey3", "BuyKey4", "BuyKey5" };
    /// <summary>
    /// Value written under a strKey entry when a hero is unlocked. Any non-empty value would count
    /// as bought.
    /// </summary>
    [HideInInspector]
    public static string strBuy = "BuyOk";
    /// <summary>
    /// Sizes arrIconPos and strSprite and bounds the arrows at iHeroNum - 1. InitHeroName writes
    /// indices 0 to 5, so this must be at least 6.
    /// </summary>
    public int iHeroNum = 6;
    /// <summary>
    /// Hero icons. Their grandparent transform is the strip that IconCircle and InitIconPos move.
    /// </summary>
    public GameObject[] bg;
    /// <summary>
    /// Selected hero index, kept from 0 to iHeroNum - 1. It indexes strSprite, arrIcon, bg and the
    /// ConstValue text tables.
    /// </summary>
    public int indexCurr;
    /// <summary>
    /// Previous selection. It is used to shrink the old icon and to tell heroRoot which model to
    /// swap out, and it is overwritten at the end of ClickIcon.
    /// </summary>
    public int indexOld;
    private int[] order = { 0, 2, 1, 3, 4, 5 };

    public BoxCollider moshi1, moshi2;

    /// <summary>
    /// Unlock prompt. SetBuy shows it only while the current hero is locked.
    /// </summary>
    public GameObject objBuy;   //获奖物品
    /// <summary>
    /// Set through InitHero3D. The screen destroys it together with itself in ClickBack and Click1,
    /// and hides it in Click2.
    /// </summary>
    GameObject obj3d;   // 自己弄的一个 Uiroot  对应 3d 模型 需要两个 到时候 也 会自己销毁的
    /// <summary>
    /// Base sprite names per hero. The selected icon uses the base name and every other icon uses
    /// the base name plus "2".
    /// </summary>
    private string[] arrIcon = {"ren" , "li","yi" , "xin" ,"zhi" ,"renG"};// bg 的 图片 
    /// <summary>
    /// Strip position that centres each index. Built in Start and used as the tween target.
    /// </summary>
    Vector3[] arrIconPos;

    GameObject objCamera;
    SelectHeroRoot heroRoot;

    public GameObject objLeftRight;
    public GameObject objLeft, objRight;

    public AnchorRT2 anchorRT2;
    public UILabel label_level;
    public UILabel leftLabelText;// 英雄描述  
    public UILabel rightLabelText;
    public GameObject objLeftText;
    public GameObject objRightText;
    public GameObject objLevelUp;
	public GameObject objLevelMax;
    /// <summary>
    /// Rest positions captured in Start. The slide tweens move labels 240 units left or right from
    /// these.
    /// </summary>
    Vector3 posLeftText_Base, posRightText_Base;

    /// <summary>
    /// Next step of the text animation chain. ShowText runs it when finished, and each step
    /// replaces it or sets it to null.
    /// </summary>
    CallBack ShowTextEndCall;
    
    public GameObject objButton1;
    public GameObject objButton2;

    public UISprite heroName;
    public UISprite Level_LV;
    public UISprite Level_x;

    string []strSprite;
    /// <summary>
    /// Drag direction flags. OnDrag sets them and OnPress consumes them on release.
    /// </summary>
    bool isLeft = false, isRight = false;
    void Start()
    {
        // Marks hero 0 as unlocked every time the screen starts.
        PlayerPrefs.SetString(strKey[0], strBuy);
        PlayerPrefs.Save();

        
        // The strip's current local position becomes the slot for index 2, and each index step
        // shifts it by 90 * 0.7 = 63 units on x. With the strip at x = 0, the slots are 126, 63,
        // 0, -63, -126 and -189 for indices 0 to 5.
        arrIconPos = new Vector3[iHeroNum];
        Vector3 posWidth = new Vector3(90, 0, 0);
        posWidth *= 0.7f;
        arrIconPos[2] = bg[0].transform.parent.parent.localPosition;
        arrIconPos[1] = arrIconPos[2] + posWidth;
        arrIconPos[0] = arrIconPos[1] + posWidth;
        arrIconPos[3] = arrIconPos[2] - posWidth;
        arrIconPos[4] = arrIconPos[3] - posWidth;
        arrIconPos[5] = arrIconPos[4] - posWidth;


        // Sets the menu state value shared through ConstValue.
        dradevan.Tools.ConstValue.iMainMenu = 2;
        // Converts the stored role type to its int index.
        indexCurr = GodBLL.GetTypeName(GodBLL.roleType);
        // SetBuy, InitIconPos and ShowText run while ShowTextEndCall is still null, so no
        // animation step follows this first ShowText.
        SetBuy();
        InitIconPos();
        ShowText();
        // strSprite must exist before InitHeroName fills it.
        strSprite = new string[iHeroNum];
        InitHeroName();
        DrawLevel();
        // At level 5 the level-up button starts hidden, matching ShowButton_LevelUp.
        int iLevel = GodBLL.roleData[(int)GodBLL.GetTypeName(indexCurr)].level;
        if (iLevel == 5)
        {
            objLevelUp.SetActive(false);
        }


        // Captured before any tween runs, so later slides return to the layout set in the scene.
        posLeftText_Base = objLeftText.transform.localPosition;
        posRightText_Base = objRightText.transform.localPosition;
        // State 1 keeps both buttons and shows the arrows. States 2 to 6 hide the two buttons but
        // show the arrows. Any other value hides buttons and arrows alike. At index 0 the left
        // arrow is hidden, and at the last index the right arrow is hidden.
        if (dradevan.Tools.ConstValue.iSelectRoleState == 1)
        {
            objLeft.SetActive(true);
            objRight.SetActive(true);
            if (indexCurr == 0)
            {
                objLeft.SetActive(false);
                objRight.SetActive(true);
            }
            else if (indexCurr == iHeroNum - 1)
            {
                objLeft.SetActive(true);
                objRight.SetActive(false);
            }
        }
        else if (dradevan.Tools.ConstValue.iSelectRoleState >= 2 && dradevan.Tools.ConstValue.iSelectRoleState <= 6 )
        {
            objButton1.SetActive(false);
            objButton2.SetActive(false);
            objLeft.SetActive(true);
            objRight.SetActive(true);
            if (indexCurr == 0)
            {
                objLeft.SetActive(false);
                objRight.SetActive(true);
            }
            else if (indexCurr == iHeroNum - 1)
            {
                objLeft.SetActive(true);
                objRight.SetActive(false);
            }
        }
        else
        {
            objButton1.SetActive(false);
            objButton2.SetActive(false);
            objLeft.SetActive(false);
            objRight.SetActive(false);
        }

        

        // InitCamera sets heroRoot, so it must run before LinkNameWithRoot, which calls through
        // heroRoot.
        InitCamera(MainMenuBLL.ins.heroRoot_3D.objCamera, MainMenuBLL.ins.heroRoot_3D);

        LinkNameWithRoot();

    }

    void InitHeroName()
    {
        // Sprite names are not in index order. Each slot is set explicitly to match its hero.
        strSprite[0] = "mingzi_01";
        strSprite[1] = "mingzi_06";
        strSprite[2] = "mingzi_05";
        strSprite[3] = "mingzi_02";
        strSprite[4] = "mingzi_03";
        strSprite[5] = "mingzi_07";
        heroName.spriteName = strSprite[indexCurr];


        // The level sprite name is built from the level, so level 3 gives "dengji_3".
        int iLevel = GodBLL.roleData[(int)GodBLL.GetTypeName(indexCurr)].level;
        Level_x.spriteName = "dengji_" + iLevel;
    }





    /// <summary>
    /// Hands heroRoot two callbacks: one to fade the name and level sprites, and one to refresh
    /// them for a hero index.
    /// </summary>
    void LinkNameWithRoot()
    {
        heroRoot.LinkNameRender(UpdateNameRender, ResetName);
    }
    /// <summary>
    /// Applies the same alpha value to the name sprite and both level sprites, so they fade
    /// together.
    /// </summary>
    void UpdateNameRender(float fHiddingRateCur)
    {
        heroName.alpha = fHiddingRateCur;
        Level_LV.alpha = fHiddingRateCur;
        Level_x.alpha = fHiddingRateCur;
    }
    /// <summary>
    /// Logs an error when the index differs from indexCurr, but still refreshes from indexCurr.
    /// </summary>
    void ResetName(int index)
    {
        if (index != indexCurr)
            Debug.LogError("似乎出现奇怪错误，请注意");
        heroName.spriteName = strSprite[indexCurr];
        int iLevel = GodBLL.roleData[(int)GodBLL.GetTypeName(indexCurr)].level;
        Level_x.spriteName = "dengji_" + iLevel;
    }


    /// <summary>
    /// Waits for the delay, then queries both publicData getters for the current hero only when
    /// that hero is unlocked and GodBLL.ins and publicData exist.
    /// </summary>
    IEnumerator ShowTanHao(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (JudgeBuyHero(indexCurr))
        {
            if (GodBLL.ins != null && GodBLL.publicData != null)
            {
                bool isTanHao = GodBLL.publicData.GetCurrWeapon_JinBi((RoleData.RoleType)indexCurr);
            }

            if (GodBLL.ins != null && GodBLL.publicData != null)
            {
                bool isTanHao = GodBLL.publicData.GetCurrRole_JinBi((RoleData.RoleType)indexCurr);
            }
        }
    }
    /// <summary>
    /// Stores the model root so this screen can destroy or hide it along with itself.
    /// </summary>
    public void InitHero3D(GameObject obj3d)
    {
        this.obj3d = obj3d;
    }



    /// <summary>
    /// Reads GodBLL.roleType, not indexCurr, which is why ClickIcon updates roleType before calling
    /// this.
    /// </summary>
    void DrawLevel()
    {
        int index = (int)GodBLL.roleType;
        label_level.text = GodBLL.roleData[index].level.ToString();
    }

    /// <summary>
    /// Runs on every enable, including a return after Click2 deactivated the screen, so the coin
    /// and GouYu counts on anchorRT2 are redrawn each time.
    /// </summary>
    void OnEnable()
    {
        StartCoroutine(ShowTanHao(0.5f));
        if (anchorRT2 != null)
        {
            anchorRT2.DrawJinBi();
            anchorRT2.DrawGouYu();
        }
    }

    /// <summary>
    /// Also resets indexOld to the current role index, so the first switch shrinks the right icon.
    /// </summary>
    public void InitCamera(GameObject objCamera, SelectHeroRoot heroRoot)
    {
        
        this.objCamera = objCamera;
        this.heroRoot = heroRoot;

        indexOld = GodBLL.GetTypeName(GodBLL.roleType);
    }
    #region   Check  Buy

    /// <summary>
    /// The JudgeBuyHero check decides the final state: hidden when unlocked and shown when locked.
    /// Hero 0 always counts as unlocked, so it never shows the prompt.
    /// </summary>
    public void SetBuy()
    {
        if (indexCurr == 0)
        {
            objBuy.SetActive(false);
        }
        else
        {
            objBuy.SetActive(true);
        }
        if (JudgeBuyHero(indexCurr))
        {
            objBuy.SetActive(false);
        }
        else
        {
            objBuy.SetActive(true);
        }


        #region   选中  金币解锁的文字  变小 间距变小

        if (objBuy.activeSelf)
        {
            // Needs a child named "word" with a UILabel. Index 5 gets a different text with font
            // size 30 and no spacing, and all other indices get size 34 with spacing 10.
            UILabel lab = objBuy.transform.FindChild("word").GetComponent<UILabel>();
            if (indexCurr == 5)
            {
                lab.text = "金币解锁";
                lab.fontSize = 30;
                lab.spacingX = 0;
                lab.spacingY = 0;
            }
            else
            {
                lab.text = "解锁";
                lab.fontSize = 34;
                lab.spacingX = 10;
                lab.spacingY = 0;
            }

        }
        #endregion
    }
    #endregion
    // 文字描述  开搞
    void ShowText()
    {
        // Also runs by name as the end callback of several label tweens, so renaming it breaks the
        // animation chain.
        string strName = ConstValue.strRoleName[indexCurr];
        int iLevel = GodBLL.roleData[(int)GodBLL.GetTypeName(indexCurr)].level;

        leftLabelText.text = strName + "   LV" + iLevel + "\n\n";
        // The text table column is level - 1, so levels 1 to 5 map to columns 0 to 4. At level 2
        // the left label uses column 1 and the right label shows level 3 from column 2.
        leftLabelText.text += ConstValue.strRoleText[indexCurr, iLevel - 1];

        if (iLevel < 5)
        {
            rightLabelText.text = strName + "   LV" + (iLevel + 1) + "\n\n";
            rightLabelText.text += ConstValue.strRoleText[indexCurr, iLevel];
        }
        else
        {
            // At level 5 there is no next-level text, so the right label is hidden instead.
            if (objRightText != null)
            {
                objRightText.SetActive(false);
            }
        }

        // Continues the animation chain. The step that runs here decides what moves next.
        if (ShowTextEndCall != null)
        {
            ShowTextEndCall();
        }

    }

    /// <summary>
    /// Order matters here. indexCurr is set first, and roleType is updated before DrawLevel and
    /// ChangeCharacter because both read it. IconCircle uses indexOld before it is overwritten on
    /// the last line.
    /// </summary>
    void ClickIcon(int index)
    {
        indexCurr = index;

        #region
        objLeft.SetActive(false);
        objRight.SetActive(false);
        // Called by name through Invoke, so the method name must match.
        Invoke("ReShowArraw", 0.5f);//把  左右箭头 隐藏掉  等待 icon  下滑动 规律 结束 之后 显示
        #endregion
        GodBLL.roleType = GodBLL.GetTypeName(index);
        IconCircle();// icon 画圈移动
        DrawLevel();
        ChangeCharacter();//进行 三维 模型  交换
        ChangeRole_TextEffect();
        indexOld = indexCurr;
    }

    #region
    /// <summary>
    /// After the icons settle, hides the arrow that would leave the 0 to iHeroNum - 1 range, then
    /// queues ShowTanHao again.
    /// </summary>
    void ReShowArraw()////// 判断  左边 或者  右边 无法 点击
    {
        if (indexCurr == 0)
        {
            objLeft.SetActive(false);
            objRight.SetActive(true);
        }
        else if (indexCurr == iHeroNum - 1)
        {
            objRight.SetActive(false);
            objLeft.SetActive(true);
        }
        else
        {
            objLeft.SetActive(true);
            objRight.SetActive(true);
        }

        StartCoroutine(ShowTanHao(0.5f));
    }
    #endregion
    /// <summary>
    /// Called by name at the end of the strip tween. It draws the selected icon at 96 by 96 with
    /// its base sprite and every other icon at 68 by 68 with the "2" sprite.
    /// </summary>
    void IconBigger()
    {
        int index = indexCurr;
        for (int i = 0; i < bg.Length; i++)
        {

            if (index == i)
            {
                bg[i].GetComponent<UISprite>().SetDimensions(96, 96);
                bg[i].GetComponent<UISprite>().spriteName = arrIcon[i];
            }
            else
            {
                bg[i].GetComponent<UISprite>().SetDimensions(68, 68);
                bg[i].GetComponent<UISprite>().spriteName = arrIcon[i] + "2";
            }
        }

    }

    /// <summary>
    /// Shrinks one icon right away so the old selection does not stay large while the strip moves.
    /// </summary>
    void IconSmaller(int index)
    {
        bg[index].GetComponent<UISprite>().SetDimensions(68, 68);
        bg[index].GetComponent<UISprite>().spriteName =  arrIcon[index] + "2";
    }



    /// <summary>
    /// Moves the strip to the slot for indexCurr over heroRoot.fTimeIconMove, then calls IconBigger
    /// on this object.
    /// </summary>
    void IconCircle()
    {
        IconSmaller(indexOld);
        iTween_Move.Method_EndCall3(arrIconPos[indexCurr], heroRoot.fTimeIconMove, bg[0].transform.parent.parent.gameObject, gameObject, "IconBigger");
    }

    void InitIconPos()
    {
        // Index 2 is skipped because arrIconPos[2] is already the strip's position.
        if (indexCurr != 2)
            bg[0].transform.parent.parent.localPosition = arrIconPos[indexCurr];
         IconBigger();

    }
    ///////// 切换角色 英雄 模型  
    void ChangeCharacter()
    {
        // Refreshes the unlock prompt before heroRoot swaps the old model for the new one.
        SetBuy();
        heroRoot.ChangeCharacter(indexOld, indexCurr);
    }
    public void CameraMove()
    {
        // Sends SetActionIdle with indexOld to the hero root, then moves the camera to (-indexCurr
        // * 2, 3, 12). Index 3 gives (-6, 3, 12). ChangeRoleAction runs on the hero root when the
        // move ends.
        SetBuy();
        heroRoot.gameObject.SendMessage("SetActionIdle", indexOld);

        iTween_Move.Method_EndCall(new Vector3(-indexCurr * 2, 3, 12), objCamera, heroRoot.gameObject, "ChangeRoleAction");
        
    }
    


    public void Role_0()
    {
	}



    public void Role_1()
    {
    }


    public void Role_2()
    {
	}



    public void Role_3()
    {
	}



    public void Role_4()
    {

	}

    #region  升级相关
    /// <summary>
    /// Index 0 is always unlocked. For any other index, the key is chosen from GodBLL.roleType
    /// rather than from the parameter, so callers rely on roleType already matching the selected
    /// hero.
    /// </summary>
    bool JudgeBuyHero(int index)
    {
        if (index == 0)// 初始 默认
        {
            return true;
        }

        int iNum = (int)GodBLL.roleType;
        string strCache = PlayerPrefs.GetString(strKey[iNum]);
        if (!string.IsNullOrEmpty(strCache))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns whether the hero can be bought right away and fills the prompt text through the ref
    /// parameter. Index 1 depends on the stored stage progress, indices 2 to 4 always return false
    /// with a price text, and index 5 compares coins with data_BuyRole.
    /// </summary>
    bool JudgeCanBuyHero(int index, ref string strHowMuchBuy)
    {
        PublicData publicData = GodBLL.publicData;
        int iGouyu = publicData.attrGouYu;
        switch (index)
        {
            case 0:
                Debug.Log("严重错误");
                break;
            case 1:
                // Index 1 passes once "keyStageMax" is 3 or more. A missing key reads as 0 and
                // fails.
                int iOKGuan = PlayerPrefs.GetInt("keyStageMax");
                if (iOKGuan >= 3)
                {
                    strHowMuchBuy = "解锁<" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "> ";
                    return true;
                }
                else
                {
                    strHowMuchBuy = "顺利通过第五关，光辉神自动解锁";
                    return false;
                }
            case 2:
                strHowMuchBuy = "解锁<" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "> ";
                strHowMuchBuy += "需要花费6元\n是否解锁";
                return false;
            // Returning false for indices 2 to 4 sends ClickBuy to the real-money purchase path.
            case 3:
            case 4:
                strHowMuchBuy = "解锁<" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "> ";
                strHowMuchBuy += "需要花费8元\n是否解锁";
                return false;
            case 5:
                int iJinBi = publicData.attrJinBi;
                int iPrice = publicData.data_BuyRole[index];
                // With data_BuyRole[5] at 5000 and 6000 coins, this returns true. With 4000 coins
                // it returns false with the shortfall text.
                if (iJinBi >= iPrice)
                {
                    strHowMuchBuy = "您需要花费" + iPrice + "金币，\n";
                    strHowMuchBuy += "购买<" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "> ";
                    return true;
                }
                else
                {
                    strHowMuchBuy = "购买<" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "> ";
                    strHowMuchBuy += "需要" + iPrice + "金币。";
                    strHowMuchBuy += "\n您的金币不足。";
                    return false;
                }
            default:
                Debug.Log("严重错误");
                break;
        }

        // Reached for index 0 and any index outside 0 to 5. It returns a fixed message and false.
        strHowMuchBuy = "尚未开放";
        return false;
    }

    public void ClickLevelUp()
    {
        // The teaching mode skips every dialog and levels up directly.
        if (ConstValue.isUITeachModel)
        {
            ClickLevelUp_Teach();
            return;
        }

        if (JudgeBuyHero(indexCurr))
        {
            Debug.Log("已经购买 " + indexCurr + "号 斗士");
            int index = (int)GodBLL.roleType;
            int iLevelCurr = GodBLL.roleData[index].level;

            int iJinBiNeed = 0;
            // Checks the cap first. At or above levelMax only an OK box appears, and no level
            // change happens.
            if (iLevelCurr >= GodBLL.roleData[index].levelMax)
            {
                Transform trans2 = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK,
                    "斗士已经最高等级",
                    null,
                    null);
                MessageBox.SetMessageBox(trans2, MessageBox.Enum_ButtonFlash.None,
                    "确定",
                    string.Empty,
                    "zjm-an-z1",
                    "zjm-an-z2",
                    string.Empty,
                    string.Empty);
            }
            else if (iLevelCurr >= 5)
            {
                string strCost = "斗士升级需2元\n是否购买升级";
                List<object> arrBuy = new List<object>();
                arrBuy.Add("BUY");
                Transform trans21 = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, strCost,
                   null,
                   LevelUpHero, null, arrBuy);
                MessageBox.SetMessageBox(trans21,
                    MessageBox.Enum_ButtonFlash.ButtonRight,
                    "取消",
                    "购买",
                    "zjm-an-z1",
                    "zjm-an-z2",
                    "slsb-an-z1",
                    "slsb-an-z2");

            }
            else
            {
                iJinBiNeed = GodBLL.publicData.LvevlUpJinBi(indexCurr, iLevelCurr);
                // A price of -1 from LvevlUpJinBi is treated as having no further level.
                if (iJinBiNeed == -1)//////////////////// 没有最高 等级了
                {
                    Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK,
                     "斗士已经最高等级",
                     null,
                     null);
                    MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None,
                       "确定",
                       string.Empty,
                       "zjm-an-z1",
                       "zjm-an-z2",
                       string.Empty,
                       string.Empty);
                }
                else
                {
                    // When the player can afford the price, the box offers both a full upgrade
                    // (LevelMaxHero) and a single level bought with coins (LevelUpHero with
                    // "SUC").
                    if (iJinBiNeed <= GodBLL.publicData.attrJinBi)
                    {
                        string strCost = "斗士升级需" + ConstValue.strColor_red + iJinBiNeed + "[-]金币\n是否消耗金币升级";
                        List<object> arrYes = new List<object>();
                        arrYes.Add("SUC");
                        Transform trans1 = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo_Close, strCost,
                          LevelMaxHero, LevelUpHero,
                          null, arrYes);
                        MessageBox.SetMessageBox(trans1,
                            MessageBox.Enum_ButtonFlash.ButtonRight,
                            "一键满级",
                            "升级",
                            "zjm-an-z1",
                            "zjm-an-z2",
                            "slsb-an-z1",
                            "slsb-an-z2");
                    }
                    else
                    {
                        // When coins are short, only the paid full upgrade is offered.
                        string strCost = "您的金币不足，斗士升级需要" + iJinBiNeed + "金币，立即一键满级吧！";
                        Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, strCost,
                          LevelMaxHero, null, null, null);
                        MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.ButtonLeft,
                            "一键满级",
                            string.Empty,
                            "slsb-an-z1",
                            "slsb-an-z2",
                            "slsb-an-z1",
                            "slsb-an-z2");

                    }
                }



            }


        }
        else
        {
            // Hero 1 unlocks through stage progress, so only a notice is shown. Other locked
            // heroes get an unlock prompt that leads to ClickBuy(false).
            if (indexCurr == 1)
            {
                SHow_OneKey("该斗士尚未解锁，通过第五关后将自动解锁");
                return;
            }
            string strBuy2 = "该斗士尚未解锁\n是否立即解锁\n获得强大的"
                + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "斗士";
            Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo,
                strBuy2, null, ClickBuy_);
            MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.ButtonRight,
                           "取消",
                           "确定",
                           "zjm-an-z1",
                           "zjm-an-z2",
                           "slsb-an-z1",
                           "slsb-an-z2");
        }
    }

    /// <summary>
    /// Levels up through the coin path without a dialog, then advances the tutorial step.
    /// </summary>
    public void ClickLevelUp_Teach()
    {
        LevelUpHero("SUC");

        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }
    }

    /// <summary>
    /// Like ClickLevelUp, but an unlocked hero below levelMax goes straight to the full-upgrade
    /// payment without a price check.
    /// </summary>
    public void ClickLevelMax()
    {
        if (JudgeBuyHero(indexCurr))
        {
            Debug.Log("已经购买 " + indexCurr + "号 斗士");
            int index = (int)GodBLL.roleType;
            int iLevelCurr = GodBLL.roleData[index].level;

            if (iLevelCurr >= GodBLL.roleData[index].levelMax)
            {
                Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK,
                    "斗士已经最高等级",
                    null,
                    null);
                MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None,
                    "确定",
                    string.Empty,
                    "zjm-an-z1",
                    "zjm-an-z2",
                    string.Empty,
                    string.Empty);
            }
            else
            {
                LevelMaxHero(null);
            }


        }
        else
        {
            if (indexCurr == 1)
            {
                SHow_OneKey("该斗士尚未解锁，通过第五关后将自动解锁");
                return;
            }
            string strBuy2 = "该斗士尚未解锁\n是否立即解锁\n获得强大的"
                + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "斗士";
            Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo,
                strBuy2, null, ClickBuy_);
            MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.ButtonRight,
                           "取消",
                           "确定",
                           "zjm-an-z1",
                           "zjm-an-z2",
                           "slsb-an-z1",
                           "slsb-an-z2");
        }
    }
    /// <summary>
    /// Routes on the first element. Only "SUC" leads to a level change. An empty list, a null list
    /// or a non-string element throws here.
    /// </summary>
    void LevelUpHero(List<object> something)
    {
        string strLevelUpType = (string)something[0];
        if (strLevelUpType == "BUY")
        {
            Debug.LogError("严重错误，赶紧查bug");
        }
        else if (strLevelUpType == "SUC")
        {
            LevelUpHero(strLevelUpType);
        }
        else
        {
            Debug.LogError("角色升级时发现意外参数");
        }
    }
    /// <summary>
    /// Applies the level-up and records the payment only when the payment result is Suc.
    /// </summary>
    void PayForLevelUp(List<object> something, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Suc)
        {
            string strLevelUpType = (string)something[0];
            LevelUpHero(strLevelUpType);
            CountTools.UM_Pay(AndroidManager.Enum_PayID.升级斗士, 2, 1, 0);
        }
    }
    /// <summary>
    /// On "SUC", the price is computed from the level before the increment and then deducted. At
    /// level 2 it charges LvevlUpJinBi(indexCurr, 2) and the level becomes 3. "BUY" increments the
    /// level without any coin charge. A null string throws on Equals.
    /// </summary>
    void LevelUpHero(string str)
    {
        if (str.Equals("SUC"))
        {
            int index = (int)GodBLL.roleType;
            int iNeed = GodBLL.publicData.LvevlUpJinBi(indexCurr, GodBLL.roleData[index].level);
            CountTools.UM_Buy(AndroidManager.Enum_PayID.升级斗士, 1, iNeed);
            GodBLL.publicData.JinBi_Cut(iNeed);
            anchorRT2.DrawJinBi();

            GodBLL.roleData[index].level++;
            DrawLevel();
            GodBLL.roleData[index].Save();


            LevelUp_TextEffect();
            ConstTools.LevelUp_TanMuEffect(this.transform);
        }
        else if (str.Equals("BUY"))
        {
            int index = (int)GodBLL.roleType;
            GodBLL.roleData[index].level++;
            DrawLevel();
            GodBLL.roleData[index].Save();


            LevelUp_TextEffect();
            ConstTools.LevelUp_TanMuEffect(this.transform);
        }
    }

    /// <summary>
    /// The callback must be set before Pay so the result reaches PayForLevelMax.
    /// </summary>
    void LevelMaxHero(List<object> nothing)
    {
        PayALL.OnCallBack = PayForLevelMax;
        PayALL.Pay(SomeCode.Enum_PayCodeType.斗士满级);
    }
    void PayForLevelMax(List<object> nothing, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Suc)
        {
            LevelMaxHero();
            CountTools.UM_Pay(AndroidManager.Enum_PayID.斗士满级, 4, 1, 0);
        }
    }
    /// <summary>
    /// Sets the level straight to 5 without checking levelMax, then saves it.
    /// </summary>
    void LevelMaxHero()
    {
        int index = (int)GodBLL.roleType;
        GodBLL.roleData[index].level = 5;
        DrawLevel();
        GodBLL.roleData[index].Save();


        LevelMax_TextEffect();
        ConstTools.LevelUp_TanMuEffect(this.transform);
    }



    /// <summary>
    /// Level-up chain: buttons hide, and the left label slides out without calling ShowText. The
    /// right label, placed 240 units right if it was hidden, slides into the left slot, and its
    /// ShowText leads on to LevelUp_TextEffect_End.
    /// </summary>
    void LevelUp_TextEffect()
    {
        HideButton_LevelUp();
        ShowTextEndCall = LevelUp_TextEffect_End;
        LeftText_GoOut(false);
        if (objRightText.activeSelf == false)
        {
            objRightText.SetActive(true);
            Vector3 posRight = posRightText_Base;
            posRight += Vector3.right * 240;
            objRightText.transform.localPosition = posRight;
        }
        RightText_GoLeft();
    }
    void LevelUp_TextEffect_End()
    {
        // Snaps both labels back to their rest positions. ShowText has already moved the new
        // level's text into the left label, so the jump does not change what is shown.
        objRightText.transform.localPosition = posRightText_Base;
        objLeftText.transform.localPosition = posLeftText_Base;

        ShowTextEndCall = ShowButton_LevelUp;

        int iLevel = GodBLL.roleData[(int)GodBLL.GetTypeName(indexCurr)].level;
        // At level 5, the chain stops with ShowButton_LevelUp still pending. The buttons stay
        // hidden, and ShowText has already hidden the right label.
        if (iLevel >= 5)
        {
            return;
        }
        RightText_ComeIn();
    }


    /// <summary>
    /// Both labels slide out. Only the left tween calls ShowText, which leads to
    /// LevelMax_TextEffect_End.
    /// </summary>
    void LevelMax_TextEffect()
    {
        HideButton_LevelUp();
        ShowTextEndCall = LevelMax_TextEffect_End;
        LeftText_GoOut(true);
        RightText_GoOut();
    }
    void LevelMax_TextEffect_End()
    {
        // Clears the chain so the ShowText at the end of the left label's slide-in does nothing
        // more.
        ShowTextEndCall = null;
        LeftText_ComeIn();
    }

    /// <summary>
    /// The left label's slide-out ends in ShowText, which loads the new hero's text while the label
    /// is off screen and then runs ChangeRole_TextEffect_End.
    /// </summary>
    void ChangeRole_TextEffect()
    {
        HideButton_LevelUp();
        ShowTextEndCall = ChangeRole_TextEffect_End;
        LeftText_GoOut(true);

        if (objRightText.activeSelf == true)
        {
            RightText_GoOut();
        }
    }
    void ChangeRole_TextEffect_End()
    {
        // Both labels may slide in at the same time, each ending in ShowText. The first to finish
        // shows the buttons and clears the chain, so the second only refreshes the text.
        ShowTextEndCall = ShowButton_LevelUp;
        LeftText_ComeIn();
        int iLevel = GodBLL.roleData[(int)GodBLL.GetTypeName(indexCurr)].level;
        if (iLevel < 5)
        {
            if (objRightText.activeSelf == false)
            {
                objRightText.SetActive(true);
            }
            RightText_ComeIn();
        }
    }




    void HideButton_LevelUp()
    {
        objLevelUp.SetActive(false);
		objLevelMax.SetActive(false);
    }
    /// <summary>
    /// Shows the level buttons only below level 5 and always ends the chain.
    /// </summary>
    void ShowButton_LevelUp()
    {
        int iLevel = GodBLL.roleData[(int)GodBLL.GetTypeName(indexCurr)].level;
        if (iLevel != 5)
        {
            objLevelUp.SetActive(true);
			objLevelMax.SetActive(true);
        }
        ShowTextEndCall = null;
    }

    /// <summary>
    /// bMain chooses whether the tween ends by calling ShowText. Otherwise it passes an empty
    /// method name.
    /// </summary>
    void LeftText_GoOut(bool bMain)
    {
        Vector3 posLeft = posLeftText_Base;
        posLeft += Vector3.left * 240;
        if (bMain)
        {
            iTween_Move.Method_EndCall3(posLeft, 0.5f, objLeftText, gameObject, "ShowText");
        }
        else
        {
            iTween_Move.Method_EndCall3(posLeft, 0.5f, objLeftText, gameObject, string.Empty);
        }
    }

    /// <summary>
    /// Starts the label 240 units left of its rest position so it slides in from off screen.
    /// </summary>
    void LeftText_ComeIn()
    {
        Vector3 posLeft = posLeftText_Base;
        posLeft += Vector3.left * 240;
        objLeftText.transform.localPosition = posLeft;
        iTween_Move.Method_EndCall3(posLeftText_Base, 0.5f, objLeftText, gameObject, "ShowText");
    }

    void RightText_GoOut()
    {
        Vector3 posRight = posRightText_Base;
        posRight += Vector3.right * 240;
        iTween_Move.Method_EndCall3(posRight, 0.5f, objRightText, gameObject, string.Empty);
    }
    void RightText_GoLeft()
    {
        // Moves the right label to 180 units right of the left rest position. With the left base
        // at x = -200, it ends at x = -20.
        iTween_Move.Method_EndCall3(posLeftText_Base + Vector3.right * 180, 0.5f, objRightText, gameObject, "ShowText");
    }
    void RightText_ComeIn()
    {
        Vector3 posRight = posRightText_Base;
        posRight += Vector3.right * 240;
        objRightText.transform.localPosition = posRight;
        iTween_Move.Method_EndCall3(posRightText_Base, 0.5f, objRightText, gameObject, "ShowText");
    }

    #endregion
    // 点击  返回 按钮 
    public void ClickBack() {
        Debug.Log("点击返回主页  或者 结算界面  或者 武器界面 indexCurr = " + indexCurr);

        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }

        Destroy(gameObject);
        Destroy(obj3d);
    }
    // 判断  英雄类型  是否 可以 切换
    void ReturnHeroType()
    {
        if (JudgeBuyHero(indexCurr))
        {

            Debug.Log("已经购买 " + indexCurr + "号 斗士");
        }
        else// 返回 --- 火焰神
        {
            GodBLL.roleType = RoleData.RoleType.HuoYanShen;
        }

        Debug.Log  ("判断是否购买切换的英雄 GodBLL.roleType: " + GodBLL.roleType);
    }
    /// <summary>
    /// //////// 进入 关卡
    /// </summary>
    /// 
    public void Click1()
    {
        Debug.Log("点击------新修改的  进入游戏");
        Transform transform = null;


        if (JudgeBuyHero(indexCurr))
        {
            Debug.Log("已经购买 " + indexCurr + "号 斗士");
            if (StoryBLL.IsShowStory())
            {
                transform = ConstTools.NewPrefab(Enum_PrefabName.StoryRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            }
            else
            {
                if (dradevan.Tools.ConstValue.isTeachModel)
                {
                    transform = ConstTools.NewPrefab(Enum_PrefabName.BigLoadingRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
                }
                else
                {
                    transform = ConstTools.NewPrefab(Enum_PrefabName.SelectStageRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
                    dradevan.Tools.ConstValue.iMainMenu = 2;
                }
            }
        }
        else
        {
            // Locked paths leave transform null, so the screen stays open behind the dialog.
            if (indexCurr == 1)
            {
                SHow_OneKey("该斗士尚未解锁，通过第五关后将自动解锁");
                return;
            }
            string strBuy = "该斗士尚未解锁\n是否立即解锁\n获得强大的"
                + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "斗士";
            Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo,
                strBuy, null, ClickBuy_);
            MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.ButtonRight,
                           "取消",
                           "确定",
                           "zjm-an-z1",
                           "zjm-an-z2",
                           "slsb-an-z1",
                           "slsb-an-z2");
        }

        if (transform)
        {
            Destroy(gameObject);
            Destroy(obj3d);
        }
    }
    /// <summary>
    /// //////// 进入 武器界面 
    /// </summary>
    public void Click2()
    {

        Debug.Log("点击---装备");
        if (JudgeBuyHero(indexCurr))
        {
            Debug.Log("已经购买 " + indexCurr + "号 斗士");
            Transform transform = ConstTools.NewPrefab(Enum_PrefabName.WeaponRoot_New.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            if (transform)
            {
                ConstValue.iZhuangBeiState = 1;
                
                Footprint_CS.isOpenFoot = true;
                Footprint_CS.PressIn(this.gameObject);///   不受 3D UI影响
                Footprint_CS.PressIn(obj3d);
                obj3d.SetActive(false);
                gameObject.SetActive(false);
            }
        }
        else
        {
            if (indexCurr == 1)
            {
                SHow_OneKey("该斗士尚未解锁，通过第五关后将自动解锁");
                return;
            }
            string strBuy = "该斗士尚未解锁\n是否立即解锁\n获得强大的"
                + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "斗士";
            Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo,
                strBuy, null, ClickBuy_);
            MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.ButtonRight,
                           "取消",
                           "确定",
                           "zjm-an-z1",
                           "zjm-an-z2",
                           "slsb-an-z1",
                           "slsb-an-z2");
        }
    }

    /// <summary>
    /// Shows a message box with a single confirm button and no callbacks.
    /// </summary>
    void SHow_OneKey(string str)///////////// 就一个按钮 确定
    {
        Transform trans3 = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, str, null, null);
        MessageBox.SetMessageBox(trans3,
           MessageBox.Enum_ButtonFlash.None,
           "确定",
           string.Empty,
           "zjm-an-z1",
           "zjm-an-z2",
           string.Empty,
           string.Empty);
    }

    /// <summary>
    /// Called from the unlock dialog, so bClick is false and the real-money path asks for
    /// confirmation again.
    /// </summary>
    void ClickBuy_(List<object> nothing)
    {
        ClickBuy(false);
    }

    /// <summary>
    /// Called from the buy button, so the real-money path pays without another confirmation.
    /// </summary>
    public void OnClickBuy()
    {
        ClickBuy(true);
    }

    public void ClickBuy(bool bClick)
    {
        // The teaching mode unlocks directly and returns before the tutorial step at the end of
        // this method.
        if (ConstValue.isUITeachModel)
        {
            ClickBuy_Teach();
            return;
        }

        string strHowMuchBuy = string.Empty;
        bool bCanBuy = JudgeCanBuyHero(indexCurr, ref strHowMuchBuy);
        Debug.Log("这里 要 提示 花钱购买   GodBLL.roleType : " + GodBLL.roleType + "  bCanBuy: " + bCanBuy + " strHowMuchBuy: " + strHowMuchBuy);
        if (bCanBuy)
        {
            string strText = strHowMuchBuy;
            Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, strText, null, AfterBuy);
            string strSprite = Get_Label_MM();
            MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.ButtonRight,
                "取消",
                strSprite,
                "zjm-an-z1",
                "zjm-an-z2",
                "slsb-an-z1",
                "slsb-an-z2");
        }
        else
        {
            // Heroes 1 and 5 only show the reason they cannot be bought. Indices 2 to 4 go on to
            // payment.
            if (indexCurr == 1)
            {
                SHow_OneKey(strHowMuchBuy);
            }
            else if (indexCurr == 5)
            {
                SHow_OneKey(strHowMuchBuy);
            }
            else
            {

                string strText = strHowMuchBuy;
                if (bClick)
                {
                    AfterBuy_WithRMB(null);
                }
                else
                {
                    Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, strText, null, AfterBuy_WithRMB);
                    string strSprite = Get_Label_MM();
                    MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.ButtonRight,
                        "取消",
                        strSprite,
                        "zjm-an-z1",
                        "zjm-an-z2",
                        "slsb-an-z1",
                        "slsb-an-z2");
                }
            }
        }

        // Every path outside the teaching mode reaches this, so the tutorial step advances even
        // when a dialog is still open.
        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }
    }

    string Get_Label_MM()
    {
        string strLabel = "解锁";
        return strLabel;
    }

    /// <summary>
    /// Writes the unlock key for the current role type and unlocks the model, with no price check
    /// or deduction, then records a reward and advances the tutorial.
    /// </summary>
    public void ClickBuy_Teach()
    {
        int index = (int)GodBLL.roleType;
        PlayerPrefs.SetString(strKey[index], strBuy);
        PlayerPrefs.Save();
        SetBuy();
        heroRoot.UnlockHero();
        CountTools.UM_OtherJiangLi(AndroidManager.Enum_PayID.购买光辉神, 1, 0, Umeng.GA.BonusSource.教学奖励);


        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }
    }


    void AfterBuy(List<object> nothing)
    {
        AfterBuy();
    }



    /// <summary>
    /// A price of zero or less unlocks without touching coins. A positive price is deducted even
    /// after the shortage is logged. The unlock key is then written and saved.
    /// </summary>
    public void AfterBuy()
    {
        int index = GodBLL.GetTypeName(GodBLL.roleType);
        int iJinBi = GodBLL.publicData.data_BuyRole[index];

        if (iJinBi > 0)
        {
            if (iJinBi > GodBLL.publicData.attrJinBi)
            {
                Debug.LogError("严重错误");
            }
            Debug.Log("这里需要进行实际消费");
            CountTools.UM_Buy(AndroidManager.Enum_PayID.购买光辉神, 1, iJinBi);
            GodBLL.publicData.JinBi_Cut(iJinBi);
            anchorRT2.DrawJinBi();// 绘制 金币
        }


        Debug.Log("这里把 购买  去掉 AfterBuy  保存 已经购买  roleType: " + GodBLL.roleType + "   indexCurr = " + indexCurr);
        heroRoot.UnlockHero();
        int iNum = (int)GodBLL.roleType;
        PlayerPrefs.SetString(strKey[iNum], strBuy);
        PlayerPrefs.Save();
        SetBuy();
    }



    /// <summary>
    /// TuoShen uses the 6 code, and ShuiShen and TianShen use the 8 code. Any other role logs an
    /// error and keeps the default 6 code. The callback is set before Pay so the result reaches
    /// PayForBuyRole_WithRMB.
    /// </summary>
    void AfterBuy_WithRMB(List<object> nothing)
    {
        SomeCode.Enum_PayCodeType enumPayCode = SomeCode.Enum_PayCodeType.购买角色6;
        switch (GodBLL.roleType)
        {
            case RoleData.RoleType.TuoShen:
                enumPayCode = SomeCode.Enum_PayCodeType.购买角色6;
                break;
            case RoleData.RoleType.ShuiShen:
            case RoleData.RoleType.TianShen:
                enumPayCode = SomeCode.Enum_PayCodeType.购买角色8;
                break;
            default:
                Debug.LogError("U are wrong，赶紧查bug");
                break;
        }
        PayALL.OnCallBack = PayForBuyRole_WithRMB;
        PayALL.Pay(enumPayCode);
    }

    void PayForBuyRole_WithRMB(List<object> nothing, Enum_PayResult result)
    {
        // Unlocks first, then records the payment with an id and amount chosen by role type.
        // Unmatched roles log an error and keep the default id with 6.
        if (result == Enum_PayResult.Suc)
        {
            AfterBuy_WithRMB();///////////////////////////// 解锁 游神 
            AndroidManager.Enum_PayID enumPayId = AndroidManager.Enum_PayID.购买光辉神;
            int num = 6;
            switch (GodBLL.roleType)
            {
                case RoleData.RoleType.GuangHuiShen:
                    enumPayId = AndroidManager.Enum_PayID.购买光辉神;
                    num = 2;
                    break;
                case RoleData.RoleType.TuoShen:
                    enumPayId = AndroidManager.Enum_PayID.购买陀神;
                    num = 6;
                    break;
                case RoleData.RoleType.TianShen:
                    enumPayId = AndroidManager.Enum_PayID.购买天神;
                    num = 6;
                    break;
                case RoleData.RoleType.ShuiShen:
                    enumPayId = AndroidManager.Enum_PayID.购买水神;
                    num = 8;
                    break;
                default:
                    Debug.LogError("U are wrong，赶紧查bug");
                    break;
            }
            CountTools.UM_Pay(enumPayId, num, 1, 0);
        }
    }

    /// <summary>
    /// Unlocks the model, stores the unlock key for the current role type and refreshes the prompt.
    /// </summary>
    public void AfterBuy_WithRMB()///////////////// 花钱 买过去
    {
        heroRoot.UnlockHero();
        int index = (int)GodBLL.roleType;
        PlayerPrefs.SetString(strKey[index], strBuy);
        PlayerPrefs.Save();
        SetBuy();
    }
    #region 换斗士
    public void ClickLeftArrow()
    {
        // At index 0 the decrement gives -1, which is reset to 0 without calling ClickIcon, so
        // nothing moves.
        indexCurr--;
        if (indexCurr < 0)
        {
            indexCurr = 0;
        }
        else
        {
            ClickIcon(indexCurr);
        }
    }

    public void ClickRightArrow()
    {
        // At the last index the increment is clamped back and nothing moves. The tutorial step
        // advances in either case.
        indexCurr++;
        if (indexCurr > iHeroNum - 1)
        {
            indexCurr = iHeroNum - 1;
        }
        else
        {
            ClickIcon(indexCurr);
        }

        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }
    }
    #endregion
    /// <summary>
    /// Drag delta callback. The sign of x sets a flag, and one drag can set both flags.
    /// </summary>
    void OnDrag(Vector2 v2)
    {
        if (v2.x < 0)
        {
            isLeft = true;
        }
        if (v2.x > 0)
        {
            isRight = true;
        }
    }
    /// <summary>
    /// Acts only on release after a drag. A leftward drag (isLeft) moves to the next hero and is
    /// checked first, and a rightward drag moves to the previous one. Both flags reset afterwards,
    /// and a tap with no drag does nothing.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (isLeft)
        {
            if (isPressed)
            {

            }
            else
            {
                ClickRightArrow();
                isLeft = false;
                isRight = false;
            }
        }
        else if (isRight)
        {
            if (isPressed)
            {


            }
            else
            {
                ClickLeftArrow();
                isLeft = false;
                isRight = false;
            }
        }
    }

    /// <summary>
    /// Adds a TweenAlpha from 0.1 to 1 on the given object and names "Finished" as its end callback
    /// on that object.
    /// </summary>
    void AddedAlpha(GameObject obj)
    {
        Component com = obj.AddComponent("TweenAlpha");
        TweenAlpha ta = com as TweenAlpha;
        ta.enabled = true;

        ta.from = 0.1f;
        ta.to = 1f;
        obj.SetActive(true);
        ta.eventReceiver = obj;
        ta.callWhenFinished = "Finished";
    }
    /// <summary>
    /// Removes the TweenAlpha component found on this screen's own object.
    /// </summary>
    void Finished()
    {
        Destroy(gameObject.GetComponent<TweenAlpha>());
    }

    public TweenAlpha ta_1, ta_2;
    public TweenPosition tp_1, tp_2;
    int state1, state2;
    /// <summary>
    /// Parameterless callback type used for ShowTextEndCall.
    /// </summary>
    delegate void CallBack();

    #region 技能 属性界面
    /// <summary>
    /// Opens the lock view only when GodBLL.ins.button_cs is set.
    /// </summary>
    public void Click_ShuXing()
    {
        if (GodBLL.ins.button_cs)
        {
            GodBLL.ins.button_cs.ShowLockView();
        }
    }
    #endregion
}
