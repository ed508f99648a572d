/*
 * Makes the object pulse in size for as long as isActionFlash stays set, by chaining iTween scale
 * tweens. Start launches the first grow, and each tween's completion callback, FlashLocal or
 * FlashLocal2, launches the opposite step. The object therefore alternates growing for 0.5 seconds
 * and shrinking for 0.2 seconds.
 */
using UnityEngine;
using System.Collections;

public class ButtonAction : MonoBehaviour {

    public bool isActionFlash = false;     //翻滚的动作；
    System.Collections.Hashtable hashtable;
    Vector3 v3Bigger = new Vector3(1.1f, 1.1f, 1f);
    Vector3 v3Smaller = new Vector3(1f / 1.1f, 1f / 1.1f, 1f);
    float timeBigger = 0.5f;
    float timeSmaller = 0.2f;

    void Start()
    {
        if (isActionFlash)
        {
            FlashPublic(v3Bigger, timeBigger, gameObject, gameObject, "FlashLocal");
        }
    }

    /// <summary>
    /// ScaleBy multiplies the current scale. Growing by 1.1 and shrinking by 1/1.1 gives a net 1.0
    /// per cycle, so the size returns to where it started.
    /// </summary>
    void FlashPublic(Vector3 v3, float timeTake, GameObject obj_scale, GameObject obj_target, string funtionName)
    {
        hashtable = new System.Collections.Hashtable();
        hashtable.Clear();

        hashtable.Add("time", timeTake);
        hashtable.Add("amount", v3);
        hashtable.Add("oncompletetarget", obj_target);
        hashtable.Add("oncomplete", funtionName);
        iTween.ScaleBy(obj_scale, hashtable);
    }

    void FlashLocal()
    {
        // Clearing isActionFlash stops the loop once the running tween finishes, because each
        // callback checks the flag before starting the next step.
        if (isActionFlash)
        {
            FlashPublic(v3Smaller, timeSmaller, gameObject, gameObject, "FlashLocal2");
        }
    }
    void FlashLocal2()
    {
        if (isActionFlash)
        {
            FlashPublic(v3Bigger, timeBigger, gameObject, gameObject, "FlashLocal");
        }
    }

}
