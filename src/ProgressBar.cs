/*
 * Set turns distance over length into a 0..1 fill, with zero or negative length giving 0, and
 * passes the same fraction to the UI root.
 */
using UnityEngine;

/// <summary>
/// 关卡进度条: 按 已跑距离/关卡长度 填充, 并移动UI上的跑者标记
/// </summary>
public class ProgressBar : MonoBehaviour
{
    public UISprite spriteBar;

    public void Set(float fLength, float fDistance, GameUIRootBLL uiRoot)
    {
        float fProgress = fLength > 0f ? Mathf.Clamp01(fDistance / fLength) : 0f;
        if (spriteBar != null)
        {
            spriteBar.fillAmount = fProgress;
        }
        if (uiRoot != null)
        {
            uiRoot.UpdateRunUI(fProgress);
        }
    }
}
