/// <summary>
/// 招式步骤: runs a posture (strPostureName names its component on the boss's "skill" child).
/// </summary>
public class BS_PostureStep : BossSkillStep
{
    public string strPostureName;
    public BossPosture posture;

    public override void BeginTheStep()
    {
        if (posture != null)
        {
            posture.DoAttack();
        }
    }
}
