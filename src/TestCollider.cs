using UnityEngine;

public class TestCollider : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Logs the trigger enter and exit events this object receives.
	/// </summary>
	public void OnTriggerEnter(Collider colliderObj)
	{
		Debug.Log("OnTriggerEnter " + colliderObj.name);
	}

	public void OnTriggerExit(Collider colliderObj)
	{
		Debug.Log(">>OnTriggerExit " + colliderObj.name);
	}
}
