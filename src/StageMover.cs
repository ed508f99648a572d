/*
 * Moves a stage list along its local z axis in response to StageInput, then eases it to rest on a
 * stage slot. Initial maps stage numbers to z positions spaced fInterval apart downward from
 * fNormalizedZ, with a soft margin of fExtend beyond the end stages, and registers StartShow with
 * TimeCounter using fDelay_noway. StartShow glides the list to the current stage. LateUpdate acts
 * only while no drag is in progress: it plays the show or snap motion, or, after a release,
 * coasts, then decelerates, then hands over to StartFinal to snap to the nearest slot. When the
 * show motion ends, EndShow either starts one tutorial group or enables input and calls the root's
 * AutoUnlockStage.
 */
using UnityEngine;
using dradevan.Tools;
using Umeng;

public class StageMover : MonoBehaviour
{
    public float fMaxSpeed;
    [HideInInspector]
    public float fSpeedCur;
    float fSpeedDirect;
    public float fAccelerate;
    public float fTime_Uniform;
    float fStartZ;
    public StageInput m_input;

    public float fDis_OnePixel = 0.5f;
    public float fScale_Speed = 1f;

    float fTimeAccumulate;

    public float fMinSpeed = 1500f;

    float fMinZ, fMaxZ;
    float fMinZ_real,fMaxZ_real;
    public float fExtend = 20f;
    public float fNormalizedZ = 440f;

    bool bFinal;
    bool bShow;
    float fAimZ;
    int iStageCur;

    public float fZ_noway = 570f;
    public float fDelay_noway = 2f;
    public float fSlide_no2way = 1f;

    float fInterval;

    // Use this for initialization
    public void Initial(int iStageCur_, int iStageMax, float fInterval_)
    {
        iStageCur = iStageCur_;
        fInterval = fInterval_;

        fMaxZ_real = fNormalizedZ;
        // Stage n sits at fNormalizedZ - fInterval*(n-1). For example, with the default 440,
        // fInterval 100 and 5 stages, stage 1 is at 440 and stage 5 at 40, and with fExtend 20 the
        // list can travel from 20 to 460.
        fMinZ_real = fNormalizedZ - fInterval_ * (iStageMax - 1);
        fMaxZ = fMaxZ_real + fExtend;
        fMinZ = fMinZ_real - fExtend;

        // With no just-finished stage the list starts at fZ_noway (570 by default). After a
        // finished stage it starts on that stage's slot, and its local position is set there
        // immediately.
        fRunZ_Cur = fZ_noway;
		if(ConstValue.iStageFinished != -1){
			fRunZ_Cur = fNormalizedZ-fInterval * (ConstValue.iStageFinished-1);
			Vector3 vecPos = transform.localPosition;
			vecPos.z = fRunZ_Cur;
			transform.localPosition = vecPos;


		}else{
		
			root.ClearNeedUnlock();
		}
        fAimZ = fRunZ_Cur;
        
        // -1 fails the fSpeedCur > -0.0001 test, so after fTime_Uniform has elapsed the
        // decelerating branch of LateUpdate does nothing until a speed is set.
        fSpeedCur = -1f;

        Vector3 vecPos2 = transform.position;
        vecPos2.z = fRunZ_Cur;
        transform.position = vecPos2;
        TimeCounter.AddTimeData(fDelay_noway, StartShow, null, false);

    }

    public SelectStageRoot_new root;

    public float fDelay_AdjustPos = 0.5f;

    float fRunZ_Cur;

	private void  StartShow(System.Collections.Generic.List<object> nothing){
		bShow = true;
		// The glide speed makes the trip take fSlide_no2way seconds, because LateUpdate moves
		// fSpeedCur*fDis_OnePixel per second. For example, from 570 to 440 with the defaults:
		// 130/0.5/1 = 260, which is 130 units per second.
		fAimZ = fNormalizedZ-fInterval * (iStageCur-1);
		fSpeedDirect = Mathf.Sign(fAimZ-fRunZ_Cur);
			
		fSpeedCur = Mathf.Abs(fRunZ_Cur-fAimZ)/fDis_OnePixel/fSlide_no2way;
		// After a finished stage the glide waits: speed is held at 0 and restored by SetSpeed
		// through TimeCounter, and iStageFinished is reset so this happens once. If the finished
		// stage is the current one, the show ends without moving.
		if(ConstValue.iStageFinished != -1){
			if(iStageCur == ConstValue.iStageFinished){
				EndShow();
				return;
			}
			float speed = fSpeedCur;
			fSpeedCur = 0;
			System.Collections.Generic.List<object> lis = new System.Collections.Generic.List<object>();
			lis.Add(speed);
			TimeCounter.AddTimeData(1, SetSpeed,lis,true);
			ConstValue.iStageFinished = -1;

		}
	}

