/*
 * Builds the stage map. Start restores the current and highest stage from PlayerPrefs, loads the
 * unlock costs and creates nineteen nodes under SelectStage_02, then plays the tower and cloud
 * intro or shows the road directly. The intro is a chain of tweens whose end callbacks are called
 * by name: tower, right clouds, left cloud, road. Nodes read this object's cameras, star target,
 * pool name, costs and pressed-node field, and their stage clicks go through ClickStage to
 * SelectStageRoot.StartShowView.
 */
using UnityEngine;
using PathologicalGames;
using dradevan.Tools;

public class SelectStageRoot_new : MonoBehaviour
{
    private int id;
    [HideInInspector]
    public GameObject SelectStage_02;
    private StageMover stageMover;

    public SelectStageRoot scriptSelectStageRoot;
    public Transform transStarTarget;
    public Camera camera3D;
    public Camera cameraUI;
    public Transform transStarMoveParent;

    private Vector3 posTower;
    private Vector3 posLeftCloud;
    public GameObject objTower;
    /// <summary>
    /// Start positions for the intro; PlayTowerCloud moves each object here and the tweens carry it
    /// back to its scene position.
    /// </summary>
    public Vector3 posTower_localTmp;
    public GameObject objLeftCloud;
    public Vector3 posLeftCloud_localTmp;
    public GameObject[] objRightCloud;
    public Vector3[] posRightCloud_localTmp;
    /// <summary>
    /// Scene positions of the two right clouds; objRightCloud and posRightCloud_localTmp need at
    /// least two entries each.
    /// </summary>
    private Vector3[] posRightCloud = new Vector3[2];

    public float fTimeShowTower = 1.0f;
    public float fTimeShowLeftCloud = 0.5f;
    public float fTimeShowRightCloud = 0.5f;
    public float fTimeStarBlowOut = 0.3f;
    public float fTimeStarFly = 0.4f;

    [HideInInspector]
    public string poolName = Enum_PoolName.SelectStage.ToString();
    /// <summary>
    /// Passed to StageMover.Initial with the current and highest stage.
    /// </summary>
    public float fInterval = 20.0f;
    /// <summary>
    /// Number of the pressed node, or -1; set by a node's OnPress and cleared on click or release.
    /// </summary>
    [HideInInspector]
    public int iPressNode = -1;

    #region 座位关卡的数据
    private int[] posBig = { -750, -375, 20, 390, 775 };
    #endregion

    //=============Base  Stage Data 关卡的基础数据===============
    private string keyStage = "keyStage";
    private string keyStageMax = "keyStageMax";

    void Start()
    {
        GodBLL.SetRenderSetting(Enum_RenderSetting.SelectStage);

        // Input is blocked by the cover while the map is built.
        AllowUI_Input(false);

        // GetInt returns 0 for a missing key, so 0 means no saved value and stage 1 is used.
        if (PlayerPrefs.GetInt(keyStage) != 0)
        {
            ConstValue.iStageIndex = PlayerPrefs.GetInt(keyStage);
        }
        else
        {
            ConstValue.iStageIndex = 1;
        }

        if (PlayerPrefs.GetInt(keyStageMax) != 0)
        {
            ConstValue.iStageIndexMax = PlayerPrefs.GetInt(keyStageMax);
        }
        else
        {
            ConstValue.iStageIndexMax = 1;
        }

        // Has to run before the nodes are created, since SetStageName reads arrUnlockStars for
        // locked stages.
        InitUnlockStarsData();

        SelectStage_02 = transform.FindChild("SelectStage_02").gameObject;
        // Creates stages 1 to 19, matching the 19 entries of arrUnlockStars.
        for (int i = 1; i <= 19; ++i)
        {
            CreateStageNode(i);
        }

        // Clearing the flag makes later visits go straight to the road.
        if (ConstValue.isPlaySelectStage)
        {
            PlayTowerCloud();

            ConstValue.isPlaySelectStage = false;
        }
        else
        {
            ShowTheRoad();
        }
    }

