/*
 * Runs the stage result screen that appears after a level ends. Start records the finished stage,
 * decides whether a one-time tutorial prompt is owed, and reports analytics. It then starts a
 * chain of tweens and coroutines: the win or fail banner drops in, the three star slots are
 * handled one after another, and ShowTouZiView opens the lottery, shows the pending tutorial and
 * enables the buttons, or closes the screen. The mission-lane methods form their own
 * tween-callback loop that pays rewards and refills three mission slots. State passes through the
 * static ConstValue, GodBLL and PlayerPrefs, and the buttons leave through DestroyAccount.
 */
using UnityEngine;
using System.Collections;
using dradevan.Tools;
using PathologicalGames;

public class AccountRoot : MonoBehaviour
{
	/// <summary>
	/// Set by JdugeShowTeach and cleared the first time ShowTeachAccount runs, so a tutorial prompt
	/// fires at most once per screen.
	/// </summary>
	private bool isEnterTeachAccount = false;
	/// <summary>
	/// Tutorial codes picked by JdugeShowTeach: 1 at stage 1, 2 at stage 3, 9 at stage 4, 6 at
	/// stage 5, 8 at stage 6, 7 at stage 7; 0 means none.
	/// </summary>
	private int iTeachType = 0;

	/// <summary>
	/// Handed to mission lines, the lottery root and star effects so that they can call back into
	/// this screen.
	/// </summary>
	public AccountRoot acc;

	public GameObject objLT;
	public GameObject objRT;
	public bool isRuned = false;// 动画完成
	
	public GameObject objUI;
	public GameObject objGod;
	
	public GameObject obj;// 主物体，动画主要执行对象
	public UILabel label_Jinbi;
	public UILabel label_Juli;
	
	public GameObject objWin; // 通关成功
	public GameObject objFail; // 通关失败
	public GameObject objKuang1;
	public GameObject objKuang2;
	public GameObject objKuang3;
	
	public GameObject objBgWinFail;// 屏幕上移的背景
	
	public UILabel[] label_star;// 成就描述
	
	public GameObject objWinEffect;
	public UILabel labelButton;// 失败 胜利按钮文字   选   关  /  下一关
	public bool isWinView = false; // 是胜利还是失败
	
	public GameObject objStarAct;// 黄色爆炸特效 容器
	
	private bool isTeachModelAccount = false;// 是否是练习模式
	public GameObject objNextStage;// 下一关
	public GameObject objReplayStage;// 重新开始
	public GameObject objDaoju;// 背包
	public GameObject objWeapon;// 武器
	public GameObject objLevelUp;// 升级
	
	public GameObject objMiddleData;// 中间成就提示框 容器
	
	public GameObject[] objStar_bg;// x1 x2 x3 背景框
	
	public GameObject[] objMission_bg;// 三个任务框
	
	public GameObject objParent;// 存放所以的对象的容器
	/// <summary>
	/// Resting y for mission lanes 0 to 2; every slide-in and snap-out keeps a lane at its own
	/// height.
	/// </summary>
	private float[] posMission_y = new float[3]{370f,280f,190f};// 任务区的高度位置 
	public GameObject objPingXing2;
	
	public GameObject[] objPingXingLan;// 失败的时候星星不足的时候显示
	private float[] pingxinglan_y = new float[3]{360f,280f,200f};
	
	/// <summary>
	/// 1-based lane being processed; the lane index is indexMission-1 unless indexMissionClick
	/// overrides it.
	/// </summary>
	public int indexMission;// 解锁的任务层数
	/// <summary>
	/// MoveMissionNext sends its first two calls to UiActionMissionStart; the third resets
	/// indexMission to 1 and schedules the lane pass.
	/// </summary>
	private int indexMissionAction = 0;// 任务动画执行计数器
	private MissionCondition[] conTemp;// 用于临时记录三个任务当前的信息
	private AccountMissionLine[] missionLine;// 用于 脚本 调用 AccountMissionLine 中的方法
	private int actionIndex = 0;
	
	private string strKey_1;
	private string strKey_2;
	private string strKey_3;
	private string strKey_6;
	private string strKey_4;// 关卡 4 -- 新组队提示

	public GameObject tanhao_1;
	public GameObject tanhao_2;
	public GameObject tanhao_3;
	
	/// <summary>
	/// -1 means no click; only values 1 to 3 replace indexMission when MoveEndMission and
	/// MissionCompoleteNext pick a lane.
	/// </summary>
	public int indexMissionClick = -1;// 当玩家点击颜色的任务条是记住 点击那条
	public bool isCanJump;// 是否可跳过当前任务的明亮动画

	/// <summary>
	/// Back panel spawned in Awake and owned by this screen; DestroyImmediate in DestroyAccount or
	/// Destroy in OnDestroy removes it.
	/// </summary>
	private Transform transBack;
	
