using UnityEngine;

/// <summary>
/// A touch control script that uses "Swipe" detection.
/// Attach this script to an Empty GameObject in your scene.
/// It will automatically work.
/// 
/// This script needs to be on an Empty GameObject in your scene, or a GameObject that
/// does not need to use the Component, otherwise it might cause problems if the GameObject
/// is disabled.
/// </summary>
/// 
public class StageInput : MonoBehaviour {
	// Properties
	[HideInInspector]
	public float fStartSpeed;
	[HideInInspector]
	public bool bSliding;
	public StageMover m_mover;
	public Transform popWindow;

	[HideInInspector]
	public bool bActive_StageInput = false;

	// Member Variables
	private Swipe m_swipe;	// Our swipe class

	// Used when detecting "Click" version vs. "swipe"
	public int iPixel_Click = 10;

	private MouseTouch m_MouseTouch;

	public void Start()
	{

		m_MouseTouch = new MouseTouch();
		m_MouseTouch.Start ();
		// Create our Swipe class
		m_swipe = new Swipe();
	}

	public void Update()
	{
		// Input is ignored until the mover's intro slide finishes and sets this flag, and also
		// while the popup window is showing.
		if(!bActive_StageInput){
			return;
		}
		if(popWindow!=null && popWindow.gameObject!=null && popWindow.gameObject.activeSelf){
			return;
		}
		HandleControls_touch();

	}
	private void FixedUpdate()
	{
	}
	public void HandleControls_touch()
	{
		if( Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			
			// Each new touch starts a fresh swipe and records the list position the drag is
			// measured from.
			if(touch.phase == TouchPhase.Began)
			{
				m_swipe = new Swipe();
				m_swipe.start = touch.position;
				m_swipe.startTime = Time.time;
				
			
				m_mover.StartTouch();
			}
			else if(m_swipe != null && touch.phase == TouchPhase.Moved)
			{
				
				m_swipe.endTime = Time.time;
				m_swipe.end = touch.position;
				// A drag counts as a slide only once it leaves the iPixel_Click box; after that it
				// stays a slide until release, even if the finger comes back.
				if(bSliding == false && !AnalyzeSwipe_Click(m_swipe)){
					bSliding = true;
				}
				if(bSliding == true){

					m_mover.TouchMove(m_swipe.end.y-m_swipe.start.y);
				}

			}
			else if(m_swipe != null && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
			{
				
				// Release speed uses only the last Moved sample up to release, not the whole
				// swipe. Example: 30 px in 0.05 s gives 600 px/s.
				float fStartTime = m_swipe.endTime;
				Vector3 vecStart = m_swipe.end;
				
				m_swipe.endTime = Time.time;
				m_swipe.end = touch.position;
				
				if(bSliding == false){
				}else{
					// When Ended comes in the same frame as the last Moved, the time difference is
					// zero and the division yields infinity or NaN.
					fStartSpeed = (m_swipe.end.y -vecStart.y)/(m_swipe.endTime - fStartTime);
					m_mover.EndTouch(fStartSpeed);
				
				}
				
				// We no longer need this swipe
				m_swipe = null;
				bSliding = false;
			}
		}
	}
	/// <summary>
	/// Mouse version of the touch handler; it only acts when UpdateMousePhase is driven from
	/// outside, and it stops while the game is paused or over.
	/// </summary>
	public void HandleControls_mouse()
	{
		if (GameMainBLL.ins != null) {
			if(GodBLL.isPause || GameMainBLL.ins.isGameOver){
				return;
			}
		}
		if(m_MouseTouch.phase != MouseTouchPhase.None)
		{
			if(m_MouseTouch.phase == MouseTouchPhase.Began)
			{
				m_swipe = new Swipe();
				m_swipe.start = m_MouseTouch.vecNow;
				m_swipe.startTime = Time.time;
				
			
				m_mover.StartTouch();
			}
			else if(m_swipe != null && m_MouseTouch.phase == MouseTouchPhase.Moved)
			{
				
				m_swipe.endTime = Time.time;
				m_swipe.end = m_MouseTouch.vecNow;
				if(bSliding == false && !AnalyzeSwipe_Click(m_swipe)){
					bSliding = true;
				}
				if(bSliding == true){
					m_mover.TouchMove(m_swipe.end.y-m_swipe.start.y);
				}

			}
			if(m_swipe != null && (m_MouseTouch.phase == MouseTouchPhase.Ended || m_MouseTouch.phase ==MouseTouchPhase.Canceled))
			{
				
				float fStartTime = m_swipe.endTime;
				Vector3 vecStart = m_swipe.end;
				
				m_swipe.endTime = Time.time;
				m_swipe.end = m_MouseTouch.vecNow;
				
				if(bSliding == false){
				}else{
					fStartSpeed = (m_swipe.end.y -vecStart.y)/(m_swipe.endTime - fStartTime);
					m_mover.EndTouch(fStartSpeed);
				
				}
				
				// We no longer need this swipe
				m_swipe = null;
				bSliding = false;
			}
		}
	}

	/// <summary>
	/// True when the pointer is still within iPixel_Click pixels on both axes, meaning the gesture
	/// is still a tap.
	/// </summary>
	private bool AnalyzeSwipe_Click(Swipe swipe) {
		Vector3 vec3 = swipe.end - swipe.start;

		if(Mathf.Abs(vec3.x)<=iPixel_Click && Mathf.Abs(vec3.y)<=iPixel_Click){
			return true;
		}
		return false;
	}
	
	
	public void UpdateMousePhase()
	{
		m_MouseTouch.UpdatePhase();
	}
}
