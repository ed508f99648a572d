/*
 * Runs the base setup in OnSpawned rather than Start, then loads stage View_FS_1 in HuanJing mode.
 */
using UnityEngine;

public class HuanJingBLL : ParentBLL
{

	// Use this for initialization
    protected override void Start()
    {
        
    }

    void OnSpawned()
    {
        base.Start();

        LoadStage("View_FS_1", Enum_ViewModel.HuanJing);
    }

	
    public void MoveCameraInPlayer()
    {
        if (mainCamera == null)
        {
            return;
        }

        // The old local offset is saved and restored, so the camera keeps the same offset under
        // the player.
        Vector3 cameraPos = mainCamera.transform.localPosition;
        mainCamera.transform.parent = playerManager.transform;
        mainCamera.transform.localPosition = cameraPos;
    }
}
