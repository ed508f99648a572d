using UnityEngine;

/// <summary>
/// Sets the shared material's render queue once, then disables itself. Because the material is
/// shared, every user of it is affected.
/// </summary>
public class ChangeRenderQueue : MonoBehaviour {

    public int iRenderQueue = 3000;


	// Use this for initialization
	void Start () 
    {
	}

	// Update is called once per frame
	void Update () 
    {
        if (this.renderer != null && this.renderer.sharedMaterial != null)
        {
            this.renderer.sharedMaterial.renderQueue = iRenderQueue;
        }
        this.enabled = false;
	}
}
