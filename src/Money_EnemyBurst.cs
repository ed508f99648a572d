/*
 * Coin dropped by an enemy that rests under physics until the player comes near, then switches to
 * the base class's fly-to-player movement. While it is not moving, each frame it tests whether it
 * lies inside a rectangle around the player, measured along the player's forward and right axes,
 * and clamps its sideways offset from the middle of the lanes. Once out of range, it waits and
 * then hands itself to ItemNode.AddToBuffer if it keeps moving away. OnSpawned restores the
 * collider, gravity and full scale that CheckAutoCitie turns off.
 */
using UnityEngine;
using System.Collections;
using dradevan.Item;

public class Money_EnemyBurst : Money
{
    /// <summary>
    /// Set on the first check that finds the coin out of range while the player is alive;
    /// OnDespawned clears it.
    /// </summary>
    bool bFarChecking = false;               //是否开始查询距离
    [HideInInspector]
    public bool bDrag = true;                              //是不收auto控制
    private float fWaitingTime = 0f;                       //已经等了的时间
    private float fWaitingTimeLimit = 3f;                  //允许等的最大时间
    private float fCheckingTime = 0f;                      //金币是否可以转向玩家已经检测了的时间
    private float fCheckingTimeLimit = 2f;                 //允许等的最大时间
    private float fDisFromRole = 0f;                       //它与角色之间的距离    //随时间减小
    //-------敌创造的动态掉落的金币相关参数-----
    public float fDis_CiTie_Z = 5f;                         //自动吸引的最大 z 距离
    public float fDis_CiTie_X = 8f;                        //自动吸引的最大 x 距离   
    //-------------------------------------

    void Update()
    {
        if (GameMainBLL.isPauseAllExceptHero)
        {
            return;
        }

        // These checks run only before ActiveMove; after that, base.Update alone steers the coin.
        if (!bMoving)
        {
            CheckAutoCitie();
            CheckBurstDis();
        }
        base.Update();
    }

    // 重生
    public override void OnSpawned()
    {
        CapsuleCollider capsule = GetComponent<CapsuleCollider>();
        if (capsule != null)
        {
            capsule.enabled = true;
        }

        if (this.rigidbody != null)
        {
            this.rigidbody.useGravity = true;
        }

        transform.localScale = new Vector3(fCoinScaleMax, fCoinScaleMax, fCoinScaleMax);
        if (objTrigger != null)
        {
            objTrigger.localScale = new Vector3(1f / fCoinScaleMax, 1f / fCoinScaleMax, 1f / fCoinScaleMax);
        }
    }

    // 回收
    protected override void OnDespawned()
    {
        base.OnDespawned();

        if (rigidbody != null)
        {
            rigidbody.velocity = Vector3.zero;
        }
        bFarChecking = false;
    }

    IEnumerator CounterForDestroy()
    {
        yield return new WaitForSeconds(5f);
    }

    void CheckAutoCitie()
    {
        Vector3 v3RelativePos = PlayerManager.ins.transform.position;
        Vector3 v3DisVec = transform.position - v3RelativePos;
        Vector3 v3PlayerForward = PlayerManager.ins.transform.forward.normalized;
        Vector3 v3PlayerRight = PlayerManager.ins.transform.right.normalized;

        // Dot products with the forward and right axes give the distance along each axis, so
        // height is ignored; with the defaults the zone is |z| < 5 and |x| < 8.
        if (Mathf.Abs(Vector3.Dot(v3DisVec, v3PlayerForward)) < fDis_CiTie_Z && Mathf.Abs(Vector3.Dot(v3DisVec, v3PlayerRight)) < fDis_CiTie_X)
        {
            if (GetComponent<CapsuleCollider>() != null)
            {
                // The collider is disabled and gravity turned off so that physics does not fight
                // the scripted flight.
                GetComponent<CapsuleCollider>().enabled = false;
            }

            if (this.rigidbody != null)
            {
                this.rigidbody.useGravity = false;
            }
            ActiveMove(Enum_BurstMoneyType.fly);
        }
        else if (bFarChecking)
        {
            // For the first 3 seconds after far checking starts, only the wait time is counted.
            if (fWaitingTime < fWaitingTimeLimit)
            {
                fWaitingTime += Time.deltaTime;
            }
            else
            {
                float fCurDis = v3DisVec.magnitude;
                // fDisFromRole starts at 0, so the first comparison after the wait counts as
                // moving away. Any frame that is not farther resets the counter, and more than 2
                // seconds of continuous retreat triggers AddToBuffer.
                if (fCurDis > fDisFromRole)
                {
                    fCheckingTime += Time.deltaTime;
                    if (fCheckingTime > fCheckingTimeLimit)
                    {
                        transform.GetComponent<ItemNode>().AddToBuffer();
                    }
                }
                else
                {
                    fCheckingTime = 0;
                }
                fDisFromRole = fCurDis;
            }
        }
        else if (!PlayerManager.ins.dead)
        {
            // Far checking is armed only while the player is alive; a coin out of range of a dead
            // player just waits.
            bFarChecking = true;
            fWaitingTime = 0f;
            fCheckingTime = 0f;
            fDisFromRole = 0f;
        }
    }

    void CheckBurstDis()
    {
        if (bDrag)
        {
            Vector3 v3Relative = PlayerManager.ins.posRoleInMiddle;
            Vector3 v3Dis = transform.position - v3Relative;
            Vector3 v3PlayerRight = PlayerManager.ins.transform.right.normalized;
            float fDisX = Vector3.Dot(v3Dis, v3PlayerRight);
            // The allowed sideways offset is reduced by the player's horizontal movement range;
            // with fMaxDis 3 the limit is 5.
            float fDisXMax = fDis_CiTie_X - PlayerManager.ins.moveHorizon.fMaxDis;//必须在进少数角色个数模式前设定方向
            if (fDisX > fDisXMax)
            {
                // The coin is pushed back onto the limit; at fDisX 7 with a limit of 5 it moves 2
                // units toward the middle.
                transform.position -= (fDisX - fDisXMax) * v3PlayerRight;
            }
            else if (fDisX < -fDisXMax)
            {
                transform.position -= (fDisX + fDisXMax) * v3PlayerRight;
            }
        }
    }
}
