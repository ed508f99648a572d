/*
 * On destruction, unloads each asset listed in listMaterials and listTextrue with
 * Resources.UnloadAsset, skipping either list if it is null.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnloadRes : MonoBehaviour 
{
    //在删除物体的同时删掉组件持有的材质 只清除的是克隆的材质 如果真的要清除那些外部拖入的材质持有的贴图 得要在where 里面读的代码里面调用一次

    //材质在代码里面动态读取到 所以自动卸载材质和贴图
    public List<Object> listMaterials;

    public List<Object> listTextrue;

    void Start()
    {
    }


    void OnDestroy()
    {
        int count = 0;
        int i = 0;
        //如果列表中不为空就来清除材质和贴图
        if (listMaterials != null)
        {
            count = listMaterials.Count;
            i = 0;
            for (; i < count; i++)
            {
                Resources.UnloadAsset(listMaterials[i]);
            }
        }

        if (listTextrue != null)
        {
            count = listTextrue.Count;
            i = 0;
            for (; i < count; i++)
            {
                Resources.UnloadAsset(listTextrue[i]);
            }
        }
    }

}
