using UnityEngine;

/// <summary>
/// 幻境里的眼睛怪. Only one eye may hold each lane; the player clears the marks when it leaves
/// the HuanJing.
/// </summary>
public class HJ_Enemy_Eye : MonoBehaviour
{
    /// <summary>左, 中, 右跑道是否已有眼睛</summary>
    public static bool[] arrRoadOccupied = new bool[3];
}
