/*
 * Declares a MonoBehaviour whose Start method does no work.
 */
using UnityEngine;
using dradevan.Tools;

public class ChangeUI : MonoBehaviour {

	void Start () 
    {
	}
}
