using UnityEngine;

/// <summary>
/// 一次划动: where and when the finger started and where it is now.
/// </summary>
public class Swipe
{
    public Vector3 start;
    public Vector3 end;
    public float startTime;
    public float endTime;
}
