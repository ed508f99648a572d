using UnityEngine;

public class TestCharacterController : MonoBehaviour 
{
	CharacterController con;
	// Use this for initialization
	void Awake () 
	{
		con = transform.GetComponent<CharacterController>();
	}
	
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
		Vector3 _verticalSpeed = Vector3.zero;
		// Move takes a displacement, so this frame's fall is gravity times the frame time, e.g.
		// -9.81 * 0.016 ≈ -0.157. It is not accumulated.
		if (con.isGrounded)
		{
		}
		else
		{
			//计算Y轴重力下落速度;
			_verticalSpeed.y = Physics.gravity.y * Time.smoothDeltaTime;
		}
		con.Move(_verticalSpeed);
	}
}
