/*
 * Ends the intro camera fly-through set up by the loader: it starts the main game run, stops and
 * disables the path animator, then destroys the path object.
 */
using UnityEngine;

public class CameraPathBLL : MonoBehaviour {

    public CameraPath scriptCameraPath;
    public CameraPathAnimator scriptCameraAnimator;

    void Start () {
	
	}
	

   

    public void OnCameraPathOver()
    {
        if (GameMainBLL.ins != null)
        {
            GameMainBLL.ins.GameRun(true);
        }

        scriptCameraAnimator.Stop();
        scriptCameraAnimator.enabled = false;

        Destroy(gameObject);
    }
}
