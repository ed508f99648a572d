/*
 * Drives the endless-mode results screen as a timed reveal. Start hides every entry of objOrder,
 * shows entry 0 and starts DelayNext, which waits delayTime seconds, activates the next entry and
 * runs the action tied to its Enum_Order step. StepNext then advances indexNext and schedules
 * DelayNext again. The small-score and bottom-button steps halt the chain, and it only goes on if
 * DelayNext is started again, for example through BeginDelay. Set fills the distance, high-score
 * and rank fields, ShowALL switches the next step into reveal-everything mode, and the button
 * callbacks leave for the menu, a restart or the leaderboard.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;
using dradevan.Item;
using System.Collections.Generic;
using dradevan.Tools;

/// <summary>
/// >账单界面
/// </summary>
public class AccountRoot_Endless : MonoBehaviour {

    #region 单例
    /// <summary>
    /// Assigned in Start, not Awake, so it is still null for code that runs before this screen's
    /// Start.
    /// </summary>
    public static AccountRoot_Endless ins;
    #endregion

    #region 定义变量

    /// <summary>
    /// Parent of the pooled back root; HaveName and ClickPaiHangBang look under it for an already
    /// open panel of the same name so they never open a second one.
    /// </summary>
    private Transform transUIParent;            // 砸屏幕碎片的爹
    public GameObject objJinBi;                 // 金币父物体
    public GameObject objActive;                // 加倍父物体,打开活动
    public UILabel labelJinBi;                  // 金币的数量

    public UILabel label_lucheng;               // 路程
    public int iLuCheng = 0;                    // 路程的数值
    public GameObject objXinJiLu;               // 新记录

    public GameObject objChuo;                  // 歪歪屏
    public GameObject objBeishu;                // 倍数
    public UILabel label_beishu;                // UI:倍数的数值
    public LabelAct act;
    public bool isShowChuo;
    public int iStateAct;                       // 操作记录

    public GameObject objMingCi;                // 踩屏镜兼容机
    public GameObject objJiBai;                 // mm长尺
    public UILabel labelMingCi;                 // mm长尺
    public UILabel labelJiBai;                  // mm长尺
    /// <summary>
    /// Filled by PaiHangRoot.PreCalcPaihang in Set; -1 means there is no rank, which hides the
    /// rank-up row both in the timed reveal and in show-all mode.
    /// </summary>
    private int iMingCi;                        // 当前名次
    private float fJiBai;                       // 打败玩家

    private Transform transBack;

    #endregion

    /// <summary>
    /// Wait before each step; DelayNext resets it to 0.5 every step, and show-all mode drops it to
    /// 0.1.
    /// </summary>
    public float delayTime = 0.5f;

    /// <summary>
    /// Cast straight to Enum_Order, so the order of objOrder entries must match the enum order.
    /// </summary>
    public int indexNext;                       // 现在序列指标
    public bool isShowAll;                      // 全部显示
    public GameObject[] objOrder;               // 每个数值父物体

    /// <summary>
    /// ShowALL ignores clicks once this reaches 底部按键.
    /// </summary>
    private Enum_Order enumOrder;

    /// <summary>
    /// Values run 0 to 9 and double as objOrder indices; 底部按键 (9) is the last step and ends
    /// show-all mode.
    /// </summary>
    public enum Enum_Order {
        本轮成绩,
        奔跑距离,
        排名上升,
        击败玩家,
        计算小分,
        总分小结,
        是否加倍,
        总分小结2,
        获得金币,
        底部按键,
    }


    private void Awake() {
        GodBLL.gameState = Enum_GameState.Account;
        // Spawns the back root from the UI pool and parks it at (200, 200, 0); OnDestroy removes
        // it together with this screen.
        transBack = ConstTools.NewPrefab(Enum_PrefabName.AccountBackRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());

        if (transBack != null) {
            transBack.transform.localPosition = new Vector3(200, 200, 0);
            // 获取爹
            transUIParent = transBack.parent;
        }
    }

    void OnDestroy() {
        if (transBack != null) {
            Destroy(transBack.gameObject);
        }

    }

    private void Start() {
        ins = this;

        // Every row starts hidden so the coroutine can reveal them one at a time.
        for (int i = 0; i < objOrder.Length; i++) {
            objOrder[i].SetActive(false);
        }

        ConstValue.isScreenTouch = true;

        CountTools.UM_StageFinish(999);
        CountTools.UM_StageStart(-1);

        #region SoundManager

        SoundManager.ins.ClearBackClip();
        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Account_WinBack);

        #endregion

        // The small score is computed before any row is revealed.
        act.ComputeSmallScore();
        objOrder[0].SetActive(true);
        // Entry 0 is already visible, so the first delayed step is 1.
        indexNext = 1;
        BeginDelay();
    }

    /// <summary>
    /// 共享数值
    /// </summary>
    /// <param name="num"></param>
    public void Set(int num) {
        // For example, Set(1234) shows "1234" and passes 1234 to SaveHighScore; the new-record
        // badge is then set from GodBLL.isHighMeter, which is read after that call.
        iLuCheng = num;
        label_lucheng.text = iLuCheng.ToString();
        GodBLL.ins.SaveHighScore(iLuCheng);

        if (GodBLL.isHighMeter) {
            objXinJiLu.SetActive(true);
        } else {
            objXinJiLu.SetActive(false);
        }

        PaiHangRoot.PreCalcPaihang(iLuCheng, ref iMingCi, ref fJiBai);

        // With no rank the label keeps its previous text.
        if (iMingCi != -1) {
            labelMingCi.text = iMingCi.ToString();
        }
        // Rounds to one decimal for display, so 87.46 shows as 87.5.
        double a = System.Math.Round(fJiBai, 1);
        labelJiBai.text = a + "";
    }


    public void BeginDelay() {
        StartCoroutine(DelayNext());
    }

    /// <summary>
    /// 延迟播放
    /// </summary>
    private IEnumerator DelayNext() {
        // The cast below is not range-checked; an index past 9 matches no case.
        yield return new WaitForSeconds(delayTime);

        // 本次函数
        enumOrder = (Enum_Order)indexNext;

        // Guards against objOrder being shorter than the enum.
        if (indexNext < objOrder.Length) {
            objOrder[indexNext].SetActive(true);
        }

        delayTime = 0.5f;
        bool isReturn = false;  // 判断是否返回母体函数

        switch (enumOrder) {
            case Enum_Order.本轮成绩:
                break;
            case Enum_Order.奔跑距离:
                break;
            case Enum_Order.排名上升:
                // No rank: the row just shown is hidden again.
                if (iMingCi == -1) {
                    objOrder[indexNext].SetActive(false);
                }
                break;
            case Enum_Order.击败玩家:
                break;
            case Enum_Order.计算小分:
                // Shows the score animation and halts the chain (isReturn) instead of stepping on.
                act.gameObject.SetActive(true);
                isReturn = true;
                break;
            case Enum_Order.总分小结:
                break;
            case Enum_Order.是否加倍:
                Chuo();
                break;
            case Enum_Order.总分小结2:
                break;
            case Enum_Order.获得金币:
                // Credits the coin label's value; the label must hold a plain integer or int.Parse
                // throws.
                GodBLL.publicData.JinBi_Add(int.Parse(labelJinBi.text));
                Active_new();
                break;
            case Enum_Order.底部按键:
                HaveName();
                isReturn = true;
                break;
        }

        // In show-all mode, any step before 底部按键 shows every row at full scale, re-hides the rank
        // and doubling rows when they do not apply, and keeps stepping at 0.1 s, so later steps
        // still run their actions (coin credit, name check). isReturn is ignored here.
        if (isShowAll) {        // 快速显示全部
            int curr = (int)enumOrder;
            // 结束条件
            if (curr < 9) {
                StopCoroutine("DelayNext");
                for (int i = 0; i < objOrder.Length; i++) {
                    objOrder[i].SetActive(true);

                    // From, to and scale are all forced to one before disabling the tween, so the
                    // row stays at its final size.
                    var ts = objOrder[i].transform.GetComponent<TweenScale>();
                    if (ts != null) {
                        ts.from = Vector3.one;
                        ts.to = Vector3.one;
                        objOrder[i].transform.localScale = Vector3.one;
                        ts.enabled = false;
                    }
                }

                // objOrder[2] is the rank-up row and objOrder[6] is the doubling row, matching
                // their enum values.
                if (iMingCi == -1) {
                    objOrder[2].SetActive(false);
                }

                if (!isShowChuo) {
                    objOrder[6].SetActive(false);
                }

                delayTime = 0.1f;
                StepNext();
            }
        } else {
            // 结束条件
            if (isReturn) {
                StopCoroutine("DelayNext");
            } else {
                StepNext();
            }
        }
    }

    /// <summary>
    /// Shows objActive if any entry of the active-type list is the labour-day event; the loop stops
    /// at the first match.
    /// </summary>
    private void Active_new() {
        // 是否是翻牌
        for (int j = 0; j < ActiveDays_CS.enum_ActiveType.Length; j++) {
            if (ActiveDays_CS.enum_ActiveType[j] == ActiveDays_CS.Enum_ActiveTpye.五一劳动节_2015) {
                objActive.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Advances to the next step; once past the last objOrder entry, no further DelayNext is
    /// started.
    /// </summary>
    private void StepNext() {
        indexNext++;
        if (indexNext < objOrder.Length) {
            StartCoroutine(DelayNext());
        } else {
            StopCoroutine("DelayNext");
        }
    }

    /// <summary>
    /// 是否加倍
    /// </summary>
    public void Chuo() {
        act.DrawScoreFinal2();
    }



    /// <summary>
    /// 弹出排行榜
    /// </summary>
    public void PaiHangBang() {
        StartCoroutine(DelayShowPaiHangBangView());
    }

    /// <summary>
    /// Waits 0.2 s before opening the leaderboard.
    /// </summary>
    private IEnumerator DelayShowPaiHangBangView() {
        yield return new WaitForSeconds(0.2f);
        ClickPaiHangBang();
    }

    /// <summary>
    /// A missing name opens the name-input panel, which is handed this screen, unless one already
    /// exists under transUIParent; otherwise the leaderboard opens after the delay.
    /// </summary>
    public void HaveName() {
        if (InputNameBLL.IsNameMissing()) {
            string pName = "InputNameRoot";
            if (transUIParent.FindChild(pName) != null) {
                Debug.Log(" 玩家名字----已经有了");
                return;
            }
            Transform tran = ConstTools.NewPrefab(pName, Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            if (tran) {
                tran.GetComponent<InputNameBLL>().endless = transform.GetComponent<AccountRoot_Endless>();
            }

        } else {
            // 弹出排行榜页面
            PaiHangBang();
        }
    }

    #region 按键回调

    /// <summary>
    /// 快速翻阅
    /// </summary>
    public void ShowALL() {
        // Once the bottom buttons are showing, there is nothing left to skip.
        if (enumOrder == Enum_Order.底部按键) {
            return;
        }
        isShowAll = true;
    }

    /// <summary>
    /// 回到主界面
    /// </summary>
    public void ClickMain() {
        // Clears the footprint stack left by ClickPaiHangBang, marks the return from the results
        // screen, switches the bottom view, returns to the main menu and removes this screen at
        // once.
        if (Footprint_CS.isOpenFoot) {
            Footprint_CS.Clear();
        }

        ConstValue.isAccountBack = true;
        GodBLL.viewButtom = Enum_viewButtom.DouShi;
        GodBLL.viewButtom_old = GodBLL.viewButtom;

        // 打开首次礼包界面
        ConstValue.isShow_LiBao_Once = true;

        // 通用模块三:弹出礼包界面（开局）
        GodBLL.ins.OtherViewReturnMianMenu();

        if (gameObject) {
            DestroyImmediate(gameObject);
        }
    }

    /// <summary>
    /// 重玩
    /// </summary>
    public void ClickRestart() {
        // The screen is destroyed only when the BigLoadingRoot prefab loads and is spawned into
        // the God pool; otherwise only the flags change.
        SelectStageRoot.ID_Endless = Enum_ItemID_Endless.None;
        ConstValue.isEndless = true;

        // 加载资源
        string path = ConstTools.GetPrefabPath("BigLoadingRoot", Enum_PrefabType.UI);
        GameObject obj = Resources.Load(path) as GameObject;


        if (obj) {
            // 可以往下滑动
            ConstValue.isScreenTouch = false;
            Transform tran = PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(obj.transform);
            DestroyImmediate(gameObject);
        }

    }
    #endregion


    /// <summary>
    /// 点击排行榜
    /// </summary>
    public void ClickPaiHangBang() {
        // 如果已经打开
        string pName = "PaiHangUiRoot";
        // Prevents a second leaderboard panel under the same parent.
        if (transUIParent.FindChild(pName) != null) {
            Debug.Log("已经有排行榜了");
            return;
        }

        Transform tran = ConstTools.NewPrefab(pName, Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (tran) {
            tran.GetComponent<PaiHangRoot>().enum_enterView = PaiHangRoot.EnterViewType.EndlessView;

            // Records this screen in Footprint_CS and hides it while the leaderboard is open.
            Footprint_CS.isOpenFoot = true;
            Footprint_CS.PressIn(gameObject);
            gameObject.SetActive(false);
        }
    }



}
