using UnityEngine;

/// <summary>
/// 招式里的一个生成物 (招式表的一行). 位置都在主角坐标系里: 原点是主角所在的中间跑道, z 朝前, x 朝右, y 朝上.
/// StraghtLine: 在 eHorizonState 跑道, 前方 fDistance, 高 fHeight 处生成, 以 fSpeed 迎着主角直线移动.
/// StartAndEndPt: 在 posStart 生成, fTime_ItemFly 秒飞到 posEnd (速度由 CalcSpeed 算出), 可带预警特效.
/// </summary>
public class PostureItem
{
    public string strItemName;
    public Enum_BossPostureType postureType;
    public float fDelay;            // 物品生成延迟时间
    public float fAccelerate;       // 加速度
    public float fDelayMove;        // 启动移动延迟时间

    public float fDistance;
    public Enum_BossHorizonState eHorizonState;
    public float fHeight;
    public float fSpeed;

    public Vector3 posStart;
    public Vector3 posEnd;
    public string strWarning;
    public Vector3 posWarning;
    public float fTime_ItemFly;     // 到达终点时间

    /// <summary>
    /// 匀加速飞完起点到终点: 距离 = v*t + a*t*t/2, 求初速度 v.
    /// </summary>
    public void CalcSpeed()
    {
        float fDis = (posEnd - posStart).magnitude;
        float t = fTime_ItemFly;
        fSpeed = t > 0.00001f ? (fDis - 0.5f * fAccelerate * t * t) / t : 0f;
    }

    public bool HasWarning()
    {
        return !string.IsNullOrEmpty(strWarning) && strWarning != "XX" && strWarning != "None";
    }
}
