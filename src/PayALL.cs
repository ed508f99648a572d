/*
 * Starts a payment for a code type and routes its result back to the caller. Pay stores the code
 * type and the matching AndroidManager pay id in static fields, then hands Pay_CallBack to
 * AndroidManager.Pay. When the result comes back, Pay_CallBack first records analytics through
 * UserMessage and then forwards the result to OnCallBack. Both ids sit in static fields that are
 * read at callback time, so a second Pay before the first result arrives changes how the first
 * result is reported. OnCallBack must be assigned before paying.
 */
using UnityEngine;
using System.Collections.Generic;
using Enum_PayCodeType = SomeCode.Enum_PayCodeType;
using dradevan.Tools;
using dradevan.Item;

/// <summary>
/// 支付的总入口
/// </summary>
public class PayALL
{
    /// <summary>
    /// 支付回调
    /// </summary>
    public static CallBack OnCallBack;

    public delegate void CallBack(List<object> list, Enum_PayResult result);

    /// <summary>
    /// Code type of the payment in progress, read when the result arrives; these initial values
    /// only matter if a result comes before any Pay call.
    /// </summary>
    static Enum_PayCodeType ID_SomeCode = Enum_PayCodeType.土豪大礼包;
    /// <summary>
    /// Pay id used for analytics, set together with ID_SomeCode on each Pay.
    /// </summary>
    static AndroidManager.Enum_PayID ID_androidPay = AndroidManager.Enum_PayID.土豪大礼包;

    /// <summary>
    /// If OnCallBack is null, the result is only logged as an error: no analytics are sent and the
    /// outcome reaches no handler.
    /// </summary>
    static void Pay_CallBack(List<object> list, Enum_PayResult result)
    {
        if (OnCallBack != null)
        {
            //统一写一些支付回调的成功失败的共用的信息
            UserMessage(ID_SomeCode, result);


            //通过委托，传递结果到回调当前类 执行一些特有的操作
            OnCallBack(list, result);
        }
        else
        {
            Debug.LogError(">>>>>>>>>>>>>委托没有赋值   OnCallBack");
        }
    }

    /// <summary>
    /// 启动支付
    /// </summary>
    public static void Pay(Enum_PayCodeType type)
    {
        // Stored before the switch, so even a type with no case is recorded, although nothing is
        // paid for it.
        ID_SomeCode = type;

        switch (type)
        {
            case Enum_PayCodeType.购买陀神:
                ID_androidPay = AndroidManager.Enum_PayID.购买陀神;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.斗士满级:
                ID_androidPay = AndroidManager.Enum_PayID.斗士满级;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.装备升级:
                ID_androidPay = AndroidManager.Enum_PayID.装备升级;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.装备满级:
                ID_androidPay = AndroidManager.Enum_PayID.装备满级;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.购买重生御守:
                ID_androidPay = AndroidManager.Enum_PayID.购买重生御守;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.道具满级:
                ID_androidPay = AndroidManager.Enum_PayID.道具满级;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.土豪大礼包:
                ID_androidPay = AndroidManager.Enum_PayID.土豪大礼包;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.超值大礼包:
                ID_androidPay = AndroidManager.Enum_PayID.超值大礼包;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.解锁关卡:
                ID_androidPay = AndroidManager.Enum_PayID.解锁关卡;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.购买复活:
                ID_androidPay = AndroidManager.Enum_PayID.购买复活;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.跳过任务:
                ID_androidPay = AndroidManager.Enum_PayID.跳过任务;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            // Three item purchases are billed under the shared 购买道具 code type, so that type's
            // price from SomeCode.arrRMB is charged and reported, while ID_androidPay keeps the
            // specific item for analytics.
            case Enum_PayCodeType.购买铸甲结晶:
                ID_SomeCode = Enum_PayCodeType.购买道具;
                ID_androidPay = AndroidManager.Enum_PayID.购买铸甲结晶;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.购买生命饭团:
                ID_SomeCode = Enum_PayCodeType.购买道具;
                ID_androidPay = AndroidManager.Enum_PayID.购买生命饭团;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.购买觉醒之剑:
                ID_SomeCode = Enum_PayCodeType.购买道具;
                ID_androidPay = AndroidManager.Enum_PayID.购买觉醒之剑;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.满血复活大礼包:
                ID_androidPay = AndroidManager.Enum_PayID.满血复活大礼包;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.元旦礼包:
                ID_androidPay = AndroidManager.Enum_PayID.元旦礼包;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.体验礼包:
                ID_androidPay = AndroidManager.Enum_PayID.体验礼包;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.购买角色6:
                ID_androidPay = AndroidManager.Enum_PayID.购买角色6;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            case Enum_PayCodeType.购买角色8:
                ID_androidPay = AndroidManager.Enum_PayID.购买角色8;
                AndroidManager.Pay(ID_SomeCode, string.Empty, Pay_CallBack, null);
                break;
            // Unlisted types start no payment and trigger no callback, and ID_androidPay keeps its
            // previous value.
            default:
                break;
        }
    }

