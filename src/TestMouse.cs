/*
 * Moves the object and the camera upward together each frame, and lets a drag shift the object
 * sideways within the screen. The speed grows by v3DeltaSpeed every frame rather than every
 * second, and nothing moves while timeScale is 0.
 */
using UnityEngine;

public class TestMouse : MonoBehaviour 
{
	public Camera myCamera;
	private int iOffsetX = 50;
	private int iMinX, iMaxX;
	private int iFlySpeed = 300;
	private Vector3 v3FlySpeed, v3DeltaSpeed;
	// Use this for initialization
	void Start () 
	{
		iMinX = iOffsetX;
		// With a screen 800 pixels wide, the object's screen x stays between 50 and 750.
		iMaxX = Screen.width - iOffsetX;
		v3FlySpeed = Vector3.up * iFlySpeed;
		v3DeltaSpeed = Vector3.up * 3f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.timeScale == 0)
		{
			return;
		}
		
		transform.localPosition += v3FlySpeed * Time.smoothDeltaTime;
		myCamera.transform.localPosition += v3FlySpeed * Time.smoothDeltaTime;
		
		v3FlySpeed += v3DeltaSpeed;
	}
	
	void OnPress(bool isDown)
	{
		
	}
	
	void OnDrag(Vector2 delta)
	{
		Debug.Log("delta " + delta);
		Vector3 pos = transform.localPosition;
		pos.x += delta.x;
		transform.localPosition = pos;
		
		AdjustPosition();
	}
	
	private void AdjustPosition()
	{
		// Clamps in screen space and converts back, keeping the screen-point z so the object's
		// depth is unchanged.
		Vector3 pos = myCamera.WorldToScreenPoint(transform.position);
		pos.x = Mathf.Clamp(pos.x, iMinX, iMaxX);
		Vector3 v3 = myCamera.ScreenToWorldPoint(pos);
		transform.position = v3;
	}
}
