/*
 * Drives one boss encounter. ActiveBoss starts a camera show, and its end callback EndBossShow
 * sets up movement; fTime_ActiveAi seconds later, via Invoke, ActiveAI hands control to myAI.
 * While active, UpdateBossPosition eases the boss toward a target distance ahead of the player and
 * a lateral offset, and fires the one-shot OnVerticalArrive and OnHorizontalArrive callbacks when
 * it arrives. SufferHit interrupts the running skill and leads to BossHurt or BossDead; the
 * dead-camera callback then either recycles the boss (endless) or shows the win popup (story). In
 * endless mode a per-second countdown that only advances while the player runs ends in
 * ReadyForUltimate and the ultimate camera sequence, and the static ins and bPause are shared by
 * Pause, Resume, GetDisAim and AliveAndActive.
 */
using UnityEngine;
using System.Collections;
using dradevan.Tools;
using dradevan.Road;
using System.Collections.Generic;
using dradevan.Item;

/*
一个Boss预设，要完成以下
(1)挂上BasicBoss的脚本和BossAI的脚本
(2)BasicBoss中，bossObject设为空闲的boss形象
(3)BasicBoss中，bossEffects设为出现时附带的场景效果，比如水柱。初始设为不激活
(4)BasicBoss中，四个技能数组初始设为0
*/

public class BasicBoss : MonoBehaviour
{
    /************************************on************************************/
    static public BasicBoss ins = null;

    public int BossID = -1;
    [HideInInspector]
    public BossAnimator animatorManager;
    public float fBossMaxLife;
    [HideInInspector]
    public float fBossLife;
    /// <summary>
    /// Overwritten by InitialBossFighting for each fight. fDis_Z is the distance along the player's
    /// forward, and moveHorizon.fCurPos is the lateral offset, where positive means left (see
    /// GetBossRoad).
    /// </summary>
    public BossMoveData moveData;
    public BossAI myAI;
    [HideInInspector]
    public bool bActive;
    public float fMaxBossDis = 30;  //在无尽模式boss出现位置距离

    //相对整个场景部分的设定
    public delegate void ArriveDelegate();
    /// <summary>
    /// Assigned by callers for a single move. UpdateBossPosition invokes it on the frame fDis_Z
    /// steps onto its target, and SufferHit clears both callbacks, so a hit cancels any pending
    /// arrival action.
    /// </summary>
    public ArriveDelegate OnVerticalArrive;
    public ArriveDelegate OnHorizontalArrive;

    //camera
    protected BossCamera bossShow;
    protected BossCamera bossDead;
    protected BossCamera bossUltimate;

    //目前在放的技能分重要和非重要，这个用于记录，放的时候非空，结束时候赋值empty
    //注意，被抢断时候要用InterruptSkill()
    protected Enum_BossSkillType eCurSkillType = Enum_BossSkillType.typeSize;

    //即时Boss的模型、终端显示等表现
    //(1)bossObject为待机boss形象
    //(2)bossEffects为出现时附带的场景效果，比如水柱
    //(3)等等
    [HideInInspector]
    public GameObject bossObject;
    /// <summary>
    /// Hidden in Start and shown together with bossObject in BeginBossShow.
    /// </summary>
    public List<GameObject> bossEffects;  

    //四种技能存放数组
    public FarStrikeSkill[] fsSkills;
    public FarNormalSkill[] fnSkills;
    public MeleeStrikeSkill[] msSkills;
    public MeleeNormalSkill[] mnSkills;

    //正在放的技能
    protected int nSkillIndex;

    //flag
    protected bool bDead;

    //boss的进场时间
    public float fTime_ActiveAi = 3;

    //标记游戏进行到哪一步
    [HideInInspector]
    public static int g_nFrameCount = 0;

    //boss移动的特效
    public GameObject effectBossMove;

    /************************************无尽************************************/
    //主ui上显示的剩余时间目标值
    public int iPlayerSpeed = 15;              //角色在boss期间的固定移速
    /// <summary>
    /// Three consecutive countdown sections in seconds, first to last. Their sum (90 by default) is
    /// where the endless countdown starts, and GetTimeSection maps a remaining value back to a
    /// section.
    /// </summary>
    public int iTimeSection1 = 20;
    public int iTimeSection2 = 60;
    public int iTimeSection3 = 10;

    //实际控制boss于固定时间的动态数值
    private float fTimeAll;
    /// <summary>
    /// fTimePass accumulates running time since InitBoss_ForEndless; a new second is drawn whenever
    /// fTimePass + iTimeRemain exceeds fTimeAll.
    /// </summary>
    private float fTimePass;
    private int iTimeRemain;

    //(1)如果不是按固定时间杀死boss，那么slider会以流逝为0，bossAat.Time_是键值而不是一个固定的时间点
    //(2)boss出现后产生，boss大招结束后消失
    //(3)在这个过程中，如果玩家跑得很慢，那么slider的流逝也近乎于停滞
    //(4)没有到固定时间boss死亡，则boss的ai遇到特殊的位置进入最后的大招

