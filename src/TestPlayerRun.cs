using UnityEngine;

public class TestPlayerRun : MonoBehaviour 
{
	
	public float fSpeed;
	private Vector3 v3Speed = new Vector3();
	// Use this for initialization
	void Start () 
	{
		// fSpeed is read only here, so changing it later has no effect.
		v3Speed.z = fSpeed;
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 pos = transform.position;
		pos += v3Speed * Time.smoothDeltaTime;
		transform.position = pos;
	}
}
