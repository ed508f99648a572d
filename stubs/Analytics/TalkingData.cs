// Stand-in for the TalkingData game analytics SDK (TalkingDataGA, TDGAAccount, TDGAMission, TDGAVirtualCurrency, AccountType): each call is only logged.
using System.Collections.Generic;
using UnityEngine;

public class TalkingDataGA
{
    internal static void Log(string info)
    {
        Debug.Log("[TalkingData] " + info);
    }

    public static void OnStart(string appId, string channelId) { Log("OnStart " + appId + " / " + channelId); }
    public static void OnEnd() { Log("OnEnd"); }
    // No device here: a fixed id for this machine
    public static string GetDeviceId() { return "local-device"; }
    public static void OnEvent(string eventId, Dictionary<string, object> parameters) { Log("OnEvent " + eventId + " (" + parameters.Count + " parameters)"); }
}

public class TDGAAccount
{
    public string strAccountId;

    public static TDGAAccount SetAccount(string accountId)
    {
        TalkingDataGA.Log("SetAccount " + accountId);
        return new TDGAAccount { strAccountId = accountId };
    }

    public void SetAccountType(AccountType type) { TalkingDataGA.Log("SetAccountType " + strAccountId + " " + type); }
}

public class TDGAMission
{
    public static void OnBegin(string missionId) { TalkingDataGA.Log("Mission OnBegin " + missionId); }
    public static void OnCompleted(string missionId) { TalkingDataGA.Log("Mission OnCompleted " + missionId); }
    public static void OnFailed(string missionId, string cause) { TalkingDataGA.Log("Mission OnFailed " + missionId + " " + cause); }
}

public class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        TalkingDataGA.Log("OnChargeRequest " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + virtualCurrencyAmount + " " + paymentType);
    }

    public static void OnChargeSuccess(string orderId) { TalkingDataGA.Log("OnChargeSuccess " + orderId); }
}

// TalkingData's account types
public enum AccountType { ANONYMOUS }
