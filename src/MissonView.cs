/*
 * Backs a mission and reward panel. Start caches the God and UI roots, logs them and calls
 * InitMissionData, which allocates three background slots and reads the mission count.
 * ClickButton1 opens the item shop and hides this panel after registering it with
 * Footprint_CS.PressIn, and ClickButton4 returns through Footprint_CS. JiangLi builds one
 * login-reward tile for each row of OneDayUiRoot.pos.
 */
using UnityEngine;
using dradevan.Tools;


public class MissonView : MonoBehaviour
{
	GameObject objGod;
	GameObject objUI;
	GameObject objPause;
	public int iEnterType;
	public GameObject[] button;
	public GameObject[] Mark;
	
	MissionData mission;
	public UILabel[] labelMission;
	GameObject[] objMission_bg;
	public GameObject objParent;
	// Use this for initialization
	void Start()
	{
		objGod = GameObject.Find(Enum_PoolName.God.ToString()).gameObject;
		objUI = GameObject.Find(Enum_PoolName.UI.ToString()).gameObject;
		objPause = this.gameObject;
		
		Debug.Log ("---这里刷新任务列表---------objGod: " + objGod + "  objUI: " + objUI + "  objPause: " + objPause);

		InitMissionData();
	}

	/// <summary>
	/// 初始化任务数据
	/// </summary>
	public void InitMissionData() {
		objMission_bg = new GameObject[3];
		string strSprite = "accountMissionLine 1";
		GameObject spriteMain = Resources.Load("Prefabs/UI/" + strSprite) as GameObject;
        int len = GodBLL.missionData.iMissionNum;
		Debug.Log ("len = " + len);
	}
	
	public void SetComplete(int index)
	{
		Mark[index].SetActive(true);
	}
	
	public void ClickButton1()
	{
		Debug.Log("点击道具");
		
		Transform trans = ConstTools.NewPrefab(Enum_PrefabName.DaoJuUiRoot_new.ToString(), Enum_PrefabType.UI
		                                       , Enum_PoolName.UI.ToString());
		// The panel is hidden and registered only when the shop prefab was actually created. If
		// creation fails, this panel stays visible.
		if(trans)
		{
			ConstValue.iDaoJuState = 2;
			
			Footprint_CS.isOpenFoot = true;
			Footprint_CS.PressIn (gameObject);
			gameObject.SetActive(false);
		}
	}

	public void ClickButton3()
	{

	}

	public void ClickButton4()
	{
		// This acts only when a footprint was opened. It reactivates the object returned by
		// Footprint_CS.Popup, clears the footprint record and then destroys this panel.
		if(Footprint_CS.isOpenFoot) {
			Footprint_CS.Popup().obj.SetActive(true);
			Footprint_CS.Clear ();
			
			Destroy(gameObject);
		}
	}

	public void JiangLi() {
		GameObject spriteMain = (GameObject) Resources.Load("Prefabs/UI/" + "dayLogin");
		int len = OneDayUiRoot.pos.GetLength(0);
		int day = 0;
		string str=  PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeySavedLogin.ToString());
		// A missing or empty saved value counts as day 1. Any other stored string must parse as an
		// integer, or int.Parse throws.
		if (string.IsNullOrEmpty(str)) {
			day = 1;
		} else {
			day = int.Parse(str);
		}
 		for(int i = 0; i < len; i ++) {
			GameObject obj = (GameObject)GameObject.Instantiate(spriteMain, new Vector3(0,0,0),Quaternion.identity);
			obj.transform.parent = objParent.transform;
			obj.name = "day " + (i + 1);
			obj.transform.localPosition = new Vector3((float)OneDayUiRoot.pos[i,0],(float)OneDayUiRoot.pos[i,1],0);
			obj.transform.localScale = new Vector3(1f,1f,1f);
			
			// Tiles before the current day show "ok" and the rest show "no". With day 3, tiles 0
			// and 1 show "ok" and tiles 2 onward show "no".
			if (i < day - 1) {
				obj.transform.FindChild("ok").gameObject.SetActive(true);
				obj.transform.FindChild("no").gameObject.SetActive(false);
			} else {
				obj.transform.FindChild("ok").gameObject.SetActive(false);
				obj.transform.FindChild("no").gameObject.SetActive(true);
			}
			obj.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "第" + (i + 1) + "天";
			// LOGIN_REWARD must have at least len rows, and column 2 supplies each tile's second
			// label.
			obj.transform.FindChild("Label 2").gameObject.GetComponent<UILabel>().text = GodBLL.missionData.LOGIN_REWARD[i, 2];
			obj.transform.FindChild("no/UI_liudongStar").gameObject.SetActive(false);
		}	
	}
}
