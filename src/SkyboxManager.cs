/*
 * Keeps the object at a fixed horizontal offset from mainCamera, reapplied every LateUpdate.
 */
using UnityEngine;

public class SkyboxManager : MonoBehaviour {

    public Camera mainCamera;

    Vector3 v3Delta = new Vector3();

    void Start () 
    {
        v3Delta = transform.position - mainCamera.transform.position;
    }
	
	// Update is called once per frame
	void LateUpdate ()
    {
        Vector3 v3New = v3Delta + mainCamera.transform.position;
        // Height is pinned to the initial vertical offset value itself and does not follow the
        // camera.
        v3New.y = v3Delta.y;
        transform.position = v3New;
	}

    void OnDestroy()
    {
        CancelInvoke();
    }

}
