// Stand-in for NGUI's UIButtonMessage: a button's click target from the inspector (NGUI not available here).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;

    // the click arrives as the OnClick message, and goes on to the target's method
    void OnClick()
    {
        if (enabled && !string.IsNullOrEmpty(functionName)) (target ?? gameObject).SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}
