/*
 * Runs the revive dialog shown when a run is lost: it pauses the game on Awake, reads the player's
 * revive-item count and from it chooses between spending an item and paying to revive. ClickSave
 * revives in place and ClickSaveRan opens the hero-select revive screen; each path either spends
 * one revive item or goes through PayALL, whose callback is registered just before Pay so the
 * result reaches the matching second step. Successful paths open the next screen and destroy this
 * dialog, while ClickGiveUp opens the gift-pack view. A coroutine keeps cycling the head sprite
 * while the dialog exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dradevan.Item;
using dradevan;
using dradevan.Tools;

public class GameFailBLL : MonoBehaviour 
{
    /// <summary>
    /// 3人道具区和部分信息区的父物体。保证游戏继续，所以隐藏
    /// </summary>
	/// 
    //用来显示对话框界面的摄像机渲染的物体
    public GameObject objUI;  //给了Camera_UI_ChangeHeroFail/Camera_UI 怀疑为摄像机不用管
    //用来显示永恒性物体的摄像机渲染的物体
    public GameObject objGod;  //给了GameRootBLL的god
    //表示该隐藏起来的物体
    public GameObject objFail; //给了Camera_ChangeHeroFail_Game/root
    //表示该显示道具的界面
    public GameObject objItem; //Camera_ChangeHeroFail_Game/root/right2/GUI Root Camera2d/objFrame2 没啥用注释掉也没事
    //右边图标
    public GameObject objRight3;

    /// <summary>
    /// 复活 花费 元宝
    /// </summary>
    public UILabel label_RMB;

    public UILabel label_fuhuo_num;

    public UISprite sprite_head;

    int iFuHuoNum;

    /// <summary>
    /// UI脚本  Camera UI
    /// </summary>
    GameUIRootBLL uiRoot;

    int index;


    //否定复活
    const int STATE_FUHUO_NO = 3;
    //原地复活
    const int STATE_FUHUO_YUANDI = 1;
    //换英雄复活
    const int STATE_FUHUO_CHGHERO = 2;
    /// <summary>
    /// Set by ComputeFuHuoState: STATE_FUHUO_YUANDI while revive items remain, STATE_FUHUO_CHGHERO
    /// when none do and payment is needed.
    /// </summary>
    int stateFuHuo = STATE_FUHUO_YUANDI;

    public static int iCancelReviveCount = 0;


	public UILabel label_fuhuo;
	public GameObject objGiveup;
    //变幻复活买符
    public MM_ChangeLabel scriptYuanDouShi;
    //复活买符
    public MM_ChangeLabel scriptBianHuan;
   
    string[] headName = new string[] { "hh", "ren" , "yi", "li", "zhi","xin"};

    void Awake()
    {
        // Setting UI pause in Awake pauses the game as soon as the dialog exists; FuHuoOk_RMB sets
        // it back to running.
        GodBLL.gameState = Enum_GameState.Game_UI_Pause;
    }

    // Use this for initialization
    void Start () {
        objGod = GameObject.Find(Enum_PoolName.God.ToString()).gameObject;
        objUI = GameObject.Find(Enum_PoolName.UI.ToString()).gameObject;
        // uiRoot is null if that child lacks GameUIRootBLL; FuHuo_YuanDi and LoadOverView then
        // skip their uiRoot work and log instead.
        uiRoot = objGod.transform.FindChild("GameMainRoot/UI Root").GetComponent<GameUIRootBLL>();

        // In teaching mode the revive is free and the give-up button is hidden; ClickSave and
        // ClickSaveRan bypass the item and payment checks.
        if(ConstValue.isTeachModel)
        {
            label_fuhuo.text = "免费复活";
            objGiveup.SetActive(false);
        }
        else
        {
            label_fuhuo.text = "变幻复活";
            objGiveup.SetActive(true);
        }

        iFuHuoNum = GodBLL.publicData.GetItemNum(Enum_ItemID.Revive);
        // The flag is set just before it is tested, so the state is computed from the revive count
        // here.
        ConstValue.isTodayRevived = true;
        if (ConstValue.isTodayRevived)
        {
            ComputeFuHuoState();
        }
        else
        {
            stateFuHuo = STATE_FUHUO_NO;
        }

        scriptBianHuan.Set(SomeCode.Enum_PayCodeType.购买复活);
        scriptYuanDouShi.Set(SomeCode.Enum_PayCodeType.购买复活);
        
        label_fuhuo_num.text = iFuHuoNum.ToString();

        StartCoroutine(ChangeHead());
    }


    void OnDestroy()
    {
        StopAllCoroutines();
    }


    IEnumerator ChangeHead()
    {
        yield return new WaitForSeconds(0.2f);

        // Pre-increments and wraps: index 5 becomes 6, which exceeds 5, so it resets to 0; index
        // starts at 0, so the first sprite shown is "ren".
        index = (++index > headName.Length - 1) ? 0: index ;

        sprite_head.spriteName = headName[index];


        // Reschedules itself every 0.2 seconds; only OnDestroy's StopAllCoroutines ends the chain.
        StartCoroutine(ChangeHead());
    }


    void ComputeFuHuoState()
    {
        // 0 items gives the paid path; 3 items gives the in-place path that spends one.
        if (iFuHuoNum == 0)
        {
            stateFuHuo = STATE_FUHUO_CHGHERO;
        }
        else
        {
            stateFuHuo = STATE_FUHUO_YUANDI;
        }
    }


    public void ClickMain()
    {
        Debug.Log("跳转到结算页");
    }

    /// <summary>
    ///  原地复活
    /// </summary>
    void FuHuo_YuanDi()
    {

        // Time scale is set to 1 before the player revives so the run proceeds at normal speed.
        GameRootBLL.SetTimeScale(1f);

        PlayerManager.ins.DoRevive();
        GameMainBLL.ins.isGameOver = false;

        if (uiRoot)
            GodBLL.ins.anchorLT.DrawHeart();
        else
            Debug.Log("uiRoot  null");
    }

	//点击 满血复活大礼包 按钮
    public void Click_FuHuo_LiBao()
    {
		// The callback is set before Pay so the purchase result reaches Buy_FuHuoLiBao.
		PayALL.OnCallBack = Buy_FuHuoLiBao;
		PayALL.Pay(SomeCode.Enum_PayCodeType.满血复活大礼包);
    }

    /// <summary>
    /// 购买满血复活大礼包 成功后调用的方法
    /// </summary>
    /// <param name="result"></param>
    public void Buy_FuHuoLiBao(List<object> nothing, Enum_PayResult result)
    {
        //购买成功
        if (result == Enum_PayResult.Success)
        {
            int flag = 8;

            //获取数量
            string LiBaoData = GodBLL.publicData.GetLiBaoData(Enum_ItemID.ManXueFuHuoLiBao, 2);
            // The revive count comes from the second '*'-separated field: for "a*5" it is 5, and a
            // non-numeric field falls back to 8.
            string[] sArray = LiBaoData.Split(new char[] { '*' });
            if (int.TryParse(sArray[1], out flag))
            {

            }
            else
            {
                flag = 8;
            }

            GodBLL.publicData.ChangeItemNum(Enum_ItemID.Revive, flag);

            // Re-reads the stored count, then recomputes the state, so a player who had 0 items
            // now revives in place.
            iFuHuoNum = GodBLL.publicData.GetItemNum(Enum_ItemID.Revive);
            label_fuhuo_num.text = iFuHuoNum.ToString();
            ComputeFuHuoState();
        }
    }

    /// <summary>
    /// 求救 按钮
    /// </summary>
    public void ClickSave()
    {

        if (ConstValue.isTeachModel)
        {
            FuHuoOk_RMB();
            return;
        }

        if (stateFuHuo == STATE_FUHUO_YUANDI)
        {
            // One revive item is deducted and recorded through CountTools before the revive runs.
            GodBLL.publicData.ChangeItemNum(Enum_ItemID.Revive, -1);
            CountTools.UM_UseItem(Enum_ItemID.Revive, 1, 0);
            FuHuoOk_RMB();
        }
        else if (stateFuHuo == STATE_FUHUO_CHGHERO)
        {
            // With no items a purchase is requested; the revive continues only in
            // FuHuoOk_RMB_SecondStep on success.
            FuHuoOk_RMB_FirstStep();
        }
    }

    /// <summary>
    ///  随机斗士 复活
    /// </summary>
    public void ClickSaveRan()
    {
        if (ConstValue.isTeachModel)
        {
            var iPrefab_gameFailRoot2 = ConstTools.NewPrefab(Enum_PrefabName.ReviveSelectHeroRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            if (iPrefab_gameFailRoot2)
            {
                DestroyMenu();
            }
            return;
        }

        if (stateFuHuo == STATE_FUHUO_YUANDI)
        {
            GodBLL.publicData.ChangeItemNum(Enum_ItemID.Revive, -1);
            CountTools.UM_UseItem(Enum_ItemID.Revive, 1, 0);
            var iPrefab_gameFailRoot = ConstTools.NewPrefab(Enum_PrefabName.ReviveSelectHeroRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            // The dialog is destroyed only if the hero-select screen was created.
            if (iPrefab_gameFailRoot)
            {
                DestroyMenu();
            }
        }
        else if (stateFuHuo == STATE_FUHUO_CHGHERO)
        {
            Debug.Log("---随机斗士复活---没有复活道具");
            FuHuoOk_RMB2_FirstStep();
        }
    }

    /// <summary>
    /// 药钱复活流程1  先弹出key
    /// </summary>
    void FuHuoOk_RMB_FirstStep()
    {
        PayALL.OnCallBack = FuHuoOk_RMB_SecondStep;
        PayALL.Pay(SomeCode.Enum_PayCodeType.购买复活);
    }

    /// <summary>
    /// 复活流程2 
    /// </summary>
    /// <param name="result"></param>
    void FuHuoOk_RMB_SecondStep(List<object> objs, Enum_PayResult result)
    {
        //购买成功
        if (result == Enum_PayResult.Success)
        {
            // Marks the revive as in place for the front view; a purchase that doesn't succeed
            // leaves the dialog open.
            ConstValue.isYuanDiFuHuo = true;
            LoadFrontView();
        }
    }

    void FuHuoOk_RMB()
    {
        //原地复活
        FuHuo_YuanDi();
        DestroyMenu();
        // Restores the running state that Awake paused, after the dialog is removed.
        GodBLL.gameState = Enum_GameState.Game_Running;

    }

    /// <summary>
    /// 药钱换英雄复活流程1  先弹出key
    /// </summary>
    void FuHuoOk_RMB2_FirstStep()
    {
        PayALL.OnCallBack = FuHuoOk_RMB2_SecondStep;
        PayALL.Pay(SomeCode.Enum_PayCodeType.购买复活);
    }

    /// <summary>
    /// 换英雄复活流程2 
    /// </summary>
    /// <param name="result"></param>
    void FuHuoOk_RMB2_SecondStep(List<object> objs, Enum_PayResult result)
    {
        //购买成功
        if (result == Enum_PayResult.Success)
        {
            ConstValue.isYuanDiFuHuo_Ran = true;
            ConstValue.isWinOrFail = false;
            // Sets the random-hero flag and opens the same front view as LoadFrontView, but
            // without passing uiRoot.
            var iPrefab_gameFailRoot = ConstTools.NewPrefab(Enum_PrefabName.GameFailUiRootFront.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
            if (iPrefab_gameFailRoot)
            {
                DestroyMenu();
            }
        }
        
    }

    void FuHuoOk_RMB2()
    {
        var iPrefab_gameFailRoot = ConstTools.NewPrefab(Enum_PrefabName.ReviveSelectHeroRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (iPrefab_gameFailRoot)
        {
            DestroyMenu();
        }
    }

    void LoadFrontView()
    {
        ConstValue.isWinOrFail = false;
        var iPrefab_gameFailRoot2 = ConstTools.NewPrefab(Enum_PrefabName.GameFailUiRootFront.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
        if (iPrefab_gameFailRoot2)
        {
            // The front view receives this dialog's uiRoot before the dialog is destroyed.
            iPrefab_gameFailRoot2.GetComponent<GameFailFront>().uiRoot = uiRoot;
            DestroyMenu();
        }
    }

    /// <summary>
    /// 放弃本次作战，退出游戏， 去往结算界面
    /// </summary> 
    public void ClickGiveUp()
    {
        // Clears the in-place revive flag before leaving for the gift-pack view.
        ConstValue.isYuanDiFuHuo = false;
        LoadOverView();
    }

    void DestroyMenu()
    {
        // DestroyImmediate removes the dialog within the current call rather than at the end of
        // the frame.
        GameObject.DestroyImmediate(this.gameObject);
    }

    void LoadOverView()
    {
        ConstValue.isWinOrFail = false;

        Transform iPrefab2 = ConstTools.LoadNewPrefab(Enum_PrefabName.DaoJuUiRoot_LiBao.ToString(),
            Enum_PrefabType.UI, GodBLL.ins.obj_LiBao_view.transform);
        if (iPrefab2 != null)
        {
            if (uiRoot != null)
            {
                // The gift-pack view is initialised with mode 0 only when uiRoot is known; the
                // dialog is destroyed either way.
                LiBaoRoot iLiBaoRoot = iPrefab2.GetComponent<LiBaoRoot>();
                iLiBaoRoot.uiRoot = uiRoot;
                // 退出游戏，购买礼包
                iLiBaoRoot.Init(0);
            }
            else
            {
                Debug.Log("uiRoot  null");
            }
        }

        DestroyMenu();
    }


}