    public void AllowUI_Input(bool bAllow)
    {
        // The cover is active exactly when input is not allowed.
        bool isOK = !bAllow;
        theCover.SetActive(isOK);
    }

    private void ShowTheRoad()
    {
        if (!SelectStage_02.activeSelf)
        {
            SelectStage_02.SetActive(true);
        }

        stageMover = SelectStage_02.GetComponent<StageMover>();
        stageMover.Initial(ConstValue.iStageIndex, ConstValue.iStageIndexMax, fInterval);
    }

    /*=================Circle Start Effect 全局启动的顺序效果===================*/

    private void ShowTheTower()
    {
        // Tween end callbacks are method names sent to this object, so renaming ShowTheRightCloud,
        // ShowTheLeftCloud or ShowTheRoad breaks the chain.
        iTween_Move.Method_EndCall3(posTower, fTimeShowTower, objTower, this.gameObject, "ShowTheRightCloud");
    }

    private void ShowTheLeftCloud()
    {
        // Resets the finished-stage marker, so nodes created after this no longer treat any stage
        // as just finished.
        ConstValue.iStageFinished = -1;

        iTween_Move.Method_EndCall3(posLeftCloud, fTimeShowLeftCloud, objLeftCloud, this.gameObject, "ShowTheRoad");
    }

    private void ShowTheRightCloud()
    {
        iTween_Move.Method_EndCall3(posRightCloud[0], fTimeShowRightCloud, objRightCloud[0], this.gameObject, "ShowTheLeftCloud");
        // Only the first right cloud continues the chain; the second passes an empty callback.
        iTween_Move.Method_EndCall3(posRightCloud[1], fTimeShowRightCloud, objRightCloud[1], this.gameObject, string.Empty);
    }

    private void PlayTowerCloud()
    {
        // Scene positions are captured before the objects move to their start positions, because
        // the tweens move them back to these.
        posTower = objTower.transform.localPosition;
        posLeftCloud = objLeftCloud.transform.localPosition;
        posRightCloud[0] = objRightCloud[0].transform.localPosition;
        posRightCloud[1] = objRightCloud[1].transform.localPosition;

        objTower.transform.localPosition = posTower_localTmp;
        objLeftCloud.transform.localPosition = posLeftCloud_localTmp;
        objRightCloud[0].transform.localPosition = posRightCloud_localTmp[0];
        objRightCloud[1].transform.localPosition = posRightCloud_localTmp[1];

        // The road stays hidden until the left cloud's tween calls ShowTheRoad.
        SelectStage_02.SetActive(false);

        ShowTheTower();
    }
    /*================================*/

    public void ClickStage(int id)
    {
        this.id = id;
        ConstValue.iStageIndex = id;
        PlayerPrefs.SetInt(keyStage, id);
        PlayerPrefs.Save();
        ConstValue.isEndless = false;

        OnEnterGame();
    }

    /// <summary>
    /// SelectStageRoot decides between entering at once and opening the start window.
    /// </summary>
    private void OnEnterGame()
    {
        scriptSelectStageRoot.StartShowView();
    }

    #region 左上角三个按钮
    public void ClickBack()//返回按钮
    {
        Debug.Log("点击返回主页");

        //==用对象池的方式回到主菜单==
        Transform trans = ConstTools.NewPrefab(Enum_PrefabName.MainMenuRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.God.ToString());
        if (trans)
        {
            // This object is destroyed only when the main menu prefab was created.
            Destroy(gameObject);
        }
    }

    public void ClickMission()//任务系统
    {
    }

    #endregion

