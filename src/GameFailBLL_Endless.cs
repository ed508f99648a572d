/*
 * Endless-mode fail dialog: ClickSave revives the player in place at no cost, and ClickGiveUp
 * opens the leaderboard and tears down the running game. Start finds the God and UI objects and
 * the GameUIRootBLL that decides whether hearts are redrawn after a revive.
 */
using UnityEngine;
using dradevan.Tools;

public class GameFailBLL_Endless : MonoBehaviour {

    public GameObject objUI;
    public GameObject objGod;
    public GameObject objFail;
    public GameObject objItem;
    public GameObject objRight3;

    /// <summary>
    /// 复活 花费 元宝
    /// </summary>
    public UILabel label_RMB;

    public UILabel label_fuhuo_num;

    public UISprite sprite_head;

    int iFuHuoNum;

    /// <summary>
    /// UI脚本
    /// </summary>
    GameUIRootBLL uiRoot;

    int index;


    //原地复活
    const int STATE_FUHUO_YUANDI = 1;
    int stateFuHuo = STATE_FUHUO_YUANDI;


    // Use this for initialization
    void Start()
    {
        objGod = GameObject.Find(Enum_PoolName.God.ToString()).gameObject;
        objUI = GameObject.Find(Enum_PoolName.UI.ToString()).gameObject;
        uiRoot = objGod.transform.FindChild("GameMainRoot/UI Root").GetComponent<GameUIRootBLL>();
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
        PlayerManager.ins.DoRevive();
        GameMainBLL.ins.isGameOver = false;

        if (uiRoot)
            GodBLL.ins.anchorLT.DrawHeart();
        else
            Debug.Log("uiRoot  null");
    }

    /// <summary>
    /// 求救 按钮
    /// </summary>
    public void ClickSave()
    {
        Debug.Log("原地复活");
        // Destroy is deferred to the end of the frame, so FuHuo_YuanDi still runs after this call.
        DestroyMenu();
        FuHuo_YuanDi();
    }

    /// <summary>
    ///  随机斗士 复活
    /// </summary>
    public void ClickSaveRan()
    {
    }

    void FuHuoOk_RMB()
    {
    }

    void FuHuoOk_RMB2()
    {
    }


    /// <summary>
    /// 放弃本次作战，退出游戏， 去往结算界面
    /// </summary> 
    public void ClickGiveUp()
    {
        LoadPaiHangView();
    }

    void DestroyMenu()
    {
        GameObject.Destroy(this.gameObject);
    }

    void LoadPaiHangView()
    {
        Debug.Log("跳转到 排行榜");
        // Nothing is torn down unless the leaderboard screen was created, so a failed spawn leaves
        // the dialog up.
        Transform iPrefab2 = ConstTools.NewPrefab(Enum_PrefabName.PaiHangUiRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (iPrefab2 != null)
        {
            // The whole game root is destroyed only while a game instance exists, clearing the
            // previous run's UI.
            if (GameMainBLL.ins != null)
            {
                //清空UI
                var gameRootBLL = GameRootBLL.ins;
                GameObject.Destroy(gameRootBLL.transform.gameObject);
            }
           
            GameObject.Destroy(this.gameObject);
        }
    }
}
