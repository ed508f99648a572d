using UnityEngine;

public class TestItemMove : MonoBehaviour {
	
	public float fSpeed = 3f;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		Vector3 pos = transform.localPosition;
		// Moves toward -z at fSpeed units per second, e.g. 3.
		pos.z -= fSpeed * Time.smoothDeltaTime;
		transform.localPosition = pos;
	}
}