    //boss状态
    [HideInInspector]
    public bool bIndestructible;          //无敌状态
    private bool bTimeOut;                //注意要区分两个时间，iTimeRemain是game boss剩余时间，bTimeOut是玩家动态控制的boss时间，在boss出现后的行动中随时到期
    [HideInInspector]
    public bool bShowInStory;             //剧情演示
    [HideInInspector]
    public bool bInterruptSkill;          //刷新技能播放命令的时候用，如果被中断技能则改这里强制刷新播放技能而不等ai返回命令

    //boss运动状态
    private Enum_PlayerCurrentRoad myAimRoad;

    /// <summary>
    /// Set by Pause and cleared by Resume, OnDestroy and OnDespawned. Resume does nothing unless
    /// this is set, so only a Resume that follows a Pause has an effect.
    /// </summary>
    private static bool bPause = false;

    /************************************方法************************************/
    protected void Start()
    {
        // Reads the static ins rather than this, so UniqueBoss must already have run on some boss
        // before this Start. Hiding the move effect here makes it start invisible.
        if (ins.effectBossMove != null)
        {
            ins.EffectBossMove(false);
        }
        foreach (var effect in bossEffects)
                effect.SetActive(false);

        //初始化3个boss自己的镜头
        BossCamera[] cs = transform.GetComponents<BossCamera>();
        // The show, dead and ultimate sequences dereference these fields, so the object needs
        // BossCamera components named exactly bossShow, bossDead and bossUltimate; any other name
        // is ignored.
        foreach (var camera in cs)
        {
            if (camera.cameraName == "bossShow")
                bossShow = camera;
            else if (camera.cameraName == "bossDead")
                bossDead = camera;
            else if (camera.cameraName == "bossUltimate")
                bossUltimate = camera;
        }

        //自己演示boss的情况直接开始
        if (bShowInStory == true)
        {
            // Story bosses appear straight away with the show animation; no camera sequence or AI
            // is started here.
            bossObject.SetActive(true);
            ChangeAnimator(Enum_BossAnimatorState.bossShow);
        }
    }

    void Update()
    {
    }

    public bool IsActive()
    {
        return bActive;
    }

    public void UniqueBoss()
    {
        // Registers this boss as the static instance that Start, Pause, Resume, GetDisAim and
        // AliveAndActive read.
        ins = this;
    }
    void OnDestroy()
    {
        // Clears the shared statics so a later boss sees neither a stale instance nor a leftover
        // pause; OnDespawned performs the same reset for a pooled despawn.
        ins = null;
        bPause = false;
        g_nFrameCount = 0;
    }
    void OnDespawned()
    {
        ins = null;
        bPause = false;
        g_nFrameCount = 0;
    }

    /// <summary>
    /// Picks uniformly among the group's skills whose nDifficulty equals the request exactly, then
    /// casts the pick only if it is off cooldown; a pick still cooling returns false without trying
    /// another. Example: difficulties [1,2,1] with nDifficulty 1 give candidates {0,2}, and
    /// Random.Range(0,2) returns 0 or 1, so index 0 or 2 is chosen.
    /// </summary>
    public virtual bool CastSkill(Enum_BossSkillType skillType, int nDifficulty)
    {
        //获取一组skill
        BossSkill[] skills = GetSkillsByType(skillType);
        if (skills.Length == 0)
            return false;

        //搜寻本组skill符合难度要求的有哪些技能
        ArrayList alSkillIndex = new ArrayList();
        for (int i = 0; i < skills.Length; ++i)
        {
            if (skills[i].nDifficulty == nDifficulty)
            {
                alSkillIndex.Add(i);
            }
        }

        if (alSkillIndex.Count == 0)            //没有技能符合boss的状态
            return false;

        //随机获取一个符合条件的技能 
        int nRand = UnityEngine.Random.Range(0, alSkillIndex.Count);
        int nIndex = (int)alSkillIndex[nRand];

        // On success eCurSkillType and nSkillIndex record the skill, and SkillEnd, HurtPoint,
        // InterruptSkill, Pause and Resume reach it through them later.
        if (skills[nIndex].IsInCoolDown() == false)
        {
            //现在boss身上更新为这个技能
            eCurSkillType = skillType;
            nSkillIndex = nIndex;
            //让它演出
            skills[nIndex].CastSkill();

            return true;
        }
        return false;
    }

    //改变当前boss的状态，播放相应的动画，攻击动画除外
    public virtual void ChangeAnimator(Enum_BossAnimatorState eState)
    {

    }

    //攻击状态是PlayerActionType.PrepareAttack1~3
    public virtual void ChangeAnimator_DoAttack(int iState)
    {

    }

    public int GetAnimatorState()
    {
        return animatorManager.GetAnimatorID();
    }