	private void Awake()
	{
		GodBLL.gameState = Enum_GameState.Account;
		// Spawned from the UI pool and pinned at (200,200); a null return just skips the
		// placement.
		transBack = ConstTools.NewPrefab(Enum_PrefabName.AccountBackRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
		if(transBack != null){
			transBack.transform.localPosition = new Vector3(200f,200f,0f);
		}
		
		// Only the right-hand anchor is loaded, set to show the coin count.
		GodBLL.ins.LoadTop_LR(null,AnchorLT2.Enum_LT_TYPE.None,objRT.transform,AnchorRT2.Enum_RT_TYPE.JinBi);
	}
	private void OnDestroy(){
		// After DestroyAccount has already removed the panel, Unity's overloaded null check
		// reports it as null, so it is not destroyed twice.
		if(transBack != null){
			Destroy(transBack.gameObject);
		}
	}
	
	private void Start()
	{	
		isCanJump = false;
		
		// The result animations wait on WaitForSeconds, which runs on scaled time, so a scale left
		// at 0 by the level would stall every step.
		GameRootBLL.SetTimeScale(1f);
		
		ConstValue.jumpMissionIndex = 0;
		
		SoundManager.ins.ClearBackClip();
		
		tanhao_1.SetActive(false);
		tanhao_2.SetActive(false);
		tanhao_3.SetActive(false);
		
		// Must come before JdugeShowTeach, which reads iStageFinished.
		ConstValue.iStageFinished = ConstValue.iStageIndex;
		
		JdugeShowTeach();
		
		// Calling .gameObject on a failed GameObject.Find result throws, so both pool roots must
		// exist in the scene.
		objGod = GameObject.Find(Enum_PoolName.God.ToString()).gameObject;
		objUI = GameObject.Find(Enum_PoolName.UI.ToString()).gameObject;

		TimeCounter.Clear();
		
		ConstValue.isScreenTouch = true;
		ConstValue.isInStage = false;

		// Buttons stay hidden and unclickable until ShowButtonDelay or MoveEndMission2 turns them
		// on.
		SetButton(false);
		SetBoxclider(false);
		
		isRuned = false;
		
		for(int i=0; i<objPingXingLan.Length; i++){
			objPingXingLan[i].SetActive(false);
		}
		objPingXing2.SetActive(false);
		
		objNextStage.transform.localPosition = new Vector3(160,23,0);
		
		// Practice mode hides the mission area and all shortcut buttons, and analytics record it
		// as stage 0.
		if(ConstValue.isTeachModel){
			isTeachModelAccount = ConstValue.isTeachModel;
			for(int i=0; i<objPingXingLan.Length; i++){
				objPingXingLan[i].SetActive(false);
			}
			
			objParent.SetActive(false);
			objDaoju.SetActive(false);
			objWeapon.SetActive(false);
			objLevelUp.SetActive(false);
			
			CountTools.UM_StageFinish(0);
			CountTools.UM_StageStart(-1);//-1  // 从主菜单 进入 练习关进行的统计
			
			// A practice win clears the global practice flag and resets the story index to 0, so
			// the next run is normal play.
			if(ConstValue.isWinOrFail){
				ConstValue.isTeachModel = false;
				if(objReplayStage != null){
					objReplayStage.SetActive(false);
				}
				PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyStoryIndex.ToString(),0);
				PlayerPrefs.Save();
				labelButton.text = "选   关";
			}else{
				objNextStage.SetActive(false);
			}
			
		}else{
			// Normal play saves achievement data 0.5 s later and reports the stage as finished or
			// failed.
			StartCoroutine(SaveChengJiuData());
			
			if(ConstValue.isWinOrFail){
				CountTools.UM_StageFinish(ConstValue.iStageFinished);
			}else{
				CountTools.UM_StageFail(ConstValue.iStageFinished);
			}
			CountTools.UM_StageStart(-1);//-1  // 从主菜单 进入 练习关进行的统计
		}
		
		isWinView = ConstValue.isWinOrFail;
		
		// Starts the animation chain; the rest runs through tween callbacks and coroutines.
		UiAction_WinOrFail(ConstValue.isWinOrFail);
	}
	
