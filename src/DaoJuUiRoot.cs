/*
 * Builds the item panel in one of three modes chosen by the static typeEnter: a list of upgradable
 * items, or a gift-pack shop shown either from the menus or in game. Rows are instantiated from
 * prefabs under Resources, placed 120 units apart under objParent2 and initialised one by one.
 * Upgrade rows call SaveID_LV and ShowTanHao back on this root. Item levels persist in PlayerPrefs
 * under a marker key plus per-item keys and are mirrored into
 * ConstValue.data_DaoJu_Curr_IdLevelTime. While the panel exists, a running game is held in a UI
 * pause state.
 */
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using static SomeCode;


public class DaoJuUiRoot : MonoBehaviour
{
    //------------类型
    public enum EnumTypeEnter
    {
        DaoJu_ShengJi,
        DaoJu_LiBao,
        DaoJu_LiBao_Game
    }
    /// <summary>
    /// Must be set before the panel's Start, since InItData switches on it to pick the layout and
    /// the top row height.
    /// </summary>
    public static EnumTypeEnter typeEnter;

    //-----------------回调event
    public delegate void Event_contiue();

    /// <summary>
    /// Invoked by ClickBack just before the panel is destroyed.
    /// </summary>
    public Event_contiue event_contiue;

    /// <summary>
    /// Top row y position in the pack layouts, set per mode in InItData.
    /// </summary>
    private int poy = 262;
    /// <summary>
    /// Highest item level; upgrade rows stop offering upgrades at or above it.
    /// </summary>
    public static int levelFinal = 5;


    //------------
    public GameObject obj_bg1;
    public GameObject obj_bg2;
    public GameObject obj_bg3;
    public UIScrollBar scroll_bar;
    public UIScrollBar scroll_bar3;

    //------------pause根源
    public PauseView pauseView;
    public GamePause_Endless pauseEndless;

    public GameObject objParent;
    public GameObject objParent1;
    public GameObject objParent2;
    //-------Back
    public GameObject objBack;
    //------
    public DaoJuUiRoot djRoot;
    //------
    public string[,] dataSave;
    /// <summary>
    /// Upgrade rows kept for ShowTanHao; the array stays null until Init2 runs, so the pack modes
    /// skip the refresh.
    /// </summary>
    DaoJuNode_LevelUp[] daojuNode_TanHao;
    //---------------引导
    public GameObject objPanel3;
    public GameObject win3;
    //------选择
    public GameObject objButton1;
    public GameObject objButton2;
    public GameObject objButton3;
    public bool isEnterAccounView = false;
    //-----
    private Enum_GameState enumGameState;

    /// <summary>
    /// Pauses only a game that is running and records that, so OnDestroy restores the running state
    /// only in that case.
    /// </summary>
    void Awake()
    {
        if (GodBLL.gameState == Enum_GameState.Game_Running)
        {
            enumGameState = Enum_GameState.Game_Running;
            GodBLL.gameState = Enum_GameState.Game_UI_Pause;
        }
    }

    void OnDestroy()
    {
        if (enumGameState == Enum_GameState.Game_Running)
        {
            GodBLL.gameState = Enum_GameState.Game_Running;
        }
    }
    void Start()
    {
        InItData();
    }

    /// <summary>
    /// Also called from rows to rebuild the panel. It first calls GodBLL's Judge_ShuiShen, then
    /// builds the layout for the current typeEnter.
    /// </summary>
    public void InItData()
    {
		
		GodBLL.ins.Judge_ShuiShen();
        switch (typeEnter)
        {
            case EnumTypeEnter.DaoJu_ShengJi:
                poy = 262;
                Init2();
                break;
            case EnumTypeEnter.DaoJu_LiBao:
                poy = 285;
                Init1();
                break;
            case EnumTypeEnter.DaoJu_LiBao_Game:
                poy = 295;
                Init3();
                break;
        }
    }

    public void ShowTanHao()
    {
        if (daojuNode_TanHao!=null)
        {
            for (int i = 0; i < daojuNode_TanHao.Length; i++)
            {
                if (daojuNode_TanHao[i].node.money <= GodBLL.publicData.attrJinBi)
                {
                    daojuNode_TanHao[i].objTanHao.SetActive(true);
                }
                else
                {
                    daojuNode_TanHao[i].objTanHao.SetActive(false);
                }
            }
        }
    }

