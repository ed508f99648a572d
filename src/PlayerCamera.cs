/*
 * Drives a follow camera for the player from LateUpdate, in three states. Normal places the camera
 * behind this transform's facing relative to PlayerManager.ins.posRoleInMiddle, eases its vertical
 * offset toward the hero's height, clamps the height gap, and looks at posAim. RunAfter blends
 * from where Camera.main was when the state was entered toward the normal placement over
 * fRunAfterTotalTime, then switches back to normal. Larger interpolates between the normal
 * placement and an offset in the player's local frame, following PlayerManager's grow and shrink
 * progress. GetTargetPosition recomputes posAim, so it must run before any rotation or
 * GetCameraAim reads it.
 */
using UnityEngine;

public class PlayerCamera : MonoBehaviour
{
	public GameObject cameraObject;
	public float cameraDis;
	public float cameraHeight;
	public float m_CameraTurnSpeed;
	
	/// <summary>
	/// Lerp factor that moves the aim point from posRoleInMiddle toward this transform;
	/// m_fCameraMove_LR scales the same offset for the camera position.
	/// </summary>
	public float m_fCameraAim_LR;
	public float m_fCameraMove_LR;
	public float m_fCameraRotate_UpDown;
	
	/// <summary>
	/// Seconds the vertical follow takes to close a height gap.
	/// </summary>
	public float m_fTime_VFollow=0.5f;
	/// <summary>
	/// Raw bounds on (this y - camera y); Start shifts them by fAdditional + cameraHeight.
	/// </summary>
	protected float m_fMinV_Prim = -0.3f;
	protected float m_fMaxV_Prim = 3.2f;
	
	protected float m_CameraTurnAngle=0;
	
	protected float cameraAngleoPlayer;
	Vector3 tempVector;
	//朝向
	protected float m_CameraTurnedAngle;
	
	/// <summary>
	/// 相机往哪看
	/// </summary>
	protected Vector3 posAim;
	
	protected float fMinV;
	protected float fMaxV;
	protected float fRunAfterTotalTime = 1.0f;
	protected float fRunAfterCurrentStep;
	protected Vector3 v3RunAfterStart = new Vector3();
	protected Vector3 v3RunAfterTarget = new Vector3();

	/// <summary>
	/// Current and target vertical offsets; FixPlayerV moves the current value toward the target.
	/// </summary>
	protected float m_fPlayerV_Cur = 0.0f;
	protected float m_fPlayerV_Aim=0.0f;
	protected Enum_PlayerCameraState eCameraType;
	protected bool bMoveCameraV=false;
	protected float fVSpeed;
	
	protected Vector3 v3CameraOffset = Vector3.zero;
	protected Vector3 v3AimOffset = Vector3.zero;
	
	protected float fAdditional = 1.9f;
	public Vector3 v3LargerOffset = new Vector3(0.5f,8.73f,-8.3f);
	
	// Use this for initialization
	void Start ()
	{
		float fminv, fmaxv;
		// With cameraHeight 2, fAdd is 3.9, so fMinV = -0.3 - 3.9 = -4.2 and fMaxV = 3.2 - 3.9 =
		// -0.7.
		float fAdd = fAdditional + cameraHeight;
		fminv = m_fMinV_Prim - fAdd;
		fmaxv = m_fMaxV_Prim - fAdd;
		fMinV = fminv;
		fMaxV = fmaxv;
	}

