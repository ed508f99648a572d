/*
 * Runs a revive roulette: a highlight steps round six hero heads in a randomly rotated order and
 * slows down until it lands on a target hero other than the current one. Then it swaps the running
 * player's hero for that one. Start picks the target, reorders the heads and builds six preview
 * models. Update advances the highlight on a timer: first through FinishOneStep until
 * ChangeInterval pushes the interval past its limit, then through FinishOneStep_Final until the
 * target is reached. DoRevive saves the running player's state, destroys that player, loads the
 * chosen hero and restores the state onto it.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan.Tools;
using dradevan.Road;

public class ReviveSelectHeroBLL : MonoBehaviour
{
    /// <summary>
    /// Bounds in seconds for the first step interval; Start picks a float in this range.
    /// </summary>
    public float fStartInterval_Min;
    public float fStartInterval_Max;
    public float fIntervalAdding;
    /// <summary>
    /// Bounds for iChange, the number of steps between interval increases; Start adds 1 to the max
    /// because the int Random.Range excludes it.
    /// </summary>
    public int iMinChange;
    public int iMaxChange;
    /// <summary>
    /// Ceiling for the step interval; passing it switches to the final phase.
    /// </summary>
    public float fLimitInterval;

    private float fInterval;
    private int iChange;

    /// <summary>
    /// Seconds since the last step, and steps since the last interval change; the step methods
    /// reset both.
    /// </summary>
    private float fTimeAccumulate;
    private int iStepAccumulate;
    //0火神，1光神，2沱神，3水神，4天神 ，5灰皇帝
    public GameObject[] arrHead = new GameObject[6];
    public GameObject objEffectSteping;
    public GameObject objEffectFinal;
    public float fTimeShinning = 1.0f;
    /// <summary>
    /// bFinal marks the slow phase, in which each step checks for the target; bFinish marks that
    /// the target was reached, after which Update does nothing.
    /// </summary>
    private bool bFinal;
    private bool bFinish;
    /// <summary>
    /// Current slot of the highlight, 0 to 5, wrapping with modulo 6.
    /// </summary>
    private int iHead;
    /// <summary>
    /// Hero index the roulette stops on; Start overwrites the inspector value.
    /// </summary>
    public int iAimHead = 3;
    public int validCount = 5;

    /// <summary>
    /// arrIndex maps a slot to a hero index and arrUnIndex is its inverse, so
    /// arrUnIndex[arrIndex[s]] == s.
    /// </summary>
    private int[] arrIndex = new int[6];
    private int[] arrUnIndex = new int[6];//随机排序和逆序

    private int iCurHero;

    public GameObject objRoot_3DHero;//英雄根节点
    /// <summary>
    /// Preview models indexed by hero index, filled by Init3DHero; an entry stays null if its
    /// prefab fails to load.
    /// </summary>
    private PlayerManager[] playerManager = new PlayerManager[6];

    private string[] strSprite = new string[6];
    public UISprite heroName;
    private	Vector3 posCurHero = Vector3.zero;
    private	Vector3 posOutSight = new Vector3(1000f,1000f,1000f);

    /// <summary>
    /// Snapshot of the running player's progress, carried across the hero swap in DoRevive.
    /// </summary>
    public struct PlayerState
    {
        public Vector3 playerPos;
        public Quaternion playerRotation;
        public Vector3 posRoleInMiddle;
        public int iSumDistance;
        public float fNormalSpeed;
        public int iSpeedUpCounterIndex;
        public int iSectionSumDis;
        public int iStageMaxSpeed;
    }

    private PlayerState playerState;

    /// <summary>
    /// Pauses gameplay while this menu exists; OnDestroy sets the state back to running.
    /// </summary>
    void Awake()
    {
        GodBLL.gameState = Enum_GameState.Game_UI_Pause;
    }

    void OnDestroy()
    {
        GodBLL.gameState = Enum_GameState.Game_Running;
    }

    // Use this for initialization
    void Start()
    {
        fInterval = Random.Range(fStartInterval_Min, fStartInterval_Max);
        iChange = Random.Range(iMinChange, iMaxChange + 1);
        fTimeAccumulate = 0;
        iStepAccumulate = 0;
        iHead = 0;

        objEffectSteping.transform.localPosition = arrHead[iHead].transform.localPosition;
        objEffectFinal.SetActive(false);

        bFinal = false;
        bFinish = false;

        iCurHero = GetCurHero();

        // The int Random.Range excludes the max, so randomHero is 0..validCount-2. Shifting values
        // at or above iCurHero up by one skips the current hero. Example: validCount 5 and
        // iCurHero 2: 0 and 1 stay, 2 and 3 become 3 and 4, so the target is one of 0, 1, 3, 4.
        int randomHero = Random.Range(0, validCount - 1);
        if (randomHero >= iCurHero)
        {
            iAimHead = randomHero + 1;
        }
        else
        {
            iAimHead = randomHero;
        }

        ReplaceIndex();

        Init3DHero();

        strSprite[0] = "mingzi_01";
        strSprite[1] = "mingzi_06";
        strSprite[2] = "mingzi_05";
        strSprite[3] = "mingzi_02";
        strSprite[4] = "mingzi_03";
        strSprite[5] = "mingzi_04";
    }

    /// <summary>
    /// Creates one preview model per hero index from Prefabs/Hero/HeroN, with gravity, camera and
    /// collider off and rotation frozen so it stands still in the menu. Only index 0 starts in
    /// view; the rest are parked at posOutSight.
    /// </summary>
    private void Init3DHero()
    {
        string strModelname;
        for (int i = 0; i < playerManager.Length; i++)
        {
            strModelname = "Hero";
            strModelname += GodBLL.GetModelIndex(GetHeroByIndex(i)).ToString();
            GameObject originalPrefab = Resources.Load("Prefabs/Hero/" + strModelname) as GameObject;
            if (originalPrefab)
            {
                GameObject myPlayerObject = Instantiate(originalPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                myPlayerObject.transform.parent = objRoot_3DHero.transform;
                myPlayerObject.name = strModelname;
                myPlayerObject.transform.localScale = new Vector3(1f, 1f, 1f);

                myPlayerObject.GetComponent<Rigidbody>().useGravity = false;
                myPlayerObject.GetComponent<PlayerCamera>().enabled = false;
                myPlayerObject.GetComponent<CapsuleCollider>().enabled = false;
                myPlayerObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX |
                        RigidbodyConstraints.FreezeRotationY |
                        RigidbodyConstraints.FreezeRotationZ;
                playerManager[i] = myPlayerObject.GetComponent<PlayerManager>();
                playerManager[i].isLoadInGame = false;
                playerManager[i].fRunSpeed_Cur = 0;
                playerManager[i].ShowStart();
                playerManager[i].AnimatorIdle();

                if (i == 0)
                {
                    myPlayerObject.transform.localPosition = posCurHero;
                }
                else
                {
                    myPlayerObject.transform.localPosition = posOutSight;
                }
            }
        }
    }

    /// <summary>
    /// Shows the model of the hero in slot iHead: every model is moved out of sight, then that one
    /// is moved to posCurHero and its name sprite is set.
    /// </summary>
    private void ReplaceHero(int iHead)
    {
        if (arrIndex[iHead] >= playerManager.Length)
        {
            return;
        }

        foreach (PlayerManager player in playerManager)
        {
            player.transform.localPosition = posOutSight;
        }

        playerManager[arrIndex[iHead]].transform.localPosition = posCurHero;
        heroName.spriteName = strSprite[arrIndex[iHead]];
    }

    // Update is called once per frame
    void Update()
    {
        if (bFinish) return;

        // Both phases step on the same timer and differ only in what each step does.
        if (!bFinal)
        {
            fTimeAccumulate += Time.deltaTime;
            if (fTimeAccumulate > fInterval)
            {
                FinishOneStep();
            }
        }
        else
        {
            fTimeAccumulate += Time.deltaTime;
            if (fTimeAccumulate > fInterval)
            {
                FinishOneStep_Final();
            }
        }
    }

    /// <summary>
    /// One fast-phase step. The highlight moves to the next slot, where head arrIndex[iHead] now
    /// sits at that slot's original position. Every iChange steps the interval grows.
    /// </summary>
    private void FinishOneStep()
    {
        fTimeAccumulate = 0;
        iHead = (iHead + 1) % 6;
        objEffectSteping.transform.localPosition = arrHead[arrIndex[iHead]].transform.localPosition;
        ReplaceHero(iHead);
        iStepAccumulate += 1;

        if (iStepAccumulate == iChange)
        {
            ChangeInterval();
        }
    }

    /// <summary>
    /// Adds fIntervalAdding once for each step of the batch. Example: interval 0.1, adding 0.02 and
    /// iChange 5 add 0.1 per batch, giving 0.2, 0.3 and so on. Once the interval passes the limit
    /// it is clamped and the final phase starts.
    /// </summary>
    private void ChangeInterval()
    {
        iStepAccumulate = 0;
        fInterval += fIntervalAdding * iChange;
        if (fInterval > fLimitInterval)
        {
            fInterval = fLimitInterval;
            bFinal = true;
        }
    }

    /// <summary>
    /// Final-phase step at the fixed limit interval; it stops once the highlighted hero is the
    /// target.
    /// </summary>
    private void FinishOneStep_Final()
    {
        GameRootBLL.SetTimeScale(1);
        fTimeAccumulate = 0;
        iHead = (iHead + 1) % 6;
        objEffectSteping.transform.localPosition = arrHead[arrIndex[iHead]].transform.localPosition;
        ReplaceHero(iHead);

        // arrUnIndex[iAimHead] is the slot that holds the target, so this holds exactly when
        // arrIndex[iHead] == iAimHead.
        if (iHead == arrUnIndex[iAimHead])
        {
            objEffectFinal.SetActive(true);
            objEffectSteping.SetActive(false);
            objEffectFinal.transform.localPosition = arrHead[arrIndex[iHead]].transform.localPosition;
            bFinish = true;

            //闪烁效果很短之后，复活现场，处理英雄变身复活
            TimeCounter.AddTimeData(fTimeShinning, new TimeData.TimeOut(DoRevive), null, false);
        }
    }

    /// <summary>
    /// Timer callback; its list argument is not read.
    /// </summary>
    public void DoRevive(List<object> nothing)
    {
        GameRootBLL.SetTimeScale(1);
        ConstValue.isReviveState = true;
        PlayerManager.eReviveType = Enum_PlayerReviveType.ChangeRevive;

        //-保存数据
        SavePlayerState();

        // The lock-speed flag is read before PlayerRevive and the teach flag after it; both are
        // put back on the new player at the end.
        bool backSpeed = PlayerManager.ins.isLockSpeed;
        PlayerManager.ins.playerCount.PlayerRevive();
        bool backTeach = PlayerManager.ins.isTeachModel;

        //-毁掉原来的英雄
        GameObject.DestroyImmediate(PlayerManager.ins.gameObject);
        GameObject.DestroyImmediate(objRoot_3DHero);//3D英雄根节点操作
        // The code after LoadHero needs PlayerManager.ins set to the newly loaded hero.
        PlayerManager.ins = null;

        GameMainBLL.ins.isGameOver = false;
        // The aim is a hero index; it becomes a role type, then a model index for loading.
        GodBLL.roleTypeInGame = GetHeroByIndex(iAimHead);
        GameMainBLL.ins.LoadHero(GodBLL.GetModelIndex(GodBLL.roleTypeInGame));

        //-加载英雄数据
        LoadPlayerState();
        DestroyMenu();

        EffectManager.LoadEffect("Player_Revive", PlayerManager.ins.transform, Vector3.zero, Quaternion.identity);

        PlayerManager.ins.isTeachModel = backTeach;
        PlayerManager.ins.isLockSpeed = backSpeed;

        //-当逃脱复活后，路桩滑动会漂移。
        RoadManager.ins.ResumeAllDeleteCounter();
        TimeCounter.ResumeSomeCounter();
    }

    private void DestroyMenu()
    {
        Destroy(transform.parent.gameObject);
    }

    /// <summary>
    /// Maps the running role type to a hero index; HuiHuangDi and any other type give 0.
    /// </summary>
    private int GetCurHero()
    {
        int iCurHero = 0;
        switch (GodBLL.roleTypeInGame)
        {
            case RoleData.RoleType.HuoYanShen: iCurHero = 0; break;
            case RoleData.RoleType.GuangHuiShen: iCurHero = 1; break;
            case RoleData.RoleType.TuoShen:      iCurHero = 2; break;
            case RoleData.RoleType.ShuiShen:     iCurHero = 3; break;
            case RoleData.RoleType.TianShen:     iCurHero = 4; break;
        }
        return iCurHero;
    }
    /// <summary>
    /// Inverse of GetCurHero for 0..5; any other index gives HuoYanShen.
    /// </summary>
    private RoleData.RoleType GetHeroByIndex(int iIndex)
    {
        switch (iIndex)
        {
            case 0: return RoleData.RoleType.HuoYanShen;
            case 1: return RoleData.RoleType.GuangHuiShen;
            case 2: return RoleData.RoleType.TuoShen;
            case 3: return RoleData.RoleType.ShuiShen;
            case 4: return RoleData.RoleType.TianShen;
            case 5: return RoleData.RoleType.HuiHuangDi;
        }
        return RoleData.RoleType.HuoYanShen;
    }

    /// <summary>
    /// Builds a random rotation of 0..5 and its inverse. Example: iRandom 2 gives arrIndex
    /// 2,3,4,5,0,1 and arrUnIndex 4,5,0,1,2,3.
    /// </summary>
    private void RandomIndex()
    {
        int iRandom = Random.Range(0, 6);
        for (int i = 0; i < 6; i++)
        {
            arrIndex[i] = (i + iRandom) % 6;
        }

        for (int i = 0; i < 6; i++)
        {
            arrUnIndex[arrIndex[i]] = i;
        }
    }
    /// <summary>
    /// Moves head arrIndex[i] to where head i stood. The positions are copied first because the
    /// loop overwrites them.
    /// </summary>
    private void ReplaceIndex()
    {
        RandomIndex();
        Vector3[] arrPos = new Vector3[6];
        for (int i = 0; i < 6; i++)
        {
            arrPos[i] = arrHead[i].transform.localPosition;
        }
        UIGrid grid = transform.FindChild("Panel").FindChild("Head").GetComponent<UIGrid>();
        // The grid is removed before the heads move so it no longer lays them out.
        Destroy(grid);
        for (int i = 0; i < 6; i++)
        {
            arrHead[arrIndex[i]].transform.localPosition = arrPos[i];
        }
    }

    /// <summary>
    /// Must run while the old player still exists, before DoRevive destroys it.
    /// </summary>
    private void SavePlayerState()
    {
        playerState.playerPos = PlayerManager.ins.transform.localPosition;
        playerState.playerRotation = PlayerManager.ins.transform.localRotation;
        playerState.posRoleInMiddle = PlayerManager.ins.posRoleInMiddle;
        playerState.iSumDistance = PlayerManager.ins.attrSumStraightDis;
        playerState.fNormalSpeed = PlayerManager.ins.fNormalSpeed;
        playerState.iSpeedUpCounterIndex = PlayerManager.ins.iNormalSpeedUpKey;
        playerState.iSectionSumDis = PlayerManager.ins.attrSectionSumDis;
        playerState.iStageMaxSpeed = PlayerManager.ins.iStageMaxSpeed;
    }

    private void LoadPlayerState()
    {
        PlayerManager.ins.transform.localPosition = playerState.playerPos;
        PlayerManager.ins.transform.localRotation = playerState.playerRotation;
        PlayerManager.ins.posRoleInMiddle = playerState.posRoleInMiddle;
        PlayerManager.ins.attrSumStraightDis = playerState.iSumDistance;
        PlayerManager.ins.fNormalSpeed = playerState.fNormalSpeed;
        // The saved speed-up key is restored only if the new player has none (-1); otherwise the
        // new key is kept and an error is logged.
        if (PlayerManager.ins.iNormalSpeedUpKey == -1)
        {//说明已经无加速值了

            PlayerManager.ins.iNormalSpeedUpKey = playerState.iSpeedUpCounterIndex;
        }
        else
        {
            Debug.LogError("有可能多次启动SpeedUp函数");
        }
        PlayerManager.ins.attrSectionSumDis = playerState.iSectionSumDis;
        PlayerManager.ins.iStageMaxSpeed = playerState.iStageMaxSpeed;

        BasicBoss.Resume();
        PlayerManager.ins.AffordEquipArmor();
    }
}