    #region 多舞台链接
    private void CreateStageNode(int iStage)
    {
        string path = ConstTools.GetPrefabPath("StageNode", Enum_PrefabType.UI);
        GameObject pref = Resources.Load(path) as GameObject;

        GameObject nodeObj = Instantiate(pref) as GameObject;
        nodeObj.name = "StageNode" + iStage.ToString();
        nodeObj.transform.parent = SelectStage_02.transform;
        SelectStageNode node = nodeObj.transform.GetComponent<SelectStageNode>();
        node.SetStageName(iStage, this);

        Vector3 posLocal;
        posLocal = new Vector3(); //连续设置成对比较好的效果
        // Odd stages sit at x -2 and even stages at x 2; y drops 20 per stage, so stage 1 is at
        // 550 and stage 19 at 190.
        posLocal.x = -4f * (iStage % 2) + 2f;
        posLocal.y = 550 - 20 * (iStage - 1);
        posLocal.z = -2.6f;
        nodeObj.transform.localPosition = posLocal;
        nodeObj.transform.Rotate(15, 0, 0);

        // The just-finished stage plays its star animation, and the mover's fDelay_noway is raised
        // to the animation's end time if that is later, e.g. 1.5 replaces 1.0. When isWinOrFail is
        // set, the stage after it is held in nodeNeedUnlock for a later AutoUnlockStage.
        if (iStage == ConstValue.iStageFinished)
        {
            float fTimePassed = node.StarFly_OneByOne(fTimeStarBlowOut, fTimeStarFly);
            stageMover = SelectStage_02.GetComponent<StageMover>();

            if (fTimePassed > stageMover.fDelay_noway)
            {
                stageMover.fDelay_noway = fTimePassed;
            }
        }
        else if (iStage != 0 && iStage == ConstValue.iStageFinished + 1 && iStage <= 19
                && ConstValue.isWinOrFail)
        {
            //这里是第一次但没有过关的情形
            nodeNeedUnlock = node;
        }
        else if (iStage != 0 && iStage == ConstValue.iStageIndexMax && iStage <= 19)
        {
            // Otherwise the highest reached stage unlocks at once if the stars cover its cost.
            node.AutoUnlockStage();
        }
    }

    public void UnPressNode()
    {
        if (iPressNode == -1)
        {
            return;
        }

        // Finds the node by the name given in CreateStageNode, e.g. pressed node 4 is StageNode4.
        string strSearch = "StageNode" + iPressNode.ToString();
        SelectStageNode node = SelectStage_02.transform.FindChild(strSearch).GetComponent<SelectStageNode>();
        node.UnPress();
    }

    private SelectStageNode nodeNeedUnlock;
    public GameObject theCover;
    public int[] arrUnlockStars;

    private void InitUnlockStarsData()
    {
        // Entries are comma-separated stage#stars pairs with one-based stage numbers, e.g. "3#10"
        // sets arrUnlockStars[2] to 10; stages without an entry cost 0.
        string[] strStageNumAStar = ConstValue.strUnlockStageStar.Split(',');
        arrUnlockStars = new int[19];
        for (int i = 0; i < arrUnlockStars.Length; ++i)
        {
            arrUnlockStars[i] = 0;
        }

        if (strStageNumAStar != null)
        {
            // At most 19 entries are read, and an entry whose stage number is above 19 is skipped.
            for (int i = 0, length = Mathf.Min(arrUnlockStars.Length, strStageNumAStar.Length); i < length; ++i)
            {
                string[] stageNumAStar = strStageNumAStar[i].Split('#');
                int iStageNum = int.Parse(stageNumAStar[0]) - 1;
                if (iStageNum >= arrUnlockStars.Length)
                {
                    continue;
                }

                arrUnlockStars[iStageNum] = int.Parse(stageNumAStar[1]);
            }
        }
    }

    /// <summary>
    /// Unlocks the held-back node once, then drops it so a second call does nothing.
    /// </summary>
    public void AutoUnlockStage()
    {
        if (nodeNeedUnlock != null)
        {
            nodeNeedUnlock.AutoUnlockStage();
            nodeNeedUnlock = null;
        }
    }

    public void ClearNeedUnlock()
    {
        nodeNeedUnlock = null;
    }
    #endregion

}