    private void ResPanel()
    {
        objParent.transform.localPosition = new Vector3(0, 0, 0);
        objParent.transform.GetComponent<UIPanel>().clipOffset = new Vector2(0, -130);
    }


    /// <summary>
    /// Writes the marker key that tells Init2 saved levels exist, then the id and the level under
    /// keyID or keyLV plus the id; e.g. item 10 at level 3 stores 3 under keyLV followed by 10. It
    /// then flushes, updates the in-memory table and, if button_cs exists, refreshes its marker.
    /// </summary>
    public void SaveID_LV(int id, int lv)
    {
        PlayerPrefs.SetString(ConstValue.strKey, "HAVE");
        PlayerPrefs.SetString(ConstValue.keyID + id, id + "");
        PlayerPrefs.SetString(ConstValue.keyLV + id, lv + "");
        PlayerPrefs.Save();

        //------
        Updata_DaoJu_Curr_IdLevelTime(id, lv);

        if (GodBLL.ins.button_cs)
        {
            GodBLL.ins.button_cs.DelayShow_tanhao();
        }
    }

    private void Updata_DaoJu_Curr_IdLevelTime(int id, int lv)
    {
        // Maps the four upgradable ids to rows of the shared table: ids 0, 1, 10 and 11 become
        // rows 0 to 3. Any other id is logged and leaves the table unchanged.
        int index = 0;
        switch (id)
        {
            case 0:
                index = 0;
                break;
            case 1:
                index = 1;
                break;
            case 10:
                index = 2;
                break;
            case 11:
                index = 3;
                break;
            default:
                Debug.Log("Updata_DaoJu_Curr_IdLevelTime 更新道具等级错误");
                return;
               
        }

        ConstValue.data_DaoJu_Curr_IdLevelTime[index, 0] = id;
        ConstValue.data_DaoJu_Curr_IdLevelTime[index, 1] = lv;
        // Column 2 holds the item's duration at that level.
        ConstValue.data_DaoJu_Curr_IdLevelTime[index, 2] = ConstValue.GetDaoJuData(id, lv);
    }

