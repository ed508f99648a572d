/*
 * Prices in-game purchases and changes the player's two stored currencies, GouYu and JinBi. Both
 * are held in GodBLL.publicData and are animated through AnchorRT2.ins when that object exists. A
 * lazily created singleton fills three static tables keyed by product-id strings: what a product
 * costs, what currency it grants, and how the shop shows it. Pay looks up the cost and passes a
 * three-element list to useMoneyShowMessage. If the balance is short, that method sends the player
 * toward a shop. For GouYu it otherwise asks for confirmation, and on yes deducts and reports
 * success through the caller's callback. PushProcess and PopProcess hide and later restore the
 * active children of God/UI through the shared disableList.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan;
using static AndroidManager;
using dradevan.Tools;
public class ProductionsMoneyMgr
{
    public delegate void cb_payResult();

    /// <summary>
    /// GouYu and JinBi take the implicit values 0 and 1, while RMB is set to 3. A
    /// default(moneyData) therefore has type GouYu and _need 0.
    /// </summary>
    public enum moneyType
    {
        GouYu,
        JinBi,
        RMB = 3
    }

    /// <summary>
    /// Pairs a currency with an amount. The same struct is a price in product2MoneyData and a grant
    /// in product2RewardMoneyData, and addMoneyByMoneyData treats _need as the amount to add.
    /// </summary>
    public struct moneyData
    {
        public moneyType _type;
        public int _need;
    }

    /// <summary>
    /// Cost of each product id, read by Pay through getProductMoneyData. It is static, so every
    /// instance shares it.
    /// </summary>
    private static Dictionary<string, moneyData> product2MoneyData = new Dictionary<string, moneyData>();

    /// <summary>
    /// Currency granted by each product id. Both addMoney and fillIosItemData read it, so it must
    /// be filled before the shop display table.
    /// </summary>
    private static Dictionary<string, moneyData> product2RewardMoneyData = new Dictionary<string, moneyData>();

    /// <summary>
    /// Objects hidden by PushProcess, kept so PopProcess can reactivate them.
    /// </summary>
    private List<GameObject> disableList;

    private List<GameObject> destroyList;

    /// <summary>
    /// Shop display data for the eight currency packs, keyed by the Enum_PayID member name.
    /// </summary>
    private static Dictionary<string, IosBuyItem.itemData> production2ShopItemShow = new Dictionary<string, IosBuyItem.itemData>();

    private static ProductionsMoneyMgr ins = null;

    /// <summary>
    /// GouYu per RMB, used by RMB2GouYu.
    /// </summary>
    private static int rmb2gy = 10;

    /// <summary>
    /// Multiplier for JinBi packs: the pack numbered n grants n * 1000 JinBi plus a bonus.
    /// </summary>
    private static int gy2jinbi = 1000;

    /// <summary>
    /// Creates and initializes the instance on the first call. init must run only once, because
    /// every static table is filled with Dictionary.Add, which throws ArgumentException on a key
    /// that is already present.
    /// </summary>
    public static ProductionsMoneyMgr singleton()
    {
        if (ins == null)
        {
            ins = new ProductionsMoneyMgr();
            ins.init();
        }
        return ins;
    }

    /// <summary>
    /// Order matters: the reward table is filled before initProduct2ShopItemShow, because
    /// fillIosItemData looks up each product's reward to choose its icon and text colour.
    /// </summary>
    private void init()
    {
        initProduct2MoneyData();
        initProduct2RewardMoneyData();
        initProduct2ShopItemShow();
        initUIInfo();
    }

    private void CreatePayPauseUI()
    {
    }

    private void DestroyPayPauseUI()
    {
    }

    public void RegisterIosCallBack()
    {
    }

    /// <summary>
    /// The enum member's name is the key. The indexer throws KeyNotFoundException for any id other
    /// than the eight currency packs.
    /// </summary>
    public IosBuyItem.itemData getShopInfo(Enum_PayID id)
    {
        return production2ShopItemShow[id.ToString()];
    }

    /// <summary>
    /// Reads the live balance for md's currency and ignores _need. Any type other than GouYu and
    /// JinBi yields 0.
    /// </summary>
    public int getMoney(moneyData md)
    {
        int result = 0;
        if (md._type == moneyType.GouYu)
        {
            result = GodBLL.publicData.attrGouYu;
        }
        else if (md._type == moneyType.JinBi)
        {
            result = GodBLL.publicData.attrJinBi;
        }
        return result;
    }

    /// <summary>
    /// Adds md._need to the matching balance and returns the new balance. The animation gets the
    /// old and new values before the stored balance changes. For example, a GouYu balance of 100
    /// with _need 60 draws 100 to 160, stores 160 and returns 160. For RMB nothing is added and 0
    /// is returned, but the display is still refreshed.
    /// </summary>
    public int addMoneyByMoneyData(moneyData md)
    {
        int result = 0;
        if (md._type == moneyType.GouYu)
        {
            if ((bool)AnchorRT2.ins)
            {
                AnchorRT2.ins.DrawGouYu(GodBLL.publicData.attrGouYu, GodBLL.publicData.attrGouYu + md._need, true, 0.5f);
            }
            GodBLL.publicData.attrGouYu += md._need;
            result = GodBLL.publicData.attrGouYu;
        }
        else if (md._type == moneyType.JinBi)
        {
            if ((bool)AnchorRT2.ins)
            {
                AnchorRT2.ins.DrawJinBi(GodBLL.publicData.attrJinBi, GodBLL.publicData.attrJinBi + md._need, true, 0.5f);
            }
            GodBLL.publicData.attrJinBi += md._need;
            result = GodBLL.publicData.attrJinBi;
        }
        RefreshMoneyUI();
        return result;
    }

    /// <summary>
    /// Grants a product's reward; the jb_10 entry, for example, adds 10 * 1000 + 500 = 10500 JinBi.
    /// Throws KeyNotFoundException for an id missing from the reward table.
    /// </summary>
    public int addMoney(string productionId)
    {
        moneyData productRewardMoney = getProductRewardMoney(productionId);
        return addMoneyByMoneyData(productRewardMoney);
    }

    /// <summary>
    /// Takes no parameters so it can serve as a message box callback. It always opens the GY tab.
    /// </summary>
    public void showIosShopGY()
    {
        showIosShopCB(TableViewMgr.Enum_TableIdx.idx_GY);
    }

    /// <summary>
    /// Hides the active UI under God/UI first and records it in disableList, so PopProcess can
    /// restore it later.
    /// </summary>
    public void showIosShopCB(TableViewMgr.Enum_TableIdx idx)
    {
        PushProcess();
        showIosShop(idx);
    }

    /// <summary>
    /// Yes-callback of showShop's first message box: it hides the current UI, then opens the inner
    /// shop.
    /// </summary>
    private void showInnerShopCB()
    {
        PushProcess();
        showIosInnerShop();
    }

    /// <summary>
    /// Redraws both balances through the parameterless draw methods, and does nothing when
    /// AnchorRT2.ins is absent.
    /// </summary>
    public void RefreshMoneyUI()
    {
        if ((bool)AnchorRT2.ins)
        {
            AnchorRT2.ins.DrawGouYu();
        }
        if ((bool)AnchorRT2.ins)
        {
            AnchorRT2.ins.DrawJinBi();
        }
    }

    private void add2DisableUIList(GameObject ins)
    {
        disableList.Add(ins);
    }

    private void add2DestroyUIList(GameObject ins)
    {
        destroyList.Add(ins);
    }

    /// <summary>
    /// Checks only direct children of God/UI and records only the active ones, so PopProcess
    /// restores exactly what this call hid. GameObject.Find returns null when the path is missing,
    /// and reading .transform then throws.
    /// </summary>
    public void PushProcess()
    {
        Transform transform = GameObject.Find("God/UI").transform;
        foreach (Transform item in transform)
        {
            if (item.gameObject.activeSelf)
            {
                add2DisableUIList(item.gameObject);
                item.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// RemoveAll reactivates each entry through DoEnable. Because DoEnable returns true, the same
    /// pass also empties the list.
    /// </summary>
    public void PopProcess()
    {
        disableList.RemoveAll((GameObject o) => DoEnable(o));
    }

    /// <summary>
    /// Returns true to fit the predicate shape used with RemoveAll, as DoEnable and DoDestroy do.
    /// </summary>
    private bool DoDisable(GameObject o)
    {
        o.SetActive(false);
        return true;
    }

    private bool DoEnable(GameObject o)
    {
        o.SetActive(true);
        return true;
    }

    private bool DoDestroy(GameObject o)
    {
        Object.Destroy(o);
        return true;
    }

    public void PayRMB(string productId)
    {
        CreatePayPauseUI();
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
        }
    }

    /// <summary>
    /// The enum member's name becomes the product key, so names in SomeCode.Enum_PayCodeType must
    /// match the table keys or the lookup throws.
    /// </summary>
    public void Pay(SomeCode.Enum_PayCodeType type, string payDes, AndroidManager.delPayCallBack cbSuccess, List<object> listParam)
    {
        string productId = type.ToString();
        Pay(productId, payDes, cbSuccess, listParam);
    }

    /// <summary>
    /// useMoneyShowMessage and showMsgBoxUseMoney read the list by index, so its order (price,
    /// callback, caller parameters) must stay fixed. For the four packs priced in RMB, getMoney
    /// returns 0, so this flow always ends in showShop.
    /// </summary>
    public void Pay(string productId, string payDes, AndroidManager.delPayCallBack cbSuccess, List<object> listParam)
    {
        moneyData productMoneyData = getProductMoneyData(productId);
        int money = getMoney(productMoneyData);
        List<object> list = new List<object>();
        list.Add(productMoneyData);
        list.Add(cbSuccess);
        list.Add(listParam);
        useMoneyShowMessage(list);
    }

    /// <summary>
    /// Builds the GouYu prompt, or the JinBi prompt when tabIdx is idx_JB. When
    /// GameRootBLL.isRunning() is true, a yes opens the inner shop. If a shop is already open, it
    /// only switches tab. Otherwise a yes opens the full shop through showIosShopGY, on the GY tab
    /// whatever tabIdx was.
    /// </summary>
    public void showShop(TableViewMgr.Enum_TableIdx tabIdx, moneyData md)
    {
        string text = "需要消耗" + md._need + "勾玉,是否进入商店购买";
        if (tabIdx == TableViewMgr.Enum_TableIdx.idx_JB)
        {
            text = "需要消耗" + md._need + "金币,是否进入商店购买";
        }
        if (GameRootBLL.isRunning())
        {
            Transform parent = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, text, showInnerShopCB, null);
            MessageBox.SetMessageBox(parent, MessageBox.Enum_ButtonFlash.ButtonRight, "是", "否", "slsb-an-z1", "slsb-an-z1", "zjm-an-z2", "zjm-an-z2");
        }
        else if ((bool)ShopMgr.ins)
        {
            ShopMgr.ins.tableViewMgr.clickBtn(tabIdx);
        }
        else
        {
            Transform parent = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, text, showIosShopGY, null);
            MessageBox.SetMessageBox(parent, MessageBox.Enum_ButtonFlash.ButtonRight, "是", "否", "slsb-an-z1", "slsb-an-z1", "zjm-an-z2", "zjm-an-z2");
        }
    }

    /// <summary>
    /// Takes the prefab from the UI pool and places it 200 units up. It then sets each object in
    /// disableList inactive again, leaving the list intact for PopProcess.
    /// </summary>
    public Transform showIosInnerShop()
    {
        Transform transform = ConstTools.NewPrefab(Enum_PrefabName.IosInnerShop.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        transform.localPosition = new Vector3(0f, 200f, 0f);
        iosInnerShop component = transform.gameObject.GetComponent<iosInnerShop>();
        foreach (GameObject item in disableList)
        {
            DoDisable(item);
        }
        return transform;
    }

    /// <summary>
    /// The tab is stored in the static TableViewMgr.showTableIdx before the prefab is created, not
    /// passed to it.
    /// </summary>
    public Transform showIosShop(TableViewMgr.Enum_TableIdx TabIdx)
    {
        TableViewMgr.showTableIdx = TabIdx;
        Transform transform = ConstTools.NewPrefab("IosShop_New", Enum_PrefabType.UI, "UI");
        ShopMgr component = transform.gameObject.GetComponent<ShopMgr>();
        return transform;
    }

    /// <summary>
    /// Yes-callback of the GouYu confirmation box. useMoney checks the balance again, so if the
    /// balance dropped after the box opened, nothing is spent and the callback is skipped. A result
    /// of 0, such as spending 20 out of 20, still counts as success.
    /// </summary>
    private void showMsgBoxUseMoney(List<object> param)
    {
        moneyData md = (moneyData)param[0];
        AndroidManager.delPayCallBack delPayCallBack = (AndroidManager.delPayCallBack)param[1];
        List<object> payParam = (List<object>)param[2];
        if (useMoney(md) >= 0)
        {
            delPayCallBack.Invoke(payParam, Enum_PayResult.Success);
        }
    }

    /// <summary>
    /// A short balance picks the shop tab for the currency and stops there. A GouYu price needs a
    /// yes in a message box, which passes the same list on to showMsgBoxUseMoney. Any other type is
    /// deducted at once with no prompt.
    /// </summary>
    private void useMoneyShowMessage(List<object> param)
    {
        moneyData md = (moneyData)param[0];
        if (getMoney(md) < md._need)
        {
            TableViewMgr.Enum_TableIdx tabIdx = TableViewMgr.Enum_TableIdx.idx_GY;
            if (md._type == moneyType.JinBi)
            {
                tabIdx = TableViewMgr.Enum_TableIdx.idx_JB;
            }
            if (md._type == moneyType.GouYu)
            {
                tabIdx = TableViewMgr.Enum_TableIdx.idx_GY;
            }
            showShop(tabIdx, md);
            return;
        }
        if (md._type == moneyType.GouYu)
        {
            string text = "是否消耗" + md._need + "勾玉购买";
            Transform parent = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, text, showMsgBoxUseMoney, null, param);
            MessageBox.SetMessageBox(parent, MessageBox.Enum_ButtonFlash.ButtonRight, "是", "否", "slsb-an-z1", "slsb-an-z1", "zjm-an-z2", "zjm-an-z2");
        }
        else
        {
            useMoney(md);
        }
    }

    /// <summary>
    /// Returns -1 and changes nothing when the balance is below md._need; otherwise it returns the
    /// new balance. For RMB getMoney returns 0, so any positive price returns -1. Like
    /// addMoneyByMoneyData, it draws only when AnchorRT2.ins exists.
    /// </summary>
    public int useMoney(moneyData md)
    {
        int result = -1;
        if (getMoney(md) < md._need)
        {
            return result;
        }
        // The animation gets the old and new values before the balance changes. For example, 100
        // GouYu with _need 20 draws 100 to 80, stores 80 and returns 80.
        if (md._type == moneyType.GouYu)
        {
            if ((bool)AnchorRT2.ins)
            {
                AnchorRT2.ins.DrawGouYu(GodBLL.publicData.attrGouYu, GodBLL.publicData.attrGouYu - md._need, true, 0.5f);
            }
            GodBLL.publicData.attrGouYu -= md._need;
            result = GodBLL.publicData.attrGouYu;
        }
        else if (md._type == moneyType.JinBi)
        {
            if ((bool)AnchorRT2.ins)
            {
                AnchorRT2.ins.DrawJinBi(GodBLL.publicData.attrJinBi, GodBLL.publicData.attrJinBi - md._need, true, 0.5f);
            }
            GodBLL.publicData.attrJinBi -= md._need;
            result = GodBLL.publicData.attrJinBi;
        }
        RefreshMoneyUI();
        return result;
    }

    private moneyData fillMoneyData(moneyType t, int num)
    {
        return new moneyData
        {
            _type = t,
            _need = num
        };
    }

    public moneyData getProductMoneyData(string payId)
    {
        return product2MoneyData[payId];
    }

    public moneyData getProductRewardMoney(string payId)
    {
        return product2RewardMoneyData[payId];
    }

    /// <summary>
    /// Example: 6 RMB times 10 gives 60.
    /// </summary>
    private int RMB2GouYu(int rmb)
    {
        return rmb * rmb2gy;
    }

    /// <summary>
    /// Calls through singleton() rather than this, so it acts on the shared instance. Returns the
    /// new JinBi balance.
    /// </summary>
    public int addJinBi(int num)
    {
        moneyData md = default(moneyData);
        md = new moneyData();
        md._need = num;
        md._type = moneyType.JinBi;
        return singleton().addMoneyByMoneyData(md);
    }

    /// <summary>
    /// Returns -1 and spends nothing when fewer than num JinBi are held; otherwise returns the new
    /// balance.
    /// </summary>
    public int useJinBi(int num)
    {
        moneyData md = default(moneyData);
        md = new moneyData();
        md._need = num;
        md._type = moneyType.JinBi;
        return singleton().useMoney(md);
    }


    /// <summary>
    /// Needs a reward entry for productId, so the reward table must already be filled. GouYu
    /// rewards set showKey1 true, icon IT_107 and a yellow amount, while JinBi rewards set showKey1
    /// false, icon IT_100 and a [ffffff] amount, each closed with [-]. Any other reward type keeps
    /// showKey1 true and leaves the money icon and text unset.
    /// </summary>
    private IosBuyItem.itemData fillIosItemData(Enum_PayID productId, string str_iconItem, string str_txtDesc, string str_txtRmb, string str_txtMoney)
    {
        IosBuyItem.itemData result = default(IosBuyItem.itemData);
        result = new IosBuyItem.itemData();
        result.showKey1 = true;
        result.str_productId = productId.ToString();
        result.str_iconItem = str_iconItem;
        result.str_txtDesc = str_txtDesc;
        result.str_txtRmb = str_txtRmb;
        moneyData productRewardMoney = getProductRewardMoney(productId.ToString());
        if (productRewardMoney._type == moneyType.GouYu)
        {
            result.showKey1 = true;
            result.str_iconMoney = "IT_107";
            result.str_txtMoney = ConstValue.strColor_yellow + str_txtMoney + "[-]";
        }
        else if (productRewardMoney._type == moneyType.JinBi)
        {
            result.showKey1 = false;
            result.str_iconMoney = "IT_100";
            result.str_txtMoney = "[ffffff]" + str_txtMoney + "[-]";
        }
        return result;
    }

    private void initUIInfo()
    {
        // Created during init, so PushProcess and PopProcess can use the lists on the singleton.
        destroyList = new List<GameObject>();
        disableList = new List<GameObject>();
    }

    /// <summary>
    /// Adds the eight currency packs with their display strings stored as given. str_txtMoney is
    /// the amount shown beside the money icon.
    /// </summary>
    private void initProduct2ShopItemShow()
    {
        Enum_PayID key;
        IosBuyItem.itemData value;

        key = Enum_PayID.com_dradevan_qmzj_gy_60;
        value = fillIosItemData(key, "IT_1103", "送5000金币", "¥6", "60");
        production2ShopItemShow.Add(key.ToString(), value);

        key = Enum_PayID.com_dradevan_qmzj_gy_180;
        value = fillIosItemData(key, "IT_1104", "送100勾玉", "¥18", "180");
        production2ShopItemShow.Add(key.ToString(), value);

        key = Enum_PayID.com_dradevan_qmzj_gy_360;
        value = fillIosItemData(key, "IT_1105", "送200勾玉", "¥30", "360");
        production2ShopItemShow.Add(key.ToString(), value);

        key = Enum_PayID.com_dradevan_qmzj_gy_660;
        value = fillIosItemData(key, "IT_1106", "送600勾玉", "¥60", "660");
        production2ShopItemShow.Add(key.ToString(), value);

        key = Enum_PayID.com_dradevan_qmzj_jb_10;
        value = fillIosItemData(key, "IT_1100", "送500金币", "10", "10000");
        production2ShopItemShow.Add(key.ToString(), value);

        key = Enum_PayID.com_dradevan_qmzj_jb_20;
        value = fillIosItemData(key, "IT_1101", "送2000金币", "20", "20000");
        production2ShopItemShow.Add(key.ToString(), value);

        key = Enum_PayID.com_dradevan_qmzj_jb_50;
        value = fillIosItemData(key, "IT_1102", "送5000金币", "50", "50000");
        production2ShopItemShow.Add(key.ToString(), value);

        key = Enum_PayID.com_dradevan_qmzj_jb_100;
        value = fillIosItemData(key, "IT_104", "送20000金币", "100", "100000");
        production2ShopItemShow.Add(key.ToString(), value);
    }

    /// <summary>
    /// GouYu packs grant fixed amounts. JinBi packs grant n * gy2jinbi plus a bonus; jb_20, for
    /// example, gives 20 * 1000 + 2000 = 22000.
    /// </summary>
    private void initProduct2RewardMoneyData()
    {
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_qmzj_gy_60.ToString(), fillMoneyData(moneyType.GouYu, 60));
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_qmzj_gy_180.ToString(), fillMoneyData(moneyType.GouYu, 280));
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_qmzj_gy_360.ToString(), fillMoneyData(moneyType.GouYu, 560));
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_qmzj_gy_660.ToString(), fillMoneyData(moneyType.GouYu, 1260));
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_10.ToString(), fillMoneyData(moneyType.JinBi, 10 * gy2jinbi + 500));
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_20.ToString(), fillMoneyData(moneyType.JinBi, 20 * gy2jinbi + 2000));
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_50.ToString(), fillMoneyData(moneyType.JinBi, 50 * gy2jinbi + 5000));
        product2RewardMoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_100.ToString(), fillMoneyData(moneyType.JinBi, 100 * gy2jinbi + 20000));
    }

    /// <summary>
    /// The four GouYu packs cost RMB, the four JinBi packs cost n GouYu (10 GouYu buys 10500
    /// JinBi), and every other entry is an item priced in GouYu. Pay throws for any id not listed
    /// here.
    /// </summary>
    private void initProduct2MoneyData()
    {
        product2MoneyData.Add(Enum_PayID.com_dradevan_qmzj_gy_60.ToString(), fillMoneyData(moneyType.RMB, 6));
        product2MoneyData.Add(Enum_PayID.com_dradevan_qmzj_gy_180.ToString(), fillMoneyData(moneyType.RMB, 18));
        product2MoneyData.Add(Enum_PayID.com_dradevan_qmzj_gy_360.ToString(), fillMoneyData(moneyType.RMB, 30));
        product2MoneyData.Add(Enum_PayID.com_dradevan_qmzj_gy_660.ToString(), fillMoneyData(moneyType.RMB, 60));
        product2MoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_10.ToString(), fillMoneyData(moneyType.GouYu, 10));
        product2MoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_20.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_50.ToString(), fillMoneyData(moneyType.GouYu, 50));
        product2MoneyData.Add(Enum_PayID.com_dradevan_qmzj_jb_100.ToString(), fillMoneyData(moneyType.GouYu, 100));
        product2MoneyData.Add(Enum_PayID.购买光辉神.ToString(), fillMoneyData(moneyType.GouYu, 60));
        product2MoneyData.Add(Enum_PayID.购买陀神.ToString(), fillMoneyData(moneyType.GouYu, 60));
        product2MoneyData.Add(Enum_PayID.购买天神.ToString(), fillMoneyData(moneyType.GouYu, 60));
        product2MoneyData.Add(Enum_PayID.购买水神.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.升级斗士.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.斗士满级.ToString(), fillMoneyData(moneyType.GouYu, 40));
        product2MoneyData.Add(Enum_PayID.装备升级.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.装备满级.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.道具升级.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.道具满级.ToString(), fillMoneyData(moneyType.GouYu, 40));
        product2MoneyData.Add(Enum_PayID.土豪大礼包.ToString(), fillMoneyData(moneyType.GouYu, 290));
        product2MoneyData.Add(Enum_PayID.感恩大礼包.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.超值大礼包.ToString(), fillMoneyData(moneyType.GouYu, 150));
        product2MoneyData.Add(Enum_PayID.解锁关卡.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.购买复活.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.跳过任务.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.购买铸甲结晶.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.购买生命饭团.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.购买觉醒之剑.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.购买重生御守.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.满血复活大礼包.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.解锁无尽模式.ToString(), fillMoneyData(moneyType.GouYu, 20));
        product2MoneyData.Add(Enum_PayID.体验礼包.ToString(), fillMoneyData(moneyType.GouYu, 10));
        product2MoneyData.Add(Enum_PayID.元旦礼包.ToString(), fillMoneyData(moneyType.GouYu, 120));
        product2MoneyData.Add(Enum_PayID.购买角色6.ToString(), fillMoneyData(moneyType.GouYu, 60));
        product2MoneyData.Add(Enum_PayID.购买角色8.ToString(), fillMoneyData(moneyType.GouYu, 80));

    }
}
