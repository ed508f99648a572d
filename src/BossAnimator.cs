/*
 * Relays animation events from the boss Animator to BasicBoss.ins, and drives the Animator's
 * integer parameter "iAnimatorState". Pause and Resume hold the timeline by saving the current
 * speed, setting it to zero, and restoring it later, so the two calls must be paired.
 */
using UnityEngine;

/// <summary>
/// 1.调用动画
/// 2.调用声效
/// 3.调用特效
/// </summary>
public class BossAnimator : MonoBehaviour {
    public Animator bossAnimator;
    private int iAnimatorState; //BOSS动画切换状态
    private float fPlaySpeed;//保存暂停前的播放速度

	void Start () {
	
	}
	
	void Update () {
		if (GameMainBLL.isPauseAllExceptHero) {
			return;
		}
	
	}

    #region 动画回调

    /// <summary>
    /// 被击结束
    /// </summary>
    void BeijiEnd()
    {
        BasicBoss.ins.BeijiEnd();
    }

    /// <summary>
    /// 技能结束
    /// </summary>
    void SkillEnd()
    {
        BasicBoss.ins.SkillEnd();
    }

    void HurtPoint()
    {
        BasicBoss.ins.HurtPoint();
    }

    void MeleeAttack(int iMelee)
    {
        BasicBoss.ins.MeleeAttack(iMelee);
    }

    void DestroyCars()
    {
        BasicBoss.ins.DestroyCars();
    }

    /// <summary>
    /// 出场表现结束，切回默认动画
    /// </summary>
    void FinishBossShow()
    {
        ChangeAnimatorState(0);
    }

    /// <summary>
    /// 出场特效
    /// </summary>
    void LoadEffect_chuchang()
    {
        BasicBoss.ins.LoadEffect_chuchang();
    }

    void LoadBossSound(int iSound)
    {
        //剧情Boss战里有专有的声音
        if (!BasicBoss.ins.bShowInStory)
        {
            BasicBoss.ins.LoadBossSound(iSound);
        }
    }

    void LoadEffect_Ultimate()
    {
        BasicBoss.ins.LoadEffect_Ultimate();
    }

    void LoadText_Ultimate()
    {
        BasicBoss.ins.LoadText_Ultimate();
    }
    #endregion

    #region change状态机
    public void ChangeAnimatorState(int iState)
    {
        iAnimatorState = iState;
        bossAnimator.SetInteger("iAnimatorState", iAnimatorState);
    }

    public void Pause()
    {
        // Returning when the speed is already zero keeps a second Pause from overwriting the saved
        // speed with zero.
        if (bossAnimator.speed == 0)
            return;
		fPlaySpeed = bossAnimator.speed;
        bossAnimator.speed = 0;
    }

    /// <summary>
    /// 恢复时间轴
    /// </summary>
    public void Resume()
    {
        // A saved speed of zero means no Pause is outstanding; clearing it after restoring makes a
        // repeated Resume do nothing.
        if (fPlaySpeed == 0)
            return;
        bossAnimator.speed = fPlaySpeed;
		fPlaySpeed = 0;
    }
   
    public int GetAnimatorID()
    {
        return iAnimatorState;
    }
    #endregion
}
