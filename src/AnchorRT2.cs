/*
 * Shows the coin (JinBi) and GouYu balances in a top-right UI block, either as plain labels or as
 * animated counters. Awake builds one NumRunning counter per balance and hides it. Start then
 * chooses the visible blocks and the add button from stateScript, positions the block, and
 * switches to counters only when GameMainBLL.ins is null. The no-argument Draw methods write
 * GodBLL.publicData into the labels, and the four-argument ones drive the counters.
 */
using UnityEngine;
using dradevan;
using dradevan.Item;
using dradevan.Tools;
using Umeng;


public class AnchorRT2 : MonoBehaviour {
    public GameObject objAnchorRT2;

    public AnchorRT2 anchorRT2;
    /// <summary>
    /// Static handle to the most recently awoken or enabled instance, because Awake and OnEnable
    /// both overwrite it.
    /// </summary>
    public static AnchorRT2 ins = null;

    public UILabel label_jinbi;
    public UILabel label_zunashi;
    public GameObject objJinbi;
    public GameObject objGouyu;
    public GameObject objAdd;


    public Enum_RT_TYPE stateScript;


    RunningLaber runningJB;
    RunningLaber runningGY;

    public bool enableRunningLable = false;  

    void Awake() {
        ins = this;
        // Each balance gets its own counter as a child of its block, and both stay hidden until
        // initRunningLable turns them on.
        Transform trans = ConstTools.LoadNewPrefab("NumRunning", Enum_PrefabType.UI, objJinbi.transform);
        Transform transGY = ConstTools.LoadNewPrefab("NumRunning", Enum_PrefabType.UI, objGouyu.transform);

        runningJB = trans.GetComponent<RunningLaber>();
        runningGY = transGY.GetComponent<RunningLaber>();

        runningJB.gameObject.SetActive(false);
        runningGY.gameObject.SetActive(false);
    }

    
    void Start() {
        float x = 0;

     
        // Counters are used only while no GameMainBLL instance exists. Otherwise the plain labels
        // stay.
        enableRunningLable = GameMainBLL.ins == null;

        switch (stateScript)
        {
            case Enum_RT_TYPE.None:
                objJinbi.SetActive(false);
                objGouyu.SetActive(false);
                objAdd.SetActive(false);
                break;
            case Enum_RT_TYPE.JinBi:
                objJinbi.SetActive(true);
                objGouyu.SetActive(false);
                objAdd.SetActive(false);
                DrawJinBi();

                // The horizontal offset depends on the layout: 130 for coins only, -30 for both
                // balances with the add button, 20 for both without it, and 0 for None.
                x = 130f;
                break;
            case Enum_RT_TYPE.JinBi_GouYu:
                objJinbi.SetActive(true);
                objGouyu.SetActive(true);
                objAdd.SetActive(true);
                DrawJinBi();
                DrawGouYu();
                x = -30f;
                break;
            case Enum_RT_TYPE.JinBi_GouYu_NoAddBtn:
                objJinbi.SetActive(true);
                objGouyu.SetActive(true);
                objAdd.SetActive(false);
                DrawJinBi();
                DrawGouYu();
                x = 20f;
                break;
        }

        transform.localPosition = new Vector3(x, -35, 0f);

        if (enableRunningLable)
        {
            initRunningLable();
        }
      
    }


    void initRunningLable() {

        // Switching to counters hides the plain labels and both background sprites, so the two
        // displays never show at once.
        runningJB.gameObject.SetActive(true);
        runningGY.gameObject.SetActive(true);


        if (runningGY)
        {
            label_zunashi.gameObject.SetActive(false);
        }

        if (runningJB)
        {
            label_jinbi.gameObject.SetActive(false);
        }

        // Counts each balance up from 0 to its current value over 0.5 seconds without the jump
        // effect.
        DrawGouYu(0, GodBLL.publicData.attrGouYu, false, 0.5f);
        DrawJinBi(0, GodBLL.publicData.attrJinBi, false, 0.5f);


        transform.FindChild("JinBi/Sprite bg").gameObject.SetActive(false);
        transform.FindChild("GouYu/Sprite bg").gameObject.SetActive(false);
    }

    

    /// <summary>
    /// On first activation OnEnable runs before Start, so this count-up only takes effect then if
    /// enableRunningLable is already set on the object. Later re-enables use the value that Start
    /// chose.
    /// </summary>
    void OnEnable() {
        ins = this;
        //跳到 game  main jump 银币归0
        DrawGouYu(0, GodBLL.publicData.attrGouYu, false, 0.5f);
        DrawJinBi(0, GodBLL.publicData.attrJinBi, false, 0.5f);
    }

    /// <summary>
    /// Animates the coin counter from from to to over t seconds, using run when jump is set and
    /// runWithoutJump otherwise. It returns quietly if counters are off or the counter is missing.
    /// </summary>
    public void DrawJinBi(int from, int to, bool jump, float t) {

        if (!enableRunningLable)
        {
            return;
        }

        if (null == runningJB)
        {
            return;
        }

        if (jump)
        {
            runningJB.run(from, to, t);
        }
        else
        {
            runningJB.runWithoutJump(from, to, t);
        }
    }


    public void DrawJinBi() {
        if (label_jinbi != null) {
            // A negative balance is clamped to 0 and written back into publicData before display,
            // and DrawGouYu does the same.
            if (GodBLL.publicData.attrJinBi <= 0) {
                GodBLL.publicData.attrJinBi = 0;
            }
            label_jinbi.text = GodBLL.publicData.attrJinBi + "";
        }
    }
    public void DrawGouYu(int from, int to, bool jump, float t) {

        if (!enableRunningLable) {
            return;
        }

        if (null == runningGY) {
            return;
        }

        if (jump)
        {
            runningGY.run(from, to, t);
        }
        else
        {
            runningGY.runWithoutJump(from, to, t);
        }
    }

    public void DrawGouYu() {
        if (label_zunashi != null) {
            if (GodBLL.publicData.attrGouYu <= 0) {
                GodBLL.publicData.attrGouYu = 0;
            }
            label_zunashi.text = GodBLL.publicData.attrGouYu + "";
        }
    }

    public void ClickAdd() {

        // Clicks are ignored while the game is running.
        if (GameRootBLL.isRunning())
        {
            return;
        }

        // When a ShopMgr exists, this selects the GouYu tab in its table view; otherwise
        // ProductionsMoneyMgr opens the shop on that tab.
        if (ShopMgr.ins)
        {
            ShopMgr.ins.tableViewMgr.clickBtn(TableViewMgr.Enum_TableIdx.idx_GY);
        }
        else
        {
            ProductionsMoneyMgr.singleton().showIosShopCB(TableViewMgr.Enum_TableIdx.idx_GY);
        }
    }

    public void ClickAddJB()
    {

        if (GameRootBLL.isRunning())
        {
            return;
        }

        if (ShopMgr.ins)
        {
            ShopMgr.ins.tableViewMgr.clickBtn(TableViewMgr.Enum_TableIdx.idx_JB);
        }
        else
        {
            ProductionsMoneyMgr.singleton().showIosShopCB(TableViewMgr.Enum_TableIdx.idx_JB);
        }
    }

    private void ClosePause() {
        Debug.Log("ClosePause 跳过 暂停界面  跳过3秒倒计时--------------这里添加 购买勾玉的数量 或者 是界面");
        GameMainBLL.ins.JumpDaoJiShi();
    }

    public enum Enum_RT_TYPE
    {
        None = 0,
        JinBi = 1,
        JinBi_GouYu = 2,
        JinBi_GouYu_NoAddBtn = 3,      
    }

}
