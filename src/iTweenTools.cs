using UnityEngine;

/// <summary>
/// 挂在要飞的物体上: 设好 v3Move (目标点) 和 isLocal 后 Run, 用 iTween 在 fTime 秒内移过去, 到达后回调 OnMoveOver.
/// </summary>
public class iTweenTools : MonoBehaviour
{
    public delegate void MoveOver(Transform trans);

    public float fTime = 0.5f;
    public Vector3 v3Move;
    public bool isLocal;
    public MoveOver OnMoveOver;

    public void Run()
    {
        iTween.MoveTo(gameObject, iTween.Hash("position", v3Move, "islocal", isLocal, "time", fTime, "oncomplete", "OnTweenOver"));
    }

    void OnTweenOver()
    {
        if (OnMoveOver != null)
        {
            OnMoveOver(transform);
        }
    }
}