	//最后修改Camera的位置,由于需要处理边界问题,最后修改比较正确。
	void LateUpdate ()
	{

		// Every state reads PlayerManager.ins, so the whole update is skipped until it exists.
		if (PlayerManager.ins == null) {
			return;
		}
        switch (eCameraType)
        {
            case Enum_PlayerCameraState.normal:
                cameraObject.transform.position = GetTargetPosition();
                // Runs after the position is set and before the rotation, because it can move the
                // camera and change posAim.y.
                CheckPositionV();
                cameraObject.transform.rotation = GetTargetRotation();
                break;
            case Enum_PlayerCameraState.RunAfter:
                CountRunAfter();
                break;
	    case Enum_PlayerCameraState.Larger:
		
		Vector3 targetPosSmall = GetTargetPosition();
		Vector3 targetPosLarge = PlayerManager.ins.transform.position;
		targetPosLarge += PlayerManager.ins.transform.right * v3LargerOffset.x;
		targetPosLarge += PlayerManager.ins.transform.forward * v3LargerOffset.z;
		targetPosLarge += PlayerManager.ins.transform.up * v3LargerOffset.y;
		if(PlayerManager.ins.bLargeProcess)
		{
			// Vector3.Lerp clamps the fraction to 0–1, so the camera stops at the end point once
			// fBodyTimeCur passes fTimeToLarge.
			cameraObject.transform.position = Vector3.Lerp(targetPosSmall,targetPosLarge,PlayerManager.ins.fBodyTimeCur/PlayerManager.ins.fTimeToLarge);
		}
		else if(PlayerManager.ins.bSmallProcess)
		{
			cameraObject.transform.position = Vector3.Lerp(targetPosLarge,targetPosSmall,PlayerManager.ins.fBodyTimeCur/PlayerManager.ins.fTimeToSmall);
		}
		else
		{
			cameraObject.transform.position = targetPosLarge;
		}

		
			// posAim was refreshed by the GetTargetPosition call at the top of this case.
			cameraObject.transform.rotation = Quaternion.LookRotation(posAim - cameraObject.transform.position);
		break;
            default:
                break;
        }
	}

    protected void CountRunAfter()
    {
        // Progress from 0 to 1; with fRunAfterTotalTime 1 at 60 fps, each frame adds about 1/60.
        fRunAfterCurrentStep += Time.smoothDeltaTime / fRunAfterTotalTime;
        fRunAfterCurrentStep = Mathf.Min(fRunAfterCurrentStep, 1.0f);
        Vector3 v3RunAfterCurrent = GetTargetPosition();
        Vector3 aimPos = posAim;
        // The captured offsets shrink linearly to zero; at step 0.5 half of each remains, and at
        // step 1 the camera is exactly at the normal placement.
        v3RunAfterCurrent += v3CameraOffset * (1.0f - fRunAfterCurrentStep);
        aimPos += v3AimOffset * (1.0f - fRunAfterCurrentStep);
        cameraObject.transform.position = v3RunAfterCurrent;
        cameraObject.transform.rotation = Quaternion.LookRotation(aimPos - v3RunAfterCurrent);
        if (fRunAfterCurrentStep >= 1.0f)
        {
            SetCameraState(Enum_PlayerCameraState.normal);
        }
    }

	private Quaternion GetTargetRotation()
	{
		Quaternion rot = Quaternion.LookRotation(posAim - cameraObject.transform.position);
		return rot;
	}

	private Vector3 GetTargetPosition()
	{
        FixPlayerV();
        Vector3 forward = -transform.forward;		
        posAim = Vector3.Lerp(PlayerManager.ins.posRoleInMiddle, transform.position, m_fCameraAim_LR);
        // The aim height is absolute: fAdditional plus the vertical offset plus the tilt, ignoring
        // posRoleInMiddle's own y.
        posAim.y = fAdditional;
        posAim.y += m_fPlayerV_Cur;
        posAim.y += m_fCameraRotate_UpDown;
        Vector3 positionCamera = PlayerManager.ins.posRoleInMiddle;
        positionCamera.y = fAdditional;
        // Position = role point at height fAdditional, plus cameraDis along this transform's
        // backward direction, plus cameraHeight and the vertical offset upward, plus the
        // role-to-this offset scaled by m_fCameraMove_LR.
        Vector3 posTarget = positionCamera + forward.normalized * cameraDis + new Vector3(0.0f, cameraHeight + m_fPlayerV_Cur, 0.0f) +
				(transform.position - PlayerManager.ins.posRoleInMiddle) * m_fCameraMove_LR;
        return posTarget;
	}
	
	
		
