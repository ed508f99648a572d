/*
 * Turns the object to face target each frame while one is set, and logs clicks.
 */
using UnityEngine;

public class TestNode : MonoBehaviour {
	public int a;
	public Transform target;
	public string temp = string.Empty;
	
	void Update()
	{
		if(target)
		{
			transform.LookAt(target);
		}
	}
	
	void OnClick()
	{
		Debug.Log(">>>>>>>>>>>>>>>>>>>>>>>>>click");
	}
}
