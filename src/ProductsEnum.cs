using UnityEngine;

#region 动态摇杆的类型
/// <summary>
/// 动态摇杆的类型
/// </summary>
public  enum Enum_VerticalMoveState
{
    noMove = 0, // 不移动
    up = 1, // 向上移动
    down = 2, // 向下移动
}
#endregion

/// <summary>
/// The two extra no-move states come after the three basic ones, so the values 0 to 2 keep matching
/// the vertical enum.
/// </summary>
public enum Enum_HorizonMoveState
{
    noMove = 0,
    left = 1,
    right = 2,
    NoMove_FollowBigCamera = 3,
    NoMove_CannotFollow = 4,
    // 调用处的写法
    NoMove = noMove,
    LeftMoving = left,
    RightMoving = right,
}

/// <summary>
/// The default value of a field of this type is normal, as it is the first member.
/// </summary>
public enum Enum_PlayerSpeedState
{
    normal,
    nomove,
    speedUp,
    huanjing,
    powerUp,
    speedDowning,
}

public enum Enum_PlayerStateChange
{
    changeImmediately,
    saveForwhile_moveEnd,
    saveForwhile_attackEnd,
    forbidden,
    moveWithNoAction,
    actionOnlyLeg,
}

public enum Enum_PlayerWuDiState
{
    None,
    Start,
    End,
}

#region 移动 Data
/// <summary>
/// fCurPos moves toward fCurAim; fMaxDis is the limit of the side travel on either side.
/// </summary>
public struct HorizonMoveData
{
    public Enum_HorizonMoveState eMoveState;   // 当前移动状态
    public float fSpeedH;   // 水平移动速度
    public float fMaxDis;   // 水平左右移动的最大值
    public float fCurPos;   // 当前位子
    public float fCurAim;   // 当前期望位子
}
#endregion

#region 转弯 Data
/// <summary>
/// angleAccumulated counts up toward turnAngle, and straightRemained holds what is left of the
/// straight part of the bent path.
/// </summary>
public struct TurnData
{
    public bool bTurning;   // 转弯标记

    public Vector3 poCircleCenter;  // 圆心

    public Vector3 poStart; // 起始位子
    public Quaternion rotationStart; // 起始方向

    public float fRadius;   // 半径
    public float turnAngle; // 预计转多少

    public float angleAccumulated;  // 已经累计旋转了多少度了

    public float straightRemained;  // 折线中剩余的直线部分
}
#endregion

#region 滑动方向的枚举
public enum SwipeDir
{
    Up, 
    Down, 
    Left, 
    Right, 
    Attack, 
    Tap, 
    None,
}
#endregion

public enum MouseTouchPhase
{
    Began,
    Moved,
    Ended,
    Canceled,
    None,
}

#region 玩家Buff
/// <summary>
/// Each flag is its own buff, so several can be on at once; a default struct has all of them off.
/// </summary>
public  struct PlayerBuff
{
    public bool bImmunity;
    public bool bDoubleEnergy;
    public bool bSpeedUp;
    public bool bCiTie;
    public bool bImmunity_tmp;
    public bool bPowerUp;
    public bool bGradually;
    public bool bLarger;
    public bool bLarger_delay;
    public bool bCharging;
}
#endregion

/// <summary>
/// Each level field has a matching max field bounding it.
/// </summary>
public struct PartRoleData
{
    public int iLevel;
    public int iLevelMax;
    public int iLevelWeapon;
    public int iLevelCamail;
    public int iLevelShoes;
    public int iLevelWeaponMax;
    public int iLevelCamailMax;
    public int iLevelShoesMax;
}

#region 玩家动作与状态
/// <summary>
/// 玩家操作 (CollectData counts them by value: MoveLeft and MoveRight must stay 2 and 3)
/// </summary>
public enum Enum_PlayerAction
{
    Jump,
    Slide,
    MoveLeft,
    MoveRight,
}

public enum Enum_PlayerAnimationName
{
    None,
}

/// <summary>
/// Sent to the Animator as the int "iAnimatorState".
/// </summary>
public enum Enum_PlayerAnimatorState
{
    idle,
    sprint,
    sprint_qing,
    jump,
    jumpDown,
    crouchWalk,
    crouchLeft,
    crouchRight,
    attackBegin,
    attackEnd,
    attack_Huanjing,
    skillShow,
    dead,
    heroShow,
    idle_qing,
}

/// <summary>
/// Sent to the Animator as the int "iLegOnlyLayerState".
/// </summary>
public enum Enum_LegOnlyLayerState
{
    idle,
    jump,
    left,
    right,
}

public enum Enum_PlayerMoveState
{
    sprint,
    idle,
    jump,
    jumpDown,
    crouch,
    left,
    right,
}

public enum Enum_AttackState
{
    None,
    attack1,
    attack2,
    attack3,
    attack4,
    attack5,
    crouchAttack,
}

/// <summary>
/// 玩家所在的跑道
/// </summary>
public enum Enum_PlayerCurrentRoad
{
    Left,
    Middle,
    Right,
}
#endregion

/// <summary>
/// PlayerCount 统计变化的类型 (GameMainBLL.OnAddTime)
/// </summary>
public enum Enum_CountChangeType
{
    PlayerAction,
    EatItemNum,
    KillEnemy,
    PlayerDead,
    PlayerRevive,
    PlayerSkill,
    StageEnd,
}

/// <summary>
/// 为展示暂停游戏: 玩家展示 / boss 出场
/// </summary>
public enum Enum_PauseTypeForShow
{
    PlayerShow,
    BossShow,
}