	public void SetTurnAngle(float angle)
	{
		// A new angle is accepted only while the stored angle is still zero.
		if(Mathf.Abs(m_CameraTurnAngle) > 0.00001f) return;
		m_CameraTurnAngle = angle;
	}

        
	public void SetCameraState(Enum_PlayerCameraState type)
	{
		eCameraType = type;
        switch (type)
        {
            case Enum_PlayerCameraState.normal:
                break;
            case Enum_PlayerCameraState.RunAfter:
                fRunAfterCurrentStep = 0.0f;
                // Captures the main camera's pose and the current target; CountRunAfter fades
                // these differences out.
                v3RunAfterStart = Camera.main.transform.position;
                v3RunAfterTarget = GetTargetPosition();
                v3CameraOffset = v3RunAfterStart - v3RunAfterTarget;
                // The aim offset starts at a point 5 units ahead of the main camera, so the blend
                // begins looking where that camera looked.
                v3AimOffset = v3RunAfterStart + Camera.main.transform.forward * 5.0f - posAim;
                break;
            default:
                break;
        }
	}

    public Vector3 GetCameraAim()
    {
        return posAim;
    }
	/// <summary>
	/// 1.相机上下跟英雄
	/// </summary>
	public void FollowHeroV()
	{
		// Speed is chosen so the gap closes in m_fTime_VFollow seconds; for example, a gap of 2
		// over 0.5 s gives 4 units per second.
		m_fPlayerV_Aim = PlayerManager.ins.transform.position.y;
		
		if( Mathf.Abs(m_fPlayerV_Aim-m_fPlayerV_Cur)<0.0001)
		{
			return;
		}
		bMoveCameraV = true;
		fVSpeed = (m_fPlayerV_Aim-m_fPlayerV_Cur)/m_fTime_VFollow;
	}
	/// <summary>
	/// 如果在高度上还有移动,继续移动。
	/// </summary>
	private void FixPlayerV()
	{
		if( bMoveCameraV==true)
		{
			m_fPlayerV_Cur += fVSpeed*Time.deltaTime;
			
			// On overshoot in either direction, the offset snaps to the target and the motion
			// stops.
			if( fVSpeed>0 && m_fPlayerV_Cur>m_fPlayerV_Aim ||
				fVSpeed<0 && m_fPlayerV_Cur<m_fPlayerV_Aim )
			{
				m_fPlayerV_Cur = m_fPlayerV_Aim;
				bMoveCameraV = false;
			}
		}
	}
	/// <summary>
	/// 计算高度差,如果有不符合的情况,就调整高度。
	/// </summary>
	private void CheckPositionV()
	{
		//高度差不是固定的
		float fDelV = transform.position.y - cameraObject.transform.position.y;
		// fDelV below fMinV means the camera sits too high, so its y is set to make the gap
		// exactly fMinV, and posAim.y is recomputed from the new camera height; the upper branch
		// does the same with fMaxV.
		if(fDelV < fMinV - 0.0001f)
		{
			//物理相机的位置
			Vector3 posCameraPhy = cameraObject.transform.position;
			posCameraPhy.y = transform.position.y - fMinV;
			cameraObject.transform.position = posCameraPhy;
			posAim.y = posCameraPhy.y - cameraHeight + m_fCameraRotate_UpDown;
		}
		else if(fDelV > fMaxV + 0.0001f)
		{
			
			//物理相机的位置
			Vector3 posCameraPhy = cameraObject.transform.position;
			posCameraPhy.y = transform.position.y-fMaxV;
			cameraObject.transform.position = posCameraPhy ;
			posAim.y = posCameraPhy.y - cameraHeight + m_fCameraRotate_UpDown;
		}
	}


	public void OnCameraPathFinish(bool changeCameraState)
	{
		// Re-enables this component and, when asked, starts RunAfter from wherever the main camera
		// currently is.
		enabled = true;
		if (changeCameraState)
			SetCameraState(Enum_PlayerCameraState.RunAfter);
	}
}
