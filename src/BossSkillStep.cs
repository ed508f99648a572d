public class BossSkillStep {

    // 步骤类型 (0 - 横移步骤 , 1 - 等待步骤, 2 - 招式步骤,3----纵向移动)
    public Enum_SkillStep stepType;

    /// <summary>
    /// The base step does nothing on begin and can never be skipped.
    /// </summary>
    public virtual void BeginTheStep()
    {
    
    }

    /// <summary>
    /// 步骤是否可跳过，用于移动类已到位时跳过此步骤
    /// </summary>
    /// <returns></returns>
    public virtual bool CanSkipTheStep()
    {
        return false;
    }
}
