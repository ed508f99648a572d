/*
 * Drives a role's upgrade screen, covering three equipment lines and the role itself. Start builds
 * one icon per equipment id and sets the badges that show what the player can afford. Page 1 lists
 * the icons. OpenView2 fills page 2 for the chosen node. Upgrades are paid either with gold,
 * through GodBLL.publicData.JinBi_Cut, or through PayALL, whose single OnCallBack slot is set just
 * before each Pay call. A successful upgrade writes the new level into the shared GodBLL.roleData
 * entry and redraws the labels and badges. Gold add and cut events re-run the badge checks so they
 * follow the balance.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan.Tools;

public class WeaponRoot : MonoBehaviour
{
    /// <summary>
    /// Page 1 and page 2 are toggled as a pair, so exactly one of them is active after
    /// InitView_new, Click_Open2 or JumpHero_UP.
    /// </summary>
    public GameObject view1;//页面1
    public GameObject view2;//页面2

    /// <summary>
    /// 数据类
    /// </summary>
    public RoleData roleData;
    /// <summary>
    /// Parent transform that the equipment icon prefabs are created under in LoadArrData.
    /// </summary>
    public GameObject objParent;
    /// <summary>
    /// Role type number, set in Awake from GodBLL.GetTypeName. Start uses it as the first digit of
    /// each equipment id.
    /// </summary>
    public int index;

    /// <summary>
    /// 页面1的脚本数组
    /// </summary>
    WeaponIconNode[] iconNode;

    /// <summary>
    /// 源数据类 缓存
    /// </summary>
    public int[] id_Data;




    /// <summary>
    /// 页面2的控件们
    /// </summary>
    public UILabel v2Name;
    public UILabel v2Level;
    public UILabel v2Money;
    public UILabel v2Curr;
    public UILabel v2XiaoGuo;
    public UISprite v2Sprite;
    public GameObject objKey1;
    public GameObject objKey2;

    /// <summary>
    /// Pay code handed to PayALL.Pay. Click_LevelUp and ClickLevelUpMax overwrite it before each
    /// payment.
    /// </summary>
    SomeCode.Enum_PayCodeType ID_SomeCode = SomeCode.Enum_PayCodeType.装备升级;
    AndroidManager.Enum_PayID ID_androidPay = AndroidManager.Enum_PayID.装备升级;
    /// <summary>
    /// Node currently shown on page 2, set by OpenView2. Click_LevelUp, Act_Success and
    /// AddLevelArrFull read it without a null check, so a node must have been opened first.
    /// </summary>
    WeaponIconNode nodeCurr;

    /// <summary>
    /// 保存老的等级，用于满级升级时的 属性增加的文本
    /// </summary>
    int level_old;

    /// <summary>
    /// Role panel labels, filled by ShowRightText: current level with its text, next level's text,
    /// and the gold cost of the next level.
    /// </summary>
    public UILabel strLabel1;
    public UILabel strLabel2;
    public UILabel strLabel3;
    public Camera cCamera;
    public GameObject objLabel;
    public GameObject objLabel2;

    /// <summary>
    /// Holds the most recent attribute-gain text shown by Act_Success.
    /// </summary>
    string str_ShuXing_Add = string.Empty;

    /// <summary>
    /// Runs before Start, so index is ready when Start builds the equipment ids from it.
    /// </summary>
    void Awake()
    {
        //通过枚举来获得基本类型int值
        index = GodBLL.GetTypeName(GodBLL.roleType);
    }


    /// <summary>
    /// 刷新 感叹号
    /// </summary>
    void Start()
    {
        // Each id is the role number plus one, then a zero, then the slot number. For index 0 the
        // ids are 101, 102 and 103; for index 2 they are 301, 302 and 303.
        const int LENGTH = 3;
        id_Data = new int[LENGTH];
        for (int i = 0; i < LENGTH; i++)
        {
            string str = (index + 1) + "0" + (i + 1);
            id_Data[i] = int.Parse(str);
        }
        // LoadArrData must come before Set_TanHao, because Set_TanHao reads iconNode, which
        // LoadArrData creates.
        LoadArrData();
        Set_TanHao();

        //顺序不能换
        InitView_new();
        ShowRightText();
        Set_LevelupTanHao();

        // These are assignments, not additions, so this screen replaces any handler already stored
        // on publicData for gold changes.
        GodBLL.publicData.On_JinBi_Add = new PublicData.delegate_JinBi_Add(On_JinBi_Add);
        GodBLL.publicData.On_JinBi_Cut = new PublicData.delegate_JinBi_Cut(On_JinBi_Cut);
        if (objLabel != null)
        {
            objLabel.GetComponent<MM_ChangeLabel>().Set(SomeCode.Enum_PayCodeType.斗士满级);
        }
        if (objLabel2 != null)
        {
            objLabel2.GetComponent<MM_ChangeLabel>().Set(SomeCode.Enum_PayCodeType.装备满级);
        }

    }
    /// <summary>
    /// When gold rises, both the equipment badges and the role level-up badge are re-checked
    /// against the new balance.
    /// </summary>
    public void On_JinBi_Add()
    {
        Set_TanHao();
        Set_LevelupTanHao();
    }
    public void On_JinBi_Cut()
    {
        Set_TanHao();
        Set_LevelupTanHao();
    }
    /// <summary>
    /// Shows a node's badge only when it is below level 5 and its money is at most the current
    /// gold. Level 5 always hides the badge. Null nodes are skipped, and so is the whole loop while
    /// iconNode does not exist yet.
    /// </summary>
    void Set_TanHao()
    {
        for (int i = 0; i < id_Data.Length; i++)
        {
            if (iconNode == null)
                continue;
            if (iconNode[i] != null)
            {
                if( iconNode[i].level == 5)
                {
                    iconNode[i].objTanhao.SetActive(false);
                }
                else if (iconNode[i].money <= GodBLL.publicData.attrJinBi)
                {
                    iconNode[i].objTanhao.SetActive(true);
                }
                else
                {
                    iconNode[i].objTanhao.SetActive(false);
                }
            }
        }
    }



    /// <summary>
    /// 加载 数组类
    /// </summary>
    void LoadArrData()
    {
        // This local index is the raw enum value of roleType. It can differ from the field index,
        // which comes from GodBLL.GetTypeName.
        int index = (int)GodBLL.roleType;
        roleData = GodBLL.roleData[index];

        iconNode = new WeaponIconNode[id_Data.Length];
        for (int i = 0; i < id_Data.Length; i++)
        {
            // Icons are stacked 120 units apart from y = 170, so three icons sit at 170, 50 and
            // -70. Each receives its id, its 1-based slot number as the line type, and this root.
            Transform trans = ConstTools.LoadNewPrefab("weapon Icon", Enum_PrefabType.UI, objParent.transform);
            trans.localPosition = new Vector3(0, 170 - i * 120, 0);
            WeaponIconNode icon = trans.GetComponent<WeaponIconNode>();
            icon.InitNode(id_Data[i], i + 1, transform.GetComponent<WeaponRoot>());
            iconNode[i] = icon;
        }


    }



    /// <summary>
    /// 进入界面
    /// </summary>
    public void ClickEnterRole()
    {
        // Sets the global select-role state to 4. Nothing else on this screen changes.
        ConstValue.iSelectRoleState = 4;
    }






    //---------------------------------------------页面1-------------------------------------
    /// <summary>
    /// //初始化视图 回到页面1
    /// </summary>
    void InitView_new()
    {
        view1.SetActive(true);
        view2.SetActive(false);
        if (nodeCurr != null)
        {
            nodeCurr.DrawName_Level();
        }

    }





    //---------------------------------------------页面2-------------------------------------
    public void Click_Open2()
    {
        view1.SetActive(false);
        view2.SetActive(true);
    }

    /// <summary>
    /// A line-2 node with negative money is bought through a payment code rather than gold. For it,
    /// the button label text comes from MM_ChangeLabel and the gold cost line is hidden. Otherwise
    /// the label is reset to plain text with MM_ChangeLabel disabled.
    /// </summary>
    public void OpenView2(WeaponIconNode node)
    {
        nodeCurr = node;
        v2Name.text = ConstValue.strColor_yellow + node.strName + "[-]";
        v2Level.text = "等级:" + node.level + "级";
        v2Sprite.spriteName = node.spriteIcon.spriteName;
        v2Sprite.MakePixelPerfect();
        v2Curr.text = "当前属性:" + ConstValue.strColor_green + node.shuxing_curr + "[-]";
        MM_ChangeLabel k1_Text = objKey2.transform.FindChild("Label").GetComponent<MM_ChangeLabel>();
        k1_Text.enabled = false;
        objKey2.transform.FindChild("Label").GetComponent<UILabel>().text = "升级";
        if (node.typeLine == 2 && node.money < 0)
        {
            k1_Text.Set(SomeCode.Enum_PayCodeType.装备升级);
            k1_Text.enabled = true;

        }
        // Below level 5 the cost reads "cost/owned", green when affordable and red otherwise. At
        // level 5 both action keys are hidden and a max-level message replaces the cost.
        if (node.level < 5)
        {
            v2XiaoGuo.gameObject.SetActive(true);
            v2XiaoGuo.text = "升级效果:" + node.shuxing_xiaoguo;
            if (node.typeLine == 2 && node.money < 0)
            {
                v2Money.gameObject.SetActive(false);
            }
            else
            {
                v2Money.gameObject.SetActive(true);
                if (node.money <= GodBLL.publicData.attrJinBi)
                {
                    v2Money.text = "升级消耗金币:" + ConstValue.strColor_green + node.money + "[-]/" + GodBLL.publicData.attrJinBi;
                }
                else
                {
                    v2Money.text = "升级消耗金币:" + ConstValue.strColor_red + node.money + "[-]/" + GodBLL.publicData.attrJinBi;
                }
            }
            objKey1.SetActive(true);
            objKey2.SetActive(true);
        }
        else
        {
            v2XiaoGuo.gameObject.SetActive(false);
            v2Money.gameObject.SetActive(true);
            v2Money.text = "该装备已经满级";
            objKey1.SetActive(false);
            objKey2.SetActive(false);
        }
        Click_Open2();
    }

    /// <summary>
    /// 点击的叉叉
    /// </summary>
    public void ClickXX()
    {
        InitView_new();
    }




    /// <summary>
    /// 斗士满级
    /// </summary>
    public void Click_OneKeyFull_hero()
    {
        ClickLevelMax();
    }

    /// <summary>
    /// 斗士升级
    /// </summary>
    public void Click_LevelUp_hero()
    {
        ClickLevelUp();
    }
    /// <summary>
    /// 判断角色是否购买了
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static bool JudgeBuyHeroState(int index)
    {
        if (index == 0)
            return true;
        string str = PlayerPrefs.GetString(SelectRoleUiRoot.strKey[index]);
        if (!string.IsNullOrEmpty(str))
        {
            return true;
        }
        else return false;
    }
    /// <summary>
    /// 判断角色是否购买了
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static bool JudgeBuyHero(int index)
    {
        if (index == 0)
            return true;
        int curr  = (int)GodBLL.roleType;
        string str = PlayerPrefs.GetString(SelectRoleUiRoot.strKey[curr]);
        if (!string.IsNullOrEmpty(str))
        {
            return true;
        }
        else return false;
    }
    /// <summary>
    /// 判断英雄是否可以购买（尚未购买）
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    bool JudgeCanBuyHero(int index, ref string strHowMuchBuy)
    {
        int ownPrice = GodBLL.publicData.attrGouYu;
        switch (index)
        {
            case 0:
                Debug.Log("严重错误");
                break;
            case 1:
                int iStage = PlayerPrefs.GetInt("keyStage");
                if (iStage >= 3)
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
            case 3:
            case 4:
                strHowMuchBuy = "解锁<" + GodBLL.roleData[GodBLL.GetTypeName(GodBLL.roleType)].strName + "> ";
                strHowMuchBuy += "需要花费8元\n是否解锁";
                return false;
            default:
                Debug.Log("严重错误");
                break;
        }
        strHowMuchBuy = "尚未开放";
        return false;
    }

    /// <summary>
    /// 系统选角色滑动UI页面 升级按钮
    /// </summary>
    public void ClickLevelUp()
    {
        if (ConstValue.isUITeachModel)
        {
            ClickLevelUp_Teach();
            return;
        }
        int index = GodBLL.GetTypeName(GodBLL.roleType);
        if (JudgeBuyHero(index))
        {
            int curr = (int)GodBLL.roleType;
            int orileve = GodBLL.roleData[curr].level;
            int price = 0;

            //满级
            if (orileve >= GodBLL.roleData[curr].levelMax)
            {
                Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "斗士已经最高等级");
                MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "确定");
                return;
            }


            price = GodBLL.publicData.LvevlUpJinBi(index, orileve);
            if (price == -1)
            {
                Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "斗士已经最高等级");
                MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "确定");
                return;
            }
            else if (price <= GodBLL.publicData.attrJinBi)
            {

                string str = "斗士升级需" + ConstValue.strColor_red + price +
                     "[-]金币\n是否消耗金币升级";
                // The list holds "SUC", which makes LevelUpHero(List) take the gold-paying branch
                // when the dialog calls it back.
                List<object> sendList = new List<object>();
                sendList.Add("SUC");
                Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo_Close, str, LevelMaxHero, LevelUpHero, null, sendList);
                string str1 = "一键满级";
                MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.ButtonRight, str1, "升级", "zjm-an-z1", "zjm-an-z2", "slsb-an-z1", "slsb-an-z2");
            }
            else
            {
                // When gold is short, the dialog offers only the one-key max, which goes through
                // payment instead of gold.
                string str = "您的金币不足，斗士升级需要" + ConstValue.strColor_red + price
                    + "[-]金币，立即一键满级吧！";
                Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, str, new MessageBox.ButtonYesEvent(LevelMaxHero), null, null, null);
                string str1 = "一键满级";
                MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.ButtonLeft, str1, string.Empty, "slsb-an-z1", "slsb-an-z2", "slsb-an-z1", "slsb-an-z2");
            }
        }
        else
        {
            // For a role not yet owned, only index 1 gets a message. Other indexes do nothing.
            if (index == 1)
            {
                SHow_OneKey("该斗士尚未解锁，通过第五关后将自动解锁");
            }
        }
    }
    /// <summary>
    /// Uses the gold branch of LevelUpHero directly, without the price or ownership checks of
    /// ClickLevelUp.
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
    /// 系统选角色滑动UI页面 一键满级
    /// </summary>
    public void ClickLevelMax()
    {
        int index = GodBLL.GetTypeName(GodBLL.roleType);
        if (JudgeBuyHero(index))
        {
            int curr = (int)GodBLL.roleType;
            int orileve = GodBLL.roleData[curr].level;

            //满级
            if (orileve >= GodBLL.roleData[curr].levelMax)
            {
                Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "斗士已经最高等级");
                MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "确定");
                return;
            }
            LevelMaxHero(null);


        }
        else
        {
            if (index == 1)
            {
                SHow_OneKey("该斗士尚未解锁，通过第五关后将自动解锁");
            }

        }
    }
    /// <summary>
    /// 弹出一键满级提示框
    /// </summary>
    /// <param name="str"></param>
    void SHow_OneKey(string str)
    {
        Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, str);
        MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "确定");
    }

    /// <summary>
    /// 升级
    /// </summary>
    /// <param name="something"></param>
    void LevelUpHero(List<object> something)
    {
        string before = (string)something[0];
        if (before == "BUY")
        {
            Debug.LogError("严重错误，赶紧查bug");
        }
        else if (before == "SUC")
        {
            LevelUpHero(before);
        }
        else
        {
            Debug.LogError("角色升级时发现意外参数");
        }

    }

    /// <summary>
    /// 支付回调函数 升级
    /// </summary>
    /// <param name="something"></param>
    /// <param name="result"></param>
    void PayForLevelUp(List<object> something, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Succeeded)
        {
            string before = (string)something[0];
            LevelUpHero(before);
            //统计
            CountTools.UM_Pay(AndroidManager.Enum_PayID.升级斗士, 2, 1, 0);
        }

    }
    /// <summary>
    /// 支付回到或者免费角色升级
    /// </summary>
    /// <param name="str"></param>
    void LevelUpHero(string str)
    {
        if (str.Equals("SUC"))
        {

            int index = (int)GodBLL.roleType;
            int typeRole = GodBLL.GetTypeName(GodBLL.roleType);
            int need = GodBLL.publicData.LvevlUpJinBi(typeRole, GodBLL.roleData[index].level);

            //统计
            CountTools.UM_Buy(AndroidManager.Enum_PayID.升级斗士, 1, need);

            GodBLL.publicData.JinBi_Cut(need);
            GodBLL.ins.anchorRT.DrawJinBi();
            //等级要在弹字之后，否则弹出的字就不对了哦亲
            PopupLabelBLL.ShowLabel(Vector3.zero, ConstValue.strRoleLevelupText[typeRole], Color.green);

            // The level is saved at once, and ShowRightText redraws the panel for the new level.
            GodBLL.roleData[index].level++;
            GodBLL.roleData[index].Save();
            ShowRightText();

            //升级特效
            ConstTools.LevelUp_TanMuEffect(transform);
        }
        else if (str.Equals("BUY"))
        {
            int index = (int)GodBLL.roleType;
            GodBLL.roleData[index].level++;
            GodBLL.roleData[index].Save();
            ShowRightText();

            //升级特效
            ConstTools.LevelUp_TanMuEffect(transform);
        }
    }


    /// <summary>
    /// 准备满级
    /// </summary>
    /// <param name="nothing"></param>
    void LevelMaxHero(List<object> nothing)
    {
        PayALL.OnCallBack = PayForLevelMax;
        PayALL.Pay(SomeCode.Enum_PayCodeType.斗士满级);
    }
    /// <summary>
    /// 支付回调函数 满级
    /// </summary>
    /// <param name="result"></param>
    void PayForLevelMax(List<object> nothing, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Succeeded)
        {
            LevelMaxHero();

            //统计
            CountTools.UM_Pay(AndroidManager.Enum_PayID.斗士满级, 4, 1, 0);
        }

    }
    /// <summary>
    /// Sets the role straight to level 5, whatever its current level, and saves it. No gold is
    /// charged here; the payment has already succeeded.
    /// </summary>
    void LevelMaxHero()
    {
        int index = (int)GodBLL.roleType;
        GodBLL.roleData[index].level = 5;
        GodBLL.roleData[index].Save();
        ShowRightText();

        //升级特效
        ConstTools.LevelUp_TanMuEffect(transform);
    }



    /// <summary>
    /// 根据等级更新文本显示
    /// </summary>
    void ShowRightText()
    {
        int typeName = GodBLL.GetTypeName(GodBLL.roleType);
        int iLevelData = GodBLL.roleData[(int)GodBLL.roleType].level;
        string strLeve = "Lv." + iLevelData.ToString() + "\n";
        strLeve += ConstValue.strRoleText[typeName, iLevelData - 1];
        strLabel1.text = strLeve;
        if (iLevelData < 5)
        {
            objLevelupButton.SetActive(true);
            objMaxLevelHide.SetActive(true);
            objMaxLevelShow.SetActive(false);

            string strShuxing = ConstValue.strRoleText[typeName, iLevelData];
            strLabel2.text = strShuxing;

            int need = GodBLL.publicData.LvevlUpJinBi(typeName, iLevelData);
            string strMoney = need.ToString();
            strLabel3.text = strMoney;
        }
        else
        {
            objLevelupButton.SetActive(false);
            objMaxLevelHide.SetActive(false);
            objMaxLevelShow.SetActive(true);
        }
    }

    public GameObject objLevelupButton;
    public GameObject objLevelupTanHao;
    /// <summary>
    /// 刷新感叹号
    /// </summary>
    public void Set_LevelupTanHao()
    {
        int curr = (int)GodBLL.roleType;
        int typeRole = GodBLL.GetTypeName(GodBLL.roleType);
        int ourLevel = GodBLL.roleData[curr].level;
        if(objLevelupTanHao != null)
        {
            if (ourLevel < 5)
            {
                int need = GodBLL.publicData.LvevlUpJinBi(typeRole, ourLevel);
                if (GodBLL.publicData.attrJinBi >= need)
                {
                    objLevelupTanHao.SetActive(true);
                }
                else
                {
                    objLevelupTanHao.SetActive(false);
                }
            }
            else
            {
                objLevelupTanHao.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 满级的话显示一键满级的文本
    /// </summary>
    public GameObject objMaxLevelHide;
    public GameObject objMaxLevelShow;



    /// <summary>
    /// Passed as the second callback of the equipment-level dialog. It returns to page 1 without
    /// upgrading anything.
    /// </summary>
    void JumpHero_UP()
    {
        view1.SetActive(true);
        view2.SetActive(false);
    }
    void OnDestroy()
    {
    }

    /// <summary>
    /// Starts the paid equipment max-level flow for nodeCurr.
    /// </summary>
    public void Click_OneKeyFull()
    {
        ClickLevelUpMax();
    }
    /// <summary>
    /// The tutorial step advances here and again at the end of the method, unless an early return
    /// happens first. An equipment piece cannot be upgraded past what nodeCurr.JudgeLevel allows.
    /// In that case the player is offered either the paid max-level flow or a return to page 1.
    /// </summary>
    public void Click_LevelUp()
    {
        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }
        if (!nodeCurr.JudgeLevel())
        {

            Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo_Close, "装备等级不能高过该斗士等级\n是否前去升级角色", ClickLevelUpMax, JumpHero_UP);
            string str = "一键满级";
            MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, str, "升级角色", "zjm-an-z1", "zjm-an-z2", "zjm-an-z1", "zjm-an-z2");
            return;
        }
        if (nodeCurr.money < 0)
        {
            switch (nodeCurr.typeLine)
            {
                case 1://因为武器是直接升到满级，这里就不用了
                    break;
                case 2://披风满级
                    ID_SomeCode = SomeCode.Enum_PayCodeType.装备升级;
                    PayALL.OnCallBack = CallPayCallBack_Up_1;
                    PayALL.Pay(ID_SomeCode);
                    return;
                case 3://鞋子直接满级
                    break;
            }
        }
        int have = GodBLL.publicData.attrJinBi;
        //你的金币不足,是否直接升到满级
        if (have < nodeCurr.money)
        {
            // Short on gold: confirming the dialog starts the paid max-level flow.
            Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, Text.textPublic[7] + "是否直接升到满级", ClickLevelUpMax);
            MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "确定");
        }
        else
        {
            // The upgrade runs only if JinBi_Cut reports success. The badges and the gold display
            // are refreshed before the level changes.
            if (GodBLL.publicData.JinBi_Cut(nodeCurr.money))
            {
                Set_TanHao();
                GodBLL.ins.anchorRT.DrawJinBi();
                //统计
                CountTools.UM_Buy(AndroidManager.Enum_PayID.装备升级, 1, nodeCurr.money);

                Act_Success(false);
            }
        }



        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }
    }
    /// <summary>
    /// Plays a popup on High quality and an effect otherwise. It then raises the level and pops the
    /// attribute gains. Finally it returns to page 1 through InitView_new, although AddLevelArr has
    /// just reopened page 2.
    /// </summary>
    void Act_Success(bool isFull)
    {
        if ((int)GodBLL.quality == (int)Enum_ResolutionType.High)
        {
            GamePopupBLL.AddMissionFinishPopup("装备升级成功", string.Empty);
        }
        else
        {
            ConstTools.LevelUp_TanMuEffect(transform);
        }



        if (isFull)
        {
            // AddLevelArrFull stores level_old before the loop reads it. From level_old 2, the
            // loop pops the data for indexes 2, 3 and 4, which is three labels, one per level
            // gained.
            AddLevelArrFull(nodeCurr.typeLine);

            //按理应该都不为空,保险起见，还是先赋值"获取数据失败"
            str_ShuXing_Add = "获取数据失败";
            //注意：跳出的文本是跳属性的变化吧。
            for (int i = level_old; i < 5; i++)
            {
                str_ShuXing_Add = GodBLL.publicData.GetWeaponData(nodeCurr.ID, i, 6);
                PopupLabelBLL.ShowLabel(Vector3.zero, str_ShuXing_Add, Color.green);
            }
        }
        else
        {
            // After the increment, the data index is the new level minus one. This matches the
            // full path, where index level_old is the first level gained.
            AddLevelArr(nodeCurr.typeLine);

            //按理应该都不为空,保险起见，还是先赋值"获取数据失败"
            str_ShuXing_Add = "获取数据失败";
                str_ShuXing_Add = GodBLL.publicData.GetWeaponData(nodeCurr.ID, nodeCurr.level - 1, 6);
                PopupLabelBLL.ShowLabel(Vector3.zero, str_ShuXing_Add, Color.green);
        }
        Set_TanHao();
        InitView_new();
    }
    /// <summary>
    /// Sets the max-level pay code and callback together, so the result reaches CallPayCallBack_Up.
    /// </summary>
    public void ClickLevelUpMax()
    {
        ID_SomeCode = SomeCode.Enum_PayCodeType.装备满级;
        PayALL.OnCallBack = CallPayCallBack_Up;
        PayALL.Pay(ID_SomeCode);
    }
    /// <summary>
    /// Payment result for a single paid level. Failure only logs.
    /// </summary>
    void CallPayCallBack_Up_1(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Succeeded)
        {
            Act_Success(false);
        }
        else
        {
            Debug.Log("----------------购买失败");
        }
    }
    /// <summary>
    /// Payment result for the max-level purchase. Success applies the full upgrade.
    /// </summary>
    void CallPayCallBack_Up(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Succeeded)
        {
            Act_Success(true);
        }
        else
        {
            Debug.Log("----------------购买失败");
        }
    }

    /// <summary>
    /// 根据Id，未来数值表格布局更灵活
    /// </summary>
    void AddLevelArr(int typeLine)
    {
        switch (typeLine)
        {
            case 1:
                roleData.levelWeapon++;
                if (nodeCurr != null)
                {
                    nodeCurr.level = roleData.levelWeapon;
                    nodeCurr.DrawShuXing_Money();
                    OpenView2(nodeCurr);
                }
                break;
            case 2:
                roleData.levelCamail++;
                if (nodeCurr != null)
                {
                    nodeCurr.level = roleData.levelCamail;
                    nodeCurr.DrawShuXing_Money();
                    OpenView2(nodeCurr);
                }
                break;
            case 3:
                roleData.levelShoes++;
                if (nodeCurr != null)
                {
                    nodeCurr.level = roleData.levelShoes;
                    nodeCurr.DrawShuXing_Money();
                    OpenView2(nodeCurr);
                }
                break;

        }
        GodBLL.missionData.AddOtherCount(CollectData.Enum_CountType.EquipmentUpdateTime, 1);
        GodBLL.roleData[(int)GodBLL.roleType] = roleData;
    }
    /// <summary>
    /// level_old is set only for line types 1 to 3. The mission counter gets 5 - level_old updates,
    /// so raising a piece from level 2 counts 3. Each case sets the level to that line's max field
    /// from roleData.
    /// </summary>
    void AddLevelArrFull(int typeLine)
    {

        switch (typeLine)
        {
            case 1:
                roleData.levelWeapon = roleData.iLevelWeaponMax;
                level_old = nodeCurr.level;
                nodeCurr.level = roleData.levelWeapon;
                nodeCurr.DrawShuXing_Money();
                OpenView2(nodeCurr);
                break;
            case 2:
                roleData.levelCamail = roleData.iLevelCamailMax;
                level_old = nodeCurr.level;
                nodeCurr.level = roleData.levelCamail;
                nodeCurr.DrawShuXing_Money();
                OpenView2(nodeCurr);
                break;
            case 3:
                roleData.levelShoes = roleData.iLevelShoesMax;
                level_old = nodeCurr.level;
                nodeCurr.level = roleData.levelShoes;
                nodeCurr.DrawShuXing_Money();
                OpenView2(nodeCurr);
                break;

        }
        GodBLL.missionData.AddOtherCount(CollectData.Enum_CountType.EquipmentUpdateTime, 5 - level_old);
        GodBLL.roleData[(int)GodBLL.roleType] = roleData;
    }
}
