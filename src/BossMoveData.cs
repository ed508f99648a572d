using UnityEngine;

/// <summary>
/// Boss 移动数据. A struct, so BasicBoss's field is usable without being created.
/// fDis_Z is the boss's distance ahead of the hero and moves toward the aim at fSpeed_Z.
/// </summary>
public struct BossMoveData
{
    public HorizonMoveData moveHorizon;    // 横向移动
    public float fDis_Z;                   // 当前与主角的距离
    public float fSpeed_Z;                 // 纵向移动速度
    public float fMaxDistance;             // 最远距离
    public float fMidDistance;             // 中间距离
    public Enum_BossDisState eDisStateAim; // 纵向目标
    public Vector3 posBossInMiddle;        // 中间跑道上的位置
    public Vector3 vecHeroForward;         // 主角前方
}
