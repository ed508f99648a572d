/*
 * Boss melee skill that first walks the boss into position and then strikes. CastSkill checks
 * whether the boss is at mid distance and on the road that follows the player; if not, it chains a
 * horizontal move, a vertical move or both through the boss's arrival callbacks before attacking.
 * The attack closes to fight distance, and a hit point damages the player unless they are
 * crouch-walking on a surface. After the attack, the boss walks back to mid distance before the AI
 * is released.
 */
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;

public class MeleeNormal1_Zhutian : MeleeNormalSkill
{
    Enum_BossDisState eCastCondition_DisState;
    Enum_BossHorizonState eCastCondition_RoadState;
    bool bAttackSuccess;
    int iDamage;
    //local
    bool bNeedHorizonMove;
    bool bNeedVerticalMove;

    public MeleeNormal1_Zhutian()
    { 
    }

    #region Monobehaviour
    /// <summary>
    /// Cast conditions and damage are set here, so CanAttack relies on Start having run.
    /// </summary>
    void Start()
    {
        eCastCondition_DisState = Enum_BossDisState.midDis;
        eCastCondition_RoadState = Enum_BossHorizonState.followPlayer;
        iDamage = 1;
    }
    #endregion

    #region IUpdateItem
    public override void Update()
    {
        
    }
    #endregion

    #region IBossSkill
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

    /// <summary>
    /// Also refreshes the boss's aim road as a side effect, and records which moves are missing for
    /// PrepareWalk.
    /// </summary>
    public bool CanAttack()
    {
        //这里进行攻击条件判断，条件满足推出true，否则返回false。
        bNeedVerticalMove = false;
        bNeedHorizonMove = false;
        if (!BasicBoss.ins.InDisState(eCastCondition_DisState))
        {
            bNeedVerticalMove = true;
        }

        BasicBoss.ins.Refresh_myAimRoad(eCastCondition_RoadState);
        if (!BasicBoss.ins.InRoadState())
        {
            bNeedHorizonMove = true;
        }

        if (bNeedHorizonMove || bNeedVerticalMove)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Orders the approach: with both moves needed, the horizontal move at speed 10 runs first and
    /// its arrival starts the vertical one; with one needed only that move runs; with none, the
    /// attack starts now.
    /// </summary>
    public void PrepareWalk()
    {
        if (bNeedHorizonMove)
        {
            BasicBoss.ins.HorizonMove_myAimRoad(10);
            if (bNeedVerticalMove)
            {
                BasicBoss.ins.OnHorizontalArrive = PrepareVerticalWalk;
            }
            else
            {
                BasicBoss.ins.OnHorizontalArrive = prepareWalkEnd;
            }
        }
        else
        {
            if (bNeedVerticalMove)
            {
                PrepareVerticalWalk();
            }
            else
            {
                prepareWalkEnd();
            }
        }
    }

    /// <summary>
    /// Clears the horizontal callback, so only the vertical arrival at speed 30 leads on to the
    /// attack.
    /// </summary>
    public void PrepareVerticalWalk()
    {
        BasicBoss.ins.VerticalMove(30f, eCastCondition_DisState);
        BasicBoss.ins.OnVerticalArrive = prepareWalkEnd;
        BasicBoss.ins.OnHorizontalArrive = null;
    }

    public void prepareWalkEnd()
    {
        BasicBoss.ins.OnHorizontalArrive = null;
        BasicBoss.ins.OnVerticalArrive = null;
        eSkillStep = Enum_BossSkillStep.attack;
        Attack();
    }

    /// <summary>
    /// Closes to fight distance at the player's current run speed while the attack animation plays.
    /// </summary>
    public void Attack()
    {
        BasicBoss.ins.VerticalMove(PlayerManager.ins.fRunSpeed_Cur, Enum_BossDisState.fightDis);
        BasicBoss.ins.ChangeAnimator_DoAttack(1);
    }

    public override void AttackEnd()
    {
        eSkillStep = Enum_BossSkillStep.ending;
        BasicBoss.ins.ChangeAnimator(Enum_BossAnimatorState.idle);
        SkillEnding();
    }

    /// <summary>
    /// Walks back to the mid-distance cast position; only on arrival does SkillEnding_End hand the
    /// boss back to the AI.
    /// </summary>
    public void SkillEnding()
    {
        BasicBoss.ins.VerticalMove(30f, eCastCondition_DisState);
        BasicBoss.ins.OnVerticalArrive = SkillEnding_End;
    }

    public void SkillEnding_End()
    {
        BasicBoss.ins.OnVerticalArrive = null;
        BasicBoss.ins.myAI.bIdle = true;
        BasicBoss.ins.myAI.ResetCommonCD();
    }

    public override bool IsInCoolDown()
    {

        return false;
    }

    public override void CastSkill()
    {
        StartSkill();
    }

    /// <summary>
    /// Crouch-walking on a surface avoids the hit; in any other state the player loses iDamage (1)
    /// and the boss's Z speed drops to 0.
    /// </summary>
    public override void HurtPoint()
    {
        bAttackSuccess = false;
        if (PlayerManager.ins.GetOnSurface()
            && PlayerManager.ins.GetAnimatorState() == Enum_PlayerAnimatorState.crouchWalk)
        {
            //不会伤害到玩家
        }
        else
        {
            PlayerManager.ins.BeHit(iDamage);
            bAttackSuccess = true;
        }

        if (bAttackSuccess)
        {
            BasicBoss.ins.moveData.fSpeed_Z = 0;
        }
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
