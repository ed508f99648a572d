/*
 * Holds a static list of enemy prefab names for editor code to share.
 */
using UnityEngine;

public class MapEditorTools 
{
    public static string[] arrEnemyPrefabName ={"Enemy1","ZhutianTongzi","Enemy2","HJ_Enemy_Eye","HJ_Enemy_LaoShu" };
}
