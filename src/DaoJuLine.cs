/*
 * Builds and drives the rows of the item panel. DaoJuLine shows one purchasable item or gift pack
 * and applies its purchase result. DaoJuNode_LevelUp shows one upgradable item and raises its
 * level with coins or with a paid jump to the top level, and DaoJuNode_new carries that item's
 * values. DaoJuUiRoot creates the rows and calls InitData once per row, and rows call back into it
 * to save levels, refresh markers or rebuild. Payments go through PayALL, whose single static
 * OnCallBack slot is set just before each Pay call.
 */
using UnityEngine;
using dradevan.Tools;
using dradevan.Item;
using static SomeCode;
using static AndroidManager;

/// <summary>
/// One shop row for an item or gift pack; dj, objDaoJuUiRoot, indexLine and, for some rows,
/// numGroup are set by DaoJuUiRoot before InitData is called.
/// </summary>
public class DaoJuLine : MonoBehaviour
{

    //----------面板
    public UILabel label_key1;
    public UILabel label_key2;
    public UILabel label_key2_allMoney;
    public UILabel label_shuoming0;
    public UILabel label_shuoming01;
    public UILabel label_shuoming1;
    public UILabel label_shuoming2;
    public UILabel label_shuoming3;
    public UILabel label_shuoming4;
    //-----
    public GameObject objIcon;
    public GameObject objDaoJuUiRoot;
    //-------管理类
    public DaoJuUiRoot dj;
    //-----数值
    public UISprite spriteIcon;
    public UILabel labelNum;
    public int levelCurr = 1;
    public GameObject objShuoMing;
    //-----
    public LiBaoNode node_LiBao;
    public EndlessRoot endless;
    public GameObject objLevelUp;//---------------
    public GameObject objManJi;//------------
    public GameObject objLevelUp2;
    public GameObject objManJi2;
    public GameObject objLevelUp2_label1;
    public GameObject objLevelUp2_label2;
    //-----
    public int indexLine;


    //-----------新的
    public GameObject SpriteKeyFull;//满减图片
    //-----------图标
    public int id;//---------------------
    /// <summary>
    /// Held count shown in labelNum; for the full-revive pack it is the count of revive items
    /// instead.
    /// </summary>
    public int numDaoJu;//持有数量
    /// <summary>
    /// Count added by one single-item purchase; stays 0 unless DaoJuUiRoot.Init1 assigns it from
    /// numGroupDaoJu.
    /// </summary>
    public int numGroup;//购买数量
    public int money;
    private int moneyNext;//下一级的数量
    private int moneyNextAll;//节省的数量
    /// <summary>
    /// These defaults are replaced in InitData with codes looked up from the item id; ID_SomeCode
    /// is what ClickBuyOnce pays with and what LiBaoSave branches on.
    /// </summary>
    public SomeCode.Enum_PayCodeType ID_SomeCode = SomeCode.Enum_PayCodeType.购买复活;
    public AndroidManager.Enum_PayID ID_androidPay = AndroidManager.Enum_PayID.购买复活;

    //---新的
    public float timeDelay;
    public string nameDaoJu;
    public GameObject objKey;
    public bool isRMB_buy = false;
    public GameObject objKey2;
    public UILabel labelKey2;
    public GameObject objTanHao;

    void Start()
    {
    }

