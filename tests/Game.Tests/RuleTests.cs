/*
 * Checks rules that other tests rest on: a click pressed and released within one frame is a tap
 * that attacks, a stage event fires once unless it repeats, and the seventh login reward sends the
 * calendar back to day one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using dradevan.Event;
using dradevan.Item;
using Xunit;

// Rules that the jobs rest on: input, stage events, the daily login's calendar.
public class RuleTests : StageEnv
{
    [Fact]
    public void AMouseClickWithinOneFrameIsATapThatAttacks()
    {
        StartAfterTeach();
        EnterStage(1);
        // The click waits until the hero sprints.
        Until(() => PlayerManager.ins.GetMoveState() == Enum_PlayerMoveState.sprint);
        // Press and release are both set before any frame runs, so the engine sees them in the
        // same frame.
        Input.SetMouseButton(0, true);
        Input.SetMouseButton(0, false);
        EngineLoop.RunFrames(2);
        Assert.True(PlayerManager.ins.IsAttacking());
    }

    // an event under the stage's event manager that adds one of the item when it fires
    static void AddEvent(bool isRepeat, Enum_ItemID id, params ConditionNodeData[] arrCon)
    {
        GameObject obj = new GameObject("Event");
        obj.transform.parent = EventManager.ins.transform;
        // The event has one action that adds one of the item, its id passed as a number in text.
        obj.AddComponent<EventNode>().data = new EventNodeData { isRepeat = isRepeat, listCondition = new List<ConditionNodeData>(arrCon),
            listAction = new List<ActionNodeData> { new ActionNodeData { actionType = Enum_ActionType.AddItemNum, strParam1 = ((int)id).ToString() } } };
    }

    [Fact]
    public void AnEventWithoutConditionsFiresOnceAndARepeatOneAgainOnlyWhenItsConditionsHoldAnew()
    {
        StartAfterTeach();
        EnterStage(1);
        PlayerCount count = PlayerManager.ins.playerCount;
        AddEvent(false, Enum_ItemID.HPItem);
        AddEvent(true, Enum_ItemID.Skill, new ConditionNodeData { conditionType = Enum_ConditionType.ZhongJiaState }); // heavy armor, as a run starts
        // Both events fire within these frames: the first has no conditions, the second's
        // heavy-armour condition already holds.
        EngineLoop.RunFrames(10);
        Assert.Equal(1, count.GetItemNum(Enum_ItemID.HPItem));
        Assert.Equal(1, count.GetItemNum(Enum_ItemID.Skill));

        // Armour off then on makes the condition false and then true again, so only the repeating
        // event fires a second time.
        PlayerManager.ins.armor = false;
        EngineLoop.RunFrames(2);
        PlayerManager.ins.armor = true;
        EngineLoop.RunFrames(10);
        Assert.Equal(1, count.GetItemNum(Enum_ItemID.HPItem));
        Assert.Equal(2, count.GetItemNum(Enum_ItemID.Skill));
    }

    [Fact]
    public void TheDayAfterTheSeventhRewardTheCalendarComesBackAtDayOne()
    {
        PlayerPrefs.SetString("FirstLogin", "Logined");
        // The last login is saved as yesterday, written as a short date in the current culture, so
        // this start counts as the next day after day 7.
        PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeySavedLogin.ToString(), DateTime.Now.Date.AddDays(-1).ToShortDateString());
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyLoginDays.ToString(), 7);
        StartAfterTeach();
        Step("click:Btn_Get");
        Assert.Equal(1, PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyLoginDays.ToString()));
    }
}