	// 关卡1的是武将解锁，关卡3的是第一次装备武器
	// 检验是否 显示玩家操作说明
	private void JdugeShowTeach()
	{
		// The first matching stage branch decides the tutorial; a missing PlayerPrefs key means
		// that prompt was never shown.
		isEnterTeachAccount = false;
		iTeachType = 0;
		if(ConstValue.iStageFinished == 1){
			strKey_1 = Enum_PlayerPrefsKey.KeyAccountFirst.ToString();
			int lv = GodBLL.roleData[(int)GodBLL.roleType].level;
			
			bool b_1 = PlayerPrefs.HasKey(strKey_1);
			
			if(!b_1 && lv == 1){
				isEnterTeachAccount = true;
				iTeachType = 1;
			}
			
		}else if(ConstValue.iStageFinished == 3){
			strKey_2 = Enum_PlayerPrefsKey.KeyAccountFirst_2.ToString();
			int lv_hero = GodBLL.roleData[(int)GodBLL.roleType].level;
			int lv_weapon = GodBLL.roleData[(int)GodBLL.roleType].levelWeapon;
			int lv_camail = GodBLL.roleData[(int)GodBLL.roleType].levelCamail;
			
			bool b_1 = PlayerPrefs.HasKey(strKey_2);
			
			// A hero still at level 1 writes the stage-3 key right away, so the weapon tutorial is
			// skipped for good; it only queues when hero level is above 1 and weapon and armor are
			// both 1.
			if(lv_hero == 1){
				PlayerPrefs.SetString(strKey_2,Enum_TeachGroup.UpgradeWeapon.ToString());
				PlayerPrefs.Save();
			}else if(!b_1 && lv_weapon == 1 && lv_camail == 1 && lv_hero != 1){
				isEnterTeachAccount = true;
				iTeachType = 2;
			}

		}else if(ConstValue.iStageFinished == 4){
			strKey_4 = Enum_PlayerPrefsKey.KeyStage4_NoticeNewRole.ToString();
			
			bool b_4 = PlayerPrefs.HasKey(strKey_4);
			
			if(!b_4){
				isEnterTeachAccount = true;
				iTeachType = 9;
			}
		}else if(ConstValue.iStageFinished == 5){// 关卡5 曹专 解锁
			strKey_3 = Enum_PlayerPrefsKey.KeyAccountFirst_3.ToString();
			
			bool b_1 = PlayerPrefs.HasKey(strKey_3);

			bool isUnLock = GodBLL.ins.IsUnlockRole(RoleData.RoleType.GuangHuiShen);

			// Queues the stage-5 prompt only while GuangHuiShen is still locked.
			if(!b_1 && !isUnLock){
				isEnterTeachAccount = true;
				iTeachType = 6;
			}
			
		}else if(ConstValue.iStageFinished == 6){
			strKey_6 = Enum_PlayerPrefsKey.KeyAccountFirst_6.ToString();
			int lv_hero = GodBLL.roleData[(int)GodBLL.roleType].level;
			int lv_camail = GodBLL.roleData[(int)GodBLL.roleType].levelCamail;
			
			bool b_1 = PlayerPrefs.HasKey(strKey_6);
			
			// Same rule as stage 3: a level-1 hero marks the armor tutorial as done, otherwise it
			// queues when armor is level 1.
			if(lv_hero == 1){
				PlayerPrefs.SetString(strKey_6,Enum_TeachGroup.UpgradeWeapon.ToString());
				PlayerPrefs.Save();
			}else if(!b_1 && lv_camail == 1 && lv_hero != 1){
				isEnterTeachAccount = true;
				iTeachType = 8;
			}
		}else if(ConstValue.iStageIndex == 7){
			string KeyEndless = Enum_PlayerPrefsKey.KeyEndlessState.ToString();
			int state = 0;
			if(PlayerPrefs.HasKey(KeyEndless)){
				state = PlayerPrefs.GetInt(KeyEndless);
			}
			if(state == 0){
				isEnterTeachAccount = true;
				iTeachType = 7;
				state = 1;
				PlayerPrefs.SetInt(KeyEndless,state);
				PlayerPrefs.Save();
			}
		}
	}
	public bool IsCanNotTurnMission(){
		// True while a tutorial is queued but not yet shown.
		if(isEnterTeachAccount && iTeachType != 0){
			return true;
		}
		return false;
	}
	
	private void SetButton(bool b)
	{
		// Practice layout: one centered button at (0,300), "下一关" on a win with its sprites reset
		// and its collider forced on, or replay on a loss; b does not affect these two.
		if(isTeachModelAccount){
			objNextStage.transform.localPosition = new Vector3(0,300,0);
			if(ConstValue.isWinOrFail){
				labelButton.text = "下一关";
				objNextStage.SetActive(true);
				// Needs a child named "Background" carrying UISprite, ButtonController and
				// BoxCollider.
				Transform trans = objNextStage.transform.FindChild("Background");
				trans.GetComponent<UISprite>().spriteName = "slsb-an-z1";
				trans.GetComponent<ButtonController>().currSpriteName = "slsb-an-z1";
				trans.GetComponent<ButtonController>().nextSpriteName = "slsb-an-z2";
				trans.GetComponent<BoxCollider>().enabled = true;
				
				objReplayStage.SetActive(false);
			}else{
				objNextStage.SetActive(false);
				objReplayStage.SetActive(true);
			}
		}else{
			// Normal layout puts next and replay side by side; both follow b, and the label reads
			// "下一关" on a win and "选   关" on a loss.
			objNextStage.transform.localPosition = new Vector3(160,23,0);
			if(ConstValue.isWinOrFail){
				labelButton.text = "下一关";
			}else{
				labelButton.text = "选   关";
			}
			objNextStage.SetActive(b);
			objReplayStage.SetActive(b);
			
			ShowTanHao();
		}
		
		// The three shortcut buttons always follow b in both layouts.
		objDaoju.SetActive(b);
		objWeapon.SetActive(b);
		objLevelUp.SetActive(b);
	}
	
