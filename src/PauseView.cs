/*
 * Runs the in-game pause panel. Awake moves GodBLL.gameState from Game_Running to Game_UI_Pause.
 * OnDestroy sets it back to Game_Running unless the shop was opened from here. Init lays out the
 * item button and labels for teaching or normal mode. OnEnable redraws stars and condition text
 * every time the panel is shown again, for example when the shop reactivates it. The buttons
 * resume, restart, leave to the main menu or stage select, or open the item shop.
 */
using UnityEngine;
using dradevan.Tools;


public class PauseView : MonoBehaviour
{
	GameObject objGod;
	GameObject objUI;
	GameObject objPause;
	
	MissionData mission;
	public UILabel[] labelStar;
	public UILabel[] labelStar2;
	public GameObject[] Star;
	public GameObject[] objStar2;
	public GameObject objStar;
	public GameObject objLabel;
	bool isClickShop = false;
	public Transform transDaoJu;

	public delegate void VoidDelegate ();
	public VoidDelegate OnEnterGame;

	void Awake()
	{
		// Only a running game is switched to paused, and any other state is left as it is.
		if(GodBLL.gameState == Enum_GameState.Game_Running)
		{
			GodBLL.gameState = Enum_GameState.Game_UI_Pause;
		}
		isClickShop = false;
	}

	void OnDestroy()
	{
		// isClickShop is set by ClickButton4. It keeps the paused state when the panel is
		// destroyed after the shop was opened.
		if (!isClickShop) {
			GodBLL.gameState = Enum_GameState.Game_Running;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		objGod = GameObject.Find(Enum_PoolName.God.ToString()).gameObject;
		objUI = GameObject.Find(Enum_PoolName.UI.ToString()).gameObject;
		objPause = this.gameObject;
		
		Init();
	}
	
	public void Init()
	{
		if(ConstValue.isTeachModel)
		{
			objLabel.SetActive      (false);
			// In teaching mode the labels are hidden and the item button moves to x 0 instead of x
			// 124.
			transDaoJu.localPosition = new Vector3(0f, -195f, 0f);
		}
		else
		{
			transDaoJu.localPosition = new Vector3(124f, -195f, 0f);
			objLabel.SetActive  (true);
		}
		
		SetStarInfo();

	}
	
	void OnEnable()
	{
		
		DrawStars();
		
		SetStarInfo();
	}
	
	void DrawStars()
	{
		if(ConstValue.isTeachModel)
		{
			for(int i = 0; i < 3; i++)
		    {
			    objStar2[i].SetActive(false);
		        labelStar[i].gameObject.SetActive(false);
				labelStar2[i].gameObject.SetActive(false);
			}
		}
		else if (ConstValue.arrStageStar != null) {
			for (int i = 0; i < 3; i ++) {
				// iStageIndex is 1-based, so stage 1 reads row 0 of arrStageStar.
				bool bState = ConstValue.arrStageStar[ConstValue.iStageIndex - 1, i];
				objStar2[i].SetActive(bState);
			}
		}
	}
	
	void SetStarInfo()
	{
		if(ConstValue.isTeachModel)
		{
			return;
		}
		
		int iLength = labelStar.Length;
		
		MissionCondition msCon = null;
		for(int i = 0; i < iLength; i++)
		{
			msCon = (MissionCondition) GodBLL.missionData.arrStageStarCondition[i];
			if(msCon != null)
			{
				labelStar[i].text = msCon.strName;
				labelStar2[i].text = GodBLL.missionData.GetStageStarState(msCon, false);
			}
		}
	}
	
	public void ClickButton4()
	{
		DaoJuUiRoot.typeEnter = DaoJuUiRoot.EnumTypeEnter.DaoJu_LiBao_Game;
		Transform trans = ConstTools.NewPrefab(Enum_PrefabName.DaoJuUiRoot_new_2.ToString(), Enum_PrefabType.UI
		                                       , Enum_PrefabType.UI.ToString());
		if(trans)
		{
			isClickShop = true;
			// The shop receives this view, and the panel is hidden rather than destroyed. OnEnable
			// then runs again when it is reactivated.
			trans.GetComponent<DaoJuUiRoot>().pauseView = gameObject.GetComponent<PauseView>();
			gameObject.SetActive(false);
		}
	}
	
	public void ClickButton1()
	{
		GodBLL.isGameStartView = false;

		GameRootBLL.ins.OnResetClick();
		Destroy(gameObject);
		CountTools.UM_StageFail(ConstValue.iStageIndex);
		CountTools.UM_StageStart(-1);
	}
	
	public void ClickButton2()
	{
		GodBLL.isGameStartView = false;

		ConstValue.iDaoJuState = 1;
		GameMainBLL.ins.Resume();
		Destroy(gameObject);
		GameRootBLL.ins.gameObject.SetActive(true);
	}
	
	public void ClickButton3()
	{
		if(ConstValue.isTeachModel)
		{
			GodBLL.ins.OtherViewReturnMianMenu();
		}
		else
		{
			GodBLL.viewButtom = Enum_viewButtom.SelectStage;
			GodBLL.ins.OtherViewReturnSelectStage();
		}

	// The time scale is reset to 1 on both the main-menu path and the stage-select path.
	GameRootBLL.SetTimeScale(1f);

		GodBLL.isGameStartView = false;
		ConstValue.isEndless = false;
		if(Footprint_CS.isOpenFoot) 
		{
			Destroy(Footprint_CS.Popup().obj);
			Footprint_CS.Clear ();
		}
		CountTools.UM_StageFail(ConstValue.iStageIndex);
		CountTools.UM_StageStart(-1);
	}
	
	public void ClickButton55()
	{

		Destroy(gameObject);
	}
	
	public	void	DelObj()
	{
		GodBLL.isGameStartView = false;

		GameMainBLL.ins.JumpDaoJiShi();
		Destroy(gameObject);
	}
}
