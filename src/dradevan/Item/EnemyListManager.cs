/*
 * Awake records each enemy ItemNode under the group, inactive ones included, with its starting
 * local z in a parallel list at the same index. SortEnemy, run on each OnEnable and callable from
 * outside, rewrites only the z of those enemies from the recorded values, never from their current
 * positions, so repeated calls with the same speedRatio give the same layout.
 */
using System.Collections.Generic;
using UnityEngine;

namespace dradevan.Item
{
    /// <summary>
    /// 一列敌人的排布: 挂在敌人组上, 记下子物体里各敌人的原始前后位置 (z).
    /// SortEnemy 以最靠前的敌人为基准, 按主角当前速度比 (speedRatio) 拉开后面敌人的间距,
    /// 这样速度变快后敌人之间留给主角的反应时间不变. 组被回收时 (enabled = false) 不再调整.
    /// </summary>
    public class EnemyListManager : MonoBehaviour
    {
        List<ItemNode> listEnemy = new List<ItemNode>();
        List<float> listStartZ = new List<float>();

        void Awake()
        {
            // The true argument also collects children that are inactive when Awake runs.
            ItemNode[] nodes = GetComponentsInChildren<ItemNode>(true);
            for (int i = 0; i < nodes.Length; i++)
            {
                if (nodes[i].type == Enum_ItemType.Enemy)
                {
                    listEnemy.Add(nodes[i]);
                    listStartZ.Add(nodes[i].transform.localPosition.z);
                }
            }
        }

        //新生成的组按当前速度排一次
        void OnEnable()
        {
            SortEnemy();
        }

        public void SortEnemy()
        {
            if (!enabled || listEnemy.Count == 0 || PlayerManager.ins == null)
            {
                return;
            }
            float fFirstZ = listStartZ[0];
            for (int i = 1; i < listStartZ.Count; i++)
            {
                fFirstZ = Mathf.Min(fFirstZ, listStartZ[i]);
            }
            float fRatio = PlayerManager.ins.speedRatio;
            for (int i = 0; i < listEnemy.Count; i++)
            {
                if (listEnemy[i] == null)
                {
                    continue;
                }
                Transform trans = listEnemy[i].transform;
                Vector3 pos = trans.localPosition;
                // Each gap to the frontmost start z is scaled by the ratio: starts 10, 20 and 40
                // with speedRatio 1.5 become 10, 25 and 55.
                pos.z = fFirstZ + (listStartZ[i] - fFirstZ) * fRatio;
                trans.localPosition = pos;
            }
        }
    }
}