    //magicSwingDown_End的时候调用
    public virtual void BeijiEnd()
    {

    }

    //技能释放结束
    public void SkillEnd()
    {
        // Acts on the skill recorded by the last successful CastSkill. Before any cast,
        // eCurSkillType is typeSize, for which GetSkillsByType returns null.
        BossSkill[] skills = GetSkillsByType(eCurSkillType);
        skills[nSkillIndex].AttackEnd();
    }

    public void HurtPoint()
    {
        BossSkill[] skills = GetSkillsByType(eCurSkillType);
        skills[nSkillIndex].HurtPoint();
    }

    //animator调用，boss触发摇摄像机，地面沙粒飞向四周的动作
    public virtual void MeleeAttack(int iMelee)
    {
        MeleeAttackManager.DoAttack(iMelee);
    }

    //animator调用，台风boss破坏尸车
    public virtual void DestroyCars()
    {

    }

    //Boss进入上场状态
    public void ActiveBoss()
    {
        //防止多次进入boss激活流程
        if (bActive)
        {
            Debug.Log("!!!警告，两次进入Boss的激活");
            return;
        }

        //boss死亡时主角的死亡回调会进入下一轮boss的激活，所以要阻止
        if (bDead == true)
            return;

        //演出
        BeginBossShow();

        //非剧情部分就无法调用endboss的回掉，只能自己激活移动刷新，无尽模式专用
        if (ConstValue.isEndless == true)
        {
            PlayerManager.ins.playerView.EnterBossFighting();
        }
    }

    //演出开始，导播回调改镜头
    public virtual void BeginBossShow()
    {
        //切换镜头
        bossShow.cameraObject         = GameMainBLL.ins.bossCamera;
        // Borrows GameMainBLL's shared boss camera: it starts at the main camera's position
        // looking at the player's aim, then turns to the boss. EndBossShow runs when the sequence
        // finishes and deactivates and releases the camera again.
        bossShow.cameraObject.SetActive(true);
        bossShow.InitialPos(GameMainBLL.ins.mainCamera.transform.position, PlayerManager.ins.GetCameraAim());
        bossShow.InitialAim(transform.position, transform.rotation);
        bossShow.end                  = EndBossShow;
        bossShow.ActiveCamera();

        //boss模型显示
        bossObject.SetActive(true);
        foreach (var effect in bossEffects)
            effect.SetActive(true);

        //boss的演出动作
        ChangeAnimator(Enum_BossAnimatorState.bossShow);

        //充电时间暂时结束
        if (PlayerManager.ins.playerBuff.bCharging == true)
            PlayerManager.ins.EndCharging();

        //恢复演出
        Resume();

        //boss自身动作加上主角停住
        PlayerManager.ins.PauseGame_ForShow(Enum_PauseTypeForShow.BossShow);

        //boss名显示
        GameMainBLL.ins.uiRootBLL.LoadBossName(GetComponent<ItemNode>().enemyType);
    }

    //演出结束，适用于剧情演出和非剧情演出
    public virtual void EndBossShow()
    {
        //切换镜头
        bossShow.cameraObject.SetActive(false);
        bossShow.cameraObject         = null;
        bossShow.end                  = null;

        // Locks the player to iPlayerSpeed (15 by default) for the fight before the show pause is
        // lifted.
        PlayerManager.ins.SetNormalSpeedAndLock(iPlayerSpeed);
        //boss自身动作加上主角停住
        PlayerManager.ins.ResumeGame_ForShow(Enum_PauseTypeForShow.BossShow);

        //让boss真正的开始工作
        InitialBossFighting();
    }

    //boss死亡时切换镜头
    public void BeginBossDead()
    {
        // Uses the same camera borrowing as the show, with EndBossDead as the finish callback; the
        // player stays paused until that callback runs.
        bossDead.cameraObject         = GameMainBLL.ins.bossCamera;
        bossDead.cameraObject.SetActive(true);
        bossDead.InitialPos(GameMainBLL.ins.mainCamera.transform.position, PlayerManager.ins.GetCameraAim());
        bossDead.InitialAim(transform.position, transform.rotation);
        bossDead.end                  = EndBossDead;
        bossDead.ActiveCamera();

        //boss的演出动作
        ChangeAnimator(Enum_BossAnimatorState.dead);

        //boss自身动作加上主角停住
        PlayerManager.ins.PauseGame_ForShow(Enum_PauseTypeForShow.BossShow);
    }
    //演出结束，下一波插播
    public void EndBossDead()
    {
        //切换镜头
        bossDead.cameraObject.SetActive(false);
        bossDead.cameraObject         = null;
        bossDead.end                  = null;

        //进入无尽之后要完成的流程
        if (ConstValue.isEndless == true)
        {
            // Endless branch: reports the kill to RoadManager, unpauses, leaves fight mode and
            // zeroes the player's section distance. ResetBoss then refills life and shifts the
            // boss before its transform is returned to the item pool.
            RoadManager.ins.EndlessModelKillBoss();

            PlayerManager.ins.ResumeGame_ForShow(Enum_PauseTypeForShow.BossShow);

            //如果boss不动路障也要动
            bActive = false;
            PlayerManager.ins.playerView.QuitBossFighting();

            PlayerManager.ins.attrSectionSumDis = 0;
            ResetBoss();

            ObjectManager.Destroy(ItemManager.strPoolName, transform);
        }
        else
        {

            //剧情演出，主角自身恢复
            PlayerManager.ins.ResumeGame_ForShow(Enum_PauseTypeForShow.BossShow);

            //剧情boss，需要胜利弹窗进入下一关
            PlayerManager.ins.ShowWin(3);

            //剧情的话直接停吧
            bActive = false;

            //加载评论弹幕
            StartCoroutine(LoadTongGuanTanMu());
        }    
    }

