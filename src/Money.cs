/*
 * Base behaviour for a pickup coin that, once activated, accelerates toward a point above the
 * player and shrinks as it goes. ActiveMove sets the starting speed and scale and turns movement
 * on. Update then moves the coin each frame until it is within one step of the target, where it
 * snaps to the player and fires the attached ItemTrigger as if the player had touched it.
 * OnDespawned stops the movement and disables the component, and subclasses override the spawn
 * hooks.
 */
using UnityEngine;

public class Money : MonoBehaviour
{
    //***********相关于Money的属性***********
    protected bool bMoving = false;                                      //点是否在动
    public float fPrimaryMoveSpeed = 0f;                                 //初始速度
    protected float fSpeed = 0;                                          //当前速度
    public float fAcceleration = 10;                                     //加速度    
    protected float fScale = 0;                                          //当前大小
    public float fCoinScaleMax = 1f;                                     //最大金币size
    public float fCoinScaleMin = 0.2f;                                   //金币最小值   
    protected float fScaleChange = 1f;                                   //金币变小速度
    public float fChangeTime = 1.5f;                                     //金币变小时间
    public float fBaseRadius = 0.8f;                                     //碰撞半径，要与collider半径配合
    public float fAimHeight = 1f;                                        //吸金币高度
    //**************************************
    
    public Transform objTrigger;
    
    void Start()
    {
        // Shrink rate per second, chosen so the scale goes from max to min in fChangeTime; with
        // the defaults, (1 - 0.2) / 1.5 ≈ 0.53 per second.
        fScaleChange = (fCoinScaleMax - fCoinScaleMin) / fChangeTime;
    }
    
    public virtual void OnSpawned()
    {
    }

    protected virtual void OnDespawned()
    {
        bMoving = false;
        enabled = false;
    }

    protected void Update()
    {
        // While the global pause is on, coins freeze in place, including partway through a flight.
        if (GameMainBLL.isPauseAllExceptHero)
        {
            return; 
        }

        if (bMoving && !PlayerManager.ins.dead)
        {
            fSpeed += fAcceleration * Time.deltaTime;
            float fChange = fSpeed * Time.deltaTime;

            // When the player runs faster than normal speed, the excess is added to the step so
            // the coin still catches up; with fSpeed 10, run speed 15 and normal speed 10, the
            // coin moves at 15 per second.
            if (PlayerManager.ins.fRunSpeed_Cur > PlayerManager.ins.fNormalSpeed)
            {
                fChange = (fSpeed + PlayerManager.ins.fRunSpeed_Cur - PlayerManager.ins.fNormalSpeed) * Time.deltaTime;
            }

            Vector3 vec3 = PlayerManager.ins.transform.position + Vector3.up * fAimHeight - transform.position;
            // If the remaining distance is shorter than this frame's step, the coin snaps to the
            // player instead of overshooting. The snap uses the player's origin, not the raised
            // aim point.
            if (vec3.magnitude < fChange)
            {
                transform.position = PlayerManager.ins.transform.position;
                if (objTrigger != null)
                {
                    objTrigger.GetComponent<dradevan.Item.ItemTrigger>().OnTriggerEnter(PlayerManager.ins.collider);
                }
            }
            else
            {
                transform.position += vec3.normalized * fChange;
            }

            //缩小
            fScale -= fScaleChange * Time.deltaTime;
            // The clamp follows the sign of the rate: a positive rate shrinks the coin and floors
            // it at the minimum, while a negative rate (min above max) grows it and caps it at the
            // minimum, so both end at fCoinScaleMin.
            if (fScaleChange > 0)
            {
                if (fScale < fCoinScaleMin)
                {
                    fScale = fCoinScaleMin;
                }
            }
            else
            {
                if (fScale > fCoinScaleMin)
                {
                    fScale = fCoinScaleMin;
                }
            }
            transform.localScale = new Vector3(fScale, fScale, fScale);
            if (objTrigger != null)
            {
                // The inverse scale on the trigger child keeps its world size constant while the
                // coin shrinks; at scale 0.5 the trigger gets scale 2.
                objTrigger.localScale = new Vector3(1f / fScale, 1f / fScale, 1f / fScale);
            }
        }
    }

    //**********************激活移动*************************
    public void ActiveMove(Enum_BurstMoneyType eType)
    {
        fSpeed = fPrimaryMoveSpeed;
      
        switch (eType)
        {
            case Enum_BurstMoneyType.fly:
                {
                    fScale = fCoinScaleMax;
                    break;
                }
            // Starts one unit of acceleration faster and a third of the way from min toward max
            // scale; with the defaults that is 1/3 + 0.4/3 ≈ 0.47. It is also lifted 1.2 units
            // along its local up.
            case Enum_BurstMoneyType.lieDown://很靠近hero的金币，从原点飞到hero需要点时间
                {
                    fSpeed += 1f * fAcceleration;
                    fScale = fCoinScaleMax / 3f + fCoinScaleMin * 2 / 3f;
                    transform.Translate(Vector3.up * 1.2f);

                    break;
                }
            // Any other type keeps the primary speed and leaves fScale at its current value.
            default:
                {
                    break;
                }
        }
        bMoving = true;
    }
}
