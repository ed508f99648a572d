using UnityEngine;

/// <summary>
/// 图集资源节点: 按名字从 Resources/Atlas/ 读入一个界面图集, OnDestroy 时把它从内存卸载.
/// 预读 (new 出来即读入) 可让界面打开时不卡; 离开界面后 new 一个同名节点再 OnDestroy 即可释放.
/// </summary>
public class ResNode
{
    public string strName;
    Object objRes;

    public ResNode(string name)
    {
        strName = name;
        objRes = Resources.Load("Atlas/" + name);
    }

    public void OnDestroy()
    {
        if (objRes != null)
        {
            Resources.UnloadAsset(objRes);
        }
        objRes = null;
    }
}