	void SetSpeed(System.Collections.Generic.List<object> speed)
	{
		// Unboxes the float that StartShow put in the list. Any other element type would throw
		// here.
		fSpeedCur = (float)speed[0];
	}

	
    // Update is called once per frame
    public void LateUpdate()
    {
        // An unassigned or destroyed m_input converts to false and freezes motion. While the
        // finger is sliding, TouchMove sets the position directly instead.
        if (m_input && m_input.bSliding == false)
        {
            fTimeAccumulate += Time.deltaTime;

            if (bFinal || bShow)
            {
                fRunZ_Cur += fSpeedCur * Time.deltaTime * fDis_OnePixel * fSpeedDirect;
                // The product turns negative only once the position has passed fAimZ in the travel
                // direction. For example, aiming at 240 with direction -1 and reaching 238 gives
                // (240-238)*-1 = -2, so the position clamps to 240 and the motion ends.
                if ((fAimZ - fRunZ_Cur) * fSpeedDirect < 0)
                {
                    fRunZ_Cur = fAimZ;

                    if (bShow)
                    {
                        EndShow();
                    }else{
						EndFinal();
					}
                }

                Vector3 vecPos = transform.localPosition;
                vecPos.z = fRunZ_Cur;
                transform.localPosition = vecPos;


            }
            else if (fTimeAccumulate < fTime_Uniform)
            {
                // For fTime_Uniform seconds after a release the list coasts at the release speed
                // without slowing. Hitting either soft limit, or a speed below fMinSpeed (1500 by
                // default), starts the snap.
                fRunZ_Cur += fSpeedCur * Time.deltaTime * fDis_OnePixel * fSpeedDirect;
                if (fRunZ_Cur < fMinZ)
                {                    
                    fRunZ_Cur = fMinZ;
                    StartFinal();
                }
                else if (fRunZ_Cur > fMaxZ)
                {
                    fRunZ_Cur = fMaxZ;
                    StartFinal();
                }

                Vector3 vecPos = transform.localPosition;
                vecPos.z = fRunZ_Cur;
                transform.localPosition = vecPos;

                if (fSpeedCur < fMinSpeed)
                {
                    StartFinal();
                }

            }
            else if (fSpeedCur > -0.0001f)
            {
                // Speed drops by fAccelerate per second and is floored at 0. Falling below
                // fMinSpeed starts the snap, which sets its own speed.
                fSpeedCur -= fAccelerate * Time.deltaTime;
                if (fSpeedCur < 0f)
                {
                    fSpeedCur = 0f;
                }
                fRunZ_Cur += fSpeedCur * Time.deltaTime * fDis_OnePixel * fSpeedDirect;
                if (fRunZ_Cur < fMinZ)
                {
                    fRunZ_Cur = fMinZ;
                    StartFinal();
                }
                else if (fRunZ_Cur > fMaxZ)
                {
                    fRunZ_Cur = fMaxZ;
                    StartFinal();
                }

                Vector3 vecPos = transform.localPosition;
                vecPos.z = fRunZ_Cur;
                transform.localPosition = vecPos;

                if(fSpeedCur<fMinSpeed){
                    StartFinal();
                }
            }
        }
    }

    public void StartTouch()
    {

        // Cancels any snap in progress and records the drag origin that TouchMove offsets from.
        bFinal = false;
        fStartZ = transform.localPosition.z;

    }

    public void TouchMove(float fTouchMove_y)
    {
		root.UnPressNode();
        Vector3 vecPos = transform.localPosition;
        // Each pixel of vertical finger travel moves the list fDis_OnePixel units, clamped to the
        // soft limits. For example, a 100-pixel drag with 0.5 moves it 50.
        vecPos.z = fStartZ + fTouchMove_y * fDis_OnePixel;
        if (vecPos.z < fMinZ)
        {
            vecPos.z = fMinZ;
        }
        else if (vecPos.z > fMaxZ)
        {
            vecPos.z = fMaxZ;
        }
        transform.localPosition = vecPos;
    }
    public void EndTouch(float fStartSpeed)
    {
        bFinal = false;
        // The release speed in pixels per second is scaled by fScale_Speed and its sign gives the
        // direction. Syncing fRunZ_Cur and resetting fTimeAccumulate restarts the coasting period
        // from the dragged position.
        fSpeedCur = Mathf.Abs(fStartSpeed) * fScale_Speed;
        fSpeedDirect = Mathf.Sign(fStartSpeed);

        fRunZ_Cur = transform.localPosition.z;

        fTimeAccumulate = 0f;
    }
    
