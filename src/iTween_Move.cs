/*
 * Static shortcuts for iTween.MoveTo that always move in local coordinates, relative to the
 * object's parent. The two short forms fix the time at 0.5 seconds and pass on to Method_EndCall3.
 * That method adds the completion message and its target only when strFun is not empty.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// iTween 移动的简写: 按本地坐标移到目标点, 结束时可向 target 发消息 strFun
/// </summary>
public class iTween_Move
{
    const float fTimeDefault = 0.5f;

    public static void Method_Move(Vector3 pos, GameObject obj)
    {
        Method_EndCall3(pos, fTimeDefault, obj, null, string.Empty);
    }

    public static void Method_EndCall(Vector3 pos, GameObject obj, GameObject target, string strFun)
    {
        Method_EndCall3(pos, fTimeDefault, obj, target, strFun);
    }

    //strFun 为空时不回调
    public static void Method_EndCall3(Vector3 pos, float time, GameObject obj, GameObject target, string strFun)
    {
        Hashtable hash = iTween.Hash("position", pos, "time", time, "islocal", true);
        if (!string.IsNullOrEmpty(strFun))
        {
            hash.Add("oncomplete", strFun);
            hash.Add("oncompletetarget", target);
        }
        iTween.MoveTo(obj, hash);
    }
}