	private void SetBoxclider(bool b){
		// Each of the five buttons must have a "Background" child with a BoxCollider, or this
		// throws.
		objNextStage.transform.FindChild("Background").GetComponent<BoxCollider>().enabled = b;
		objReplayStage.transform.FindChild("Background").GetComponent<BoxCollider>().enabled = b;
		
		objDaoju.transform.FindChild("Background").GetComponent<BoxCollider>().enabled = b;
		objWeapon.transform.FindChild("Background").GetComponent<BoxCollider>().enabled = b;
		objLevelUp.transform.FindChild("Background").GetComponent<BoxCollider>().enabled = b;
	}
	
	private void OnEnable()
	{
		GodBLL.ins.anchorRT.DrawJinBi();
		ShowTanHao();
	}
	
	private void ShowTanHao(){
	}
	
	/// <summary>
	/// 开始整个界面动画
	/// </summary>
	public void RunAnimation()
	{
		// ShowTeachAccount returns false only after a stage-5 win opens the story, and then this
		// screen is destroyed instead of enabling buttons.
		GodBLL.ins.anchorRT.DrawJinBi();
		if(ShowTeachAccount()){
			StartCoroutine("ShowButtonDelay");
		}else{
			DestroyAccount();
		}
	}
	
	// 包含了 全部成就 技能升级 解锁  第一刀升级 大招升级的完成 
	IEnumerator SaveChengJiuData(){
		// Saving waits 0.5 s after Start.
		yield return new WaitForSeconds(0.5f);
		GodBLL.missionData.SaveChengJiuData();
	}
	
	// 关卡任务数据初始化
	private void InitMissionPos()
	{
		// 成就初始化
		GodBLL.missionData.CheckMission();
		// Replaces the inspector array with three freshly built lanes.
		objMission_bg = new GameObject[3];
		
		string name = "accountMissionLine";
		GameObject objTemp = (GameObject)Resources.Load("Prefabs/UI/"+name);
		
		conTemp = new MissionCondition[objMission_bg.Length];
		missionLine = new AccountMissionLine[objMission_bg.Length];
		
		for(int i=0; i<objMission_bg.Length; i++){
			int id = i+1;
			GameObject obj = (GameObject)Instantiate(objTemp, new Vector3(0, 0, 0), Quaternion.identity);
			obj.transform.parent = objParent.transform;
			obj.transform.name = name+id;
			// Lanes start three screen widths to the right and are slid in later.
			obj.transform.localPosition = new Vector3(Screen.width*3,posMission_y[i],0);
			obj.transform.localScale = new Vector3(1,1,1);
			
			AccountMissionLine accMissionLine = obj.transform.GetComponent<AccountMissionLine>();
			accMissionLine.id = id;
			accMissionLine.accRoot = acc;
			accMissionLine.con = GodBLL.missionData.arrCurrentMissionData[i];
			objMission_bg[i] = obj;
			missionLine[i] = accMissionLine;
			conTemp[i] = accMissionLine.con;
			
			// 判断是否 当前 成就完成
			if(GodBLL.missionData.index_mission_order[i]>= GodBLL.missionData.index_mission_num_max[i]){
				
				missionLine[i].isOveredMission = true;
				accMissionLine.objBorder3.SetActive(false);// 从左滑动进来的那一刻起再进行 显示
			}else{
				missionLine[i].isOveredMission = false;
				
				if(conTemp[i].attrFinish){
					missionLine[i].label_key.text = "完成";
					missionLine[i].objBorder3.SetActive(true);
				}else{
					accMissionLine.objBorder3.SetActive(false);// 从左滑动进来的那一刻起再进行 显示
				}
			}
			
		}
		
		objParent.SetActive(true);
	}
	
	private void JudgeMissionCompelte()
	{
		// Needs index_mission_over_bool to be no longer than conTemp; actionIndex ends up at the
		// last lane that was marked.
		for(int i=0; i<GodBLL.missionData.index_mission_over_bool.Length;i++){
			if(GodBLL.missionData.index_mission_over_bool[i]){
				if(conTemp != null && conTemp[i].attrFinish){
					if(missionLine != null && missionLine[i] != null){
						actionIndex = i;
						missionLine[i].label_key.text = "完成";
						missionLine[i].objBorder3.SetActive(true);
						GodBLL.missionData.index_mission_over_bool[i] = false;
					}
				}
			}
		}
	}
	
	// 领取钱币
	public void ClickMission(int id, MissionCondition con)
	{
		// id is 1-based (1 to 3); the coin reward is added before the toast and the lane tween.
		GodBLL.publicData.JinBi_Add(con.iAwardMoney);
		GodBLL.ins.anchorRT.DrawJinBi();
		
		//任务完成
		ClickShowViewDelay(con);
		
		// The tween ends in MoveEndMission, which swaps in the next mission.
		iTween_Move.Method_EndCall(new Vector3(0,posMission_y[id-1],0), objMission_bg[id-1].gameObject, gameObject, "MoveEndMission");
		
	}
	
