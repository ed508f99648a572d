/*
 * Reports gameplay and payment events to the Umeng and TalkingData analytics SDKs and mirrors
 * several of them to the Java side through AndroidManager. Every method is static; stage methods
 * first turn a stage index into a level name, and the buy, pay and item-use methods also send the
 * current ConstValue.iStageIndex to Java when AndroidManager.ins and its jo object exist. The only
 * mutable field is iOrderID: TD_OnChargeRequest sets it and TD_OnChargeSuccess, called from
 * UM_Pay, reads it, so a payment confirms whichever charge request came last. UM_Pay also keeps a
 * running payment total in PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Enum_PayCodeType = SomeCode.Enum_PayCodeType;
using dradevan.Tools;
using dradevan.Item;

public class CountTools
{
    #region Const
    const string strUMengAppKey = "YOUR_UMENG_APP_KEY";

    const string strTalkingDataKey = "YOUR_TALKINGDATA_APP_ID";

    #endregion

    #region Init

    /// <summary>
    /// Uses the channel enum's name as the channel id for both SDKs, then registers a TalkingData
    /// account keyed by the device id and marks it anonymous.
    /// </summary>
    public static void UM_Init(AndroidManager.Enum_Channel enumChannel)
    {
        string channelID = enumChannel.ToString();

        Umeng.Analytics.StartWithAppKeyAndChannelId(strUMengAppKey, channelID);

        TalkingDataGA.OnStart(strTalkingDataKey, channelID);
        TDGAAccount account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        //同时设置游戏账户类型
        account.SetAccountType(AccountType.ANONYMOUS);
    }
    #endregion

    #region 关卡统计

    /// <summary>
    /// Opens a level in Umeng and a mission in TalkingData under one name; UM_StageFinish and
    /// UM_StageFail close it under the same name, derived from the same stage index.
    /// </summary>
    public static void UM_StageStart(int stageIndex)
    {
        string levelName = UM_GetLevelName(stageIndex);
        Umeng.GA.StartLevel(levelName);

        TDGAMission.OnBegin(levelName);

        AndroidManager.ins.CallJava("CountLevelStart", levelName);

        //End
        Log("UM_StageStart " + stageIndex);
    }
    public static void UM_StageFinish(int stageIndex)
    {
        string levelName = UM_GetLevelName(stageIndex);

        Umeng.GA.FinishLevel(levelName);

        TDGAMission.OnCompleted(levelName);

        AndroidManager.ins.CallJava("CountLevelFinish", levelName);

        //End
        Log("UM_StageFinish " + stageIndex);
    }
    public static void UM_StageFail(int stageIndex)
    {
        string levelName = UM_GetLevelName(stageIndex);

        Umeng.GA.FailLevel(levelName);

        TDGAMission.OnFailed(levelName, "dead");

        AndroidManager.ins.CallJava("CountLevelFail", levelName);

        //End
        Log("UM_StageFail " + stageIndex);
    }

    /// <summary>
    /// Maps two sentinel indices to fixed names and every other index to its decimal text: -1 gives
    /// "level_out", 999 gives "level_endless", and 3 gives "3".
    /// </summary>
    static string UM_GetLevelName(int stageIndex)
    {
        string levelName = string.Empty;
        if (stageIndex == -1)
        {
            levelName = "level_out";
        }
        else if (stageIndex == 999)
        {
            levelName = "level_endless";
        }
        else
        {
            levelName = stageIndex.ToString();
        }
        return levelName;
    }
    #endregion

    #region End
    /// <summary>
    /// Ends the session in both SDKs before asking Java to save; neither iOrderID nor the stored
    /// payment total is reset here.
    /// </summary>
    public static void UM_SaveData()
    {
        //Umeng
        Umeng.Analytics.onKillProcess();

        //Talkingdata
        TalkingDataGA.OnEnd();

        AndroidManager.ins.CallJava("SaveData");
    }
    #endregion


    #region 计费 和 道具 和 赏金气球
    /// <summary>
    /// Umeng receives the pay id as its numeric enum value, while Java receives the enum name, so a
    /// pay id whose value is 5 is "5" to Umeng but its name to Java. The price is widened to double
    /// only for the Umeng call.
    /// </summary>
    public static void UM_Buy(AndroidManager.Enum_PayID payID, int num, int price)
    {
        double _price = price;

        Umeng.GA.Buy(((int)payID).ToString(), num, _price);

        Log("UM_Buy " + payID + " / price " + price);

        //记录数据
        if (AndroidManager.ins != null)
        {
            if (AndroidManager.ins.jo != null)
            {
                AndroidManager.ins.jo.Call("CountBuy", payID.ToString(), num.ToString(), price.ToString(), dradevan.Tools.ConstValue.iStageIndex.ToString());
            }
        }
    }

    /// <summary>
    /// Reports a completed payment of rmb yuan: picks the Umeng pay source from the SIM type,
    /// reports the pay, confirms the latest TalkingData charge request, mirrors it to Java, adds
    /// rmb to the stored total and flags hero purchases.
    /// </summary>
    public static void UM_Pay(AndroidManager.Enum_PayID payID, int rmb, int num, int gameMoney)
    {
        Umeng.GA.PaySource enumPaySource = Umeng.GA.PaySource.移动;

        double _rmb = rmb;
        double _gameMoney = gameMoney;

        if (AndroidManager.ins != null)
        {
            // The source that reaches Umeng ends up as 移动 for CMCC and Pay360 for CTCC, CUCC and
            // None, because Pay360 is assigned last in those cases; a null AndroidManager.ins
            // keeps the 移动 default.
            switch (AndroidManager.simType)
            {
                case AndroidManager.Enum_SimType.CMCC:
                    enumPaySource = Umeng.GA.PaySource.移动;
                    break;
                case AndroidManager.Enum_SimType.CTCC:
                    enumPaySource = Umeng.GA.PaySource.电信;
                    //UM内统计 360
                    enumPaySource = Umeng.GA.PaySource.Pay360;
                    break;
                case AndroidManager.Enum_SimType.CUCC:
                    enumPaySource = Umeng.GA.PaySource.联通;
                    //UM内统计 360
                    enumPaySource = Umeng.GA.PaySource.Pay360;
                    break;
                case AndroidManager.Enum_SimType.None:
                    //UM内统计 360
                    enumPaySource = Umeng.GA.PaySource.Pay360;
                    break;
            }
        }
        Umeng.GA.Pay(_rmb, enumPaySource, ((int)payID).ToString(), num, _gameMoney);

        // Confirms the order id held in iOrderID, which comes from the most recent
        // TD_OnChargeRequest, or is 1 if none has run.
        TD_OnChargeSuccess();

        //记录数据
        if (AndroidManager.ins != null)
        {
            if (AndroidManager.ins.jo != null)
            {
                // The pay source goes to Java as its integer value, and the last argument is
                // always "0".
                AndroidManager.ins.jo.Call("CountPay", rmb.ToString(), ((int)enumPaySource).ToString(), payID.ToString(), num.ToString(), dradevan.Tools.ConstValue.iStageIndex.ToString(), "0");
            }
        }
        Log("UM_Pay " + payID + " / rmb " + _rmb);

        //存储玩家本地 充值数额 
        string key = Enum_PlayerPrefsKey.KeyTotolPayRMB.ToString();
        int rmb_old = 0;
        // A missing key starts the total at zero; for example, a stored 6 plus rmb 10 saves 16.
        // Save writes it at once instead of waiting for the application to quit.
        if (PlayerPrefs.HasKey(key))
        {
            rmb_old = PlayerPrefs.GetInt(key);
        }
        rmb_old += rmb;
        PlayerPrefs.SetInt(key, rmb_old);
        PlayerPrefs.Save();

        // Sets KeyHasBuyHero to 1 for the three listed pay ids; every other pay id leaves it
        // unchanged.
        switch (payID)
        {
            case AndroidManager.Enum_PayID.元旦礼包:
            case AndroidManager.Enum_PayID.购买角色6:
            case AndroidManager.Enum_PayID.购买角色8:
                //购买过英雄
                key = Enum_PlayerPrefsKey.KeyHasBuyHero.ToString();
                PlayerPrefs.SetInt(key, 1);
                PlayerPrefs.Save();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Both UM_UseItem overloads do the same work for the two id enums: the numeric id goes to
    /// Umeng, and the name, count, price and current stage go to Java.
    /// </summary>
    public static void UM_UseItem(AndroidManager.Enum_PayID itemID, int num, int price)
    {
        double _price = price;

        Umeng.GA.Use(((int)itemID).ToString(), num, _price);

        //记录数据
        if (AndroidManager.ins != null)
        {
            if (AndroidManager.ins.jo != null)
            {
                AndroidManager.ins.jo.Call("CountUseItem", itemID.ToString(), num.ToString(), price.ToString(), dradevan.Tools.ConstValue.iStageIndex.ToString());
            }
        }

        Log("UM_UseItem " + itemID);
    }
    public static void UM_UseItem(Enum_ItemID itemID, int num, int price)
    {
        double _price = price;

        Umeng.GA.Use(((int)itemID).ToString(), num, _price);

        //记录数据
        if (AndroidManager.ins != null)
        {
            if (AndroidManager.ins.jo != null)
            {
                AndroidManager.ins.jo.Call("CountUseItem", itemID.ToString(), num.ToString(), price.ToString(), dradevan.Tools.ConstValue.iStageIndex.ToString());
            }
        }
        Log("UM_UseItem " + itemID);
    }

    /// <summary>
    /// Coin rewards go to Umeng only, with no item id and no Java call.
    /// </summary>
    public static void UM_EarnCoin(int num, Umeng.GA.BonusSource source)
    {
        double _num = num;

        Umeng.GA.Bonus(_num, source);

        Log("UM_EarnCoin " + num);
    }

    /// <summary>
    /// 其他 方式的奖励发放
    /// </summary>
    public static void UM_OtherJiangLi(Enum_ItemID itemID, int num, int price, Umeng.GA.BonusSource source)
    {
        double _price = price;

        Umeng.GA.Bonus(((int)itemID).ToString(), num, _price, source);

        Log("UM_OtherJiangLi itemID " + itemID);
    }
    public static void UM_OtherJiangLi(AndroidManager.Enum_PayID payID, int num, int price, Umeng.GA.BonusSource source)
    {
        double _price = price;
        Umeng.GA.Bonus(((int)payID).ToString(), num, _price, source);

        Log("UM_OtherJiangLi Enum_PayID " + payID);
    }
    #endregion

    #region 游戏事件

    public enum Enum_UM_EventID
    {
        Event_XieJia,
        Event_HeroDead,
        Event_UseSkill,
    }
    /// <summary>
    /// Sends one custom event, named after the enum member, to both SDKs; the two dictionaries
    /// carry the same keys and string values, one typed for Umeng's string map and one for
    /// TalkingData's object map.
    /// </summary>
    public static void UM_Event(Enum_UM_EventID id, bool isArmor, string playerType, int playerLevel, int weaponLevel, int armorLevel, int shoeLevel)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();

        Dictionary<string, object> dic_td = new Dictionary<string, object>();

        switch (id)
        {
            // Event_HeroDead sends all eight fields, Event_XieJia and Event_UseSkill send only
            // Stage and Time, and any other id sends empty maps. These cases read GameMainBLL.ins,
            // so it must be set.
            case Enum_UM_EventID.Event_HeroDead:
                dic.Add("Stage", ConstValue.iStageIndex.ToString());
                dic.Add("Time", GameMainBLL.ins.stageTime.ToString());
                dic.Add("IsArmor", isArmor.ToString());
                dic.Add("PlayerLevel", playerLevel.ToString());
                dic.Add("WeaponLevel", weaponLevel.ToString());
                dic.Add("ArmorLevel", armorLevel.ToString());
                dic.Add("ShoeLevel", shoeLevel.ToString());
                dic.Add("PlayerType", playerType);

                dic_td.Add("Stage", ConstValue.iStageIndex.ToString());
                dic_td.Add("Time", GameMainBLL.ins.stageTime.ToString());
                dic_td.Add("IsArmor", isArmor.ToString());
                dic_td.Add("PlayerLevel", playerLevel.ToString());
                dic_td.Add("WeaponLevel", weaponLevel.ToString());
                dic_td.Add("ArmorLevel", armorLevel.ToString());
                dic_td.Add("ShoeLevel", shoeLevel.ToString());
                dic_td.Add("PlayerType", playerType);
                break;
            case Enum_UM_EventID.Event_XieJia:
            case Enum_UM_EventID.Event_UseSkill:
                dic.Add("Stage", ConstValue.iStageIndex.ToString());
                dic.Add("Time", GameMainBLL.ins.stageTime.ToString());

                dic_td.Add("Stage", ConstValue.iStageIndex.ToString());
                dic_td.Add("Time", GameMainBLL.ins.stageTime.ToString());
                break;
            default:
                break;
        }

        string eventName = id.ToString();
        Umeng.Analytics.Event(eventName, dic);

        TalkingDataGA.OnEvent(eventName, dic_td);
    }

    #endregion


    public static void Log(string info)
    {
    }

    #region TalkingData
    /// <summary>
    /// Order id of the latest charge request, shared by the two TalkingData methods below.
    /// </summary>
    static int iOrderID = 1;

    /// <summary>
    /// Takes a new order id from AndroidManager and pads it to ten digits (42 becomes
    /// "0000000042"). It looks up the yuan price by the code type's value and sends a CNY charge
    /// request whose reason joins the SIM type and the channel name with '|', after removing "MPN_"
    /// from the channel, so a channel MPN_A gives "CMCC|A".
    /// </summary>
    public static void TD_OnChargeRequest(Enum_PayCodeType type, AndroidManager.Enum_SimType simType, AndroidManager.Enum_Channel channel)
    {
        iOrderID = AndroidManager.GetOrderIDAndAdd();
        string iOrderID1 = iOrderID.ToString("0000000000");
        int priceNum = SomeCode.arrRMB[(int)type];

        string channel1 = channel.ToString();
        channel1 = channel1.Replace("MPN_", string.Empty);

        System.Text.StringBuilder reason = new System.Text.StringBuilder();
        reason.Append(simType.ToString());
        reason.Append('|');
        reason.Append(channel1);

        TDGAVirtualCurrency.OnChargeRequest(iOrderID1, type.ToString(), priceNum, "CNY", 0, reason.ToString());
    }

    /// <summary>
    /// Uses the same ten-digit format as the request so that both calls carry the same id string.
    /// </summary>
    public static void TD_OnChargeSuccess()
    {
        string iOrderID1 = iOrderID.ToString("0000000000");

        TDGAVirtualCurrency.OnChargeSuccess(iOrderID1);
    }

    #endregion
}