    //boss进入大招之前，导播回调改镜头
    public void BeginBossUltimate()
    {
        // Cleared first because ReadyForUltimate set it to this method; left in place, the next
        // horizontal arrival would run the ultimate again.
        OnHorizontalArrive = null;

        //切换镜头
        bossUltimate.cameraObject = GameMainBLL.ins.bossCamera;
        bossUltimate.cameraObject.SetActive(true);
        bossUltimate.InitialPos(GameMainBLL.ins.mainCamera.transform.position, PlayerManager.ins.GetCameraAim());
        bossUltimate.InitialAim(transform.position, transform.rotation);
        bossUltimate.end = EndBossUltimate;
        bossUltimate.ActiveCamera();

        //boss的演出动作
        TimeCounter.AddTimeData(0.5f, PlayerManager.ins.ActionAfterDead_noWave, null, false);
        // Plays the ultimate clip directly on the Animator rather than through ChangeAnimator. The
        // call above it gives TimeCounter PlayerManager's ActionAfterDead_noWave with a 0.5 value.
        animatorManager.bossAnimator.Play("ultimate");

        //boss自身动作加上主角停住
        PlayerManager.ins.PauseGame_ForShow(Enum_PauseTypeForShow.BossShow);
    }
    //boss大招结束，消失，不会播报下一波的内容，选择性重新开放
    public void EndBossUltimate()
    {
        // When the ultimate camera finishes, the player is decomposed and killed, the camera is
        // released, myAI leaves its ultimate state and the boss returns to idle; the boss itself
        // stays alive and in place.
        PlayerManager.ins.DecomposeRole();

        PlayerManager.ins.DoDead();

        //切换镜头
        bossUltimate.cameraObject.SetActive(false);
        bossUltimate.cameraObject = null;
        bossUltimate.end = null;

        //退出Ultimate的ai
        myAI.EndUltimate();

        //boss自身动作加上主角停住
        PlayerManager.ins.ResumeGame_ForShow(Enum_PauseTypeForShow.BossShow);

        animatorManager.bossAnimator.Play("idle");
    }

    //Pool自动回收调用事件
    private void ResetBoss()
    {
        // Prepares the boss for reuse by clearing its flags, refilling life to fBossMaxLife and
        // updating the UI bar. It is then moved 1000 units along its own down axis, since
        // Translate works in local space by default.
        bActive = false;
        bDead = false;
        fBossLife = fBossMaxLife;
        GameMainBLL.ins.uiRootBLL.SetBossBlood(fBossLife, fBossMaxLife);

        //下一次dispawn才会但是为了有波过渡，就根据主角进入boss时候的位置直接传送
        transform.Translate(Vector3.up * -1000);
    }


    IEnumerator LoadTongGuanTanMu()
    {
        // Returning 1 waits one frame, after ShowWin has been called, before the effect is loaded
        // at GameMainBLL's local origin.
        yield return 1;
        var danMuName = "TanMu_TongGuan";
        var localPosition = Vector3.zero;
        EffectManager.LoadEffect(danMuName, GameMainBLL.ins.transform,
                                        localPosition, Quaternion.identity);
        yield return null;
    }

    //无尽模式专用，刷新BossMoveData
    public void InitialBossFighting()
    {
        //开打
        bActive = true;

        //无尽模式专用
        moveData.fMaxDistance = fMaxBossDis;          //最远触发boss距离
        moveData.fMidDistance = 15;                   //带有脱离cd
        // Starting from the current distance to the player's middle position, the boss moves at 5
        // units per second toward maxDis (fMaxBossDis, 30 by default) while its lateral offset
        // resets to center. ActiveAI is found by name through Invoke, so renaming that method
        // breaks the hand-off without a compile error.
        moveData.fDis_Z = (transform.position - PlayerManager.ins.posRoleInMiddle).magnitude;
        moveData.fSpeed_Z = 5;
        moveData.eDisStateAim = Enum_BossDisState.maxDis;
        moveData.vecHeroForward = PlayerManager.ins.transform.forward;
        moveData.moveHorizon.eMoveState = Enum_HorizonMoveState.NoMove;
        moveData.moveHorizon.fSpeedH = 10;
        moveData.moveHorizon.fMaxDis = PlayerManager.ins.moveHorizon.fMaxDis;
        moveData.moveHorizon.fCurPos = 0;
        moveData.moveHorizon.fCurAim = 0;

        //boss的演出动作
        ChangeAnimator(Enum_BossAnimatorState.idle);

        //无尽模式专用
        Invoke("ActiveAI", fTime_ActiveAi);
    }