	private void ClickShowViewDelay(MissionCondition con){
		string name = "ShowViewRootDelay";
		string path = ConstTools.GetPrefabPath(name,Enum_PrefabType.UI);
		GameObject obj = (GameObject)Resources.Load(path);
		
		// If the prefab is missing, no toast appears and jumpMissionIndex stays where it is.
		if(obj){
			Transform trans = PoolManager.Pools[Enum_PoolName.UI.ToString()].Spawn(obj.transform);
			trans.transform.name = name+"_"+ConstValue.jumpMissionIndex;
			trans.localPosition = new Vector3(10,-10,-1);
			
			ShowViewBLLDelay viewBLL = trans.transform.GetComponent<ShowViewBLLDelay>();
			viewBLL.ShowView_Close("奖励金币 +"+con.iAwardMoney,1.5f,ConstValue.jumpMissionIndex);
			// Claims the current toast slot, then asks ConstValue for the next slot index.
			ConstValue.jumpMissionOrder[ConstValue.jumpMissionIndex] = true;
			ConstValue.jumpMissionIndex = ConstValue.GetJumpMissionIndex();
		}
	}
	
	// 明亮 --- 滑动结束
	private void MoveEndMission()
	{
		// index 任务层列 id 任务创建号
		
		int id = indexMission-1;
		// A lane clicked by the player (1 to 3) takes priority over the sequential counter.
		if(indexMissionClick >0 && indexMissionClick <4){
			id = indexMissionClick-1;
		}
		int order = GodBLL.missionData.index_mission_order[id];
		
		//当前任务完成，更新任务
		objMission_bg[id].transform.localPosition = new Vector3(Screen.width*2,posMission_y[id],0);
		
		//判断能否继续创建新任务

		MissionCondition con1 =GodBLL.missionData.GetNewMission(id,order+1);
		if(con1 !=null){
			//创建新任务
			GodBLL.missionData.SetNewMission(con1,id);
			AccountMissionLine missionLine = objMission_bg[id].GetComponent<AccountMissionLine>();
			
			missionLine.isOveredMission = false;
			missionLine.con = con1;
			missionLine.SetLebel(true);
			missionLine.label_key.text = "立即完成";
			missionLine.objBorder3.SetActive(false);
			
			// Ends in MissionCompoleteNext, which checks whether the new mission is already
			// complete.
			iTween_Move.Method_EndCall(new Vector3(0,posMission_y[id],0), objMission_bg[id].gameObject, gameObject, "MissionCompoleteNext");
			
		}else{
			AccountMissionLine missionLine = objMission_bg[id].GetComponent<AccountMissionLine>();
			
			missionLine.isOveredMission = true;
			missionLine.SetLebel(false);
			missionLine.objBorder3.SetActive(false);
			
			// The last mission in the lane ends the pass through MoveEndMission2, which enables
			// the buttons.
			iTween_Move.Method_EndCall(new Vector3(0,posMission_y[id],0), objMission_bg[id].gameObject, gameObject, "MoveEndMission2");
		}
		
	}
	// 明亮动画整个完成
	private void MoveEndMission2(){
		
		// End of the mission pass: buttons become visible and clickable.
		isCanJump = true;
		
		SetButton(true);
		SetBoxclider(true);
	}
	// 计算下一个任务
	private void MissionCompoleteNext(){
		
		int id = indexMission-1;
		if(indexMissionClick >0 && indexMissionClick <4){
			id = indexMissionClick-1;
		}
		
		//已完成所有的任务,开始滑动
		if(GodBLL.missionData.index_mission_order[id] >= GodBLL.missionData.index_mission_num_max[id]){
			ShowTouZiView(); // 通关成功
			return;
		}
		
		// 再次查看是否是当前任务完成了
		if(GodBLL.missionData.index_mission_over_bool[id]){
			
			// A pending completion pays out through ClickMission, whose tween leads back into
			// MoveEndMission and then here again, so completed missions chain on the same lane.
			GodBLL.missionData.index_mission_over_bool[id] = false;
			CountTools.UM_EarnCoin(conTemp[id].iAwardMoney,Umeng.GA.BonusSource.任务奖励);
			
			ClickMission(indexMission, conTemp[id]);
			return;
		}

		// 查看下一个任务
		indexMission++;
		if(indexMission <= GodBLL.missionData.index_mission_over_bool.Length){
			MissionCompoleteNext();
		}else{
			ShowTouZiView(); // 通关成功
		}
	}
		
	// 提示任务完成 开始执行明亮动画
	private void MoveMissionNext(){
		// 一个一个动画执行滑动
		if(indexMissionAction<2){
			indexMissionAction++;
			UiActionMissionStart();
		}else{
			indexMission = 1;
			StartCoroutine(MissionActionDelay());
		}
	}
	
