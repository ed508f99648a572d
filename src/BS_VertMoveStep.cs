/// <summary>
/// 纵向移动步骤: the boss moves to the distance eBV_Aim at fVSpeed; skipped when it is there.
/// </summary>
public class BS_VertMoveStep : BossSkillStep
{
    public Enum_BossDisState eBV_Aim;
    public float fVSpeed;
    public int iAnimatorID;

    public override void BeginTheStep()
    {
        BasicBoss.ins.animatorManager.ChangeAnimatorState(iAnimatorID);
        BasicBoss.ins.VerticalMove(fVSpeed, eBV_Aim);
    }

    public override bool CanSkipTheStep()
    {
        return BasicBoss.ins.InDisState(eBV_Aim);
    }
}
