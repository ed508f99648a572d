// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): each call is only logged.
using System.Collections.Generic;
using UnityEngine;

namespace Umeng
{
    public class Analytics
    {
        protected static void Log(string info)
        {
            Debug.Log("[Umeng] " + info);
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Log("Start " + appKey + " / " + channelId); }
        public static void onKillProcess() { Log("onKillProcess"); }
        public static void Event(string eventId, Dictionary<string, string> attributes) { Log("Event " + eventId + " (" + attributes.Count + " attributes)"); }
    }

    public class GA : Analytics
    {
        public enum PaySource { 移动, 联通, 电信, Pay360 }
        public enum BonusSource { 任务奖励, 成就奖励, 教学奖励, 登陆奖励, 礼包奖励, 骰子奖励 }

        public static void StartLevel(string level) { Log("StartLevel " + level); }
        public static void FinishLevel(string level) { Log("FinishLevel " + level); }
        public static void FailLevel(string level) { Log("FailLevel " + level); }
        public static void Buy(string item, int amount, double price) { Log("Buy " + item + " x" + amount + " / " + price); }
        public static void Use(string item, int amount, double price) { Log("Use " + item + " x" + amount + " / " + price); }
        public static void Pay(double cash, PaySource source, string item, int amount, double price) { Log("Pay " + cash + " " + source + " " + item + " x" + amount + " / " + price); }
        public static void Bonus(double coin, BonusSource source) { Log("Bonus " + coin + " " + source); }
        public static void Bonus(string item, int amount, double price, BonusSource source) { Log("Bonus " + item + " x" + amount + " / " + price + " " + source); }
    }
}