    private void StartFinal()
    {
        bFinal = true;
        // Outside the real range the aim is the nearer end stage. Inside it, the aim is the
        // nearest slot, rounding away from fMaxZ_real past half an interval. For example, with
        // fMaxZ_real 440, fInterval 100 and position 275, the distance 165 gives fCount 1 and
        // fRemain 65 > 50, so the aim is 440 - 2*100 = 240.
        if (fRunZ_Cur < fMinZ_real)
        {
            fAimZ = fMinZ_real;
        }else if(fRunZ_Cur > fMaxZ_real){
			fAimZ = fMaxZ_real;

		}else{
            float fCount = Mathf.FloorToInt((fMaxZ_real-fRunZ_Cur) / fInterval);
            float fRemain = (fMaxZ_real - fRunZ_Cur) % fInterval;
            if (fRemain > fInterval / 2)
            {

                fAimZ = fMaxZ_real - (fCount+1) * fInterval;
            }
            else
            {
                fAimZ = fMaxZ_real - fCount * fInterval;
            }
        }
        fSpeedDirect = Mathf.Sign(fAimZ - fRunZ_Cur);

        // The snap is timed to take fDelay_AdjustPos seconds (0.5 by default). For example, 35
        // units to go gives 35/0.5/0.5 = 140, which is 70 units per second.
        fSpeedCur = Mathf.Abs(fRunZ_Cur - fAimZ) / fDis_OnePixel / fDelay_AdjustPos;


    }
    private void EndFinal()
    {
        bFinal = false;
        

        // Leaves the list resting on its slot at speed 0.
        fSpeedCur = 0;
        

    }
    private void EndShow()
    {
        // Input to the root's UI is enabled first. Each tutorial branch then returns early,
        // because only the last branch here sets bActive_StageInput.
        root.AllowUI_Input(true);

		// The checks run in a fixed order: the first-visit tutorial, then the weapon tutorial when
		// KeyStage3_WithWeapon is 1, then the endless tutorial when KeyEndlessState is 1.
		if(!PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeySelectStageFirst.ToString())){
			EndShow_Teach_SelectStage();
			return;
		}
		else if(PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyStage3_WithWeapon.ToString())
			&& PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyStage3_WithWeapon.ToString()) == 1)
		{
			EndShow_Teach_UpgradeWeaponStep2();
			return;
		}
		string keyName = Enum_PlayerPrefsKey.KeyEndlessState.ToString();
		int nKeyState = 0;
		if(PlayerPrefs.HasKey(keyName))
		{
			nKeyState = PlayerPrefs.GetInt(keyName);
		}
		if(nKeyState==1)
		{
			EndShow_Teach_Endless();

			// Moving the state to 2 makes the endless tutorial show once.
			nKeyState = 2;
			PlayerPrefs.SetInt(keyName,nKeyState);
			PlayerPrefs.Save();
			return;
		}
		
		// With no tutorial pending, the list stops, stage dragging is enabled and the root's
		// AutoUnlockStage runs.
		bShow = false;
        fSpeedCur = 0;
		m_input.bActive_StageInput = true;	
		root.AutoUnlockStage();
    }
	private void EndShow_Teach_SelectStage()
	{
		bShow = false;
		fSpeedCur = 0;
		TeachBLL.ShowTeach(Enum_TeachGroup.SelectStage);
		
		// Storing the key makes EndShow skip the first-visit branch on later shows.
		PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeySelectStageFirst.ToString(), Enum_TeachGroup.SelectStage.ToString());
		PlayerPrefs.Save();
	}

	private void EndShow_Teach_Endless()
	{
		bShow = false;
		fSpeedCur = 0;
		TeachBLL.ShowTeach(Enum_TeachGroup.SelectEndless);
	}

	private void EndShow_Teach_UpgradeWeaponStep2()
	{
		bShow = false;
		fSpeedCur = 0;
		
		TeachBLL.ShowTeach(Enum_TeachGroup.UpgradeWeapon_step2);
		ConstValue.isCharge_StartGame = true;
		// Resetting the key to 0 keeps this tutorial from repeating at the next EndShow.
		PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyStage3_WithWeapon.ToString(), 0);
		PlayerPrefs.Save();
	}


}
