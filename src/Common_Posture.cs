/*
 * Runs a boss attack built from table data. DoAttack plays the attack animation and schedules each
 * PostureItem after its fDelay. OnCreateItem then spawns the item, places it in the hero's frame
 * (optionally with a warning effect) and schedules its start of movement after fDelayMove, and
 * OnStartMove launches it. listKey holds only the pending creation timers, which is what
 * InterruptSkill cancels; items already created keep their move timers. Zero delays run their step
 * at once instead of going through TimeCounter.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Item;

/// <summary>
/// 通用招式: 数据来自招式表 (BossAI.LoadPosture), 同一 boss 上可挂多个, 用 subName 区分.
/// DoAttack 播攻击动作并按各生成物的延迟生成物品; 计时走 TimeCounter, 随游戏暂停.
/// </summary>
public class Common_Posture : BossPosture
{
    public string subName;
    public int nSkillAnimatorID;
    public List<PostureItem> postureItems = new List<PostureItem>();
    List<int> listKey = new List<int>();

    public override void DoAttack()
    {
        BasicBoss.ins.ChangeAnimator_DoAttack(nSkillAnimatorID);
        for (int i = 0; i < postureItems.Count; i++)
        {
            // Each timer gets its own parameter list, so the callback knows which item to build.
            List<object> listParam = new List<object> { postureItems[i] };
            // TimeCounter 不收零延迟 (返回 -1), 零延迟的直接生成
            int key = TimeCounter.AddTimeData(postureItems[i].fDelay, OnCreateItem, listParam, true);
            if (key == -1)
            {
                OnCreateItem(listParam, -1);
            }
            else
            {
                listKey.Add(key);
            }
        }
    }

    public override void HurtPoint()
    {
    }

    public override void AttackEnd()
    {
    }

    //被打断: 还没生成的物品不再生成
    public override void InterruptSkill()
    {
        for (int i = 0; i < listKey.Count; i++)
        {
            TimeCounter.ClearTimeData(listKey[i]);
        }
        listKey.Clear();
    }

    void OnCreateItem(List<object> listParam, int key)
    {
        // Drops the finished timer from listKey; for an immediate call the key is -1, which is
        // never stored, so nothing is removed.
        listKey.Remove(key);
        PostureItem item = (PostureItem)listParam[0];
        ItemNode node = ItemManager.CreateSingleItem(item.strItemName);
        if (node == null)
        {
            return;
        }
        Quaternion rot = PlayerManager.ins.transform.rotation;
        node.transform.rotation = rot;
        if (item.postureType == Enum_BossPostureType.StraghtLine)
        {
            // Straight-line items go into a lane chosen at spawn time, fHeight above and fDistance
            // ahead of the hero's middle-lane point.
            node.transform.position = ToWorld(new Vector3(GetRoadX(item.eHorizonState), item.fHeight, item.fDistance));
        }
        else
        {
            node.transform.position = ToWorld(item.posStart);
            if (item.HasWarning())
            {
                Transform transWarning = EffectManager.LoadEffect(item.strWarning, ItemManager.ins.transform);
                if (transWarning != null)
                {
                    transWarning.position = ToWorld(item.posWarning);
                    transWarning.rotation = rot;
                }
            }
        }
        node.fMoveSpeed = item.fSpeed;
        List<object> listMove = new List<object> { node, item };
        node.iDelayMoveKey = TimeCounter.AddTimeData(item.fDelayMove, OnStartMove, listMove, true);
        if (node.iDelayMoveKey == -1)
        {
            OnStartMove(listMove);
        }
    }

    void OnStartMove(List<object> listParam)
    {
        ItemNode node = (ItemNode)listParam[0];
        PostureItem item = (PostureItem)listParam[1];
        node.iDelayMoveKey = -1;
        if (item.postureType == Enum_BossPostureType.StraghtLine)
        {
            node.StartMove(item.fAccelerate);
        }
        else
        {
            // posEnd - posStart is in hero-local axes and is rotated by the hero's facing at
            // launch, which can differ from the facing when the item spawned.
            Vector3 direct = PlayerManager.ins.transform.rotation * (item.posEnd - item.posStart);
            node.StartMove(item.fAccelerate, direct, item.fTime_ItemFly);
        }
    }

    //主角坐标系 -> 世界坐标
    static Vector3 ToWorld(Vector3 local)
    {
        // Local x is right, y is up and z is forward of the hero, measured from posRoleInMiddle;
        // for example (0, 0, 20) lands 20 units ahead along the hero's facing.
        return PlayerManager.ins.posRoleInMiddle + PlayerManager.ins.transform.rotation * local;
    }

    //跑道相对中间跑道的横向偏移, 右为正
    static float GetRoadX(Enum_BossHorizonState state)
    {
        int road = (int)PlayerManager.ins.playerCurrentRoad;
        switch (state)
        {
            case Enum_BossHorizonState.leftPlayer: road = Mathf.Max(road - 1, (int)Enum_PlayerCurrentRoad.Left); break;
            case Enum_BossHorizonState.rightPlayer: road = Mathf.Min(road + 1, (int)Enum_PlayerCurrentRoad.Right); break;
            case Enum_BossHorizonState.leftRoad: road = (int)Enum_PlayerCurrentRoad.Left; break;
            case Enum_BossHorizonState.midRoad: road = (int)Enum_PlayerCurrentRoad.Middle; break;
            case Enum_BossHorizonState.rightRoad: road = (int)Enum_PlayerCurrentRoad.Right; break;
        }
        // Leftward and rightward moves clamp at the outer roads, so leftPlayer with the player on
        // the left road stays there; a state not listed keeps the player's own road.
        return (road - (int)Enum_PlayerCurrentRoad.Middle) * PlayerManager.ins.moveHorizon.fMaxDis;
    }
}