    /// <summary>
    /// Resolves both pay codes and the icon from id, lays the panel out one way for gift packs and
    /// another for single items, then sets the price label and the name. For a gift pack it also
    /// builds node_LiBao through GetLiBao_new, and LiBaoSave later reads that node, so a pack row
    /// must be initialised before it can be bought.
    /// </summary>
    public void InitData(int id)
    {
        this.id = id;
        ID_androidPay = (Enum_PayID)ConstValue.Get_PayID(id);
        ID_SomeCode = (SomeCode.Enum_PayCodeType)ConstValue.Get_SomeCode(id);
        Enum_ItemID itemid = (Enum_ItemID)id;


        spriteIcon.spriteName = ConstValue.GetPngNameItem(itemid);
        spriteIcon.MakePixelPerfect();

        label_shuoming2.gameObject.SetActive(false);

        //----赋值部分
        Transform trans = objKey.transform.FindChild("Label 1");
        MM_ChangeLabel scriptChange = null;
        // The price label under objKey is optional; without a child named Label 1, scriptChange
        // stays null and SetGouMai_RMB is skipped.
        if (trans != null)
        {
            scriptChange = trans.GetComponent<MM_ChangeLabel>();
        }
        //--------------
        if (ConstValue.isLiBao(itemid))
        {
            labelNum.gameObject.SetActive(false);
            label_shuoming01.gameObject.SetActive(false);
            label_shuoming0.transform.localPosition = new Vector3(80, 30, 0);
            objShuoMing.transform.localPosition = new Vector3(-90, 0, 0);

            label_shuoming1.text = ConstValue.GetItemMiaoShu(itemid);


            // The length counts the pack id and price entries as well as the item entries, which
            // GetLiBao_new subtracts.
            int len = GodBLL.publicData.GetLiBaoDataLength(itemid);

            string ss_new = GetLiBao_new(itemid, len);
            label_shuoming1.text = Text.arrItem_Name_MiaoShu[id,2];

            // This pack still shows a count, the player's held revives, instead of hiding
            // labelNum.
            if (itemid == Enum_ItemID.ManXueFuHuoLiBao)
            {
                labelNum.gameObject.SetActive(true);
                numDaoJu = GodBLL.publicData.GetItemNum(Enum_ItemID.Revive);
                labelNum.text = numDaoJu + "";
            }
        }
        else
        {
            labelNum.gameObject.SetActive(true);
            label_shuoming01.gameObject.SetActive(true);
            label_shuoming0.transform.localPosition = new Vector3(50, 30, 0);
            //--------
            numDaoJu = GodBLL.publicData.GetItemNum(itemid);
            labelNum.text = numDaoJu + "";
            //--------
            objShuoMing.transform.localPosition = new Vector3(-90, -15, 0);
            label_shuoming1.text = ConstValue.GetItemMiaoShu(itemid);
        }
        //------------------
        if (scriptChange != null)
        {
            SetGouMai_RMB(itemid, scriptChange);
        }
        //------
        nameDaoJu = ConstValue.GetNameItem(itemid);
        label_shuoming0.text = nameDaoJu;
    }

