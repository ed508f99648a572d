/*
 * Drives one boss model. Awake registers it through UniqueBoss, finds its BossAnimator on a child
 * even if that child is inactive, and starts it at full life. While bActive is set, each frame
 * moves it along with the hero. Shared animator requests are turned into this model's own states
 * through two fixed lookup tables.
 */
using UnityEngine;

/// <summary>
/// 厨神 boss (boss 表 ID 0, 预设 Prefabs/Item/Boss_ZhutianTongzi): 模型上的 BossAnimator 按
/// Enum_ZhutianAnimatorState 切换动画; 上场后每帧跟着主角移动.
/// </summary>
public class Boss_ZhutianTongzi : BasicBoss
{
    //Enum_BossAnimatorState 对应的厨神动画
    static readonly Enum_ZhutianAnimatorState[] arrState = {
        Enum_ZhutianAnimatorState.idle, Enum_ZhutianAnimatorState.skill_1, Enum_ZhutianAnimatorState.bossShow,
        Enum_ZhutianAnimatorState.attacked, Enum_ZhutianAnimatorState.dead };
    //攻击动作 0 起对应 skill_1 起
    static readonly Enum_ZhutianAnimatorState[] arrAttack = {
        Enum_ZhutianAnimatorState.skill_1, Enum_ZhutianAnimatorState.skill_2, Enum_ZhutianAnimatorState.skill_3,
        Enum_ZhutianAnimatorState.skill_4, Enum_ZhutianAnimatorState.skill_5, Enum_ZhutianAnimatorState.skill_6 };

    void Awake()
    {
        UniqueBoss();
        animatorManager = GetComponentInChildren<BossAnimator>(true);
        bossObject = animatorManager.gameObject;
        fBossLife = fBossMaxLife;
    }

    void Update()
    {
        if (bActive)
        {
            UpdateBossPosition();
        }
    }

    public override void ChangeAnimator(Enum_BossAnimatorState eState)
    {
        // The shared state's numeric value indexes arrState, so the table's order must match
        // Enum_BossAnimatorState; values of 5 or more fall outside the table.
        animatorManager.ChangeAnimatorState((int)arrState[(int)eState]);
    }

    public override void ChangeAnimator_DoAttack(int iState)
    {
        animatorManager.ChangeAnimatorState((int)arrAttack[iState]);
    }

    //被击动作结束, 回到待机, ai 重新计公共cd
    public override void BeijiEnd()
    {
        ChangeAnimator(Enum_BossAnimatorState.idle);
        myAI.IncompleteReset();
    }
}
