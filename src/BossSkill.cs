using UnityEngine;
/// <summary>
/// 技能逻辑
/// </summary>
public abstract class BossSkill:MonoBehaviour
{
    /// <summary>
    /// Skill cooldown data, split into an idle stage and a playback stage through the members
    /// below.
    /// </summary>
    private float fSkillCD_total;//技能CD间隔
    private float fSkillCD_cur;//技能CD
    public Enum_BossSkillType eSkillType;//技能类型
    public Enum_BossDisState eDisType;//攻击距离
    public Enum_BossSkillStep eSkillStep;//当前阶段
    public int nDifficulty;
    #region 接口(把所有的招式分成两大阶段，待机阶段和表现阶段)

    /// <summary>
    /// 刷新CD
    /// </summary>
    public abstract void Update();

    /// <summary>
    /// 是否在CD中
    /// </summary>
    /// <returns></returns>
    public abstract bool IsInCoolDown();

    /// <summary>
    /// 释放技能
    /// </summary>
    public abstract void CastSkill();

    /// <summary>
    /// 表现结束
    /// </summary>
    public abstract void AttackEnd();

    /// <summary>
    /// 伤害有效点
    /// </summary>
    public abstract void HurtPoint();

    /// <summary>
    /// 技能被打断
    /// </summary>
    public abstract void InterruptSkill();

    /// <summary>
    /// Time.timeScale==0.0f时停止播放技能...它事实上用于剧情战斗
    /// </summary>
    public abstract void PauseSkill();

    /// <summary>
    /// Time.timeScale==0.0f时恢复---它事实上用于剧情战斗
    /// </summary>
    public abstract void ResumeSkill();
    #endregion
}

/// <summary>
/// 远程攻击type
/// </summary>
public abstract class FarStrikeSkill:BossSkill
{
}

/// <summary>
/// 远程普通type
/// </summary>
public abstract class FarNormalSkill:BossSkill
{
}
/// <summary>
/// 近战攻击type
/// </summary>
public abstract class MeleeStrikeSkill:BossSkill
{
}
/// <summary>
/// 近战普通type
/// </summary>
public abstract class MeleeNormalSkill:BossSkill
{
}
