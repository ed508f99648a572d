/// <summary>
/// 横移步骤: the boss moves sideways to eBH_Aim at fHSpeed; skipped when it is already there.
/// </summary>
public class BS_HoriMoveStep : BossSkillStep
{
    public Enum_BossHorizonState eBH_Aim;
    public float fHSpeed;
    public int iAnimatorID;

    public override void BeginTheStep()
    {
        BasicBoss.ins.Refresh_myAimRoad(eBH_Aim);
        BasicBoss.ins.animatorManager.ChangeAnimatorState(iAnimatorID);
        BasicBoss.ins.HorizonMove_myAimRoad(fHSpeed);
    }

    public override bool CanSkipTheStep()
    {
        BasicBoss.ins.Refresh_myAimRoad(eBH_Aim);
        return BasicBoss.ins.InRoadState();
    }
}
