/*
 * Check tests the conditions through IsTrue against PlayerManager.ins and, on a rising edge, runs
 * every action through DoAction in list order. isDone and isHeld carry state between calls: isDone
 * stops a non-repeating node after its first run, and isHeld keeps a repeating one from running
 * again until some condition fails at a check. Parameters are strings turned into ints by Int.
 * ItemGroupData.InitEvent creates these nodes and ItemEvent.Bind fills listItem.
 */
using System.Collections.Generic;
using UnityEngine;
using dradevan.Item;

namespace dradevan.Event
{
    /// <summary>
    /// 一个事件: when all its conditions come to hold (at once if it has none) it runs its actions
    /// once; if isRepeat, again each time they come to hold anew. ShowObject and HideObject act on
    /// the items bound to it through ItemEvent.
    /// </summary>
    public class EventNode : MonoBehaviour
    {
        public EventNodeData data;
        public List<ItemEvent> listItem = new List<ItemEvent>();
        bool isDone;
        bool isHeld; // 上一次检查时条件成立

        public void Check()
        {
            // For a non-repeating node that has run, isHeld is no longer updated past this point.
            if (isDone && !data.isRepeat)
            {
                return;
            }
            // A null list counts as no conditions; the first failing condition ends the check and
            // clears isHeld.
            for (int i = 0; data.listCondition != null && i < data.listCondition.Count; i++)
            {
                if (!IsTrue(data.listCondition[i]))
                {
                    isHeld = false;
                    return;
                }
            }
            // Example: a repeating node on TriggerCollider 3 runs when collider 3 first appears in
            // the list and not again while it stays there.
            if (isHeld)
            {
                return;
            }
            isHeld = true;
            isDone = true;
            for (int i = 0; data.listAction != null && i < data.listAction.Count; i++)
            {
                DoAction(data.listAction[i]);
            }
        }

        /// <summary>
        /// TryParse leaves 0 when the text is not a number, so empty or missing parameters read as
        /// 0.
        /// </summary>
        static int Int(string str)
        {
            int value;
            int.TryParse(str, out value);
            return value;
        }

        bool IsTrue(ConditionNodeData con)
        {
            PlayerManager player = PlayerManager.ins;
            PlayerCount count = player.playerCount;
            switch (con.conditionType)
            {
                case Enum_ConditionType.QingJiaState:
                    return !player.armor;
                case Enum_ConditionType.ZhongJiaState:
                    return player.armor;
                case Enum_ConditionType.TriggerCollider:
                    return count.listColliderIndex.Contains(Int(con.strParam1));
                case Enum_ConditionType.EatItem:
                    // The required count is at least 1, so an empty strParam2 still needs one
                    // item; the next two cases work the same way.
                    return count.GetItemNum((Enum_ItemID)Int(con.strParam1)) >= Mathf.Max(1, Int(con.strParam2));
                case Enum_ConditionType.FinishAction:
                    return count.data.GetPlayerActionTime((Enum_PlayerAction)Int(con.strParam1)) >= Mathf.Max(1, Int(con.strParam2));
                case Enum_ConditionType.KillEnemy:
                    return count.GetKillEnemyNum((Enum_EnemyType)Int(con.strParam1)) >= Mathf.Max(1, Int(con.strParam2));
                case Enum_ConditionType.TotalKillEnemyNum:
                    // No minimum here: an empty parameter gives 0, so the condition holds once the
                    // total is 0 or more.
                    return count.GetTotalKillEnemyNum() >= Int(con.strParam1);
                case Enum_ConditionType.RunDistance:
                    return player.attrSumStraightDis >= Int(con.strParam1);
                case Enum_ConditionType.ReviveTime:
                    return count.data.GetOtherCount(CollectData.Enum_CountType.PlayerRevive) >= Int(con.strParam1);
            }
            // Condition types not handled above never hold.
            return false;
        }

        void DoAction(ActionNodeData action)
        {
            PlayerCount count = PlayerManager.ins.playerCount;
            // Every action parses strParam1 as an item id, but only the item actions use it.
            Enum_ItemID id = (Enum_ItemID)Int(action.strParam1);
            switch (action.actionType)
            {
                case Enum_ActionType.AddItemNum:
                    count.AddItemNum(id);
                    break;
                case Enum_ActionType.SubItemNum:
                    // Clamped at 0, so removing from a count of 0 leaves 0.
                    count.data.SetItemNum(id, Mathf.Max(0, count.GetItemNum(id) - 1));
                    break;
                case Enum_ActionType.ShowObject:
                case Enum_ActionType.HideObject:
                    for (int i = 0; i < listItem.Count; i++)
                    {
                        // Destroyed entries and disabled ItemEvent components are skipped.
                        if (listItem[i] && listItem[i].enabled)
                        {
                            listItem[i].gameObject.SetActive(action.actionType == Enum_ActionType.ShowObject);
                        }
                    }
                    break;
            }
        }
    }
}
