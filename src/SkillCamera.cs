/*
 * Plays a scripted sequence of camera steps taken from PlayerManager.ins.scData, moving this
 * transform in local coordinates. ActiveMoving starts step 0. Each LateUpdate moves the position
 * toward the step's camera target and the aim toward its aim target, where aim is held as offsets
 * along the player's right, up and forward. When both finish, TimeUp calls DoNextStep, which
 * starts the next step or deactivates. posC_Cur and posA_Cur carry over between steps, so each
 * move starts where the previous one ended.
 */
using UnityEngine;
public class SkillCamera : MonoBehaviour {

	protected SkillCameraData scData;
	protected bool bActive = false;
	
	/// <summary>
	/// Targets of the current step; posC_Cur is the current local position and posA_Cur is the
	/// current aim in player-relative offsets.
	/// </summary>
	protected Vector3 posCamera;
	protected Vector3 posAim;
	protected Enum_AimChangeType eAim;
	protected int iAimIndex;
	protected Vector3 posC_Cur;
	protected Vector3 posA_Cur;
	
	protected float fAimMoveTime_ = 0.0f;
	protected float fAimMoveSpeed;
	protected Vector3 vAimMoveDirect;
		
	protected float fCameraMoveTime_ = 0.0f;
	protected float fCameraMoveSpeed;
	protected Vector3 vCameraMoveDirect;
	
	protected float fLimitTime_A;
	protected float fLimitTime_C;
	
	public delegate void DelegateVoid();
	DelegateVoid TimeUp;
	// Use this for initialization
	void Start () {
		scData = PlayerManager.ins.scData;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(bActive)
		{
			// While the game is paused, nothing moves and the step timers do not advance.
			if(Time.timeScale == 0)
			{
				return;
			}
			
			bool bHaveOver = false;
			fCameraMoveTime_ += Time.deltaTime;
			if (fCameraMoveTime_ < fLimitTime_C)
			{
				// Moves at constant speed until the time limit, then snaps to the target. Steps
				// that set no camera time have a limit of 0, so they snap on their first frame.
				posC_Cur += vCameraMoveDirect.normalized * fCameraMoveSpeed*Time.deltaTime;
			}
			else
			{
				posC_Cur = posCamera;
				bHaveOver = true;
			}
			
			bool bHaveOver2 = false;
			if(eAim == Enum_AimChangeType.MoveImmediately)
			{
				fAimMoveTime_ += Time.deltaTime;
				if (fAimMoveTime_ < fLimitTime_A)
				{
					posA_Cur += vAimMoveDirect.normalized * fAimMoveSpeed * Time.deltaTime;
				}
				else
				{
					posA_Cur = posAim;
					bHaveOver2 = true;
				}
			}
			else if(eAim == Enum_AimChangeType.GuaDian)
			{
				// Aiming at a locate point finishes at once; only the camera timer decides when
				// the step ends.
				bHaveOver2 = true;
			}
			transform.localPosition = posC_Cur;
			
			
			// This LookAt at the player is overridden by either aim branch below.
			transform.LookAt(aimTranslate.position);
			if(eAim == Enum_AimChangeType.GuaDian)
			{
				transform.LookAt(PlayerManager.ins.locatePt[iAimIndex].transform.position);
			}
			else if(eAim == Enum_AimChangeType.MoveImmediately)
			{
				// Converts the player-relative offsets into a world point.
				Vector3 blaBla = new Vector3(PlayerManager.ins.transform.position.x,PlayerManager.ins.transform.position.y,PlayerManager.ins.transform.position.z);
				blaBla += posA_Cur.x * PlayerManager.ins.transform.right;
				blaBla += posA_Cur.y * PlayerManager.ins.transform.up;
				blaBla += posA_Cur.z * PlayerManager.ins.transform.forward;
				transform.LookAt(blaBla);
			}
			
			if(bHaveOver && bHaveOver2)
			{
				if(eAim == Enum_AimChangeType.GuaDian)//在某个点上面旋转的时候
				{
					// Stores the locate point as player-relative offsets so that a later
					// MoveImmediately aim starts from it.
					Vector3 relativeAimLocate = PlayerManager.ins.locatePt[iAimIndex].transform.position;
					relativeAimLocate -= PlayerManager.ins.transform.position;
					posA_Cur.x = Vector3.Dot(relativeAimLocate, PlayerManager.ins.transform.right.normalized);
					posA_Cur.y = Vector3.Dot(relativeAimLocate, PlayerManager.ins.transform.up.normalized);
					posA_Cur.z = Vector3.Dot(relativeAimLocate, PlayerManager.ins.transform.forward.normalized);
				}
				
				//动作没完成，就结束了摄像机的控制。动作来控制了。
				//如果完成了的话，还要摄像机控制，摄像机控制的观点到哪个位置，角色无法知道。由他来走吧。
				if(TimeUp != null)
				{
					// DoNextStep runs here; the new step's motion is applied from the next frame.
					TimeUp();
				}
			}
		}
	}

