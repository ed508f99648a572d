/*
 * Plays a three-phase boss cutscene on cameraObject. The camera glides from the main camera's pose
 * to a pose set relative to the boss, holds there, then glides back, with LateUpdate advancing one
 * phase each time that phase's duration runs out. Callers set the two poses with InitialPos and
 * InitialAim and then call ActiveCamera. Each End method resets the timer and moves to the next
 * state; EndMoveAway returns to inactive and fires the end delegate. With bHoldFog set, the fog
 * end distance is shifted while the camera moves, and the saved fog values are put back at the
 * end.
 */
using UnityEngine;

public class BossCamera : MonoBehaviour
{
    public string cameraName;
    public GameObject cameraObject;

    //设定值
    public Vector3 selfPos_OffsetBoss;
    public float aimHeight_OffsetBoss;
    public float fMoveCloseTime;
    public float fStayTime;
    public float fMoveAwayTime;
    //fog
    public bool bHoldFog;

    //在调用接见之前外部设置的数据
    //用来摄像机动画过程中计算后方轨迹
    Vector3 pos_MainCamera;
    Vector3 aim_MainCamera;

    public delegate void EndBossShow();
    /// <summary>
    /// Invoked once by EndMoveAway after the return glide; when it is null, nothing is called.
    /// </summary>
    public EndBossShow end;

    /// <summary>
    /// Starts inactive, so LateUpdate moves nothing until ActiveCamera is called.
    /// </summary>
    Enum_BossCameraState state = Enum_BossCameraState.inactive;
    /// <summary>
    /// Seconds spent in the current phase; every state change sets it back to 0.
    /// </summary>
    float fTimeAccumulate;
    //相关数据
    Vector3 pos_BossCamera;
    Vector3 pos_Assist;
    Vector3 aim_BossCamera;

    //迷雾
    float fogStart;
    /// <summary>
    /// Fog end distance captured by ActiveCamera; the moving phases offset from it and EndMoveAway
    /// restores it.
    /// </summary>
    float fogEnd;

    void Start()
    {
    }

    /// <summary>
    /// Runs after all Update calls, so the pose written here is the one rendered this frame.
    /// Example: in moveClose with fMoveCloseTime 2, after 0.5 s per is 0.25, so the camera sits a
    /// quarter of the way from the main position to the boss position and looks at a point a
    /// quarter of the way between the two aims.
    /// </summary>
    void LateUpdate()
    {
        switch (state)
        {
            case Enum_BossCameraState.moveClose:
                fTimeAccumulate += Time.deltaTime;
                // Once the duration has passed, the exact boss pose is written, so the approach
                // ends on pos_BossCamera whatever the frame timing; a duration of 0 jumps there on
                // the first frame with a nonzero deltaTime.
                if (fTimeAccumulate > fMoveCloseTime)
                {
                    cameraObject.transform.position = pos_BossCamera;
                    cameraObject.transform.rotation = Quaternion.LookRotation(aim_BossCamera - pos_BossCamera);
                    EndMoveClose();
                }
                else
                {
                    float per = fTimeAccumulate / fMoveCloseTime;
                    cameraObject.transform.position = Vector3.Lerp(pos_MainCamera, pos_BossCamera, per);
                     
                    Vector3 aim = Vector3.Lerp(aim_MainCamera, aim_BossCamera, per);
                    cameraObject.transform.rotation = Quaternion.LookRotation(aim - cameraObject.transform.position);

                    if (bHoldFog)
                    {
                        // The distance the camera has moved along the player's forward axis is
                        // taken off the saved fog end. Moving 10 units forward with fogEnd 100
                        // gives 90, which keeps the fog limit at the same world distance along
                        // that axis.
                        Vector3 offset = cameraObject.transform.position - pos_MainCamera;
                        float fHorOffset = Vector3.Dot(offset, PlayerManager.ins.transform.forward);
                        RenderSettings.fogEndDistance = fogEnd - fHorOffset;
                    }
                }
                break;
            case Enum_BossCameraState.stayOnBoss:
                fTimeAccumulate += Time.deltaTime;
                // The boss pose below is still written on the frame the hold ends; moveAway takes
                // over from the next frame.
                if (fTimeAccumulate > fStayTime)
                {
                    EndStayOnBoss();
                }
                cameraObject.transform.position = pos_BossCamera;
                cameraObject.transform.rotation = Quaternion.LookRotation(aim_BossCamera - pos_BossCamera); 
                break;
            case Enum_BossCameraState.moveAway:
                fTimeAccumulate += Time.deltaTime;
                // Mirror of moveClose with the endpoints swapped; when the time is up only
                // EndMoveAway runs, so the camera keeps the pose from the last interpolated frame.
                if (fTimeAccumulate > fMoveAwayTime)
                {
                    EndMoveAway();
                }
                else
                {
                    float per = fTimeAccumulate / fMoveAwayTime;
                    cameraObject.transform.position = Vector3.Lerp(pos_BossCamera, pos_MainCamera, per);
                     
                    Vector3 aim = Vector3.Lerp(aim_BossCamera, aim_MainCamera, per);
                    cameraObject.transform.rotation = Quaternion.LookRotation(aim - cameraObject.transform.position);
                    if (bHoldFog)
                    {
                        Vector3 offset = cameraObject.transform.position - pos_MainCamera;
                        float fHorOffset = Vector3.Dot(offset, PlayerManager.ins.transform.forward);
                        RenderSettings.fogEndDistance = fogEnd - fHorOffset;
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Records the main camera's pose; call it before ActiveCamera, since both moving phases
    /// interpolate from or to these values.
    /// </summary>
    public void InitialPos(Vector3 pos, Vector3 aim)
    {
        pos_MainCamera = pos;
        aim_MainCamera = aim;
    }

    /// <summary>
    /// Places the camera at the boss pose, then Translate, which works in the object's own space by
    /// default, shifts it by selfPos_OffsetBoss along the rotated axes; that result is the boss
    /// camera position. The aim point is the given position raised by aimHeight_OffsetBoss in world
    /// up.
    /// </summary>
    public void InitialAim(Vector3 pos, Quaternion rotation)
    {
        cameraObject.transform.position = pos;
        cameraObject.transform.rotation = rotation;

        cameraObject.transform.Translate(selfPos_OffsetBoss);
        pos_BossCamera = cameraObject.transform.position;
        aim_BossCamera = pos + Vector3.up * aimHeight_OffsetBoss; 
    }

    /// <summary>
    /// Starts the approach from time 0 and, with bHoldFog, snapshots the current fog distances so
    /// they can be restored later.
    /// </summary>
    public void ActiveCamera()
    {
        state = Enum_BossCameraState.moveClose;
        fTimeAccumulate = 0;
        if (bHoldFog)
        {
            fogStart = RenderSettings.fogStartDistance;
            fogEnd = RenderSettings.fogEndDistance;
        }
    }

    public void EndMoveClose()
    {
        state = Enum_BossCameraState.stayOnBoss;
        fTimeAccumulate = 0;
    }

    public void EndStayOnBoss()
    {
        state = Enum_BossCameraState.moveAway;

        fTimeAccumulate = 0; 
    }

    /// <summary>
    /// Fog is restored before end is invoked, so the callback sees the original fog settings.
    /// </summary>
    public void EndMoveAway()
    {
        state = Enum_BossCameraState.inactive;

        fTimeAccumulate = 0;
        if (bHoldFog)
        {
            RenderSettings.fogStartDistance = fogStart;
            RenderSettings.fogEndDistance = fogEnd;
        }
        if (end != null)
        {
            end();
        }
    }

}
