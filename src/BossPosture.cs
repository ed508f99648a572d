/// <summary>
/// 招式类
/// </summary>
public abstract class BossPosture: UnityEngine.MonoBehaviour
{

    /// <summary>
    /// 用于播剩余的表现
    /// </summary>
    public abstract void DoAttack();

    /// <summary>
    /// 大招伤害点的回调
    /// </summary>
    public abstract void HurtPoint();


    /// <summary>
    /// 招式的表现播放完成，可做清空和还原数据
    /// </summary>
    public abstract void AttackEnd();

    /// <summary>
    /// 被打断
    /// </summary>
    public abstract void InterruptSkill();
}
