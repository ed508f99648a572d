/*
 * Runs one play session of a runner stage. Awake registers the static instance and resets per-run
 * globals, and Start picks a stage name from the teach, endless or numbered mode, loads it, and
 * sets camera culling. LoadHero builds the hero and points its PlayerManager callbacks back at
 * this class, which animates the energy and anger HUD sprites through self-restarting coroutines.
 * Pausing goes through GamePauseForced, which stops time, input and counters; resuming runs a
 * Times_CS countdown that ends in TimesCallback(-1). GameStart leads to GameRun, either directly
 * or after a camera-path animation, and GameOver hands off to FailOrWinViewDelay to open the
 * result UI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;

public class GameMainBLL : ParentBLL
{
    /// <summary>
    /// Static handle to the live instance. Awake sets it and OnDestroy clears it, so code running
    /// between scenes finds null.
    /// </summary>
    public static GameMainBLL ins;

    /// <summary>
    /// Input state to restore when the resume countdown finishes. TimesCallback applies it and then
    /// puts it back to true.
    /// </summary>
    public static bool bPlayerInput_beforePause = true;
    /// <summary>
    /// Awake and OnDestroy both reset this, so a value left over from an earlier scene does not
    /// carry into a new run.
    /// </summary>
    public static bool isPauseAllExceptHero = false;
    public dradevan.Event.EventManager eventManager;
    [HideInInspector]
    public GameObject bossCamera;
    /// <summary>
    /// GameOver sets this flag or isGameWin. Either one makes isBreak return true, which blocks
    /// skill clicks and pausing.
    /// </summary>
    public bool isGameOver;
    public bool isGameWin;
    
    public UILabel labelPause;
    public GameObject objSkill;
    public GameObject objSkill_rb;
    public GameObject objSkill_rb1;
    public UILabel labelSkill;
    public int iSkillValue;
    public int iSkillValue_rb;
    public UISprite spriteEnergy;
    /// <summary>
    /// Found on objSkill_rb1 in Init. OnAngerChange, UpdateAnger and OnHeroEquipArmor all write its
    /// fillAmount, so Init must run before any anger callback arrives.
    /// </summary>
    UISprite spriteAnger;
    public GameObject objHurtNum;
    public UILabel labelHurtNum;
    public TweenPosition tweenHurtNum;
    public GameObject objAngerNum;
    public UILabel labelAngerNum;
    public UIPlayTween tweenAngerNum;
    public GameObject objUIRoot;
    public GameUIRootBLL uiRootBLL;
    public static Enum_ViewModel viewModel = Enum_ViewModel.Base;

    public string strStageName = string.Empty;
    /// <summary>
    /// Time scale recorded when a pause begins. GamePauseForced only writes it when the game is not
    /// already paused, so a second pause does not record the frozen value 0.
    /// </summary>
    public float fPrevTimeScale = 0;

    public Transform transTeachParent;
    public Transform transEnergyTarget;
    public Camera cameraUI;
    public CameraPathBLL scriptCameraPath;

    /// <summary>
    /// Length of the resume countdown. GameResume sets it to 2 and the label shows timePause + 1,
    /// which is 3.
    /// </summary>
    public int timePause = 3;
    /// <summary>
    /// Stays true from Awake until GameStart clears it.
    /// </summary>
    public bool isLockAllTrigger = true;

    /// <summary>
    /// Energy bar tween state. The fill moves from fStartEnergyValue to fTargetEnergyValue while
    /// fEnergyStep goes from 0 to 1. isEnergyChange marks a running tween, so AddSkillValue starts
    /// only one coroutine chain at a time.
    /// </summary>
    public float fTargetEnergyValue;
    public float fStartEnergyValue;
    float fEnergyStep;
    bool isEnergyChange = false;

    /// <summary>
    /// Anger bar tween state, used the same way as the energy fields but advanced by UpdateAnger.
    /// </summary>
    float fTargetAngerValue;
    float fStartAngerValue;
    float fAngerStep;
    bool isAngerChange = false;

    public Enum_StageJointModel stageJointModel
    {
        get { return this.jointModel; }
    }

    void Awake()
    {
        // Static fields outlive scene loads, so the per-run globals are reset here, before any
        // Start method reads them.
        GameMainBLL.ins = this;
        ConstValue.timeGame = 0;
        isPauseAllExceptHero = false;
        viewModel = Enum_ViewModel.Base;
        ConstValue.iDaoJuState = 1;
        this.isLockAllTrigger = true;

        // Stores the selected hero type, and Save writes it to disk straight away.
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyUseHero.ToString(), (int)GodBLL.roleType);
        PlayerPrefs.Save();
    }

    protected override void Start()
    {
        // This is set before base.Start runs, so base setup that reads it sees 1.
        ConstValue.iMainMenu = 1;
        base.Start();

        ConstValue.isInStage = true;
        // a run is judged as neither won nor lost until it ends
        ConstValue.isWinOrFail = false;
        ConstValue.isScreenTouch = false;

        // Init resets the end flags and the HUD before the stage is loaded.
        this.Init();

        roadManager.transform.parent = this.objBaseViewParent.transform;
        itemManager.transform.parent = this.objBaseViewParent.transform;
        // Teach mode is checked first, so it wins if the endless flag is also set. It forces index
        // 0 and "Stage_Teach". Endless mode resets its run data. Any other case builds the name
        // from the index, so index 3 gives "Stage_3".
        if (ConstValue.isTeachModel)
        {
            ConstValue.iStageIndex = 0;
            strStageName = "Stage_Teach";
        }
        else if (ConstValue.isEndless)
        {
            strStageName = "Stage_Endless";
            GodBLL.curEndlessData.Reset();
        }
        else
        {
            strStageName = "Stage_" + ConstValue.iStageIndex; ;
        }
        LoadStage(strStageName, Enum_ViewModel.Base);

        // The boss camera is created as a child of this object and kept inactive until it is
        // needed.
        Transform boss = ObjectManager.LoadPrefab("Game", "BossCamera", this.transform);
        this.bossCamera = boss.gameObject;
        this.bossCamera.SetActive(false);

        // Times_CS may have no instance in this scene, so it is checked before use.
        if (Times_CS.ins != null)
        {
            Times_CS.ins.timeBegin2();
        }

        SetCameraDistance();
    }

    public void ShowUIRoot()
    {
        if (this.uiRootBLL != null)
            this.uiRootBLL.gameObject.SetActive(true);
    }

    public void LoadRes()
    {
        ResNode node1 = new ResNode("GameOver 1");
    }

    /// <summary>
    /// Sets per-layer draw distances on the main camera. The array is read, edited and assigned
    /// back, because changes to Unity's layerCullDistances only take effect when the property is
    /// set. Each of the five layer names must exist, because NameToLayer returns -1 for an unknown
    /// name and indexing the array with -1 throws.
    /// </summary>
    private void SetCameraDistance()
    {
        Camera mainCamera = Camera.main;
        float[] distances = mainCamera.layerCullDistances;

        int itemLayerIndex = LayerMask.NameToLayer("Item");
        int roadLayerIndex = LayerMask.NameToLayer("Road");
        int skyLayerIndex = LayerMask.NameToLayer("Sky");
        int effectLayerIndex = LayerMask.NameToLayer("Effect");
        int playerLayerIndex = LayerMask.NameToLayer("Player");

        // Objects beyond their layer's distance are not drawn. With these values the player layer
        // is culled first, at 50, and the sky layer last, at 135.
        distances[itemLayerIndex] = 100;
        distances[roadLayerIndex] = 120;
        distances[skyLayerIndex] = 135;
        distances[effectLayerIndex] = 70;
        distances[playerLayerIndex] = 50;
        mainCamera.layerCullDistances = distances;
    }

    public void Init()
    {
        isGameWin = false;
        isGameOver = false;
        // A run entered under a forced pause starts paused.
        GodBLL.isPause = GodBLL.isForcePause;

        labelPause.gameObject.SetActive(false);
        iSkillValue = 0;
        iSkillValue_rb = 0;
        // objSkill is optional. If it is missing, spriteEnergy keeps its inspector value, and
        // AddSkillValue later reads its fillAmount.
        if (objSkill)
        {
            spriteEnergy = objSkill.GetComponent<UISprite>();
            spriteEnergy.fillAmount = 0;
        }
        if (objSkill_rb1)
        {
            spriteAnger = objSkill_rb1.GetComponent<UISprite>();
        }

        // labelSkill and objSkill_rb are used without a null check, so they must be assigned in
        // the inspector.
        labelSkill.text = "0%";
        objSkill_rb.SetActive(false);

        GodBLL.ResetItemGroupDataState();

        this.InitHpPos();

        // Teach mode shows plain hearts only. Other modes use the Heart_Add layout plus item
        // hearts and the left and right-bottom counts.
        if (ConstValue.isTeachModel)
        {
            //刷新道具组数据
            GodBLL.ins.LoadTop_LR(uiRootBLL.objLT.transform, AnchorLT2.Enum_LT_TYPE.Heart, uiRootBLL.objRT.transform, AnchorRT2.Enum_RT_TYPE.JinBi);
            GodBLL.ins.anchorLT.DrawHeart();
        }
        else
        {
            GodBLL.ins.LoadTop_LR(uiRootBLL.objLT.transform, AnchorLT2.Enum_LT_TYPE.Heart_Add, uiRootBLL.objRT.transform, AnchorRT2.Enum_RT_TYPE.JinBi);
            GodBLL.ins.anchorLT.DrawHeart();
            GodBLL.ins.anchorLT.DrawHeart_DaoJu();
            uiRootBLL.DrawLeft_num();
            uiRootBLL.DrawRB_num();
        }
    }

    void UpdateStageProgress()
    {
        if (this.scriptProgressBar != null)
        {
            // iParam1 is the bar length. For the Base win type, a value at or below 1e-5 means no
            // length was set, so stageDistance is used instead. The Distance type passes null
            // where Base passes uiRootBLL, and any other win type leaves the bar untouched.
            float progressLength = this.iParam1;
            switch (this.winType)
            {
                case Enum_WinType.Base:
                    if (progressLength <= 1.0e-5)
                        progressLength = this.stageDistance;
                    scriptProgressBar.Set(progressLength, playerManager.attrSumStraightDis, uiRootBLL);
                    break;
                case Enum_WinType.Distance:
                    scriptProgressBar.Set(progressLength, playerManager.attrSumStraightDis, null);
                    break;
            }
        }
    }

    /// <summary>
    /// What iParam1 and iParam2 mean depends on winType. Distance: iParam1 is the target distance.
    /// EarnItem: iParam1 is an item ID and iParam2 a count. KillEnemyNum: iParam1 is an enemy type
    /// and iParam2 a count. TotalKillEnemy: iParam1 is the total kill count. For example, EarnItem
    /// with iParam1 = (int)Enum_ItemID.Coin and iParam2 = 50 wins once 50 coins are counted. Every
    /// condition that is met calls ShowWin(2f).
    /// </summary>
    void CheckWinCondition()
    {
        if (playerManager == null)
            return;

        switch (this.winType)
        {
            case Enum_WinType.Distance:
                if (playerManager.attrSumStraightDis >= this.iParam1)
                {
                    playerManager.ShowWin(2f);
                }
                break;
            case Enum_WinType.EarnItem:
                Enum_ItemID itemID = (Enum_ItemID)this.iParam1;
                if (playerManager.playerCount.GetItemNum(itemID) >= this.iParam2)
                {
                    playerManager.ShowWin(2f);
                }
                break;
            case Enum_WinType.KillEnemyNum:
                Enum_EnemyType enemyType = (Enum_EnemyType)this.iParam1;
                if (playerManager.playerCount.GetKillEnemyNum(enemyType) >= this.iParam2)
                {
                    playerManager.ShowWin(2f);
                }
                break;
            case Enum_WinType.TotalKillEnemy:
                if (playerManager.playerCount.GetTotalKillEnemyNum() >= this.iParam1)
                {
                    playerManager.ShowWin(2f);
                }
                break;
            default:
                break;
        }
    }

    public void PauseForced(bool showPauseUI)
    {
        // Unlike Pause, this goes straight to GamePauseForced and skips the isBreak check.
        this.GamePauseForced(showPauseUI);
    }

    public void Pause()
    {
        if (playerManager != null)
        {
            // Pausing is ignored on the start view. GamePause also returns early when isBreak is
            // true.
            if (GodBLL.isGameStartView == false)
            {
                GodBLL.showQuitMessage = true;
                this.GamePause(true);
            }
        }
    }

    public void Resume()
    {
        if (playerManager) //这个条件有特殊目的，不要删除（使用显式转换boolean）
        {
            // Only starts the countdown. The game actually unpauses later, in TimesCallback, when
            // the countdown reaches -1.
            this.GameResume();
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // CancelInvoke stops any pending Invoke calls on this behaviour. The static singletons are
        // cleared so the next scene's Awake registers fresh ones, and timeScale goes back to 1 so
        // a scene left while paused does not leave the next one frozen.
        this.CancelInvoke();
        dradevan.Road.RoadManager.ins = null;
        dradevan.Item.ItemManager.ins = null;
        PlayerManager.ins = null;
        GameMainBLL.ins = null;
        dradevan.Event.EventManager.ins = null;
        GameMainBLL.isPauseAllExceptHero = false;

        Time.timeScale = 1;
    }

    //开始游戏
    public void GameStart()
    {
        // Triggers stay locked from Awake until this point, so they do nothing before the run
        // starts.
        this.isLockAllTrigger = false;

        ChouJiangBLL.iChouJiangTime = 0;
        //开局Reset本关任务属性
        if (GodBLL.missionData != null)
        {
            GodBLL.missionData.InitStar();
            GodBLL.missionData.ResetNoAddUpMissionData();
        }

        if (playerManager != null)
        {
            // Two enemies are placed at the hero's local position in the hero's parent, then moved
            // 5 units down along their own axes. They are shown already marked as having jumped
            // out.
            dradevan.Item.ItemNode itemNode1 = dradevan.Item.ItemManager.CreateSingleItem("Enemy1");
            itemNode1.transform.parent = PlayerManager.ins.transform.parent;
            itemNode1.transform.localPosition = PlayerManager.ins.transform.localPosition;
            itemNode1.transform.Translate(Vector3.down * 5);
            EnemyAction ea = itemNode1.GetComponent<EnemyAction>();
            ea.ShowEnemy();
            ea.bAlreadyJumpOut = true;

            dradevan.Item.ItemNode itemNode2 = dradevan.Item.ItemManager.CreateSingleItem("Enemy2");
            itemNode2.transform.parent = PlayerManager.ins.transform.parent;
            itemNode2.transform.localPosition = PlayerManager.ins.transform.localPosition;
            itemNode2.transform.Translate(Vector3.down * 5);
            ea = itemNode2.GetComponent<EnemyAction>();
            ea.ShowEnemy();
            ea.bAlreadyJumpOut = true;

            playerManager.Start_RoleRun();
        }
        ConstValue.isHideUI = false;

        if (ConstValue.isTeachModel)
        {
            // The stage-start event index is 0 for teach mode, 999 for endless mode, and the stage
            // index otherwise.
            CountTools.UM_StageStart(0);
        }
        else if (ConstValue.isEndless)
        {
            CountTools.UM_StageStart(999);

            TimeCounter.ResumeAllCounter();
            if (GameMainBLL.ins.playerManager != null)
            {
                GameMainBLL.ins.playerManager.Start_RoleRun();
            }
        }
        else
        {
            CountTools.UM_StageStart(ConstValue.iStageIndex);
        }

        // If the stage has a camera path, the UI is hidden and the state is set to Game_UI_Pause
        // while the path animation plays. Otherwise the run starts at once through GameRun(false).
        if (roadManager.scriptStraightManager.isHaveCamearPath)
        {
            uiRootBLL.HideShow_All_UI(false);
            GodBLL.gameState = Enum_GameState.Game_UI_Pause;
            ConstValue.isHideUI = true;

            scriptCameraPath.scriptCameraAnimator.Play();
        }
        else
        {
            this.GameRun(false);
        }
    }

    public void GameRun(bool changeCameraState)
    {
        // Starts the stage timer, ends the camera-path view and turns player input back on. The
        // charge flag is used once and then cleared.
        this.StartStageTimeCounter();

        playerManager.attrPlayerCamera.OnCameraPathFinish(changeCameraState);
        playerManager.SetPlayerInput(true);

        if (ConstValue.isCharge_StartGame)
        {
            ConstValue.isCharge_StartGame = false;
            playerManager.ChargingStart();
        }

        // The distance is reset here, after any camera path, so the progress bar and the Distance
        // win condition measure from the moment play begins.
        playerManager.attrSumStraightDis = 0;
        uiRootBLL.HideShow_All_UI(true);
        GodBLL.gameState = Enum_GameState.Game_Running;
        ConstValue.isHideUI = false;

        TimeCounter.ResumeAllCounter();
    }

    public PlayerManager LoadHero(int type)
    {
        // The prefab name is "Hero" followed by the type, so type 2 loads "Hero2". It is created
        // under this object at the local origin with unit scale.
        string strName = "Hero" + type;
        string strHeroPath = ConstTools.GetPrefabPath(strName, Enum_PrefabType.Hero);
        GameObject heroContainer = Resources.Load(strHeroPath) as GameObject;
        GameObject hero = GameObject.Instantiate(heroContainer) as GameObject;
        hero.transform.parent = this.transform;
        hero.transform.localPosition = Vector3.zero;
        hero.transform.localScale = Vector3.one;
        Transform tHero = hero.transform;
        if (tHero == null)
            return null;
        tHero.name = strName;
        PlayerCamera mPlayerCamera = tHero.GetComponent<PlayerCamera>();
        if (mPlayerCamera)
        {
            mPlayerCamera.cameraObject = mainCamera.gameObject;
        }

        playerManager = tHero.GetComponent<PlayerManager>();
        // A PlayerCount component is added at runtime. CheckWinCondition and StopFightBossCounter
        // read their counts from it.
        playerManager.playerCount = playerManager.gameObject.AddComponent<PlayerCount>();
        // PlayerManager.ins is set only when it is empty. The callbacks below are attached to
        // PlayerManager.ins, so they reach the new hero only when no instance was registered
        // before.
        if (PlayerManager.ins == null)
        {
            PlayerManager.ins = playerManager;
        }

        // Each delegate is assigned with = rather than +=, which replaces any handler already
        // there.
        PlayerManager.ins.OnGameOver = GameOver;
        PlayerManager.ins.OnNengLiangChange = NengLiangChange;
        PlayerManager.ins.OnAngerChange = OnAngerChange;
        PlayerManager.ins.OnHeroEquipArmor = OnHeroEquipArmor;
        PlayerManager.ins.playerCount.OnAddTime = OnAddTime;
        PlayerManager.ins.OnHeartChange = OnHeartChange;

        PlayerManager.ins.BeginBuff = uiRootBLL.BeginBuff;
        PlayerManager.ins.ShowCombat = uiRootBLL.DrawCombat;
        return playerManager;
    }

    public bool isBreak()
    {
        // Returns true when the game is paused, won or lost, when the item state is 2, or when the
        // UI is hidden. Input actions use this as their gate.
        if (GodBLL.isPause || isGameOver || isGameWin || ConstValue.iDaoJuState == 2 ||
            ConstValue.isHideUI)
            return true;
        else
            return false;
    }

    public void ClickSkill()
    {
        if (this.isBreak())
            return;
        // PlayerManager.ins is read here before playerManager is tested, so a hero must already be
        // loaded.
        if (PlayerManager.ins.dead)
            return;

        if (playerManager)
        {
            // With a full anger bar the skill is free. Otherwise it costs one Skill item, which is
            // logged and deducted first. With neither, nothing happens.
            if (playerManager.angerValue >= PlayerManager.iMaxAnger)
            {
                playerManager.UseSkill(false);
            }
            else
            {
                int skillNum = GodBLL.publicData.GetItemNum(Enum_ItemID.Skill);
                if (skillNum > 0)
                {
                    CountTools.UM_UseItem(Enum_ItemID.Skill, 1, 0);

                    GodBLL.publicData.ChangeItemNum(Enum_ItemID.Skill, -1);
                    uiRootBLL.AddJiNengOK();

                    playerManager.UseSkill(false);
                }
            }
        }
    }

    public void ClickSkill2(bool isDaoju)
    {
        if (this.isBreak())
            return;
        if (PlayerManager.ins.dead)
            return;
        if (playerManager)
        {
            // No anger or item check is made here. isDaoju is passed straight through to UseSkill.
            playerManager.UseSkill(isDaoju);
        }
    }

    /// <summary>
    /// Both overloads use only the current value. max and delta are ignored, and the int version is
    /// widened to float.
    /// </summary>
    public void NengLiangChange(int current, int max, int delta)
    {
        this.AddSkillValue(current);
    }

    public void NengLiangChange(float current, float max, int delta)
    {
        this.AddSkillValue(current);
    }

    public void GameOver(bool isWin)
    {
        Debug.Log("GameOver   isWin   " + isWin);
        // A win stores the hero's remaining hearts, or the role's base hp when there is no hero,
        // and opens the result after 0.1 seconds. A loss waits 3 seconds. FailOrWinViewDelay uses
        // the delay value itself to tell the two cases apart.
        if (isWin == true)
        {
            isGameWin = true;
            if (PlayerManager.ins != null)
            {
                ConstValue.iHpCurr = PlayerManager.ins.iHeart;
            }
            else
            {
                ConstValue.iHpCurr = GodBLL.roleData[(int)GodBLL.roleType].hp;
            }
            StartCoroutine(this.FailOrWinViewDelay(0.1f));
        }
        else
        {
            isGameOver = true;
            StartCoroutine(this.FailOrWinViewDelay(3f));
        }
    }

    public void OnHeartChange(int currHeart, int maxHP, int delta)
    {
        // At zero hearts the heart display is hidden. When delta is 0 the method then returns
        // before iHpCurr is updated and before the hearts are redrawn.
        if (currHeart == 0)
        {
            GodBLL.ins.anchorLT.HideHeart(false);
        }

        if (delta == 0)
            return;
        if (objHurtNum != null)
        {
            if (labelHurtNum != null)
            {
                labelHurtNum.text = delta + "";
            }
            // The hurt number is moved back to the origin and its tween re-enabled, so each hit
            // replays it from the start.
            objHurtNum.transform.localPosition = new Vector3(0, 0, 0);
            objHurtNum.SetActive(true);
            if (tweenHurtNum != null)
            {
                tweenHurtNum.enabled = true;
            }
        }

        ConstValue.iHpCurr = currHeart;
        GodBLL.ins.anchorLT.DrawHeart(currHeart);
    }

    public void ResetTween(GameObject obj)
    {
        // Rewinds the object's UITweener, if it has one, and hides the object. ResetTweenOnly
        // rewinds it without hiding.
        UITweener tweenScale = obj.GetComponent<UITweener>();
        if (tweenScale != null)
            tweenScale.ResetToBeginning();
        obj.SetActive(false);
    }

    public void ResetTweenOnly(GameObject obj)
    {
        UITweener tweenScale = obj.GetComponent<UITweener>();
        if (tweenScale != null)
            tweenScale.ResetToBeginning();
    }

    void InitHpPos()
    {
        objHurtNum.SetActive(false);
    }

    public void OnAddTime(Enum_CountChangeType type, object changeTypeEnum)
    {
        // Of these cases, only EatItemNum and PlayerRevive do anything.
        switch (type)
        {
            case Enum_CountChangeType.PlayerAction:
                break;
            case Enum_CountChangeType.EatItemNum:
                // changeTypeEnum arrives boxed. It is unboxed as int and then converted, so it
                // must hold an int or an int-based enum.
                PlayerEatItem((Enum_ItemID)(int)changeTypeEnum);
                break;
            case Enum_CountChangeType.KillEnemy:
                break;
            case Enum_CountChangeType.PlayerDead:
                break;
            case Enum_CountChangeType.PlayerRevive:
                GodBLL.ins.anchorLT.DrawHeart();
                break;
            case Enum_CountChangeType.PlayerSkill:
                break;
            case Enum_CountChangeType.StageEnd:
                break;
            default:
                break;
        }
    }

    void PlayerAction()
    {

    }

    void PlayerEatItem(Enum_ItemID itemID)
    {
        switch (itemID)
        {
            case Enum_ItemID.Heart:

                break;
            case Enum_ItemID.Magnet:

                break;
            case Enum_ItemID.Magnet_E:

                break;
            case Enum_ItemID.Revive:

                break;
            case Enum_ItemID.Revive_E:

                break;
            case Enum_ItemID.Skill:

                break;
            case Enum_ItemID.Skill_E:

                break;
            case Enum_ItemID.Earth:

                break;
            case Enum_ItemID.Earth_E:

                break;
            case Enum_ItemID.Coin:
                // Each coin starts at a value of 1. ActiveDays_CS.SetActiveData may change that
                // through ref before it is added to the total and the coin display is redrawn.
                int jinbi = 1;
                ActiveDays_CS.SetActiveData(ref jinbi);
                GodBLL.publicData.attrJinBi += jinbi;
                GodBLL.ins.anchorRT.DrawJinBi();
                break;
            default:
                break;
        }
    }

    IEnumerator LoadFailTeach()
    {
        // The first failure outside teach mode shows the revive teaching flow. Later failures go
        // straight to the fail UI.
        bool bTeached = PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyGameFailFirst.ToString());
        if (!bTeached && !ConstValue.isTeachModel)
        {
            yield return StartCoroutine(this.FailView_Teach());
        }
        else
        {
            ConstValue.isWinOrFail = false;
            Transform obj = ConstTools.NewPrefab(Enum_PrefabName.GameFailUiRoot.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
        }
    }

    IEnumerator FailOrWinViewDelay(float delay)
    {
        // WaitForSeconds runs on scaled time, so this wait stalls while the time scale is 0.
        yield return new WaitForSeconds(delay);
        // Exactly 3f selects the loss path, matching the delay GameOver uses for a loss. Any other
        // delay opens the account (win) UI with isWinOrFail set to true, and destroys the
        // GameRootBLL object once that UI has been created.
        if (delay == 3f)
        {
            bool bTeached = PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyGameFailFirst.ToString());
            if (!bTeached && !ConstValue.isTeachModel)
            {
                yield return StartCoroutine(this.FailView_Teach());
            }
            else
            {
                int reviveItemNum = GodBLL.publicData.GetItemNum(Enum_ItemID.Revive);
                ConstValue.isWinOrFail = false;
                Transform objResult = ConstTools.NewPrefab(Enum_PrefabName.GameFailUiRoot.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
            }
        }
        else
        {
            ConstValue.isWinOrFail = true;
            Transform objResult = ConstTools.NewPrefab(Enum_PrefabName.GameAccountUiRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            if (objResult != null)
            {
                Destroy(GameRootBLL.ins.gameObject);
            }
        }
    }

    IEnumerator FailView_Teach()
    {
        ins.LoadTeachDialog(Enum_TeachDialogType.Revive);
        // Waits one frame at a time until the time scale leaves 0, for example when QuitDialog
        // sets it back to 1.
        while (Time.timeScale == 0)
        {
            yield return 1;
        }

        // Grants one Revive item, opens the fail UI, and saves the key so this flow shows only on
        // the first failure.
        GodBLL.publicData.ChangeItemNum(Enum_ItemID.Revive, 1);
        ConstValue.isWinOrFail = false;
        Transform objResult = ConstTools.NewPrefab(Enum_PrefabName.GameFailUiRoot.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
        PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyGameFailFirst.ToString(), Enum_TeachGroup.Revive.ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// 结束游戏计时器  开始玩家动作
    /// </summary>
    public void JumpDaoJiShi()
    {
        // Calling TimesCallback(-1) runs the end-of-countdown branch at once, so the game unpauses
        // without waiting for the countdown.
        this.Resume();
        this.TimesCallback(-1);
    }

    public void GamePauseForced(bool showPause)
    {
        // Needs a registered hero. With none, nothing is paused.
        if (PlayerManager.ins == null)
            return;

        if (GodBLL.isPause == false)
        {
            fPrevTimeScale = Time.timeScale;
        }
        GameRootBLL.SetTimeScale(0f);
        playerManager.SetPlayerInput(false);

        GodBLL.isPause = true;
        playerManager.enabled = false;

        TimeCounter.PauseAllCounter();

        // The normal pause UI also switches on the footprint tracking. The endless version is
        // parented under objUi, reset to the origin with unit scale, and given this object's
        // parent so it can reach this controller.
        if (showPause)
        {
            if (ConstValue.isEndless == false)
            {
                Transform obj = ConstTools.NewPrefab(Enum_PrefabName.GamePauseUiRoot.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
                if (obj)
                {
                    Footprint_CS.isOpenFoot = true;
                    Footprint_CS.PressIn(GameRootBLL.ins.gameObject);
                }
            }
            else
            {
                string strName = "GamePauseUiRoot_Endless";
                Transform obj = ConstTools.NewPrefab(Enum_PrefabName.GamePauseUiRoot_Endless.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
                if (obj)
                {
                    obj.parent = GodBLL.ins.objUi.transform;
                    obj.name = strName;
                    obj.localPosition = Vector3.zero;
                    obj.localScale = Vector3.one;
                    obj.GetComponent<GamePause_Endless>().objGameMainBLL = this.transform.parent.gameObject;
                }
            }
        }
        // Sound effects are paused whether or not the pause UI is shown.
        SoundManager.PauseSoundEffect();
    }

    public void StartShowView()
    {
        if (ConstValue.isTeachModel || ConstValue.isEndless)
            return;

        // Unlike GamePauseForced, this records fPrevTimeScale without checking whether the game is
        // already paused. It is skipped in teach and endless modes.
        fPrevTimeScale = Time.timeScale;
        GameRootBLL.SetTimeScale(0f);
        playerManager.SetPlayerInput(false);

        GodBLL.isPause = true;
        playerManager.enabled = false;

        TimeCounter.PauseAllCounter();

        Transform obj = ConstTools.NewPrefab(Enum_PrefabName.GameStartPauseUiRoot.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
    }

    void GamePause(bool showPause)
    {
        // Pausing while already paused or after the run has ended is ignored.
        if (this.isBreak())
            return;

        this.GamePauseForced(showPause);
    }

    void GameResume()
    {
        labelPause.gameObject.SetActive(true);
        timePause = 2;
        // The countdown reports back through TimesCallback. This label shows timePause + 1, so a
        // countdown of 2 starts at 3.
        Times_CS.ins.timeBegin(1, timePause);
        labelPause.text = "" + (timePause + 1);
    }

    //倒计时回调
    public void TimesCallback(int tt)
    {
        // A non-negative tick shows tt + 1. A negative value ends the pause: counters resume, the
        // saved input state is restored, the forced pause is cleared, and the time scale is set to
        // 1 rather than to fPrevTimeScale.
        if (tt >= 0)
        {
            labelPause.text = "" + (tt + 1);
        }
        else
        {
            Times_CS.ins.attrCountType = Times_CS.Enum_TimeCountType.None;

            TimeCounter.ResumeAllCounter();
            labelPause.gameObject.SetActive(false);
            GodBLL.isPause = false;
            if (playerManager)
            {
                playerManager.enabled = true;
                playerManager.SetPlayerInput(bPlayerInput_beforePause);
                GameMainBLL.bPlayerInput_beforePause = true;
            }
            GodBLL.isForcePause = false;
            GameRootBLL.SetTimeScale(1f);

            SoundManager.ResumeSoundEffect();
            GodBLL.showQuitMessage = false;
        }
    }

    public void AddSkillValue(float curr)
    {
        // The target is a fill fraction, so curr 30 with iMaxEnergy 100 gives 0.3. The tween
        // starts from the current fill, so a call in the middle of a tween carries on from where
        // the bar is. Resetting the step restarts the interpolation.
        float target = curr / PlayerManager.ins.iMaxEnergy;
        fTargetEnergyValue = target;
        fStartEnergyValue = spriteEnergy.fillAmount;

        if (isEnergyChange == false)
        {
            StartCoroutine(UpdateEnergy());
        }
        isEnergyChange = true;
        fEnergyStep = 0;
    }

    IEnumerator UpdateEnergy()
    {
        // Every 0.03 seconds the step grows by 0.1, so a tween takes about ten ticks. Each tick
        // starts the next coroutine, and Mathf.Lerp clamps the step at 1. Setting isEnergyChange
        // to false makes the next tick exit.
        yield return new WaitForSeconds(0.03f);
        if (isEnergyChange)
        {
            fEnergyStep += 0.1f;
            float temp = Mathf.Lerp(fStartEnergyValue, fTargetEnergyValue, fEnergyStep);
            spriteEnergy.fillAmount = temp;
            uiRootBLL.UpdateEnergyUI(temp);

            if (fEnergyStep >= 1)
            {
                isEnergyChange = false;
            }
            else
            {
                StartCoroutine(UpdateEnergy());
            }
        }
    }

    void OnAngerChange(float num, float delta, bool showInfo, bool changeDirectly)
    {
        fStartAngerValue = spriteAnger.fillAmount;
        fTargetAngerValue = num / PlayerManager.iMaxAnger;

        // In teach mode, or when changeDirectly is set, the fill jumps to its target and
        // isAngerChange is cleared, so any pending UpdateAnger tick exits. Otherwise a tween
        // starts, or restarts from the current fill.
        if (playerManager.teachModel || changeDirectly)
        {
            spriteAnger.fillAmount = fTargetAngerValue;
            uiRootBLL.UpdateSkillUI(fTargetAngerValue, playerManager.IsAngerFull());

            this.StopCoroutine("UpdateAnger");
            isAngerChange = false;
        }
        else
        {
            if (isAngerChange == false)
            {
                StartCoroutine(UpdateAnger());
            }
            isAngerChange = true;
            fAngerStep = 0;
        }

        // The floating anger number is shown only when showInfo is set and its object exists.
        if (showInfo && objAngerNum != null)
        {
            objAngerNum.SetActive(true);
            if (labelAngerNum != null)
            {
                labelAngerNum.text = delta.ToString();
            }
            if (tweenAngerNum != null)
            {
                tweenAngerNum.Play(true);
            }
        }
    }

    void OnAngerChange(int num, int delta, bool showInfo, bool changeDirectly)
    {
        fStartAngerValue = spriteAnger.fillAmount;
        // Both values are cast to float before dividing. num 50 with iMaxAnger 100 gives 0.5,
        // where integer division would give 0.
        fTargetAngerValue = (float)num / (float)PlayerManager.iMaxAnger;

        if (playerManager.teachModel || changeDirectly)
        {
            spriteAnger.fillAmount = fTargetAngerValue;
            uiRootBLL.UpdateSkillUI(fTargetAngerValue, playerManager.IsAngerFull());

            this.StopCoroutine("UpdateAnger");
            isAngerChange = false;
        }
        else
        {
            if (isAngerChange == false)
            {
                StartCoroutine(UpdateAnger());
            }
            isAngerChange = true;
            fAngerStep = 0;
        }

        if (showInfo && objAngerNum != null)
        {
            objAngerNum.SetActive(true);
            if (labelAngerNum != null)
            {
                labelAngerNum.text = delta.ToString();
            }
            if (tweenAngerNum != null)
            {
                tweenAngerNum.Play(true);
            }
        }
    }

    IEnumerator UpdateAnger()
    {
        // Ticks every 0.1 seconds with a step of 0.1, so a full anger tween takes about one
        // second.
        yield return new WaitForSeconds(0.1f);
        if (isAngerChange)
        {
            fAngerStep += 0.1f;
            float temp = Mathf.Lerp(fStartAngerValue, fTargetAngerValue, fAngerStep);
            spriteAnger.fillAmount = temp;
            uiRootBLL.UpdateSkillUI(temp, playerManager.IsAngerFull());

            if (fAngerStep >= 1)
            {
                isAngerChange = false;
            }
            else
            {
                StartCoroutine(UpdateAnger());
            }
        }
    }

    public void StopCoroutineAfterRevive()
    {
        this.StopCoroutine("UpdateAnger");
        this.StopCoroutine("UpdateEnergy");
    }

    void OnHeroEquipArmor(bool isArmor)
    {
        // Equipping armor shows the right-bottom skill button and empties the anger fill, unless
        // the larger-hero buff is active, in which case nothing changes. Removing armor always
        // hides the button.
        if (isArmor)
        {
            if (this.playerManager.playerBuff.bLarger)
                return;
            objSkill_rb.SetActive(true);
            uiRootBLL.ShowHideRight_Daoju(true);
            spriteAnger.fillAmount = 0;
        }
        else
        {
            uiRootBLL.ShowHideRight_Daoju(false);
            objSkill_rb.SetActive(false);
        }
    }

    /// <summary>
    /// Makes sure the teaching pool is loaded only once for each instance of this class.
    /// </summary>
    bool isLoadTeachPool = false;

    void LoadTeachPool()
    {
        if (!isLoadTeachPool)
        {
            ObjectManager.LoadPrefab(Enum_PoolName.Game.ToString(), "TeachPool", GameMainBLL.ins.transform);
            isLoadTeachPool = true;
        }
    }

    Transform transTeach;
    public Transform LoadOperationTeachObject(string prefabName)
    {
        this.LoadTeachPool();
        // Only the most recent teaching object is remembered, so DestroyOperationTeachObject
        // removes that one.
        transTeach = ObjectManager.LoadPrefab(Enum_PoolName.Teach.ToString(), prefabName, transTeachParent);
        transTeach.localPosition = Vector3.zero;
        transTeach.localScale = Vector3.one;
        return transTeach;
    }

    public void DestroyOperationTeachObject()
    {
        if (transTeach != null)
        {
            GameObject.Destroy(transTeach.gameObject);
            transTeach = null;
        }
    }

    public void QuitDialog(GameObject obj)
    {
        Destroy(obj);
        // Setting the time scale back to 1 also ends the wait loop in FailView_Teach.
        GameRootBLL.SetTimeScale(1);
    }

    public void LoadTeachDialog(Enum_TeachDialogType type)
    {
        this.LoadTeachPool();

        // The dialog is loaded with no parent and placed at (500, 250, 0).
        Transform obj = ObjectManager.LoadPrefab(Enum_PoolName.Teach.ToString(), "Teach_Dialog", null);
        if (obj != null)
        {
            obj.localPosition = new Vector3(500, 250, 0);
            TeachDialog td = obj.GetComponent<TeachDialog>();
            if (td != null)
            {
                td.SetDialog(type);
            }
        }
    }

    /// <summary>
    /// Key returned by TimeCounter for the stage timer. stageTime and attrStageTime both round the
    /// time taken, so 12.6 becomes 13.
    /// </summary>
    int iKeyStageTime;
    public int keyStageTime
    {
        get { return iKeyStageTime; }
    }

    public int stageTime
    {
        get { return Mathf.RoundToInt(TimeCounter.GetTakenTime(this.iKeyStageTime)); }
    }

    public int attrStageTime
    {
        get { return Mathf.RoundToInt(TimeCounter.GetTakenTime(this.iKeyStageTime)); }
    }

    public void StartStageTimeCounter()
    {
        // Registers 60 * 60 = 3600 with OnGameTimeOut as the callback, so when the counter calls
        // it the run ends as a loss.
        this.iKeyStageTime = TimeCounter.AddTimeData(60 * 60, OnGameTimeOut);
    }

    public void StopStageTimeCounter()
    {
        TimeCounter.ClearTimeData(iKeyStageTime);
    }

    private void OnGameTimeOut(List<object> list)
    {
        this.GameOver(false);
    }

    int iKeyFightBoss;
    public void StartFightBossCounter()
    {
        // Uses the same timeout callback as the stage timer, so reaching the boss limit also ends
        // the run as a loss.
        iKeyFightBoss = TimeCounter.AddTimeData(60 * 60, OnGameTimeOut);
    }

    public void StopFightBossCounter()
    {
        // If the key is already gone, for example on a second call, this returns before anything
        // is recorded.
        if (!TimeCounter.ContainsKey(iKeyFightBoss))
            return;

        // The time taken is rounded before the key is cleared and then recorded as KillBossTime on
        // the hero's count data.
        int time = Mathf.RoundToInt(TimeCounter.GetTakenTime(iKeyFightBoss));
        TimeCounter.ClearTimeData(iKeyFightBoss);
        if (playerManager != null)
        {
            playerManager.playerCount.AddOtherCount(CollectData.Enum_CountType.KillBossTime, time);
        }
    }
}
