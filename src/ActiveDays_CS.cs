/*
 * Tracks timed events from a table of start and end times and decides when to show their panels.
 * IntoDays must run first: for each row it records whether the given time falls inside the window
 * and stores a timestamp per event in PlayerPrefs. It also marks an event when the clock is set
 * back before that timestamp. ActivePush then opens at most one pending event panel per call, and
 * closing a panel calls NextPush for the next one. SetActiveData doubles a coin amount for the
 * first event type, and IsIn_51 reports whether that event is active.
 */
using System;
using System.Globalization;
using UnityEngine;

public class ActiveDays_CS
{
    #region 【活动时间】

    /// <summary>
    /// Parsed using the invariant culture's date format when the type first loads.
    /// </summary>
    public static DateTime[,] activeDayTime = new DateTime[,]
    {
        {DateTime.Parse("4/30/2015 0:0:01", CultureInfo.InvariantCulture), DateTime.Parse("5/4/2015 23:59:59", CultureInfo.InvariantCulture)}
    };

    #endregion

    #region 变量

    /// <summary>
    /// One entry per table row; both state arrays below are sized from it.
    /// </summary>
    private static int activeNum = activeDayTime.GetLength(0);

    public static Enum_ActivePushState[] enumAcitiveDays = new Enum_ActivePushState[activeNum]; //初始化几个活动
    /// <summary>
    /// Entries hold the enum's zero value, 五一劳动节_2015, until IntoDays overwrites them.
    /// </summary>
    public static Enum_ActiveTpye[] enum_ActiveType = new Enum_ActiveTpye[activeNum]; //初始化几个活动
    #endregion

    #region 【方法】

    #region 进入游戏记录 IntoDays(DateTime dt)
    public static void IntoDays(DateTime dt)
    {
        for (int i = 0; i < activeNum; i++)
        {
            Enum_ActivePushState state = Enum_ActivePushState.None;
            // Row i uses key KeyAcitve_i; a row index past the five defined names would format as
            // a plain number.
            string key = ((Enum_ActivePlayerPreKey)i).ToString();

            //活动开始关键时间
            if (DateTime.Compare(dt, activeDayTime[i, 0]) == 1 && DateTime.Compare(dt, activeDayTime[i, 1]) == -1)
            {
                // Row index maps directly to event type: row 0 is 五一劳动节_2015.
                enum_ActiveType[i] = (Enum_ActiveTpye)i;

                if (PlayerPrefs.HasKey(key))
                {
                }
                else
                {
                    // The first visit during the window stores the time; it is then compared with
                    // itself below and rewritten.
                    PlayerPrefs.SetString(key, dt.ToString());
                    PlayerPrefs.Save();
                }

                state = Enum_ActivePushState.活动推送中;
            }
            //没有推送活动或者推送活动已过期
            else
            {
                enum_ActiveType[i] = Enum_ActiveTpye.None;

                state = Enum_ActivePushState.未推送或过期;
            }

            //判断系统时间是否被修改
            if (PlayerPrefs.HasKey(key) && state == Enum_ActivePushState.活动推送中)
            {
                DateTime keyDT = DateTime.Parse(PlayerPrefs.GetString(key));

                // A time earlier than the last stored one marks the event 修改系统时间 and keeps the
                // stored value; otherwise the stored time moves forward to dt.
                if (DateTime.Compare(dt, keyDT) == -1)
                {
                    state = Enum_ActivePushState.修改系统时间;
                }
                else
                {
                    PlayerPrefs.SetString(key, dt.ToString());
                    PlayerPrefs.Save();
                }
            }

            enumAcitiveDays[i] = state;
        }
    }
    #endregion

    #region 推送【方法】

    public static void ActivePush()
    {
        for (int i = 0; i < activeNum; i++)
        {
            if (enumAcitiveDays[i] == Enum_ActivePushState.活动推送中)
            {
                // Marked before the panel opens, so the next ActivePush call skips this event; the
                // break below limits each call to one panel.
                enumAcitiveDays[i] = Enum_ActivePushState.今天已经推送;

                switch (enum_ActiveType[i])
                {
                    case Enum_ActiveTpye.五一劳动节_2015:
                        Active_0_View();
                        break;
                    case Enum_ActiveTpye.活动1_2015:
                        Active_1_View();
                        break;
                    case Enum_ActiveTpye.活动2_2015:
                        Active_2_View();
                        break;
                }

                break;
            }
        }
    }

    public static void NextPush()
    {
        ActivePush();
    }
    #endregion

    #region 推送后获取变量 SetActiveData(ref int num)
    public static void SetActiveData(ref int num)
    {
        for (int i = 0; i < enum_ActiveType.Length; i++)
        {
            // An enum's hash code is its underlying value, so 0 selects 五一劳动节_2015. Only the type
            // IntoDays left is checked here, not the push state.
            if (enum_ActiveType[i].GetHashCode() == 0)
            {
                Active_5_1(ref num);
            }
        }
    }
    #endregion

    #region 活动_5_1 【方法】 - 双倍金币

    private static void Active_5_1(ref int num)
    {
        num = num * 2;
    }
    #endregion

    #region 推送界面 【方法】

    private static void Active_0_View()
    {
        Transform trans = dradevan.Tools.ConstTools.LoadNewPrefab(Enum_ActivePrefab.Acitve_0.ToString(), Enum_PrefabType.UI, GodBLL.ins.obj_LiBao_view.transform);

        if (trans)
        {
            // Builds a "month.day - month.day" range from row 0 for the panel's time label.
            string str = activeDayTime[0, 0].Month + "." + activeDayTime[0, 0].Day + " - " + activeDayTime[0, 1].Month + "." + activeDayTime[0, 1].Day;
            trans.GetComponent<Active_5_1>().InitData(str);
        }
    }

    private static void Active_1_View()
    {
        Transform trans = dradevan.Tools.ConstTools.LoadNewPrefab(Enum_ActivePrefab.Acitve_1.ToString(), Enum_PrefabType.UI, GodBLL.ins.obj_LiBao_view.transform);
    }

    private static void Active_2_View()
    {
    }

    private static void SystemTimeError_View()
    {
    }

    public static bool IsIn_51()
    {
        for (int i = 0; i < activeNum; i++)
        {
            if (enumAcitiveDays[i] == Enum_ActivePushState.活动推送中 ||
                enumAcitiveDays[i] == Enum_ActivePushState.今天已经推送)
            {
                if (enum_ActiveType[i].ToString().Equals(ActiveDays_CS.Enum_ActiveTpye.五一劳动节_2015.ToString()))
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    #endregion

    #region 【枚举】

    #region 活动时间宏

    public enum Enum_ActivePlayerPreKey
    {
        KeyAcitve_0,
        KeyAcitve_1,
        KeyAcitve_2,
        KeyAcitve_3,
        KeyAcitve_4
    }
    #endregion

    #region 面板名称
    public enum Enum_ActivePrefab
    {
        None = -1,
        Acitve_0,
        Acitve_1,
        Acitve_2,
        Acitve_3,
        Acitve_4
    }
    #endregion

    #region 推送状态
    public enum Enum_ActivePushState
    {
        None,
        活动推送中,
        未推送或过期,
        修改系统时间,
        今天已经推送
    }
    #endregion

    #region 活动状态 【定时推送活动】
    public enum Enum_ActiveTpye
    {
        None = -1,
        五一劳动节_2015,
        活动1_2015,
        活动2_2015,
        活动3_2015,
        活动4_2015
    }
    #endregion


    #endregion
}
