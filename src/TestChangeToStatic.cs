using UnityEngine;

public class TestChangeToStatic : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	    // Marks the object static once at runtime; Update does nothing.
	    gameObject.isStatic = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
