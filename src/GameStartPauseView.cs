/*
 * Runs one panel in one of two roles, chosen by iEnterType. With 3 it is a start view: it slides
 * up from below the screen and on confirm runs OnEnterGame once. With any other value it is a
 * pause panel: it resumes play through GameMainBLL and re-enables the game root. Start caches the
 * God and UI objects and calls Init, which sets button visibility and the condition labels.
 * OnEnable redraws earned stars from ConstValue.arrStageStar, and ClickButton2 and DelObj clear
 * GodBLL.isGameStartView.
 */
using UnityEngine;
using dradevan.Tools;

public class GameStartPauseView : MonoBehaviour
{
	public	GameObject objCamera;
	public  TweenPosition tp;
	GameObject objGod;
	GameObject objUI;
	GameObject objPause;
	public int iEnterType;
	public GameObject[] button;
	private bool isPauseEnter;
	
	MissionData mission;
	public UILabel[] labelStar;
	public UILabel[] labelStar2;
	public GameObject[] Star;
	public GameObject[] objStar2;
	public GameObject objStar;
	public GameObject objLabel;
	public LabelAndImage[] scriptLabel;
	
	public	delegate	void	VoidDelegate ();
	public	VoidDelegate	OnEnterGame;
	
	void Awake()
	{
		
	}
	
	void OnDestroy()
	{
		
	}
	
	// Use this for initialization
	void Start () 
	{
		if(iEnterType == 3 && objCamera != null && tp != null)
		{
			GodBLL.isGameStartView = true;
			
			// The tween runs from one screen height below the origin back to the origin. On a
			// 720-pixel-high screen that is (0,-720,0) to (0,0,0).
			tp.from = new Vector3(0f, -Screen.height, 0f);
			tp.to = Vector3.zero;
			tp.enabled = true;
		}
		
		objGod = GameObject.Find(Enum_PoolName.God.ToString()).gameObject;
		objUI = GameObject.Find(Enum_PoolName.UI.ToString()).gameObject;
		objPause = this.gameObject;
		
		Init();
	}
	
	public void Init()
	{
		if (GodBLL.missionData.arrStageStarCondition == null) {
			return;
		}

		//进入暂停界面
		button[0].SetActive(true);
		button[1].SetActive(true);
		// The third button is hidden only in start-view mode.
		if (iEnterType == 3) {
			button[2].SetActive(false);
		} else {
			button[2].SetActive(true);
		}

		if(ConstValue.isTeachModel)
		{
			objLabel.SetActive              (false);
		}
		else
		{
			objLabel.SetActive              (true);
		}
		
		SetStarInfo();
	}
	
	void OnEnable()
	{
		if (iEnterType == 3) {
			DrawStars();
		} else if(iEnterType == 2) {
			DrawStars();
		} else {
			DrawStars();
			SetStarInfo();
		}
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
				// iStageIndex is 1-based and the array rows are 0-based, so stage 1 reads row 0.
				// Each of the three flags shows or hides the matching objStar2.
				bool bState = ConstValue.arrStageStar[ConstValue.iStageIndex - 1, i];
				objStar2[i].SetActive(bState);
			}
		}
	}
	
	void SetStarInfo()
	{
		if(GodBLL.missionData.arrStageStarCondition == null)
		{
			return;
		}
		
		int iLength = labelStar.Length;
		
		MissionCondition msCon = null;
		for(int i = 0; i < iLength; i++)
		{
			// Conditions are indexed by the label count, so arrStageStarCondition needs at least
			// labelStar.Length entries. A null entry leaves its labels untouched.
			msCon = (MissionCondition) GodBLL.missionData.arrStageStarCondition[i];
			if(msCon != null)
			{
				if (iEnterType ==3) {
					if (scriptLabel != null) {
						scriptLabel[i].Set(msCon.strDescription);
					}
				} else {
					labelStar[i].text = msCon.strName;
				}
				labelStar2[i].text = GodBLL.missionData.GetStageStarState(msCon, false);
			}
		}
	}
	
	public void ClickButton2()
	{
		GodBLL.isGameStartView = false;

		if (iEnterType == 3) {
			if (OnEnterGame != null) {
				OnEnterGame();
				// The callback is cleared after the call because Destroy only takes effect at the
				// end of the frame. This keeps a second press from running it again.
				OnEnterGame = null;
			}
			Destroy(gameObject);
		} else {
			ConstValue.iDaoJuState = 1;
			GameMainBLL.ins.Resume();
			Destroy(gameObject);
			GameRootBLL.ins.gameObject.SetActive(true);
		}
		if (TeachBLL.ins != null) {
			TeachBLL.ins.NextStep();
		}
	}
	
	public void ClickButton55()
	{
		Destroy(gameObject);
	}


	public void DelObj() {
		GodBLL.isGameStartView = false;

		GameMainBLL.ins.JumpDaoJiShi();
		if (isPauseEnter) {
			Destroy(gameObject);
		} else {
			Destroy(gameObject);
		}
	}
}
