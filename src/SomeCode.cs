
/*
 * Holds purchase price data: an enum of purchase kinds and two arrays indexed by its integer
 * values, with GetPrice reading the price array.
 */
using UnityEngine;

public class SomeCode : MonoBehaviour
{
    public const string strAppID = "YOUR_APP_ID";
    public const string strAppKey = "YOUR_APP_KEY";

    //购买礼包价格
    public enum Enum_PayCodeType
    {
        /// <summary>
        /// Members after 土豪大礼包 take implicit values 7 to 19, giving 20 consecutive values from 0.
        /// </summary>
        购买陀神 = 0,
        斗士满级 = 1,
        装备升级 = 2,
        装备满级 = 3,
        购买重生御守 = 4,
        道具满级 = 5,
        土豪大礼包 = 6,
        超值大礼包,
        解锁关卡,
        购买复活,
        跳过任务,    
        购买铸甲结晶,
        购买生命饭团,
        购买觉醒之剑,
        满血复活大礼包,
        购买道具,
        购买角色6,
        购买角色8,
        体验礼包,
        元旦礼包,
    }

    /// <summary>
    /// Entry i holds the price for the member whose value is i, so a new member needs an entry at
    /// the same position in both arrays.
    /// </summary>
    public static int[] arrRMB = new int[]{   //我看的价格描述来设置  
        0,  //购买陀神  
        8,  //斗士满级                  
        5,  //装备升级                   
        10,    //装备满级                  
        0,    //购买重生御守
        4,  //道具满级
        30, //土豪大礼包
        0, //超值大礼包
        2,2,2,0,0,0,8,2,10,15,
        1,   //体验礼包
        12//元旦礼包
        };

    /// <summary>
    /// Entries follow the same member order as arrRMB.
    /// </summary>
    public static string[] arr360Pay = new string[]{   //我看的价格描述来设置  
        "0",  //购买陀神  
        "YOUR_360_APP_ID_8603",  //斗士满级                  
        "YOUR_360_APP_ID_8604",  //装备升级                   
        "YOUR_360_APP_ID_8605",   //装备满级                  
        "0",    //购买重生御守
        "YOUR_360_APP_ID_8595",//道具满级
        "YOUR_360_APP_ID_8599", //土豪大礼包
        "0", //超值大礼包
        "YOUR_360_APP_ID_8596",  //解锁关卡
        "YOUR_360_APP_ID_8597","0","0","0","0","YOUR_360_APP_ID_8598","YOUR_360_APP_ID_8600","YOUR_360_APP_ID_8606","YOUR_360_APP_ID_8607",
        "YOUR_360_APP_ID_8601",   //体验礼包
        "YOUR_360_APP_ID_8602",  //元旦礼包
        };

    /// <summary>
    /// Casts the member to its int and indexes arrRMB, e.g. 土豪大礼包 is 6 and gives 30.
    /// </summary>
    public static int GetPrice(Enum_PayCodeType payCode)
    {
        return arrRMB[(int)payCode];
    }

}
