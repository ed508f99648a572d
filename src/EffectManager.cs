/*
 * Loads pooled effects by name. Each overload builds on the simpler one, then sets local position,
 * rotation and scale, and skips those steps when the pool returns null.
 */
using UnityEngine;

/// <summary>
/// 特效都从 Effect 池生成, 用 ObjectManager.Destroy(strPoolName, ...) 回收
/// </summary>
public class EffectManager
{
    /// <summary>
    /// Computed once from the enum name; the same string is used both to load effects and to return
    /// them.
    /// </summary>
    public static string strPoolName = Enum_PoolName.Effect.ToString();

    public static Transform LoadEffect(string name, Transform parent)
    {
        return ObjectManager.LoadPrefab(strPoolName, name, parent);
    }

    public static Transform LoadEffect(string name, Transform parent, Vector3 localPosition, Quaternion localRotation)
    {
        Transform trans = LoadEffect(name, parent);
        if (trans != null)
        {
            trans.localPosition = localPosition;
            trans.localRotation = localRotation;
        }
        return trans;
    }

    public static Transform LoadEffect(string name, Transform parent, Vector3 localPosition, Quaternion localRotation, Vector3 localScale)
    {
        Transform trans = LoadEffect(name, parent, localPosition, localRotation);
        if (trans != null)
        {
            trans.localScale = localScale;
        }
        return trans;
    }

    /// <summary>
    /// 卸下武装的公共特效, 和变身时的 "WuZhuang" 一样放在跑道上方远处
    /// </summary>
    public static void LoadBianShenBack()
    {
        Transform trans = LoadEffect("BianShenBack", null);
        if (trans != null)
        {
            // With no parent this is a world position, a fixed point far above the road.
            trans.position = new Vector3(0f, 200f, 0f);
        }
    }
}
