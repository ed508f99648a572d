/*
 * run and runWithoutJump restart the count and draw the start value at once; Update then advances
 * the elapsed time each frame, draws the interpolated value and stops once the end is reached.
 */
using UnityEngine;

/// <summary>
/// 滚动数字: 在 t 秒内把 UILabel 的数字从 from 滚到 to; run 滚动时数字会跳动(放大再回弹)
/// </summary>
public class RunningLaber : MonoBehaviour
{
    private UILabel label;
    private int iFrom;
    private int iTo;
    private float fTime;
    private float fTimeTotal = -1f;   //小于0表示没在滚动
    private bool isJump;

    public void run(int from, int to, float t)
    {
        Begin(from, to, t, true);
    }

    public void runWithoutJump(int from, int to, float t)
    {
        Begin(from, to, t, false);
    }

    void Begin(int from, int to, float t, bool jump)
    {
        iFrom = from;
        iTo = to;
        fTime = 0f;
        fTimeTotal = t;
        isJump = jump;
        Draw(0f);
    }

    void Update()
    {
        if (fTimeTotal < 0f)
        {
            return;
        }
        fTime += Time.deltaTime;
        // A zero duration jumps straight to the end value on the next frame.
        float p = fTimeTotal > 0f ? Mathf.Clamp01(fTime / fTimeTotal) : 1f;
        Draw(p);
        if (p >= 1f)
        {
            fTimeTotal = -1f;
        }
    }

    void Draw(float p)
    {
        if (label == null)
        {
            label = GetComponentInChildren<UILabel>();
        }
        if (label != null)
        {
            label.text = Mathf.RoundToInt(Mathf.Lerp(iFrom, iTo, p)).ToString();
        }
        if (isJump)
        {
            // Scale rises to 1.3 at p 0.5 and returns to 1 at p 1, so the object ends at unit
            // scale.
            transform.localScale = Vector3.one * (1f + 0.3f * Mathf.Sin(p * Mathf.PI));
        }
    }
}