    /// <summary>
    /// Picks the pay code shown on the price label: the three consumables share one code, three
    /// packs have their own, and any other id leaves the label as it was.
    /// </summary>
    private void SetGouMai_RMB(Enum_ItemID itemID, MM_ChangeLabel mm)
    {
        switch (itemID)
        {
            case Enum_ItemID.HPItem:
                mm.Set(Enum_PayCodeType.购买道具);
                break;
            case Enum_ItemID.Skill:
                mm.Set(Enum_PayCodeType.购买道具);
                break;
            case Enum_ItemID.EnergyItem:
                mm.Set(Enum_PayCodeType.购买道具);
                break;
            case Enum_ItemID.TuHaoLiBao:
                mm.Set(Enum_PayCodeType.土豪大礼包);
                break;
            case Enum_ItemID.LiBao_YuanDan:
                mm.Set(Enum_PayCodeType.元旦礼包);
                break;
            case Enum_ItemID.ManXueFuHuoLiBao:
                mm.Set(Enum_PayCodeType.满血复活大礼包);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Re-reads the held count from player data and, when the main game UI exists, also redraws its
    /// count for the same item.
    /// </summary>
    public void DrawCurrHaveNum()
    {

        labelNum.text = string.Empty + GodBLL.publicData.GetItemNum((Enum_ItemID)id);
        if (GameMainBLL.ins != null && GameMainBLL.ins.uiRootBLL != null)
        {
            GameMainBLL.ins.uiRootBLL.DrawDaoJuNum((Enum_ItemID)id);
        }
    }

    /// <summary>
    /// The callback is stored before paying because PayALL keeps one static slot: packs get
    /// LiBaoSave, which grants every pack entry, and single items get CallPayCallBack_Once.
    /// </summary>
    public void ClickBuyOnce()
    {
        if (ConstValue.isLiBao((Enum_ItemID)id))
        {
            PayALL.OnCallBack = LiBaoSave;
        }
        else
        {
            PayALL.OnCallBack = CallPayCallBack_Once;
        }
        PayALL.Pay(ID_SomeCode);
    }

    /// <summary>
    /// On success adds numGroup of this row's item, e.g. numGroup 5 with 2 held gives 7, then
    /// redraws the count; a failed payment only logs.
    /// </summary>
    private void CallPayCallBack_Once(System.Collections.Generic.List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            Enum_ItemID itemid = (Enum_ItemID)id;
            GodBLL.publicData.ChangeItemNum(itemid, numGroup);
            DrawCurrHaveNum();
        }
        else
        {
            Debug.Log("----------------购买失败");
        }
    }

    //-------------------------------------------------------
    //----------礼包------------------------------------------
    //-------------------------------------------------------


    private string GetLiBao_new(Enum_ItemID libaoId, int len)
    {
        // Pack data is read by index: 0 holds the pack id, 1 its price, and each later index holds
        // one entry written as itemId*count. For len 5 there are 3 entries at indices 2 to 4, and
        // an entry 3*10 becomes item 3 with count 10. Entries fill node_LiBao's parallel arrays,
        // and the returned text lists each name followed by x and the count.
        int itemlen = len - 2;//后面是价格
        int perLen = 0;
        //--------
        int id, money;
        id = int.Parse(GodBLL.publicData.GetLiBaoData(libaoId, 0));
        money = int.Parse(GodBLL.publicData.GetLiBaoData(libaoId, 1));
        node_LiBao = new LiBaoNode(libaoId, id, money);
        // num_per advances with i, so each entry lands in the slot matching its loop index.
        int num_per = 0;
        node_LiBao.itemId = new int[itemlen];
        node_LiBao.enumId = new Enum_ItemID[itemlen];
        node_LiBao.iconName = new string[itemlen];
        //------------------
        node_LiBao.textName = new string[itemlen];
        node_LiBao.num = new int[itemlen];
        node_LiBao.itemNum = itemlen;
        for (int i = 0; i < itemlen; i++)
        {
            string str = GodBLL.publicData.GetLiBaoData(libaoId, i + 2);
            string[] strSplt = str.Split('*');

            int itemid = int.Parse(strSplt[0]);
            node_LiBao.itemId[num_per] = itemid;
            node_LiBao.enumId[num_per] = (Enum_ItemID)itemid;
            node_LiBao.iconName[num_per] = ConstValue.GetPngNameItem((Enum_ItemID)itemid);
            node_LiBao.num[num_per] = int.Parse(strSplt[1]);

            node_LiBao.textName[num_per] = ConstValue.GetNameItem((Enum_ItemID)itemid);

            // Two packs carry an extra text from player data that is appended after the entries;
            // it is assigned on every entry, with the same value each time.
            if (libaoId.Equals(Enum_ItemID.ChaoZhiLiBao))
            {
                node_LiBao.textLock = GodBLL.publicData.LiBao_14_Text;
            }
            else if (libaoId.Equals(Enum_ItemID.LiBao_YuanDan))
            {
                node_LiBao.textLock = GodBLL.publicData.LiBao_31_Text;
            }

            num_per++;
        }
        // Each entry contributes its name, then x, the count and two spaces, e.g. a name followed
        // by x10.
        string ss = string.Empty;
        for (int i = 0; i < itemlen; i++)
        {
            ss += node_LiBao.textName[i] + " x" + node_LiBao.num[i] + "  ";
        }
        if (libaoId.Equals(Enum_ItemID.ChaoZhiLiBao) || libaoId.Equals(Enum_ItemID.LiBao_YuanDan))
        {
            ss += node_LiBao.textLock;
        }
        return ss;
    }

    /// <summary>
    /// On a successful pack payment, grants each entry of node_LiBao, applies extras keyed on
    /// ID_SomeCode, rebuilds the panel and refreshes the main-game counters. Any other result does
    /// nothing.
    /// </summary>
    private void LiBaoSave(System.Collections.Generic.List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            for (int i = 0; i < node_LiBao.itemNum; i++)
            {
                Enum_ItemID itemid = node_LiBao.enumId[i];
                //----------
                int num = node_LiBao.num[i];
                // Coin entries raise the coin balance through JinBi_Add rather than going into the
                // item store.
                if (itemid.Equals(Enum_ItemID.Coin))
                {
                    GodBLL.publicData.JinBi_Add(num);
                }
                else
                {
                    GodBLL.publicData.ChangeItemNum(itemid, num);
                }
            }
            //------------
            if (ID_SomeCode == Enum_PayCodeType.土豪大礼包)
            {

            }
            else if (ID_SomeCode == Enum_PayCodeType.超值大礼包)
            {
                // Unlocks a role for this pack; the notice is a floating label when GameRootBLL
                // has no instance, otherwise a popup queued through GamePopupBLL.
                GodBLL.ins.UnlockTheRole(RoleData.RoleType.TuoShen);

                if (GameRootBLL.ins == null)
                {
                    PopupLabelBLL.ShowLabel(Vector3.zero, "获得新斗士 陀神", Color.yellow);
                }
                else
                {
                    GamePopupBLL.AddMissionFinishPopup("获得新斗士 陀神",string.Empty);
                }
            }
            else if (ID_SomeCode == Enum_PayCodeType.满血复活大礼包)
            {

            }
            else if (ID_SomeCode == Enum_PayCodeType.体验礼包)
            {

            }
            else if (ID_SomeCode == Enum_PayCodeType.元旦礼包)
            {
                // Same unlock-and-notice pattern as the branch above, with a different role and
                // text.
                GodBLL.ins.UnlockTheRole(RoleData.RoleType.ShuiShen);

                if (GameRootBLL.ins == null)
                {
                    PopupLabelBLL.ShowLabel(Vector3.zero, "获得新斗士 水神", Color.yellow);
                }
                else
                {
                    GamePopupBLL.AddMissionFinishPopup("获得新斗士 水神", string.Empty);
                }
            }
            //-------------------------------
            dj.InItData();
            // Coin, heart and item readouts outside this panel are redrawn only when the main game
            // exists.
            if (GameMainBLL.ins != null)
            {

                GodBLL.ins.anchorRT.DrawJinBi();
                GodBLL.ins.anchorLT.DrawHeart_DaoJu();
                if (GameMainBLL.ins.uiRootBLL != null)
                {
                    GameMainBLL.ins.uiRootBLL.DrawLeft_num();
                    GameMainBLL.ins.uiRootBLL.DrawRB_num();
                }
            }

        }
    }
}




