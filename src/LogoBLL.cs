/*
 * On Start, sets GodBLL.isLogoAction and destroys the logo object at once with DestroyImmediate.
 */
using UnityEngine;
using System.Collections;

public class LogoBLL : MonoBehaviour
{
    public TweenAlpha tweenAlpha;
    public float fShowTime = 3f;
    public float fTweenDelayTime = 2f;
    void Start()
    {
        SetMainMenuActBool();
    }

    IEnumerator StartTween()
    {
        // The fade lasts for whatever remains of fShowTime after the delay: the defaults of 3 and
        // 2 give a one-second fade.
        tweenAlpha.duration = fShowTime - fTweenDelayTime;
        yield return new WaitForSeconds(fTweenDelayTime);

        tweenAlpha.enabled = true;

    }

    void DestroySelf()
    {
        DestroyImmediate(this.gameObject);
    }

    public void SetMainMenuActBool()
    {
        GodBLL.isLogoAction = true;
        DestroySelf();
    }
}
