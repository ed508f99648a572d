/*
 * Drives the main menu. Start registers the static instance and finds the "UI" root, then Init
 * runs once to start the menu music, build the 3D hero-select root, and show either the notice
 * panel or the daily-login check, followed by a possible gift push. Handlers that switch screens
 * create the new prefab first and call DestroyMenu only when it loads, which tears down this
 * menu's parent object. Panel handlers load under objOtherParent and leave the menu in place. The
 * settings handlers keep the music, effect and quality markers in step with SoundManager and
 * GodBLL.quality, and the redeem handler checks an eight-character code and records the claim in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dradevan;
using dradevan.Item;
using dradevan.Tools;

public class MainMenuBLL : MonoBehaviour {
    /// <summary>
    /// Assigned in Start and not cleared when the menu is destroyed.
    /// </summary>
    public static MainMenuBLL ins;

    public GameObject objParent;		// 放置界面的父亲对象
    /// <summary>
    /// objHeroRoot and objPanelHero are filled from the SelectHeroRootNew prefab in Init and stay
    /// null if that load fails.
    /// </summary>
    GameObject objHeroRoot;				// 放置英雄界面的父亲对象
    GameObject objPanelHero;			// 英雄界面里的那个膜
    public GameObject objAct;

    public TranslatePostion tp;
    public GameObject objOtherParent;		// 其余界面的放置地方

    public GameObject keySet;
    public GameObject keyChengJiu;
    public GameObject keyLiBao;

    public GameObject act_set;
    public GameObject act_chengjiu;
    public GameObject act_libao;

    #region UI节点

    public GameObject objParent_BUTTOM;

    public GameObject objUI;
    public GameObject objSet;
    public GameObject objDuiHuan;
    public GameObject objMusic;
    public GameObject objEffect;

    // 手机画质UI
    public GameObject objPhone1;
    public GameObject objPhone2;
    public GameObject objPhone3;

    public GameObject objLogo;
    public GameObject objTitle;
    public GameObject objKeyEnter;

    #endregion UI节点

    /// <summary>
    /// Set by InitSetting. ClickSetting checks it so the toggles and quality markers are synced
    /// from SoundManager and GodBLL only on the first opening; after that, the click handlers keep
    /// them in step themselves.
    /// </summary>
    public bool isInitSetting = false;		// 免得重复刷新的
    /// <summary>
    /// Advanced only by FinishedSetting: 1 becomes 2 and 3 becomes 4, and any other value is left
    /// as it is.
    /// </summary>
    int iSetting;                           // 用来显示 设置界面的 进入与退出动画是否执行完了

    /// <summary>
    /// Guards Init so the prefab load, music start and popups happen once per component.
    /// </summary>
    bool isInit;



    #region 3D选择角色界面

    [HideInInspector]
    public SelectHeroRoot heroRoot_3D;		// 英雄模型的父亲对象

    #endregion 3D选择角色界面

    /// <summary>
    /// Input label whose text ClickLingQuJiangLi reads as the redeem code.
    /// </summary>
    public UILabel labDuiHuan;

    private void Start() {
        ins = this;

        ConstValue.isScreenTouch = true;
        // Looked up by name here, replacing any Inspector value. It must be set before Init
        // because LoadViewGongGao parents the notice prefab under objUI.
        objUI = GameObject.Find("UI").gameObject;

        Init();
    }

    public void StartShowTitle() {
        StartCoroutine(ShowTitle(0.5f));
    }

    void Init() {
        if (isInit) return;
        isInit = true;

        ConstValue.iMainMenu = 2;

        if (SoundManager.ins != null) {
            SoundManager.PlaySoundBack(Enum_SoundBack.Back_Menu);
        }

        Transform trans = ConstTools.LoadNewPrefab(Enum_PrefabName.SelectHeroRootNew.ToString(), Enum_PrefabType.UI, objParent.transform);
        heroRoot_3D = trans.GetComponent<SelectHeroRoot>();
        if (trans) {
            trans.localPosition = new Vector3(4000, 4000, 0);
            GodBLL.SetRenderSetting(Enum_RenderSetting.SelectHero);
            objHeroRoot = trans.gameObject;
            objPanelHero = trans.GetComponent<SelectHeroRoot>().objParentHero;
        }
        objSet.SetActive(false);
        // With the notice flag set, the notice shows once because the flag is cleared, and
        // isShow_LiBao_Once is also cleared so the gift push below does not fire. Otherwise
        // LoadViewLogin runs and may raise isShow_LiBao_Once, which the next block then consumes.
        if (ConstValue.isGongGao) {
            ConstValue.isGongGao = false;
            ConstValue.isShow_LiBao_Once = false;
            LoadViewGongGao(false);
        } else {
            LoadViewLogin();
        }

        // The gift push is skipped in either teaching mode or while a TeachBLL instance exists.
        // Otherwise the one-shot flag is cleared before the push, so each raise of the flag gives
        // at most one push.
        if (ConstValue.isUITeachModel || ConstValue.isTeachModel || TeachBLL.ins != null) {
            
        } else {
            if (ConstValue.isShow_LiBao_Once) {
                ConstValue.isShow_LiBao_Once = false;
                GodBLL.ins.libaoView.TuiSong_JueSe_TuHao();
            }
        }
    }

    void OnEnable() {
    }

    /// <summary>
    /// isSetting is passed straight to UI_GongGao.Init; Init passes false.
    /// </summary>
    public void LoadViewGongGao(bool isSetting) {
        string[] strs = Text.arrGongGao;
        Transform trans = ConstTools.LoadNewPrefab("UI_GongGao", Enum_PrefabType.UI, objUI.transform);
        trans.GetComponent<UI_GongGao>().Init(strs, isSetting);
    }

    /// <summary>
    /// 显示 上次登录到现在的 增加一天的界面
    /// </summary>
    public void LoadViewLogin() {
        // Once isGeted is true the date check is skipped, and only the gift flag is raised.
        if (ConstValue.isGeted) {
            ConstValue.isShow_LiBao_Once = true;
            return;
        }

        string key = Enum_PlayerPrefsKey.KeySavedLogin.ToString();
        // isTodayBigger decides from the saved-login key whether the one-day panel is due. When it
        // returns true, the panel is created from the UI pool. Otherwise the login is marked
        // handled and the gift push is armed instead.
        bool isAdd = ConstTools.isTodayBigger(key);
        if (isAdd) {
            ConstValue.isGeted = false;
        } else {
            ConstValue.isGeted = true;
            ConstValue.isShow_LiBao_Once = true;
        }
        if (!ConstValue.isGeted) {
            Transform trans = ConstTools.NewPrefab(Enum_PrefabName.OneDayUiRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            trans.localPosition = new Vector3(-3000, -3000, 0);
        }
    }

    IEnumerator ShowTitle(float delay) {
        yield return new WaitForSeconds(delay);
        if (objTitle != null)
            objTitle.SetActive(true);
    }

    /// <summary>
    /// true goes through StartShowTitle, so the title appears after 0.5 s; false hides it
    /// immediately.
    /// </summary>
    public void Hide_Show_MainMenuPart(bool b) {
        if (b)
            StartShowTitle();
        else
            objTitle.SetActive(false);
    }

    // 初始化 界面设置
    public void InitSetting() {
        isInitSetting = true;
        objMusic.SetActive(SoundManager.soundOn);			// 初始化 声音栏目
        objEffect.SetActive(SoundManager.soundEffect);		// 初始化 特效栏目

        // Low and Medium map to the first two markers. Any other quality value goes to
        // ClickPhone3, which stores High.
        if (GodBLL.quality == Enum_Quality.Low) {
            ClickPhone1();
        } else if (GodBLL.quality == Enum_Quality.Medium) {
            ClickPhone2();
        } else {
            ClickPhone3();
        }
    }

    // 销毁当前界面
    void DestroyMenu() {
        // Destroying the parent object takes this component with it, so callers do this last,
        // after the next screen has loaded.
        DestroyImmediate(transform.parent.gameObject);
    }

    /// <summary>
    /// 点击了 角色选择  进入玩路
    /// </summary>
    public void ClickSelectHero() {
        // The role screen is created first. Only if it loads is a second hero-select root taken
        // from the UI pool, handed to SelectRoleUiRoot.InitHero3D, and the menu destroyed.
        Transform trans = ConstTools.NewPrefab(Enum_PrefabName.SelectRoleUiRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (trans) {
            ConstValue.iSelectRoleState = 1;
            Transform tt = ConstTools.NewPrefab(Enum_PrefabName.SelectHeroRootNew.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            tt.localPosition = new Vector3(4000, 4000, 0);
            GodBLL.SetRenderSetting(Enum_RenderSetting.SelectHero);
            trans.GetComponent<SelectRoleUiRoot>().InitHero3D(tt.gameObject);
            DestroyMenu();
        }
    }

    public void OnEnterGame() {
        Transform trans = null;
        // The story check takes precedence over teaching mode. Both of those paths remove GodBLL's
        // button_cs object before loading, and only the teaching path sets isPlaySelectStage. The
        // normal path keeps button_cs and opens stage selection.
        if (StoryBLL.IsShowStory()) {
            DestroyImmediate(GodBLL.ins.button_cs.gameObject);
            trans = ConstTools.NewPrefab(Enum_PrefabName.StoryRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        } else if (ConstValue.isTeachModel) {			// 如果是教学模式，直接进入教学关
            DestroyImmediate(GodBLL.ins.button_cs.gameObject);
            trans = ConstTools.NewPrefab(Enum_PrefabName.BigLoadingRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            ConstValue.isPlaySelectStage = true;
        } else {						// 如果 不是教学模式，那么从头开始
            trans = ConstTools.NewPrefab(Enum_PrefabName.SelectStageRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        }
        // If the chosen prefab fails to load, the menu stays up.
        if (trans) {
            DestroyMenu();
        }
    }

    void ExitGame() {
        Debug.Log("ExitGame");
    }

    // 点击 兑换码
    public void ClickDuiHuanMa11() {
        objDuiHuan.SetActive(true);
        Debug.Log("兑换码  界面");
    }

    // 点击了 设置
    public void ClickSetting() {
        if (!isInitSetting)
            InitSetting();

        if (!objSet.activeSelf) {
            objSet.SetActive(true);
        }
    }

    // 点击了关闭 设置界面
    public void ClickCloseSetting() {
        objSet.GetComponent<TranslatePostion>().ClickClose();
    }

    // 点击了 音乐
    public void ClickMusic() {
        // The flag is flipped before PlaySoundBack so that call sees the new value.
        SoundManager.soundOn = !SoundManager.soundOn;
        objMusic.SetActive(SoundManager.soundOn);
        SoundManager.PlaySoundBack(Enum_SoundBack.Back_Menu);
    }

    // 点击了 音效
    public void ClickEffect() {
        SoundManager.soundEffect = !SoundManager.soundEffect;
        objEffect.SetActive(SoundManager.soundEffect);
        
    }

    // 点击了 低画质
    public void ClickPhone1() {
        // Each quality click returns early if its own marker is already on. Otherwise it turns
        // that marker on, turns the other two off and stores the quality, so the three markers
        // behave as a single choice.
        if (objPhone1.activeSelf) return;
        objPhone1.SetActive(true);
        objPhone2.SetActive(false);
        objPhone3.SetActive(false);
        GodBLL.quality = Enum_Quality.Low;
    }

    // 点击了 中画质
    public void ClickPhone2() {
        if (objPhone2.activeSelf) return;
        objPhone2.SetActive(true);
        objPhone1.SetActive(false);
        objPhone3.SetActive(false);
        GodBLL.quality = Enum_Quality.Medium;
    }

    // 点击了 高画质
    public void ClickPhone3() {
        if (objPhone3.activeSelf) return;
        objPhone3.SetActive(true);
        objPhone1.SetActive(false);
        objPhone2.SetActive(false);
        GodBLL.quality = Enum_Quality.High;
    }

    public void FinishedSetting() {
        if (iSetting == 1)
            iSetting = 2;
        else if (iSetting == 3)
            iSetting = 4;
        Debug.Log("FinishedSetting iSetting : " + iSetting);
    }

    /// <summary>
    /// 点击 成就
    /// </summary>
    public void ClickChengJiu() {
        // Achievements replace the menu, which is destroyed once that screen loads.
        Transform trans = ConstTools.NewPrefab(Enum_PrefabName.ChengJiuUiRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (trans) {
            DestroyMenu();
        }
    }

    /// <summary>
    /// 点击了 装备(表现为升级)
    /// </summary>
    public void ClickZhuangBei() {
        // Unlike the screen switches, the equipment, item and mission panels load under
        // objOtherParent and leave the menu alive.
        Transform trans = ConstTools.LoadNewPrefab(Enum_PrefabName.WeaponRoot_New_2.ToString(), Enum_PrefabType.UI, objOtherParent.transform);
        if (trans) {
            ConstValue.iZhuangBeiState = 6;
        }
    }

    public void ClickCloseDuiHuan() {
        objDuiHuan.GetComponent<TranslatePostion>().ClickClose();
    }

    public void ClickDuiHuanMa() {
        bool isDuiHuan = false;

        if (isDuiHuan) {
            ClickCloseDuiHuan();
            Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "兑换成功", null, null);
            MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "确定", "", "zjm-an-z1", "zjm-an-z2", "", "");
        } else {
            Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "兑换码错误\n请重新输入", null, null);
            MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "确定", "", "zjm-an-z1", "zjm-an-z2", "", "");
        }
    }

    /// <summary>
    /// 点击了 道具
    /// </summary>
    public void ClickDaoJu() {
        Transform trans = ConstTools.LoadNewPrefab(Enum_PrefabName.DaoJuUiRoot_new_2.ToString(), Enum_PrefabType.UI, objOtherParent.transform);
    }

    /// <summary>
    /// 点击了 土豪礼包
    /// </summary>
    public void ClickLiBao_TuHao() {
        // The gift panel comes from the UI pool and is marked as opened from the main menu after
        // Init(0).
        Transform trans = ConstTools.NewPrefab(Enum_PrefabName.DaoJuUiRoot_LiBao.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (trans) {
            LiBaoRoot se = trans.GetComponent<LiBaoRoot>();
            se.Init(0);
            se.isMainMenu = true;
        }
    }

    public void ClickHuoDong() {
        Debug.Log("ClickHuoDong");
    }


    /// <summary>
    /// 点击了 主界面上的 每日任务界面
    /// </summary>
    public void ClickMissionView() {
        Transform trans = ConstTools.LoadNewPrefab(Enum_PrefabName.MissionView_New.ToString(), Enum_PrefabType.UI, objOtherParent.transform);
    }

    /// <summary>
    /// 点击领取奖励
    /// </summary>
    public void ClickLingQuJiangLi() {
        if (null == labDuiHuan) {
            Debug.LogError("严重错误");
        }

        // Only HasKey is checked, so any stored value under this code type's key counts as already
        // claimed. The key is written with "OK" after a successful claim below.
        bool isGeted = PlayerPrefs.HasKey(Enum_ActivationSequenceType.ASType_FengMianDuiHuan_Normal.ToString());
        if (isGeted) {
            ClickCloseDuiHuan();
            GamePopupBLL.AddMissionFinishPopup("您已领取过该礼包", "");
            return;
        }

        string txt = labDuiHuan.text;
        // The code must be exactly 8 characters; a 7- or 9-character entry is rejected before
        // validation.
        if (txt.Length != 8) {
            GamePopupBLL.AddMissionFinishPopup("兑换码长度为8位\n请重新输入", "");
            return;
        }

        ActivationSequenceData asd = new ActivationSequenceData();
        // On a valid code, the exchange panel closes, GodBLL grants the gift and the reward is
        // reported to analytics. The claim is then saved with PlayerPrefs.Save so the HasKey check
        // above rejects later attempts, and the settings panel is closed last.
        if (asd.IsOurActivation(txt, Enum_ActivationSequenceType.ASType_FengMianDuiHuan_Normal)) {
            ClickCloseDuiHuan();
            GodBLL.ins.GetJiHuoMaLiBao();
            CountTools.UM_OtherJiangLi(Enum_ItemID.JiHuoMaLiBao, 1, 0, Umeng.GA.BonusSource.礼包奖励);
            PlayerPrefs.SetString(Enum_ActivationSequenceType.ASType_FengMianDuiHuan_Normal.ToString(), "OK");
            PlayerPrefs.Save();
            ClickCloseSetting();
        } else {
            GamePopupBLL.AddMissionFinishPopup("兑换码错误\n请重新输入", "");
        }

    }
}