	IEnumerator MissionActionDelay()
	{
		yield return new WaitForSeconds(1f);
		MissionCompoleteNext();
	}
	
	private void UiActionMissionStart()
	{
		if(isTeachModelAccount){
			StartCoroutine(ShowButtonDelay());
			return;
		}

		ShowTouZiView();
	}
	
	//--------------------------------------下面为 结算界面的动态游戏动画----------------------------------
	
	private void UiAction_WinOrFail(bool b){
		if(b){
			//通关获胜
			objWin.SetActive(true);
			objFail.SetActive(false);
		}else{
			objWin.SetActive(false);
			objFail.SetActive(true);
		}

		// The banner starts two screen heights above and drops to y=182, then UiAction_Next_first
		// starts the stars.
		objBgWinFail.transform.localPosition = new Vector3(0, Screen.height*2, 0);
		iTween_Move.Method_EndCall(new Vector3(0,182,0), objBgWinFail, gameObject, "UiAction_Next_first");
	}
	
	private void SaveStageData(){
		
		// The cleared stage is stored as the story index before the stage index moves on.
		PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyStoryIndex.ToString(),ConstValue.iStageIndex);
		PlayerPrefs.Save();
		
		ConstValue.iStageFinished = ConstValue.iStageIndex;
		ConstValue.iStageIndex ++;
		// The index is capped at 19: clearing stage 19 tries 20 and is held at 19, and
		// iStageIndexMax only grows.
		if(ConstValue.iStageIndex >= 19){ConstValue.iStageIndex = 19;}
		
		if(ConstValue.iStageIndex > ConstValue.iStageIndexMax){
			ConstValue.iStageIndexMax = ConstValue.iStageIndex;
		}
		