	public void ActiveMoving()
	{
		bActive = true;
		TimeUp = new DelegateVoid(DoNextStep);
		// scData.moveSteps must hold at least one step, because step 0 is read straight away.
		iCurStep = 0;
		aimTranslate = PlayerManager.ins.transform;
		scData = PlayerManager.ins.scData;
		
		eAim = Enum_AimChangeType.MoveImmediately;
		
		StartMoveStep(scData.moveSteps[iCurStep]);
	}
	
	
	
	//角色的父亲
	Transform aimTranslate ;
	int iCurStep;
	
	private void StartMoveStep(CameraMoveStep theStep)
	{
		// All timers and speeds reset, so any limit that a step type leaves at 0 completes on its
		// next frame.
		fAimMoveTime_ = 0.0f;
		fCameraMoveTime_ = 0.0f;
		fAimMoveSpeed = 0.0f;
		fCameraMoveSpeed = 0.0f;
		fLimitTime_A = 0;
		fLimitTime_C = 0;

		switch(theStep.eStepType)
		{			
			case Enum_CameraMoveType.NomoveJustWait:
				fLimitTime_A = theStep.fStepTime;
				fLimitTime_C = theStep.fStepTime;
				break;
			case Enum_CameraMoveType.PosCameraMove:
				fLimitTime_C = theStep.fStepTime;
				posCamera = theStep.posCamera;
				vCameraMoveDirect = posCamera -posC_Cur;
				// Speed = distance / time; for example, 10 units over 2 s gives 5 per second,
				// measured from wherever the camera currently is.
				fCameraMoveSpeed = vCameraMoveDirect.magnitude / fLimitTime_C;
				break;
			case Enum_CameraMoveType.PosAimMove:
				eAim = Enum_AimChangeType.MoveImmediately;
				fLimitTime_A = theStep.fStepTime;
				posAim = theStep.posAim;
				vAimMoveDirect = posAim - posA_Cur;
				fAimMoveSpeed = vAimMoveDirect.magnitude / fLimitTime_A;
				break;
			case Enum_CameraMoveType.PosBothMove:
				fLimitTime_C = theStep.fStepTime;
				posCamera = theStep.posCamera;
				vCameraMoveDirect = posCamera - posC_Cur;
				fCameraMoveSpeed = vCameraMoveDirect.magnitude / fLimitTime_C;
				eAim = Enum_AimChangeType.MoveImmediately;
				fLimitTime_A = theStep.fStepTime;
				posAim = theStep.posAim;
				vAimMoveDirect = posAim - posA_Cur;
				fAimMoveSpeed = vAimMoveDirect.magnitude / fLimitTime_A;
				break;
			case Enum_CameraMoveType.AimChange:
				// Only switches the aim mode and target; both limits stay 0, so the camera and aim
				// snap and the step ends on the next frame.
				eAim = theStep.eAimChange;
				if(eAim == Enum_AimChangeType.MoveImmediately)
				{
					posAim = theStep.posAim;
				}
				else if(eAim == Enum_AimChangeType.GuaDian)
				{
					iAimIndex = theStep.iAimIndex;
				}
				break;
			case Enum_CameraMoveType.CameraChange:
				// Sets only the target; with a limit of 0 the camera jumps there on the next
				// frame.
				posCamera = theStep.posCamera;
				break;
			default:
				break;
		}
	}
	
	private void DoNextStep()
	{
		++iCurStep;
		// After the last step the camera stays at its final pose and updates stop.
		if(iCurStep >= scData.moveSteps.Count)
		{
			EndMoveStep();
		}
		else
		{
			StartMoveStep(scData.moveSteps[iCurStep]);
		}		
	}

	private void EndMoveStep()
	{
		bActive = false;
		TimeUp = null;
	}
}
