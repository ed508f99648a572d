/*
 * Boss melee strike with the same flow as the normal melee skill but no damage in HurtPoint.
 * CastSkill checks mid distance and the follow-player road, and PrepareWalk chains any missing
 * horizontal and vertical moves through the boss's arrival callbacks. Attack closes to fight
 * distance with attack animation 1. AttackEnd walks the boss back to mid distance before
 * SkillEnding_End frees the AI.
 */
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;

public class MeleeStrike1_Zhutian : MeleeStrikeSkill
{
    Enum_BossDisState eCastCondition_DisState;
    Enum_BossHorizonState eCastCondition_RoadState;
    //local
    bool bNeedHorizonMove;
    bool bNeedVerticalMove;

    public MeleeStrike1_Zhutian()
    { 
    }

    #region Monobehaviour
    /// <summary>
    /// Cast conditions are set here, so CanAttack relies on Start having run.
    /// </summary>
    void Start()
    {
        eCastCondition_DisState = Enum_BossDisState.midDis;
        eCastCondition_RoadState = Enum_BossHorizonState.followPlayer;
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
    /// Also refreshes the boss's aim road, and leaves the two need flags for PrepareWalk to read.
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
    /// With both moves needed, horizontal (speed 10) runs first and its arrival starts the vertical
    /// move; with one needed only that runs; with none the attack starts immediately.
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
    /// Clears the horizontal callback so only the vertical arrival, at speed 30, leads on to the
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
    /// Uses the player's current run speed as the approach speed toward fight distance.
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
    /// The AI is released only when this return walk to mid distance arrives.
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
