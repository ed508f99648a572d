// Stand-in for the game's Android SDK and pay bridge (AndroidManager): no Java side here, so every payment answers unpaid.
using System.Collections.Generic;
using UnityEngine;
using Enum_PayCodeType = SomeCode.Enum_PayCodeType;

// Enum_PayID is the game's own enum, declared in src/dradevan/productions/Enum_PayID.cs
public partial class AndroidManager
{
    public enum Enum_Channel { }
    public enum Enum_SimType { None, CMCC, CTCC, CUCC }
    public delegate void delPayCallBack(List<object> listParam, Enum_PayResult result);

    // The Java object of the bridge; there is no Java VM here, so it stays null
    public class JavaObject
    {
        public void Call(string methodName, params object[] args) { Log("jo.Call " + methodName); }
    }

    // The bridge object always exists, as on the device
    public static AndroidManager ins = new AndroidManager();
    public static Enum_SimType simType = Enum_SimType.None;
    public JavaObject jo;
    static int iOrderID = 1;

    /// <summary>
    /// For tests only: while true, Pay answers Success. Nothing in the game sets it.
    /// </summary>
    public static bool isTestAnswerPaid = false;

    static void Log(string info)
    {
        Debug.Log("[AndroidManager] " + info);
    }

    // Returns the current order id and moves on to the next one
    public static int GetOrderIDAndAdd()
    {
        return iOrderID++;
    }

    // No pay SDK: the callback gets Fail at once (Success only when a test has set isTestAnswerPaid)
    public static void Pay(Enum_PayCodeType type, string payDes, delPayCallBack cbResult, List<object> listParam)
    {
        Enum_PayResult result = isTestAnswerPaid ? Enum_PayResult.Success : Enum_PayResult.Fail;
        Log("Pay " + type + " -> " + result);
        if (cbResult != null) cbResult(listParam, result);
    }

    public void CallJava(string methodName, params object[] args) { Log("CallJava " + methodName + " (no Java side)"); }
    public void MoreGame() { Log("MoreGame (no SDK)"); }
    public void QuitGame_SDK() { Log("QuitGame_SDK (no SDK)"); }
}
