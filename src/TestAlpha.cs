using UnityEngine;

public class TestAlpha : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		if(transform.renderer != null && transform.renderer.material != null)
		{
			// Reading renderer.material gives this object its own material instance, so only this
			// object turns half-transparent grey.
			transform.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