    /// <summary>
    /// Ignored while indestructible (set by ReadyForUltimate) or once the player is dead. Any
    /// accepted hit clears both arrival callbacks and interrupts the running skill before damage is
    /// applied; life below 0.001 counts as death, so damage equal to the remaining life kills.
    /// </summary>
    public void SufferHit(float fDamage)
    {
        if (bIndestructible == true)
            return;
        if (PlayerManager.ins.dead == true)
        {
            return;
        }
        OnHorizontalArrive = null;
        OnVerticalArrive = null;

        //休止技能攻击
        InterruptSkill();

        fBossLife -= fDamage;

        if (fBossLife < 0.001)
            BossDead();
        else
            BossHurt();
    }

    //boss死亡
    public virtual void BossDead()
    {
        GameMainBLL.ins.StopFightBossCounter();
        GameMainBLL.ins.uiRootBLL.ShowHideBossBlood(false);

        //boss的演出动作
        ChangeAnimator(Enum_BossAnimatorState.dead);
        animatorManager.bossAnimator.Play("dead");

        //无尽计时器管理
        if (ConstValue.isEndless == true)
        {
            // Records the section of the current iTimeRemain, which runs one below the last drawn
            // value (e.g. drawn 46, stored 45, giving Second with default sections), then draws 0.
            GodBLL.curEndlessData.lstSectionKillBoss.Add(GetTimeSection(iTimeRemain));
            Draw_RemainTime(0);
        }

        if (ins.effectBossMove != null)
        {
            ins.EffectBossMove(false);
        }
        BeginBossDead();
        PlayerManager.ins.playerCount.KillEnemy(GetComponent<ItemNode>().enemyType);
        // Set after BeginBossDead. It blocks ActiveBoss and UpdateBossPosition, and the AI is
        // switched off so it issues no further commands.
        bDead = true;

        //alice闪现逃跑，不要回归触发脚本
        myAI.SetActive(false);
    }
    public virtual void BossHurt()
    {
        //boss的演出动作
        ChangeAnimator(Enum_BossAnimatorState.attacked);
        animatorManager.bossAnimator.Play("attacked");

        GameMainBLL.ins.uiRootBLL.SetBossBlood(fBossLife, fBossMaxLife);
    }

    public virtual void LoadEffect_chuchang()
    {

    }

    public virtual void LoadBossSound(int iSound)
    {
        // The int from the animator event is cast straight to Enum_SoundEffect, so event values
        // map to sounds by number.
        SoundManager.PlayerSoundEffect((Enum_SoundEffect)iSound);
    }

    //充电或者boss进场，让技能被抢断
    public void InterruptSkill()
    {
        // The flag is raised even when no skill is running; the recorded skill is only touched
        // while the AI is active and not idle.
        bInterruptSkill = true;

        if (myAI.IsActive() == true && myAI.bIdle == false)
        {
            BossSkill[] skills = GetSkillsByType(eCurSkillType);
            skills[nSkillIndex].InterruptSkill();
        }
    }

    //Get系列
    public BossSkill[] GetSkillsByType(Enum_BossSkillType skillType)
    {
        //区分有更好看的写法但是稳定性不行

        //搜寻正确的技能队列
        switch (skillType)
        {
            // Any other type, including the initial typeSize, logs a message and returns null.
            case Enum_BossSkillType.farSkill_mayStrike:
                return fsSkills;
            case Enum_BossSkillType.farSkill_normal:
                return fnSkills;
            case Enum_BossSkillType.meleeSkill_mayStrike:
                return msSkills;
            case Enum_BossSkillType.meleeSkill_normal:
                return mnSkills;
            default:
                Debug.Log("不存在的boss技能类型分类");
                return null;
        }
    }
    /// <summary>
    /// Static counterpart of the private GetDisAim that reads the registered instance's moveData;
    /// fightDis and any unknown state both map to 0.
    /// </summary>
    public static float GetDisAim(Enum_BossDisState disState)
    {
        switch (disState)
        {
            case Enum_BossDisState.maxDis:
                return ins.moveData.fMaxDistance;
            case Enum_BossDisState.midDis:
                return ins.moveData.fMidDistance;
            case Enum_BossDisState.fightDis:
                return 0;
            default:
                return 0;
        }
    }
    public bool InDisState(Enum_BossDisState disState)
    {
        float fAim = GetDisAim(disState);
        // True only within 0.001 of the target, e.g. target 30 with fDis_Z 29.9995.
        if (fAim > moveData.fDis_Z + 0.001) return false;
        else if (fAim < moveData.fDis_Z - 0.001) return false;
        return true;
    }

