using System.Collections.Generic;
using UnityEngine;

namespace dradevan.Event
{
    /// <summary>
    /// 条件类型
    /// </summary>
    public enum Enum_ConditionType
    {
        /// <summary>
        /// Values after 5 are implicit, so KillEnemy is 6 through ReviveTime at 9.
        /// </summary>
        None = 0,       // 无效
        QingJiaState = 1,// 轻甲状态
        ZhongJiaState = 2,// 重甲状态
        TriggerCollider = 3,// 碰触到盒子
        EatItem = 4,// 吃到物品
        FinishAction = 5,// 完成动作
        KillEnemy,  // 击杀敌人
        TotalKillEnemyNum,//击杀敌人次数
        RunDistance,//奔跑距离
        ReviveTime,//复活次数
    }

    /// <summary>
    /// 动作类型
    /// </summary>
    public enum Enum_ActionType
    {
        None = 0,   // 无效
        AddItemNum = 1, // 物品数量+1
        SubItemNum = 2, // 物品数量-1
        ShowObject = 3,  // 显示物体
        HideObject = 4,  // 隐藏物体
    }

    /// <summary>
    /// 条件数据
    /// </summary>
    public struct ConditionNodeData
    {
        /// <summary>
        /// What the two string params mean depends on conditionType, and each one is parsed by
        /// whoever checks it.
        /// </summary>
        public Enum_ConditionType conditionType;
        public string strParam1;
        public string strParam2;
    }

    /// <summary>
    /// 动作数据
    /// </summary>
    public struct ActionNodeData
    {
        /// <summary>
        /// What the two string params mean depends on actionType.
        /// </summary>
        public Enum_ActionType actionType;
        public string strParam1;
        public string strParam2;
    }

    /// <summary>
    /// Event数据
    /// </summary>
    public struct EventNodeData
    {
        /// <summary>
        /// Both lists are reference fields and stay null in a default struct until they are
        /// assigned.
        /// </summary>
        public List<ConditionNodeData> listCondition;
        public List<ActionNodeData> listAction;
        public int iIndex;
        /// <summary>
        /// isRepeat says whether the event may fire again after it has run.
        /// </summary>
        public bool isRepeat;
    }
}