/// <summary>
/// One upgrade row for an item whose level runs from 1 to DaoJuUiRoot.levelFinal. node holds the
/// row's values and is changed in place on each level-up; the row saves levels through dj and asks
/// dj to refresh every row's marker.
/// </summary>
public class DaoJuNode_LevelUp : MonoBehaviour
{
    public UILabel label_shuoming0;
    public UILabel label_shuoming01;
    public UILabel label_shuoming1;
    public UILabel label_shuoming2;
    public UILabel label_shuoming3;
    public UILabel label_shuoming4;
    public GameObject objIcon;
    //-----
    public UISprite spriteIcon;
    public GameObject objDaoJuUiRoot;
    public DaoJuUiRoot dj;
    public int indexLine;
    public UILabel label_xiaohao;
    public GameObject objKey;

    public GameObject objTanHao;
    public DaoJuNode_new node;
    /// <summary>
    /// Level before a paid jump to the top, kept to count how many levels the jump added.
    /// </summary>
    private int level_old;
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Binds the row to its index and value holder, then draws icon, texts and marker, so node must
    /// already be filled.
    /// </summary>
    public void InitData(int index, DaoJuNode_new node)
    {
        indexLine = index;
        this.node = node;

        spriteIcon.spriteName = node.nameIcon;
        spriteIcon.MakePixelPerfect();

        SetText();

        ShowTanHao();

    }

