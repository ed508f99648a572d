/*
 * Drives the runner character in a Unity scene. Each Update reads input, watches vertical
 * velocity, runs at most one queued command, moves the character along the road and across three
 * lanes, and scales it during the grow effect. Swipe commands go through per-state tables. A table
 * either acts at once, changes lane without changing the animation, drops the command, or parks it
 * in a one-slot save. Landing, lane-end, slide-end and attack-end handlers later replay that save
 * through the command queue. Energy fills toward equipping the armor and drains on a
 * self-rescheduling timer, while anger refills toward the skill. Buffs, speed steps and equip
 * delays run on TimeCounter timers whose keys use -1 for none, and collisions with item triggers
 * feed hurt, bounce, pickup, buff and scripted-event handling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using dradevan.Item;
using dradevan.Road;
using dradevan.Tools;

public class PlayerManager : MonoBehaviour
{
    /// <summary>
    /// Run speed of the speedUp state; ChangePlayerSpeedType doubles it when
    /// GodBLL.ins.isDoubleSpeed is set, so 32 becomes 64.
    /// </summary>
    private const float fSpeedAfterSpeedUp = 32f;
    /// <summary>
    /// Singleton handle. Start assigns it only when isLoadInGame is true, and OnDestroy clears it.
    /// The static SpeedUp bridge and several buff and show methods reach the instance through it.
    /// </summary>
    public static PlayerManager ins = null;
    /// <summary>
    /// Speed that falls each frame in the speedDowning state. PowerUpEndGradually seeds it with
    /// fPowerSpeed, and UpdateRoleSpeed copies it into fRunSpeed_Cur.
    /// </summary>
    private float fGraduallySpeed;
    /// <summary>
    /// Lane speed of the normal state. A fresh run starts it at fBaseSpeed, and SpeedUp steps raise
    /// it up to iStageMaxSpeed. SetNormalSpeed_ByRoad and SetNormalSpeedAndLock can also set it.
    /// </summary>
    [HideInInspector]
    public float fNormalSpeed;
    /// <summary>
    /// Speed that UpdateRolePosition advances by each frame. ChangePlayerSpeedType sets it per
    /// state; SpeedUp and SetNormalSpeed_ByRoad refresh it only while the state is normal.
    /// </summary>
    [HideInInspector]
    public float fRunSpeed_Cur = 4f;
    /// <summary>
    /// Starts at the enum's default value. ChangePlayerSpeedType ignores a request for the state
    /// already held, so a changed target speed takes effect only by passing through another state.
    /// </summary>
    private Enum_PlayerSpeedState eSpeedState;
    /// <summary>
    /// Speed of the powerUp state, and the value the gradual slowdown after it starts from.
    /// </summary>
    private float fPowerSpeed = 32f;
    /// <summary>
    /// Reference speed for fSpeedRatio, which is fNormalSpeed / fBaseSpeed. It is also the normal
    /// speed a fresh run starts with.
    /// </summary>
    public float fBaseSpeed = 15f;
    public float fRunSpeed_Huanjing = 10f;
    /// <summary>
    /// Selects where the fJumpDownForce push happens. When true, UpdateVerticalWatcher applies it
    /// at the apex; when false, JumpEnd applies it. bAddGravityAtHighPt splits the heavier falling
    /// gravity between the same two places.
    /// </summary>
    public bool bForceAtHighPt;
    public Animator playerAnimator;
    /// <summary>
    /// Mirrors the Animator integer parameter iAnimatorState: code sets this field, then writes it
    /// to the Animator. Many handlers branch on this field rather than on eMoveState.
    /// </summary>
    private Enum_PlayerAnimatorState eAnimatorState = Enum_PlayerAnimatorState.sprint_qing;
    public RoadNode currentRoadNode;
    /// <summary>
    /// Length of a slide in seconds. CommandDown schedules CrouchEnd after this delay and keeps the
    /// timer in iCrouchKey so that a jump can cancel it.
    /// </summary>
    public float fCrouchTime = 0.65f;
    public float fJumpForce = 300f;
    public float fJumpDownForce = 50f;
    /// <summary>
    /// Multiplier on base gravity while falling. It is applied on the way down and dropped back to
    /// 1x on landing, at the start of a jump, and in IncompleteReset.
    /// </summary>
    public float fGravityRate = 2f;
    public bool bAddGravityAtHighPt = true;
    /// <summary>
    /// Backward force that DoDead applies once along -forward.
    /// </summary>
    public float fBackForceDieing = 1500f;
    /// <summary>
    /// iMaxHeart is overwritten from armor weapon data by SetPlayerMaxHeart in Start and DoRevive,
    /// and iHeart is then refilled to it. The inspector value stands only when isLoadInGame is
    /// false.
    /// </summary>
    public int iMaxHeart = 3;
    public int iHeart = 3;
    /// <summary>
    /// Amount ShortTheCapsule lowers the collider centre by; the height shrinks by twice this. With
    /// 0.7 the centre y becomes 0.96 - 0.7 = 0.26 and the height 1.8 - 1.4 = 0.4.
    /// </summary>
    public float fDownCenter = 0.7f;
    /// <summary>
    /// Multiplies fJumpForce once in Start and multiplies every gravity assignment in this class. A
    /// rate of 2 therefore doubles both the launch force and the gravity.
    /// </summary>
    public float fJumpHeightRate = 1f;
    /// <summary>
    /// Gravity before fJumpHeightRate and fGravityRate apply. Physics.gravity is global, so every
    /// write built from this affects every rigidbody in the scene.
    /// </summary>
    public Vector3 baseGravity = new Vector3(0f, -20f, 0f);
    /// <summary>
    /// Last name passed to PlayAnimation; that method only records it and does not drive the
    /// Animator.
    /// </summary>
    public Enum_PlayerAnimationName currentAnim = Enum_PlayerAnimationName.None;
    /// <summary>
    /// Created and started in Start, and updated at the top of every in-game Update. SetPlayerInput
    /// forwards its enable flag here.
    /// </summary>
    private PlayerInput playerInput;
    public bool isLoadInGame = true;
    /// <summary>
    /// High-level movement state that the command tables switch on. Landing, lane-end and slide-end
    /// handlers bring it back to sprint.
    /// </summary>
    private Enum_PlayerMoveState eMoveState = Enum_PlayerMoveState.sprint;
    /// <summary>
    /// Set from the first swing of a combo until AttackEnd, CrouchEnd or an armor model change
    /// clears it. While it is set, the Command* dispatchers route to the *_Attacking tables.
    /// </summary>
    private bool bAttack; 
    /// <summary>
    /// Current swing in the attack1 to attack4 cycle that ContinueAttack advances.
    /// </summary>
    private Enum_AttackState eAttackState = Enum_AttackState.None;
    public int iPixel_Click = 3;
    public float fTime_MinMove = 0.08f;
    /// <summary>
    /// Value written to the Animator's iLegOnlyLayerState. The *_Attacking tables set it for lane
    /// moves and jumps during an attack, and the landing and lane-end handlers set it back to idle.
    /// </summary>
    private Enum_LegOnlyLayerState eLegState;
    /// <summary>
    /// Current lane. DoLeftMove decrements the enum and DoRightMove increments it, so the code
    /// relies on the order Left, Middle, Right. CanLeftMove and CanRightMove keep it from stepping
    /// past either end.
    /// </summary>
    public Enum_PlayerCurrentRoad playerCurrentRoad = Enum_PlayerCurrentRoad.Middle;
    /// <summary>
    /// Arc-turn state. Turn fills it, and UpdateRolePosition consumes it frame by frame until
    /// bTurning goes false.
    /// </summary>
    private TurnData turnData;
    /// <summary>
    /// Position of the character on the middle lane's line. Each frame the transform is set to it
    /// and then shifted sideways by moveHorizon.fCurPos, so the lane offset is never folded back
    /// into it.
    /// </summary>
    public Vector3 posRoleInMiddle;
    /// <summary>
    /// Sideways lane motion. fCurPos is the offset to the left of the middle line: +fMaxDis for the
    /// left lane, 0 for the middle and -fMaxDis for the right lane. It slides toward fCurAim at
    /// fSpeedH per second.
    /// </summary>
    public HorizonMoveData moveHorizon;
    public float fSpeedH = 10f;
    /// <summary>
    /// Run distance. In endless mode it grows only while no boss is active, and attrSumStraightDis
    /// exposes it truncated to an int.
    /// </summary>
    private float fSumStraightDis;
    /// <summary>
    /// Endless-only distance counter kept beside fSumStraightDis and exposed as attrSectionSumDis.
    /// </summary>
    private float fSectionSumEndless;
    /// <summary>
    /// Lets OnEnable skip the enable that Unity runs before Start. Only later re-enables can play
    /// the hero show animation.
    /// </summary>
    private bool bStartFirst = true;
    /// <summary>
    /// Death flag. Position updates, saved-command replay and most landing handlers do nothing
    /// while it is set.
    /// </summary>
    private bool bDead;
    /// <summary>
    /// Where the character died; DoRevive moves it back here.
    /// </summary>
    private Vector3 posDead;
    /// <summary>
    /// Ground contact as of the last collision event: OnCollisionEnter sets it and OnCollisionExit
    /// clears it. Any contact counts, not only the floor.
    /// </summary>
    private bool bOnSurface = true;
    /// <summary>
    /// One-slot store for a swipe that arrived in the middle of a move. The first swipe wins until
    /// the slot is replayed or cleared. Landing, lane-end and slide-end handlers replay it through
    /// DoSavedAnimator_moveEnd.
    /// </summary>
    private SwipeDir eSavedAnimatorCommond_moveEnd = SwipeDir.None;
    /// <summary>
    /// Matching one-slot store that AttackEnd consumes. Besides the four directions it can hold
    /// Attack, which chains the next swing.
    /// </summary>
    private SwipeDir eSavedAnimatorCommond_attackEnd = SwipeDir.None;
    /// <summary>
    /// Standing collider. ShortTheCapsule and LongTheCapsule reshape it, and the grow effect
    /// disables it in favour of boxLarger.
    /// </summary>
    private CapsuleCollider playerCollider;
    /// <summary>
    /// Blade objects found by tag in InitialGuadian. Entries not under this character are set to
    /// null and skipped, so the arrays keep their full length.
    /// </summary>
    private GameObject[] bladeInHand;
    private GameObject[] bladeOnBack;
    [HideInInspector]
    public GameObject[] locatePt;
    private GameObject[] bladeCombine;
    /// <summary>
    /// Vertical motion class from the previous frame. It is compared with the current frame to
    /// detect the apex of a jump and the moment motion stops.
    /// </summary>
    private Enum_VerticalMoveState eLastVMove = Enum_VerticalMoveState.noMove;
    /// <summary>
    /// Seconds the vertical speed must stay near zero before the camera is told to follow the new
    /// height.
    /// </summary>
    public float fVWatchContinous = 0.2f; 
    /// <summary>
    /// Time.time when vertical motion last came to rest; -1 until that first happens.
    /// </summary>
    private float fTime_noVmove = -1f;
    private MiniTimer crouchTimer;
    /// <summary>
    /// Tracks enemies in attack range and carries out hits. Created in Start and reset by
    /// IncompleteReset.
    /// </summary>
    private AttackManager attackManager;
    public float fAttackTimeScale = 0.05f;
    public float fAttackTime_Slowing = 0.1f;
    private PlayerCamera playerCamera;
    [HideInInspector]
    public PlayerView playerView;
    /// <summary>
    /// Energy, stored as a float despite the i prefix and kept between 0 and iMaxEnergy. Reaching
    /// the cap while unarmored starts EquipArmor; running empty while armored starts UnEquipArmor.
    /// </summary>
    private float iEnergy;
    /// <summary>
    /// True while the zhongjia model is shown. Energy drain, anger gain, attack triggers and blade
    /// poses all depend on it.
    /// </summary>
    private bool bArmor;
    /// <summary>
    /// True while an equip or unequip delay is pending. It blocks AddEnergy from starting a second
    /// EquipArmor and blocks a second UnEquipArmor.
    /// </summary>
    private bool bArmoring;
    /// <summary>
    /// Delay from EquipArmor to ChangeModel_New. Throughout it, bImmunity_tmp keeps the character
    /// unhurt.
    /// </summary>
    public float fCloseDoorDelay = 2f;
    public float fOpenDoorDelay = 3.5f;
    /// <summary>
    /// Delay from UnEquipArmor to EndAndChangeModel_qing; ClickNengliangOK can cancel it.
    /// </summary>
    public float fUnequipDelay = 2f;
    /// <summary>
    /// Receives counts of actions, kills, items, deaths and clear statistics.
    /// </summary>
    public PlayerCount playerCount;
    /// <summary>
    /// Start assigns it with default(PlayerBuff), so it is a value type. Its flags are changed in
    /// place on this field.
    /// </summary>
    public PlayerBuff playerBuff;
    /// <summary>
    /// Copied from the last hurting trigger. When true, ResetPlayerPos_H revives the character in
    /// the left lane instead of the middle.
    /// </summary>
    public bool isChangeRoadAfterRevive;
    /// <summary>
    /// Set by ShowWin and by the CameraStop trigger. It counts as immunity and blocks DoDead,
    /// UnEquipArmor, UseSkill and further speed steps.
    /// </summary>
    private bool isWin;
    public SkillCameraData scData;
    /// <summary>
    /// When true, Start begins the run already armored through StartWithArmor.
    /// </summary>
    public bool bForeverArmor = true;
    /// <summary>
    /// TimeCounter keys use -1 for no pending timer. Callbacks such as ChangeModel_New,
    /// EndAndChangeModel_qing and RestoreSpeed reset their own key when they fire.
    /// </summary>
    private int iKeyEquip = -1;
    private int iKeyUnEquip = -1;
    private int iCrouchKey = -1;
    /// <summary>
    /// Last value that SetPlayerInput actually applied. While it is false outside teach mode,
    /// CommandUpdate throws the whole queue away.
    /// </summary>
    private bool bAllowInput = true;
    [HideInInspector]
    public int iCiTieKey = -1;
    [HideInInspector]
    public int iSpeedUpKey = -1;
    [HideInInspector]
    public int iWuDiKey = -1;
    [HideInInspector]
    private int iWuDiFirstEffectKey = -1;
    [HideInInspector]
    public int iDoubleEnergyKey = -1;
    [HideInInspector]
    public int iPowerUpKey = -1;
    private int iReduceEnergyKey = -1;
    private int iKeyAutoAddAnger = -1;
    /// <summary>
    /// Period of the self-rescheduling ReduceEnergy timer that runs while armored.
    /// </summary>
    private float fSubEnergyDeltaTime = 0.5f;
    /// <summary>
    /// Energy drained per ReduceEnergy tick before the hero keep bonus is subtracted. At 1 per 0.5
    /// s and a cap of 120, full energy lasts 60 s.
    /// </summary>
    private float iSubEnergyNum = 1f;
    /// <summary>
    /// Energy cap. Reaching it exactly through AddEnergy while unarmored starts EquipArmor.
    /// </summary>
    [HideInInspector]
    public float iMaxEnergy = 120f;
    /// <summary>
    /// Energy per pickup while unarmored; iZJAddEnergyNum is the armored amount, and bDoubleEnergy
    /// doubles either one.
    /// </summary>
    private int iQJAddEnergyNum = 20;
    private int iZJAddEnergyNum;
    /// <summary>
    /// iAngerItemAddEnergy is the energy an anger pickup gives while unarmored; iItemAddAnger is
    /// the anger it gives while armored.
    /// </summary>
    private int iAngerItemAddEnergy;
    private int iItemAddAnger;
    /// <summary>
    /// Anger auto-fill: every fAddAngerDeltaTime seconds, fAddAngerNum is added. Start adds a
    /// weapon-data value and a hero bonus on top of the base amount.
    /// </summary>
    private float fAddAngerDeltaTime = 1f;
    private float fAddAngerNum = 2f;
    /// <summary>
    /// Interval of the speed-step timer. iAddSpeedStep indexes listAddSpeed, and steps past the end
    /// of the list add 1.
    /// </summary>
    private float fAddSpeedDeltaTime;
    private int iAddSpeedStep;
    private List<int> listAddSpeed = new List<int>();
    private float fItemSpeedUpTime = 2f;
    private float fItemWuDiTime = 5f;
    private float fItemWuDiEndTime = 1f;
    private float fItemDoubleEnergyTime = 5f;
    private float fItemCiTieTime = 5f;
    /// <summary>
    /// Length of the powerUp state that follows an armor change.
    /// </summary>
    private float fStateTimeAfterBianShen = 1f;
    public delegate void HeroEquipArmor(bool bArmor);
    /// <summary>
    /// Deceleration during speedDowning, in units per second squared: (fPowerSpeed - fNormalSpeed)
    /// / fGradually_PowerUp. For example, (32 - 15) / 0.6 ≈ 28.3 brings 32 down to 15 in 0.6 s.
    /// </summary>
    private float fAccelerate_Gradually;
    /// <summary>
    /// Length of the slowdown at the end of powerUp. SetStatePowerUp starts that slowdown this long
    /// before the buff ends.
    /// </summary>
    private float fGradually_PowerUp = 0.6f;
    /// <summary>
    /// Teach mode: SetPlayerInput refuses to enable input and a TeachInput component is added.
    /// TeachFinish turns it off.
    /// </summary>
    [HideInInspector]
    public bool isTeachModel = false;
    /// <summary>
    /// Teach mode as it stood at Start. It survives TeachFinish and is exposed by teachModel.
    /// </summary>
    private bool isTeachModelBak;
    /// <summary>
    /// Backing flag of waitForInput, whose setter also changes the time scale.
    /// </summary>
    [HideInInspector]
    public bool isWaitForInput = false;
    private TeachInput teach;
    /// <summary>
    /// Combo window in seconds. A applies while the count is below iCombat_Show and B from there
    /// on; iCombat_Max is the count that completes a max combo.
    /// </summary>
    private float fCombatInterval_A = 10f;
    private float fCombatInterval_B = 10f;
    private int iCombat_Show = 4;
    private int iCombat_Max = -1;
    public delegate void CommandFunc();
    public delegate bool CommonBoolCallback();
    /// <summary>
    /// Hooks consulted when a left move ends, a right move ends, the character touches a surface,
    /// or an attack ends. LeftEnd, RightEnd and AttackEnd skip their usual work when their hook
    /// returns true; OnCollisionEnter calls its hook after its own work.
    /// </summary>
    private CommonBoolCallback LeftEnd_Callback;
    private CommonBoolCallback RightEnd_Callback;
    private CommonBoolCallback EnterSurface_Callback;
    private CommonBoolCallback AttackEnd_Callback;
    /// <summary>
    /// Shared target of the hooks registered through AddCommonBoolCallback. nCallbackCount holds
    /// how many of those registrations are still unspent.
    /// </summary>
    private CommonBoolCallback CommonCount_Core;
    private int nCallbackCount;
    /// <summary>
    /// Decides which level source GetRoleLevel* read: the in-game role's data, the best levels
    /// across roles, or the best plus one. It is static, so it keeps its value across scene loads.
    /// </summary>
    [HideInInspector]
    public static Enum_PlayerReviveType eReviveType;
    /// <summary>
    /// Best level per stat over the seven role entries, filled by InitReviveState.
    /// </summary>
    [HideInInspector]
    public static PartRoleData bestRoleData;
    /// <summary>
    /// Time.time of the last kill that was counted into the combo.
    /// </summary>
    private float fLastCombatTime;
    /// <summary>
    /// Current endless combo count; 0 means no combo is running.
    /// </summary>
    [HideInInspector]
    private int iCombat ;
    public delegate void ShowCombat_delegate(int iCombatNum, bool bMaxCombat);
    /// <summary>
    /// Raised by AddCombat once the count reaches iCombat_Show. bMaxCombat is true when the count
    /// hits iCombat_Max.
    /// </summary>
    public ShowCombat_delegate ShowCombat;
    /// <summary>
    /// Set when vertical motion has just come to rest. It is cleared once the camera follow fires
    /// or motion resumes.
    /// </summary>
    private bool bChangeV;
    public HeroEquipArmor OnHeroEquipArmor;
    /// <summary>
    /// True from DoSkillShow to EndSkillShow; energy drain is skipped while it is set.
    /// </summary>
    private bool bCastSkill;
    private Transform transSkillShow;
    /// <summary>
    /// fTimeSkillDelay is the time from DoSkillShow to DoSkill. AddCombat adds it once to the combo
    /// window, so time spent in the skill show is not counted against the combo.
    /// </summary>
    private float fTimeStartSkill;
    private float fTimeSkillDelay;
    /// <summary>
    /// FIFO of CommandFunc delegates; CommandUpdate runs at most one of them per frame.
    /// </summary>
    private ArrayList arrCommand;
    private Enum_PlayerStateChange eSaveMoveChange;
    public delegate void FloatChange(float current, float max, int delta);
    /// <summary>
    /// Raised with (energy, max, 0) after energy changes.
    /// </summary>
    public FloatChange OnNengLiangChange;
    public delegate void NumberChange(int current, int max, int delta);
    /// <summary>
    /// Raised with (hearts, max, hearts lost) at Start, at revive, and on an actual loss.
    /// </summary>
    public NumberChange OnHeartChange;
    public delegate void GameOver(bool isWin);
    public GameOver OnGameOver;
    /// <summary>
    /// Shadow spawned in CreateShadow. LateUpdate keeps it under the character at y 0.
    /// </summary>
    private Transform transPlayerShadow;
    private GameObject objPlayerShadow;
    private Vector3 v3ShadowPosition;
    /// <summary>
    /// Live effect instances for the buffs; each is returned to the pool before it is replaced.
    /// </summary>
    private Transform transEffectWuDi;
    private Transform transEffectSpeedUp;
    private Transform transEffectCiTie;
    private Transform transEffectPowerUp;
    public delegate void funcBeginBuff(Enum_ItemSingleEffect eBuff);
    /// <summary>
    /// Raised at the end of every Buff_DaoJuEffect call, whatever the effect. SetStatePowerUp also
    /// raises it with PowerUp.
    /// </summary>
    public funcBeginBuff BeginBuff;


    /// <summary>
    /// When set, SpeedUp stops rescheduling itself, which freezes fNormalSpeed.
    /// </summary>
    public bool isLockSpeed;


    /// <summary>
    /// Run distance truncated toward zero, so 12.9 reads as 12; the setter stores a whole number.
    /// </summary>
    public int attrSumStraightDis
    {
        get
        {
            return (int)fSumStraightDis;
        }
        set
        {
            fSumStraightDis = value;
        } 
    }
    /// <summary>
    /// Endless section distance, truncated the same way.
    /// </summary>
    public int attrSectionSumDis
    {
        get
        {
            return (int)fSectionSumEndless;
        }
        set
        {
            fSectionSumEndless = value;
        }
    }
    public bool dead
    {
        get
        {
            return bDead;
        }
        set
        {
            bDead = value;
        }
    }
    public PlayerCamera attrPlayerCamera
    {
        get
        {
            return playerCamera;
        }
    }
    public bool armor
    {
        get
        {
            return bArmor;
        }
        set
        {
            bArmor = value;
        }
    }
    /// <summary>
    /// Reports teach mode as it stood at Start, not the live isTeachModel that TeachFinish clears.
    /// </summary>
    public bool teachModel
    {
        get
        {
            return isTeachModelBak;
        }
    }


    /// <summary>
    /// Setting true slows time to 0.05 while a teach prompt waits; setting false restores 1. The
    /// time scale is written on every set, not only when the value changes.
    /// </summary>
    [HideInInspector]
    public bool waitForInput
    {
        get
        {
            return isWaitForInput;
        }
        set
        {
            isWaitForInput = value;
            if (isWaitForInput)
            {
                GameRootBLL.SetTimeScale(0.05f);
            }
            else
            {
                GameRootBLL.SetTimeScale(1f);
            }
        }
    }





    /// <summary>
    /// Counting gate for a core that was registered on several hooks. Each call but the last only
    /// decrements nCallbackCount and returns false, so the calling handler carries on normally. The
    /// last call runs CommonCount_Core. For example, two registrations give a count of 2: the first
    /// event drops it to 1, and the second runs the core.
    /// </summary>
    private bool CommonCount_Callback()
    {
        bool result;
        if (this.CommonCount_Core == null)
        {
            result = false;
        }
        else if (this.nCallbackCount <= 0)
        {
            result = false;
        }
        else if (this.nCallbackCount > 1)
        {
            this.nCallbackCount--;
            result = false;
        }
        else if (this.CommonCount_Core())
        {
            this.nCallbackCount--;
            this.CommonCount_Core = null;
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Points one hook field (aim) at CommonCount_Callback and adds a registration for beCalled. A
    /// different core resets the count to 0. C# delegate equality compares target and method, so a
    /// new delegate for the same method keeps counting. DoSkillShow clears CommonCount_Core first,
    /// so each skill counts from zero.
    /// </summary>
    private void AddCommonBoolCallback(ref PlayerManager.CommonBoolCallback aim, PlayerManager.CommonBoolCallback beCalled)
    {
        if (beCalled != null)
        {
            if (this.CommonCount_Core == null || this.CommonCount_Core != beCalled)
            {
                this.nCallbackCount = 0;
                this.CommonCount_Core = beCalled;
            }
            aim = new PlayerManager.CommonBoolCallback(this.CommonCount_Callback);
            this.nCallbackCount++;
        }
    }

    /// <summary>
    /// Caches the PlayerCamera; the vertical watcher and the grow effect talk to it.
    /// </summary>
    private void Awake()
    {
        this.playerCamera = base.transform.GetComponent<PlayerCamera>();
    }

    /// <summary>
    /// The first enable comes before Start and only clears bStartFirst. Later enables outside the
    /// game scene play the hero show animation.
    /// </summary>
    private void OnEnable()
    {
        if (this.bStartFirst)
        {
            this.bStartFirst = false;
        }
        else if (!this.isLoadInGame)
        {
            this.AnimatorHeroShow();
        }
    }

    /// <summary>
    /// In the game scene it builds the run state in this order: revive snapshot, hearts, input,
    /// speed, tuning data, weapon-based anger rate, lanes, physics, colliders, blades, armor,
    /// timers, buffs. It then takes either the revive path, running with WuDi, or the fresh path:
    /// idle, input off, counters paused. Shadow creation and the clearing of
    /// ConstValue.isReviveState run even outside the game scene.
    /// </summary>
    private void Start()
    {
        // Falls back to the Animator on this object. InterruptMatchTarget(false) stops any target
        // matching in progress without completing it.
        if (this.playerAnimator == null)
        {
            this.playerAnimator = base.GetComponent<Animator>();
            this.playerAnimator.InterruptMatchTarget(false);
        }
        if (this.isLoadInGame)
        {
            PlayerManager.ins = this;
            // PlayerMaterial is disabled for the in-game character.
            if (base.transform.GetComponent<PlayerMaterial>() != null)
            {
                base.transform.GetComponent<PlayerMaterial>().enabled = false;
            }
            // A fresh start snapshots the best role levels. A revive keeps the snapshot and the
            // eReviveType already set.
            if (!ConstValue.isReviveState)
            {
                this.InitReviveState();
            }
            // Max hearts come from armor level data, so this must run before iHeart is refilled.
            this.SetPlayerMaxHeart();
            this.iHeart = this.iMaxHeart;
            if (this.OnHeartChange != null)
            {
                this.OnHeartChange(this.iHeart, this.iMaxHeart, 0);
            }
            if (this.playerInput == null)
            {
                this.playerInput = new PlayerInput();
                this.playerInput.Start();
            }
            this.InitSpeedVar();
            // AdjustBaseData overwrites fAddAngerNum, so the weapon and hero bonuses are added
            // after it.
            this.AdjustBaseData();
            int levelShoes = this.GetRoleLevelShoes();
            int typeName = GodBLL.GetTypeName(GodBLL.roleTypeInGame);
            // Weapon-data key is (typeName + 1) * 100 + 3, so typeName 2 gives 303; the row is
            // shoe level - 1 and the column is 8. The invariant culture makes a '.' decimal parse
            // the same under any device locale.
            int key = (typeName + 1) * 100 + 3;
            string weaponData = GodBLL.publicData.GetWeaponData(key, levelShoes - 1, 8);
            this.fAddAngerNum = float.Parse(weaponData, System.Globalization.CultureInfo.InvariantCulture) + this.fAddAngerNum;
            this.fAddAngerNum += this.AdditionalAngerAdd_ByHero();
            this.iAddSpeedStep = 0;
            this.turnData = default(TurnData);
            this.turnData.bTurning = false;
            this.moveHorizon.eMoveState = Enum_HorizonMoveState.NoMove;
            this.moveHorizon.fSpeedH = this.fSpeedH;
            this.moveHorizon.fMaxDis = 2.55f;
            this.moveHorizon.fCurPos = 0f;
            this.moveHorizon.fCurAim = 0f;
            // Scaled only here, so fJumpForce keeps this value for every later jump.
            this.fJumpForce *= this.fJumpHeightRate;
            Physics.gravity = this.baseGravity * this.fJumpHeightRate;
            if (this.playerCollider == null)
            {
                this.playerCollider = base.GetComponent<CapsuleCollider>();
            }
            // boxLarger stays disabled except during the grow effect.
            if (this.boxLarger == null)
            {
                this.boxLarger = base.GetComponent<BoxCollider>();
            }
            if (this.boxLarger != null)
            {
                this.boxLarger.enabled = false;
            }
            if (this.scData == null)
            {
                this.scData = base.GetComponent<SkillCameraData>();
            }
            // The blade arrays must be filled before SheathBlade reads them.
            this.InitialGuadian();
            this.SheathBlade();
            // ChangePlayerModel(false) shows qingjia and sets bArmor false.
            if (this.bForeverArmor)
            {
                this.StartWithArmor();
            }
            else
            {
                this.ChangePlayerModel(false);
            }
            this.crouchTimer = new MiniTimer();
            this.arrCommand = new ArrayList();
            this.attackManager = new AttackManager();
            this.attackManager.Start();
            this.playerView = base.transform.FindChild("PlayerView").GetComponent<PlayerView>();
            // All buff flags start cleared; bLarger, bGradually and bCharging keep their default
            // false.
            this.playerBuff = default(PlayerBuff);
            this.playerBuff.bImmunity = false;
            this.playerBuff.bSpeedUp = false;
            this.playerBuff.bDoubleEnergy = false;
            this.playerBuff.bCiTie = false;
            this.playerBuff.bImmunity_tmp = false;
            this.playerBuff.bPowerUp = false;
            // Speed steps start only on a fresh run outside endless mode.
            if (ConstValue.isEndless)
            {
            }
            else if (!ConstValue.isReviveState)
            {
                this.StartSpeedUpTimeCount();
            }
            // Revive path: the run resumes at once in sprint, with the WuDi buff applied.
            if (ConstValue.isReviveState)
            {
                this.isTeachModelBak = this.isTeachModel;
                if (this.isTeachModel)
                {
                    this.teach = base.transform.gameObject.AddComponent<TeachInput>();
                }
                this.eMoveState = Enum_PlayerMoveState.sprint;
                this.AnimatorSprint();
                this.Buff_DaoJuEffect(Enum_ItemSingleEffect.WuDi);
            }
            else
            {
                // Fresh path: teach mode comes from ConstValue. Input is off in both branches, the
                // character stands idle, and TimeCounter.PauseAllCounter pauses timers.
                this.isTeachModel = ConstValue.isTeachModel;
                this.isTeachModelBak = this.isTeachModel;
                if (this.isTeachModel)
                {
                    this.SetPlayerInput(false);
                    this.teach = base.transform.gameObject.AddComponent<TeachInput>();
                }
                else
                {
                    this.SetPlayerInput(false);
                }
                this.eAnimatorState = Enum_PlayerAnimatorState.idle;
                this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
                if (ConstValue.isEndless)
                {
                    this.InitEndlessModel();
                }
                TimeCounter.PauseAllCounter();
            }
            if (GodBLL.ins != null && GodBLL.ins.anchorLT != null)
            {
                GodBLL.ins.anchorLT.DrawHeart();
            }
            // A charge start makes a second StartWithArmor call. If bForeverArmor already started
            // the drain timer, this call logs instead of adding another timer.
            if (ConstValue.isCharge_StartGame)
            {
                this.StartWithArmor();
            }
        }
        // Runs even outside the game scene, like the shadow that follows.
        this.dead = false;
        this.CreateShadow();
        if (GodBLL.isForcePause && GameMainBLL.ins != null)
        {
            GameMainBLL.ins.PauseForced(false);
        }
        // Cleared so that the next scene start is treated as fresh unless something sets it again.
        ConstValue.isReviveState = false;
    }

    /// <summary>
    /// Starts running from idle: sprint state and animation at normal speed.
    /// </summary>
    public void Start_RoleRun()
    {
        this.eMoveState = Enum_PlayerMoveState.sprint;
        this.AnimatorSprint();
        this.ChangePlayerSpeedType(Enum_PlayerSpeedState.normal);
    }

    /// <summary>
    /// Begins armored with full energy and full anger. The anger timer starts only when
    /// OnHeroEquipArmor has a subscriber. The drain timer starts unless one is already pending.
    /// </summary>
    public void StartWithArmor()
    {
        this.iEnergy = this.iMaxEnergy;
        if (this.OnNengLiangChange != null)
        {
            this.OnNengLiangChange(this.iEnergy, this.iMaxEnergy, 0);
        }
        this.angerValue = (float)PlayerManager.iMaxAnger;
        if (this.OnHeroEquipArmor != null)
        {
            this.OnHeroEquipArmor(true);
            this.StartCountAnger();
            this.AddAnger(this.angerValue, false);
        }
        this.ChangePlayerModel(true);
        if (this.iReduceEnergyKey == -1)
        {
            this.iReduceEnergyKey = TimeCounter.AddTimeData(this.fSubEnergyDeltaTime, new TimeData.TimeOut(this.ReduceEnergy), null, true);
        }
        else
        {
            Debug.LogError("重复的能量豆减少");
        }
    }

    /// <summary>
    /// Applies the item chosen for the endless run. Change_HeavyArmor equips armor with full energy
    /// but empty anger. Add_Hp1 passes -1 to ChangeHeart, which subtracts its argument, so hearts
    /// rise by one, for example from 3 to 4. Because the loss is negative, no OnHeartChange is
    /// raised.
    /// </summary>
    private void InitEndlessModel()
    {
        switch (SelectStageRoot.ID_Endless)
        {
            case Enum_ItemID_Endless.None:
                break;
            case Enum_ItemID_Endless.Change_FullSkill:
                this.StartWithArmor();
                break;
            case Enum_ItemID_Endless.WuDi:
                this.Buff_DaoJuEffect(Enum_ItemSingleEffect.WuDi);
                break;
            case Enum_ItemID_Endless.Change_HeavyArmor:
                this.iEnergy = this.iMaxEnergy;
                if (this.OnNengLiangChange != null)
                {
                    this.OnNengLiangChange(this.iEnergy, this.iMaxEnergy, 0);
                }
                this.angerValue = 0f;
                if (this.OnHeroEquipArmor != null)
                {
                    this.OnHeroEquipArmor(true);
                    this.StartCountAnger();
                    this.AddAnger(this.angerValue, false);
                }
                this.ChangePlayerModel(true);
                if (this.iReduceEnergyKey == -1)
                {
                    this.iReduceEnergyKey = TimeCounter.AddTimeData(this.fSubEnergyDeltaTime, new TimeData.TimeOut(this.ReduceEnergy), null, true);
                }
                else
                {
                    Debug.LogError("重复的能量豆减少");
                }
                break;
            case Enum_ItemID_Endless.Add_Hp1:
                this.ChangeHeart(-1);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Resets the revive type and takes the best level of each stat over role entries 0 to 6. The
    /// max-level fields come from entry 0 only.
    /// </summary>
    private void InitReviveState()
    {
        PlayerManager.eReviveType = Enum_PlayerReviveType.Primeval;
        PlayerManager.bestRoleData.iLevel = GodBLL.roleData[0].level;
        PlayerManager.bestRoleData.iLevelMax = GodBLL.roleData[0].levelMax;
        PlayerManager.bestRoleData.iLevelWeapon = GodBLL.roleData[0].levelWeapon;
        PlayerManager.bestRoleData.iLevelCamail = GodBLL.roleData[0].levelCamail;
        PlayerManager.bestRoleData.iLevelShoes = GodBLL.roleData[0].levelShoes;
        PlayerManager.bestRoleData.iLevelWeaponMax = GodBLL.roleData[0].iLevelWeaponMax;
        PlayerManager.bestRoleData.iLevelCamailMax = GodBLL.roleData[0].iLevelCamailMax;
        PlayerManager.bestRoleData.iLevelShoesMax = GodBLL.roleData[0].iLevelShoesMax;
        // Entry 0 seeded the maxima, so the scan covers entries 1 to 6.
        for (int i = 1; i < 7; i++)
        {
            if (PlayerManager.bestRoleData.iLevel < GodBLL.roleData[i].level)
            {
                PlayerManager.bestRoleData.iLevel = GodBLL.roleData[i].level;
            }
            if (PlayerManager.bestRoleData.iLevelWeapon < GodBLL.roleData[i].levelWeapon)
            {
                PlayerManager.bestRoleData.iLevelWeapon = GodBLL.roleData[i].levelWeapon;
            }
            if (PlayerManager.bestRoleData.iLevelCamail < GodBLL.roleData[i].levelCamail)
            {
                PlayerManager.bestRoleData.iLevelCamail = GodBLL.roleData[i].levelCamail;
            }
            if (PlayerManager.bestRoleData.iLevelShoes < GodBLL.roleData[i].levelShoes)
            {
                PlayerManager.bestRoleData.iLevelShoes = GodBLL.roleData[i].levelShoes;
            }
        }
    }

    /// <summary>
    /// Speed set by the road. The ratio updates at once, but the run speed only when the state is
    /// normal. Otherwise the new speed applies when RecoverPlayerSpeed returns to normal.
    /// </summary>
    public void SetNormalSpeed_ByRoad(float fSpeedByRoad)
    {
        this.fNormalSpeed = fSpeedByRoad;
        this.fSpeedRatio = this.fNormalSpeed / this.fBaseSpeed;
        if (this.eSpeedState == Enum_PlayerSpeedState.normal)
        {
            this.fRunSpeed_Cur = this.fNormalSpeed;
        }
    }

    /// <summary>
    /// Finds tagged blades scene-wide and nulls those not under this character.
    /// GameObject.FindGameObjectsWithTag returns only active objects, so blades that are inactive
    /// at this moment are not tracked.
    /// </summary>
    private void InitialGuadian()
    {
        int i = 0;
        this.bladeInHand = GameObject.FindGameObjectsWithTag("bladeInHand");
        for (i = 0; i < this.bladeInHand.Length; i++)
        {
            if (!this.bladeInHand[i].transform.IsChildOf(base.transform))
            {
                this.bladeInHand[i] = null;
            }
        }
        this.bladeOnBack = GameObject.FindGameObjectsWithTag("bladeOnBack");
        for (i = 0; i < this.bladeOnBack.Length; i++)
        {
            if (!this.bladeOnBack[i].transform.IsChildOf(base.transform))
            {
                this.bladeOnBack[i] = null;
            }
        }
        this.bladeCombine = GameObject.FindGameObjectsWithTag("bladeCombine");
        for (i = 0; i < this.bladeCombine.Length; i++)
        {
            if (!this.bladeCombine[i].transform.IsChildOf(base.transform))
            {
                this.bladeCombine[i] = null;
            }
        }
    }

    /// <summary>
    /// Returns movement, attack and physics to a plain sprint without touching lanes, buffs or
    /// hearts. DoRevive and EndSkillShow use it.
    /// </summary>
    private void IncompleteReset()
    {
        this.LongTheCapsule();
        this.ClearCommand();
        this.eMoveState = Enum_PlayerMoveState.sprint;
        this.bAttack = false;
        this.eAttackState = Enum_AttackState.None;
        this.AnimatorSprint();
        this.eLastVMove = Enum_VerticalMoveState.noMove;
        Physics.gravity = this.baseGravity * this.fJumpHeightRate;
        this.attackManager.Reset();
    }

    /// <summary>
    /// Moves the lane offset back to the middle, or to the left lane when the last hurting trigger
    /// asked for a lane change.
    /// </summary>
    private void ResetPlayerPos_H()
    {
        this.playerCurrentRoad = Enum_PlayerCurrentRoad.Middle;
        this.moveHorizon.fCurPos = 0f;
        this.moveHorizon.eMoveState = Enum_HorizonMoveState.NoMove;
        if (this.isChangeRoadAfterRevive)
        {
            this.playerCurrentRoad = Enum_PlayerCurrentRoad.Left;
            this.moveHorizon.fCurPos = this.moveHorizon.fMaxDis;
        }
    }

    /// <summary>
    /// Any contact counts as landing. A jump or fall ends through FloatEnd with base gravity. A
    /// lane move that had started falling gets its tall capsule and sprint animation back. A slide
    /// replays its saved swipe. The surface hook runs last.
    /// </summary>
    private void OnCollisionEnter(Collision colli)
    {
        this.bOnSurface = true;
        if (this.eAnimatorState == Enum_PlayerAnimatorState.skillShow)
        {
            Debug.LogError("在技能展示动作中，发生了意外操作");
            return;
        }
        else if (this.eMoveState == Enum_PlayerMoveState.jump)
        {
            Debug.Log("OnCollisionEnter中发现eMoveState竟然还是" + this.eMoveState.ToString());
            Physics.gravity = this.baseGravity * this.fJumpHeightRate;
            this.FloatEnd();
        }
        else if (this.eMoveState == Enum_PlayerMoveState.jumpDown)
        {
            Physics.gravity = this.baseGravity * this.fJumpHeightRate;
            this.FloatEnd();
        }
        else if (this.eAnimatorState == Enum_PlayerAnimatorState.jumpDown && (this.eMoveState == Enum_PlayerMoveState.left || this.eMoveState == Enum_PlayerMoveState.right))
        {
            Physics.gravity = this.baseGravity * this.fJumpHeightRate;
            this.LongTheCapsule();
            if (!this.dead)
            {
                this.AnimatorSprint();
            }
        }
        else if (this.eMoveState == Enum_PlayerMoveState.crouch)
        {
            Physics.gravity = this.baseGravity * this.fJumpHeightRate;
            this.DoSavedAnimator_moveEnd();
        }
        if (this.EnterSurface_Callback != null && this.EnterSurface_Callback())
        {
        }
    }

    /// <summary>
    /// Losing all contact while running or mid-lane-change starts a fall: heavier gravity, short
    /// capsule, jumpDown animation. The grow effect skips this.
    /// </summary>
    private void OnCollisionExit()
    {
        this.bOnSurface = false;
        if (this.eAnimatorState == Enum_PlayerAnimatorState.skillShow)
        {
            Debug.LogError("在技能展示动作中，发生了意外操作");
        }
        else
        {
            if (this.eAnimatorState == Enum_PlayerAnimatorState.sprint || this.eAnimatorState == Enum_PlayerAnimatorState.sprint_qing || this.eAnimatorState == Enum_PlayerAnimatorState.crouchLeft || this.eAnimatorState == Enum_PlayerAnimatorState.crouchRight)
            {
                if (this.playerBuff.bLarger)
                {
                    return;
                }
                this.eMoveState = Enum_PlayerMoveState.jumpDown;
                Physics.gravity = this.baseGravity * this.fJumpHeightRate * this.fGravityRate;
                this.ShortTheCapsule();
                this.eAnimatorState = Enum_PlayerAnimatorState.jumpDown;
                this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
            }
        }
    }

    /// <summary>
    /// Sets fRunSpeed_Cur for a speed state. Asking for the current state only logs, which is why
    /// InitSpeedVar passes through nomove to force a refresh. speedDowning starts from
    /// fGraduallySpeed and takes its deceleration from fPowerSpeed, not from the current speed.
    /// </summary>
    public void ChangePlayerSpeedType(Enum_PlayerSpeedState eSpeed)
    {
        if (eSpeed == this.eSpeedState)
        {
            Debug.Log("重复的移动状态" + eSpeed.ToString());
        }
        else
        {
            this.eSpeedState = eSpeed;
            switch (eSpeed)
            {
                case Enum_PlayerSpeedState.huanjing:
                    this.fRunSpeed_Cur = this.fRunSpeed_Huanjing;
                    break;
                case Enum_PlayerSpeedState.nomove:
                    this.fRunSpeed_Cur = 0f;
                    break;
                case Enum_PlayerSpeedState.normal:
                    this.fRunSpeed_Cur = this.fNormalSpeed;
                    break;
                case Enum_PlayerSpeedState.speedUp:
                    this.fRunSpeed_Cur = fSpeedAfterSpeedUp;
                    if (GodBLL.ins.isDoubleSpeed)
                    {
                        this.fRunSpeed_Cur *= 2f;
                    }
                    break;
                case Enum_PlayerSpeedState.speedDowning:
                    this.fRunSpeed_Cur = this.fGraduallySpeed;
                    if (!this.playerBuff.bPowerUp)
                    {
                        Debug.LogError("错误的进入了减速状态");
                    }
                    else if (this.fRunSpeed_Cur <= this.fNormalSpeed)
                    {
                        Debug.LogError("错误的进入了减速状态");
                    }
                    else
                    {
                        this.fAccelerate_Gradually = (this.fPowerSpeed - this.fNormalSpeed) / this.fGradually_PowerUp;
                    }
                    break;
                case Enum_PlayerSpeedState.powerUp:
                    this.fRunSpeed_Cur = this.fPowerSpeed;
                    break;
            }
        }
    }

    /// <summary>
    /// Picks the speed state from the buffs in priority order: powerUp before its slowdown, then
    /// speedUp, then the powerUp slowdown, then the HuanJing view, then normal. Each buff end calls
    /// this so that a lower active buff takes over.
    /// </summary>
    public void RecoverPlayerSpeed()
    {
        if (this.playerBuff.bPowerUp && !this.playerBuff.bGradually)
        {
            this.ChangePlayerSpeedType(Enum_PlayerSpeedState.powerUp);
        }
        else if (this.playerBuff.bSpeedUp)
        {
            this.ChangePlayerSpeedType(Enum_PlayerSpeedState.speedUp);
        }
        else if (this.playerBuff.bPowerUp && this.playerBuff.bGradually)
        {
            this.ChangePlayerSpeedType(Enum_PlayerSpeedState.speedDowning);
        }
        else if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
        {
            this.ChangePlayerSpeedType(Enum_PlayerSpeedState.huanjing);
        }
        else
        {
            this.ChangePlayerSpeedType(Enum_PlayerSpeedState.normal);
        }
    }

    /// <summary>
    /// Freezes the run for a show: hides the shadow, pauses some counters, sets the action-pause
    /// state, stops forward speed and hides the UI. A boss show disables input and leaves the boss
    /// running; other shows pause the boss and leave input alone.
    /// </summary>
    public void PauseGame_ForShow(Enum_PauseTypeForShow eType)
    {
        this.ShowHideShadow(false);
        TimeCounter.PauseSomeCounter();
        GodBLL.gameState = Enum_GameState.Game_Action_Pause;
        if (eType != Enum_PauseTypeForShow.BossShow)
        {
            BasicBoss.Pause();
        }
        else
        {
            this.SetPlayerInput(false);
        }
        PlayerManager.ins.ChangePlayerSpeedType(Enum_PlayerSpeedState.nomove);
        ConstValue.isHideUI = true;
    }

    /// <summary>
    /// Undoes PauseGame_ForShow with the same split on the show type, then picks the speed from the
    /// active buffs.
    /// </summary>
    public void ResumeGame_ForShow(Enum_PauseTypeForShow eType)
    {
        this.ShowHideShadow(true);
        TimeCounter.ResumeSomeCounter();
        GodBLL.gameState = Enum_GameState.Game_Running;
        if (eType != Enum_PauseTypeForShow.BossShow)
        {
            BasicBoss.Resume();
        }
        else
        {
            this.SetPlayerInput(true);
        }
        PlayerManager.ins.RecoverPlayerSpeed();
        ConstValue.isHideUI = false;
    }

	/// <summary>
	/// Runs only in the game scene. Input is read even at time scale 0. The rest waits for time to
	/// run and goes in this order: vertical watch, one queued command, movement, grow scaling.
	/// </summary>
	private void Update ()
	{
	    if (!this.isLoadInGame)
	    {
            return;
	    }
	    this.playerInput.Update();
	    if (Time.timeScale == 0f)
	    {
            return;
        }
	    this.UpdateWatcher();
	    this.CommandUpdate();
	    this.UpdateRolePosition();
	    this.UpdateLarger();
	}

    private void UpdateWatcher()
    {
        this.UpdateVerticalWatcher();
    }

    /// <summary>
    /// Classes vertical velocity as up, down or still (|y| &lt; 0.001). At the apex of a jump or
    /// fall it applies the push and the heavier gravity if they are configured for the apex. Once
    /// vertical speed has stayed still for more than fVWatchContinous seconds, it asks the camera
    /// to follow the new height once. For example, coming to rest at t = 5.00 with 0.2 triggers
    /// FollowHeroV on the first frame after 5.20.
    /// </summary>
    private void UpdateVerticalWatcher()
    {
        Vector3 velocity = base.rigidbody.velocity;
        Enum_VerticalMoveState enum_VerticalMoveState = Enum_VerticalMoveState.noMove;
        if (Mathf.Abs(velocity.y) < 0.001)
        {
            enum_VerticalMoveState = Enum_VerticalMoveState.noMove;
        }
        else if (velocity.y < 0f)
        {
            enum_VerticalMoveState = Enum_VerticalMoveState.down;
        }
        else
        {
            enum_VerticalMoveState = Enum_VerticalMoveState.up;
        }
        if (this.eMoveState == Enum_PlayerMoveState.jump || this.eMoveState == Enum_PlayerMoveState.jumpDown)
        {
            // Apex: the previous frame moved up and this frame does not.
            if (this.eLastVMove == Enum_VerticalMoveState.up && enum_VerticalMoveState != Enum_VerticalMoveState.up)
            {
                if (this.bOnSurface)
                {
                    Debug.Log("UpdateVerticalWatcher中最高点出发现bOnSurface为……" + this.bOnSurface.ToString());
                }
                if (Physics.gravity.y < this.baseGravity.y * this.fJumpHeightRate * this.fGravityRate * 0.9f)
                {
                    Debug.Log("UpdateVerticalWatcher中最高点出发现重力已经变化了");
                }
                if (this.bForceAtHighPt)
                {
                    base.rigidbody.AddForce(0f, this.fJumpDownForce, 0f);
                }
                if (this.bAddGravityAtHighPt)
                {
                    Physics.gravity = this.baseGravity * this.fJumpHeightRate * this.fGravityRate;
                }
            }
        }
        // Motion has just stopped, so the stillness clock starts; any vertical motion before it
        // expires cancels the follow.
        if (this.eLastVMove != Enum_VerticalMoveState.noMove && enum_VerticalMoveState == Enum_VerticalMoveState.noMove)
        {
            this.fTime_noVmove = Time.time;
            this.bChangeV = true;
        }
        else if (this.bChangeV && enum_VerticalMoveState == Enum_VerticalMoveState.noMove)
        {
            if (Time.time - this.fTime_noVmove > this.fVWatchContinous)
            {
                this.bChangeV = false;
                this.playerCamera.FollowHeroV();
            }
        }
        else if (this.bChangeV)
        {
            this.bChangeV = false;
        }
        this.eLastVMove = enum_VerticalMoveState;
    }

    /// <summary>
    /// Only the powerUp slowdown changes speed per frame. The slowdown starts fGradually_PowerUp
    /// before the buff ends, so at this rate it reaches fNormalSpeed about when RemovePowerUpBuff
    /// restores another state.
    /// </summary>
    private void UpdateRoleSpeed()
    {
        if (this.playerBuff.bGradually && this.eSpeedState == Enum_PlayerSpeedState.speedDowning)
        {
            this.fGraduallySpeed -= this.fAccelerate_Gradually * Time.deltaTime;
            this.fRunSpeed_Cur = this.fGraduallySpeed;
        }
    }

    /// <summary>
    /// Moves the character each frame and sums the distance in d. While turning, it first spends
    /// straightRemained going straight, then moves along a quarter arc around the node's centre.
    /// Position and rotation are rebuilt from poStart and rotationStart each frame rather than
    /// stepped. The lane offset is applied afterwards, and a finished lane slide then calls LeftEnd
    /// or RightEnd.
    /// </summary>
    private void UpdateRolePosition()
    {
        if (!this.dead)
        {
            float d = 0f;
            this.UpdateRoleSpeed();
            if (this.turnData.bTurning)
            {
                // All run motion uses Time.smoothDeltaTime, so a single long frame moves the
                // character less than the raw delta would.
                float fStep = this.fRunSpeed_Cur * Time.smoothDeltaTime;
                bool bInArc = true;
                float fArcDis = fStep;
                // Straight part before the arc. If this frame's step fits inside it, the character
                // moves straight and skips the arc; otherwise the rest of it is spent and the
                // remainder is carried onto the arc.
                if (this.turnData.straightRemained > 0f)
                {
                    if (this.turnData.straightRemained > fStep)
                    {
                        this.turnData.straightRemained -= fStep;
                        bInArc = false;
                        d += fStep;
                        this.posRoleInMiddle += base.transform.forward * fStep;
                        this.posRoleInMiddle.y = base.transform.position.y;
                        base.transform.position = this.posRoleInMiddle;
                    }
                    else
                    {
                        d += this.turnData.straightRemained;
                        fArcDis = fStep - this.turnData.straightRemained;
                        this.turnData.straightRemained = 0f;
                    }
                }
                float fOverflowDis = 0f;
                if (bInArc)
                {
                    // Arc angle in radians is arc length / radius, for example 0.5 / 5 = 0.1 rad.
                    float fAngleStep = fArcDis / this.turnData.fRadius;
                    // Every turn is handled as a 90-degree arc (a quarter turn, pi/2), and any
                    // distance past the end of the arc is carried over (fOverflowDis) as straight
                    // travel after the turn.
                    if (fAngleStep + this.turnData.angleAccumulated > (Mathf.PI / 2f))
                    {
                        fOverflowDis = (fAngleStep + this.turnData.angleAccumulated - (Mathf.PI / 2f)) * this.turnData.fRadius;
                        this.turnData.bTurning = false;
                        // The camera receives -step in degrees each frame and -(remaining angle)
                        // on the last frame, so it gets -90 degrees in total, signed by the turn
                        // direction.
                        PlayerCamera playerCam = base.GetComponent<PlayerCamera>();
                        if (playerCam)
                        {
                            playerCam.SetTurnAngle(Mathf.Sign(this.turnData.turnAngle) * (this.turnData.angleAccumulated - (Mathf.PI / 2f)) * 180f / Mathf.PI);
                        }
                    }
                    else
                    {
                        this.turnData.angleAccumulated += fAngleStep;
                        if (this.turnData.angleAccumulated < 0f)
                        {
                            this.turnData.angleAccumulated = 0f;
                        }
                        base.transform.localRotation = this.turnData.rotationStart;
                        Vector3 position = this.turnData.poStart;
                        position.y = base.transform.position.y;
                        base.transform.position = position;
                        // Offset from the arc start: sin gives distance along the start heading
                        // and 1 - cos gives the sideways distance, both times the radius. At π/4
                        // with radius 5 that is about 3.54 forward and 1.46 sideways.
                        Vector3 vecArcOffset = (Vector3.forward * Mathf.Sin(this.turnData.angleAccumulated) + Vector3.right * (1f - Mathf.Cos(this.turnData.angleAccumulated)) * Mathf.Sign(this.turnData.turnAngle)) * this.turnData.fRadius;
                        vecArcOffset.y = 0f;
                        base.transform.Translate(vecArcOffset);
                        this.posRoleInMiddle = base.transform.position;
                        Quaternion rotationStart = this.turnData.rotationStart;
                        // Rotation is likewise the start rotation plus the whole accumulated
                        // angle, not an increment.
                        rotationStart *= Quaternion.AngleAxis(this.turnData.angleAccumulated * Mathf.Sign(this.turnData.turnAngle) * 180f / Mathf.PI, Vector3.up);
                        base.transform.localRotation = rotationStart;
                        PlayerCamera playerCam = base.GetComponent<PlayerCamera>();
                        if (playerCam)
                        {
                            playerCam.SetTurnAngle(-fAngleStep * Mathf.Sign(this.turnData.turnAngle) * 180f / Mathf.PI);
                        }
                    }
                }
                // Turn finished. The character snaps to the exact end of the quarter arc, measured
                // in the new heading's frame, adds the overflow straight ahead, then aligns with
                // the node's position marker.
                if (!this.turnData.bTurning)
                {
                    Quaternion rotationStart2 = this.turnData.rotationStart;
                    rotationStart2 *= Quaternion.AngleAxis(this.turnData.turnAngle, Vector3.up);
                    base.transform.localRotation = rotationStart2;
                    this.posRoleInMiddle = this.turnData.poStart;
                    this.posRoleInMiddle.y = base.transform.position.y;
                    base.transform.position = this.posRoleInMiddle;
                    Vector3 vecEndOffset = Vector3.forward * this.turnData.fRadius + Vector3.left * this.turnData.fRadius * Mathf.Sign(this.turnData.turnAngle);
                    vecEndOffset.y = 0f;
                    base.transform.Translate(vecEndOffset);
                    d += fOverflowDis;
                    base.transform.Translate(Vector3.forward * fOverflowDis);
                    this.posRoleInMiddle = base.transform.position;
                    this.AdjustPositionAfterTurn();
                    this.posRoleInMiddle.y = base.transform.position.y;
                    base.transform.position = this.posRoleInMiddle;
                }
            }
            else
            {
                // Straight running: the middle-line position advances and the physics-driven
                // height is kept.
                d += this.fRunSpeed_Cur * Time.smoothDeltaTime;
                this.posRoleInMiddle += base.transform.forward * this.fRunSpeed_Cur * Time.smoothDeltaTime;
                this.posRoleInMiddle.y = base.transform.position.y;
                base.transform.position = this.posRoleInMiddle;
            }
            // Endless runs count distance only while no boss is active; other runs always count
            // it.
            if (ConstValue.isEndless)
            {
                this.UpdateSumDis_Endless(d);
            }
            else
            {
                this.fSumStraightDis += d;
            }
            if (GodBLL.ins.isShowMeter)
            {
                Debug.Log("当前奔跑米数为 " + this.fSumStraightDis + " 米");
            }
            bool bLeftEnd = false;
            bool bRightEnd = false;
            // Lane slide. fCurPos moves at fSpeedH per second and is clamped to fCurAim. At 10
            // units/s and 0.02 s per frame that is 0.2 per frame, about 13 frames from 0 to 2.55.
            if (this.moveHorizon.eMoveState == Enum_HorizonMoveState.LeftMoving)
            {
                this.moveHorizon.fCurPos += this.moveHorizon.fSpeedH * Time.smoothDeltaTime;
                if (this.moveHorizon.fCurPos > this.moveHorizon.fCurAim)
                {
                    this.moveHorizon.fCurPos = this.moveHorizon.fCurAim;
                    this.moveHorizon.eMoveState = Enum_HorizonMoveState.NoMove;
                    bLeftEnd = true;
                }
            }
            else if (this.moveHorizon.eMoveState == Enum_HorizonMoveState.RightMoving)
            {
                this.moveHorizon.fCurPos -= this.moveHorizon.fSpeedH * Time.smoothDeltaTime;
                if (this.moveHorizon.fCurPos < this.moveHorizon.fCurAim)
                {
                    this.moveHorizon.fCurPos = this.moveHorizon.fCurAim;
                    this.moveHorizon.eMoveState = Enum_HorizonMoveState.NoMove;
                    bRightEnd = true;
                }
            }
            // Local left offset from the middle line; a positive fCurPos is toward the left lane.
            base.transform.Translate(Vector3.left * this.moveHorizon.fCurPos);
            // The end handlers run after this frame's transform is fully written.
            if (bLeftEnd)
            {
                this.LeftEnd();
            }
            else if (bRightEnd)
            {
                this.RightEnd();
            }
        }
    }

    /// <summary>
    /// Clears the singleton; after this, static callers such as SpeedUp reach a null ins.
    /// </summary>
    private void OnDestroy()
    {
        PlayerManager.ins = null;
    }

    /// <summary>
    /// Blades have three poses: in hand, on back, and combined. The pose methods act only while
    /// armored; unarmored calls change nothing.
    /// </summary>
    private void DrawBlade()
    {
        if (this.bArmor)
        {
            for (int i = 0; i < this.bladeInHand.Length; i++)
            {
                if (this.bladeInHand[i] != null)
                {
                    this.bladeInHand[i].SetActive(true);
                }
            }
            for (int j = 0; j < this.bladeOnBack.Length; j++)
            {
                if (this.bladeOnBack[j] != null)
                {
                    this.bladeOnBack[j].SetActive(false);
                }
            }
            for (int k = 0; k < this.bladeCombine.Length; k++)
            {
                if (this.bladeCombine[k] != null)
                {
                    this.bladeCombine[k].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// On-back pose, used at Start, on every armor model change and when attacks end.
    /// </summary>
    private void SheathBlade()
    {
        if (this.bArmor)
        {
            for (int i = 0; i < this.bladeInHand.Length; i++)
            {
                if (this.bladeInHand[i] != null)
                {
                    this.bladeInHand[i].SetActive(false);
                }
            }
            for (int j = 0; j < this.bladeOnBack.Length; j++)
            {
                if (this.bladeOnBack[j] != null)
                {
                    this.bladeOnBack[j].SetActive(true);
                }
            }
            for (int k = 0; k < this.bladeCombine.Length; k++)
            {
                if (this.bladeCombine[k] != null)
                {
                    this.bladeCombine[k].SetActive(false);
                }
            }
        }
    }

    private void CombineBlade()
    {
        if (this.bArmor)
        {
            for (int i = 0; i < this.bladeInHand.Length; i++)
            {
                if (this.bladeInHand[i] != null)
                {
                    this.bladeInHand[i].SetActive(false);
                }
            }
            for (int j = 0; j < this.bladeOnBack.Length; j++)
            {
                if (this.bladeOnBack[j] != null)
                {
                    this.bladeOnBack[j].SetActive(false);
                }
            }
            for (int k = 0; k < this.bladeCombine.Length; k++)
            {
                if (this.bladeCombine[k] != null)
                {
                    this.bladeCombine[k].SetActive(true);
                }
            }
        }
    }

    private void SlowTime()
    {
        Time.timeScale = this.fAttackTimeScale;
        PlayerManager.ins.Invoke("TimeRestore", this.fAttackTimeScale * this.fAttackTime_Slowing);
    }

    /// <summary>
    /// Switches between the zhongjia child (bArmor true) and the qingjia child, copying the chosen
    /// child's avatar into the shared Animator. Taking the armor off mid-jump hands over to
    /// JumpEnd. Otherwise an armored sprint state becomes sprint_qing and is sent to the Animator
    /// again.
    /// </summary>
    public void ChangePlayerModel(bool bArmor_)
    {
        this.bArmor = bArmor_;
        if (this.bArmor)
        {
            base.transform.FindChild("zhongjia").gameObject.SetActive(true);
            base.transform.FindChild("qingjia").gameObject.SetActive(false);
            this.playerAnimator.avatar = base.transform.FindChild("zhongjia").GetComponent<Animator>().avatar;
            this.SheathBlade();
        }
        else
        {
            base.transform.FindChild("zhongjia").gameObject.SetActive(false);
            base.transform.FindChild("qingjia").gameObject.SetActive(true);
            this.playerAnimator.avatar = base.transform.FindChild("qingjia").GetComponent<Animator>().avatar;
            // JumpEnd turns the jump into a fall or a landing with the new model.
            if (this.eMoveState == Enum_PlayerMoveState.jump)
            {
                this.JumpEnd();
            }
            else
            {
                if (this.eAnimatorState == Enum_PlayerAnimatorState.sprint)
                {
                    this.eAnimatorState = Enum_PlayerAnimatorState.sprint_qing;
                }
                this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
            }
        }
    }

    /// <summary>
    /// Menu version of ChangePlayerModel: the same model and avatar swap without touching movement
    /// or animation state.
    /// </summary>
    public void ChangePlayerModel_MainMenu(bool bArmor_)
    {
        this.bArmor = bArmor_;
        if (this.bArmor)
        {
            base.transform.FindChild("zhongjia").gameObject.SetActive(true);
            base.transform.FindChild("qingjia").gameObject.SetActive(false);
            this.playerAnimator.avatar = base.transform.FindChild("zhongjia").GetComponent<Animator>().avatar;
            this.SheathBlade();
        }
        else
        {
            base.transform.FindChild("zhongjia").gameObject.SetActive(false);
            base.transform.FindChild("qingjia").gameObject.SetActive(true);
            this.playerAnimator.avatar = base.transform.FindChild("qingjia").GetComponent<Animator>().avatar;
        }
    }

    public bool GetOnSurface()
    {
        return this.bOnSurface;
    }

    public Enum_PlayerAnimatorState GetAnimatorState()
    {
        return this.eAnimatorState;
    }

    public Enum_PlayerMoveState GetMoveState()
    {
        return this.eMoveState;
    }

    public Enum_AttackState GetAttackState()
    {
        return this.eAttackState;
    }

    public bool IsAttacking()
    {
        return this.bAttack;
    }

    public float GetRoadWidth()
    {
        return this.moveHorizon.fMaxDis;
    }

    public Vector3 GetCameraAim()
    {
        return this.playerCamera.GetCameraAim();
    }

    public Enum_PlayerSpeedState GetSpeedState()
    {
        return this.eSpeedState;
    }

    /// <summary>
    /// Any of these flags blocks damage and death: WuDi, temporary immunity during an armor change
    /// or skill, powerUp, the grow effect and its one-second tail, and a win.
    /// </summary>
    public bool IsImmunity()
    {
        return this.playerBuff.bImmunity || this.playerBuff.bImmunity_tmp || this.playerBuff.bPowerUp || this.playerBuff.bLarger || this.playerBuff.bLarger_delay || this.isWin;
    }

    /// <summary>
    /// Drops every immunity source at once, including the win flag.
    /// </summary>
    public void DecomposeRole()
    {
        this.playerBuff.bImmunity = false;
        this.playerBuff.bImmunity_tmp = false;
        this.playerBuff.bPowerUp = false;
        this.playerBuff.bLarger = false;
        this.playerBuff.bLarger_delay = false;
        this.isWin = false;
    }

    /// <summary>
    /// Starts the armor change at full energy. Anger empties, and the character stays immune until
    /// ChangeModel_New runs fCloseDoorDelay seconds later. A pending equip timer only logs.
    /// </summary>
    private void EquipArmor()
    {
        this.angerValue = 0f;
        this.bArmoring = true;
        this.playerBuff.bImmunity_tmp = true;
        Transform transform = EffectManager.LoadEffect("Bianshen", base.transform);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        if (this.iKeyEquip == -1)
        {
            this.iKeyEquip = TimeCounter.AddTimeData(this.fCloseDoorDelay, new TimeData.TimeOut(this.ChangeModel_New), null, true);
        }
        else
        {
            Debug.LogError("严重错误！");
        }
        // Second effect spawned unparented at world y 200.
        Transform transWuZhuang = EffectManager.LoadEffect("WuZhuang", null);
        transWuZhuang.position = new Vector3(0f, 200f, 0f);
        if (this.OnAngerChange != null)
        {
            this.OnAngerChange(this.angerValue, 0f, false, false);
        }
    }

    private void StopAndChangeModel(List<object> nouse)
    {
        this.bArmoring = false;
        this.playerBuff.bImmunity_tmp = false;
        this.SetPlayerInput(false);
        PlayerManager.ins.PauseGame_ForShow(Enum_PauseTypeForShow.PlayerShow);
        this.ChangePlayerModel(true);
        this.eMoveState = Enum_PlayerMoveState.sprint;
        this.AnimatorSprint();
    }

    private void RunAgain(List<object> nouse)
    {
        if (this.OnHeroEquipArmor != null)
        {
            this.OnHeroEquipArmor(this.bArmor);
        }
        this.IncompleteReset();
        this.SetPlayerInput(true);
        PlayerManager.ins.ResumeGame_ForShow(Enum_PauseTypeForShow.PlayerShow);
        this.StartCountAnger();
        Transform transform = EffectManager.LoadEffect("BianShenRoot_followhero", base.transform);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        if (this.iReduceEnergyKey == -1)
        {
            this.iReduceEnergyKey = TimeCounter.AddTimeData(this.fSubEnergyDeltaTime, new TimeData.TimeOut(this.ReduceEnergy), null, true);
        }
        else
        {
            Debug.LogError("重复的能量豆减少");
        }
        this.SetStatePowerUp(this.fStateTimeAfterBianShen);
    }

    /// <summary>
    /// Start-of-run charge: WuDi and speedUp for 999 s. While bCharging is set, Buff_DaoJuEffect
    /// ignores WuDi and AddSpeed pickups.
    /// </summary>
    public void ChargingStart()
    {
        GamePopupBLL.AddMissionFinishPopup("开局无敌冲刺", null);
        this.SetStateWuDi(999f);
        this.SetStateSpeedUp(999f);
        this.playerBuff.bCharging = true;
    }

    /// <summary>
    /// Ends the charge. WuDi is cleared directly, and RestoreSpeed clears bSpeedUp and its key and
    /// picks the speed from the remaining buffs.
    /// </summary>
    public void EndCharging()
    {
        this.playerBuff.bCharging = false;
        this.PlayerWuDi(Enum_PlayerWuDiState.None);
        this.RestoreSpeed(null);
    }

    /// <summary>
    /// Equip timer callback. It shows the zhongjia model, cuts any attack into a plain sprint,
    /// raises OnHeroEquipArmor, starts the anger and drain timers, and grants
    /// fStateTimeAfterBianShen seconds of powerUp.
    /// </summary>
    private void ChangeModel_New(List<object> nothing)
    {
        // Unity overloads == so that a destroyed object compares equal to null; this check only
        // logs.
        if (this == null)
        {
            Debug.LogError("this == null，请通知程序员");
        }
        this.iKeyEquip = -1;
        this.bArmoring = false;
        this.playerBuff.bImmunity_tmp = false;
        this.ChangePlayerModel(true);
        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Game_BianShen);
        // An attack in progress is cut short so that the armored sprint plays at once.
        if (this.bAttack || this.eAnimatorState == Enum_PlayerAnimatorState.attackEnd)
        {
            this.bAttack = false;
            this.eAnimatorState = Enum_PlayerAnimatorState.sprint;
            this.playerAnimator.Play("sprint.sprint");
        }
        if (this.OnHeroEquipArmor != null)
        {
            this.OnHeroEquipArmor(this.bArmor);
        }
        this.StartCountAnger();
        Transform transform = EffectManager.LoadEffect("BianShenRoot_followhero", base.transform);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
        if (this.iReduceEnergyKey == -1)
        {
            this.iReduceEnergyKey = TimeCounter.AddTimeData(this.fSubEnergyDeltaTime, new TimeData.TimeOut(this.ReduceEnergy), null, true);
        }
        else
        {
            Debug.LogError("重复的能量豆减少");
        }
        this.SetStatePowerUp(this.fStateTimeAfterBianShen);
    }

    /// <summary>
    /// Starts taking the armor off; ignored after a win or while a change is pending.
    /// OnHeroEquipArmor(false) is raised now, but the model changes only when
    /// EndAndChangeModel_qing fires fUnequipDelay seconds later.
    /// </summary>
    private void UnEquipArmor()
    {
        if (this.isWin || this.bArmoring)
        {
            return;
        }
        this.bArmoring = true;
        if (this.OnHeroEquipArmor != null)
        {
            this.OnHeroEquipArmor(false);
        }
        EffectManager.LoadBianShenBack();
        if (this.iKeyUnEquip == -1)
        {
            this.iKeyUnEquip = TimeCounter.AddTimeData(this.fUnequipDelay, new TimeData.TimeOut(this.EndAndChangeModel_qing), null, true);
        }
        else
        {
            Debug.LogError("严重错误");
        }
        Transform transform = EffectManager.LoadEffect("BianShenBack_followHero", base.transform);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Unequip timer callback: shows the qingjia model and drops any attack into the light sprint.
    /// </summary>
    private void EndAndChangeModel_qing(List<object> nouse)
    {
        this.iKeyUnEquip = -1;
        this.bArmoring = false;
        CountTools.UM_Event(CountTools.Enum_UM_EventID.Event_XieJia, false, null, 0, 0, 0, 0);
        this.ChangePlayerModel(false);
        if (this.bAttack || this.eAnimatorState == Enum_PlayerAnimatorState.attackEnd)
        {
            this.bAttack = false;
            this.eAnimatorState = Enum_PlayerAnimatorState.sprint_qing;
            this.playerAnimator.Play("sprint.sprint_qingjia");
        }
    }

    /// <summary>
    /// Energy drain tick. While armored it reschedules itself before anything else, so the chain
    /// keeps running through death, skill shows and HuanJing, which only skip the drain. Once
    /// bArmor is false, the chain stops. The drain is iSubEnergyNum minus the hero keep bonus, for
    /// example 1 - 0.3 = 0.7 per tick.
    /// </summary>
    private void ReduceEnergy(List<object> list)
    {
        if (this == null)
        {
            Debug.LogError("this == null，请通知程序员");
        }
        if (this.iReduceEnergyKey == -1)
        {
            Debug.LogError("已重置？？非常奇怪");
        }
        else
        {
            this.iReduceEnergyKey = -1;
        }
        // Reschedule first; the checks below skip only this tick's drain.
        if (this.bArmor)
        {
            this.iReduceEnergyKey = TimeCounter.AddTimeData(this.fSubEnergyDeltaTime, new TimeData.TimeOut(this.ReduceEnergy), null, true);
        }
        else
        {
            return;
        }
        if (this.dead)
        {
            return;
        }
        if (this.bCastSkill)
        {
            return;
        }
        if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
        {
            return;
        }
        float fDrain = this.iSubEnergyNum;
        fDrain -= this.AdditionalEnergyKeep_ByHero();
        // Energy above the cap is pulled down to it instead of being drained on this tick.
        if (this.iEnergy > this.iMaxEnergy)
        {
            this.iEnergy = this.iMaxEnergy;
        }
        else
        {
            this.iEnergy -= fDrain;
        }
        if (this.iEnergy < 0f)
        {
            this.iEnergy = 0f;
        }
        if (this.OnNengLiangChange != null)
        {
            this.OnNengLiangChange(this.iEnergy, this.iMaxEnergy, 0);
        }
        // An empty bar starts taking the armour off; CancelInvoke stops pending Invokes, and a
        // pending time-scale restore or end of the grow immunity is run at once.
        if (0f >= this.iEnergy)
        {
            bool bPendingRestore = base.IsInvoking("TimeRestore");
            bool bPendingEndImmunity = base.IsInvoking("EndSmaller_EndImmunity");
            base.CancelInvoke();
            if (bPendingRestore)
            {
                this.TimeRestore();
            }
            if (bPendingEndImmunity)
            {
                this.EndSmaller_EndImmunity();
            }
            this.UnEquipArmor();
        }
    }

    /// <summary>
    /// Subtracts iHurt hearts (a negative value adds) and floors them at 0. OnHeartChange is raised
    /// only for an actual loss, but the injured UI effect shows for any non-zero value. It returns
    /// false when the hearts reach 0, after calling DoDead. An iHurt of 0 does nothing and returns
    /// true.
    /// </summary>
    private bool ChangeHeart(int iHurt)
    {
        if (iHurt != 0)
        {
            int iHeartOld = this.iHeart;
            this.iHeart -= iHurt;
            if (this.iHeart < 0)
            {
                this.iHeart = 0;
            }
            int iHeartLost = iHeartOld - this.iHeart;
            if (this.OnHeartChange != null && iHeartLost > 0)
            {
                this.OnHeartChange(this.iHeart, this.iMaxHeart, iHeartLost);
            }
            GameMainBLL.ins.uiRootBLL.ShowUIEffect("UI_HeroBeInjured", Vector3.zero, Vector3.one);
            if (this.iHeart <= 0)
            {
                this.DoDead();
                return false;
            }
        }
        return true;
    }

    public void PlayAnimation(Enum_PlayerAnimationName name)
    {
        if (this.currentAnim != name)
        {
            this.currentAnim = name;
        }
    }

    /// <summary>
    /// Each swipe goes to one of three tables: HuanJing, attacking or moving. In HuanJing, up, down
    /// and attack do nothing. Left and right also use the attacking table while the animator is in
    /// attackEnd.
    /// </summary>
    public void CommandUp()
    {
        if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
        {
        }
        else if (this.bAttack)
        {
            this.CommandUp_Attacking();
        }
        else
        {
            this.CommandUp_Moving();
        }
    }

    public void CommandLeft()
    {
        if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
        {
            this.CommandLeft_Huanjing();
        }
        else if (this.bAttack || this.eAnimatorState == Enum_PlayerAnimatorState.attackEnd)
        {
            this.CommandLeft_Attacking();
        }
        else
        {
            this.CommandLeft_Moving();
        }
    }

    public void CommandRight()
    {
        if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
        {
            this.CommandRight_Huanjing();
        }
        else if (this.bAttack || this.eAnimatorState == Enum_PlayerAnimatorState.attackEnd)
        {
            this.CommandRight_Attacking();
        }
        else
        {
            this.CommandRight_Moving();
        }
    }

    public void CommandDown()
    {
        if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
        {
        }
        else if (this.bAttack)
        {
            this.CommandDown_Attacking();
        }
        else
        {
            this.CommandDown_Moving();
        }
    }

    public void CommandAttack()
    {
        if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
        {
        }
        else if (this.bAttack)
        {
            this.CommandAttack_Attacking();
        }
        else
        {
            this.CommandAttack_Moving();
        }
    }

    /// <summary>
    /// Jump. From sprint, or from a grounded slide whose timer is cancelled, it jumps at once.
    /// During a lane move or a fall it saves Up for later; during a jump it is dropped.
    /// </summary>
    public void CommandUp_Moving()
    {
        Enum_PlayerStateChange enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
        switch (this.eMoveState)
        {
            case Enum_PlayerMoveState.idle:
                Debug.Log("不存在的动作状态");
                return;
            case Enum_PlayerMoveState.left:
            case Enum_PlayerMoveState.right:
            case Enum_PlayerMoveState.jumpDown:
                enum_PlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                break;
            case Enum_PlayerMoveState.crouch:
                // A slide in the air cannot jump yet, so Up waits for a later replay.
                if (this.bOnSurface)
                {
                    this.CrouchInterrupt();
                    enum_PlayerStateChange = Enum_PlayerStateChange.changeImmediately;
                }
                else
                {
                    enum_PlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                }
                break;
            case Enum_PlayerMoveState.sprint:
                enum_PlayerStateChange = Enum_PlayerStateChange.changeImmediately;
                break;
            case Enum_PlayerMoveState.jump:
                enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            default:
                Debug.Log("不存在的动作状态");
                return;
        }
        switch (enum_PlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                break;
            case Enum_PlayerStateChange.saveForwhile_moveEnd:
                if (this.eSavedAnimatorCommond_moveEnd == SwipeDir.None)
                {
                    this.eSavedAnimatorCommond_moveEnd = SwipeDir.Up;
                }
                break;
            case Enum_PlayerStateChange.changeImmediately:
                // Gravity is reset to base before the force, so leftover fall gravity does not
                // shorten the jump.
                Physics.gravity = this.baseGravity * this.fJumpHeightRate;
                base.rigidbody.AddForce(0f, this.fJumpForce, 0f);
                this.eSavedAnimatorCommond_moveEnd = SwipeDir.None;
                this.eMoveState = Enum_PlayerMoveState.jump;
                this.playerCount.AddPlayerActionTime(Enum_PlayerAction.Jump);
                this.ShortTheCapsule();
                if (this.eAnimatorState == Enum_PlayerAnimatorState.attackEnd)
                {
                    this.SheathBlade();
                }
                this.eAnimatorState = Enum_PlayerAnimatorState.jump;
                if (this.playerAnimator)
                {
                    this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
                }
                break;
            default:
                Debug.Log("不存在的动作改变类型");
                break;
        }
    }

    /// <summary>
    /// Left move. From sprint or a right move it changes lane with the crouchLeft animation unless
    /// airborne. From a slide, jump or fall it changes lane without touching the animation. During
    /// a left move it saves Left. The move is refused at the left edge or while turning at a
    /// T-shaped node.
    /// </summary>
    public void CommandLeft_Moving()
    {
        Enum_PlayerStateChange enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
        switch (this.eMoveState)
        {
            case Enum_PlayerMoveState.idle:
                Debug.Log("不存在的动作状态");
                return;
            case Enum_PlayerMoveState.left:
                enum_PlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                break;
            case Enum_PlayerMoveState.right:
            case Enum_PlayerMoveState.sprint:
                enum_PlayerStateChange = Enum_PlayerStateChange.changeImmediately;
                break;
            case Enum_PlayerMoveState.crouch:
            case Enum_PlayerMoveState.jump:
            case Enum_PlayerMoveState.jumpDown:
                enum_PlayerStateChange = Enum_PlayerStateChange.moveWithNoAction;
                break;
            default:
                Debug.Log("不存在的动作状态");
                return;
        }
        switch (enum_PlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                break;
            case Enum_PlayerStateChange.saveForwhile_moveEnd:
                if (this.eSavedAnimatorCommond_moveEnd == SwipeDir.None)
                {
                    this.eSavedAnimatorCommond_moveEnd = SwipeDir.Left;
                }
                break;
            case Enum_PlayerStateChange.changeImmediately:
                if (!this.CanLeftMove())
                {
                    break;
                }
                this.DoLeftMove();
                this.eMoveState = Enum_PlayerMoveState.left;
                if (this.eAnimatorState != Enum_PlayerAnimatorState.jump && this.eAnimatorState != Enum_PlayerAnimatorState.jumpDown)
                {
                    this.eAnimatorState = Enum_PlayerAnimatorState.crouchLeft;
                    this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
                }
                break;
            case Enum_PlayerStateChange.moveWithNoAction:
                if (!this.CanLeftMove())
                {
                    break;
                }
                this.DoLeftMove();
                this.eMoveState = Enum_PlayerMoveState.left;
                break;
            default:
                Debug.Log("不存在的动作改变类型");
                break;
        }
    }

    /// <summary>
    /// Mirror of CommandLeft_Moving for the right lane.
    /// </summary>
    public void CommandRight_Moving()
    {
        Enum_PlayerStateChange enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
        switch (this.eMoveState)
        {
            case Enum_PlayerMoveState.idle:
                Debug.Log("不存在的动作状态");
                return;
            case Enum_PlayerMoveState.left:
            case Enum_PlayerMoveState.sprint:
                enum_PlayerStateChange = Enum_PlayerStateChange.changeImmediately;
                break;
            case Enum_PlayerMoveState.right:
                enum_PlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                break;
            case Enum_PlayerMoveState.crouch:
            case Enum_PlayerMoveState.jump:
            case Enum_PlayerMoveState.jumpDown:
                enum_PlayerStateChange = Enum_PlayerStateChange.moveWithNoAction;
                break;
            default:
                Debug.Log("不存在的动作状态");
                return;
        }
        switch (enum_PlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                break;
            case Enum_PlayerStateChange.saveForwhile_moveEnd:
                if (this.eSavedAnimatorCommond_moveEnd == SwipeDir.None)
                {
                    this.eSavedAnimatorCommond_moveEnd = SwipeDir.Right;
                }
                break;
            case Enum_PlayerStateChange.changeImmediately:
                if (!this.CanRightMove())
                {
                    break;
                }
                this.DoRightMove();
                this.eMoveState = Enum_PlayerMoveState.right;
                if (this.eAnimatorState != Enum_PlayerAnimatorState.jump && this.eAnimatorState != Enum_PlayerAnimatorState.jumpDown)
                {
                    this.eAnimatorState = Enum_PlayerAnimatorState.crouchRight;
                    this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
                }
                break;
            case Enum_PlayerStateChange.moveWithNoAction:
                if (!this.CanRightMove())
                {
                    break;
                }
                this.DoRightMove();
                this.eMoveState = Enum_PlayerMoveState.right;
                break;
            default:
                Debug.Log("不存在的动作改变类型");
                break;
        }
    }

    /// <summary>
    /// Slide. From sprint, jump or fall it pushes down with 600 units of force, shortens the
    /// capsule and schedules CrouchEnd after fCrouchTime. A slide already running drops the swipe;
    /// during a lane move it is saved.
    /// </summary>
    public void CommandDown_Moving()
    {
        Enum_PlayerStateChange enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
        switch (this.eMoveState)
        {
            case Enum_PlayerMoveState.idle:
                Debug.Log("不存在的动作状态");
                return;
            case Enum_PlayerMoveState.left:
            case Enum_PlayerMoveState.right:
                enum_PlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                break;
            case Enum_PlayerMoveState.crouch:
                enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            case Enum_PlayerMoveState.sprint:
            case Enum_PlayerMoveState.jump:
            case Enum_PlayerMoveState.jumpDown:
                enum_PlayerStateChange = Enum_PlayerStateChange.changeImmediately;
                break;
            default:
                Debug.Log("不存在的动作状态");
                return;
        }
        switch (enum_PlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                break;
            case Enum_PlayerStateChange.saveForwhile_moveEnd:
                if (this.eSavedAnimatorCommond_moveEnd == SwipeDir.None)
                {
                    this.eSavedAnimatorCommond_moveEnd = SwipeDir.Down;
                }
                break;
            case Enum_PlayerStateChange.changeImmediately:
                // From the air, the downward force pulls the character to the ground for the
                // slide.
                base.rigidbody.AddForce(Vector3.down * 600f);
                this.eSavedAnimatorCommond_moveEnd = SwipeDir.None;
                this.eMoveState = Enum_PlayerMoveState.crouch;
                this.playerCount.AddPlayerActionTime(Enum_PlayerAction.Slide);
                this.ShortTheCapsule();
                if (this.eAnimatorState == Enum_PlayerAnimatorState.attackEnd)
                {
                    this.SheathBlade();
                }
                this.eAnimatorState = Enum_PlayerAnimatorState.crouchWalk;
                if (this.playerAnimator)
                {
                    this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
                }
                this.eLegState = Enum_LegOnlyLayerState.idle;
                this.playerAnimator.SetInteger("iLegOnlyLayerState", (int)this.eLegState);
                this.iCrouchKey = TimeCounter.AddTimeData(this.fCrouchTime, new TimeData.TimeOut(this.CrouchEnd), null, true);
                break;
            default:
                Debug.Log("不存在的动作改变类型");
                break;
        }
    }

    /// <summary>
    /// An attack starts only from sprint: the first swing of the combo, with the attack start
    /// position saved.
    /// </summary>
    public void CommandAttack_Moving()
    {
        Enum_PlayerStateChange enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
        switch (this.eMoveState)
        {
            case Enum_PlayerMoveState.idle:
                Debug.Log("不存在的动作状态");
                return;
            case Enum_PlayerMoveState.left:
            case Enum_PlayerMoveState.right:
            case Enum_PlayerMoveState.crouch:
            case Enum_PlayerMoveState.jump:
            case Enum_PlayerMoveState.jumpDown:
                enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            case Enum_PlayerMoveState.sprint:
                enum_PlayerStateChange = Enum_PlayerStateChange.changeImmediately;
                break;
            default:
                Debug.Log("不存在的动作状态");
                return;
        }
        switch (enum_PlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                break;
            case Enum_PlayerStateChange.saveForwhile_moveEnd:
                if (this.eSavedAnimatorCommond_moveEnd == SwipeDir.None)
                {
                    this.eSavedAnimatorCommond_moveEnd = SwipeDir.Down;
                }
                break;
            case Enum_PlayerStateChange.changeImmediately:
                this.bAttack = true;
                this.eAttackState = Enum_AttackState.attack1;
                this.attackManager.SaveAttackStartPos();
                this.eAnimatorState = Enum_PlayerAnimatorState.attackBegin;
                if (this.playerAnimator)
                {
                    this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
                }
                break;
            default:
                Debug.Log("不存在的动作改变类型");
                break;
        }
    }

    /// <summary>
    /// Up during an attack. From sprint or a grounded slide, the attack ends now with Up saved, and
    /// AttackEnd replays the jump through the queue. During a move or fall, Up waits for the move
    /// to end.
    /// </summary>
    public void CommandUp_Attacking()
    {
        Enum_PlayerStateChange enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
        switch (this.eMoveState)
        {
            case Enum_PlayerMoveState.left:
            case Enum_PlayerMoveState.right:
            case Enum_PlayerMoveState.jumpDown:
                enum_PlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                break;
            case Enum_PlayerMoveState.idle:
            case Enum_PlayerMoveState.jump:
                enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            case Enum_PlayerMoveState.crouch:
                if (this.bOnSurface)
                {
                    this.CrouchInterrupt();
                    enum_PlayerStateChange = Enum_PlayerStateChange.changeImmediately;
                }
                else
                {
                    enum_PlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                }
                break;
            case Enum_PlayerMoveState.sprint:
                enum_PlayerStateChange = Enum_PlayerStateChange.changeImmediately;
                break;
            default:
                Debug.Log("不存在的动作状态");
                return;
        }
        switch (enum_PlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                break;
            case Enum_PlayerStateChange.saveForwhile_moveEnd:
                if (this.eSavedAnimatorCommond_moveEnd == SwipeDir.None)
                {
                    this.eSavedAnimatorCommond_moveEnd = SwipeDir.Up;
                }
                break;
            case Enum_PlayerStateChange.changeImmediately:
                this.eSavedAnimatorCommond_attackEnd = SwipeDir.Up;
                this.AttackEnd();
                break;
            case Enum_PlayerStateChange.actionOnlyLeg:
                base.rigidbody.AddForce(0f, this.fJumpForce, 0f);
                this.eSavedAnimatorCommond_moveEnd = SwipeDir.None;
                this.eMoveState = Enum_PlayerMoveState.jump;
                this.ShortTheCapsule();
                this.eLegState = Enum_LegOnlyLayerState.jump;
                if (this.playerAnimator)
                {
                    this.playerAnimator.SetInteger("iLegOnlyLayerState", (int)this.eLegState);
                }
                break;
            default:
                Debug.Log("不存在的动作改变类型");
                break;
        }
    }

    /// <summary>
    /// Left during an attack. From sprint or a right move the lane changes and only the leg layer
    /// plays the move, while the upper body keeps attacking; a leg layer in its jump pose keeps it.
    /// A left move or slide in progress saves Left.
    /// </summary>
    public void CommandLeft_Attacking()
    {
        Enum_PlayerStateChange enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
        switch (this.eMoveState)
        {
            case Enum_PlayerMoveState.idle:
                enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            case Enum_PlayerMoveState.left:
            case Enum_PlayerMoveState.crouch:
                enum_PlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                break;
            case Enum_PlayerMoveState.right:
            case Enum_PlayerMoveState.sprint:
                enum_PlayerStateChange = Enum_PlayerStateChange.actionOnlyLeg;
                break;
            case Enum_PlayerMoveState.jump:
            case Enum_PlayerMoveState.jumpDown:
                enum_PlayerStateChange = Enum_PlayerStateChange.moveWithNoAction;
                break;
            default:
                Debug.Log("不存在的动作状态");
                return;
        }
        switch (enum_PlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                break;
            case Enum_PlayerStateChange.saveForwhile_moveEnd:
                if (this.eSavedAnimatorCommond_moveEnd == SwipeDir.None)
                {
                    this.eSavedAnimatorCommond_moveEnd = SwipeDir.Left;
                }
                break;
            case Enum_PlayerStateChange.actionOnlyLeg:
                if (!this.CanLeftMove())
                {
                    break;
                }
                this.DoLeftMove();
                this.eMoveState = Enum_PlayerMoveState.left;
                if (this.eLegState != Enum_LegOnlyLayerState.jump)
                {
                    this.eLegState = Enum_LegOnlyLayerState.left;
                    this.playerAnimator.SetInteger("iLegOnlyLayerState", (int)this.eLegState);
                }
                break;
            case Enum_PlayerStateChange.moveWithNoAction:
                if (!this.CanLeftMove())
                {
                    break;
                }
                this.DoLeftMove();
                this.eMoveState = Enum_PlayerMoveState.left;
                break;
            default:
                Debug.Log("不存在的动作改变类型");
                break;
        }
    }

    /// <summary>
    /// Mirror of CommandLeft_Attacking for the right lane.
    /// </summary>
    public void CommandRight_Attacking()
    {
        Enum_PlayerStateChange enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
        switch (this.eMoveState)
        {
            case Enum_PlayerMoveState.idle:
                enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            case Enum_PlayerMoveState.left:
            case Enum_PlayerMoveState.sprint:
                enum_PlayerStateChange = Enum_PlayerStateChange.actionOnlyLeg;
                break;
            case Enum_PlayerMoveState.right:
            case Enum_PlayerMoveState.crouch:
                enum_PlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                break;
            case Enum_PlayerMoveState.jump:
            case Enum_PlayerMoveState.jumpDown:
                enum_PlayerStateChange = Enum_PlayerStateChange.moveWithNoAction;
                break;
            default:
                Debug.Log("不存在的动作状态");
                return;
        }
        switch (enum_PlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                break;
            case Enum_PlayerStateChange.saveForwhile_moveEnd:
                if (this.eSavedAnimatorCommond_moveEnd == SwipeDir.None)
                {
                    this.eSavedAnimatorCommond_moveEnd = SwipeDir.Right;
                }
                break;
            case Enum_PlayerStateChange.actionOnlyLeg:
                if (!this.CanRightMove())
                {
                    break;
                }
                this.DoRightMove();
                this.eMoveState = Enum_PlayerMoveState.right;
                if (this.eLegState != Enum_LegOnlyLayerState.jump)
                {
                    this.eLegState = Enum_LegOnlyLayerState.right;
                    this.playerAnimator.SetInteger("iLegOnlyLayerState", (int)this.eLegState);
                }
                break;
            case Enum_PlayerStateChange.moveWithNoAction:
                if (!this.CanRightMove())
                {
                    break;
                }
                this.DoRightMove();
                this.eMoveState = Enum_PlayerMoveState.right;
                break;
            default:
                Debug.Log("不存在的动作改变类型");
                break;
        }
    }

    /// <summary>
    /// Down during an attack. From sprint, jump or fall the attack ends now with Down saved for
    /// replay. During a lane move it is saved; during a slide it is dropped.
    /// </summary>
    public void CommandDown_Attacking()
    {
        Enum_PlayerStateChange enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
        switch (this.eMoveState)
        {
            case Enum_PlayerMoveState.idle:
                enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            case Enum_PlayerMoveState.left:
            case Enum_PlayerMoveState.right:
                enum_PlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                break;
            case Enum_PlayerMoveState.crouch:
                enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            case Enum_PlayerMoveState.sprint:
            case Enum_PlayerMoveState.jump:
            case Enum_PlayerMoveState.jumpDown:
                enum_PlayerStateChange = Enum_PlayerStateChange.changeImmediately;
                break;
            default:
                Debug.Log("不存在的动作状态");
                return;
        }
        switch (enum_PlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                break;
            case Enum_PlayerStateChange.saveForwhile_moveEnd:
                if (this.eSavedAnimatorCommond_moveEnd == SwipeDir.None)
                {
                    this.eSavedAnimatorCommond_moveEnd = SwipeDir.Down;
                }
                break;
            case Enum_PlayerStateChange.changeImmediately:
                this.eSavedAnimatorCommond_attackEnd = SwipeDir.Down;
                this.AttackEnd();
                break;
            default:
                Debug.Log("不存在的动作改变类型");
                break;
        }
    }

    /// <summary>
    /// Attack while attacking. From sprint, idle or a fall it marks Attack in the attack-end slot
    /// (the first request wins), and AttackEnd turns that into the next swing. Other states drop
    /// it.
    /// </summary>
    public void CommandAttack_Attacking()
    {
        Enum_PlayerStateChange enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
        switch (this.eMoveState)
        {
            case Enum_PlayerMoveState.idle:
            case Enum_PlayerMoveState.sprint:
            case Enum_PlayerMoveState.jumpDown:
                enum_PlayerStateChange = Enum_PlayerStateChange.saveForwhile_attackEnd;
                break;
            case Enum_PlayerMoveState.left:
            case Enum_PlayerMoveState.right:
            case Enum_PlayerMoveState.crouch:
            case Enum_PlayerMoveState.jump:
                enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            default:
                Debug.Log("不存在的动作状态");
                return;
        }
        switch (enum_PlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                break;
            case Enum_PlayerStateChange.saveForwhile_attackEnd:
                if (this.eSavedAnimatorCommond_attackEnd == SwipeDir.None)
                    this.eSavedAnimatorCommond_attackEnd = SwipeDir.Attack;
                break;
            default:
                Debug.Log("不存在的动作改变类型");
                break;
        }
    }

    /// <summary>
    /// Advances the combo attack1 → 2 → 3 → 4 → 1, saving the start position and drawing the blade
    /// for each swing.
    /// </summary>
    public void ContinueAttack()
    {
        if (!this.bAttack)
        {
            Debug.Log("卧槽，ContinueAttack里竟然不处于攻击状态");
        }
        switch (this.eAttackState)
        {
            case Enum_AttackState.attack1:
                this.eAttackState = Enum_AttackState.attack2;
                this.attackManager.SaveAttackStartPos();
                this.DrawBlade();
                break;
            case Enum_AttackState.attack2:
                this.eAttackState = Enum_AttackState.attack3;
                this.attackManager.SaveAttackStartPos();
                this.DrawBlade();
                break;
            case Enum_AttackState.attack3:
                this.eAttackState = Enum_AttackState.attack4;
                this.attackManager.SaveAttackStartPos();
                this.DrawBlade();
                break;
            case Enum_AttackState.attack4:
                this.eAttackState = Enum_AttackState.attack1;
                this.attackManager.SaveAttackStartPos();
                this.DrawBlade();
                break;
            case Enum_AttackState.crouchAttack:
                break;
            case Enum_AttackState.attack5:
                Debug.Log("卧槽，ContinueAttack里出现重大错误，attack5");
                break;
            default:
                Debug.Log("卧槽，ContinueAttack里出现重大错误");
                break;
        }
    }

    /// <summary>
    /// HuanJing lane change. It never changes the animation, and only the left, right and sprint
    /// states accept it.
    /// </summary>
    private void CommandLeft_Huanjing()
    {
        Enum_PlayerStateChange enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
        switch (this.eMoveState)
        {
            case Enum_PlayerMoveState.idle:
                enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            case Enum_PlayerMoveState.left:
                enum_PlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                break;
            case Enum_PlayerMoveState.right:
            case Enum_PlayerMoveState.sprint:
                enum_PlayerStateChange = Enum_PlayerStateChange.moveWithNoAction;
                break;
            default:
                Debug.Log("不存在的动作状态");
                return;
        }
        switch (enum_PlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                break;
            case Enum_PlayerStateChange.saveForwhile_moveEnd:
                if (this.eSavedAnimatorCommond_moveEnd == SwipeDir.None)
                {
                    this.eSavedAnimatorCommond_moveEnd = SwipeDir.Left;
                }
                break;
            case Enum_PlayerStateChange.moveWithNoAction:
                if (!this.CanLeftMove())
                {
                    break;
                }
                this.DoLeftMove();
                this.eMoveState = Enum_PlayerMoveState.left;
                break;
            default:
                Debug.Log("不存在的动作改变类型");
                break;
        }
    }

    /// <summary>
    /// Mirror of CommandLeft_Huanjing for the right lane.
    /// </summary>
    private void CommandRight_Huanjing()
    {
        Enum_PlayerStateChange enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
        switch (this.eMoveState)
        {
            case Enum_PlayerMoveState.idle:
                enum_PlayerStateChange = Enum_PlayerStateChange.forbidden;
                break;
            case Enum_PlayerMoveState.left:
            case Enum_PlayerMoveState.sprint:
                enum_PlayerStateChange = Enum_PlayerStateChange.moveWithNoAction;
                break;
            case Enum_PlayerMoveState.right:
                enum_PlayerStateChange = Enum_PlayerStateChange.saveForwhile_moveEnd;
                break;
            default:
                Debug.Log("不存在的动作状态");
                return;
        }
        switch (enum_PlayerStateChange)
        {
            case Enum_PlayerStateChange.forbidden:
                return;
            case Enum_PlayerStateChange.saveForwhile_moveEnd:
                if (this.eSavedAnimatorCommond_moveEnd == SwipeDir.None)
                {
                    this.eSavedAnimatorCommond_moveEnd = SwipeDir.Right;
                }
                break;
            case Enum_PlayerStateChange.moveWithNoAction:
                if (!this.CanRightMove())
                {
                    break;
                }
                this.DoRightMove();
                this.eMoveState = Enum_PlayerMoveState.right;
                break;
            default:
                Debug.Log("不存在的动作改变类型");
                break;
        }
    }

    /// <summary>
    /// Starts the slide toward the next lane to the left. It expects CanLeftMove to have passed, so
    /// the current lane is not Left. Clearing the saved move means a queued swipe is used up by
    /// this move.
    /// </summary>
    public void DoLeftMove()
    {
        this.playerCount.AddPlayerActionTime(Enum_PlayerAction.MoveLeft);
        this.playerCurrentRoad--;
        this.moveHorizon.eMoveState = Enum_HorizonMoveState.LeftMoving;
        switch (this.playerCurrentRoad)
        {
            case Enum_PlayerCurrentRoad.Left:
                this.moveHorizon.fCurAim = this.moveHorizon.fMaxDis;
                break;
            case Enum_PlayerCurrentRoad.Middle:
                this.moveHorizon.fCurAim = 0f;
                break;
            case Enum_PlayerCurrentRoad.Right:
            default:
                Debug.Log("在CommondLeft中出现错误，无效的playerCurrentRoad");
                break;
        }
        this.eSavedAnimatorCommond_moveEnd = SwipeDir.None;
    }

    /// <summary>
    /// Mirror of DoLeftMove. The aim for the right lane is -fMaxDis.
    /// </summary>
    public void DoRightMove()
    {
        this.playerCount.AddPlayerActionTime(Enum_PlayerAction.MoveRight);
        this.playerCurrentRoad++;
        this.moveHorizon.eMoveState = Enum_HorizonMoveState.RightMoving;
        switch (this.playerCurrentRoad)
        {
            case Enum_PlayerCurrentRoad.Right:
                this.moveHorizon.fCurAim = -this.moveHorizon.fMaxDis;
                break;
            case Enum_PlayerCurrentRoad.Middle:
                this.moveHorizon.fCurAim = 0f;
                break;
            case Enum_PlayerCurrentRoad.Left:
            default:
                Debug.Log("在CommondRight中出现错误，无效的playerCurrentRoad");
                break;
        }
        this.eSavedAnimatorCommond_moveEnd = SwipeDir.None;
    }

    /// <summary>
    /// Ignored while immune. Otherwise it records analytics and the death point, pushes the body
    /// back and retags it PlayerDead. It clears the slide timer, commands, buffs, hooks and special
    /// timers, and disables input. It pauses the boss and the road delete counters, schedules the
    /// death wave after 0.5 s, and starts the game-over coroutine with no delay.
    /// </summary>
    public void DoDead()
    {
        if (this.IsImmunity() || this.isWin)
        {
            return;
        }
        int level = GodBLL.roleData[(int)GodBLL.roleType].level;
        int levelWeapon = GodBLL.roleData[(int)GodBLL.roleType].levelWeapon;
        int levelCamail = GodBLL.roleData[(int)GodBLL.roleType].levelCamail;
        int levelShoes = GodBLL.roleData[(int)GodBLL.roleType].levelShoes;
        CountTools.UM_Event(CountTools.Enum_UM_EventID.Event_HeroDead, this.bArmor, GodBLL.roleType.ToString(), level, levelWeapon, levelCamail, levelShoes);
        this.posDead = base.transform.position;
        this.dead = true;
        this.playerCount.PlayerDead();
        base.rigidbody.AddForce(-base.transform.forward * this.fBackForceDieing);
        base.transform.tag = "PlayerDead";
        if (this.eMoveState == Enum_PlayerMoveState.crouch)
        {
            TimeCounter.ClearTimeData(this.iCrouchKey);
        }
        this.ClearCommand();
        this.ClearBuffs();
        this.ClearCallback();
        this.ClearSpecialTimeCounter();
        this.SetPlayerInput(false);
        BasicBoss.Pause();
        TimeCounter.AddTimeData(0.5f, new TimeData.TimeOut(this.ActionAfterDead), null, false);
        GodBLL.gameState = Enum_GameState.Game_UI_Pause;
        base.StartCoroutine(this.GameOverEvent(false, 0f));
        this.eAnimatorState = Enum_PlayerAnimatorState.dead;
        this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
        if (ConstValue.isEndless && BasicBoss.AliveAndActive())
        {
            BasicBoss.ins.InitBoss_ForEndless();
        }
        RoadManager.ins.PauseAllDeleteCounter();
        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Player_Dead);
        TimeCounter.PauseSomeCounter();
    }

    /// <summary>
    /// Revives in place: back to the death point on the middle or left lane, tagged Player, hearts
    /// refilled and input restored, and the run resumes armored with WuDi. eReviveType becomes
    /// NoumenonRevive, so levels now come from bestRoleData.
    /// </summary>
    public void DoRevive()
    {
        base.transform.position = this.posDead;
        this.dead = false;
        PlayerManager.eReviveType = Enum_PlayerReviveType.NoumenonRevive;
        this.IncompleteReset();
        this.ResetPlayerPos_H();
        base.transform.tag = "Player";
        BasicBoss.Resume();
        this.SetPlayerMaxHeart();
        this.iHeart = this.iMaxHeart;
        if (this.OnHeartChange != null)
        {
            this.OnHeartChange(this.iHeart, this.iMaxHeart, 0);
        }
        this.SetPlayerInput(true);
        EffectManager.LoadEffect("Player_Revive", base.transform, Vector3.zero, Quaternion.identity);
        this.StartWithArmor();
        this.Buff_DaoJuEffect(Enum_ItemSingleEffect.WuDi);
        RoadManager.ins.ResumeAllDeleteCounter();
        TimeCounter.ResumeSomeCounter();
    }

    /// <summary>
    /// Spawns the skill wave on the character's lane. Weapon level 3 or 4 adds one wave in a
    /// neighbouring lane; level 5 and up adds both sides. It also stores how long the skill show
    /// ran in fTimeSkillDelay.
    /// </summary>
    public void DoSkill()
    {
        this.fTimeSkillDelay = Time.time - this.fTimeStartSkill;
        int levelWeapon = this.GetRoleLevelWeapon();
        Transform transform = EffectManager.LoadEffect(this.GetSkillPrebName(), null);
        transform.position = base.transform.position;
        transform.parent = base.transform.parent;
        transform.position = base.transform.position;
        transform.rotation = base.transform.rotation;
        // The side wave goes to local left for 1 and to local right for -1, one lane width away.
        // From the middle the side is random: Random.Range(0, 2) gives 0 or 1, and 0 maps to -1.
        // From the left lane it always goes right, and from the right lane always left.
        if (levelWeapon > 2 && levelWeapon < 5)
        {
            int iLaneDir = UnityEngine.Random.Range(0, 2);
            if (this.playerCurrentRoad == Enum_PlayerCurrentRoad.Middle)
            {
                if (iLaneDir != 1)
                {
                    iLaneDir = -1;
                }
            }
            else if (this.playerCurrentRoad == Enum_PlayerCurrentRoad.Left)
            {
                iLaneDir = -1;
            }
            else
            {
                iLaneDir = 1;
            }
            Transform transSideWave = EffectManager.LoadEffect(this.GetSkillPrebName(), null);
            transSideWave.position = base.transform.position;
            transSideWave.parent = base.transform.parent;
            transSideWave.position = base.transform.position;
            transSideWave.rotation = base.transform.rotation;
            transSideWave.Translate((float)iLaneDir * Vector3.left * this.moveHorizon.fMaxDis);
        }
        else if (levelWeapon >= 5)
        {
            Transform transLeftWave = EffectManager.LoadEffect(this.GetSkillPrebName(), null);
            transLeftWave.position = base.transform.position;
            transLeftWave.parent = base.transform.parent;
            transLeftWave.position = base.transform.position;
            transLeftWave.rotation = base.transform.rotation;
            transLeftWave.Translate(Vector3.left * this.moveHorizon.fMaxDis);
            Transform transRightWave = EffectManager.LoadEffect(this.GetSkillPrebName(), null);
            transRightWave.position = base.transform.position;
            transRightWave.parent = base.transform.parent;
            transRightWave.position = base.transform.position;
            transRightWave.rotation = base.transform.rotation;
            transRightWave.Translate(-Vector3.left * this.moveHorizon.fMaxDis);
        }
    }

    /// <summary>
    /// Starts a skill: the character becomes immune, input goes off and the queue is cleared. The
    /// camera show waits for the current action to finish. It starts at once from sprint or a
    /// cancelled slide, or else at attack end, lane end or landing. A lane move in the air
    /// registers both lane end and landing, and the counting gate lets only the second event start
    /// the show.
    /// </summary>
    public void DoSkillShow()
    {
        if (this.bCastSkill)
        {
            Debug.Log("施放技能过程中又施放技能，这什么情况");
        }
        else if (!this.bDead)
        {
            this.fTimeStartSkill = Time.time;
            this.playerBuff.bImmunity_tmp = true;
            this.bCastSkill = true;
            this.SetPlayerInput(false);
            this.ClearCommand();
            this.CommonCount_Core = null;
            if (this.bAttack)
            {
                this.AddCommonBoolCallback(ref this.AttackEnd_Callback, new PlayerManager.CommonBoolCallback(this.StartSkillCamera));
            }
            else
            {
                switch (this.eMoveState)
                {
                    case Enum_PlayerMoveState.crouch:
                        this.CrouchInterrupt();
                        this.StartSkillCamera();
                        break;
                    case Enum_PlayerMoveState.left:
                        this.AddCommonBoolCallback(ref this.LeftEnd_Callback, new PlayerManager.CommonBoolCallback(this.StartSkillCamera));
                        if (!this.bOnSurface)
                        {
                            this.AddCommonBoolCallback(ref this.EnterSurface_Callback, new PlayerManager.CommonBoolCallback(this.StartSkillCamera));
                        }
                        break;
                    case Enum_PlayerMoveState.right:
                        this.AddCommonBoolCallback(ref this.RightEnd_Callback, new PlayerManager.CommonBoolCallback(this.StartSkillCamera));
                        if (!this.bOnSurface)
                        {
                            this.AddCommonBoolCallback(ref this.EnterSurface_Callback, new PlayerManager.CommonBoolCallback(this.StartSkillCamera));
                        }
                        break;
                    case Enum_PlayerMoveState.sprint:
                        this.StartSkillCamera();
                        break;
                    case Enum_PlayerMoveState.jump:
                    case Enum_PlayerMoveState.jumpDown:
                        this.AddCommonBoolCallback(ref this.EnterSurface_Callback, new PlayerManager.CommonBoolCallback(this.StartSkillCamera));
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Clears every hook and the shared core, then freezes the run and plays the Skill animation
    /// with its camera rig. It returns true so that a gate or hook that called it counts as
    /// handled.
    /// </summary>
    public bool StartSkillCamera()
    {
        CountTools.UM_Event(CountTools.Enum_UM_EventID.Event_UseSkill, false, null, 0, 0, 0, 0);
        this.AttackEnd_Callback = null;
        this.LeftEnd_Callback = null;
        this.RightEnd_Callback = null;
        this.EnterSurface_Callback = null;
        this.CommonCount_Core = null;
        this.DrawBlade();
        this.PauseGame_ForShow(Enum_PauseTypeForShow.PlayerShow);
        SoundManager.SubSoundBackVolume();
        this.eAnimatorState = Enum_PlayerAnimatorState.skillShow;
        this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
        this.playerAnimator.Play("Skill");
        // The rig is created on first use, or again after EndSkillCamera destroyed it; otherwise
        // it is reactivated.
        if (null == this.transSkillShow)
        {
            this.transSkillShow = EffectManager.LoadEffect(GodBLL.GetSkillRoot(GodBLL.roleTypeInGame), null);
            this.transSkillShow.parent = base.transform;
            this.transSkillShow.localPosition = Vector3.zero;
            this.transSkillShow.localRotation = Quaternion.identity;
            this.transSkillShow.localScale = Vector3.one;
        }
        else
        {
            this.transSkillShow.gameObject.SetActive(true);
        }
        Transform transform = EffectManager.LoadEffect(GodBLL.GetSkillText(GodBLL.roleTypeInGame), this.transSkillShow.FindChild("Camera").transform);
        transform.localPosition = Vector3.zero;
        transform.localRotation = Quaternion.identity;
        GameRootBLL.ins.currentBLL.ShowHideCamera(false);
        return true;
    }

    public void EndSkillCamera()
    {
        UnityEngine.Object.Destroy(this.transSkillShow.gameObject);
        GameRootBLL.ins.currentBLL.ShowHideCamera(true);
    }

    /// <summary>
    /// Ends the skill: immunity and bCastSkill off, plain sprint, blade sheathed, run and
    /// background volume restored, input back.
    /// </summary>
    public void EndSkillShow()
    {
        this.playerBuff.bImmunity_tmp = false;
        this.bCastSkill = false;
        this.IncompleteReset();
        this.SheathBlade();
        this.ResumeGame_ForShow(Enum_PauseTypeForShow.PlayerShow);
        SoundManager.AddSoundBackVolume();
        this.SetPlayerInput(true);
    }

    /// <summary>
    /// Wave prefab per role type; an unknown type logs and returns an empty name.
    /// </summary>
    private string GetSkillPrebName()
    {
        switch (GodBLL.roleTypeInGame)
        {
            case RoleData.RoleType.HuoYanShen:
            case RoleData.RoleType.HuoYanShen_G:
                return "ShuangYanZan";
            case RoleData.RoleType.GuangHuiShen:
                return "LeiGuangZhan";
            case RoleData.RoleType.TuoShen:
                return "YanTieSui";
            case RoleData.RoleType.ShuiShen:
                return "ChaoLiuPo";
            case RoleData.RoleType.TianShen:
                return "ZhenKongBo";
            default:
                Debug.Log("奇怪的错误");
                return string.Empty;
        }
    }

    /// <summary>
    /// Refused at the left edge and while turning at a T-shaped node.
    /// </summary>
    public bool CanLeftMove()
    {
        if (this.playerCurrentRoad == Enum_PlayerCurrentRoad.Left)
        {
            return false;
        }
        if (this.turnData.bTurning && this.currentRoadNode.roadShape == Enum_RoadShape.TShape)
        {
            return false;
        }
        return true;
    }

    public bool CanRightMove()
    {
        if (this.playerCurrentRoad == Enum_PlayerCurrentRoad.Right)
        {
            return false;
        }
        if (this.turnData.bTurning && this.currentRoadNode.roadShape == Enum_RoadShape.TShape)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sets up a quarter turn around the current node's circle centre (GetYuanXin).
    /// straightRemained is how far the centre lies ahead along forward, and the radius is its
    /// perpendicular distance. A centre 3 ahead and 5 to the side gives 3 of straight running, then
    /// an arc of radius 5.
    /// </summary>
    public void Turn(float angle)
    {
        this.turnData.bTurning = true;
        this.turnData.turnAngle = angle;
        Vector3 vecRolePos = this.posRoleInMiddle;
        this.turnData.poCircleCenter = this.currentRoadNode.GetYuanXin().position;
        Vector3 vecToCenter = this.turnData.poCircleCenter - vecRolePos;
        vecToCenter.y = 0f;
        // The dot product projects the vector to the centre on the current heading.
        this.turnData.straightRemained = Vector3.Dot(base.transform.forward, vecToCenter);
        this.turnData.poStart = vecRolePos + base.transform.forward * this.turnData.straightRemained;
        if (this.turnData.straightRemained < 0f)
        {
            this.turnData.straightRemained = 0f;
        }
        // |forward × toCentre| is the perpendicular distance, because forward has unit length.
        this.turnData.fRadius = Vector3.Magnitude(Vector3.Cross(base.transform.forward, vecToCenter));
        this.turnData.angleAccumulated = 0f;
        this.turnData.rotationStart = base.transform.localRotation;
    }

    public void TurnOver()
    {
    }

    /// <summary>
    /// Snaps the character onto the node's marker across the new heading, and is skipped when the
    /// node or marker is missing. A yaw of 90 or 270 degrees means travel along x, so z is taken
    /// from the marker; otherwise x is.
    /// </summary>
    private void AdjustPositionAfterTurn()
    {
        if (!(this.currentRoadNode == null))
        {
            if (!(this.currentRoadNode.objPlayerPositionAdjust == null))
            {
                int iYaw = Mathf.RoundToInt(base.transform.localEulerAngles.y);
                iYaw = Mathf.Abs(iYaw);
                Vector3 posRoleInMiddle = this.posRoleInMiddle;
                if (iYaw == 90 || iYaw == 270)
                {
                    posRoleInMiddle.z = this.currentRoadNode.objPlayerPositionAdjust.transform.position.z;
                }
                else
                {
                    posRoleInMiddle.x = this.currentRoadNode.objPlayerPositionAdjust.transform.position.x;
                }
                this.posRoleInMiddle = posRoleInMiddle;
            }
        }
    }

    /// <summary>
    /// Enabling is refused in teach mode and during the grow effect; disabling always goes through.
    /// bAllowInput records what was applied.
    /// </summary>
    public void SetPlayerInput(bool enable)
    {
        if (this.isTeachModel && enable)
        {
            return;
        }
        if (this.playerBuff.bLarger && enable)
        {
            return;
        }
        this.playerInput.SetPlayerInput(enable);
        this.bAllowInput = enable;
    }

    public bool GetPlayerInput()
    {
        return this.bAllowInput;
    }

    public void ShortTheCapsule()
    {
        Vector3 vecCenter = new Vector3(0f, 0.96f, 0f);
        this.playerCollider.center = vecCenter + this.fDownCenter * Vector3.down;
        this.playerCollider.height = 1.8f - 2f * this.fDownCenter;
    }

    /// <summary>
    /// Back to full height 1.8 with the centre at 0.96. A centre already above 0.9 means the
    /// capsule was already long; that case is logged and the values are set again.
    /// </summary>
    public void LongTheCapsule()
    {
        if (this.playerCollider.center.y > 0.9)
        {
            Debug.Log("一次意外的LongTheCapsule，当前已经是长胶囊时触发了");
        }
        Vector3 vecCenter = new Vector3(0f, 0.96f, 0f);
        this.playerCollider.center = vecCenter;
        this.playerCollider.height = 1.8f;
    }

    public void AddCommand(PlayerManager.CommandFunc cmd)
    {
        this.arrCommand.Add(cmd);
    }

    /// <summary>
    /// Runs the oldest command, then removes it, so queued commands run one per frame. When input
    /// is disabled outside teach mode, the whole queue is thrown away instead.
    /// </summary>
    private void CommandUpdate()
    {
        if (this.arrCommand.Count > 0 && !this.dead)
        {
            if (!this.bAllowInput && !this.isTeachModel)
            {
                this.arrCommand.Clear();
                return;
            }
            ((PlayerManager.CommandFunc)this.arrCommand[0])();
            this.arrCommand.RemoveAt(0);
        }
    }

    /// <summary>
    /// Replays the saved move swipe through the queue, so it runs on a later frame under the normal
    /// input checks, then empties the slot.
    /// </summary>
    private void DoSavedAnimator_moveEnd()
    {
        if (!this.bDead)
        {
            if (this.eSavedAnimatorCommond_moveEnd != SwipeDir.None)
            {
                // Animator.Update(0f) evaluates the animator without advancing time, before the
                // replay is queued.
                this.playerAnimator.Update(0f);
                switch (this.eSavedAnimatorCommond_moveEnd)
                {
                    case SwipeDir.Up:
                        this.AddCommand(new PlayerManager.CommandFunc(this.CommandUp));
                        break;
                    case SwipeDir.Down:
                        this.AddCommand(new PlayerManager.CommandFunc(this.CommandDown));
                        break;
                    case SwipeDir.Left:
                        this.AddCommand(new PlayerManager.CommandFunc(this.CommandLeft));
                        break;
                    case SwipeDir.Right:
                        this.AddCommand(new PlayerManager.CommandFunc(this.CommandRight));
                        break;
                    default:
                        Debug.Log("DoSavedAnimator_moveEnd中错误的命令……" + this.eSavedAnimatorCommond_moveEnd.ToString());
                        break;
                }
                this.eSavedAnimatorCommond_moveEnd = SwipeDir.None;
            }
        }
    }

    /// <summary>
    /// Same replay for the attack-end slot, which can also hold Attack.
    /// </summary>
    private void DoSavedAnimator_attackEnd()
    {
        if (!this.bDead)
        {
            if (this.eSavedAnimatorCommond_attackEnd != SwipeDir.None)
            {
                this.playerAnimator.Update(0f);
                switch (this.eSavedAnimatorCommond_attackEnd)
                {
                    case SwipeDir.Up:
                        this.AddCommand(new PlayerManager.CommandFunc(this.CommandUp));
                        break;
                    case SwipeDir.Down:
                        this.AddCommand(new PlayerManager.CommandFunc(this.CommandDown));
                        break;
                    case SwipeDir.Left:
                        this.AddCommand(new PlayerManager.CommandFunc(this.CommandLeft));
                        break;
                    case SwipeDir.Right:
                        this.AddCommand(new PlayerManager.CommandFunc(this.CommandRight));
                        break;
                    case SwipeDir.Attack:
                        this.AddCommand(new PlayerManager.CommandFunc(this.CommandAttack));
                        break;
                    default:
                        Debug.Log("DoSavedAnimator中错误的命令……" + this.eSavedAnimatorCommond_attackEnd.ToString());
                        break;
                }
                this.eSavedAnimatorCommond_attackEnd = SwipeDir.None;
            }
        }
    }

    /// <summary>
    /// Lane slide finished. A hook returning true replaces the usual work. Otherwise a slide goes
    /// back to crouch; on the ground the character sprints, keeping an attack animation if one
    /// plays, and sets the leg layer to idle. In the air it falls, on the leg layer if attacking.
    /// The saved swipe then replays.
    /// </summary>
    private void LeftEnd()
    {
        if (!this.bDead)
        {
            if (this.LeftEnd_Callback == null || !this.LeftEnd_Callback())
            {
                if (this.eAnimatorState == Enum_PlayerAnimatorState.crouchWalk)
                {
                    this.eMoveState = Enum_PlayerMoveState.crouch;
                    this.DoSavedAnimator_moveEnd();
                }
                else
                {
                    Vector3 velocity = base.rigidbody.velocity;
                    if (this.bOnSurface)
                    {
                        this.eMoveState = Enum_PlayerMoveState.sprint;
                        if (!this.bAttack && this.eAnimatorState != Enum_PlayerAnimatorState.attackEnd)
                        {
                            this.AnimatorSprint();
                        }
                        this.eLegState = Enum_LegOnlyLayerState.idle;
                        this.playerAnimator.SetInteger("iLegOnlyLayerState", (int)this.eLegState);
                    }
                    else
                    {
                        this.eMoveState = Enum_PlayerMoveState.jumpDown;
                        if (!this.bAttack)
                        {
                            this.eAnimatorState = Enum_PlayerAnimatorState.jumpDown;
                            this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
                        }
                        else
                        {
                            this.eLegState = Enum_LegOnlyLayerState.jump;
                            this.playerAnimator.SetInteger("iLegOnlyLayerState", (int)this.eLegState);
                        }
                    }
                    this.DoSavedAnimator_moveEnd();
                }
            }
        }
    }

    /// <summary>
    /// Mirror of LeftEnd for the right lane.
    /// </summary>
    private void RightEnd()
    {
        if (!this.bDead)
        {
            if (this.RightEnd_Callback == null || !this.RightEnd_Callback())
            {
                if (this.eAnimatorState == Enum_PlayerAnimatorState.crouchWalk)
                {
                    this.eMoveState = Enum_PlayerMoveState.crouch;
                    this.DoSavedAnimator_moveEnd();
                }
                else
                {
                    Vector3 velocity = base.rigidbody.velocity;
                    if (this.bOnSurface)
                    {
                        this.eMoveState = Enum_PlayerMoveState.sprint;
                        if (!this.bAttack && this.eAnimatorState != Enum_PlayerAnimatorState.attackEnd)
                        {
                            this.AnimatorSprint();
                        }
                        this.eLegState = Enum_LegOnlyLayerState.idle;
                        this.playerAnimator.SetInteger("iLegOnlyLayerState", (int)this.eLegState);
                    }
                    else
                    {
                        this.eMoveState = Enum_PlayerMoveState.jumpDown;
                        if (!this.bAttack)
                        {
                            this.eAnimatorState = Enum_PlayerAnimatorState.jumpDown;
                            this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
                        }
                        else
                        {
                            this.eLegState = Enum_LegOnlyLayerState.jump;
                            this.playerAnimator.SetInteger("iLegOnlyLayerState", (int)this.eLegState);
                        }
                    }
                    this.DoSavedAnimator_moveEnd();
                }
            }
        }
    }

    /// <summary>
    /// Rise of a jump finished. On the ground it lands through FloatEnd. In the air it becomes a
    /// fall, applying the push and heavier gravity here when they are not configured for the apex,
    /// then replays the saved swipe. A slide in progress is left alone.
    /// </summary>
    private void JumpEnd()
    {
        if (!this.bDead)
        {
            if (this.eAnimatorState == Enum_PlayerAnimatorState.skillShow)
            {
                Debug.LogError("在技能展示动作中，发生了意外操作");
            }
            else if (this.eMoveState != Enum_PlayerMoveState.crouch)
            {
                if (!this.dead)
                {
                    if (this.bOnSurface)
                    {
                        this.FloatEnd();
                    }
                    else
                    {
                        this.eMoveState = Enum_PlayerMoveState.jumpDown;
                        if (!this.bForceAtHighPt)
                        {
                            base.rigidbody.AddForce(0f, this.fJumpDownForce, 0f);
                        }
                        if (!this.bAddGravityAtHighPt)
                        {
                            Physics.gravity = this.baseGravity * this.fJumpHeightRate * this.fGravityRate;
                        }
                        if (!this.bAttack)
                        {
                            this.eAnimatorState = Enum_PlayerAnimatorState.jumpDown;
                            if (this.playerAnimator)
                            {
                                this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
                            }
                        }
                        this.DoSavedAnimator_moveEnd();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Timer-callback form; the null test only logs for a destroyed object.
    /// </summary>
    private void CrouchEnd(List<object> nothing)
    {
        if (this == null)
        {
            Debug.LogError("this == null，请通知程序员");
        }
        this.CrouchEnd();
    }

    /// <summary>
    /// Slide over: tall capsule, sprint animation, any attack flag cleared, saved swipe replayed.
    /// </summary>
    private void CrouchEnd()
    {
        if (!this.dead)
        {
            if (this.eAnimatorState == Enum_PlayerAnimatorState.skillShow)
            {
                Debug.LogError("在技能展示动作中，发生了意外操作");
            }
            else
            {
                this.eMoveState = Enum_PlayerMoveState.sprint;
                this.LongTheCapsule();
                if (!this.bAttack)
                {
                    this.AnimatorSprint();
                }
                else
                {
                    this.bAttack = false;
                    this.AnimatorSprint();
                }
                this.DoSavedAnimator_moveEnd();
            }
        }
    }

    /// <summary>
    /// Cancels the slide timer before it ends, as when jumping out of a slide or starting a skill.
    /// </summary>
    private void CrouchInterrupt()
    {
        if (this.iCrouchKey == -1)
        {
            Debug.LogError("已经脱离下滑状态了，却仍然触发了下滑的中断操作");
        }
        TimeCounter.ClearTimeData(this.iCrouchKey);
        this.iCrouchKey = -1;
    }

    /// <summary>
    /// Landing: sprint state, tall capsule, sprint animation unless attacking, leg layer idle, then
    /// the saved swipe.
    /// </summary>
    private void FloatEnd()
    {
        if (!this.dead)
        {
            if (this.eAnimatorState == Enum_PlayerAnimatorState.skillShow)
            {
                Debug.LogError("在技能展示动作中，发生了意外操作");
            }
            else
            {
                this.eMoveState = Enum_PlayerMoveState.sprint;
                this.LongTheCapsule();
                if (!this.bAttack)
                {
                    this.AnimatorSprint();
                }
                this.eLegState = Enum_LegOnlyLayerState.idle;
                this.playerAnimator.SetInteger("iLegOnlyLayerState", (int)this.eLegState);
                this.DoSavedAnimator_moveEnd();
            }
        }
    }

    /// <summary>
    /// Attack finished; ignored during a crouch attack or when no attack runs. After the hook, the
    /// blade is sheathed and the attack-end slot decides the rest.
    /// </summary>
    private void AttackEnd()
    {
        if (!this.bDead)
        {
            if (this.bAttack)
            {
                if (this.eAttackState != Enum_AttackState.crouchAttack)
                {
                    if (this.AttackEnd_Callback == null || !this.AttackEnd_Callback())
                    {
                        this.SheathBlade();
                        // With nothing saved, the combo ends and a grounded character plays
                        // attackEnd with the blade drawn. A saved Attack starts the next swing and
                        // bAttack stays true. Any other saved swipe ends the attack and replays.
                        if (this.eSavedAnimatorCommond_attackEnd == SwipeDir.None)
                        {
                            this.bAttack = false;
                            switch (this.eMoveState)
                            {
                                case Enum_PlayerMoveState.sprint:
                                case Enum_PlayerMoveState.left:
                                case Enum_PlayerMoveState.right:
                                    this.DrawBlade();
                                    this.eAnimatorState = Enum_PlayerAnimatorState.attackEnd;
                                    this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
                                    break;
                                case Enum_PlayerMoveState.jump:
                                case Enum_PlayerMoveState.jumpDown:
                                    Debug.Log("AttackEnd中发现已起跳……" + this.eMoveState.ToString());
                                    break;
                                default:
                                    Debug.Log("AttackEnd中错误的状态……" + this.eMoveState.ToString());
                                    break;
                            }
                        }
                        else if (this.eSavedAnimatorCommond_attackEnd == SwipeDir.Attack)
                        {
                            this.eSavedAnimatorCommond_attackEnd = SwipeDir.None;
                            this.ContinueAttack();
                        }
                        else
                        {
                            this.bAttack = false;
                            this.DoSavedAnimator_attackEnd();
                        }
                    }
                }
            }
        }
    }

    private void SheathEnd()
    {
        if (!this.bDead)
        {
            if (this.eAnimatorState == Enum_PlayerAnimatorState.skillShow)
            {
                Debug.LogError("在技能展示动作中，发生了意外操作");
            }
            else
            {
                this.SheathBlade();
                if (this.bAttack)
                {
                    Debug.Log("SheathEnd中处于攻击状态……" + this.eMoveState.ToString());
                }
                else
                {
                    switch (this.eMoveState)
                    {
                        case Enum_PlayerMoveState.sprint:
                        case Enum_PlayerMoveState.left:
                        case Enum_PlayerMoveState.right:
                            this.AnimatorSprint();
                            break;
                        case Enum_PlayerMoveState.jump:
                        case Enum_PlayerMoveState.jumpDown:
                            Debug.Log("SheathEnd中发现已起跳……" + this.eMoveState.ToString());
                            break;
                        default:
                            Debug.Log("SheathEnd中错误的状态……" + this.eMoveState.ToString());
                            break;
                    }
                }
            }
        }
    }

    private void HeroShowEnd()
    {
        this.AnimatorIdle();
    }

    /// <summary>
    /// Kill credit: anger only while armored; in endless mode also the combo and the per-type kill
    /// count.
    /// </summary>
    public void KillEnemy_Callback(Enum_EnemyType enemyType)
    {
        this.playerCount.KillEnemy(enemyType);
        if (this.bArmor)
        {
            this.AddAnger((float)this.iKillEnemyAddAnger, true);
        }
        if (ConstValue.isEndless)
        {
            this.AddCombat();
            this.AddScore(enemyType);
        }
    }

    public void ClearZhangai(bool clearEnemy)
    {
        this.playerView.Revive(clearEnemy);
    }

    public void ActionAfterDead(List<object> nothing)
    {
        if (this == null)
        {
            Debug.LogError("this == null，请通知程序员");
        }
        this.LoadDeadShockWaveEffect();
        this.playerView.ActionAfterDead();
    }

    public void ActionAfterDead_noWave(List<object> nothing)
    {
        if (this == null)
        {
            Debug.LogError("this == null，请通知程序员");
        }
        this.playerView.ActionAfterDead();
    }

    /// <summary>
    /// Swing effect named from the role prefix, the swing number and _1, so swing 2 for TuoShen
    /// loads tuoshen2_1. Nothing spawns outside an attack.
    /// </summary>
    public void LoadAttackEffect(int iAttack)
    {
        if (this.bAttack)
        {
            Transform transform;
            if (GodBLL.roleTypeInGame == RoleData.RoleType.HuoYanShen || GodBLL.roleTypeInGame == RoleData.RoleType.HuoYanShen_G)
            {
                transform = EffectManager.LoadEffect("huoshen" + iAttack + "_1", base.transform);
            }
            else if (GodBLL.roleTypeInGame == RoleData.RoleType.GuangHuiShen)
            {
                transform = EffectManager.LoadEffect("guanghui" + iAttack + "_1", base.transform);
            }
            else if (GodBLL.roleTypeInGame == RoleData.RoleType.TuoShen)
            {
                transform = EffectManager.LoadEffect("tuoshen" + iAttack + "_1", base.transform);
            }
            else if (GodBLL.roleTypeInGame == RoleData.RoleType.ShuiShen)
            {
                transform = EffectManager.LoadEffect("shuishen" + iAttack + "_1", base.transform);
            }
            else
            {
                transform = EffectManager.LoadEffect("tianshen" + iAttack + "_1", base.transform);
            }
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.LookRotation(Vector3.forward);
            transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Death wave placed under the parent, with its local y raised to at least 0.1.
    /// </summary>
    public void LoadDeadShockWaveEffect()
    {
        Transform transform = EffectManager.LoadEffect("DeadShockWave", base.transform.parent);
        Vector3 localPosition = base.transform.localPosition;
        if (localPosition.y <= 0.1f)
        {
            localPosition.y = 0.1f;
        }
        transform.localPosition = localPosition;
        transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Direct hit: subtracts hearts and dies at 0 or below. It raises no OnHeartChange, and
    /// immunity is checked only inside DoDead.
    /// </summary>
    public void BeHit(int HitHeart)
    {
        this.iHeart -= HitHeart;
        if (this.iHeart <= 0)
        {
            this.DoDead();
        }
    }

    /// <summary>
    /// Routes a trigger hit by item type. Afterwards, in every case except a buffered JumpOut
    /// enemy, bit 16 of trigger.iEffect gives energy, the item goes back to its pool if the trigger
    /// says so, and the trigger's single effect is applied as a buff.
    /// </summary>
    public void OnItemCollider(ItemNode item, ItemTrigger trigger)
    {
        bool bDestroyItem = true;
        if (item.itemID != Enum_ItemID.None)
        {
            this.playerCount.AddItemNum(item.itemID);
        }
        switch (item.type)
        {
            case Enum_ItemType.ZhangAi:
            case Enum_ItemType.Other:
                if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
                {
                    GameRootBLL.ins.QuitHuanJing();
                }
                else
                {
                    // Without bit 1, an unimmune hit takes no hearts and skips AfterCollider.
                    bool bCanHurt = false;
                    if ((trigger.iEffect & 1) != 0)
                    {
                        bCanHurt = true;
                    }
                    if (trigger.type == Enum_ItemTriggerType.Hurt || trigger.type == Enum_ItemTriggerType.HurtOrDisappear)
                    {
                        this.isChangeRoadAfterRevive = trigger.isChangeRoadAfterRevive;
                        // Direct-hurt triggers skip the geometry test.
                        if (trigger.isDirectlyHurt)
                        {
                            if (this.IsImmunity())
                            {
                                this.AfterCollider(item, trigger);
                            }
                            else
                            {
                                bool bAliveDirect = false;
                                if (bCanHurt)
                                {
                                    bAliveDirect = this.ChangeHeart(item.iHurtNum);
                                }
                                if (bAliveDirect)
                                {
                                    this.AfterCollider(item, trigger);
                                }
                            }
                            break;
                        }
                        // Locates the trigger centre in the character's frame: fDisForward ahead
                        // and fDisSide to the right. A centre level with or behind the character
                        // is never treated as a frontal hit.
                        Bounds bounds = trigger.collider.bounds;
                        Vector3 center = bounds.center;
                        Bounds bounds2 = trigger.collider.bounds;
                        Vector3 extents = bounds2.extents;
                        Vector3 lhs = center - base.transform.position;
                        Vector3 forward = base.transform.forward;
                        float fDisForward = Vector3.Dot(lhs, forward.normalized);
                        Vector3 rhs = base.transform.right;
                        float fDisSide = Vector3.Dot(lhs, rhs.normalized);
                        bool bBehind = false;
                        if (fDisForward <= 0f)
                        {
                            bBehind = true;
                        }
                        // Straight running, or moving away from the side the obstacle lies on,
                        // gets the frontal test. Moving toward that side gets the side test.
                        if ((this.eMoveState != Enum_PlayerMoveState.left && this.eMoveState != Enum_PlayerMoveState.right) || (this.eMoveState == Enum_PlayerMoveState.left && fDisSide > 0f) || (this.eMoveState == Enum_PlayerMoveState.right && fDisSide < 0f))
                        {
                            if (!bBehind)
                            {
                                if (this.IsImmunity())
                                {
                                    this.AfterCollider(item, trigger);
                                }
                                else
                                {
                                    bool bAliveFront = false;
                                    if (bCanHurt)
                                    {
                                        bAliveFront = this.ChangeHeart(item.iHurtNum);
                                    }
                                    if (bAliveFront)
                                    {
                                        this.AfterCollider(item, trigger);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Side test on world-axis bounds. Depth is the extent along the run
                            // direction and width the extent across it, which needs the character
                            // to face along x or z.
                            bool bSideHit = true;
                            Vector3 v = Vector3.forward;
                            Vector3 rhs2 = base.transform.forward;
                            float fFaceDotZ = Vector3.Dot(v, rhs2.normalized);
                            float fHalfDepth = 0f;
                            float fHalfWidth = 0f;
                            if (Mathf.Abs(fFaceDotZ) < 0.01)
                            {
                                fHalfDepth = extents.x;
                                fHalfWidth = extents.z;
                            }
                            else if (Mathf.Abs(fFaceDotZ) > 0.99)
                            {
                                fHalfDepth = extents.z;
                                fHalfWidth = extents.x;
                            }
                            else
                            {
                                Debug.Log("Error，非标准的角度，角色的朝向不在x方向或者y方向上");
                            }
                            // It is a frontal hit when the gap ahead beats the gap sideways.
                            // Forward 2, depth 0.5, side 1 and width 0.5 give 1.5 > 0.5, a frontal
                            // hit; forward 0.6 gives 0.1, a side hit.
                            if (!bBehind && fDisForward - fHalfDepth > Mathf.Abs(fDisSide) - fHalfWidth)
                            {
                                bSideHit = false;
                            }
                            // A side hit bounces the character back toward the lane it came from
                            // by queueing the opposite move, with no damage.
                            if (bSideHit)
                            {
                                if (this.eMoveState == Enum_PlayerMoveState.left)
                                {
                                    this.AddCommand(new PlayerManager.CommandFunc(this.CommandRight));
                                }
                                else if (this.eMoveState == Enum_PlayerMoveState.right)
                                {
                                    this.AddCommand(new PlayerManager.CommandFunc(this.CommandLeft));
                                }
                                else
                                {
                                    Debug.Log("OnItemCollider中的逻辑错误");
                                }
                            }
                            else
                            {
                                if (this.IsImmunity())
                                {
                                    this.AfterCollider(item, trigger);
                                }
                                else
                                {
                                    bool bAliveSide = false;
                                    if (bCanHurt)
                                    {
                                        bAliveSide = this.ChangeHeart(item.iHurtNum);
                                    }
                                    if (bAliveSide)
                                    {
                                        this.AfterCollider(item, trigger);
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            case Enum_ItemType.Enemy:
                switch (trigger.type)
                {
                    // Attack range: an armored character registers the enemy and starts an attack
                    // when it can be hit, except during powerUp.
                    case Enum_ItemTriggerType.Attack:
                        if (this.bArmor)
                        {
                            this.attackManager.AddEnemy(item);
                            if (this.attackManager.CanAttack(item) && !this.playerBuff.bPowerUp)
                            {
                                this.AddCommand(new PlayerManager.CommandFunc(this.CommandAttack));
                            }
                        }
                        break;
                    // Contact with an enemy costs hearts when unarmored and unimmune; otherwise
                    // the enemy is struck.
                    case Enum_ItemTriggerType.DestroyEnemy:
                        if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
                        {
                            GameRootBLL.ins.QuitHuanJing();
                        }
                        else
                        {
                            if (!this.bArmor && !this.IsImmunity())
                            {
                                bool bAliveEnemy = this.ChangeHeart(item.iHurtNum);
                                if (bAliveEnemy)
                                {
                                    SoundManager.PlayerSoundEffect(Enum_SoundEffect.Player_Behit);
                                }
                            }
                            else
                            {
                                this.attackManager.ExecuteStrike(item);
                            }
                        }
                        break;
                    case Enum_ItemTriggerType.BossActive:
                        BasicBoss.ins.ActiveBoss();
                        break;
                    // An enemy restricted to armored or unarmored play shows only in the matching
                    // state. Otherwise it is buffered and the method returns, skipping energy,
                    // destruction and buff handling.
                    case Enum_ItemTriggerType.JumpOut:
                        if (item.enemyShowCondition == Enum_EnemyShowCondition.None || (item.enemyShowCondition == Enum_EnemyShowCondition.QingJia && !this.bArmor) || (item.enemyShowCondition == Enum_EnemyShowCondition.ZhongJia && this.bArmor))
                        {
                            item.scriptEnemyAction.OnAppear();
                        }
                        else
                        {
                            item.AddToBuffer();
                            return;
                        }
                        break;
                }
                break;
            case Enum_ItemType.Collider:
                this.ColliderEvent(item, trigger);
                break;
            case Enum_ItemType.JinBi:
                switch (item.itemID)
                {
                    case Enum_ItemID.Coin:
                        EffectManager.LoadEffect("EatNengLiangKuai", base.transform, new Vector3(0f, -0.2f, 1f), Quaternion.identity, Vector3.one);
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Game_EatCoin);
                        break;
                    case Enum_ItemID.Energy:
                        EffectManager.LoadEffect("EatNengLiangKuai", base.transform, new Vector3(0f, -0.2f, 1f), Quaternion.identity, Vector3.one);
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Game_EatEnergy);
                        if (ConstValue.isEndless)
                        {
                            GodBLL.curEndlessData.iEarnEnergyNum++;
                        }
                        break;
                    case Enum_ItemID.Anger:
                        EffectManager.LoadEffect("EatNengLiangKuai", base.transform, new Vector3(0f, -0.2f, 1f), Quaternion.identity, Vector3.one);
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Game_EatEnergy);
                        // Bit 8: armored, the pickup adds anger. Unarmored, it becomes energy and
                        // the item is kept so that it can fly, instead of being destroyed.
                        if ((trigger.iEffect & 8) != 0)
                        {
                            if (this.bArmor)
                            {
                                this.AddAnger((float)this.iItemAddAnger, true);
                            }
                            else
                            {
                                bDestroyItem = false;
                                this.AddEnergy((float)this.iAngerItemAddEnergy);
                                item.EnergyFly();
                            }
                        }
                        break;
                }
                break;
            case Enum_ItemType.DaoJu:
                {
                    Enum_ItemID itemID = item.itemID;
                    if (itemID == Enum_ItemID.TouZi)
                    {
                        EffectManager.LoadEffect("EatNengLiangKuai", base.transform, new Vector3(0f, -0.2f, 1f), Quaternion.identity, Vector3.one);
                        SoundManager.PlayerSoundEffect(Enum_SoundEffect.Game_EatEnergy);
                        ChouJiangBLL.iChouJiangTime++;
                    }
                    break;
                }
        }
        // Bit 16 adds the standard pickup energy on top of any type handling above.
        if ((trigger.iEffect & 16) != 0)
        {
            this.AddEnergy();
            item.EnergyFly();
        }
        if (trigger.isDestroyAfterTrigger && bDestroyItem)
        {
            item.AddToBuffer();
        }
        this.CheckDaoJuEffect(item, trigger);
    }

    /// <summary>
    /// Fills energy at once. A pending unequip is cancelled first, so the armor stays on.
    /// </summary>
    public void ClickNengliangOK()
    {
        if (this.iKeyUnEquip != -1)
        {
            TimeCounter.ClearTimeData(this.iKeyUnEquip);
            this.iKeyUnEquip = -1;
            this.bArmoring = false;
        }
        this.AddEnergy(this.iMaxEnergy);
    }

    /// <summary>
    /// Clamps energy to 0..iMaxEnergy. Exactly reaching the cap while unarmored and not already
    /// changing starts EquipArmor; for example, 110 + 20 clamps to 120 and equips.
    /// </summary>
    public void AddEnergy(float delta)
    {
        this.iEnergy += delta;
        this.iEnergy = Mathf.Clamp(this.iEnergy, 0f, this.iMaxEnergy);
        if (this.iEnergy == this.iMaxEnergy && !this.bArmor && !this.bArmoring)
        {
            this.EquipArmor();
        }
        if (this.iEnergy <= this.iMaxEnergy && this.OnNengLiangChange != null)
        {
            this.OnNengLiangChange(this.iEnergy, this.iMaxEnergy, 0);
        }
    }

    /// <summary>
    /// Pickup energy by armor state, doubled by a left shift under bDoubleEnergy, so 20 becomes 40.
    /// </summary>
    private void AddEnergy()
    {
        int iEnergyGain = (!this.bArmor) ? this.iQJAddEnergyNum : this.iZJAddEnergyNum;
        int delta = (!this.playerBuff.bDoubleEnergy) ? iEnergyGain : (iEnergyGain << 1);
        this.AddEnergy((float)delta);
    }

    /// <summary>
    /// Follows a survived or immune hit. It hides the item's triggers, plays a collision or hurt
    /// sound, bursts coins during the grow effect, and sends the item flying for Hurt triggers or
    /// when bit 32 is set.
    /// </summary>
    private void AfterCollider(ItemNode item, ItemTrigger trigger)
    {
        item.HideTriggers();
        if (item.type == Enum_ItemType.ZhangAi)
        {
            SoundManager.PlayerSoundEffect(Enum_SoundEffect.Player_Collider);
        }
        else if (!this.IsImmunity())
        {
            SoundManager.PlayerSoundEffect(Enum_SoundEffect.Player_Behit);
        }
        if (this.playerBuff.bLarger)
        {
            item.BurstMoneyBySkill();
        }
        switch (trigger.type)
        {
            case Enum_ItemTriggerType.Hurt:
                trigger.ItemFly();
                return;
        }
        if ((trigger.iEffect & 32) != 0)
        {
            trigger.ItemFly();
        }
    }

    /// <summary>
    /// Melee damage goes through ChangeHeart unless the character is immune.
    /// </summary>
    public void SufferMelee(int iHurt)
    {
        if (!this.IsImmunity())
        {
            bool bAlive = false;
            bAlive = this.ChangeHeart(iHurt);
        }
    }

    /// <summary>
    /// Stops the camera component and player input; ShowWin and the CameraStop trigger use it.
    /// </summary>
    private void StopCamera()
    {
        if (this.playerCamera)
        {
            this.playerCamera.enabled = false;
        }
        this.SetPlayerInput(false);
    }

    /// <summary>
    /// Win: records the clear statistics, clears obstacles and enemies, freezes camera and input,
    /// and raises OnGameOver(true) after delayTime.
    /// </summary>
    public void ShowWin(float delayTime)
    {
        this.SetCollectDataAfterWin();
        this.isWin = true;
        this.playerView.Revive(true);
        this.StopCamera();
        base.StartCoroutine(this.GameOverEvent(true, delayTime));
    }

    /// <summary>
    /// Losing 0 hearts counts for both the full-HP and the lose-one-HP clear; losing 1 counts only
    /// for the second. The stage time is added before its counter stops.
    /// </summary>
    private void SetCollectDataAfterWin()
    {
        int iHeartLost = this.iMaxHeart - this.iHeart;
        if (iHeartLost <= 0)
        {
            this.playerCount.AddOtherCount(CollectData.Enum_CountType.FullHpClearStageTime, 1);
        }
        if (iHeartLost <= 1)
        {
            this.playerCount.AddOtherCount(CollectData.Enum_CountType.LoseOneHpClearStageTime, 1);
        }
        this.playerCount.AddOtherCount(CollectData.Enum_CountType.StageClearTime, GameMainBLL.ins.attrStageTime);
        GameMainBLL.ins.StopStageTimeCounter();
    }

    /// <summary>
    /// Scripted trigger events. The trigger's collider is disabled first, so each one fires once.
    /// </summary>
    private void ColliderEvent(ItemNode item, ItemTrigger trigger)
    {
        trigger.collider.enabled = false;
        switch (item.triggerEffectType)
        {
            case Enum_ItemTriggerEffectType.CameraStop:
                this.isWin = true;
                this.StopCamera();
                ConstValue.isHideUI = true;
                GodBLL.gameState = Enum_GameState.Game_Action_Pause;
                break;
            case Enum_ItemTriggerEffectType.ShowWin:
                this.ShowWin(0f);
                break;
            case Enum_ItemTriggerEffectType.Boss:
                break;
            case Enum_ItemTriggerEffectType.Condition:
                this.playerCount.AddColliderIndex(item.iTriggerEffectIndex);
                break;
            case Enum_ItemTriggerEffectType.QuitHuanJing:
                GameRootBLL.ins.QuitHuanJing();
                break;
            case Enum_ItemTriggerEffectType.TeachOperation:
            {
                // Slows time and waits for the move whose Enum_PlayerAction value is stored in
                // iTriggerEffectIndex. An undefined value only slows time.
                this.waitForInput = true;
                Enum_PlayerAction aimType = (Enum_PlayerAction)item.iTriggerEffectIndex;
                if (Enum.IsDefined(typeof(Enum_PlayerAction), aimType))
                {
                    if (this.teach != null)
                    {
                        this.teach.AimAction = aimType;
                    }
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Append("Teach_");
                    stringBuilder.Append(aimType.ToString());
                    GameMainBLL.ins.LoadOperationTeachObject(stringBuilder.ToString());
                }
                break;
            }
            case Enum_ItemTriggerEffectType.AllowOperation:
                this.TeachFinish();
                this.SetPlayerInput(true);
                break;
            case Enum_ItemTriggerEffectType.AddAnger:
                this.AddAnger((float)item.iTriggerEffectIndex, true);
                break;
            case Enum_ItemTriggerEffectType.ShowDialog:
            {
                Enum_TeachDialogType aimType2 = (Enum_TeachDialogType)item.iTriggerEffectIndex;
                if (Enum.IsDefined(typeof(Enum_TeachDialogType), aimType2))
                {
                    switch (aimType2)
                    {
                        case Enum_TeachDialogType.AllowInput:
                        case Enum_TeachDialogType.EatEnergy:
                        case Enum_TeachDialogType.KillEnemy:
                            GameMainBLL.ins.LoadTeachDialog(aimType2);
                            TimeCounter.PauseSomeCounter();
                            break;
                        case Enum_TeachDialogType.Boss:
                        {
                            // The boss dialog shows once per device, remembered through a
                            // PlayerPrefs key.
                            string key = Enum_PlayerPrefsKey.TeachOfBossFight.ToString();
                            if (!PlayerPrefs.HasKey(key))
                            {
                                GameMainBLL.ins.LoadTeachDialog(aimType2);
                                PlayerPrefs.SetInt(key, 1);
                                PlayerPrefs.Save();
                                TimeCounter.PauseSomeCounter();
                            }
                            break;
                        }
                        case Enum_TeachDialogType.UseSkill:
                            // In the air, the skill dialog waits for landing: ShowSkillTeach is
                            // combined into the surface hook. Counters pause only on the grounded
                            // path.
                            if (this.eMoveState == Enum_PlayerMoveState.jump || this.eMoveState == Enum_PlayerMoveState.jumpDown)
                            {
                                this.EnterSurface_Callback = (PlayerManager.CommonBoolCallback)Delegate.Combine(this.EnterSurface_Callback, new PlayerManager.CommonBoolCallback(this.ShowSkillTeach));
                            }
                            else
                            {
                                this.ShowSkillTeach();
                                TimeCounter.PauseSomeCounter();
                            }
                            break;
                    }
                }
                break;
            }
            case Enum_ItemTriggerEffectType.TeachFinish:
                PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyFinishTeach.ToString(), 1);
                PlayerPrefs.Save();
                break;
            case Enum_ItemTriggerEffectType.SetTimeScale:
                // Time scale given in hundredths, so 50 gives 0.5.
                GameRootBLL.SetTimeScale((float)item.iTriggerEffectIndex / 100f);
                break;
            case Enum_ItemTriggerEffectType.SetTimeScale0:
                // Stops time only when it is already slowed below 1.
                if (Time.timeScale < 1f)
                {
                    GameRootBLL.SetTimeScale(0f);
                }
                break;
            case Enum_ItemTriggerEffectType.ShowTanMu:
            {
                Enum_TanMuType aimType3 = (Enum_TanMuType)item.iTriggerEffectIndex;
                Vector3 posEffect = Vector3.zero;
                Vector3 scaleEffect = Vector3.one;
                Transform transform = null;
                if (Enum.IsDefined(typeof(Enum_TanMuType), aimType3))
                {
                    string sEffectName = null;
                    bool bUIEffect = false;
                    switch (aimType3)
                    {
                        case Enum_TanMuType.BossWarning:
                            sEffectName = "TanMu_BossWaring";
                            posEffect = new Vector3(0f, -260f, 0f);
                            scaleEffect = new Vector3(120f, 120f, 1f);
                            bUIEffect = true;
                            break;
                        case Enum_TanMuType.StageClear:
                            sEffectName = "TanMu_TongGuan";
                            transform = GameMainBLL.ins.transform;
                            posEffect = Vector3.zero;
                            bUIEffect = false;
                            break;
                    }
                    if (bUIEffect)
                    {
                        GameMainBLL.ins.uiRootBLL.ShowUIEffect(sEffectName, posEffect, scaleEffect);
                    }
                    else
                    {
                        EffectManager.LoadEffect(sEffectName, transform, posEffect, Quaternion.identity);
                    }
                }
                break;
            }
        }
    }

    private bool ShowSkillTeach()
    {
        GameMainBLL.ins.LoadTeachDialog(Enum_TeachDialogType.UseSkill);
        return true;
    }

    public void TeachSuccess()
    {
        this.waitForInput = false;
        GameMainBLL.ins.DestroyOperationTeachObject();
    }

    /// <summary>
    /// Leaves teach mode; teach must exist when this runs.
    /// </summary>
    public void TeachFinish()
    {
        this.isTeachModel = false;
        this.teach.enabled = false;
        this.teach = null;
    }

    public void HurtPoint()
    {
        this.attackManager.ExecuteAttack();
    }

    /// <summary>
    /// Waits delaySecond of scaled time, then raises OnGameOver with the result.
    /// </summary>
    private IEnumerator GameOverEvent(bool isWin, float delaySecond)
    {
        yield return new WaitForSeconds(delaySecond);
        if (this.OnGameOver != null)
        {
            this.OnGameOver(isWin);
        }
        yield break;
    }

    public void AffordEquipArmor()
    {
        this.bForeverArmor = true;
    }

    /// <summary>
    /// Drops queued commands and both saved swipes.
    /// </summary>
    private void ClearCommand()
    {
        this.arrCommand.Clear();
        this.eSavedAnimatorCommond_moveEnd = SwipeDir.None;
        this.eSavedAnimatorCommond_attackEnd = SwipeDir.None;
    }

    private void ClearCallback()
    {
        this.LeftEnd_Callback = null;
        this.RightEnd_Callback = null;
        this.EnterSurface_Callback = null;
        this.AttackEnd_Callback = null;
    }

    /// <summary>
    /// Clears the buff flags and cancels their timers through ClearTimeDataAndCallback. bLarger,
    /// bLarger_delay and bCharging are not touched here.
    /// </summary>
    private void ClearBuffs()
    {
        this.playerBuff.bImmunity = false;
        this.playerBuff.bDoubleEnergy = false;
        this.playerBuff.bSpeedUp = false;
        this.playerBuff.bCiTie = false;
        this.playerBuff.bImmunity_tmp = false;
        this.playerBuff.bPowerUp = false;
        this.playerBuff.bGradually = false;
        if (this.iCiTieKey != -1)
        {
            TimeCounter.ClearTimeDataAndCallback(this.iCiTieKey);
        }
        if (this.iSpeedUpKey != -1)
        {
            TimeCounter.ClearTimeDataAndCallback(this.iSpeedUpKey);
        }
        if (this.iWuDiKey != -1)
        {
            TimeCounter.ClearTimeDataAndCallback(this.iWuDiKey);
        }
        if (this.iWuDiFirstEffectKey != -1)
        {
            TimeCounter.ClearTimeDataAndCallback(this.iWuDiFirstEffectKey);
        }
        if (this.iDoubleEnergyKey != -1)
        {
            TimeCounter.ClearTimeDataAndCallback(this.iDoubleEnergyKey);
        }
        if (this.iPowerUpKey != -1)
        {
            TimeCounter.ClearTimeDataAndCallback(this.iPowerUpKey);
        }
    }

    /// <summary>
    /// Cancels the anger, drain, equip, unequip and grow-end timers and resets their keys, which
    /// also ends any armor change in progress.
    /// </summary>
    private void ClearSpecialTimeCounter()
    {
        if (this.iKeyAutoAddAnger != -1)
        {
            TimeCounter.ClearTimeData(this.iKeyAutoAddAnger);
            this.iKeyAutoAddAnger = -1;
        }
        if (this.iReduceEnergyKey != -1)
        {
            TimeCounter.ClearTimeData(this.iReduceEnergyKey);
            this.iReduceEnergyKey = -1;
        }
        if (this.iKeyUnEquip != -1)
        {
            TimeCounter.ClearTimeData(this.iKeyUnEquip);
            this.iKeyUnEquip = -1;
            this.bArmoring = false;
        }
        if (this.iKeyEquip != -1)
        {
            TimeCounter.ClearTimeData(this.iKeyEquip);
            this.iKeyEquip = -1;
            this.bArmoring = false;
        }
        if (this.iKeyEndLarger != -1)
        {
            TimeCounter.ClearTimeDataAndCallback(this.iKeyEndLarger);
            this.iKeyEndLarger = -1;
        }
    }

    /// <summary>
    /// Shadow pulled from the God pool and parented to the character.
    /// </summary>
    private void CreateShadow()
    {
        this.transPlayerShadow = ObjectManager.LoadPrefab(Enum_PoolName.God.ToString(), "Shadow", base.transform);
        this.objPlayerShadow = this.transPlayerShadow.gameObject;
    }

    private void ShowHideShadow(bool show)
    {
        this.objPlayerShadow.SetActive(show);
    }

    /// <summary>
    /// Keeps the shadow under the character on the ground plane y 0 while it is shown and time
    /// runs.
    /// </summary>
    private void LateUpdate()
    {
        if (!(Time.timeScale == 0f))
        {
            if (this.objPlayerShadow.activeSelf)
            {
                this.v3ShadowPosition = base.transform.position;
                this.v3ShadowPosition.y = 0f;
                if (this.transPlayerShadow)
                {
                    this.transPlayerShadow.position = this.v3ShadowPosition;
                }
            }
        }
    }


    /// <summary>
    /// Replaces the WuDi effect. None removes immunity; Start and End both keep immunity with their
    /// own effect, and Start also plays the shield sound.
    /// </summary>
    private void PlayerWuDi(Enum_PlayerWuDiState state)
    {
        this.DestroyPoolItem(EffectManager.strPoolName, ref this.transEffectWuDi);
        switch (state)
        {
            case Enum_PlayerWuDiState.None:
                this.playerBuff.bImmunity = false;
                break;
            case Enum_PlayerWuDiState.Start:
                this.playerBuff.bImmunity = true;
                this.transEffectWuDi = EffectManager.LoadEffect("HeroWuDi", base.transform);
                this.transEffectWuDi.localPosition = Vector3.zero;
                this.transEffectWuDi.localRotation = Quaternion.identity;
                this.transEffectWuDi.localScale = Vector3.one;
                SoundManager.PlayerSoundEffect(Enum_SoundEffect.Game_HuDun);
                break;
            case Enum_PlayerWuDiState.End:
                this.playerBuff.bImmunity = true;
                this.transEffectWuDi = EffectManager.LoadEffect("HeroWuDi_End", base.transform);
                this.transEffectWuDi.localPosition = Vector3.zero;
                this.transEffectWuDi.localRotation = Quaternion.identity;
                this.transEffectWuDi.localScale = Vector3.one;
                break;
        }
    }

    private void DestroyPoolItem(string poolName, ref Transform trans)
    {
        if (trans != null)
        {
            ObjectManager.Destroy(poolName, trans, 0f, true);
            trans = null;
        }
    }

    private void CheckDaoJuEffect(ItemNode item, ItemTrigger trigger)
    {
        this.Buff_DaoJuEffect(trigger.itemSingleEffect);
    }

    /// <summary>
    /// Applies one item effect. Durations come from ConstValue.GetBuffData plus any hero bonus, and
    /// each timer goes through SetTimeData with the buff's stored key. KuangNu starts the grow
    /// effect and EnterHuanJing loads that mode.
    /// </summary>
    private void Buff_DaoJuEffect(Enum_ItemSingleEffect itemSingleEffect)
    {
        float time = -1f;
        switch (itemSingleEffect)
        {
            case Enum_ItemSingleEffect.WuDi:
                // While charging, WuDi and AddSpeed pickups are already covered and are ignored.
                if (!this.playerBuff.bCharging)
                {
                    EffectManager.LoadEffect("TanMu_HeroWuDi", base.transform, Vector3.zero, Quaternion.identity);
                    time = ConstValue.GetBuffData(itemSingleEffect);
                    time += this.AdditionalHudunTime_ByHero();
                    this.SetStateWuDi(time);
                }
                break;
            case Enum_ItemSingleEffect.AddSpeed:
                if (!this.playerBuff.bCharging)
                {
                    GameMainBLL.ins.uiRootBLL.ShowUIEffect("TanMu_Speedup", Vector3.zero, new Vector3(100f, 100f, 1f));
                    time = ConstValue.GetBuffData(itemSingleEffect);
                    this.SetStateSpeedUp(time);
                }
                break;
            case Enum_ItemSingleEffect.CiTie:
                {
                    EffectManager.LoadEffect("TanMu_XiFu", base.transform, Vector3.zero, Quaternion.identity);
                    if (this.transEffectCiTie)
                    {
                        ObjectManager.Destroy(EffectManager.strPoolName, this.transEffectCiTie, base.transform, 0f);
                        this.transEffectCiTie = null;
                    }
                    Transform transform = EffectManager.LoadEffect("CiTieEffect", base.transform);
                    if (transform)
                    {
                        this.transEffectCiTie = transform;
                        this.transEffectCiTie.localPosition = Vector3.zero;
                        this.transEffectCiTie.localScale = Vector3.one;
                        this.transEffectCiTie.localRotation = Quaternion.identity;
                    }
                    time = ConstValue.GetBuffData(itemSingleEffect);
                    time += this.AdditionalCiTieTime_ByHero();
                    this.iCiTieKey = TimeCounter.SetTimeData(this.iCiTieKey, time, new TimeData.TimeOut(this.RemoveCiTieEffect), null, true);
                    break;
                }
            case Enum_ItemSingleEffect.DoubleEnergy:
                EffectManager.LoadEffect("TanMu_NengliangX2", base.transform, Vector3.zero, Quaternion.identity);
                this.playerBuff.bDoubleEnergy = true;
                time = ConstValue.GetBuffData(itemSingleEffect);
                this.iDoubleEnergyKey = TimeCounter.SetTimeData(this.iDoubleEnergyKey, time, new TimeData.TimeOut(this.RemoveDoubleEnergyBuff), null, true);
                break;
            case Enum_ItemSingleEffect.EnterHuanJing:
                GameRootBLL.ins.LoadHuanJing();
                break;
            case Enum_ItemSingleEffect.KuangNu:
                GameMainBLL.ins.uiRootBLL.ShowUIEffect("TanMu_KuangBao", new Vector3(0f, -230f, 0f), new Vector3(100f, 100f, 1f));
                this.BeginDoLarger();
                break;
            case Enum_ItemSingleEffect.Charge:
                break;
        }
        if (this.BeginBuff != null)
        {
            this.BeginBuff.Invoke(itemSingleEffect);
        }
    }


    /// <summary>
    /// Hero bonuses: type names 1 to 4 each own one bonus (CiTie time, Hudun time, energy keep,
    /// anger add), read from fRoleAttribute[typeName, level - 1]. Other types get 0.
    /// </summary>
    private float AdditionalCiTieTime_ByHero()
    {
        int level = this.GetRoleLevel();
        int typeName = GodBLL.GetTypeName(GodBLL.roleTypeInGame);
        if (typeName == 1)
        {
            return PublicData.fRoleAttribute[typeName, level - 1];
        }
        return 0f;
    }

    private float AdditionalHudunTime_ByHero()
    {
        int level = this.GetRoleLevel();
        int typeName = GodBLL.GetTypeName(GodBLL.roleTypeInGame);
        if (typeName == 2)
        {
            return PublicData.fRoleAttribute[typeName, level - 1];
        }
        return 0f;
    }

    private float AdditionalEnergyKeep_ByHero()
    {
        int level = this.GetRoleLevel();
        int typeName = GodBLL.GetTypeName(GodBLL.roleTypeInGame);
        if (typeName == 3)
        {
            return PublicData.fRoleAttribute[typeName, level - 1];
        }
        return 0f;
    }

    private float AdditionalAngerAdd_ByHero()
    {
        int level = this.GetRoleLevel();
        int typeName = GodBLL.GetTypeName(GodBLL.roleTypeInGame);
        if (typeName == 4)
        {
            return PublicData.fRoleAttribute[typeName, level - 1];
        }
        return 0f;
    }

    /// <summary>
    /// Two timers. Immunity ends after time, and the End effect starts fItemWuDiEndTime earlier, so
    /// 5 and 1 swap the effect at 4 s. A buff no longer than that value swaps at once.
    /// </summary>
    private void SetStateWuDi(float time)
    {
        this.PlayerWuDi(Enum_PlayerWuDiState.Start);
        float fTimeToEffectEnd = time - this.fItemWuDiEndTime;
        fTimeToEffectEnd = ((fTimeToEffectEnd < 1E-05f) ? 0f : fTimeToEffectEnd);
        this.iWuDiKey = TimeCounter.SetTimeData(this.iWuDiKey, time, new TimeData.TimeOut(this.RemoveWuDiBuff), null, true);
        this.iWuDiFirstEffectKey = TimeCounter.SetTimeData(this.iWuDiFirstEffectKey, fTimeToEffectEnd, new TimeData.TimeOut(this.ChangeWuDiState), null, true);
    }

    private void ChangeWuDiState(List<object> list)
    {
        this.PlayerWuDi(Enum_PlayerWuDiState.End);
    }

    /// <summary>
    /// Speed-up buff: speedUp state, effect replaced, and a timer to RestoreSpeed.
    /// </summary>
    private void SetStateSpeedUp(float time)
    {
        this.playerBuff.bSpeedUp = true;
        this.ChangePlayerSpeedType(Enum_PlayerSpeedState.speedUp);
        if (this.transEffectSpeedUp)
        {
            ObjectManager.Destroy(EffectManager.strPoolName, this.transEffectSpeedUp, 0f, true);
            this.transEffectSpeedUp = null;
        }
        Transform transform = EffectManager.LoadEffect("SpeedUp", base.transform);
        if (transform)
        {
            this.transEffectSpeedUp = transform;
            this.transEffectSpeedUp.localPosition = Vector3.zero;
            this.transEffectSpeedUp.localScale = Vector3.one;
            this.transEffectSpeedUp.localRotation = Quaternion.identity;
        }
        this.iSpeedUpKey = TimeCounter.SetTimeData(this.iSpeedUpKey, time, new TimeData.TimeOut(this.RestoreSpeed), null, true);
        this.EnableLateEffectRadialblur();
    }

    /// <summary>
    /// PowerUp for time seconds: powerUp speed, an effect created once, and a timer to
    /// RemovePowerUpBuff.
    /// </summary>
    private void SetStatePowerUp(float time)
    {
        this.playerBuff.bPowerUp = true;
        PlayerManager.ins.ChangePlayerSpeedType(Enum_PlayerSpeedState.powerUp);
        if (this.transEffectPowerUp == null)
        {
            Transform transform = EffectManager.LoadEffect("HeroWuDi", base.transform, Vector3.zero, Quaternion.identity);
            this.transEffectPowerUp = transform;
        }
        this.iPowerUpKey = TimeCounter.AddTimeData(this.iPowerUpKey, time, new TimeData.TimeOut(this.RemovePowerUpBuff), null, true);
        if (this.BeginBuff != null)
        {
            this.BeginBuff(Enum_ItemSingleEffect.PowerUp);
        }
        // The slowdown starts fGradually_PowerUp before the end when there is room
        // (fGradually_PowerUp < time - 0.1). Time 1 with 0.6 starts it at 0.4 s; time 0.65 starts
        // it at once.
        if (this.fGradually_PowerUp < time - 0.1f)
        {
            TimeCounter.AddTimeData(time - this.fGradually_PowerUp, new TimeData.TimeOut(this.PowerUpEndGradually), null, true);
        }
        else
        {
            this.PowerUpEndGradually(null);
        }
        this.EnableLateEffectRadialblur();
    }

    private void EnableLateEffectRadialblur()
    {
    }

    private void DisableLateEffectRadialblur()
    {
    }

    /// <summary>
    /// Begins the slowdown: end effect, bGradually on, and speedDowning starting from fPowerSpeed.
    /// </summary>
    private void PowerUpEndGradually(List<object> nothing)
    {
        if (this == null)
        {
            Debug.LogError("this == null，请通知程序员");
        }
        if (this.transEffectPowerUp != null)
        {
            this.DestroyPoolItem(EffectManager.strPoolName, ref this.transEffectPowerUp);
        }
        this.transEffectPowerUp = EffectManager.LoadEffect("HeroWuDi_End", base.transform, Vector3.zero, Quaternion.identity);
        this.playerBuff.bGradually = true;
        this.fGraduallySpeed = this.fPowerSpeed;
        this.ChangePlayerSpeedType(Enum_PlayerSpeedState.speedDowning);
        this.DisableLateEffectRadialblur();
    }

    /// <summary>
    /// PowerUp over: flags off, effect destroyed, and the speed chosen from what remains.
    /// </summary>
    private void RemovePowerUpBuff(List<object> nothing)
    {
        if (this == null)
        {
            Debug.LogError("this == null，请通知程序员");
        }
        this.playerBuff.bPowerUp = false;
        this.playerBuff.bGradually = false;
        this.DestroyPoolItem(EffectManager.strPoolName, ref this.transEffectPowerUp);
        this.RecoverPlayerSpeed();
        this.DisableLateEffectRadialblur();
    }

    /// <summary>
    /// SpeedUp buff over; public so that EndCharging can call it directly.
    /// </summary>
    public void RestoreSpeed(List<object> listParam)
    {
        this.playerBuff.bSpeedUp = false;
        PlayerManager.ins.RecoverPlayerSpeed();
        if (this.transEffectSpeedUp)
        {
            ObjectManager.Destroy(EffectManager.strPoolName, this.transEffectSpeedUp, 0f, true);
            this.transEffectSpeedUp = null;
        }
        this.iSpeedUpKey = -1;
    }

    private void RemoveDoubleEnergyBuff(List<object> listParam)
    {
        this.playerBuff.bDoubleEnergy = false;
        this.iDoubleEnergyKey = -1;
    }

    private void RemoveWuDiBuff(List<object> listParam)
    {
        this.PlayerWuDi(Enum_PlayerWuDiState.None);
        this.iWuDiKey = -1;
    }

    private void RemoveCiTieEffect(List<object> listParam)
    {
        if (this.transEffectCiTie)
        {
            ObjectManager.Destroy(EffectManager.strPoolName, this.transEffectCiTie, base.transform, 0f);
            this.transEffectCiTie = null;
        }
        this.iCiTieKey = -1;
    }

    /// <summary>
    /// Pauses the buff timers and the speed-step timer; ResumeAllCounter reverses both.
    /// </summary>
    public void PauseAllCounter()
    {
        if (this.iSpeedUpKey != -1)
        {
            TimeCounter.PauseTimeData(this.iSpeedUpKey);
        }
        if (this.iDoubleEnergyKey != -1)
        {
            TimeCounter.PauseTimeData(this.iDoubleEnergyKey);
        }
        if (this.iWuDiKey != -1)
        {
            TimeCounter.PauseTimeData(this.iWuDiKey);
        }
        if (this.iCiTieKey != -1)
        {
            TimeCounter.PauseTimeData(this.iCiTieKey);
        }
        this.PauseSpeedUpCounter();
    }

    public void ResumeAllCounter()
    {
        if (this.iSpeedUpKey != -1)
        {
            TimeCounter.ResumeTimeData(this.iSpeedUpKey);
        }
        if (this.iDoubleEnergyKey != -1)
        {
            TimeCounter.ResumeTimeData(this.iDoubleEnergyKey);
        }
        if (this.iWuDiKey != -1)
        {
            TimeCounter.ResumeTimeData(this.iWuDiKey);
        }
        if (this.iCiTieKey != -1)
        {
            TimeCounter.ResumeTimeData(this.iCiTieKey);
        }
        this.ResumeSpeedUpCounter();
    }
    /// <summary>
    /// fNormalSpeed / fBaseSpeed, so 18 / 15 = 1.2. It is recomputed where fNormalSpeed changes,
    /// except in SetNormalSpeedAndLock.
    /// </summary>
    private float fSpeedRatio = 1f;

    public float speedRatio
    {
        get
        {
            return this.fSpeedRatio;
        }
    }
    /// <summary>
    /// Key of the pending speed-step timer, -1 when none.
    /// </summary>
    private int iSpeedUpCounterIndex = -1;

    public int iNormalSpeedUpKey
    {
        get
        {
            return this.iSpeedUpCounterIndex;
        }
        set
        {
            this.iSpeedUpCounterIndex = value;
        }
    }
    /// <summary>
    /// Revive: the ratio comes from the current fNormalSpeed, and the nomove step turns the normal
    /// request into a real change. Fresh start: base speed and ratio 1.
    /// </summary>
    private void InitSpeedVar()
    {
        if (ConstValue.isReviveState)
        {
            this.fSpeedRatio = this.fNormalSpeed / this.fBaseSpeed;
            this.ChangePlayerSpeedType(Enum_PlayerSpeedState.nomove);
            this.ChangePlayerSpeedType(Enum_PlayerSpeedState.normal);
        }
        else
        {
            this.fNormalSpeed = this.fBaseSpeed;
            this.fSpeedRatio = 1f;
        }
    }

    /// <summary>
    /// Sets the normal speed and stops later speed steps. The run speed and ratio are not refreshed
    /// here.
    /// </summary>
    public void SetNormalSpeedAndLock(int speed)
    {
        this.isLockSpeed = true;
        this.fNormalSpeed = (float)speed;
    }

    /// <summary>
    /// Schedules one speed step; each step schedules the next.
    /// </summary>
    private void StartSpeedUpTimeCount()
    {
        if (this.iSpeedUpCounterIndex == -1)
        {
            this.iSpeedUpCounterIndex = TimeCounter.AddTimeData(this.fAddSpeedDeltaTime, new TimeData.TimeOut(PlayerManager.SpeedUp), null, true);
        }
        else
        {
            Debug.LogError("有可能多次启动SpeedUp函数");
        }
    }

    /// <summary>
    /// Static bridge for the timer, which reaches the instance through ins.
    /// </summary>
    public static void SpeedUp(List<object> nothing)
    {
        PlayerManager.ins.SpeedUp();
    }

    /// <summary>
    /// One speed step: clear the key, add the next listAddSpeed entry, cap the result, refresh the
    /// run speed (if normal) and the ratio, adjust enemies, then schedule the next step. After a
    /// win, a lock, or outside the game, the chain stops.
    /// </summary>
    private void SpeedUp()
    {
        if (this == null)
        {
            Debug.LogError("this == null，请通知程序员");
        }
        if (!this.isLoadInGame || this.isWin || this.isLockSpeed)
        {
            this.SetUniqueKey(ref this.iSpeedUpCounterIndex, -1);
        }
        else
        {
            this.SetUniqueKey(ref this.iSpeedUpCounterIndex, -1); 
            int iSpeedAdd = 1;
            // Steps past the end of listAddSpeed add 1.
            if (this.iAddSpeedStep < this.listAddSpeed.Count)
            {
                iSpeedAdd = this.listAddSpeed[this.iAddSpeedStep];
                this.iAddSpeedStep++;
            }
            this.fNormalSpeed += (float)iSpeedAdd;
            // The cap is at least 15. With [2, 1] from 15 and a cap of 20, the speeds go 17, 18,
            // 19, 20, 20.
            this.iStageMaxSpeed = Mathf.Max(this.iStageMaxSpeed, 15);
            this.fNormalSpeed = ((this.fNormalSpeed >= (float)(this.iStageMaxSpeed)) ? ((float)(this.iStageMaxSpeed)) : this.fNormalSpeed);
            if (this.eSpeedState == Enum_PlayerSpeedState.normal)
            {
                this.fRunSpeed_Cur = this.fNormalSpeed;
            }
            this.fSpeedRatio = this.fNormalSpeed / this.fBaseSpeed;
            ItemManager.AdjustEnemyPosition();
            this.StartSpeedUpTimeCount();
        }
    }

    public void PauseSpeedUpCounter()
    {
        if (this.iSpeedUpCounterIndex != -1)
        {
            TimeCounter.PauseTimeData(this.iSpeedUpCounterIndex);
        }
    }

    public void ResumeSpeedUpCounter()
    {
        if (this.iSpeedUpCounterIndex != -1)
        {
            TimeCounter.ResumeTimeData(this.iSpeedUpCounterIndex);
        }
    }

    public delegate void AngerChange(float num, float delta, bool showInfo, bool changeDirect);
    public PlayerManager.AngerChange OnAngerChange;

    /// <summary>
    /// Anger, kept between 0 and iMaxAnger by angerValue.
    /// </summary>
    private float iAngerValue;

    /// <summary>
    /// Anger per kill while armored.
    /// </summary>
    private int iKillEnemyAddAnger;

    /// <summary>
    /// Every set clamps the value, raises OnAngerChange with delta 0, and shows the skill-ready
    /// effect when full, even if anger was already full.
    /// </summary>
    public float angerValue
    {
        get
        {
            return this.iAngerValue;
        }
        set
        {
            this.iAngerValue = value;
            this.iAngerValue = Mathf.Clamp(this.iAngerValue, 0f, (float)PlayerManager.iMaxAnger);
            if (this.OnAngerChange != null)
            {
                this.OnAngerChange(this.angerValue, 0f, false, false);
            }
            if (this.IsAngerFull())
            {
                GameMainBLL.ins.uiRootBLL.ShowUIEffect("TanMu_SkillReady", new Vector3(0f, 280f, 0f), new Vector3(480f, 480f, 480f));
            }
        }
    }

    /// <summary>
    /// Anger cap, shared by all instances and overwritten by AdjustBaseData.
    /// </summary>
    [HideInInspector]
    public static int iMaxAnger = 20;

    /// <summary>
    /// Starts the one-shot anger timer; a second start while one is pending only logs.
    /// </summary>
    public void StartCountAnger()
    {
        if (this.iKeyAutoAddAnger == -1)
        {
            this.iKeyAutoAddAnger = TimeCounter.AddTimeData(this.fAddAngerDeltaTime, new TimeData.TimeOut(this.AddAngerMethod), null, true);
        }
        else
        {
            Debug.LogError("有可能多次启动AddAngerMethod函数");
        }
    }

    /// <summary>
    /// Anger tick: clears its key, then AutoAddAnger may schedule the next tick.
    /// </summary>
    private void AddAngerMethod(List<object> list)
    {
        if (this == null)
        {
            Debug.LogError("this == null，请通知程序员");
        }
        this.SetUniqueKey(ref this.iKeyAutoAddAnger, -1);
        float delta = this.fAddAngerNum;
        this.AutoAddAnger(delta);
    }

    /// <summary>
    /// Adds anger unless a positive delta meets full anger. Besides the setter's own call,
    /// OnAngerChange gets the real gain after clamping: 18 + 5 with a cap of 20 reports 2.
    /// </summary>
    private void AddAnger(float delta, bool showInfo)
    {
        if (delta > 0f && this.IsAngerFull())
        {
            return;
        }
        float angerValue = this.angerValue;
        this.angerValue += delta;
        float fAngerGain = this.angerValue - angerValue;
        if (this.OnAngerChange != null && fAngerGain > 0f)
        {
            this.OnAngerChange(this.angerValue, fAngerGain, showInfo, false);
        }
    }

    public bool IsAngerFull()
    {
        return this.angerValue >= (float)PlayerManager.iMaxAnger;
    }

    /// <summary>
    /// Adds delta while alive and below the cap, then notifies. The chain continues only while
    /// armored and not full; UseSkill restarts it after emptying anger.
    /// </summary>
    private void AutoAddAnger(float delta)
    {
        if (!this.dead)
        {
            if (this.angerValue < (float)PlayerManager.iMaxAnger)
            {
                this.angerValue += delta;
            }
            if (this.OnAngerChange != null)
            {
                this.OnAngerChange(this.angerValue, 0f, false, false);
            }
        }
        if (this.bArmor && !this.IsAngerFull())
        {
            this.StartCountAnger();
        }
    }

    public void ChangeAngerDirectly(int num)
    {
        this.angerValue = (float)num;
        if (this.OnAngerChange != null)
        {
            this.OnAngerChange(this.angerValue, 0f, false, true);
        }
    }

    /// <summary>
    /// Sets iKey unless it already holds iValue; that case only logs.
    /// </summary>
    private void SetUniqueKey(ref int iKey, int iValue)
    {
        if (iKey == iValue)
        {
            Debug.LogError("重要数据被重复赋值为" + iValue + "，请通知程序员");
        }
        else
        {
            iKey = iValue;
        }
    }

    /// <summary>
    /// Skill request, ignored after a win, after death, or while the boss is indestructible. An
    /// item skill always fires. The anger skill needs full anger, then empties it and restarts the
    /// anger timer.
    /// </summary>
    public void UseSkill(bool isDaoju)
    {
        if (!this.isWin && !this.bDead)
        {
            if (!(BasicBoss.ins != null) || !BasicBoss.ins.bIndestructible)
            {
                if (isDaoju)
                {
                    this.DoSkillShow();
                    if (this.playerCount != null)
                    {
                        this.playerCount.PlayerUseSkill();
                    }
                }
                else if (this.angerValue == PlayerManager.iMaxAnger)
                {
                    // The setter clamps anger at iMaxAnger, so full anger compares equal here.
                    this.DoSkillShow();
                    this.angerValue = 0f;
                    if (this.iKeyAutoAddAnger != -1)
                    {
                        TimeCounter.ClearTimeData(this.iKeyAutoAddAnger);
                        this.iKeyAutoAddAnger = -1;
                    }
                    this.StartCountAnger();
                    if (this.playerCount != null)
                    {
                        this.playerCount.PlayerUseSkill();
                    }
                    if (this.OnAngerChange != null)
                    {
                        this.OnAngerChange(this.angerValue, 0f, false, true);
                    }
                }
            }
        }
    }

    public void AnimatorHeroShow()
    {
        this.eAnimatorState = Enum_PlayerAnimatorState.heroShow;
        this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
    }

    public void AnimatorIdle()
    {
        this.SheathBlade();
        this.eAnimatorState = Enum_PlayerAnimatorState.idle;
        this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
    }

    public void AnimatorIdleQing()
    {
        this.SheathBlade();
        this.eAnimatorState = Enum_PlayerAnimatorState.idle_qing;
        this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
    }

    /// <summary>
    /// Sprint animation for the current mode: the HuanJing attack, the armored sprint or the light
    /// sprint, played directly and mirrored into iAnimatorState.
    /// </summary>
    public void AnimatorSprint()
    {
        if (this.eAnimatorState == Enum_PlayerAnimatorState.skillShow && this.bCastSkill)
        {
            Debug.LogError("极其诡异的错误，出现这种情况请务必通知程序员。");
        }
        if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
        {
            this.playerAnimator.Play("HuanjingAttack");
            this.eAnimatorState = Enum_PlayerAnimatorState.attack_Huanjing;
            this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
        }
        else if (this.bArmor)
        {
            this.playerAnimator.Play("sprint.sprint");
            this.eAnimatorState = Enum_PlayerAnimatorState.sprint;
            this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
        }
        else
        {
            this.playerAnimator.Play("sprint.sprint_qingjia");
            this.eAnimatorState = Enum_PlayerAnimatorState.sprint_qing;
            this.playerAnimator.SetInteger("iAnimatorState", (int)this.eAnimatorState);
        }
    }

    /// <summary>
    /// Display setup: finds the blades, sheathes them and shows the zhongjia model.
    /// </summary>
    public void ShowStart()
    {
        this.InitialGuadian();
        this.SheathBlade();
        this.ChangePlayerModel(true);
    }

    /// <summary>
    /// HuanjingCiTie effect attached by EnterHuanjing and returned to the pool by QuitHuanjing.
    /// </summary>
    private Transform HJ_CoinCitie;

    /// <summary>
    /// Enters HuanJing: starts the wave coroutine, marks all three road slots free and attaches the
    /// HuanjingCiTie effect.
    /// </summary>
    public void EnterHuanjing()
    {
        base.StartCoroutine(this.HuanjingAttack());
        this.playerView.EnterHuanjing();
        this.eMoveState = Enum_PlayerMoveState.sprint;
        this.AnimatorSprint();
        HJ_Enemy_Eye.arrRoadOccupied[0] = false;
        HJ_Enemy_Eye.arrRoadOccupied[1] = false;
        HJ_Enemy_Eye.arrRoadOccupied[2] = false;
        this.HJ_CoinCitie = EffectManager.LoadEffect("HuanjingCiTie", base.transform);
        this.HJ_CoinCitie.localPosition = Vector3.zero;
        this.HJ_CoinCitie.localScale = Vector3.one;
    }

    /// <summary>
    /// Spawns a role wave every 0.3 s of scaled time until the view mode changes; the mode is
    /// checked only after each wait.
    /// </summary>
    private IEnumerator HuanjingAttack()
    {
        var fInterval = 0.3f;
        while (GameMainBLL.viewModel == Enum_ViewModel.HuanJing)
        {
            var tmp = EffectManager.LoadEffect(GodBLL.roleTypeInGame + "_HJ_BO", null);
            tmp.position = base.transform.position;
            tmp.parent = base.transform.parent;
            tmp.position = base.transform.position;
            tmp.rotation = base.transform.rotation;
            yield return new WaitForSeconds(fInterval);
        }
    }

    /// <summary>
    /// Leaves HuanJing: view update, plain sprint, and the effect returned to the pool.
    /// </summary>
    public void QuitHuanjing()
    {
        this.playerView.QuitHuanjing();
        this.eMoveState = Enum_PlayerMoveState.sprint;
        this.AnimatorSprint();
        ObjectManager.Destroy(EffectManager.strPoolName, this.HJ_CoinCitie, base.transform, 0f);
    }

    /// <summary>
    /// Pulls tuning from the first AdjustData in the scene; without one, the field defaults stay.
    /// listAddSpeed is appended to. Burst money entries are 'min,max' strings, and enemy scores are
    /// stored by translated type.
    /// </summary>
    private void AdjustBaseData()
    {
        AdjustData adjustData = UnityEngine.Object.FindObjectOfType<AdjustData>();
        if (adjustData != null)
        {
            this.iQJAddEnergyNum = adjustData.iQJAddEnergyNum;
            this.iZJAddEnergyNum = adjustData.iZJAddEnergyNum;
            this.fSubEnergyDeltaTime = adjustData.fSubEnergyDeltaTime;
            this.iSubEnergyNum = adjustData.iSubEnergyNum;
            this.iMaxEnergy = adjustData.iMaxEnergy;
            PlayerManager.iMaxAnger = adjustData.iMaxAnger;
            this.fAddAngerDeltaTime = adjustData.fAddAngerDeltaTime;
            this.fAddAngerNum = (float)adjustData.iAddAngerNum;
            this.fAddSpeedDeltaTime = adjustData.fAddSpeedDeltaTime;
            this.listAddSpeed.AddRange(adjustData.listAddSpeed);
            this.fItemSpeedUpTime = adjustData.fSpeedUpTime;
            this.fItemWuDiTime = adjustData.fWuDiTime;
            this.fItemDoubleEnergyTime = adjustData.fDoubleEnergyTime;
            this.fItemCiTieTime = adjustData.fCiTieTime;
            this.fStateTimeAfterBianShen = adjustData.fStateTimeAfterBianShen;
            this.fGradually_PowerUp = adjustData.fGradually_PowerUp;
            this.iItemAddAnger = adjustData.iItemAddAnger;
            this.iKillEnemyAddAnger = adjustData.iKillEnemyAddAnger;
            this.fItemWuDiEndTime = adjustData.fWuDiEndTime;
            this.iAngerItemAddEnergy = adjustData.iAngerItemAddEnergy;
            //关卡速度上限
            int iIndx_Stage = ConstValue.iStageIndex;
            // The stage speed cap defaults to 30 and is capped at 30: a list value of 40 becomes
            // 30, and a stage beyond the list keeps 30.
            this.iStageMaxSpeed = 30;
            if (iIndx_Stage < adjustData.listStageMaxSpeed.Count)
            {
                this.iStageMaxSpeed = adjustData.listStageMaxSpeed[iIndx_Stage];
                this.iStageMaxSpeed = Mathf.Min(this.iStageMaxSpeed, 30);
            }
            //金币
            lstBurstMoney = new MoneyMinMax[adjustData.listBurstMoney.Count];
            // Each entry such as '5,12' parses to min 5 and max 12.
            for (int i = 0; i < adjustData.listBurstMoney.Count; i++)
            {
                string sItem = adjustData.listBurstMoney[i];
                string[] minMax = sItem.Split(',');
                lstBurstMoney[i].iMinMoney = int.Parse(minMax[0]);
                lstBurstMoney[i].iMaxMoney = int.Parse(minMax[1]);
            }
            //连击
            this.fCombatInterval_A = adjustData.fCombatInterval_A;
            this.fCombatInterval_B = adjustData.fCombatInterval_B;
            //分数
            for (int i = 0; i < adjustData.listEnemyScore.Count; i++)
            {
                // Indexes other than Human1 and Human2 translate to None, so they share one score
                // entry.
                lstEnemyScore[TranslateType((Enum_EnemyTypeInAdjust)i)] = adjustData.listEnemyScore[i];
            }
            //连击数值上限
            this.iCombat_Max = adjustData.iCombat_Max;
        }
    }

    /// <summary>
    /// Maps tuning-list indexes onto enemy types; unknown indexes log and map to None.
    /// </summary>
    private static Enum_EnemyType TranslateType(Enum_EnemyTypeInAdjust eType)
    {
        switch (eType)
        {
            case Enum_EnemyTypeInAdjust.Human1:
                return Enum_EnemyType.Human1;
            case Enum_EnemyTypeInAdjust.Human2:
                return Enum_EnemyType.Human2;
            default:
                Debug.LogError("未赋值的敌人类型");
                return Enum_EnemyType.None;
        }
    }

    /// <summary>
    /// Coin burst ranges parsed from AdjustData.
    /// </summary>
    [HideInInspector]
    public static MoneyMinMax[] lstBurstMoney = null;

    /// <summary>
    /// Score per enemy type, filled by AdjustBaseData; the indexer adds or replaces.
    /// </summary>
    [HideInInspector]
    public static SortedList<Enum_EnemyType, int> lstEnemyScore = new SortedList<Enum_EnemyType, int>();

    /// <summary>
    /// Upper bound on fNormalSpeed for speed steps, set by AdjustBaseData.
    /// </summary>
    [HideInInspector]
    public int iStageMaxSpeed;

    [HideInInspector]
    public float fBodyTimeCur;

    /// <summary>
    /// bLargeProcess is set while growing and bSmallProcess while shrinking. DoSmaller clears the
    /// first before setting the second, and DoLarger refuses while shrinking, so they are never
    /// both set.
    /// </summary>
    [HideInInspector]
    public bool bLargeProcess = false;

    [HideInInspector]
    public bool bSmallProcess = false;

    /// <summary>
    /// Grow-effect collider, enabled only while large; it replaces the capsule.
    /// </summary>
    private BoxCollider boxLarger = null;

    /// <summary>
    /// Width of boxLarger along x lerps from fBox_X_Start to fBox_X_End while growing; y and z stay
    /// at vecBoxExtents.
    /// </summary>
    private float fBox_X_Start;

    private float fBox_X_End = 4.6f;

    private Vector3 vecBoxExtents = new Vector3(0f, 1.8f, 0.46f);

    /// <summary>
    /// True once fully grown; it gates the SoundJiaoBu sound.
    /// </summary>
    private bool bSoundJiao = false;

    /// <summary>
    /// Seconds to grow to fMaxLarger times the size and to shrink back. fTimeToChange is the time
    /// from the start of growth to the start of shrinking.
    /// </summary>
    [HideInInspector]
    public float fTimeToLarge = 2f;

    [HideInInspector]
    public float fTimeToSmall = 1f;

    private float fMaxLarger = 3f;

    private float fTimeToChange = 4f;

    private int iKeyEndLarger = -1;

    /// <summary>
    /// Max hearts from armor weapon data: key (typeName + 1) * 100 + 2, row camail level - 1,
    /// column 7. typeName 1 with level 3 reads key 202, row 2.
    /// </summary>
    private void SetPlayerMaxHeart()
    {
        int levelCamail = this.GetRoleLevelCamail();
        int typeName = GodBLL.GetTypeName(GodBLL.roleTypeInGame);
        int key = (typeName + 1) * 100 + 2;
        string weaponData = GodBLL.publicData.GetWeaponData(key, levelCamail - 1, 7);
        this.iMaxHeart = int.Parse(weaponData);
    }

    /// <summary>
    /// Level by revive type: Primeval reads the in-game role, NoumenonRevive the best level, and
    /// ChangeRevive the best plus one up to its max.
    /// </summary>
    public int GetRoleLevel()
    {
        Enum_PlayerReviveType eReviveType = PlayerManager.eReviveType;
        switch (eReviveType)
        {
            case Enum_PlayerReviveType.Primeval:
                return GodBLL.roleData[(int)GodBLL.roleTypeInGame].level;

            case Enum_PlayerReviveType.NoumenonRevive:
                return PlayerManager.bestRoleData.iLevel;

            case Enum_PlayerReviveType.ChangeRevive:
                // For example, a best of 4 with a max of 5 gives 5, and a best of 5 stays 5.
                if (PlayerManager.bestRoleData.iLevel < PlayerManager.bestRoleData.iLevelMax)
                {
                    return PlayerManager.bestRoleData.iLevel + 1;
                }
                return PlayerManager.bestRoleData.iLevel;
        }
        Debug.LogError("严重bug，请通知程序员");
        return -1;
    }

    public int GetRoleLevelWeapon()
    {
        Enum_PlayerReviveType eReviveType = PlayerManager.eReviveType;
        switch (eReviveType)
        {
            case Enum_PlayerReviveType.Primeval:
                return GodBLL.roleData[(int)GodBLL.roleTypeInGame].levelWeapon;

            case Enum_PlayerReviveType.NoumenonRevive:
                return PlayerManager.bestRoleData.iLevelWeapon;

            case Enum_PlayerReviveType.ChangeRevive:
                if (PlayerManager.bestRoleData.iLevelWeapon < PlayerManager.bestRoleData.iLevelWeaponMax)
                {
                    return PlayerManager.bestRoleData.iLevelWeapon + 1;
                }
                return PlayerManager.bestRoleData.iLevelWeapon;
        }
        Debug.LogError("严重bug，请通知程序员");
        return -1;
    }

    public int GetRoleLevelCamail()
    {
        Enum_PlayerReviveType eReviveType = PlayerManager.eReviveType;
        switch (eReviveType)
        {
            case Enum_PlayerReviveType.Primeval:
                return GodBLL.roleData[(int)GodBLL.roleTypeInGame].levelCamail;

            case Enum_PlayerReviveType.NoumenonRevive:
                return PlayerManager.bestRoleData.iLevelCamail;

            case Enum_PlayerReviveType.ChangeRevive:
                if (PlayerManager.bestRoleData.iLevelCamail < PlayerManager.bestRoleData.iLevelCamailMax)
                {
                    return PlayerManager.bestRoleData.iLevelCamail + 1;
                }
                return PlayerManager.bestRoleData.iLevelCamail;
        }
        Debug.LogError("严重bug，请通知程序员");
        return -1;
    }

    public int GetRoleLevelShoes()
    {
        Enum_PlayerReviveType eReviveType = PlayerManager.eReviveType;
        switch (eReviveType)
        {
            case Enum_PlayerReviveType.Primeval:
                return GodBLL.roleData[(int)GodBLL.roleTypeInGame].levelShoes;

            case Enum_PlayerReviveType.NoumenonRevive:
                return PlayerManager.bestRoleData.iLevelShoes;

            case Enum_PlayerReviveType.ChangeRevive:
                if (PlayerManager.bestRoleData.iLevelShoes < PlayerManager.bestRoleData.iLevelShoesMax)
                {
                    return PlayerManager.bestRoleData.iLevelShoes + 1;
                }
                return PlayerManager.bestRoleData.iLevelShoes;
        }
        Debug.LogError("严重bug，请通知程序员");
        return -1;
    }

    private void Draw_attrSumDis()
    {
        if (GameMainBLL.ins && GameMainBLL.ins.uiRootBLL)
        {
            GameMainBLL.ins.uiRootBLL.Draw_LuCheng();
        }
    }

    /// <summary>
    /// Endless distance counts toward both totals and redraws the distance UI, but only while no
    /// boss is active.
    /// </summary>
    private void UpdateSumDis_Endless(float fStraightDis_thisUpdate)
    {
        if (!(BasicBoss.ins != null) || !BasicBoss.ins.bActive)
        {
            this.fSumStraightDis += fStraightDis_thisUpdate;
            this.Draw_attrSumDis();
            this.fSectionSumEndless += fStraightDis_thisUpdate;
        }
    }

    /// <summary>
    /// Endless combo. The first kill starts the count at 1; each later kill inside the window adds
    /// one, or restarts the count at 1 when the window has passed. From iCombat_Show on, ShowCombat
    /// is raised, and reaching iCombat_Max counts a max combo and resets to 0.
    /// </summary>
    private void AddCombat()
    {
        if (ConstValue.isEndless)
        {
            if (this.iCombat == 0)
            {
                this.iCombat++;
                this.fLastCombatTime = Time.time;
                Debug.Log("连击数为" + this.iCombat);
                if (this.fTimeSkillDelay > 0f)
                {
                    this.fTimeSkillDelay = 0f;
                }
            }
            else
            {
                // The window is fCombatInterval_A below iCombat_Show and B from there, plus any
                // skill show time, used once.
                float fComboInterval = this.fCombatInterval_B;
                if (this.iCombat < this.iCombat_Show)
                {
                    fComboInterval = this.fCombatInterval_A;
                }
                if (this.fTimeSkillDelay > 0f)
                {
                    fComboInterval += this.fTimeSkillDelay;
                    this.fTimeSkillDelay = 0f;
                }
                // With A at 10 and kills at 0, 4 and 15 s, the count goes 1, 2, 1.
                if (Time.time - this.fLastCombatTime > fComboInterval)
                {
                    this.iCombat = 1;
                    this.fLastCombatTime = Time.time;
                }
                else
                {
                    this.iCombat++;
                    this.fLastCombatTime = Time.time;
                    if (this.iCombat >= this.iCombat_Show)
                    {
                        if (this.ShowCombat != null)
                        {
                            bool bMaxCombat = false;
                            if (this.iCombat == this.iCombat_Max)
                            {
                                bMaxCombat = true;
                            }
                            else if (this.iCombat > this.iCombat_Max)
                            {
                                Debug.LogError("连击数超过了上限");
                            }
                            this.ShowCombat(this.iCombat, bMaxCombat);
                            if (bMaxCombat)
                            {
                                this.iCombat = 0;
                                this.FinishMaxCombat();
                            }
                        }
                        else
                        {
                            Debug.LogError("ShowCombat为空");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts kills per enemy type for the endless result, starting a type at 1.
    /// </summary>
    private void AddScore(Enum_EnemyType enemyType)
    {
        if (GodBLL.curEndlessData.lstNumKillEnemy.ContainsKey(enemyType))
        {
            GodBLL.curEndlessData.lstNumKillEnemy[enemyType]++;
        }
        else
        {
            GodBLL.curEndlessData.lstNumKillEnemy[enemyType] = 1;
        }
    }

    private void FinishMaxCombat()
    {
        GodBLL.curEndlessData.iMaxCombat++;
    }

    /// <summary>
    /// Starts the grow effect: hides the UI, ends any attack without replay, grows, and schedules
    /// the shrink after fTimeToChange. A repeat while large only logs.
    /// </summary>
    public void BeginDoLarger()
    {
        if (this.playerBuff.bLarger)
        {
            Debug.LogError("连续吃到变大");
            return;
        }
        GameMainBLL.ins.uiRootBLL.HideShow_All_UI_Not_LB(false);
        if (this.bAttack)
        {
            this.eSavedAnimatorCommond_attackEnd = SwipeDir.None;
            this.AttackEnd();
        }
        this.DoLarger();
        if (this.iKeyEndLarger == -1)
        {
            this.iKeyEndLarger = TimeCounter.AddTimeData(this.fTimeToChange, new TimeData.TimeOut(this.DoSmaller_), null, true);
        }
    }

    /// <summary>
    /// Swaps to the box collider, marks large, disables input and switches the camera; refused
    /// while shrinking.
    /// </summary>
    public void DoLarger()
    {
        if (!this.bSmallProcess)
        {
            this.boxLarger.enabled = true;
            this.playerCollider.enabled = false;
            this.playerBuff.bLarger = true;
            this.fBodyTimeCur = 0f;
            this.bLargeProcess = true;
            this.SetPlayerInput(false);
            this.playerCamera.SetCameraState(Enum_PlayerCameraState.Larger);
            SoundManager.PlayerSoundEffect(Enum_SoundEffect.ToLarge);
        }
    }

    /// <summary>
    /// Growth complete; footstep sounds are allowed from now on.
    /// </summary>
    public void CompletelyLarge()
    {
        this.bLargeProcess = false;
        this.bSoundJiao = true;
    }

    public void DoSmaller_(List<object> nothing)
    {
        this.DoSmaller();
    }

    /// <summary>
    /// Starts shrinking, mapping interrupted growth onto the shrink curve so the size does not
    /// jump. Grown 0.5 s of 2 s gives scale 1.5, and 1.5 / 2 × 1 = 0.75 s into a 1 s shrink from 3
    /// also gives 1.5.
    /// </summary>
    public void DoSmaller()
    {
        this.iKeyEndLarger = -1;
        this.bSoundJiao = false;
        if (this.bLargeProcess)
        {
            float fGrowTimeLeft = this.fTimeToLarge - this.fBodyTimeCur;
            this.fBodyTimeCur = fGrowTimeLeft / this.fTimeToLarge * this.fTimeToSmall;
            this.bLargeProcess = false;
        }
        else
        {
            this.fBodyTimeCur = 0f;
        }
        this.bSmallProcess = true;
        SoundManager.PlayerSoundEffect(Enum_SoundEffect.ToSmall);
    }

    /// <summary>
    /// Back to normal size: colliders, scale and animation speed restored, input and UI back.
    /// </summary>
    private void EndSmaller()
    {
        this.bSmallProcess = false;
        this.playerBuff.bLarger = false;
        this.boxLarger.enabled = false;
        this.playerCollider.enabled = true;
        base.transform.localScale = new Vector3(1f, 1f, 1f);
        this.playerAnimator.speed = 1f;
        this.SetPlayerInput(true);
        GameMainBLL.ins.uiRootBLL.HideShow_All_UI_Not_LB(true);
        this.playerBuff.bLarger_delay = true;
        // One more second of immunity through bLarger_delay. ReduceEnergy runs
        // EndSmaller_EndImmunity directly if it cancels this Invoke.
        base.Invoke("EndSmaller_EndImmunity", 1f);
        this.playerCamera.SetCameraState(Enum_PlayerCameraState.normal);
    }

    private void EndSmaller_EndImmunity()
    {
        this.playerBuff.bLarger_delay = false;
    }

    /// <summary>
    /// Per-frame grow or shrink. Uniform scale lerps between 1 and fMaxLarger, the Animator slows
    /// by the same factor, and the box width lerps too. Halfway through growing with the defaults:
    /// scale 2, animator speed 0.5, box width 2.3.
    /// </summary>
    public void UpdateLarger()
    {
        if (this.bLargeProcess)
        {
            this.fBodyTimeCur += Time.deltaTime;
            if (this.fBodyTimeCur >= this.fTimeToLarge)
            {
                this.fBodyTimeCur = this.fTimeToLarge;
                this.CompletelyLarge();
            }
            float fScaleGrow = Mathf.Lerp(1f, this.fMaxLarger, this.fBodyTimeCur / this.fTimeToLarge);
            base.transform.localScale = new Vector3(fScaleGrow, fScaleGrow, fScaleGrow);
            this.playerAnimator.speed = 1f / fScaleGrow;
            float x = Mathf.Lerp(this.fBox_X_Start, this.fBox_X_End, this.fBodyTimeCur / this.fTimeToLarge);
            Vector3 v = this.vecBoxExtents;
            v.x = x;
            this.boxLarger.size = v;
        }
        else if (this.bSmallProcess)
        {
            this.fBodyTimeCur += Time.deltaTime;
            if (this.fBodyTimeCur >= this.fTimeToSmall)
            {
                this.EndSmaller();
            }
            else
            {
                float fScaleShrink = Mathf.Lerp(this.fMaxLarger, 1f, this.fBodyTimeCur / this.fTimeToSmall);
                base.transform.localScale = new Vector3(fScaleShrink, fScaleShrink, fScaleShrink);
                this.playerAnimator.speed = 1f / fScaleShrink;
                float x2 = Mathf.Lerp(this.fBox_X_End, this.fBox_X_Start, this.fBodyTimeCur / this.fTimeToSmall);
                Vector3 v2 = this.vecBoxExtents;
                v2.x = x2;
                this.boxLarger.size = v2;
            }
        }
    }

    /// <summary>
    /// Footstep sound, played only after growth is complete and until shrinking starts.
    /// </summary>
    public void SoundJiaoBu()
    {
        if (this.bSoundJiao)
        {
            SoundManager.PlayerSoundEffect(Enum_SoundEffect.JiaoBu);
        }
    }

    public void AddCommandLeft()
    {
        this.AddCommand(new PlayerManager.CommandFunc(this.CommandLeft));
    }

    public void AddCommandRight()
    {
        this.AddCommand(new PlayerManager.CommandFunc(this.CommandRight));
    }

    public void AddCommandUp()
    {
        this.AddCommand(new PlayerManager.CommandFunc(this.CommandUp));
    }

    public void AddCommandDown()
    {
        this.AddCommand(new PlayerManager.CommandFunc(this.CommandDown));
    }

    //恢复施加缓慢影响之前的时速
    private void TimeRestore()
    {
        Time.timeScale = 1f;
    }

}