    public void Refresh_myAimRoad(Enum_BossHorizonState roadState)
    {
        // leftPlayer and rightPlayer take the player's lane and step the enum value down or up by
        // one, unless it is already Left or Right. midRoad, leftRoad and rightRoad ignore the
        // player.
        Enum_PlayerCurrentRoad nPlayerRoad = PlayerManager.ins.playerCurrentRoad;

        switch (roadState)
        {
            case Enum_BossHorizonState.followPlayer:
                myAimRoad = nPlayerRoad;
                break;
            case Enum_BossHorizonState.leftPlayer:
                myAimRoad = nPlayerRoad;
                if (myAimRoad != Enum_PlayerCurrentRoad.Left)
                    myAimRoad -= 1;
                break;
            case Enum_BossHorizonState.rightPlayer:
                myAimRoad = nPlayerRoad;
                if (myAimRoad != Enum_PlayerCurrentRoad.Right)
                    myAimRoad += 1;
                break;
            case Enum_BossHorizonState.midRoad:
                myAimRoad = Enum_PlayerCurrentRoad.Middle;
                break;
            case Enum_BossHorizonState.leftRoad:
                myAimRoad = Enum_PlayerCurrentRoad.Left;
                break;
            case Enum_BossHorizonState.rightRoad:
                myAimRoad = Enum_PlayerCurrentRoad.Right;
                break;
            default:
                Debug.Log("XX_XX");
                return;
        }
    }
    public bool InRoadState()
    {
        // True only while stopped. Any positive offset counts as Left and any negative offset as
        // Right, so a boss partway to a side lane already matches it.
        if (moveData.moveHorizon.eMoveState != Enum_HorizonMoveState.NoMove) return false;
        if(Mathf.Abs(moveData.moveHorizon.fCurPos) < 0.001 && myAimRoad == Enum_PlayerCurrentRoad.Middle) return true;
        if (moveData.moveHorizon.fCurPos > 0 && myAimRoad == Enum_PlayerCurrentRoad.Left) return true;
        if (moveData.moveHorizon.fCurPos < 0 && myAimRoad == Enum_PlayerCurrentRoad.Right) return true;
        return false;
    }

    public void HorizonMove_myAimRoad(float fMoveSpeed)
    {
        moveData.moveHorizon.fSpeedH = fMoveSpeed;
        switch (myAimRoad)
        {
            case Enum_PlayerCurrentRoad.Left:
                // Left targets +fMaxDis and Right targets -fMaxDis, matching the sign rule in
                // GetBossRoad.
                moveData.moveHorizon.fCurAim = moveData.moveHorizon.fMaxDis;
                moveData.moveHorizon.eMoveState = Enum_HorizonMoveState.LeftMoving;
                break;
            case Enum_PlayerCurrentRoad.Middle:
                // For Middle the direction depends on the sign: a negative offset moves left
                // (fCurPos rising) toward 0, and anything else moves right. At exactly 0 the first
                // step goes below 0, is clamped back to 0 and fires OnHorizontalArrive.
                moveData.moveHorizon.fCurAim = 0;
                if(moveData.moveHorizon.fCurPos < 0)
                    moveData.moveHorizon.eMoveState = Enum_HorizonMoveState.LeftMoving;
                else
                    moveData.moveHorizon.eMoveState = Enum_HorizonMoveState.RightMoving;
                break;
            case Enum_PlayerCurrentRoad.Right:
                moveData.moveHorizon.fCurAim = -moveData.moveHorizon.fMaxDis;
                moveData.moveHorizon.eMoveState = Enum_HorizonMoveState.RightMoving;
                break;
            default:
                Debug.Log("X_X_X_");
                break;
        }
    }
    /// <summary>
    /// Only sets speed and target; UpdateBossPosition does the stepping.
    /// </summary>
    public void VerticalMove(float fMoveSpeed, Enum_BossDisState eDisState)
    {
        moveData.fSpeed_Z = fMoveSpeed;
        moveData.eDisStateAim = eDisState;
    }