    /// <summary>
    /// The marker shows when the next level's price is at most the coin balance, e.g. a price of
    /// 300 with 300 coins shows it.
    /// </summary>
    private void ShowTanHao()
    {
        if (node.money <= GodBLL.publicData.attrJinBi)
        {
            objTanHao.SetActive(true);
        }
        else
        {
            objTanHao.SetActive(false);
        }
    }


    private void Draw_name_level()
    {
        // With level 3 and levelFinal 5 the text is the name, then 3/5, then the level suffix.
        label_shuoming0.text = node.nameDaoJu + node.levelCurr + "/" + DaoJuUiRoot.levelFinal + "级";
    }

    private void Draw_miaoshu()
    {
        // Description followed by the current duration in seconds; redrawn after each level
        // change.
        label_shuoming3.text = node.string_miaoshu + node.timeDelay + "秒";
    }

    private void Draw_xiaohao_jinbi()
    {
        label_xiaohao.gameObject.SetActive(true);
        label_xiaohao.text = "消耗:" + node.money + "金币";
    }

    /// <summary>
    /// Has three outcomes. At the top level it only shows a notice. If JinBi_Cut succeeds, it
    /// raises the level by one. Otherwise it offers a paid jump to the top level, whose OK button
    /// runs Click_CallBack_Full.
    /// </summary>
    public void Click_Up()
    {
        if (node.levelCurr >= DaoJuUiRoot.levelFinal)
        {
            MessageBox.xianShi_type = MessageBox.Enum_XianShi_Type.ButtonNone;
            string str__ = "道具" + ConstValue.strColor_green + node.nameDaoJu + "[-]已满级";
            Transform objMes = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, str__,
                    null, null);
            MessageBox.SetMessageBox(objMes, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty,
                "zjm-an-z1", "zjm-an-z2", string.Empty, string.Empty);
        }
        else if (GodBLL.publicData.JinBi_Cut(node.money))
        {
            //---------------添加购买道具金币消耗统计
            CountTools.UM_Buy(Enum_PayID.道具升级, 1, node.money);
            // Records one upgrade for mission counting, then raises the level before it is saved.
            GodBLL.missionData.AddOtherCount(CollectData.Enum_CountType.ItemUpdateTime, 1);
            node.levelCurr++;
            GodBLL.ins.anchorRT.DrawJinBi();

            dj.SaveID_LV(node.ID, node.levelCurr);

            // SetMoneyTime runs before SetText because the texts read node.timeDelay and
            // node.money; PiaoZi comes after SetText because it repeats the refreshed
            // label_shuoming3 text.
            SetMoneyTime();
            SetText();
            PiaoZi();
            //-------------------
            LevelUpAct();
        }
        else
        {
            MessageBox.xianShi_type = MessageBox.Enum_XianShi_Type.ButtonNone;
            Transform objMes = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, "您的金币不足\n是否一键满级",
              Click_CallBack_Full, null);
            string str = "一键满级";
            MessageBox.SetMessageBox(objMes, MessageBox.Enum_ButtonFlash.None, str, string.Empty,
              "slsb-an-z1", "slsb-an-z2", string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// Floats two green labels: the new level and the refreshed description from label_shuoming3.
    /// </summary>
    private void PiaoZi()
    {
        PopupLabelBLL.ShowLabel(Vector3.zero, node.nameDaoJu + " 已升到" + node.levelCurr + "级", Color.green);
        PopupLabelBLL.ShowLabel(Vector3.zero, label_shuoming3.text, Color.green);
    }

    /// <summary>
    /// On success jumps straight to level 5, the initial levelFinal, then saves and redraws like a
    /// normal level-up and counts the levels added, e.g. going from 2 to 5 adds 3. A failure only
    /// logs.
    /// </summary>
    private void CallBack_Full_OK(System.Collections.Generic.List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            level_old = node.levelCurr;
            node.levelCurr = 5;

            dj.SaveID_LV(node.ID, node.levelCurr);
            SetMoneyTime();
            SetText();
            PiaoZi();
            //-------------------
            LevelUpAct();
            GodBLL.missionData.AddOtherCount(CollectData.Enum_CountType.ItemUpdateTime, node.levelCurr - level_old);
        }
        else
        {
            Debug.Log("----------------一键满级  失败");
        }
    }

