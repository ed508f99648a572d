/*
 * Runs the game-over panel: closing it revives in place, opens the revive-hero selection, or quits
 * to the account UI, chosen by two ConstValue flags. The OK button buys the full-revive pack, and
 * a successful purchase grants revive items, then takes the same flag-driven path.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using dradevan.Item;
using dradevan.Tools;


public class GameFailFront : MonoBehaviour
{
    //通兑文本
    public UILabel label_zhekou;

    public GameUIRootBLL uiRoot;
    void Start()
    {

    }
    public void ClickXX()
    {
       

        // The in-place flag is checked first, so if both flags are set only the in-place revive
        // runs and the other flag stays set.
        if (ConstValue.isYuanDiFuHuo)
        {
            ConstValue.isYuanDiFuHuo = false;

            FuHuo_YuanDi();
            DestroyImmediate(this.gameObject);
        }
        else if (ConstValue.isYuanDiFuHuo_Ran)
        {
            ConstValue.isYuanDiFuHuo_Ran = false;

            FuHuoOk_RAN();
            DestroyImmediate(this.gameObject);
        }
        else
        {

            GodBLL.QuitToAccountUI();
           


            DestroyImmediate(this.gameObject);
        }
    }
 
    //复活满血
    public void ClickOK()
    {
        // The callback is registered before Pay so that the purchase result reaches CallBack.
        PayALL.OnCallBack = new PayALL.CallBack(CallBack);
      PayALL.Pay(SomeCode.Enum_PayCodeType. 满血复活大礼包);
       
    }
  
    /// <summary>
    /// 您请你的小伙伴那个
    /// </summary>
    void FuHuoOk_RAN()
    {
        Transform trans = ConstTools.NewPrefab(Enum_PrefabName.ReviveSelectHeroRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
    }
    /// <summary>
    /// 原地复活
    /// </summary>

    void FuHuo_YuanDi()
    {
        GameRootBLL.SetTimeScale(1);
        PlayerManager.ins.DoRevive();

        GameMainBLL.ins.isGameOver = false;

        // uiRoot only gates the heart redraw, which goes through GodBLL.ins.anchorLT.
        if (uiRoot != null)
        {
            GodBLL.ins.anchorLT.DrawHeart();
        }
        else
        {

            Debug.Log("uiRoot  null");
        }
    }

    void CallBack(List<object> list, Enum_PayResult result)
    {

        if (result == Enum_PayResult.ok)
        {
           
            int addheart = 8;
			// Gift data such as "x*5" splits to give 5 items; a missing or non-numeric second part
			// falls back to 8.
			string str=GodBLL.publicData.GetLiBaoData(Enum_ItemID.ManXueFuHuoLiBao, 2);
			string[]array=str.Split('*');
			if(array.Length > 1 && int.TryParse(array[1],out addheart))
			{}
			else
			{
				addheart=8;
			}
			GodBLL.publicData.ChangeItemNum(Enum_ItemID.Revive,addheart);
            CountTools.UM_UseItem(Enum_ItemID.ManXueFuHuoLiBao, 1, 0);

            if (ConstValue.isYuanDiFuHuo)
            {
                ConstValue.isYuanDiFuHuo = false;

                FuHuo_YuanDi();
            }
            else if (ConstValue.isYuanDiFuHuo_Ran)
            {
                ConstValue.isYuanDiFuHuo_Ran = false;
                
                
                FuHuoOk_RAN();
            }
            // Only a successful payment closes the panel; any other result leaves it open.
            DestroyImmediate(this.gameObject);
        }
        else
        {


        }
    }
}
