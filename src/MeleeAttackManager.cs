/// <summary>
/// Boss 近战: the boss's melee strike (an animator event) hurts the player by iMelee when the
/// player is in the boss's lane.
/// </summary>
public static class MeleeAttackManager
{
    public static void DoAttack(int iMelee)
    {
        if (PlayerManager.ins == null || BasicBoss.ins == null)
        {
            return;
        }
        if (BasicBoss.ins.GetBossRoad() == PlayerManager.ins.playerCurrentRoad)
        {
            PlayerManager.ins.SufferMelee(iMelee);
        }
    }
}
