/*
 * Builds the scrolling achievement list and handles claiming rewards from it. Start refreshes the
 * achievement data, clears old rows and instantiates up to ten AchieveLine rows at once through
 * Init. The LoadNode coroutine then adds the rest one per frame; both share iLoadIndex, so
 * LoadNode continues where Init stopped. A BoxCollider sized to the full list, plus
 * UIDragScrollView, lets the grid area drag its scroll view. OneKeyGet claims every ready row
 * already on the grid, and OnDestroy saves achievement data.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using UnityEngine;
using dradevan.Item;

public class AchieveRoot : MonoBehaviour {

    public GameObject objGrid;
    /// <summary>
    /// AchieveRoot
    /// </summary>
    public AchieveRoot aroot;

    public UIPanel objPanel;

    public UILabel label_num;
    public UILabel label_num_cj;
    public GameObject objLT;
    public GameObject objRT;
    
    /// <summary>
    /// Next list index to instantiate; Init leaves it at min(10, total) and LoadNode advances it.
    /// </summary>
    int iLoadIndex;//信息加载计数
    int iTotalChengJiu;//总成就数目
    int iChengJiuNum;//已达成数目

    private const int iInitLoadNum = 10; //初始化数目
    private const string strPrefabName = "ChengJiuNode";
    private string strPoolNmae = string.Empty;

    public GameObject objFlashParent;

	void Start () 
    {
        GodBLL.missionData.CheckAllChengJiu(true);
        this.ClearNode();

        Init();

        Sort();

        objGrid.AddComponent("BoxCollider");
        BoxCollider box = objGrid.GetComponent<BoxCollider>();
        // Each row is given 100 units of height; with 25 achievements the collider is 2500 tall,
        // centred at y = -1250, so it extends downward from the grid's origin.
        float height = iTotalChengJiu * 100;
        box.center = new Vector3(0, -height / 2f, 0);
        box.size = new Vector3(Screen.width, height, 1);
        objGrid.AddComponent<UIDragScrollView>();

        // LoadNode waits 0.2 s and then adds the rows beyond the first ten, so the grid is
        // incomplete for a short time.
        StartCoroutine(LoadNode());

        DrawChengJiu();
	}

    #region 初始化InitialLoad() 初始化指定数目，载入对象池

    private void Init()
    {
        List<MissionCondition> list = GodBLL.missionData.listChengJiu;

        iTotalChengJiu = list.Count;
        this.strPoolNmae = Enum_PoolName.Achieve.ToString();
        
        iLoadIndex = 0;
        Transform trans = null;
        Transform transParent = objGrid.transform;
        AchieveLine node = null;

        while (iLoadIndex < iInitLoadNum && iLoadIndex < iTotalChengJiu)
        {
            trans = ObjectManager.LoadPrefab(strPoolNmae, strPrefabName, transParent);
            // Four-digit zero-padded index, so index 12 becomes "0012".
            trans.name = iLoadIndex.ToString("0000");
            trans.localScale = Vector3.one;
            node = trans.GetComponent<AchieveLine>();
            if (node != null)
            {
                node.achieveRoot = aroot;
                node.ID = trans.name;
                node.Set(list[iLoadIndex]);
            }
            iLoadIndex++;
        }
    }

    public void DrawChengJiu()
    {
        label_num_cj.text = "成就点:" + GodBLL.publicData.attrChengJiu;
    }
    #endregion

    #region 清空列表ClearNode()

    private void ClearNode()
    {
        for (int i = 0; i < objGrid.transform.childCount; i++)
        {
            Destroy(objGrid.transform.GetChild(i).gameObject);
        }
    }
    #endregion

    #region 退出时保存OnDestroy()

    void OnDestroy()
    {
        GodBLL.missionData.SaveChengJiuData();
    }
    #endregion

    #region 加载节点LoadNode()

    IEnumerator LoadNode()
    {
        yield return new WaitForSeconds(0.2f);

        Transform trans = null;
        Transform transParent = objGrid.transform;
        AchieveLine node = null;

        List<MissionCondition> list = GodBLL.missionData.listChengJiu;
        // Resumes at the index Init stopped on, so no row is created twice.
        while (iLoadIndex < iTotalChengJiu)
        {
            trans = ObjectManager.LoadPrefab(strPoolNmae, strPrefabName, transParent);
            trans.name = iLoadIndex.ToString("0000");
            trans.localScale = Vector3.one;
            node = trans.GetComponent<AchieveLine>();
            if (node != null)
            {
                node.achieveRoot = aroot;
                node.Set(list[iLoadIndex]);
            }

            // Asks the UIGrid to reposition after every added row so the new row takes its place
            // in the layout.
            Sort();

            // Yielding a value that is not a wait instruction suspends until the next frame, so
            // one row is built per frame.
            yield return false;
            iLoadIndex++;
        }
        yield return true;
    }
    #endregion

    #region 排序Sort()

    void Sort()
    {
        UIGrid grid = objGrid.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.repositionNow = true;
        }
    }
    #endregion

    public void Click3()
    {
        Debug.Log("点击返回主页");
        GodBLL.ins.OtherViewReturnMianMenu();
    }

    /// <summary>
    /// Claims every row on the grid whose iState is 0, applying coins, achievement points and an
    /// energy item reward directly, then redraws once. Rows LoadNode has not yet created are not
    /// considered. When nothing is claimed, a message box is shown instead.
    /// </summary>
    public void OneKeyGet()
    {
        List<MissionCondition> list = GodBLL.missionData.listChengJiu;
        int iChengJiu_Temp = GodBLL.missionData.listChengJiu.Count;

        bool bLinQu = false;

        GodBLL.missionData.CheckAllChengJiu(false);
        for (int i = 0; i < objGrid.transform.childCount; i++)
        {
            AchieveLine child = objGrid.transform.GetChild(i).GetComponent<AchieveLine>();
            if (child.iState == 0)
            {
                MissionCondition con = null;

                con = child.con;
                con.enumChengJiuState = MissionCondition.Enum_ChengJiuState.YiLingQu;
                child.Set(con);
                GodBLL.publicData.JinBi_Add(con.iAwardMoney);
                GodBLL.publicData.attrChengJiu += con.iPoint;

                CountTools.UM_EarnCoin(con.iAwardMoney, Umeng.GA.BonusSource.成就奖励);

                int num = 0;
                // strAwardItem must hold a '*' separator; the part after the first '*' is the item
                // count. A non-number parses to 0 and counts above 5 are capped, so "x*8" grants
                // 5.
                string[] temp = con.strAwardItem.Split('*');
                int.TryParse(temp[1], out num);

                if (num > 5)
                    num = 5;
                CountTools.UM_OtherJiangLi(Enum_ItemID.EnergyItem, num, 0, Umeng.GA.BonusSource.成就奖励);
                GodBLL.publicData.ChangeItemNum(Enum_ItemID.EnergyItem, num);

                bLinQu = true;
            }
        }

        if (bLinQu)
        {
            DrawChengJiu();
            GodBLL.ins.anchorRT.DrawJinBi();

            InitFlash();
        }
        else
        {
            Transform trans = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "没有成就可领取");
            MessageBox.SetMessageBox(trans, MessageBox.Enum_ButtonFlash.None, "确定", string.Empty, "zjm-an-z1", "zjm-an-z2", string.Empty, string.Empty);
        }
    }
    
    public void InitFlash()
    {
        // Each call instantiates a new effect at objFlashParent's origin with unit scale.
        GameObject star = (GameObject)Resources.Load("Prefabs/Effect/Effect_StageStarBomb");
        GameObject starFlash = Instantiate(star, Vector3.zero, Quaternion.identity) as GameObject;
        starFlash.transform.parent = objFlashParent.transform;
        starFlash.transform.localPosition = new Vector3(0f, 0f, 0f);
        starFlash.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void ClickX()
    {
        GodBLL.ins.button_cs.ClickNew_4();
    }
}
