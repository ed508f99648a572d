/*
 * Drives the main menu's bottom button bar and the views it opens, with most state kept in statics
 * on GodBLL, ConstValue and MainMenuBLL. Each ClickNew_N handler checks the shared
 * GodBLL.viewButtom, updates it and viewButtom_old, then calls ClickButton. ClickButton hides the
 * side keys, empties objOtherParent and obj_LiBao_view, toggles the top bars and title, and loads
 * the prefab for the chosen view. Start runs Refresh and then Init, which spawns popup roots,
 * schedules the red hint markers after a delay and opens the view stored in viewButtom. Order
 * matters: viewButtom must be set before ClickButton, and LoadEnterGameAct must fill objFightBegin
 * before QieHuan_Icon uses it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dradevan.Tools;


/// <summary>
/// Fields are assigned in the Unity inspector; the code indexes key up to 9 and objkeyRight up to
/// 1, so key needs at least ten entries and objkeyRight at least two.
/// </summary>
public class Button_CS : MonoBehaviour {

    // 按钮对象
    public GameObject obj;

    // 按键上
    public GameObject[] key;

    /// <summary>
    /// 当按钮转换的时候 的右边 贴图
    /// 转换时 隐藏       page.right
    /// </summary>
    public GameObject[] objkeyRight;

    /// <summary>
    /// 当前按键
    /// </summary>
    public GameObject keyAct;

    // 其它VIEW父类
    public GameObject objOtherParent;

    // 上方父类
    public GameObject objParent_RT;
    public GameObject objParent_LT;

    // 图标
    public UISprite spriteIcon;
    public UILabel label;

    public TweenScale tweenBottom;

    public GameObject objGameStartPause;

    // 切换图
    public GameObject objHero;

    // 选择角色
    public SelectHeroRoot shr;
    // 选择角色UI
    public SelectRoleUiRoot srr;
    // 选择关卡
    public SelectStageRoot ssr;

    // 战斗开始的 object
    public GameObject objFightBegin;

    // 长按导致的按键
    public ButtonKeepingDwon buttonKeep;

    // 隐藏礼包1
    public GameObject objLiBao_Hide;
    // 隐藏礼包2
    public GameObject objLiBao_Hide2;

    // 提示图标
    public GameObject[] tanhao;
    // 提示 Index
    private enum Enum_TanHaoIndex {
        /// <summary>
        /// Positions in tanhao; ShowTanHao indexes the array through these values, while the
        /// ClickNew handlers use the raw numbers, e.g. tanhao[0] in ClickNew_0 is the DaoJu slot
        /// and tanhao[3] in ClickNew_6 is ChengJiu.
        /// </summary>
        DaoJu = 0,
        RenWu = 1,
        ShuXing = 2,
        ChengJiu = 3,
        LiBao = 4,
    }
    // 需要显示的提示数量
    private int showTnaHao_num = 0;

    // 按键父类
    public GameObject objBottomLeftGroup;

    ///<summary>
    /// UI关于对象
    /// </summary>
    public GameObject objAboutWindow;

    /// <summary>
    /// Holds the last gift-pack root created by ClickNew_8 or ClickNew_9; each of those calls
    /// overwrites it.
    /// </summary>
    private LiBaoRoot libao;

    public UILabel labelLiBaoName1;
    public UILabel labelLiBaoName2;

    public UILabel labelVersion;

    /// <summary>
    /// Runs before Start, so both labels already hold the row 13, column 1 entry of
    /// Text.arrItem_Name_MiaoShu when views are built; an unassigned label is skipped.
    /// </summary>
    void Awake()
    {
        if (labelLiBaoName1 != null)
        {
            labelLiBaoName1.text = Text.arrItem_Name_MiaoShu[13, 1];
        }
        if (labelLiBaoName2 != null)
        {
            labelLiBaoName2.text = Text.arrItem_Name_MiaoShu[13, 1];
        }
    }

	/// <summary>
	/// Refresh comes first so the two hidden pack objects already match the global flag before Init
	/// builds the bar.
	/// </summary>
	void Start () {

        Refresh(ConstValue.isCMCCorOther);

        Init();
	}

    /// <summary>
    /// 设置界面特有的隐藏控件
    /// </summary>
    public void Refresh(bool b)
    {
        // The active state comes from the global ConstValue.isCMCCorOther, so a caller wanting a
        // new value goes through OnCall_Refresh, which stores the flag there first.
        objLiBao_Hide.SetActive(ConstValue.isCMCCorOther);
        objLiBao_Hide2.SetActive(ConstValue.isCMCCorOther);
    }

    /// <summary>
    /// 确认能否显示礼包1
    /// </summary>
    /// <param name="b"></param>
    public void OnCall_Refresh(bool b)
    {
        // Stored before Refresh because Refresh reads the global, not an argument.
        ConstValue.isCMCCorOther = b;
        Refresh(ConstValue.isCMCCorOther);
    }

    // 初始化 开局
    public void Init()
    {
        // 设置显示按钮界面
        ConstValue.isButtonCS = true;

        // Opening this screen always leaves endless mode off, whatever the previous scene set.
        ConstValue.isEndless = false;

        // *生成其它Object
        // 弹出对象
        Transform popWin = ConstTools.LoadNewPrefab("PopupLabelRoot", Enum_PrefabType.UI, transform);
        // Placed at a large offset from the parent's origin, (-3000, 3000), so the root exists
        // without overlapping the bar.
        popWin.transform.localPosition = new Vector3(-3000, 3000);

        // 确认 商店窗口对象
        Transform shopWin = ConstTools.LoadNewPrefab("GamePopupRoot", Enum_PrefabType.UI, transform);
        // Same as the popup root but at (-3000, -3000).
        shopWin.transform.localPosition = new Vector3(-3000, -3000);

        // 显示提示图标
        DelayShow_tanhao();

        // 切换按键状态
        QieHuan_Icon();

        // 显示创建角色界面
        if (GodBLL.viewButtom == Enum_viewButtom.DouShi)
        {
            // DouShi loads the character view directly without ClickButton; SelectStage opens no
            // view here; every other value goes through ClickButton, which rebuilds everything
            // from viewButtom.
            ClickCharacter();
        }
        else if (GodBLL.viewButtom != Enum_viewButtom.SelectStage)
        {
            ClickButton();
        }

        // top 重新加载
        LoadTop_LR();

        // 设置对应的按键
        keyAct.SetActive(true);

        // 特殊判断
        UISprite spIcon = key[4].transform.FindChild("Sprite 4").GetComponent<UISprite>();
        // The child "Sprite 4" under key[4] gets IT_994_2 only while viewButtom is DouShi, and
        // IT_994 for every other view.
        if (GodBLL.viewButtom == Enum_viewButtom.DouShi)
        {
            spIcon.spriteName = "IT_994_2";
        }
        else
        {
            spIcon.spriteName = "IT_994";
        }
        // Resizes the sprite to the native pixel size of the newly named image.
        spIcon.MakePixelPerfect();
    }

    // 加载 开始战斗动画
    private void LoadEnterGameAct()
    {
        // 1 加载菜单
        Transform tfChar;
        string name2 = "UI_Fight_Begining";
        // Reuses an existing UI_Fight_Begining child of key[2] if there is one, so repeated calls
        // through QieHuan_Icon do not stack copies of the effect; the prefab is loaded only when
        // none is found.
        tfChar = key[ 2 ].transform.FindChild(name2);
        if (tfChar == null)
        {
            tfChar = ConstTools.LoadNewPrefab(name2, Enum_PrefabType.Effect, key[ 2 ].transform);
            // If loading returns null, objFightBegin is left as it was.
            if (tfChar)
            {
                objFightBegin = tfChar.gameObject;
            }
        }
        else
        {
            objFightBegin = tfChar.gameObject;
        }
    }

    /// <summary>
    /// 隐藏红色提示图片
    /// </summary>
    private void Hide_TanHao()
    {
        // Null slots in tanhao are skipped.
        for (int i = 0; i < tanhao.Length; i++)
        {
            if (tanhao[i] != null)
            {
                tanhao[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// 延迟 所有红色提示图片
    /// </summary>
    public void DelayShow_tanhao()
    {
        // Every marker is hidden at once, and the coroutine turns back on only those whose
        // conditions hold 0.5 s later, so no marker shows stale state during the wait.
        Hide_TanHao();
        StartCoroutine(ShowTanHao(0.5f));
    }

    /// <summary>
    /// 显示红色提示图片
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowTanHao(float delay)
    {
        // WaitForSeconds uses scaled time, so with a timeScale of 0 the markers stay hidden.
        yield return new WaitForSeconds(delay) ;

        // 金币武器石
        if (GodBLL.ins != null && GodBLL.publicData != null)
        {
            // Only this check also needs GodBLL.ins. Each check sets its marker both ways; when
            // publicData is null the check is skipped and the marker stays hidden from
            // Hide_TanHao.
            bool isTanHao = GodBLL.publicData.GetCurrWeapon_JinBi(GodBLL.roleType);
            tanhao[(int)Enum_TanHaoIndex.ShuXing].SetActive(isTanHao);
            if (isTanHao)
            {
                showTnaHao_num++;
            }
        }

        // 任务武器石
        if (GodBLL.publicData != null)
        {
            bool isTanHao = GodBLL.publicData.IsLingJiang_Mission();
            tanhao[(int)Enum_TanHaoIndex.RenWu].SetActive(isTanHao);
            if (isTanHao)
            {
                showTnaHao_num++;
            }
        }

        // 升级道具
        if (GodBLL.publicData != null)
        {
            bool isTanHao = GodBLL.publicData.IsLevelUp_DaoJu();
            tanhao[ (int)Enum_TanHaoIndex.DaoJu ].SetActive(isTanHao);
            if ( isTanHao )
            {
                showTnaHao_num ++ ;
            }
        }

        // 成就界面提示
        if (GodBLL.missionData != null && GodBLL.missionData.listChengJiu != null)
        {
            List<MissionCondition> list = GodBLL.missionData.listChengJiu;
            int len = GodBLL.missionData.listChengJiu.Count;
            bool isTanHao = false;
            // One Finished achievement is enough and the loop stops at the first one; an empty
            // list leaves isTanHao false, so the ChengJiu marker is set inactive.
            for (int i = 0; i < len; i++)
            {
                if (list[i].enumChengJiuState == MissionCondition.Enum_ChengJiuState.Finished)
                {
                    isTanHao = true;
                    if (isTanHao)
                    {
                        showTnaHao_num++;
                    }
                    break;
                }
            }
            tanhao[(int)Enum_TanHaoIndex.ChengJiu].SetActive(isTanHao);
        }

        // 需要显示的提示重新设置为0

        showTnaHao_num = 0;
    }

    /// <summary>
    /// Clears the isButtonCS flag that Init set and calls PopupLabelBLL.DestroySelf.
    /// </summary>
    void OnDestroy()
    {
        // 再次设置为显示游戏界面 (功能未知)
        ConstValue.isButtonCS = false;
        // 提示信息进行清除
        PopupLabelBLL.DestroySelf();
    }

    /// <summary>
    /// 切换圈圈图案
    /// </summary>
    public void QieHuan_Icon()
    {
        // 加载动画
        LoadEnterGameAct();
        // Only SelectStage shows the icon sprite with a still bottom tween and hidden side keys;
        // every other view shows the fight-begin effect, enables the tween and shows the side
        // keys.
        switch (GodBLL.viewButtom)
        {
            case Enum_viewButtom.SelectStage:

                // Depends on LoadEnterGameAct, called just above, having filled objFightBegin.
                objFightBegin.SetActive(false);
                spriteIcon.spriteName = "chengjiu";
                spriteIcon.MakePixelPerfect();
                label.text = "排行榜";
                tweenBottom.enabled = false;
                spriteIcon.gameObject.SetActive(true);

                HideShow(false);
                break;
            default:
                objFightBegin.SetActive(true);
                spriteIcon.gameObject.SetActive(false);
                label.text = "进入游戏";
                tweenBottom.enabled = true;
                HideShow(true);
                break;
        }
    }

    /// <summary>
    /// 加载 top
    /// </summary>
    public void LoadTop_LR()
    {
        // Left anchor uses type None and right anchor uses JinBi, built under the two top parents.
        GodBLL.ins.LoadTop_LR(objParent_LT.transform, AnchorLT2.Enum_LT_TYPE.None, objParent_RT.transform, AnchorRT2.Enum_RT_TYPE.JinBi);
    }

    // 点击按钮
    public void ClickButton()
    {
        // *0 获取枚举索引
        int iIndex = (int)GodBLL.viewButtom;

        // 统一隐藏转换菜单
        HideShow(false);

        // 清除其它Object
        ClearOtherView(string.Empty);

        // By this point every child of objOtherParent and obj_LiBao_view has been destroyed, so
        // each case below loads into empty parents; of all the views, only ChengJiu keeps the left
        // top bar.
        if (GodBLL.viewButtom == Enum_viewButtom.ChengJiu)
        {
            objParent_LT.gameObject.SetActive(true);
        }
        else
        {
            objParent_LT.gameObject.SetActive(false);
        }

        // 判断
        if (GodBLL.viewButtom == Enum_viewButtom.PaiHangBang)
        {
            iIndex = 2;
        }

        // 对应这几个
        keyAct.SetActive(true);
        // GetTypeName returns an int for the current role, which is passed to SetActionIdle as the
        // idle action index.
        int enumIndex = GodBLL.GetTypeName( GodBLL.roleType );

        // For DaoJu, Mission, ShuXing and DouShi, iTypeEnterView == 1 takes a reload branch:
        // LoadMainMenu, QieHuan_Icon to refresh the centre button, and destroying the stage root
        // ssr. In that branch the requested view itself is not opened.
        switch ( GodBLL.viewButtom )
        {
            case Enum_viewButtom.DaoJu:
                if ( GodBLL.ins.iTypeEnterView == 1 )
                {
                    // 加载主菜单
                    GodBLL.ins.LoadMainMenu();
                    QieHuan_Icon();
                    if ( ssr != null )
                    {
                        Object.DestroyImmediate( ssr.gameObject );
                    }
                }
                else
                {
                    if ( MainMenuBLL.ins != null )
                    {
                        // The 3D hero is hidden, shown again and set to idle; without a
                        // MainMenuBLL instance this is skipped, but ClickDaoJu still opens the
                        // view.
                        MainMenuBLL.ins.heroRoot_3D.ShowNoCharacter();
                        MainMenuBLL.ins.heroRoot_3D.ReShowCharacter();
                        SetActionIdle(enumIndex);
                    }

                    ClickDaoJu();
                }
                break;
            case Enum_viewButtom.Mission:
                if (GodBLL.ins.iTypeEnterView == 1)
                {
                    // 加载主菜单
                    GodBLL.ins.LoadMainMenu();
                    QieHuan_Icon();
                    if (ssr != null)
                    {
                        Object.DestroyImmediate(ssr.gameObject);
                    }
                }
                else
                {
                    if ( MainMenuBLL.ins != null )
                    {
                        MainMenuBLL.ins.heroRoot_3D.ShowNoCharacter();
                        // Mission calls ShowQingjia instead of reshowing the character, and sets
                        // no idle action.
                        MainMenuBLL.ins.heroRoot_3D.ShowQingjia();
                    }

                    ClickMissionView();
                }
                break;
            case Enum_viewButtom.SelectStage:
                // 进入游戏
                MainMenuBLL.ins.OnEnterGame();
                break;
            case Enum_viewButtom.ShuXing:
                if ( GodBLL.ins.iTypeEnterView == 1 )
                {
                    // 加载主菜单
                    GodBLL.ins.LoadMainMenu();
                    QieHuan_Icon();
                    if ( ssr != null )
                    {
                        Object.DestroyImmediate( ssr.gameObject );
                    }
                }
                else
                {
                    // 动作修改
                    if ( MainMenuBLL.ins != null )
                    {
                        MainMenuBLL.ins.heroRoot_3D.ShowNoCharacter();
                        MainMenuBLL.ins.heroRoot_3D.ReShowCharacter();
                        SetActionIdle( enumIndex );
                    }

                    ClickShuXing();
                }
                break;
            case Enum_viewButtom.DouShi:
                if ( GodBLL.ins.iTypeEnterView == 1 )
                {
                    // In this case ssr is destroyed before LoadMainMenu, and isShow_LiBao_Once is
                    // set just before the reload.
                    if ( ssr != null )
                    {
                        Object.DestroyImmediate( ssr.gameObject );
                    }

                    // 加载主菜单
                    ConstValue.isShow_LiBao_Once = true;
                    GodBLL.ins.LoadMainMenu();
                    QieHuan_Icon();
                }
                else
                {
                    if ( MainMenuBLL.ins != null )
                    {
                        MainMenuBLL.ins.heroRoot_3D.ShowNoCharacter(); // 隐藏人物

                        MainMenuBLL.ins.heroRoot_3D.ReShowCharacter(); // 显示

                        MainMenuBLL.ins.heroRoot_3D.ChangeRoleAction();
                    }
                    ClickCharacter();
                }

                // Unlike the other cases, DouShi shows the side keys again after HideShow(false)
                // hid them at the top of ClickButton.
                HideShow(true);

                break;
            case Enum_viewButtom.Setting:
                // 动作修改
                SetActionIdle(enumIndex);
                ClickSetting();
                break;
            case Enum_viewButtom.ChengJiu:
                // 动作修改
                SetActionIdle(enumIndex);
                ClickChengjiu();
                break;
            case Enum_viewButtom.LiBao:
                // 动作修改
                SetActionIdle(enumIndex);
                ClickLiBao();
                break;
            case Enum_viewButtom.PaiHangBang:
                // 标记进入
                GodBLL.ins.iTypeEnterView = 1;
                ClickPaiHangBang();
                break;
        }

        // The title is shown only for DouShi, and only when a main menu instance exists.
        if (MainMenuBLL.ins != null)
        {
            if (GodBLL.viewButtom == Enum_viewButtom.DouShi)
            {
                MainMenuBLL.ins.objTitle.SetActive(true);
            }
            else
            {
                MainMenuBLL.ins.objTitle.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reruns ClickButton 1.5 s after the coroutine starts, rebuilding the view for the current
    /// viewButtom.
    /// </summary>
    private IEnumerator ButtonShowDelay()
    {
        yield return new WaitForSeconds(1.5f);
        ClickButton();
    }

    /// <summary>
    /// 设置对应动作
    /// </summary>
    /// <param name="actIndex"></param>
    private void SetActionIdle(int actIndex)
    {
        // Does nothing when there is no main menu instance.
        if (MainMenuBLL.ins)
        {
            MainMenuBLL.ins.heroRoot_3D.SetActionIdle(actIndex);
        }
    }

    // 隐藏显示
    public void HideShow(bool b)
    {
        // 隐藏所有其它按键
        key[ 5 ].SetActive( b );
        key[ 6 ].SetActive( b );
        key[7].SetActive(b);
        // Of key[5] to key[9], only key[8] also depends on the trial-pack flag: when isTiYanLiBao
        // is true it stays hidden even for b = true.
        if (isTiYanLiBao())
        {
            key[8].SetActive(false);
        }
        else
        {
            key[8].SetActive(b);
        }
        key[ 9 ].SetActive( b );

        // objkeyRight ignores b and follows only the view: both entries show on SelectStage, with
        // entry 0 also held back by the trial-pack flag. Example: HideShow(false) on SelectStage
        // hides key[5] to key[9] but still shows objkeyRight[1].
        if ( GodBLL.viewButtom == Enum_viewButtom.SelectStage )
        {
            if (isTiYanLiBao())
            {
                objkeyRight[0].SetActive(false);
            }
            else
            {
                objkeyRight[0].SetActive(true);
            }
            objkeyRight[1].SetActive(true);
        }
        else
        {
            objkeyRight[0].SetActive(false);
            objkeyRight[1].SetActive(false);
        }
    }

    /// <summary>
    /// 判断是否是礼包体验
    /// </summary>
    /// <returns></returns>
    private bool isTiYanLiBao()
    {
        // True only when the KeyLiBaoTiYan pref exists and equals 1; a missing key or any other
        // value gives false.
        bool keyLiBaoTiYan = PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyLiBaoTiYan.ToString());
        if (keyLiBaoTiYan && PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyLiBaoTiYan.ToString()) == 1)
        {
            return true;
        }
        return false;
    }

    // 隐藏显示
    public void HideShow2()
    {
        // 隐藏所有其它按键
        key[5].SetActive(false);
        key[6].SetActive(false);
        key[7].SetActive(false);
        key[8].SetActive(false);
        key[9].SetActive(false);
        // Same key hiding as HideShow(false), but objkeyRight is shown whatever the current view
        // is.
        if (isTiYanLiBao())
        {
            objkeyRight[0].SetActive(false);
        }
        else
        {
            objkeyRight[0].SetActive(true);
        }
        objkeyRight[1].SetActive(true);
    }

    /// <summary>
    /// 所属级别不足
    /// </summary>
    public void ShowLockView()
    {
        // 让所有按键抬起
        this.buttonKeep.AllKeyUp();

        // 当前的按键直接赋值到 向下的

        key[ 4 ].transform.FindChild("Sprite 4").GetComponent<ButtonController>().UpToDown();

        // 1 弹出信息
        string str = "本斗士尚未解锁";

        // Each listed role type loads the same UnLockView prefab under GodBLL.ins, resets its
        // scale and position and initialises it with srr; a role type not listed shows no popup.
        // srr is replaced by each ClickCharacter call.
        switch ( GodBLL.roleType )
        {
            case RoleData.RoleType.HuoYanShen:

                Transform tfUnlockText = ConstTools.LoadNewPrefab( "UnLockView", Enum_PrefabType.UI, GodBLL.ins.transform );
                tfUnlockText.localScale = Vector3.one;
                tfUnlockText.localPosition = Vector3.zero;
                tfUnlockText.GetComponentInChildren<UnLockView_CS>().InitLockText(srr);
                break;
            case RoleData.RoleType.GuangHuiShen:

                Transform tfUnlockText2 = ConstTools.LoadNewPrefab("UnLockView", Enum_PrefabType.UI, GodBLL.ins.transform);
                tfUnlockText2.localScale = Vector3.one;
                tfUnlockText2.localPosition = Vector3.zero;
                tfUnlockText2.GetComponentInChildren<UnLockView_CS>().InitLockText(srr);
                break;
            case RoleData.RoleType.TuoShen:

                Transform tfUnlockText3 = ConstTools.LoadNewPrefab("UnLockView", Enum_PrefabType.UI, GodBLL.ins.transform);
                tfUnlockText3.localScale = Vector3.one;
                tfUnlockText3.localPosition = Vector3.zero;
                tfUnlockText3.GetComponentInChildren<UnLockView_CS>().InitLockText(srr);
                break;
            case RoleData.RoleType.ShuiShen:

                Transform tfUnlockText4 = ConstTools.LoadNewPrefab("UnLockView", Enum_PrefabType.UI, GodBLL.ins.transform);
                tfUnlockText4.localScale = Vector3.one;
                tfUnlockText4.localPosition = Vector3.zero;
                tfUnlockText4.GetComponentInChildren<UnLockView_CS>().InitLockText(srr);
                break;
            case RoleData.RoleType.TianShen:

                Transform tfUnlockText5 = ConstTools.LoadNewPrefab("UnLockView", Enum_PrefabType.UI, GodBLL.ins.transform);
                tfUnlockText5.localScale = Vector3.one;
                tfUnlockText5.localPosition = Vector3.zero;
                tfUnlockText5.GetComponentInChildren<UnLockView_CS>().InitLockText(srr);

                break;
            case RoleData.RoleType.HuoYanShen_G:

                Transform tfUnlockText6 = ConstTools.LoadNewPrefab("UnLockView", Enum_PrefabType.UI, GodBLL.ins.transform);
                tfUnlockText6.localScale = Vector3.one;
                tfUnlockText6.localPosition = Vector3.zero;
                tfUnlockText6.GetComponentInChildren<UnLockView_CS>().InitLockText(srr);
                break;
        }
    }

    // 进入无尽模式
    private void EnterEndless(List<object> nothing)
    {
        // Callback for the OK button of the box in ClickNew_2; the list argument is ignored and
        // ssr must be set.
        ssr.ClickWuJinMoShi();
    }

    /// <summary>
    /// 点击 道具按钮 new
    /// </summary>
    public void ClickNew_0()
    {
        tanhao[0].SetActive(false);
        if ((int)GodBLL.viewButtom == 0)
        {
            return;
        }
        // For a locked role, the unlock popup is shown and viewButtom keeps its old value; the
        // DaoJu marker has already been cleared above either way.
        if (GodBLL.ins.IsUnlockRole(GodBLL.roleType))
        {
            // viewButtom_old is assigned after viewButtom, so both end up holding DaoJu;
            // ClickNew_7 to ClickNew_9 use the opposite order.
            GodBLL.viewButtom = Enum_viewButtom.DaoJu;
            GodBLL.viewButtom_old = GodBLL.viewButtom;
            ClickButton();
        }
        else
        {
            ShowLockView();
        }
    }
    /// <summary>
    /// 点击 任务
    /// </summary>
    public void ClickNew_1()
    {
        tanhao[1].SetActive(false);
        if (GodBLL.viewButtom == Enum_viewButtom.Mission)
        {
            return;
        }
        if (GodBLL.ins.IsUnlockRole(GodBLL.roleType))
        {
            GodBLL.viewButtom = Enum_viewButtom.Mission;
            GodBLL.viewButtom_old = GodBLL.viewButtom;
            ClickButton();
        }
        else
        {
            ShowLockView();
        }
    }
    /// <summary>
    /// 点击冒险
    /// </summary>
    public void ClickNew_2()
    {
        // 弹出关卡选择
        // 让所有按键抬起
        this.buttonKeep.AllKeyUp();

        // 判断 如果是冒险，那么就弹出窗口
        if (GodBLL.viewButtom == Enum_viewButtom.SelectStage)
        {
            // 1. 首先判断关卡
            string str = Enum_PlayerPrefsKey.KeyEndlessState.ToString();
            // A missing KeyEndlessState pref counts as state 0.
            int state = 0;
            if (PlayerPrefs.HasKey(str))
            {
                state = PlayerPrefs.GetInt(str);
            }

            Debug.Log("state = " + state + "  iStageIndex: " + ConstValue.iStageIndex + "    ssr: " + ssr);
            // Endless mode not yet open and iStageIndex at most 7 (7 enters, 8 does not) brings up
            // a yes/no box wired to ssr.UnlockEndless, and the view stays on SelectStage.
            if (state == 0 && ConstValue.iStageIndex <= 7)
            {
                // 弹出关卡选择框
                Transform tfMessageBox = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "无尽模式将在第七关后自动开启\n是否现在提前开启", null, ssr.UnlockEndless);
                string strButtonText = "提前开启";
                MessageBox.SetMessageBox(tfMessageBox, MessageBox.Enum_ButtonFlash.ButtonRight
                    , "重新选关", strButtonText
                    , "zjm-an-z1", "zjm-an-z2"
                    , "slsb-an-z1", "slsb-an-z2");
                // Stored on ssr.stageInput.popWindow, in the same way ClickPaiHangBang stores the
                // ranking view.
                ssr.stageInput.popWindow = tfMessageBox;
                return;
            }

            // 2. 检查是否有挑战记录，如果没有，则直接跳到挑战界面
            str = Enum_PlayerPrefsKey.KeyPlayerName.ToString();
            // Without a KeyPlayerName pref, the OK button of the box leads to EnterEndless instead
            // of the ranking view.
            if (!PlayerPrefs.HasKey(str))
            {
                // 弹出关卡选择框
                Transform tfMessageBox = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK_Close, "您尚未完成无尽模式\n没有您的排名\n是否现在进入", EnterEndless, null);
                MessageBox.SetMessageBox(tfMessageBox, MessageBox.Enum_ButtonFlash.ButtonRight, "进   入"
                    , string.Empty
                    , "zjm-an-z1", "zjm-an-z2"
                    , null, null);
                ssr.stageInput.popWindow = tfMessageBox;

                return;
            }

            // Reached only after both checks pass; viewButtom_old is not updated here, so it still
            // holds SelectStage.
            GodBLL.viewButtom = Enum_viewButtom.PaiHangBang;
            ClickButton();
        }
        else if (GodBLL.viewButtom == Enum_viewButtom.PaiHangBang)
        {
            // 在第二个按钮状态 按 冒险没反应
        }
        else
        {
            // Any view other than SelectStage and PaiHangBang goes to stage selection, provided
            // the role is unlocked.
            if (GodBLL.ins.IsUnlockRole(GodBLL.roleType))
            {
                GodBLL.viewButtom = Enum_viewButtom.SelectStage;
                GodBLL.viewButtom_old = GodBLL.viewButtom;
                ClickButton();
            }
            else
            {
                // 显示无法进入
                ShowLockView();
            }
        }

        // 如果在教学阶段，则进行下一步
        if (TeachBLL.ins != null)
        {
            // NextStep runs on every path except the two early message-box returns, including the
            // PaiHangBang case where the click does nothing else.
            TeachBLL.ins.NextStep();
        }
    }
    /// <summary>
    /// 点击 属性
    /// </summary>
    public void ClickNew_3()
    {
        tanhao[2].SetActive(false);
        if (GodBLL.viewButtom == Enum_viewButtom.ShuXing)
        {
            return;
        }
        if (GodBLL.ins.IsUnlockRole(GodBLL.roleType))
        {
            GodBLL.viewButtom = Enum_viewButtom.ShuXing;
            GodBLL.viewButtom_old = GodBLL.viewButtom;
            ClickButton();
        }
        else
        {
            ShowLockView();
        }
    }
    /// <summary>
    /// 点击 斗士
    /// </summary>
    public void ClickNew_4()
    {
        // 判断
        if (GodBLL.viewButtom == Enum_viewButtom.DouShi)
        {
            return;
        }

        GodBLL.viewButtom = Enum_viewButtom.DouShi;
        GodBLL.viewButtom_old = GodBLL.viewButtom;
        // Unlike the other handlers, DouShi skips the unlock check and reschedules the hint
        // markers before opening.
        DelayShow_tanhao();

        ClickButton();
    }
    /// <summary>
    /// 点击 设置
    /// </summary>
    public void ClickNew_5()
    {
        if (GodBLL.viewButtom == Enum_viewButtom.Setting)
        {
            return;
        }
        // Setting, like ChengJiu, LiBao and DouShi, needs no unlocked role.
        GodBLL.viewButtom = Enum_viewButtom.Setting;
        GodBLL.viewButtom_old = GodBLL.viewButtom;
        ClickButton();
    }

    /// <summary>
    /// 点击 成就
    /// </summary>
    public void ClickNew_6()
    {
        tanhao[3].SetActive(false);
        if (GodBLL.viewButtom == Enum_viewButtom.ChengJiu)
        {
            return;
        }
        GodBLL.viewButtom = Enum_viewButtom.ChengJiu;
        GodBLL.viewButtom_old = GodBLL.viewButtom;
        ClickButton();
    }
    /// <summary>
    /// 点击 礼包
    /// </summary>
    public void ClickNew_7()
    {
        if (GodBLL.viewButtom == Enum_viewButtom.LiBao)
        {
            return;
        }
        // viewButtom_old is saved first, so it keeps the view being left (e.g. DouShi) while
        // viewButtom becomes LiBao.
        GodBLL.viewButtom_old = GodBLL.viewButtom;
        GodBLL.viewButtom = Enum_viewButtom.LiBao;
        ClickButton();
    }

    /// <summary>
    /// 点击 礼包 (体验)
    /// </summary>
    public void ClickNew_8()
    {
        if (GodBLL.viewButtom == Enum_viewButtom.LiBao_TiYan)
        {
            return;
        }

        GodBLL.viewButtom_old = GodBLL.viewButtom;
        GodBLL.viewButtom = Enum_viewButtom.LiBao_TiYan;

        // The pack root is loaded under obj_LiBao_view without calling ClickButton, so the view
        // under objOtherParent stays loaded; the next ClickButton empties obj_LiBao_view.
        Transform tfLibao = ConstTools.LoadNewPrefab(Enum_PrefabName.DaoJuUiRoot_LiBao.ToString(), Enum_PrefabType.UI, GodBLL.ins.obj_LiBao_view.transform);
        if (tfLibao != null)
        {
            // 隐藏按键 
            HideShow(false);

            libao = tfLibao.GetComponent<LiBaoRoot>();
            // If the load returns null, viewButtom has already changed to LiBao_TiYan and the keys
            // stay visible; only this Init argument differs from ClickNew_9.
            libao.Init(4);
            libao.isMainMenu = true;
        }

    }

    /// <summary>
    /// 点击 礼包 (元旦)
    /// </summary>
    public void ClickNew_9()
    {
        if (GodBLL.viewButtom == Enum_viewButtom.LiBao_YuanDan)
        {
            return;
        }

        GodBLL.viewButtom_old = GodBLL.viewButtom;
        GodBLL.viewButtom = Enum_viewButtom.LiBao_YuanDan;

        Transform tfLibao = ConstTools.LoadNewPrefab(Enum_PrefabName.DaoJuUiRoot_LiBao.ToString(), Enum_PrefabType.UI, GodBLL.ins.obj_LiBao_view.transform);
        if (tfLibao != null)
        {
            // 隐藏按键 
            HideShow(false);

            libao = tfLibao.GetComponent<LiBaoRoot>();
            // Same flow as ClickNew_8 with Init(0) and the LiBao_YuanDan state.
            libao.Init(0);
            libao.isMainMenu = true;
        }

    }

    /// <summary>
    /// 清除其它View视图
    /// </summary>
    public void ClearOtherView(string str_name)
    {
        // An empty or null name destroys every child of objOtherParent and of obj_LiBao_view. Any
        // other name destroys only the first exact match among objOtherParent's children, searched
        // from the last child, and leaves obj_LiBao_view alone.
        if (string.IsNullOrEmpty(str_name))
        {
            // 1. 遍历其它的View
            for (int i = objOtherParent.transform.childCount - 1; i >= 0; i--)
            {
                // The loop runs from the end because DestroyImmediate removes the child at once,
                // which would shift the indices of a forward loop.
                Object.DestroyImmediate(objOtherParent.transform.GetChild(i).gameObject);
            }

			// 购物界面新架子
			for( int i = GodBLL.ins.obj_LiBao_view.transform.childCount - 1 ; i >= 0 ; i-- )
			{
				Object.DestroyImmediate( GodBLL.ins.obj_LiBao_view.transform.GetChild( i ).gameObject );
			}
        }
        else
        {
            // 销毁对应的对象
            for (int i = objOtherParent.transform.childCount - 1; i >= 0; i--)
            {
                GameObject obj = objOtherParent.transform.GetChild(i).gameObject;
                if (obj.name.Equals(str_name))
                {
                    Object.DestroyImmediate(obj);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// 点击 属性
    /// </summary>
    private void ClickShuXing()
    {
        // Loads into objOtherParent, which ClickButton has just emptied.
        Transform tfEquipment = ConstTools.LoadNewPrefab(Enum_PrefabName.WeaponRoot_New_2.ToString(), Enum_PrefabType.UI, objOtherParent.transform);
    }

    /// <summary>
    /// 点击 任务
    /// </summary>
    private void ClickMissionView()
    {
        // Mission and DaoJu call TuiSong_JueSe_TuHao after loading; ChengJiu and LiBao call
        // TuiSong_TuHao.
        Transform tfMission = ConstTools.LoadNewPrefab(Enum_PrefabName.MissionView_New.ToString(), Enum_PrefabType.UI, objOtherParent.transform);
        GodBLL.ins.libaoView.TuiSong_JueSe_TuHao();
    }

    /// <summary>
    /// 点击 道具
    /// </summary>
    private void ClickDaoJu()
    {
        // typeEnter is static and is set before the prefab loads, so the mode is in place when the
        // new DaoJuUiRoot starts; ClickLiBao loads the same prefab with DaoJu_LiBao.
        DaoJuUiRoot.typeEnter = DaoJuUiRoot.EnumTypeEnter.DaoJu_ShengJi;
        Transform tf_CangKu = ConstTools.LoadNewPrefab(Enum_PrefabName.DaoJuUiRoot_new_2.ToString(), Enum_PrefabType.UI, objOtherParent.transform);
        GodBLL.ins.libaoView.TuiSong_JueSe_TuHao();
    }

    /// <summary>
    /// 点击 礼包
    /// </summary>
    private void ClickLiBao()
    {
        DaoJuUiRoot.typeEnter = DaoJuUiRoot.EnumTypeEnter.DaoJu_LiBao;
        Transform tf_CangKu = ConstTools.LoadNewPrefab(Enum_PrefabName.DaoJuUiRoot_new_2.ToString(), Enum_PrefabType.UI, objOtherParent.transform);
        GodBLL.ins.libaoView.TuiSong_TuHao();
        // obj_CS is static and is overwritten by each ClickLiBao call.
        LiBaoRoot.obj_CS = tf_CangKu.GetComponent<DaoJuUiRoot>() as DaoJuUiRoot;

    }

    /// <summary>
    /// 点击 设置
    /// </summary>
    private void ClickSetting()
    {
        Transform tf_shezhi = ConstTools.LoadNewPrefab("UI_Setting", Enum_PrefabType.UI, objOtherParent.transform);
    }

    /// <summary>
    /// 点击 角色
    /// </summary>
    public void ClickCharacter()
    {
        Transform tf_Role = ConstTools.LoadNewPrefab(Enum_PrefabName.SelectRoleUiRoot.ToString(), Enum_PrefabType.UI, objOtherParent.transform);
        // Offset far from the parent's origin, like the popup roots in Init; srr now points at
        // this new instance, which ShowLockView later passes to UnLockView_CS.
        tf_Role.localPosition = new Vector3(-5000, 5000);
        srr = tf_Role.transform.GetComponent<SelectRoleUiRoot>() ;
    }

    /// <summary>
    /// 点击 成就
    /// </summary>
    private void ClickChengjiu()
    {
        Transform tfMission = ConstTools.LoadNewPrefab(Enum_PrefabName.ChengJiuUiRoot.ToString(), Enum_PrefabType.UI, objOtherParent.transform);
        GodBLL.ins.libaoView.TuiSong_TuHao();
    }


    /// <summary>
    /// 点击 排行榜
    /// </summary>
    private void ClickPaiHangBang()
    {
        Transform tfPaiHangBang = ConstTools.LoadNewPrefab(Enum_PrefabName.PaiHangUiRoot.ToString(), Enum_PrefabType.UI, objOtherParent.transform);
        // ssr must already be set; the ranking view is stored as its popWindow and marked as
        // entered from stage selection.
        ssr.stageInput.popWindow = tfPaiHangBang;

        tfPaiHangBang.GetComponent<PaiHangRoot>().enum_enterView = PaiHangRoot.EnterViewType.SelectStage;
    }

    /// <summary>
    /// 更多游戏
    /// </summary>
    public void ShowMoreGame()
    {
        // Without an AndroidManager instance, a single-button message box is shown instead.
        if (AndroidManager.ins != null)
        {
            AndroidManager.ins.MoreGame();
        }
        else
        {
            MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "无法调用SDK", null);
        }
    }

    /// <summary>
    /// 显示关于
    /// </summary>
    public void ShowAbout()
    {
        // An unassigned about window makes this and HideAbout do nothing.
        if (objAboutWindow != null)
        {
            objAboutWindow.SetActive(true);
        }
    }

    /// <summary>
    /// 隐藏关于
    /// </summary>
    public void HideAbout()
    {
        if (objAboutWindow != null)
        {
            objAboutWindow.SetActive(false);
        }
    }
}