		PlayerPrefs.SetInt("keyStage",ConstValue.iStageIndex);
		PlayerPrefs.SetInt("keyStageMax",ConstValue.iStageIndexMax);
		PlayerPrefs.Save();
	}
	
	private int iStarNumLess;
	private int iStarIndexAct;
	private void UiAction_Stars(){
		
		objPingXing2.SetActive(true);
		
		if(ConstValue.isWinOrFail){
				if(isTeachModelAccount){
					// Practice wins always count as three stars and save no progress.
					ConstValue.iStarNum = 3;
				}else{
					//是否争取 完成基本任务
					ConstValue.iStarNum = GodBLL.missionData.GetStarNum(true);
					SaveStageData();
				}
				
				
				LabelStarsText();
				
				// Always three slots; GetStar(1) starts them, and CheckStarLess counts down to
				// start the next one.
				iStarNumLess = 3;
				if(iStarNumLess == 0){
					indexMissionAction = 0;
					UiActionMissionStart();
				}else{
					iStarIndexAct = 1;
					GetStar(iStarIndexAct);
				}
			
			SoundManager.PlayerSoundEffect(Enum_SoundEffect.Account_WinBack);
		}else{
			//通关失败
			iStarIndexAct = 0;
			// A loss hides the frames and the win effect, shows all blue placeholders outside
			// practice, and goes straight to the mission step.
			objKuang1.SetActive(false);
			objKuang2.SetActive(false);
			objKuang3.SetActive(false);
			objWinEffect.SetActive(false);
			labelButton.text = "选   关";
			
			SoundManager.PlayerSoundEffect(Enum_SoundEffect.Account_StageLost);
			
			if(!isTeachModelAccount){
				for(int i=0; i<objPingXingLan.Length; i++){
					objPingXingLan[i].SetActive(true);
				}
				LabelStarsText();
			}
			
			indexMissionAction = 0;
			UiActionMissionStart();
		}
	}
	
	private void LabelStarsText(){
		MissionCondition[] arr = GodBLL.missionData.arrStageStarCondition;
		if(arr != null){
			// label_star needs at least as many entries as arr; null conditions leave their label
			// unchanged.
			for(int i=0; i<arr.Length; i++){
				if(arr[i] != null){
					label_star[i].text = arr[i].description +"  "+ GodBLL.missionData.GetStageStarState(arr[i],true);
				}
				
			}
		}
	}
	
	// 通关成功 需要进行 投资扭蛋
	private void ShowTouZiView()
	{
		// 是否是通关成功
		if(!isWinView){
			// On a loss the lottery count is reset to 0, any pending tutorial is shown, and the
			// buttons are enabled.
			ChouJiangBLL.iChouJiangTime = 0;
			ShowTeachAccount();
			MoveEndMission2();
			return;
		}
		
		// A win with lottery draws left spawns the lottery; the buttons are not enabled on this
		// path.
		if(ChouJiangBLL.iChouJiangTime > 0){
			StartCoroutine("InitTouzi");
		}else if(ShowTeachAccount()){
			MoveEndMission2();
		}else{
			DestroyAccount();
		}
	}
	
	IEnumerator InitTouzi(){
		yield return new WaitForSeconds(0.5f);
		Transform trans = ConstTools.NewPrefab(Enum_PrefabName.ChouJiangRoot.ToString(),Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
		// The lottery root gets this screen through acc.
		trans.GetComponent<ChouJiangBLL>().acc = acc;
	}
	
	private void UiAction_Next_first()
	{
		//显示星星.....
		StartCoroutine("ShowStarsDelay");
	}
	
	/// <summary>
	/// Returns false only when a stage-5 win opens the story screen; every other case, including no
	/// tutorial, returns true.
	/// </summary>
	private bool ShowTeachAccount(){
		if(isEnterTeachAccount){
			isEnterTeachAccount = false;
			
			switch(iTeachType)
			{
				// 解锁武将关卡
				case 1:
				TeachBLL.ShowTeach(Enum_TeachGroup.UpgradeHero);
				PlayerPrefs.SetString(strKey_1,Enum_TeachGroup.UpgradeHero.ToString());
				PlayerPrefs.Save();
				break;
				
				// 装备武器
				case 2:
				TeachBLL.ShowTeach(Enum_TeachGroup.UpgradeWeapon);
				PlayerPrefs.SetString(strKey_2,Enum_TeachGroup.UpgradeWeapon.ToString());
				PlayerPrefs.Save();
				// If the first star of stage 3 is not set, the weapon flag is saved and the stage
				// index is put back to 3, both in memory and in PlayerPrefs.
				if(!ConstValue.arrStageStar[2,0]){
					PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyStage3_WithWeapon.ToString(),1);
					PlayerPrefs.Save();
					
					ConstValue.iStageIndex = 3;
					PlayerPrefs.SetInt("keyStage",3);
					PlayerPrefs.Save();
				}
				break;
				// 曹专解锁关卡
				case 6:
				// Only a win plays the stage-5 story, with the story index set to 5.
				if(isWinView){ // 通关胜利
					PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyStoryIndex.ToString(),5);
					PlayerPrefs.Save();
					Transform trans = ConstTools.NewPrefab("StoryRoot",Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
					return false;
				}else{
					Debug.Log("失败了---第6关 不弹出指引");
				}
				
				break;
				
				// 无尽关 解锁提示
				case 7:
				Transform trans1 = ConstTools.NewPrefab(Enum_PrefabName.EndlessMessageBox.ToString(),Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
				break;
				// 第一件装备升级
				case 8:
				TeachBLL.ShowTeach(Enum_TeachGroup.UpgradeArmor);
				PlayerPrefs.SetString(strKey_6,Enum_TeachGroup.UpgradeArmor.ToString());
				PlayerPrefs.Save();
				break;
				// 组队提示 --- 解锁下一位武将 --- 关卡4
				case 9:
				TeachBLL.ShowTeach(Enum_TeachGroup.NoticeNewRole);
				PlayerPrefs.SetString(strKey_4,Enum_TeachGroup.NoticeNewRole.ToString());
				PlayerPrefs.Save();
				break;
			}
		}
		return true;
	}
	
	IEnumerator ShowButtonDelay(){
		yield return new WaitForSeconds(0.5f);
		// In practice SetButton still shows the next or replay button, while the shortcut buttons
		// stay hidden.
		if(isTeachModelAccount){
			SetButton(false);
		}else{
			SetButton(true);
		}
		
		isCanJump = true;
		SetBoxclider(true);
		StopCoroutine("ShowButtonDelay");
	}
	
	
	IEnumerator ShowStarsDelay(){
		yield return new WaitForSeconds(0.5f);
		
		UiAction_Stars();
	}
	
	private void GetStar(int num){
		// num is the 1-based star slot; anything outside 1 to 3 is ignored.
		if(num< 1 || num >3){
			return;
		}
		int index = num-1;
		// An earned star, or any slot in practice, plays the effect once and clears its earned
		// flag; other slots go to MoveStar.
		if(ConstValue.arrTempStageStar[index] || isTeachModelAccount){
			ConstValue.arrTempStageStar[index] = false;
			
			string name = "UI_x"+num;
			GameObject obj = (GameObject)Resources.Load("Prefabs/Effect/"+name);
			obj = (GameObject)Instantiate(obj, new Vector3(0, 0, 0), Quaternion.identity);
			obj.transform.parent = objStarAct.transform;
			obj.transform.name = name;
			obj.transform.localScale = new Vector3(1,1,1);
			obj.transform.localPosition = new Vector3(0,125,10);
			
			// The effect prefab "UI_x" plus num must have a child named by that same digit that
			// carries EffectAnim1.
			EffectAnim1 eff = (EffectAnim1)obj.transform.FindChild(""+num).GetComponent<EffectAnim1>();
			
			eff.obj = objStar_bg[index];
			eff.acc = acc;
		}else{
			MoveStar(index);
		}
	}
	
	//--------------
	// 0 1 2 代表 x1 x2 x3 // 0-2
	// 红色爆炸掉落的黄色星星
	public void MoveStar(int index)
	{
		// index is 0-based: 0, 1 and 2 stand for x1, x2 and x3.
		if(index <0 || index > 2){
			return;
		}
		
		//不显示失败界面上的爆炸星星
		if(isTeachModelAccount){
			CheckStarLess();
		}else{
			// The blue placeholder slides in from two screen widths right, and its tween calls
			// CheckStarLess.
			objPingXingLan[index].transform.localPosition = new Vector3(Screen.width*2,pingxinglan_y[index],0);
			objPingXingLan[index].SetActive(true);
			iTween_Move.Method_EndCall(new Vector3(0,pingxinglan_y[index],0), objPingXingLan[index], gameObject, "CheckStarLess");
		}
		
		
	}
	
	private void CheckStarLess()
	{
		// Example: 3 becomes 2 and then GetStar(2) runs, 2 becomes 1 and then GetStar(3) runs, and
		// 1 becomes 0 so the mission step starts.
		iStarNumLess -- ;
		if(iStarNumLess <= 0){
			iStarNumLess = 0;
			indexMissionAction = 0;
			UiActionMissionStart();
			return;
		}else{
			iStarIndexAct++;
			GetStar(iStarIndexAct);
		}
	}

// ---------------------  以下是 三个按钮 事件控制 -------------------------------
	// 升级
	public void ClickButton1()
	{
		// 跳转到  武将升级 --- 装备的
		if(Footprint_CS.isOpenFoot){
			Footprint_CS.Clear();
		}
		
		// Marks the jump as coming from the result screen before the main menu opens on the
		// attribute page.
		ConstValue.isAccountBack = true;
		GodBLL.viewButtom = Enum_viewButtom.ShuXing;
		GodBLL.ins.OtherViewReturnMianMenu();
		
		if(TeachBLL.ins != null){
			TeachBLL.ins.StartCoroutine(TeachBLL.NextStep_NextUpdate());
		}
	}
	
	// 下一关
	public void ClickButton2()
	{
		
		// Spawns the loading screen in the God pool; the screen closes only if that spawn returns
		// something.
		Transform trans = dradevan.Tools.ConstTools.NewPrefab(Enum_PrefabName.BigLoadingRoot.ToString(),Enum_PrefabType.UI,Enum_PoolName.God.ToString());
		
		if(isWinView){
			// Example: clearing stage 5 saves index 6 in SaveStageData, and this lowers it back to
			// 5. A finished stage 19 is left at the capped 19, and the clamp keeps the value
			// between 1 and 19.
			if(ConstValue.iStageFinished != 19 && !isTeachModelAccount){
				ConstValue.iStageIndex -- ;
			}
			ConstValue.iStageIndex = Mathf.Clamp(ConstValue.iStageIndex,1,19);
			PlayerPrefs.SetInt("keyStage",ConstValue.iStageIndex);
			PlayerPrefs.Save();
		}
		
		if(trans){
			if(Footprint_CS.isOpenFoot){
				Footprint_CS.Clear();
			}

			DestroyAccount();
		}
		
	}
	
	// 选关 --
	public void ClickButton3()
	{
		Transform trans = null;
		// Shows the story when StoryBLL asks for it, otherwise stage select; the screen closes
		// only if a transform came back.
		if(StoryBLL.IsShowStory()){
			trans = ConstTools.NewPrefab(Enum_PrefabName.StoryRoot.ToString(),Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
		}else{
			trans = GodBLL.GoToSelectStageUI();
		}
		if(trans){
			DestroyAccount();
		}
	}
	
	private void DestroyAccount(){
		if(transBack){
			// DestroyImmediate removes the panel and this object in the same frame, so no more
			// tween callbacks reach them.
			DestroyImmediate(transBack.gameObject);
		}
		ConstValue.isShow_LiBao_Once = true;
		DestroyImmediate(gameObject);
	}
	
	// 购买道具
	public void ClickBuyDJ()
	{
		// 跳转到背包界面
		ConstValue.isAccountBack = true;
		// Opens the main menu on the item page, marked as a return from the result screen.
		GodBLL.viewButtom = Enum_viewButtom.DaoJu;
		GodBLL.ins.OtherViewReturnMianMenu();
	}
	
	// 装备武器
	public void ClickWeapon()
	{
		// 跳转到 升级界面 进行 武器的 锻造
		ConstValue.isAccountBack = true;
		GodBLL.viewButtom = Enum_viewButtom.ShuXing; // 跳转到 属性的 锻造
		GodBLL.ins.OtherViewReturnMianMenu();
		
		// Same jump as ClickButton1, minus the footprint clear; the tutorial advances on the next
		// update if one is running.
		if(TeachBLL.ins != null){
			TeachBLL.ins.StartCoroutine(TeachBLL.NextStep_NextUpdate());
		}
	}
	
}
