using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using dradevan.Item;
using dradevan.Tools;

/// <summary>
/// 游戏进入的脚本，第一个执行（总入口脚本）
/// </summary>
public class GodBLL : MonoBehaviour {
    #region 成员变量
    /// <summary>
    /// 用于游戏点了SDK按钮，但没有联网取到回调，先不让UI层点击
    /// </summary>
    public static bool isNotClick = false;
    public static bool isGameStartView = false;
    public static int LoginDaysTotal=0;
    public static int HighMeter=0;
    public static bool isHighMeter = false;
    public bool isShowLogoView = true;
    public static bool isLogoAction = false;

    public static GodBLL ins = null;
    public static RoleData[] roleData = null;
    public static PublicData publicData = null;
    // 当前角色的关卡数据（用于结算界面显示）
    public static EndlessData curEndlessData = new EndlessData();

    public static Enum_Quality quality
    {
        set
        {
            enumQuality = value;
            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyQuality.ToString(), (int)enumQuality);
            PlayerPrefs.Save();
        }
        get { return enumQuality; }
    }
    private static Enum_Quality enumQuality = Enum_Quality.High;

    public static Enum_viewButtom viewButtom = Enum_viewButtom.DouShi;
    public static Enum_viewButtom viewButtom_old = Enum_viewButtom.DouShi;

    public static bool isPause = false;
    public static bool isForcePause = false;
    
    public static Enum_GameState gameState
    {
        set
        {
            Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>>Change game state from <"+enumGameState+"> to <"+value+">");
            enumGameState = value;
        }
        get { return enumGameState; }
    }
    private static Enum_GameState enumGameState = Enum_GameState.MainMenu;

    /// <summary>
    /// 激活优惠券礼包，点X号需要退回到商店
    /// </summary>
    public static bool showQuitMessage
    {
        set
        {
            Debug.Log("<<<<<<<<<<<<<<isShowQuitMessage "+value);
            isShowQuitMessage = value;
        }
        get { return isShowQuitMessage; }
    }
    private static bool isShowQuitMessage = false;

    //通过脚本启动游戏主体
    public GameObject objGameMain;
    public static bool isPauseGlobal;
    //UI根目录
    public GameObject objUi;
    public static RoleData.RoleType roleType; //初始角色类型
    public static RoleData.RoleType roleTypeInGame; //游戏过程中临时使用的角色类型,关卡失败后会回退到roleType
    public bool isDeleAllData;
    public bool isSkipTeach;
    public bool isDoubleSpeed;
    public bool isShowMeter;//结算界面是否显示超过最高纪录
    public static MissionData missionData = null;

    //UI挂点
    public AnchorLT2 anchorLT;
    public AnchorRT2 anchorRT;

    //开始的Logo
    public GameObject objLogo;

    //主界面
    public MainMenuBLL mainmenu;

    public GameObject obj_LiBao_view;
    public LiBao_View_CS libaoView;
    // Create the container for the buff item data.
    private static Hashtable tableDiWuDataBuff = new Hashtable();

    public int iTypeEnterView=0; //进入界面时的类型,0主界面,1关卡选择界面
    public Button_CS button_cs; //选择确定取消按钮
    #endregion

    #region Unity游戏框架事件

    void Awake()
    {
        //强制清空所有存档数据，也可以在编辑器状态清空存档
        isDeleAllData = false;

        isSkipTeach = false;

        //二倍速
        isDoubleSpeed = false;

        //结算界面显示超过最高纪录
        isShowMeter = false;

        if (isDeleAllData)
        {
            PlayerPrefs.DeleteAll();
        }
        if(isShowLogoView)
        {
            objLogo.SetActive(true);
        }
        else
        {
            objLogo.SetActive(false);
        }

        ConstValue.isEndless = false;

        //读取游戏画质
        string strKey = Enum_PlayerPrefsKey.KeyQuality.ToString();
        if (PlayerPrefs.HasKey(strKey))
        {
            enumQuality = (Enum_Quality)PlayerPrefs.GetInt(strKey);
        }


        strKey = Enum_PlayerPrefsKey.KeyHasBuyHero.ToString();
        if (!PlayerPrefs.HasKey(strKey))
        {
            RoleData.RoleType[] arr = new RoleData.RoleType[] { RoleData.RoleType.TuoShen, RoleData.RoleType.ShuiShen, RoleData.RoleType.TianShen };
            for (int i = 0; i < arr.Length; i++)
            {
                if (WeaponRoot.JudgeBuyHeroState((int)arr[i]))
                {
                    PlayerPrefs.SetInt(strKey, 1);
                    PlayerPrefs.Save();
                    break;
                }
            }
        }
        
        //玩家的昵称
        strKey = Enum_PlayerPrefsKey.KeyPlayerName.ToString();
        if (PlayerPrefs.HasKey(strKey))
        {
            ConstValue.strPlayerName = PlayerPrefs.GetString(strKey);
            if (string.IsNullOrEmpty(ConstValue.strPlayerName))
            {
                ConstValue.strPlayerName = "火焰神";
            }
        }

        //使用英雄
        strKey = Enum_PlayerPrefsKey.KeyUseHero.ToString();
        if (PlayerPrefs.HasKey(strKey))
        {
            roleType = (RoleData.RoleType)PlayerPrefs.GetInt(strKey);
        }

        strKey = Enum_PlayerPrefsKey.KeyVersion.ToString();
        if (PlayerPrefs.HasKey(strKey))
        {
            float version = PlayerPrefs.GetFloat(strKey);
            if (ConstValue.version > version)//游戏更新维护
            {
            }
            ConstValue.isGongGao = false;
            if (ConstValue.version != version)//展示公告
            {
                ConstValue.isGongGao = true;
            }
        }
        else
        {
            PlayerPrefs.DeleteAll();
        }
        PlayerPrefs.SetFloat(strKey, ConstValue.version);
        PlayerPrefs.Save();

        //是否完成教程
        strKey = Enum_PlayerPrefsKey.KeyFinishTeach.ToString();
        if (PlayerPrefs.HasKey(strKey))
        {
            int iKeyValue = PlayerPrefs.GetInt(strKey);
            ConstValue.isTeachModel = iKeyValue == 0 ? true : false;
        }
        else
        {
            ConstValue.isTeachModel = true;
        }
        if (isSkipTeach)
        {
            ConstValue.isTeachModel = false;
            PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyFinishTeach.ToString(), 1);
            PlayerPrefs.Save();
        }

        publicData = new PublicData();

        isPauseGlobal = false;
        Application.targetFrameRate = 60;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        ins = this;



        ConstValue.arrStageState = new Enum_StageState[19];
        if (PlayerPrefs.HasKey("keyArrStageState"))
        {
            LoadStageState();
        }
        else
        {
            InitStageState();
        }


        ConstValue.arrStageStar = new bool[19, 3];
        if (PlayerPrefs.HasKey(Enum_PlayerPrefsKey.keyStarSave.ToString()))
        {
            LoadStageStar();
        }
        else
        {
            InitStageStar();
            ConstValue.iStarNum = 0;
            ConstValue.starGetAll = 0;
        }
        
        missionData = new MissionData();

        if (PlayerPrefs.HasKey("FirstLogin"))
        {
            ConstValue.isFirstLogin = false;
        }
        ConstValue.isTodayRevived = true;          //新的一天，重新恢复免费续命道具

        InitData_DaoJuLevel();
        GetEndlessHighScore();
        //计算激活的天数
        ActiveDays_CS.IntoDays(System.DateTime.Now);
    }

    float startTime;
    float skipTime = 5;

	void Start ()
    {
        isNotClick = false;

        //清除
        ClearUI();

        LoadMainMenu();
        LoadButton_CS();

        // 角色数据
        InitRole();

        //加载数据管理器
        ObjectManager.LoadPrefab("God", "AdjustData", transform);
        ObjectManager.LoadPrefab("God", "SoundManager", transform);
        //判断水神类型
        Judge_ShuiShen();
    }


    /// <summary>
    /// 清空主页面，按钮
    /// </summary>
    public void Clear_ButtionCS_Mainmenu()
    {
        if (null != mainmenu)
        {
            UnityEngine.Object.Destroy(mainmenu.gameObject.transform.parent.gameObject);
        }

        if (null != button_cs)
        {
            UnityEngine.Object.Destroy(button_cs.gameObject);
        }
    }

    public void ClearUI()
    {
        if (objUi.transform.childCount > 0)
        {
            Transform child = null;
            for (int i = objUi.transform.childCount - 1; i >= 0; i--)
            {
                child = objUi.transform.GetChild(i);
                //不能删除新手界面
                TeachBLL teach = child.GetComponent<TeachBLL>();
                if (null != teach)
                {
                    continue;
                }
                if (null != child)
                {
                    UnityEngine.Object.Destroy(child.gameObject);
                }
            }
        }
    }

    public void LoadMainMenu()
    {
        iTypeEnterView = 0;

        Transform trans= ConstTools.LoadNewPrefab(Enum_PrefabName.MainMenuRoot.ToString(), Enum_PrefabType.UI, objUi.transform);
        mainmenu = trans.FindChild("MainMenuRoot").GetComponent<MainMenuBLL>();

        
        if (viewButtom == Enum_viewButtom.DouShi)
        {
            mainmenu.StartShowTitle();
            if (null != button_cs)
            {
                button_cs.ClickCharacter();
            }
        }
        else
        {
            //直接显示选择界面
            mainmenu.objTitle.SetActive(false);  //不用显示标题
        }
    }

    public void LoadButton_CS()
    {
        if (ConstValue.isAccountBack)
        {
            ConstValue.isAccountBack = false;
        }
        else
        {
            viewButtom = Enum_viewButtom.DouShi;
        }

        Transform trans_top = ConstTools.LoadNewPrefab(Enum_PrefabName.UI_Button_Group.ToString(), Enum_PrefabType.UI, objUi.transform);
        trans_top.localPosition = new Vector3(5000, 5000, 0);
        button_cs = trans_top.GetComponent<Button_CS>();
    }

    /// <summary>
    /// 关闭其他界面时，需要播出创角界面
    /// </summary>
    public void OtherViewReturnMianMenu()
    {
        ClearUI();
        isShowLogoView = false; //动画播完直接进入主菜单
        LoadMainMenu();
        LoadButton_CS();
    }

    /// <summary>
    /// 关闭其他界面时，需要播出选择关卡
    /// </summary>
    public void OtherViewReturnSelectStage()
    {
        ClearUI();
        isShowLogoView = false; //动画播完直接进入主菜单
        iTypeEnterView = 1;

        ConstTools.NewPrefab(Enum_PrefabName.SelectStageRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());

        Transform trans = ConstTools.LoadNewPrefab(Enum_PrefabName.UI_Button_Group.ToString(), Enum_PrefabType.UI, objUi.transform);
        trans.localPosition = new Vector3(5000, 5000, 0);
        button_cs = trans.GetComponent<Button_CS>();
    }

    public void LoadTop_LR(Transform left, AnchorLT2.Enum_LT_TYPE type1, Transform right, AnchorRT2.Enum_RT_TYPE type2)
    {
        if (left)
        {
            anchorLT = null;
            Transform trans = ConstTools.LoadNewPrefab("Anchor-LT 2", Enum_PrefabType.UI, left);
            anchorLT = trans.GetComponent<AnchorLT2>();
            anchorLT.stateScript = type1;
        }

        if (right)
        {
            anchorRT = null;
            Transform trans = ConstTools.LoadNewPrefab("Anchor-RT 2", Enum_PrefabType.UI, right);
            anchorRT = trans.GetComponent<AnchorRT2>();
            anchorRT.stateScript = type2;
            anchorRT.DrawJinBi();
        }
    }

    void Update()
    {
        if (isNotClick)
        {
            return;
        }

        if (GodBLL.isLogoAction && null != mainmenu)
        {
            GodBLL.isLogoAction = false;
            mainmenu.StartShowTitle();
        }

        //Esc处理
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            //显示退出游戏窗口
            if(MessageBox.isShow)
            {
                return;
            }

            isForcePause = true;
            MessageBox.ButtonNoEvent1 func = Resume;
            if ((null != GameMainBLL.ins) && (GodBLL.gameState == Enum_GameState.Game_Running))
            {
                if ((null!= GameMainBLL.ins.playerManager) && !GodBLL.showQuitMessage)
                {
                    GameMainBLL.bPlayerInput_beforePause = GameMainBLL.ins.playerManager.GetPlayerInput();
                }
                func = GameMainBLL.ins.Resume;
                GameMainBLL.ins.PauseForced(false);
                Times_CS.ins.attrCountType = Times_CS.Enum_TimeCountType.None;
                GodBLL.showQuitMessage = true;
            }
            else if(null != GameMainBLL.ins)    //此时游戏已经结束了
            {
                GameMainBLL.ins.fPrevTimeScale = Time.timeScale;
                GameRootBLL.SetTimeScale(0);
            }
            Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "是否退出游戏？",
                    new MessageBox.ButtonYesEvent1(QuitGame), func);
            MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, 
                "确定", "取消",
                "zjm-an-z1", "zjm-an-z2",
                "slsb-an-z1", "slsb-an-z2");
        }
    }

    void QuitGame_SDK()
    {
        if (AndroidManager.ins != null)
        {
            AndroidManager.ins.QuitGame_SDK();
        }
        else
        {
            QuitGame();
        }
    }

    MessageBox.ButtonNoEvent1 cancelQuitEvent;
    public void CancelQuit_SDK()
    {
        if (AndroidManager.ins != null && cancelQuitEvent!=null)
        {
            cancelQuitEvent();
            cancelQuitEvent = null;
        }    
    }
    
    void Resume()
    {
        isForcePause = false;
		if(GameMainBLL.ins != null)
		{
			GameRootBLL.SetTimeScale(GameMainBLL.ins.fPrevTimeScale);
		}
    }

    public void QuitGame()
    {
        CountTools.UM_SaveData();
		Resources.UnloadUnusedAssets();
        Application.Quit();
#if UNITY_ANDROID
        //强制杀掉进程
        System.Diagnostics.Process.GetCurrentProcess().Kill();
#endif
    }

    #endregion

    #region RoleData
    private void InitRole()
    {
        roleData = new RoleData[7];
        for (int i = 0; i < roleData.Length; i++)
        {
            roleData[i] = new RoleData((RoleData.RoleType)i);
        }
    }

    public static int GetTypeName(RoleData.RoleType typeCurr)
    {
        if(typeCurr == RoleData.RoleType.HuoYanShen)
        {
            return 0;
        }
        else if (typeCurr == RoleData.RoleType.GuangHuiShen)
        {
            return 1;
        }
        else if (typeCurr == RoleData.RoleType.TuoShen)
        {
            return 2;
        }
        else if (typeCurr == RoleData.RoleType.ShuiShen)
        {
            return 3;
        }
        else if (typeCurr == RoleData.RoleType.TianShen)
        {
            return 4;
        }
        else if (typeCurr == RoleData.RoleType.HuoYanShen_G)
        {
            return 5;
        }

        return 0;
    }

    public static RoleData.RoleType GetTypeName(int iType)
    {
        if (iType == 0)
        {
            return RoleData.RoleType.HuoYanShen;
        }
        if (iType == 1)
        {
            return RoleData.RoleType.GuangHuiShen;
        }

        if (iType == 2)
        {
            return RoleData.RoleType.TuoShen;
        }

        if (iType == 3)
        {
            return RoleData.RoleType.ShuiShen;
        }

        if (iType == 4)
        {
            return RoleData.RoleType.TianShen;
        }

        if (iType == 5)
        {
            return RoleData.RoleType.HuoYanShen_G;
        }

        return RoleData.RoleType.HuoYanShen;
    }

    /// <summary>
    /// 根据角色获得对应对技能栏上挂
    /// </summary>
    /// <param name="eType"></param>
    /// <returns></returns>
    public static string GetSkillRoot(RoleData.RoleType eType)
    {
        //特殊火神 读取火神技能树 火神+碎片
        RoleData.RoleType temp = eType;
        switch (eType)
        {
            case RoleData.RoleType.HuoYanShen_G:
                temp = RoleData.RoleType.HuoYanShen;
                break;
        }

        string name = temp.ToString() + "_0_SkillRoot";
        return name;
    }

    /// <summary>
    /// 获得技能提示
    /// </summary>
    /// <param name="eType"></param>
    /// <returns></returns>
    public static string GetSkillText(RoleData.RoleType eType)
    {
        RoleData.RoleType temp = eType;
        switch (eType)
        {
            case RoleData.RoleType.HuoYanShen_G:
                temp = RoleData.RoleType.HuoYanShen;
                break;
        }

        string name = "SkillText_" + temp.ToString() + "_0";
        return name;
    }

    /// <summary>
    /// 由于默认数据里的角色TYPE不规范，又修改策划需求，只能这样转化了。
    /// </summary>
    /// <param name="typeCurr"></param>
    /// <returns></returns>
    public static int GetModelIndex(RoleData.RoleType typeCurr)
    {
        if (typeCurr == RoleData.RoleType.HuoYanShen)
        {
            return 0;
        }
        else if (typeCurr == RoleData.RoleType.GuangHuiShen)
        {
            return 2;
        }
        else if (typeCurr == RoleData.RoleType.TuoShen)
        {
            return 3;
        }
        else if (typeCurr == RoleData.RoleType.TianShen)
        {
            return 1;
        }
        else if (typeCurr == RoleData.RoleType.ShuiShen)
        {
            return 4;
        }
        else if (typeCurr == RoleData.RoleType.HuiHuangDi)
        {
            return 5;
        }
        else if (typeCurr == RoleData.RoleType.HuoYanShen_G)
        {
            return 6;
        }


        return 0;
    }

    #endregion

    #region  切换应用状态(退出游戏)

    void OnApplicationQuit()
    {
        missionData.SaveAll();
        //存储星级
        SaveStageStar();  
        //存储关卡状态
        SaveStageState(); 
    }
    void OnApplicationPause()
    {
        if (GameRootBLL.ins == null)
        {
            return;
        }
        if (isPauseGlobal)
        {
            Debug.Log("OnApplicationPause onResume -----------" + isGameStartView);
            isPauseGlobal = false;
        }
        else
        {
            Debug.Log("OnApplicationPause onPause =====" + isGameStartView);
            GameMainBLL.ins.Pause();
            isPauseGlobal = true;
        }
    }

    void OnApplicationFocus()
    {
        if (GameRootBLL.ins == null)
        {
            return;
        }
    }
    #endregion

    #region 道具
    public static void AddItemGroupData(string name, ItemGroupData data)
    {
        if (!ContainsItemGroupData(name))
        {
            tableDiWuDataBuff.Add(name, data);
        }
    }

    public static ItemGroupData GetItemGroupData(string name)
    {
        if (ContainsItemGroupData(name))
        {
            return tableDiWuDataBuff[name] as ItemGroupData;
        }
        return null;
    }

    public static bool ContainsItemGroupData(string name)
    {
        return tableDiWuDataBuff.ContainsKey(name);
    }

    public static void ResetItemGroupDataState()
    {
        ItemGroupData data = null;
        foreach (string name in tableDiWuDataBuff.Keys)
        {
            data = tableDiWuDataBuff[name] as ItemGroupData;
            data.Reset();
        }
    }
    #endregion

    #region 画面亮度
    public static void SetRenderSetting(Enum_RenderSetting type)
    {
        int index = (int)type;

        RenderSettings.fog = ConstValue.arrRenderSetting[index, 0] == 1;
        float r = 0;
        float g = 0;
        float b = 0;
        if (RenderSettings.fog)
        {
            r = (float)ConstValue.arrRenderSetting[index, 1] / (float)255;
            g = (float)ConstValue.arrRenderSetting[index, 2] / (float)255;
            b = (float)ConstValue.arrRenderSetting[index, 3] / (float)255;
            RenderSettings.fogColor = new Color(r, g, b);
            RenderSettings.fogStartDistance = ConstValue.arrRenderSetting[index, 4];
            RenderSettings.fogEndDistance = ConstValue.arrRenderSetting[index, 5];
        }

        r = (float)ConstValue.arrRenderSetting[index, 6] / (float)255;
        g = (float)ConstValue.arrRenderSetting[index, 7] / (float)255;
        b = (float)ConstValue.arrRenderSetting[index, 8] / (float)255;
        RenderSettings.ambientLight = new Color(r, g, b);
    }
    #endregion

    #region 玩家存档数据

    public void LoadStageState()
    {
        string strKey = Enum_PlayerPrefsKey.keyArrStageState.ToString();
        string strState = PlayerPrefs.GetString(strKey);
        string[] strStates = strState.Split(',');
        for (int i = 0; i < strStates.Length && i < ConstValue.arrStageState.Length; i++)
        {
            ConstValue.arrStageState[i] = (Enum_StageState)int.Parse(strStates[i]);
        }
    }

    public void SaveStageState()
    {
        string strKey = Enum_PlayerPrefsKey.keyArrStageState.ToString();

        string str = ((int)ConstValue.arrStageState[0]).ToString();
        for (int i = 1; i < 19; i++)
        {
            str += ",";
            str += ((int)ConstValue.arrStageState[i]).ToString();
        }
        PlayerPrefs.SetString(strKey, str);
        PlayerPrefs.Save();
    }

    public void InitStageState()
    {
        string[] strValues = ConstValue.strUnlockStageStar.Split(',');
        int[] arrStageState = new int[19];
        for (int i = 0; i < arrStageState.Length; i++)
        {
            arrStageState[i] = 0;
        }
        int size = 0;
        if (null != strValues)
        {
            size = strValues.Length;
            for (int i = 0; i < size; i++)
            {
                string[] valueInfos = strValues[i].Split('#');
                int chapID = int.Parse(valueInfos[0]);
                if ((chapID - 1) < arrStageState.Length)
                {
                    arrStageState[chapID - 1] = 1;
                }
            }
        }
        
        string str = arrStageState[0].ToString();
        ConstValue.arrStageState[0] = (Enum_StageState)arrStageState[0];
        for (int i = 1; i < 19; i++)
        {
            str += ",";
            str += arrStageState[i].ToString();
            ConstValue.arrStageState[i] = (Enum_StageState)arrStageState[i];
        }
        PlayerPrefs.SetString("keyArrStageState", str);
        PlayerPrefs.Save();
    }

    public static void SaveStageStar()
    {
        ConstValue.starGetAll = 0;
        string str;
        if(ConstValue.arrStageStar[0,0])
        {
            str = "1";
            ConstValue.starGetAll++;
        }
        else
        {
            str = "0";
        }

        int iStarMax = 19 * 3;
        //id值不能超过数组长度
        for (int id = 1; id < iStarMax; id++)
        {
            int index_i = id / 3;
            int index_j = id % 3;
            if (ConstValue.arrStageStar[index_i, index_j])
            {
                str += ",1";
                ConstValue.starGetAll++;
            }
            else
            {
                str += ",0";
            }
        }

        PlayerPrefs.SetString(Enum_PlayerPrefsKey.keyStarSave.ToString(), str);
        PlayerPrefs.Save();
    }

    public static void LoadStageStar()
    {
        string str = PlayerPrefs.GetString(Enum_PlayerPrefsKey.keyStarSave.ToString());
        string[] numStar = str.Split(',');
        ConstValue.starGetAll = 0;

        //长度不够，设置为0，表示图标未激活
        int len = numStar.Length / 3;//以3个为单位读取，直到读取完为止
        for (int i = 0; i < 19; i++)
        {
            if (i >= len)
            {
                ConstValue.arrStageStar[i, 0] = false;
                ConstValue.arrStageStar[i, 1] = false;
                ConstValue.arrStageStar[i, 2] = false;
            }
            else
            {
                ConstValue.arrStageStar[i, 0] = (1 == int.Parse(numStar[i * 3]));
                ConstValue.starGetAll += int.Parse(numStar[i * 3]);
                ConstValue.arrStageStar[i, 1] = (1 == int.Parse(numStar[i * 3 + 1]));
                ConstValue.starGetAll += int.Parse(numStar[i * 3 + 1]);
                ConstValue.arrStageStar[i, 2] = (1 == int.Parse(numStar[i * 3 + 2]));
                ConstValue.starGetAll += int.Parse(numStar[i * 3 + 2]);
            }
        }
    }

    public static void InitStageStar()
    {
        string str = "0";
        for (int i = 1; i < 19*3; i++)
        {
            str += ",0";
        }
        PlayerPrefs.SetString("keyStarSave", str);
        PlayerPrefs.Save();
    }
    #endregion

    #region 数据初始化

    /// <summary>
    /// 初始化道具(ID,等级)
    /// </summary>
    public void InitData_DaoJuLevel()
    {
        ConstValue.data_DaoJu_Curr_IdLevelTime = new float[4, 3];
        bool isSet = PlayerPrefs.HasKey(ConstValue.strKey);
        if (isSet)
        {
            for (int i = 0; i < ConstValue.data_DaoJu_Curr_IdLevelTime.GetLength(0); i++)
            {
                //ConstValue.orderID 0,1,2,3...固定
                int orderID = ConstValue.orderID[i];

                //外面取的等级是从1开始的
                int level = int.Parse(PlayerPrefs.GetString(ConstValue.keyLV + orderID));

                ConstValue.data_DaoJu_Curr_IdLevelTime[i, 0] = float.Parse(PlayerPrefs.GetString(ConstValue.keyID + orderID));
                ConstValue.data_DaoJu_Curr_IdLevelTime[i, 1] = level;
                ConstValue.data_DaoJu_Curr_IdLevelTime[i, 2] = ConstValue.GetDaoJuData(orderID, level);
            }
        }
    }
    #endregion

    public void UnlockAllRole()
    {
        UnlockTheRole(RoleData.RoleType.GuangHuiShen);
        UnlockTheRole(RoleData.RoleType.TuoShen);
        UnlockTheRole(RoleData.RoleType.ShuiShen);
        UnlockTheRole(RoleData.RoleType.TianShen);
    }

    public void UnlockTheRole(RoleData.RoleType roleType)
    {
        int index = (int)roleType;

        //解锁
        PlayerPrefs.SetString(SelectRoleUiRoot.strKey[index], SelectRoleUiRoot.strBuy);
        PlayerPrefs.Save();
    }

    public bool IsUnlockRole(RoleData.RoleType roleType)
    {
        int index = (int)roleType;

        //解锁
        string str = PlayerPrefs.GetString(SelectRoleUiRoot.strKey[index]);

        if (!string.IsNullOrEmpty(str))
        {
            return true;
        }

        return false;
    }

    public void GetJiHuoMaLiBao()
    {
        Transform trans = dradevan.Tools.ConstTools.NewPrefab(Enum_PrefabName.DaoJuUiRoot_LiBao.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (trans != null)
        {
            trans.GetComponent<LiBaoRoot>().Init(3);
        }
    }

    /// <summary>
    /// 支付总次数
    /// </summary>
    public static int totalPayRMB
    {
        get
        {
            string strKey = Enum_PlayerPrefsKey.KeyTotolPayRMB.ToString();
            int iRet = 0;
            if (PlayerPrefs.HasKey(strKey))
            {
                iRet = PlayerPrefs.GetInt(strKey);
            }
            return iRet;
        }
    }
    
    /// <summary>
    /// 读取总登入天数
    /// </summary>
    public void GetLoginDaysTotal()
    {
        string strKey = Enum_PlayerPrefsKey.KeyLoginDaysTotal.ToString();
        if (PlayerPrefs.HasKey(strKey))
        {
            LoginDaysTotal = PlayerPrefs.GetInt(strKey);
        }
        else
        {
            LoginDaysTotal = 0;
        }
    }

    public  void GetEndlessHighScore()
    {
        isHighMeter = false;
        string strKey = Enum_PlayerPrefsKey.KeyEndlessHighScore.ToString();
        if (PlayerPrefs.HasKey(strKey))
        {
            HighMeter = PlayerPrefs.GetInt(strKey);
        }
        else
        {
            HighMeter = 0;
            PlayerPrefs.SetInt(strKey, HighMeter);
            PlayerPrefs.Save();
        }
    }
    /// <summary>
    /// 设置无尽模式的最高记录
    /// </summary>
    /// <param name="high"></param>
    public void SaveHighScore(int high)
    {
        string strKey = Enum_PlayerPrefsKey.KeyEndlessHighScore.ToString();
        if (PlayerPrefs.HasKey(strKey))
        {
            int highOld = PlayerPrefs.GetInt(strKey);
            if (high > highOld)
            {
                HighMeter = high;
                PlayerPrefs.SetInt(strKey, HighMeter);
                PlayerPrefs.Save();
                isHighMeter = true;
            }
            else
            {
                isHighMeter = false;
            }
        }
        else
        {
            HighMeter = high;
            PlayerPrefs.SetInt(strKey, HighMeter);
            PlayerPrefs.Save();
            isHighMeter = true;
        }
    }

    public static Transform GoToSelectStageUI()
    {
        ConstValue.isAccountBack = true;
        Transform trans = ConstTools.NewPrefab(Enum_PrefabName.SelectStageRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        viewButtom = Enum_viewButtom.SelectStage;
        ins.LoadButton_CS();
        return trans;
    }

    public static bool QuitToAccountUI()
    {
        Transform trans;
        if (ConstValue.isEndless)
        {
            trans = ConstTools.NewPrefab(Enum_PrefabName.GameAccountUiRoot_Endless.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            if(null != PlayerManager.ins)
            {
                trans.GetComponent<AccountRoot_Endless>().Set(PlayerManager.ins.attrSumStraightDis);
            }
        }
        else
        {
            trans = ConstTools.NewPrefab(Enum_PrefabName.GameAccountUiRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        } 
        if (null != trans)
        {
            //结束游戏（设置为DIE状态）
            if (null != GameMainBLL.ins)
            {
                UnityEngine.Object.Destroy(GameRootBLL.ins.transform.gameObject);
            }
            //退出游戏，恢复原始速度
            GameRootBLL.SetTimeScale(1);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 暂停月卡的推送
    /// </summary>
    public void PushActiveView()
    {
        StartCoroutine(PushActiveDelay());
    }
	
	IEnumerator PushActiveDelay()
    {
        yield return new WaitForSeconds(0.5f);
        int len = ins.obj_LiBao_view.transform.childCount;
        Transform transform_gg = objUi.transform.FindChild("UI_GongGao");
        Transform transform_day = objUi.transform.FindChild("OneDayUiRoot");
        Transform transform_main = objUi.transform.FindChild("MainMenuRoot");

        if (len == 0 && null== transform_gg && null== transform_day && null!=transform_main)
        {
            ActiveDays_CS.ActivePush();
        }
    }
    public void Judge_ShuiShen()
    {
        ConstValue.orderID_LiBao = new int[] { 13, 31, 29, 7, 8, 19 };
        ConstValue.jump_num = 3;
        if (IsUnlockRole(RoleData.RoleType.ShuiShen))
        {
            ConstValue.orderID_LiBao = new int[] { 13, 29, 7, 8, 19 };
            ConstValue.jump_num = 2;
        }
    }
}