    /// <summary>
    /// 发送 【付费】事件
    /// </summary>
    static void UserMessage(Enum_PayCodeType ID_SomeCode, Enum_PayResult result)
    {
        // The parameter hides the static field of the same name, while ID_androidPay is still read
        // from its static field. On success, the yuan price is looked up by the code type's value
        // and reported as one unit with no game money, which also confirms the latest TalkingData
        // charge request.
        if (result == Enum_PayResult.Success)
        {
            int rmb = SomeCode.arrRMB[(int)ID_SomeCode];
            CountTools.UM_Pay(ID_androidPay, rmb, 1, 0);

            Debug.LogWarning(ID_SomeCode + " 统计支付信息....统一写在这里 rmb = " + rmb);
            // After the pay is reported, the four gift-pack types also record one use of their
            // item at price 0; the other types add nothing.
            switch (ID_SomeCode)
            {
                case Enum_PayCodeType.购买陀神:
                    break;
                case Enum_PayCodeType.斗士满级:
                    break;
                case Enum_PayCodeType.装备升级:
                    break;
                case Enum_PayCodeType.装备满级:
                    break;
                case Enum_PayCodeType.购买重生御守:
                    break;
                case Enum_PayCodeType.道具满级:
                    break;
                case Enum_PayCodeType.土豪大礼包:
                    CountTools.UM_UseItem(Enum_ItemID.TuHaoLiBao, 1, 0);
                    break;
                case Enum_PayCodeType.超值大礼包:
                    break;
                case Enum_PayCodeType.解锁关卡:
                    break;
                case Enum_PayCodeType.购买复活:
                    break;
                case Enum_PayCodeType.跳过任务:
                    break;
                case Enum_PayCodeType.购买铸甲结晶:
                    break;
                case Enum_PayCodeType.购买生命饭团:
                    break;
                case Enum_PayCodeType.购买觉醒之剑:
                    break;
                case Enum_PayCodeType.满血复活大礼包:
                    CountTools.UM_UseItem(Enum_ItemID.ManXueFuHuoLiBao, 1, 0);
                    break;
                case Enum_PayCodeType.体验礼包:
                    CountTools.UM_UseItem(Enum_ItemID.LiBao_TiYan, 1, 0);
                    break;
                case Enum_PayCodeType.元旦礼包:
                    CountTools.UM_UseItem(Enum_ItemID.LiBao_YuanDan, 1, 0);
                    break;
                case Enum_PayCodeType.购买角色6:
                    break;
                case Enum_PayCodeType.购买角色8:
                    break;
                default:
                    break;
            }
        }
        else
        {
            // Any result other than Success is only logged and sends no analytics.
            Debug.LogError("==========购买失败==========");
        }
    }

}
