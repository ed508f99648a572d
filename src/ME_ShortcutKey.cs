using UnityEngine;

/// <summary>
/// Holds references to the model list and the event list for shortcut handling.
/// </summary>
public class ME_ShortcutKey : MonoBehaviour {

    public GameObject objModelList;
    public GameObject objEventList;

	// Use this for initialization
	void Start () {
	
	}
}
