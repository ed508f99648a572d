/*
 * Drives a settings panel. On start it copies the sound flags in SoundManager and the quality in
 * GodBLL onto indicator objects, and its click handlers flip those shared static values and the
 * indicators together. The three quality handlers work as a radio group: each shows its own
 * indicator, hides the other two and writes one Enum_Quality value. The code-redemption handler
 * checks a PlayerPrefs key, an 8-character length and ActivationSequenceData before granting a
 * fixed bundle and recording the key, so a second claim is refused.
 */
using UnityEngine;
using Umeng;
using dradevan.Item;

public class SettingUiRoot : MonoBehaviour {

	public GameObject objMusic;
	public GameObject objEffect;
	public GameObject objPhone1;
	public GameObject objPhone2;
	public GameObject objPhone3;
	public UILabel labDuiHuan;

	void Start ()
	{
		InitSetting();
	}
	
	private void InitSetting()
	{
		objMusic.SetActive(SoundManager.soundOn);
		objEffect.SetActive(SoundManager.soundEffect);
		
		// Any quality other than Low or Medium, High included, selects the third indicator. Each
		// ClickPhone handler returns early when its indicator is already active, so if that
		// indicator starts out visible the quality is left as it is.
		if(GodBLL.quality == Enum_Quality.Low){
			ClickPhone1();
		}else if(GodBLL.quality == Enum_Quality.Medium){
			ClickPhone2();
		}else{
			ClickPhone3();
		}
	}
	
	public void ClickX()
	{
		GodBLL.ins.button_cs.ClickNew_4();
	}
	public void ClickMusic()
	{
		// The flag is flipped first so the indicator shows the new value before the menu
		// background sound is requested.
		SoundManager.soundOn = !SoundManager.soundOn;
		objMusic.SetActive(SoundManager.soundOn);
        SoundManager.PlaySoundBack(Enum_SoundBack.Back_Menu);
	}
	public void ClickEffect()
	{
		SoundManager.soundEffect = !SoundManager.soundEffect;
		objEffect.SetActive(SoundManager.soundEffect);
	}
	public void ClickPhone1()
	{
		// The early return keeps a repeated tap from rewriting the quality. ClickPhone2 and
		// ClickPhone3 follow the same pattern with their own indicator and level.
		if(objPhone1.activeSelf){
			return;
		}
		objPhone1.SetActive(true);
		objPhone2.SetActive(false);
		objPhone3.SetActive(false);
		GodBLL.quality = Enum_Quality.Low;

	}
	public void ClickPhone2()
	{
		if(objPhone2.activeSelf){
			return;
		}
		objPhone2.SetActive(true);
		objPhone1.SetActive(false);
		objPhone3.SetActive(false);
		GodBLL.quality = Enum_Quality.Medium;
	}

	public void ClickPhone3()
	{
		if(objPhone3.activeSelf){
			return;
		}
		objPhone3.SetActive(true);
		objPhone1.SetActive(false);
		objPhone2.SetActive(false);
		GodBLL.quality = Enum_Quality.High;
	}

	public void ClickDuiHuanMa()
	{
		bool b = false;

		if (null == labDuiHuan) 
		{
			Debug.LogError("严重错误");
		}
		
		// The enum name is the PlayerPrefs key. Its presence alone counts as already claimed,
		// whatever value is stored.
		if(PlayerPrefs.HasKey(Enum_ActivationSequenceType.ASType_FengMianDuiHuan_Normal.ToString()))
		{
			GamePopupBLL.AddMissionFinishPopup("您已领取过该礼包",string.Empty);
			return;
		}

		string str = labDuiHuan.text;

		// Only the length is checked here. For example, a 7-character entry stops with a popup
		// before ActivationSequenceData is created.
		if(str.Length != 8)
		{
			GamePopupBLL.AddMissionFinishPopup("兑换码长度为8位\n请重新输入",string.Empty);
			return;
		}

		ActivationSequenceData ASD = new ActivationSequenceData();
		if(ASD.IsOurActivation(str,Enum_ActivationSequenceType.ASType_FengMianDuiHuan_Normal))
		{
			CountTools.UM_OtherJiangLi(Enum_ItemID.JiHuoMaLiBao,1,0,GA.BonusSource.礼包奖励);
			// The key is written and saved before the items are granted, which marks the code as
			// used so later calls stop at the HasKey check above.
			PlayerPrefs.SetString(Enum_ActivationSequenceType.ASType_FengMianDuiHuan_Normal.ToString(),"OK");
			PlayerPrefs.Save();
			b = true;
		}


		if(b){
			// Grants 5 energy items, 5 skill items, 2 HP items and 888 coins, then closes the
			// panel through ClickX.
			GodBLL.publicData.ChangeItemNum(Enum_ItemID.EnergyItem,5);
			GodBLL.publicData.ChangeItemNum(Enum_ItemID.Skill,5);
			GodBLL.publicData.ChangeItemNum(Enum_ItemID.HPItem,2);
			GodBLL.publicData.JinBi_Add(888);
			CountTools.UM_UseItem(Enum_ItemID.JiHuoMaLiBao,1,0);
			ClickX();

		}else{
			Transform tempObj = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK,"兑换码错误\n请重新输入",null,null);
			MessageBox.SetMessageBox(tempObj,MessageBox.Enum_ButtonFlash.None,"确定",string.Empty,"zjm-an-z1","zjm-an-z2",string.Empty,string.Empty);
		}
		
	}

	public void Click_GongGao()
	{
		// Asks MainMenuBLL to load the GongGao view, then closes this panel.
		MainMenuBLL.ins.LoadViewGongGao(true);
		ClickX();
	}
}
