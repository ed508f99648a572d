/*
 * Handles the in-run pause panel of endless mode: creating it pauses the game and destroying it
 * sets the game running again, by any path. Start shows the distance run and, when it reaches the
 * stored best, saves it and shows the record label. The buttons resume, open the item panel,
 * return to stage select, or restart by spawning a loading root.
 */
using UnityEngine;
using dradevan;
using dradevan.Tools;
using dradevan.Item;

/// <summary>
/// 游戏内暂停UI
/// </summary>
public class GamePause_Endless : MonoBehaviour {
	public GameObject objGameMainBLL;
	public UILabel label_2;//里程碑
	public UILabel label_5;//破纪录

    void Awake()
    {
        // Pauses only from the running state, so any other state is left as it is.
        if (GodBLL.gameState == Enum_GameState.Game_Running)
        {
            GodBLL.gameState = Enum_GameState.Game_UI_Pause;
        }
    }

    void OnDestroy()
    {
        GodBLL.gameState = Enum_GameState.Game_Running;
    }

	void Start () {
		// Ties count as a record: with HighMeter 500 and a distance of 500 the score is saved and
		// the label shown.
		if (GodBLL.HighMeter > PlayerManager.ins.attrSumStraightDis)
		{
			label_5.gameObject.SetActive(false);
		}
		else
		{
			GodBLL.ins.SaveHighScore(PlayerManager.ins.attrSumStraightDis);
			label_5.gameObject.SetActive(true);
		}
		label_2.text =PlayerManager.ins.attrSumStraightDis +"";
		label_2.gameObject.SetActive(true);
	}

	/// <summary>
    /// 使用道具 按钮
    /// </summary>
    public void Click_DaoJu()
    {
        Debug.Log("Click_DaoJu " + objGameMainBLL);

        DaoJuUiRoot.typeEnter = DaoJuUiRoot.EnumTypeEnter.DaoJu_LiBao_Game;

        Transform iPrefab = ConstTools.NewPrefab(Enum_PrefabName.DaoJuUiRoot_new_2.ToString(), 
            Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());
        if (iPrefab)
        {
            DaoJuUiRoot iDaoJuUiRoot = iPrefab.GetComponent<DaoJuUiRoot>();
            // The item panel receives a reference to this panel, which is hidden rather than
            // destroyed.
            iDaoJuUiRoot.pauseEndless = this.gameObject.GetComponent<GamePause_Endless>();
            this.gameObject.SetActive(false);
        }
    }

    public void ClickX() {

        // Resume runs with the pause state set; OnDestroy then switches it to running.
        GodBLL.gameState = Enum_GameState.Game_UI_Pause;
        GameMainBLL.ins.Resume();

        GameObject.Destroy(this.gameObject);
    }

    public void ClickBack() {

        //选择无尽模式
         GodBLL.viewButtom = Enum_viewButtom.SelectStage;

         GodBLL.ins.OtherViewReturnSelectStage();
         // The abandoned run is recorded as a fail of stage 999 and a start of stage -1, the same
         // pair ClickRestart records.
         CountTools.UM_StageFail(999);

         CountTools.UM_StageStart(-1);

         GameObject.Destroy(objGameMainBLL);
         GameObject.DestroyImmediate(this.gameObject);

     }
    public void ClickRestart() {

        SelectStageRoot.ID_Endless = dradevan.Item.Enum_ItemID_Endless.None;

        ConstValue.isEndless = true;
        
        string path = ConstTools.GetPrefabPath("BigLoadingRoot", Enum_PrefabType.UI);
        GameObject iPrefab = Resources.Load(path) as GameObject;

        // Only if the loading prefab loads is the old game destroyed, immediately, before the new
        // one is spawned in the God pool.
        if (iPrefab)
        {
            ConstValue.isScreenTouch = false;
            CountTools.UM_StageFail(999);
            CountTools.UM_StageStart(-1);

            //清空上一局内容
            GameObject.DestroyImmediate(objGameMainBLL);

            //生成 再战一局新内容
            Transform iPrefabClone = PathologicalGames.PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(iPrefab.transform);

            GameObject.DestroyImmediate(this.gameObject);
        }
    }

    public void DelObj()
    {
        GodBLL.isGameStartView = false;
        GameMainBLL.ins.JumpDaoJiShi();
        GameObject.Destroy(this.gameObject);
    }

}