    /// <summary>
    /// Pauses the registered instance's animator and, while the AI is active and not idle, the
    /// recorded skill; returns without effect when no boss or animator exists.
    /// </summary>
    public static void Pause()
    {
        if (ins == null || ins.animatorManager == null)
        {
            return;
        }
        bPause = true;
        ins.animatorManager.Pause();

        if (ins.myAI.IsActive() == true && ins.myAI.bIdle == false)
        {
            BossSkill[] skills = ins.GetSkillsByType(ins.eCurSkillType);
            skills[ins.nSkillIndex].PauseSkill();
        }
    }
    public static void Resume()
    {
        // Returns unless a Pause is outstanding, so extra Resume calls, such as the one in
        // BeginBossShow, change nothing.
        if (ins == null || ins.animatorManager == null ||  bPause == false)
        {
            return;
        }
        bPause = false;
        ins.animatorManager.Resume();

        if (ins.myAI.IsActive() == true && ins.myAI.bIdle == false)
        {
            BossSkill[] skills = ins.GetSkillsByType(ins.eCurSkillType);
            skills[ins.nSkillIndex].ResumeSkill();
        }
    }
    /// <summary>
    /// True only for a registered instance that has an animator, is active and is not dead.
    /// </summary>
    public static bool AliveAndActive()
    {
        if (ins == null || ins.animatorManager == null || ins.bDead == true ||
            ins.bActive == false)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Update here is empty, so this only runs when something calls it each frame.
    /// </summary>
    protected void UpdateBossPosition()
    {
        if (bDead == true)
            return;

        //计时器
        if (ConstValue.isEndless == true && bActive == true && myAI.IsActive() == true)
        {
            UpdateBossTimer();
        }

        //距离
        float fAim = GetDisAim();
        // Steps fDis_Z toward the target at fSpeed_Z per second, and arrival is reported only on
        // the frame a step passes the target and is clamped. Example: 29.95 with speed 5 and
        // deltaTime 0.02 reaches 30.05, is clamped to 30 and fires OnVerticalArrive; a value
        // already within 0.001 of the target fires nothing.
        if (fAim > moveData.fDis_Z + 0.001)
        {
            moveData.fDis_Z += moveData.fSpeed_Z * Time.deltaTime;
            if (moveData.fDis_Z > fAim)
            {
                moveData.fDis_Z = fAim;
                if (OnVerticalArrive != null)
                {
                    OnVerticalArrive();
                }
            }
        }
        else if (fAim < moveData.fDis_Z - 0.001)
        {
            moveData.fDis_Z -= moveData.fSpeed_Z * Time.deltaTime;
            if (moveData.fDis_Z < fAim)
            {
                moveData.fDis_Z = fAim;
                if (OnVerticalArrive != null)
                {
                    OnVerticalArrive();
                }
            }
        }
        // Recomputed from the player's middle position every frame, so the boss keeps its distance
        // ahead as the player advances.
        moveData.posBossInMiddle = PlayerManager.ins.posRoleInMiddle + moveData.fDis_Z * moveData.vecHeroForward;

        //横向
        if (moveData.moveHorizon.eMoveState == Enum_HorizonMoveState.LeftMoving)
        {
            // LeftMoving raises fCurPos and RightMoving lowers it. The state is set to NoMove
            // after the callback returns, so a move started inside the callback is replaced by
            // NoMove.
            moveData.moveHorizon.fCurPos += moveData.moveHorizon.fSpeedH * Time.smoothDeltaTime;
            if (moveData.moveHorizon.fCurPos > moveData.moveHorizon.fCurAim)
            {
                moveData.moveHorizon.fCurPos = moveData.moveHorizon.fCurAim;
                if (OnHorizontalArrive != null)
                {
                    OnHorizontalArrive();
                }
                moveData.moveHorizon.eMoveState = Enum_HorizonMoveState.NoMove;
            }
        }
        else if (moveData.moveHorizon.eMoveState == Enum_HorizonMoveState.RightMoving)
        {
            moveData.moveHorizon.fCurPos -= moveData.moveHorizon.fSpeedH * Time.smoothDeltaTime;
            if (moveData.moveHorizon.fCurPos < moveData.moveHorizon.fCurAim)
            {
                moveData.moveHorizon.fCurPos = moveData.moveHorizon.fCurAim;
                if (OnHorizontalArrive != null)
                {
                    OnHorizontalArrive();
                }
                moveData.moveHorizon.eMoveState = Enum_HorizonMoveState.NoMove;
            }
        }

        //高度
        if (moveData.fDis_Z <= 7)
            moveData.posBossInMiddle.y = 0;
        else
            moveData.posBossInMiddle.y = (moveData.fDis_Z - 7) * 0.01f;

        //作用
        transform.position = moveData.posBossInMiddle;
        // Height first rises 0.01 per unit beyond 7 (fDis_Z 30 gives y 0.23). The lateral offset
        // is then applied along the boss's local left, so positive fCurPos places it left of the
        // track.
        transform.Translate(Vector3.left * moveData.moveHorizon.fCurPos);
    }
    private float GetDisAim()
    {
        switch (moveData.eDisStateAim)
        {
            case Enum_BossDisState.maxDis:
                return moveData.fMaxDistance;
            case Enum_BossDisState.midDis:
                return moveData.fMidDistance;
            case Enum_BossDisState.fightDis:
                return 0;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Classifies the offset by sign, with a 0.001 dead zone around center.
    /// </summary>
    public Enum_PlayerCurrentRoad GetBossRoad()
    {
        if (Mathf.Abs(moveData.moveHorizon.fCurPos) < 0.001)
        {
            return Enum_PlayerCurrentRoad.Middle;
        }
        else if (moveData.moveHorizon.fCurPos > 0)
        {
            return Enum_PlayerCurrentRoad.Left;
        }
        else
        {
            return Enum_PlayerCurrentRoad.Right;
        }
    }

    //进入战斗位置开始战斗   
    public void ActiveAI()
    {
        // Runs fTime_ActiveAi seconds after InitialBossFighting: the fight counter and blood bar
        // start, the endless state is reset, then the AI takes over.
        GameMainBLL.ins.StartFightBossCounter();
        GameMainBLL.ins.uiRootBLL.ShowHideBossBlood(true);
        if (ConstValue.isEndless == true)
        {
            InitBoss_ForEndless();
        }
        myAI.SetActive(true);
    }

    //进入战斗模式时候的boss状态初始化
    public void InitBoss_ForEndless()
    {
        bIndestructible = false;
        bTimeOut = false;
        iTimeRemain = iTimeSection1 + iTimeSection2 + iTimeSection3;
        fTimeAll = iTimeRemain;
        fTimePass = 0;
        Draw_RemainTime(iTimeRemain);

        // With default sections the countdown starts at 20+60+10 = 90; 90 is drawn at once and
        // iTimeRemain drops to 89, so the next draw waits until fTimePass exceeds 1.
        iTimeRemain -= 1;
    }

    //UpdateBossTimer      bTimeOut的流逝，在无伤害或者其他意外的情况下
    private void UpdateBossTimer()
    {
        // Time only accrues while the player is alive and moving, so standing still freezes the
        // countdown.
        if (PlayerManager.ins.dead == true || bTimeOut == true)
            return;
        if (PlayerManager.ins.fRunSpeed_Cur <= 0.00001)
            return;

        fTimePass += Time.deltaTime;
        // Draws at most one new second per frame: with fTimeAll 90 and iTimeRemain 89, fTimePass
        // passing 1 draws 89 and moves to 88. When iTimeRemain is 0 and fTimePass passes 90, 0 is
        // drawn, bTimeOut stops further updates and the AI is told to prepare the ultimate.
        if (fTimePass + iTimeRemain > fTimeAll)
        {
            if (iTimeRemain > 0)
            {
                Draw_RemainTime(iTimeRemain);
                iTimeRemain--;
            }
            else
            {
                Draw_RemainTime(iTimeRemain);
                bTimeOut = true;

                //进入最后的大招
                myAI.ReadyForUltimate();
            }
        }
    }

    /// <summary>
    /// Shows or hides the effect by switching the child particle system's start color between
    /// opaque and fully transparent white, leaving the object active.
    /// </summary>
    public void EffectBossMove(bool bShow)
    {
        if (effectBossMove != null)
        {
            if (bShow == true)
            {
                effectBossMove.transform.FindChild("Particle System").GetComponent<ParticleSystem>().startColor = Color.white;
            }
            else
            {
                effectBossMove.transform.FindChild("Particle System").GetComponent<ParticleSystem>().startColor = new Color(1, 1, 1, 0);
            }
        }
    }

    private void Draw_RemainTime(int iTimeRemain__)
    {
        // Skipped when GameMainBLL or its UI root is missing.
        if (GameMainBLL.ins != null && GameMainBLL.ins.uiRootBLL != null)
        {
            GameMainBLL.ins.uiRootBLL.BossTimeRemain_delegate(iTimeRemain__, GetTimeSection(iTimeRemain__));
        }
    }

    /// <summary>
    /// Counts from the end: with defaults, 0–10 is Third, 11–70 is Second and above 70 is First.
    /// </summary>
    private Enum_BossTimeSection GetTimeSection(int iTimeRemain__)
    {
        if (iTimeRemain__ <= iTimeSection3)
        {
            return Enum_BossTimeSection.Third;
        }
        else if (iTimeRemain__ <= iTimeSection3 + iTimeSection2)
        {
            return Enum_BossTimeSection.Second;
        }
        else
        {
            return Enum_BossTimeSection.First;
        }
    }

    //进入大招的时候
    public virtual void LoadEffect_Ultimate()
    {

    }

    //进入大招的时候
    public virtual void LoadText_Ultimate()
    {

    }

    public void ReadyForUltimate()
    {
        //进入大招后无敌
        bIndestructible = true;

        // Makes the boss invulnerable, sends it to the middle lane at speed 10 and queues
        // BeginBossUltimate as the horizontal arrival callback, which clears itself when it runs.
        Refresh_myAimRoad(Enum_BossHorizonState.midRoad);
        OnHorizontalArrive = BeginBossUltimate;
        HorizonMove_myAimRoad(10);
    }
}
