/*
 * Shows a gift-pack panel and grants its contents after payment. Awake pauses a running game and
 * OnDestroy resumes it. Init takes a pack constant, chooses the item id and payment codes, parses
 * the pack's data into node_LiBao through GetLiBao_new, builds one row per item in InitLiBaoNode,
 * then arranges the buttons. Click2 starts payment, and on success GetLiBaoData credits the items
 * through Save_LiBao_Data, applies pack-specific unlocks, refreshes the HUD and may close the
 * panel. The activation-code pack is credited directly in Init, and Click1 closes the panel in a
 * way that depends on where it was opened.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using dradevan.Item;
using dradevan.Tools;
using static SomeCode;
using static AndroidManager;

/// <summary>
/// 礼包UI界面
/// </summary>
public class LiBaoRoot : MonoBehaviour {
    /// <summary>
    /// These constants are both Init's switch keys and indices into node_LiBao, whose six slots
    /// cover 0 to 5.
    /// </summary>
    public const int LIBAO_ID_TUHAO = 0;
    public const int LIBAO_ID_CHAOZHI = 1;
    public const int LIBAO_ID_GANEN = 2;
    public const int LIBAO_ID_JIHUOMA = 3;
    public const int LIBAO_ID_TIYAN = 4;
    public const int LIBAO_ID_YUANDAN = 5;

    /// <summary>
    /// When the bottom view is LiBao, ReturnBack casts this to DaoJuUiRoot, calls InItData on it
    /// and clears it.
    /// </summary>
    [HideInInspector]
    public static Object obj_CS = null;
    public GameObject objWin;               //挂载道具Cs的爹
    private string nameLiBao;               // 礼包名字
    public UILabel labelNameLiBao;          // 礼包标题
    /// <summary>
    /// Only the slot at typeLiBao is filled.
    /// </summary>
    private LiBaoNode[] node_LiBao;         // 礼包节点
    private int typeLiBao;                  // 单前礼包类型
    public GameObject objKey;               // 按键爹
    public GameObject objButton1;          
    public GameObject objButton2;
    public GameObject objButton3;
    public GameObject objButton4;
    public UISprite spriteButton;           // 按键表情
    public GameUIRootBLL uiRoot = null;     // UI根脚本(笨蛋版)
    public DaoJuUiRoot djRoot;              // (1号)获得道具按钮事件
    /// <summary>
    /// Together with isGaming, this picks Click1's closing path.
    /// </summary>
    public bool isMainMenu = false;         // 判断界面弹出位置
    public bool isGaming;                   // 判断界面弹出位置
    public GameObject objPanel;             // 透明的碰撞板
    /// <summary>
    /// A jump view starts without the blocking panel.
    /// </summary>
    public bool isJumpView1;                // 该界面,是跳转界面

    #region 1号界面新加功能
    public GameObject objYouhui;            //优惠促销界面
    public GameObject objXS;                ////优惠促销限时
    public GameObject objBack;              //除了砸黑匣子界面,换背景
    public GameObject objIcon;              //除了砸黑匣子界面,关掉IconButton
    public GameObject objButtonX;           //点击X,返回界面
    public GameObject[] objDifferentBack;   //根绝打开奖励类型，不同的背景颜色   
    public GameObject objBiaoZhi;           // 提示看的标志(有点废)
    public GameObject objTittle;            // 标题
    #endregion

    /// <summary>
    /// These defaults stay in place for the packs whose Init case does not set them (gratitude and
    /// activation-code).
    /// </summary>
    private SomeCode.Enum_PayCodeType ID_SomeCode = SomeCode.Enum_PayCodeType.购买复活;
    private Enum_PayID ID_androidPay = Enum_PayID.购买复活;

    private void Awake() {
        // Only a running game is paused, and OnDestroy resumes only if the state is still the UI
        // pause, so a state change made meanwhile is kept.
        if (GodBLL.gameState == Enum_GameState.Game_Running) {
            GodBLL.gameState = Enum_GameState.Game_UI_Pause;
        }
    }

    private void OnDestroy() {
        if (GodBLL.gameState == Enum_GameState.Game_UI_Pause) {
            GodBLL.gameState = Enum_GameState.Game_Running;
        }
    }

    private void Start() {

    }

    /// <summary>
    /// 所有礼包初始化必须有这个函数
    /// </summary>
    /// <param name="type"></param>
    public void Init(int type) {
        // Init must run before any button is used, because it builds node_LiBao.
        objTittle.SetActive(true);
        objBiaoZhi.transform.localPosition = new Vector3(-150, 340, 0);
        if (isJumpView1) {
            objPanel.SetActive(false);
        } else {
            objPanel.SetActive(true);
        }


        typeLiBao = type;
        Enum_ItemID id1 = Enum_ItemID.None;
        
        #region s 次数获取礼包ID

        UnityEngine.Transform tranLabel;
        MM_ChangeLabel cs_change = null;
        // If objButton2's "Label" child has MM_ChangeLabel, it is given the pay code of the
        // tycoon, trial or new-year pack.
        tranLabel = objButton2.transform.FindChild("Label");
        if (tranLabel != null) {
             cs_change = tranLabel.GetComponent<MM_ChangeLabel>();
        }

        if (objMM_1FenQian != null) {
            objMM_1FenQian.SetActive(false);
        }

        // An unknown type leaves id1 as None, so no item data or rows are built.
        switch (typeLiBao) {
            case LIBAO_ID_TUHAO:
             
                id1 = Enum_ItemID.TuHaoLiBao;
                objYouhui.SetActive(true);          // 优惠促销界面
                objXS.SetActive(true);              // 优惠促销限时
                ID_SomeCode = SomeCode.Enum_PayCodeType.土豪大礼包;
                ID_androidPay = Enum_PayID.土豪大礼包;
                if (cs_change != null) {
                    cs_change.Set(SomeCode.Enum_PayCodeType.土豪大礼包);
                }

                break;
            case LIBAO_ID_CHAOZHI:
              
                id1 = Enum_ItemID.ChaoZhiLiBao;
                objYouhui.SetActive(false);         // 优惠促销界面
                objXS.SetActive(false);             // 优惠促销限时
                ID_SomeCode = SomeCode.Enum_PayCodeType.超值大礼包;
                ID_androidPay = Enum_PayID.超值大礼包;
                break;
            case LIBAO_ID_GANEN:    

                id1 = Enum_ItemID.GanEnLiBao;
                objYouhui.SetActive(false);         // 优惠促销界面
                objXS.SetActive(false);             // 优惠促销限时
                break;
            case LIBAO_ID_JIHUOMA:

                id1 = Enum_ItemID.JiHuoMaLiBao;
                objYouhui.SetActive(false);         // 优惠促销界面
                objXS.SetActive(false);             // 优惠促销限时
                break;
            case LIBAO_ID_TIYAN:

                id1 = Enum_ItemID.LiBao_TiYan;
                objYouhui.SetActive(true);              // 优惠促销界面
                objXS.SetActive(true);                  // 优惠促销限时
                if (cs_change != null) {
                    cs_change.Set(SomeCode.Enum_PayCodeType.体验礼包);
                }
                ID_SomeCode = SomeCode.Enum_PayCodeType.体验礼包;
                ID_androidPay = Enum_PayID.体验礼包;
                break;
            case LIBAO_ID_YUANDAN:

                id1 = Enum_ItemID.LiBao_YuanDan;
                objYouhui.SetActive(true);              // 优惠促销界面
                objXS.SetActive(true);                  // 优惠促销限时
                if (cs_change != null) {
                    cs_change.Set(SomeCode.Enum_PayCodeType.元旦礼包);
                }
                ID_SomeCode = SomeCode.Enum_PayCodeType.元旦礼包;
                ID_androidPay = Enum_PayID.元旦礼包;
                break;
        }
        #endregion

        // GetLiBao_new must run first, because InitLiBaoNode reads the node it fills.
        if (id1 != Enum_ItemID.None) {
            node_LiBao = new LiBaoNode[6];
            // Field count: two header fields, then one field per item.
            int len1 = GodBLL.publicData.GetLiBaoDataLength(id1);
            GetLiBao_new(typeLiBao, id1, len1);

            InitLiBaoNode(id1, typeLiBao);
        } 

        // The activation-code pack shows only button 4 with the "qd" sprite and credits its items
        // immediately, without payment.
        if (typeLiBao == LIBAO_ID_JIHUOMA) {
            objButton1.SetActive(false);
            objButton2.SetActive(false);
            objButton3.SetActive(false);
            objButton4.SetActive(true);
            spriteButton.spriteName = "qd";
            spriteButton.MakePixelPerfect();
            Save_LiBao_Data();
        } else {
            // Shows buttons 1 and 2 and hides 3 and 4.
            SetButtonActive(true);
        }

        // 设置按键的位置
        objKey.transform.localPosition = new Vector3(100, -103, 0);

        // Button 2 and 3 sit at x -100 for the trial pack, -190 for new-year and 0 otherwise; the
        // icon is hidden for the first two.
        if (typeLiBao == LIBAO_ID_TIYAN) {       // 体验版本
            objBack.SetActive(true);
            objIcon.SetActive(false);

            objButton2.transform.localPosition = new Vector3(-100, -30, 0);
            objButton3.transform.localPosition = new Vector3(-100, -30, 0);

        } else if (typeLiBao == LIBAO_ID_YUANDAN) {
            objBack.SetActive(true);
            objIcon.SetActive(false);

            objButton2.transform.localPosition = new Vector3(-190, -30, 0);
            objButton3.transform.localPosition = new Vector3(-190, -30, 0);

        } else {                                // 除了体验礼包
            objBack.SetActive(true);
            objIcon.SetActive(true);

            objButton2.transform.localPosition = new Vector3(0, -30, 0);
            objButton3.transform.localPosition = new Vector3(0, -30, 0);
        }

        objButtonX.SetActive(true);
    }
    
    /// <summary>
    /// 存放 礼包道具
    /// </summary>
    private void Save_LiBao_Data() {
        // Credits each item of the current pack, coins through JinBi_Add and everything else
        // through ChangeItemNum with its count.
        for (int i = 0; i < node_LiBao[typeLiBao].itemNum; i++) {
            Enum_ItemID id1 = node_LiBao[typeLiBao].enumId[i];
            int numItem = node_LiBao[typeLiBao].num[i];

            #region 保存道具数据
            if (id1.Equals(Enum_ItemID.Coin)) {
                if (isJumpView1) {
                    GodBLL.publicData.JinBi_Add(numItem);
                } else {
                    GodBLL.publicData.JinBi_Add(numItem);
                }
            } else {
                GodBLL.publicData.ChangeItemNum(id1, numItem);
            }
            #endregion
        }
    }

    /// <summary>
    /// 切换 背景颜色
    /// </summary>
    /// <param name="id"></param>
    private void QieHuan_LiBao_BeiJing(int id) {
        // Maps the pack's item id to a background: tycoon 0, trial 1, full-revive 2, new-year 4;
        // any other id leaves index -1 and hides them all.
        Enum_ItemID enumItemID = (Enum_ItemID)id;
        int index = -1;

        switch (enumItemID) {
            case Enum_ItemID.LiBao_YuanDan:
                index = 4;
                break;
            case Enum_ItemID.TuHaoLiBao:
                index = 0;
                break;
            case Enum_ItemID.ManXueFuHuoLiBao:
                index = 2;
                break;
            case Enum_ItemID.LiBao_TiYan:
                index = 1;
                break;
        }


        for (int i = 0; i < objDifferentBack.Length; i++) {
            if (i == index) {
                objDifferentBack[i].SetActive(true);
            } else {
                objDifferentBack[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 初始化界面 不同礼包节点
    /// </summary>
    /// <param name="libao"></param>
    /// <param name="index"></param>
    public void InitLiBaoNode(Enum_ItemID libao, int index) {

        // The index is the pack constant, the slot GetLiBao_new filled.
        nameLiBao = ConstValue.GetNameItemId(node_LiBao[index].id);

        QieHuan_LiBao_BeiJing(node_LiBao[index].id);

        // Only the activation-code pack shows its title here, as "获得" plus the name at size 35;
        // other packs keep it hidden at size 50.
        if (libao.Equals(Enum_ItemID.JiHuoMaLiBao)) {
            labelNameLiBao.text = "获得" + nameLiBao;
            labelNameLiBao.fontSize = 35;
            labelNameLiBao.gameObject.SetActive(true);
        } else {
            labelNameLiBao.text = nameLiBao;
            labelNameLiBao.fontSize = 50;
            labelNameLiBao.gameObject.SetActive(false);
        }

        

        int len = node_LiBao[index].itemNum;
        // Each item gets a row instance under objWin, labelled with its name and count, for
        // example "name x5", plus its icon.
        GameObject father = Resources.Load("Prefabs/UI/DaoJuLine new 4") as GameObject;

        for (int i = 0; i < len; i++) {
            GameObject changigju1 = Object.Instantiate(father, Vector3.zero, Quaternion.identity) as GameObject;
            changigju1.transform.parent = objWin.transform;

            // 设置道具的数字
            var num = "x" + node_LiBao[index].num[i];

            var text = node_LiBao[index].textName[i] + " " + num;

            var srpiteName = node_LiBao[index].iconName[i];
            changigju1.transform.GetComponent<DaoJuLiBao>().Init(i, text, srpiteName);
        }

        // Value and new-year packs add one extra row at index len with the unlock text and a fixed
        // sprite.
        if (libao.Equals(Enum_ItemID.ChaoZhiLiBao)) {
            var textLock = node_LiBao[index].textLock;
            var srpiteName = "tuoshen";     // 拓神，固定图片
            GameObject changigju12 = Object.Instantiate(father, Vector3.zero, Quaternion.identity) as GameObject;
            changigju12.transform.parent = objWin.transform;
            changigju12.transform.GetComponent<DaoJuLiBao>().Init(len, textLock, srpiteName);
        } else if (libao.Equals(Enum_ItemID.LiBao_YuanDan)) {
            var textLock = node_LiBao[index].textLock;
            string srpiteName = "shuishen";     // 水神，固定图片
            GameObject changigju12 = Object.Instantiate(father, Vector3.zero, Quaternion.identity) as GameObject;
            changigju12.transform.parent = objWin.transform;
            changigju12.transform.GetComponent<DaoJuLiBao>().Init(len, textLock, srpiteName);
        } 

        // 箱子里的道具，四个数以下只有一行
        if (len == 2) {
            // The offset depends on the item count only: 2 items give y -60, 3 give -30 and any
            // other count gives 0. The extra unlock row is not counted.
            objWin.transform.localPosition = new Vector3(0, -60, 0);
        } else if (len == 3) {
            objWin.transform.localPosition = new Vector3(0, -30, 0);
        } else {
            objWin.transform.localPosition = new Vector3(0, 0, 0);
        } 
    }

    /// <summary>
    /// Reads the pack data: field 0 is the item id used for the name, field 1 the daily open limit,
    /// and each later field is "itemId*count", so "12*3" gives item 12 with count 3. A field
    /// without '*' or with a non-number throws, and a length under 2 gives a negative array size,
    /// which throws.
    /// </summary>
    string GetLiBao_new(int ii, Enum_ItemID libaoId, int len) {

        int itemNumber = len - 2;       // 道具的数量

        int id = int.Parse(GodBLL.publicData.GetLiBaoData(libaoId, 0));
        nameLiBao = ConstValue.GetNameItemId(id);
        labelNameLiBao.text = nameLiBao;
        labelNameLiBao.gameObject.SetActive(false);

        int maxNumTime = int.Parse(GodBLL.publicData.GetLiBaoData(libaoId, 1)); // 每天允许打开的次数
        
        node_LiBao[ii] = new LiBaoNode(libaoId, id, maxNumTime);

        // Always equal to i.
        int iii1 = 0;
        node_LiBao[ii].itemId = new int[itemNumber];
        node_LiBao[ii].enumId = new Enum_ItemID[itemNumber];
        node_LiBao[ii].iconName = new string[itemNumber];
        node_LiBao[ii].textName = new string[itemNumber];
        node_LiBao[ii].num = new int[itemNumber];
        node_LiBao[ii].itemNum = itemNumber;

        
        for (int i = 0; i < itemNumber; i++) {
            string str3 = GodBLL.publicData.GetLiBaoData(libaoId, i + 2);

            string []str4 = str3.Split('*');

            int itemNum = int.Parse(str4[0]);

            // 保存道具类型
            node_LiBao[ii].itemId[iii1] = itemNum;
            node_LiBao[ii].enumId[iii1] = (Enum_ItemID) itemNum;

            // 获取道具的材质名字
            node_LiBao[ii].iconName[iii1] = ConstValue.GetPngNameItem((Enum_ItemID)itemNum);

            // 获取道具的数量
            node_LiBao[ii].num[iii1] = int.Parse(str4[1]);

            // 获取道具的名字
            node_LiBao[ii].textName[iii1] = ConstValue.GetNameItem((Enum_ItemID)itemNum);

            // 保存武器解锁提示
            if (libaoId.Equals(Enum_ItemID.ChaoZhiLiBao)) {
                // The unlock text is set on every pass, to the same value each time.
                node_LiBao[ii].textLock = GodBLL.publicData.LiBao_14_Text;
            } else if (libaoId.Equals(Enum_ItemID.LiBao_YuanDan)) {
                node_LiBao[ii].textLock = GodBLL.publicData.LiBao_31_Text;
            }

            iii1++;
        }

        // Always returns an empty string, and Init ignores the result.
        string str6 = string.Empty;

        return str6;
    }
        


    #region 按键响应

    /// <summary>
    /// 获取奖励
    /// </summary>
    private void GetLiBaoData() {
        // 关闭优惠券
        objYouhui.SetActive(false);
        // Runs only from a successful payment. It hides the promotions, credits the items, swaps
        // the title for "获得以下物品" and leaves only button 3 visible.
        objXS.SetActive(false);                  // 优惠促销限时

        objKey.transform.localPosition = new Vector3(0, -103, 0);

        // 获取道具
        Save_LiBao_Data();

        // 获取文本
        labelNameLiBao.gameObject.SetActive(true);
        labelNameLiBao.text = "获得以下物品";

        // 获取标志
        objBiaoZhi.transform.localPosition = new Vector3(0, 340, 0);
        objTittle.SetActive(false);

        SetButtonActive(false);

        #region 重新赋值

        // 赋值是否购买
        if (ID_SomeCode == SomeCode.Enum_PayCodeType.土豪大礼包) {

        } else if (ID_SomeCode == SomeCode.Enum_PayCodeType.超值大礼包) {

        } else if (ID_SomeCode == SomeCode.Enum_PayCodeType.满血复活大礼包) {

        } else if (ID_SomeCode == SomeCode.Enum_PayCodeType.体验礼包) {
            // The trial pack is recorded under its PlayerPrefs key as 1 and saved right away.
            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyLiBaoTiYan.ToString(), 1);
            PlayerPrefs.Save();
        } else if (ID_SomeCode == SomeCode.Enum_PayCodeType.元旦礼包) {
            // The new-year pack unlocks the water-god role and announces it, with the in-game
            // popup when GameRootBLL.ins exists and a floating label otherwise.
            GodBLL.ins.UnlockTheRole(RoleData.RoleType.ShuiShen);

            if (GameRootBLL.ins == null) {
                PopupLabelBLL.ShowLabel(Vector3.zero, "获得新斗士 水神", Color.yellow);
            } else {
                GamePopupBLL.AddMissionFinishPopup("获得新斗士 水神", string.Empty);
            }
        }


        #endregion

        #region 刘奖提示界面的兼容
        // HUD counters are redrawn only when the panel was opened from one of these roots.
        if (uiRoot != null) {
            GodBLL.ins.anchorLT.DrawHeart_DaoJu();
            GodBLL.ins.anchorRT.DrawJinBi();
            uiRoot.DrawLeft_num();
            uiRoot.DrawRB_num();
        } else {

        }

        if (djRoot != null) {
            GodBLL.ins.anchorRT.DrawJinBi();
        }
        #endregion

        // 通用方法: 礼包界面中，点击按键最后的函数
        if (ReturnBack()) {
            // Only the tycoon, trial and new-year packs close automatically after the reward; the
            // rest stay open on button 3.
            isMainMenu = false;
            ClickDestroy();
        }
    }

    public GameObject objMM_1FenQian;
    /// <summary>
    /// True shows buttons 1 and 2 and hides 3, false does the reverse; button 4 is always hidden
    /// here.
    /// </summary>
    private void SetButtonActive(bool b) {
        objButton1.SetActive(b);
        objButton2.SetActive(b);

        objButton3.SetActive(!b);

        objButton4.SetActive(false);
    }

    public void ClickDestroy() {
        if (gameObject) {
            // Destroy takes effect at the end of the frame, so PushActiveView still runs while the
            // panel exists.
            Destroy(gameObject);
            GodBLL.ins.PushActiveView();
        }
    }

    public void ClickGet() {
        ClickDestroy();
    }

    #region 通用方法

    /// <summary>
    /// For the tycoon, trial and new-year packs this either refreshes the DaoJuUiRoot held in
    /// obj_CS (bottom view LiBao) or restores the previous bottom view and its button layout: stage
    /// select uses HideShow2, fighter or mission views HideShow(false), others HideShow(true). It
    /// returns whether the pack was one of these.
    /// </summary>
    private bool ReturnBack() {
        if (typeLiBao == LIBAO_ID_TIYAN || typeLiBao == LIBAO_ID_YUANDAN || typeLiBao == LIBAO_ID_TUHAO) {      // 如果是体验包
            if (GodBLL.viewButtom == Enum_viewButtom.LiBao) {
                if (obj_CS != null) {
                    var obj = (DaoJuUiRoot)obj_CS;
                    if (obj != null) {
                        obj.InItData();
                        obj_CS = null;
                    }
                } 
            } else {
                GodBLL.viewButtom = GodBLL.viewButtom_old;

                if (GodBLL.viewButtom == Enum_viewButtom.SelectStage) {
                    GodBLL.ins.button_cs.HideShow2();
                } else if (GodBLL.viewButtom == Enum_viewButtom.DouShi || GodBLL.viewButtom == Enum_viewButtom.Mission) {
                    GodBLL.ins.button_cs.HideShow(false);
                } else {
                    GodBLL.ins.button_cs.HideShow(true);
                }
            }


            return true;
        }

        return false;
    }

    /// <summary>
    /// The activation-code pack just closes. Otherwise a running game is resumed first, a main-menu
    /// panel restores the menu buttons, and in any other case the panel closes only if
    /// QuitToAccountUI returns true.
    /// </summary>
    public void Click1() {
        if (typeLiBao == LIBAO_ID_JIHUOMA) {
            ClickDestroy();
        } else {
            if (isGaming) {
                GameMainBLL.ins.uiRootBLL.RusumeGame();
                ClickDestroy();
            } else if (isMainMenu) {
                ReturnBack();
                isMainMenu = false;
                ClickDestroy();
            } else {
                // 平台兼容问题: 返回账单界面
                bool goback = GodBLL.QuitToAccountUI();
                if (goback) {
                    ClickDestroy();
                }
            }
        }
    }

    public void Click2() {
        // The blocking panel is shown before payment starts.
        objPanel.SetActive(true);

        Enum_ItemID libaoId = node_LiBao[typeLiBao].liBaoId;

        // The callback is set before Pay, so the shared PayALL.OnCallBack points at this panel.
        if (ConstValue.isLiBao(libaoId)) {
            PayALL.OnCallBack = CallPayCallBack_LiBao;
            PayALL.Pay(ID_SomeCode);
        }
    }

    void CallPayCallBack_LiBao(List<object> list, Enum_PayResult result) {
        // 购买成功则获取奖励
        if (result == Enum_PayResult.Success) {
            GetLiBaoData();
        }
    }



    #endregion
    #endregion

}