    /// <summary>
    /// Run from the message box OK button; stores the callback before paying, since PayALL has one
    /// static callback slot.
    /// </summary>
    private void Click_CallBack_Full()
    {
        PayALL.OnCallBack = CallBack_Full_OK;
        PayALL.Pay(Enum_PayCodeType.道具满级);
    }



    /// <summary>
    /// Updates the duration for the current level. Below the top level it also sets money to the
    /// next level's price, e.g. the level-3 price at level 2, and refreshes every row's marker. At
    /// the top level it returns early, leaving money and the markers as they were.
    /// </summary>
    private void SetMoneyTime()
    {
        node.timeDelay = ConstValue.GetDaoJuData(node.ID, node.levelCurr);

        //------满级就不用下面的代码了
        if (node.levelCurr >= DaoJuUiRoot.levelFinal)
        {
            return;
        }
        //---------------价格
        node.money = ConstValue.GetLevel_JinBi(node.ID, node.levelCurr + 1);
        //------------显示tanHao
        dj.ShowTanHao();
    }

    /// <summary>
    /// At the top level hides the buy key, the cost label and label_shuoming2. Below it, it shows
    /// the key and label_shuoming2, and Draw_xiaohao_jinbi turns the cost label back on.
    /// </summary>
    public void SetText()
    {
        if (node.levelCurr >= DaoJuUiRoot.levelFinal)
        {
            objKey.SetActive(false);
            label_xiaohao.gameObject.SetActive(false);

            label_shuoming2.gameObject.SetActive(false);
        }
        else
        {
            objKey.SetActive(true);

            label_shuoming2.gameObject.SetActive(true);
        }

        Draw_name_level();
        Draw_miaoshu();
        if (node.levelCurr < DaoJuUiRoot.levelFinal)
        {
            Draw_xiaohao_jinbi();
        }

    }

    //----------------升级后的动态效果 1 弹文字   2弹特效
    private void LevelUpAct()
    {
        // The low quality setting gets a text popup; otherwise an effect plays under the panel
        // root.
        if (GodBLL.quality == Enum_Quality.Low)
        {
            GamePopupBLL.AddMissionFinishPopup("升级成功", string.Empty);
        }
        else
        {
            dradevan.Tools.ConstTools.LevelUp_TanMuEffect(objDaoJuUiRoot.transform);
        }
    }

}


/// <summary>
/// Plain values for one upgrade row; DaoJuNode_LevelUp changes levelCurr, money and timeDelay in
/// place, and KEY_ID and KEY_LEVEL hold the row's PlayerPrefs keys.
/// </summary>
public class DaoJuNode_new
{
    public int ID;
    public string nameDaoJu;
    public string nameIcon;
    public string string_miaoshu;
    public int money;
    public float timeDelay;
    public int levelCurr;
    //
    public string KEY_ID;
    public string KEY_LEVEL;

    public void SetData(int id, string name, string nameIcon, string string_miaoshu, int money, float timeDelay, int levelCurr,
        string key_id, string key_level)
    {
        this.ID = id;
        this.nameDaoJu = name;
        this.nameIcon = nameIcon;
        this.string_miaoshu = string_miaoshu;
        this.money = money;
        this.timeDelay = timeDelay;
        this.levelCurr = levelCurr;
        this.KEY_ID = key_id;
        this.KEY_LEVEL = key_level;
    }
}