    public void ClickMain()
    {
        // Does nothing unless the footprint popup is open; in that case it reshows the popup,
        // clears its state and closes this panel.
        if (Footprint_CS.isOpenFoot)
        {
            Footprint_CS.Popup().obj.SetActive(true);
            Footprint_CS.Popup().obj.SetActive(true);
            Footprint_CS.Clear();
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Removes whichever pause view opened the panel, checking pauseView first, runs event_contiue
    /// and destroys the panel.
    /// </summary>
    public void ClickBack()
    {
        Debug.Log("======点击返回上级菜单 = ==");
        if (pauseView != null)
        {
            pauseView.DelObj();
        }
        else if(pauseEndless)
        {
            pauseEndless.DelObj();
        }
        //-----

        if (event_contiue != null)
        {
            event_contiue();
        }
        Destroy(gameObject);
    }

    public void ClickX()
    {
        GodBLL.ins.button_cs.ClickNew_4();
    }


    //-------------------------------------------------------
    //----------礼包------------------------------------------
    //-------------------------------------------------------

    public void Init3()//游戏
    {
        // Builds the same pack rows as Init1, then swaps in the in-game background and scroll bar.
        Init1();
        obj_bg1.SetActive(false);
        obj_bg2.SetActive(false);
        obj_bg3.SetActive(true);

        float heightView = objParent.GetComponent<UIPanel>().GetViewSize().y;
        // Content height assumes 120 units per row; e.g. a 480-unit view over 8 packs (960) gives
        // a bar size of 0.5.
        float heightAll = ConstValue.orderID_LiBao.Length * 120;
        scroll_bar3.barSize = heightView / heightAll;
        scroll_bar3.value = 0;

        objParent.GetComponent<UIScrollView>().verticalScrollBar = scroll_bar3;
    }



    public void Init1()
    {
        // Old rows are destroyed immediately, walking backwards so child indexes stay valid,
        // before new rows are added under the same parent.
        for (int i = objParent2.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(objParent2.transform.GetChild(i).gameObject);
        }
        //-------------------

        obj_bg1.SetActive(true);
        obj_bg2.SetActive(false);
        obj_bg3.SetActive(false);
        scroll_bar.value = 0;

        float heightView = objParent.GetComponent<UIPanel>().GetViewSize().y;
        float heightAll = ConstValue.orderID_LiBao.Length * 120;
        scroll_bar.barSize = heightView / heightAll;
        scroll_bar.value = 0;

        objParent.GetComponent<UIScrollView>().verticalScrollBar = scroll_bar;

        labelTittle.text = "礼包商城";



        GameObject objMonster =Resources.Load("Prefabs/UI/DaoJuLine new 1 liBao") as GameObject;
        for (int i = 0; i < ConstValue.orderID_LiBao.Length; i++)
        {
            GameObject obj = Instantiate(objMonster, new Vector3(0, 0, 0),
                Quaternion.identity) as GameObject;
            obj.transform.parent = objParent2.transform;
            obj.transform.name = "daoju_" + i;
            // Rows step down from poy in 120-unit steps, e.g. with poy 285 row 2 sits at y 45.
            obj.transform.localPosition = new Vector3(0, poy - i * 120, 0);
            obj.transform.localScale = new Vector3(1, 1, 1);

            DaoJuLine util = obj.transform.GetComponent<DaoJuLine>();
            util.dj = djRoot;
            util.objDaoJuUiRoot = gameObject;
            util.indexLine = i;

            int id = ConstValue.orderID_LiBao[i];



            // Only rows from jump_num onward get a purchase amount: row i reads numGroupDaoJu[i -
            // jump_num], so with jump_num 3, row 4 reads entry 1. Earlier rows keep numGroup 0.
            if (i >= ConstValue.jump_num)
            {
                util.numGroup = ConstValue.numGroupDaoJu[i - ConstValue.jump_num];
            }

            util.InitData(id);
        }
    }
    public UILabel labelTittle;
    private void Init2()
    {
        obj_bg1.SetActive(false);
        obj_bg2.SetActive(true);
        obj_bg3.SetActive(false);
        //-------------访问数据
        labelTittle.text = "升级道具";
        //---------------
        bool bHave = PlayerPrefs.HasKey(ConstValue.strKey);
        //---------------------------
        dataSave = new string[ConstValue.orderID.Length, 2];
        daojuNode_TanHao = new DaoJuNode_LevelUp[ConstValue.orderID.Length];
        //--------
        GameObject objMonster = Resources.Load("Prefabs/UI/DaoJuLine new 2 levelUp") as GameObject;
        for (int i = 0; i < ConstValue.orderID.Length; i++)
        {
            GameObject obj = Instantiate(objMonster, new Vector3(0, 0, 0),
            Quaternion.identity) as GameObject;
            obj.transform.parent = objParent2.transform;
            obj.transform.name = "daoju_" + i;
            // Upgrade rows start at y 150 whatever poy holds.
            obj.transform.localPosition = new Vector3(0, 150 - i * 120, 0);
            obj.transform.localScale = new Vector3(1, 1, 1);

            DaoJuNode_LevelUp node = obj.transform.GetComponent<DaoJuNode_LevelUp>();
            node.dj = djRoot;
            node.objDaoJuUiRoot = this.gameObject;
            node.indexLine = i;
            int id = ConstValue.orderID[i];

            Enum_ItemID itemid = (Enum_ItemID)id;
            int level = 1;

            string key_id = ConstValue.keyID + id;
            string key_level = ConstValue.keyLV + id;
            // bHave was read once before the loop, so with no saved data every row is saved at
            // level 1, even though the first save already writes the marker key.
            if (bHave)
            {
                dataSave[i, 0] = PlayerPrefs.GetString(key_id);
                dataSave[i, 1] = PlayerPrefs.GetString(key_level);
                level = int.Parse(dataSave[i, 1]);
            }
            else
            {
                SaveID_LV(id, 1);
            }

            int int_id = id;
            string nameDJ = ConstValue.GetNameItem(itemid);
            string nameIcon = ConstValue.GetPngNameItem(itemid);
            string miaoshu = ConstValue.GetItemMiaoShu((Enum_ItemID)ConstValue.orderID[i]) + ",持续";
            // The price shown is for the next level, e.g. a saved level 2 shows the level-3 price.
            int money = ConstValue.GetLevel_JinBi(id, level + 1);
            float time = ConstValue.GetDaoJuData(ConstValue.orderID[i], level);
            DaoJuNode_new node_new = new DaoJuNode_new();
            node_new.SetData(int_id, nameDJ, nameIcon, miaoshu, money, time, level,key_id,key_level);
            node.InitData(i, node_new);


            // Kept so ShowTanHao can refresh every row's marker after a level-up.
            daojuNode_TanHao[i] = node;
        }
    }


}
