/*
 * Action, item and kill events update this run's CollectData first, then repeat the change on
 * every CollectData in GodBLL.missionData.listUpdate, then have mission data check achievements
 * and missions, and finally raise OnAddTime. Death, revive and skill use go through AddOther,
 * which adds one through AddOtherCount and raises OnAddTime without running the checks. The Get
 * methods read only this run's data.
 */
using UnityEngine;
using dradevan.Item;

/// <summary>
/// 本局统计: counts what the player does in this run (its own CollectData, read by the win
/// conditions), passes each count on to every CollectData of the missions and achievements, and
/// reports it through OnAddTime.
/// </summary>
public class PlayerCount : MonoBehaviour
{
    /// <summary>
    /// The second argument differs by event: the action, the item ID cast to int, the enemy type,
    /// or the count type for AddOther.
    /// </summary>
    public delegate void AddTimeCallback(Enum_CountChangeType type, object changeTypeEnum);
    public AddTimeCallback OnAddTime;

    /// <summary>本局数据</summary>
    public CollectData data = new CollectData();
    /// <summary>本局碰到的条件触发器序号</summary>
    public System.Collections.Generic.List<int> listColliderIndex = new System.Collections.Generic.List<int>();

    public void AddPlayerActionTime(Enum_PlayerAction action)
    {
        data.AddPlayerActionTime(action);
        foreach (CollectData d in GodBLL.missionData.listUpdate)
        {
            d.AddPlayerActionTime(action);
        }
        Check(MissionData.Enum_ChengJiuCheckType.PlayerControl, Enum_CountChangeType.PlayerAction, action);
    }

    public void AddItemNum(Enum_ItemID id)
    {
        data.AddItemNum(id);
        foreach (CollectData d in GodBLL.missionData.listUpdate)
        {
            d.AddItemNum(id);
        }
        // The item ID is boxed as an int here, not as Enum_ItemID, so listeners must unbox it as
        // int.
        Check(MissionData.Enum_ChengJiuCheckType.EarnItem, Enum_CountChangeType.EatItemNum, (int)id);
    }

    public void KillEnemy(Enum_EnemyType type)
    {
        data.KillEnemy(type);
        foreach (CollectData d in GodBLL.missionData.listUpdate)
        {
            d.KillEnemy(type);
        }
        Check(MissionData.Enum_ChengJiuCheckType.KillEnemy, Enum_CountChangeType.KillEnemy, type);
    }

    public void PlayerDead()
    {
        AddOther(CollectData.Enum_CountType.PlayerDead, Enum_CountChangeType.PlayerDead);
    }

    public void PlayerRevive()
    {
        AddOther(CollectData.Enum_CountType.PlayerRevive, Enum_CountChangeType.PlayerRevive);
    }

    public void PlayerUseSkill()
    {
        AddOther(CollectData.Enum_CountType.PlayerUseSkill, Enum_CountChangeType.PlayerSkill);
    }

    void AddOther(CollectData.Enum_CountType type, Enum_CountChangeType changeType)
    {
        // Each of these events always counts as exactly one.
        AddOtherCount(type, 1);
        if (OnAddTime != null)
        {
            OnAddTime(changeType, type);
        }
    }

    public void AddOtherCount(CollectData.Enum_CountType type, int delta)
    {
        data.AddOtherCount(type, delta);
        // Unlike the per-event methods, this count goes to missionData.AddOtherCount rather than
        // to each CollectData in listUpdate, and no check runs.
        GodBLL.missionData.AddOtherCount(type, delta);
    }

    /// <summary>
    /// 碰到条件触发器: the events check their TriggerCollider conditions against this list.
    /// </summary>
    public void AddColliderIndex(int index)
    {
        // The list holds each trigger index at most once, however often the player touches it.
        if (!listColliderIndex.Contains(index))
        {
            listColliderIndex.Add(index);
        }
    }

    public int GetItemNum(Enum_ItemID id)
    {
        return data.GetItemNum(id);
    }

    public int GetKillEnemyNum(Enum_EnemyType type)
    {
        return data.GetKillEnemyNum(type);
    }

    public int GetTotalKillEnemyNum()
    {
        return data.GetTotalKillEnemyNum();
    }

    void Check(MissionData.Enum_ChengJiuCheckType checkType, Enum_CountChangeType changeType, object param)
    {
        GodBLL.missionData.CheckChengJiu(checkType);
        GodBLL.missionData.CheckMission();
        if (OnAddTime != null)
        {
            OnAddTime(changeType, param);
        }
    }
}
