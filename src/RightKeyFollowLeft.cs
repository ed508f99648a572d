/*
 * While objLeft is active, this object sits at the mirror image of objLeft's local position with
 * its own TweenPosition switched off. Once objLeft is inactive, the tween is turned back on.
 */
using UnityEngine;

public class RightKeyFollowLeft : MonoBehaviour {

    public GameObject objLeft;

    TweenPosition myAnotherHalf;

	// Use this for initialization
	void Start () {
        myAnotherHalf = GetComponent<TweenPosition>();
	}
	
	// Update is called once per frame
	void Update () {
	    if(objLeft.activeSelf)
        {
            if (myAnotherHalf.enabled)
            {
                myAnotherHalf.enabled = false;
            }
            transform.localPosition = -objLeft.transform.localPosition;
        }
        else if (!myAnotherHalf.enabled)
        {
            myAnotherHalf.enabled = true;
        }
	}
}
