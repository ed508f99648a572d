/*
 * Boss ranged skill that, when cast, plays attack animation 1 and spawns an Enemy_tmp item at the
 * boss. AttackEnd returns the boss to idle and hands control back to the AI.
 */
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;

public class FarStrike1_Zhutian : FarStrikeSkill
{
    Enum_BossHorizonState eCastCondition_HorizonState;

    public FarStrike1_Zhutian()
    {
    }

    #region Monobehaviour
    void Start()
    {
        
    }
    #endregion

    #region IUpdateItem
    public override void Update()
    {
    }
    #endregion

    #region IBossSkill
    /// <summary>
    /// CanAttack returns true, so this takes the attack branch.
    /// </summary>
    public void StartSkill()
    {
        if (CanAttack())
        {
            eSkillStep = Enum_BossSkillStep.attack;
            Attack();
        }
        else
        {
            eSkillStep = Enum_BossSkillStep.prepareWalk;
            PrepareWalk();
        }
    }

    public bool CanAttack()
    {
        //这里进行攻击条件判断，条件满足推出true，否则返回false。
        return true;
    }

    public void PrepareWalk()
    {
    }

    public void prepareWalkEnd()
    {
        eSkillStep = Enum_BossSkillStep.attack;
        Attack();
    }

    public void Attack()
    {
    }

    /// <summary>
    /// Ends the skill in one call; unlike the melee skills there is no return walk, so the AI is
    /// released at once.
    /// </summary>
    public override void AttackEnd()
    {
        BasicBoss.ins.ChangeAnimator(Enum_BossAnimatorState.idle);
        BasicBoss.ins.myAI.bIdle = true;
        BasicBoss.ins.myAI.ResetCommonCD();
        //解除技能动作控制权
        eSkillStep = Enum_BossSkillStep.ending;
        SkillEnding();
    }

    public void SkillEnding()
    {

    }

    public override bool IsInCoolDown()
    {

        return false;
    }

    public override void CastSkill()
    {
        BasicBoss.ins.ChangeAnimator_DoAttack(1);
        ItemNode node = ItemManager.CreateSingleItem("Enemy_tmp");
        node.transform.position = BasicBoss.ins.transform.position;
        // Translate defaults to the node's own space, so the item moves 1.7 units along its local
        // down axis, which matches world down only while the node is unrotated.
        node.transform.Translate(Vector3.up * -1.7f);
    }

    public override void HurtPoint()
    {
        
    }

    public override void InterruptSkill()
    {
    }

    public override void PauseSkill()
    { 
    }

    public override void ResumeSkill()
    { 
    }
    #endregion

}
