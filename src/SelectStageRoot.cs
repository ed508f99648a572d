/*
 * Controls the stage-select screen as a whole. Start plays the menu music, shows the star total
 * and registers ssR with GodBLL's button script. StartShowView, called from SelectStageRoot_new,
 * enters the game at once for tutorial or endless runs, or else opens a start window whose
 * callback is OnEnterGame. OnEnterGame spawns the loading root, then destroys the button object,
 * this object and the select and main-menu resources. The endless button checks a saved state and
 * either opens the endless window or offers a paid early unlock that repeats the check.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using dradevan.Item;
using dradevan.Tools;

public class SelectStageRoot : MonoBehaviour
{
    /// <summary>
    /// Passed to GodBLL's button script in Start and to the endless window's ssRoot.
    /// </summary>
    public SelectStageRoot ssR;
    public static Enum_ItemID_Endless ID_Endless = Enum_ItemID_Endless.None;
    public AnchorRT2 anchorRT2;
    public GameObject objUI;//UI场景对象
    private int id;

    #region 变量
    private GameObject objParent = null;
    public UILabel labStarNum;

    public GameObject objEyes;
    public StageInput stageInput;

    #endregion

    #region 其他
    private int[] posBig = { -750, -375, 20, 390, 775 };

    /// <summary>
    /// The same PlayerPrefs key that SelectStageRoot_new reads on start to restore the last chosen
    /// stage.
    /// </summary>
    private string keyStage = "keyStage";
    #endregion


    void Start()
    {
        // Start needs a scene object named "UI".
        objUI = GameObject.Find("UI").gameObject;
        objEyes.SetActive(false);

        //播放背景音乐
        if (SoundManager.ins != null)
        {
            SoundManager.PlaySoundBack(Enum_SoundBack.Back_Menu);
        }

        //显示星星数	
        labStarNum.text = ConstValue.starGetAll.ToString();
        GodBLL.ins.button_cs.ssr = ssR;
        GodBLL.ins.iTypeEnterView = 1;
        GodBLL.ins.button_cs.QieHuan_Icon();
    }

    /// <summary>
    /// Stores the stage in the field, in the shared index and in PlayerPrefs, saved at once, and
    /// clears the endless flag before entering.
    /// </summary>
    public void ClickStage(int id)
    {
        this.id = id;
        ConstValue.iStageIndex = id;
        PlayerPrefs.SetInt(keyStage, id);
        PlayerPrefs.Save();
        ConstValue.isEndless = false;

        OnEnterGame();
    }

    public void OnEnterGame()
    {
        Debug.Log("==========OnEnterGame==========" + GodBLL.roleType);

        string path = ConstTools.GetPrefabPath("BigLoadingRoot", Enum_PrefabType.UI);
        GameObject resGameObject = Resources.Load(path) as GameObject;

        // The spawn and the touch lock happen only when the loading prefab loads; the teardown
        // below runs either way.
        if (resGameObject)
        {
            Transform bigLoadingUIRoot = PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(resGameObject.transform);

            LoadArrData();
            ConstValue.isScreenTouch = false;
        }

        // The objects are removed at once, not at the end of the frame, before the scene resource
        // groups are released.
        DestroyImmediate(GodBLL.ins.button_cs.gameObject);
        DestroyImmediate(gameObject);

        ResNode res = new ResNode("SelectStage");
        res.OnDestroy();

        ResNode res1 = new ResNode("SelectStage1");
        res1.OnDestroy();

        ResNode res2 = new ResNode("MainMenu");
        res2.OnDestroy();
    }

    public void StartShowView()
    {
        if (GodBLL.missionData != null)
        {
            GodBLL.missionData.InitStar();
            GodBLL.missionData.ResetNoAddUpMissionData();
        }

        // Tutorial and endless runs skip the start window; otherwise the window's OnEnterGame
        // callback starts the game later.
        if (ConstValue.isTeachModel || ConstValue.isEndless)
        {
            OnEnterGame();
        }
        else
        {
            Transform trans = ConstTools.NewPrefab(Enum_PrefabName.GameStartPauseUiRoot.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
            stageInput.popWindow = trans;
            trans.GetComponent<GameStartPauseView>().OnEnterGame = OnEnterGame;
        }
    }

    void LoadArrData()
    {
    }

    #region 左上角三个按钮
    public void ClickBack()//返回按钮
    {
        Debug.Log("点击返回主页");
        GodBLL.ins.OtherViewReturnMianMenu();

        // Clears the footprint trail only when it was opened, e.g. by ClickMission.
        if (Footprint_CS.isOpenFoot)
        {
            Footprint_CS.Clear();
        }
    }

    public void ClickMission()//任务系统
    {
        Debug.Log("点击进入任务界面");

        Transform trans = ConstTools.NewPrefab(Enum_PrefabName.GameMissionRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (trans)
        {
            // Only when the mission window was created does this screen join the footprint trail
            // and hide.
            Footprint_CS.isOpenFoot = true;
            Footprint_CS.PressIn(gameObject);
            gameObject.SetActive(false);
        }
    }

    public void ClickWuJinMoShi()
    {
        string keyEndlessState = Enum_PlayerPrefsKey.KeyEndlessState.ToString();
        int state = 0;
        if (PlayerPrefs.HasKey(keyEndlessState))
        {
            state = PlayerPrefs.GetInt(keyEndlessState);
        }

        // While the saved state is 0, stages up to 7 show the early-unlock offer. E.g. state 0 at
        // stage 5 shows the offer; state 0 at stage 8, or state 2 at any stage, opens the window.
        if (state == 0 && ConstValue.iStageIndex <= 7)
        {
            Transform popWindow = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo,
                "无尽模式将在第七关后自动开启，\n是否现在提前开启？", null, UnlockEndless);
            string strYes = "提前开启";

            MessageBox.SetMessageBox(popWindow, MessageBox.Enum_ButtonFlash.ButtonRight, "重新选关", strYes,
                "zjm-an-z1", "zjm-an-z2",
                "slsb-an-z1", "slsb-an-z2");

            stageInput.popWindow = popWindow;
            return;
        }

        string strName = "EndLess_GameStart";
        Transform trans = ConstTools.LoadNewPrefab(Enum_PrefabName.EndLess_GameStart.ToString(), Enum_PrefabType.UI, base.transform);
        stageInput.popWindow = trans;
        if (trans)
        {
            trans.transform.name = strName;
            trans.transform.localPosition = Vector3.zero;
            trans.transform.localScale = Vector3.one;
            trans.transform.GetComponent<EndlessRoot>().ssRoot = ssR;

            //___处理层级关系___
            StageInput input = UnityEngine.Object.FindObjectOfType<StageInput>();
            if (input != null)
            {
                input.popWindow = trans.transform;
            }
        }


        if (ConstValue.isUITeachModel)
        {
            if (TeachBLL.ins != null)
            {
                TeachBLL.ins.NextStep();
            }
        }
    }

    public void OnPressWujin()
    {
        objEyes.SetActive(true);
    }

    public void UnPressWujin()
    {
        objEyes.SetActive(false);
    }

    public void UnlockEndless(List<object> nothing)
    {
        PayALL.OnCallBack = PayForUnlockEndless;
        PayALL.Pay(SomeCode.Enum_PayCodeType.解锁关卡);
    }

    private void PayForUnlockEndless(List<object> nothing, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            string keyEndlessState = Enum_PlayerPrefsKey.KeyEndlessState.ToString();
            // State 2 is written after a successful payment; any non-zero state skips the offer.
            PlayerPrefs.SetInt(keyEndlessState, 2);
            PlayerPrefs.Save();

            CountTools.UM_Pay(AndroidManager.Enum_PayID.解锁无尽模式, 2, 1, 0);
        }

        // Runs the check again whatever the result: after a success the window opens, otherwise
        // the offer comes back.
        ClickWuJinMoShi();
    }
    #endregion
}
