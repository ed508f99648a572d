/*
 * Builds, saves and shows a ten-row leaderboard around the player's best distance
 * (GodBLL.HighMeter), padded with generated rivals. Start picks one path. With no saved self line,
 * InitMyPaihang generates everything. With a best above the saved one, InitNewRecord rebuilds
 * around it and reuses stored rivals. Otherwise the saved board is kept, and when the saved date
 * string differs from today's, ResetMyPaihang first lets rivals improve. Each builder writes 18
 * rival lines plus the self line through PaiHangLine.SaveOnly, and ShowPaihangRecord reads 18
 * numbered PlayerPrefs keys plus the self key back to instantiate the rows.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan.Tools;
using dradevan.Data;

public class PaiHangRoot : MonoBehaviour
{
    public enum EnterViewType
    {
        SelectStage = 0,
        EndlessView = 1
    }

    /// <summary>
    /// Chooses what ClickX does on close: SelectStage sets GodBLL.viewButtom, while EndlessView
    /// re-shows and clears the footprint popup when it is open.
    /// </summary>
    public EnterViewType enum_enterView;

    public GameObject objParent;
    public GameObject objPrefLine;
    public int ranking;

    public AnchorLT2 anchorLT2;
    public AnchorRT2 anchorRT2;

    /// <summary>
    /// Set in Start only when the stored date string differs from today's, so MaybeResetMyPaihang
    /// reshuffles the board at most once per calendar day.
    /// </summary>
    private bool bReset_ifNoBetter;

    /// <summary>
    /// Rows on one page; ShowPaihangRecord draws this many rows, and the score window is sized so
    /// about this many modelled players fall inside it.
    /// </summary>
    private int iPeopleOnPaihang = 10;
    /// <summary>
    /// Rivals kept above and below the player while the player's rank is above 9; for rank r of 9
    /// or less the split becomes r-1 above and 18-(r-1) below, so rivals total 18 either way.
    /// </summary>
    private int iPeopleForward = 9;
    private int iPeopleBack = 9;
    /// <summary>
    /// Eighteen rivals plus the self line; every loader reads iPeopleOnRecord - 1 numbered keys.
    /// </summary>
    private int iPeopleOnRecord = 19;
    /// <summary>
    /// Cumulative thresholds on a 0..18 draw: below 1 picks tier 0, 1 to 3 tier 1, 4 to 6 tier 2,
    /// capping upgrades per reset at 1, 3 and 3 rivals.
    /// </summary>
    private int[] iPeopleUpgrade = new int[3] { 1, 4, 7 };

    /// <summary>
    /// Local y of the top row; each following row sits iHeight_OneLine lower.
    /// </summary>
    int pos_y = 289;
    int iHeight_OneLine = 70;

    void Start()
    {
        // The date check must run before MaybeResetMyPaihang reads the flag. Saving today's string
        // at once keeps later visits on the same day from resetting again.
        bReset_ifNoBetter = false;
        string strLastTimeLogin = string.Empty;
        if (PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyPaihangLogin.ToString()))
            strLastTimeLogin = PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyPaihangLogin.ToString());
        string strThisTimeLogin = System.DateTime.Now.ToShortDateString();
        if (strLastTimeLogin != strThisTimeLogin)
        {
            bReset_ifNoBetter = true;
            PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyPaihangLogin.ToString(), strThisTimeLogin);
            PlayerPrefs.Save();
        }

        if (PlayerPrefs.HasKey(Enum_PlayerPrefsKey.KeyPaihangbang_Self.ToString()))
        {
            MiniPaiHangLine mipa = new MiniPaiHangLine();
            string strValue = PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyPaihangbang_Self.ToString());
            mipa.Init(strValue, true);
            // A new best rebuilds the board. Otherwise the saved board is kept, reshuffled if the
            // day changed, then drawn. InitNewRecord and InitMyPaihang draw the rows themselves.
            if (GodBLL.HighMeter > mipa.iMeterBest)
            {
                InitNewRecord();
            }
            else
            {
                MaybeResetMyPaihang();
                ShowPaihangRecord();
            }
        }
        else
            InitMyPaihang();
        ConstValue.isScreenTouch = true;

        anchorLT2.DrawLevel();
        anchorRT2.DrawJinBi();
        anchorRT2.DrawGouYu();
    }
    #region 排行榜计算
    /// <summary>
    /// Model constants: fPopulation players at distance 0, one player at fBrilliantDis; fDishu
    /// approximates e, so Mathf.Log(fDishu) is about 1.
    /// </summary>
    private static float fPopulation = 7000;
    private static float fBrilliantDis = 9000;
    private static float fDishu = 2.718281828f;
    /// <summary>
    /// Rank is ceil(7000·e^(-m/fScaleX)) with fScaleX = 9000/ln 7000 ≈ 1016.5, so 0 m gives 7000
    /// and 9000 m gives 1. Example: 1000 m gives 7000·e^-0.984 ≈ 2617.3, so rank 2618 and win rate
    /// (1 - 2618/7000)·100 ≈ 62.6. When GodBLL.isHighMeter is false the rank comes back as -1 while
    /// the win rate is still set.
    /// </summary>
    public static void PreCalcPaihang(int iMeterCur, ref int iMyPaihang,ref float fMyWinRate)
    {
        float fBrilliantMeter = -Mathf.Log(1.0f / fPopulation, fDishu);
        float fScaleX = fBrilliantDis / fBrilliantMeter;
        float GetPopulationFront = Mathf.Pow(fDishu, -iMeterCur / fScaleX) * fPopulation;
        float GetPopulationBack = Mathf.Pow(fDishu, -iMeterCur / fScaleX) * fPopulation / (1.0f / Mathf.Log(fDishu));

        iMyPaihang = Mathf.CeilToInt(GetPopulationFront);
        fMyWinRate = (1 - iMyPaihang / fPopulation) * 100;
        if (!GodBLL.isHighMeter)
            iMyPaihang = -1;
    }
    #endregion
    public void Click1()
    {
        Debug.Log("Click1----关卡模式");
    }
    public void Click2()
    {
        Debug.Log("Click2----开始战斗");
    }

    public void Click3()
    {

    }
    /// <summary>
    /// 可能的 争取 排行榜 进步
    /// </summary>
    private void MaybeResetMyPaihang()
    {
        // Runs only on the first visit of a new day, as armed by Start.
        if (bReset_ifNoBetter)
        {
            ResetMyPaihang();
        }
    }

    /// <summary>
    /// Daily reshuffle. It loads the saved board and lets some rivals gain distance. It adds new
    /// rivals near the player's score and pushes the stored rank down by the rivals that overtook
    /// plus a random penalty. Then it rewrites all 19 lines.
    /// </summary>
    private void ResetMyPaihang() 
    {
        #region 获取 玩家 初始数据
        MiniPaiHangLine m_mypa = new MiniPaiHangLine();
        string strValue_my = PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyPaihangbang_Self.ToString());
        m_mypa.Init(strValue_my, true);
        #endregion
        #region 获取 老的数据
        List<MiniPaiHangLine> mypaList = new List<MiniPaiHangLine>();
        PaiHangName m_phn = new PaiHangName();
        m_phn.Init();

        // Reads keys KeyPaihangbang_1 to _18 and flags each loaded rival's name index in
        // m_phn.bSelected before any GetNewName call on m_phn.
        for (int i = 0; i < iPeopleOnRecord - 1; i++)
        {
            if (!PlayerPrefs.HasKey("KeyPaihangbang_" + (i + 1).ToString()))
                Debug.LogError("yanzhong bug");
            string strValue = PlayerPrefs.GetString("KeyPaihangbang_" + (i + 1).ToString());

            MiniPaiHangLine mypa = new MiniPaiHangLine();
            mypa.Init(strValue, false);
            mypaList.Add(mypa);

            m_phn.bSelected[mypaList[i].iIndexName] = true;
        }

        int iMyLevla = GodBLL.HighMeter;
        float fMyLevel = iMyLevla;
        float fBrilliantMeter = -Mathf.Log(1.0f / fPopulation, fDishu);
        float fScaleX = fBrilliantDis / fBrilliantMeter;
        float GetPopulationFront = Mathf.Pow(fDishu, -fMyLevel / fScaleX) * fPopulation;
        float GetPopulationBack = Mathf.Pow(fDishu, -fMyLevel / fScaleX) * fPopulation / (1.0f / Mathf.Log(fDishu));

        int iMyPaihang = Mathf.CeilToInt(GetPopulationFront);
        // Band of distance holding about ten players at the current density: 10·fScaleX/N(m).
        // Example: 1000 m gives N ≈ 2617.3 and a band of about 3.88.
        float fScaleY = 1.0f * iPeopleOnPaihang / GetPopulationBack;
        fScaleY *= fScaleX;
        float fLimit = Mathf.Log(fPopulation / iPeopleOnPaihang, fDishu) * fScaleX;
        // Past fLimit = ln(700)·fScaleX ≈ 6659 m, the band freezes at its value there, which works
        // out to fScaleX ≈ 1016.5, so the window never grows wider.
        if (fLimit < fMyLevel)
        {
            float fTolerate = iPeopleOnPaihang * fScaleX / (Mathf.Pow(fDishu, -fLimit / fScaleX) * fPopulation * Mathf.Log(fDishu));
            fScaleY = fTolerate;
        }
        // Bounds round half up via Floor(x + 0.5), and the lower one is clamped to 0 first; for
        // 1000 m the window becomes 996..1004.
        float fMyLevelDownLimit = fMyLevel - fScaleY;
        fMyLevelDownLimit = Mathf.Max(fMyLevelDownLimit, 0);
        float fMyLevelUpLimit = fMyLevel + fScaleY;
        int iUpLevelFloor = Mathf.FloorToInt(fMyLevelUpLimit + 0.5f);
        int iDownLevelFloor = Mathf.FloorToInt(fMyLevelDownLimit + 0.5f);
        #endregion
        // The modelled rank is replaced by the stored one; only the window computed above is used
        // from here on.
        iMyPaihang = m_mypa.iPaihangID;
        int iRand = 0;
        int[] iSumAndCounter = new int[3];
        int iSpan = iUpLevelFloor - iDownLevelFloor;

        // Each rival draws 0..18. A draw in a tier whose slots are used up falls through to no
        // upgrade rather than into another tier.
        for (int i = 0; i < mypaList.Count; i++)
        {
            int iRandNumber = Random.Range(0, iPeopleOnRecord);

            if (iRandNumber < iPeopleUpgrade[0] && iSumAndCounter[0] < iPeopleUpgrade[0])
            {
                UpgradeAI(ref mypaList, i, 0, iSpan);
                iSumAndCounter[0]++;

                // Counts a rival that ranked below the player (larger rank ID) and now matches or
                // beats the player's stored best.
                if (mypaList[i].iPaihangID > m_mypa.iPaihangID && mypaList[i].iMeterBest >= m_mypa.iMeterBest)
                    iRand++;
            }
            else if (iRandNumber >= iPeopleUpgrade[0] && iRandNumber < iPeopleUpgrade[1] && iSumAndCounter[1] < iPeopleUpgrade[1] - iPeopleUpgrade[0])
            {
                UpgradeAI(ref mypaList, i, 1, iSpan);
                iSumAndCounter[1]++;
                if (mypaList[i].iPaihangID > m_mypa.iPaihangID && mypaList[i].iMeterBest >= m_mypa.iMeterBest)
                    iRand++;
            }
            else if (iRandNumber >= iPeopleUpgrade[1] && iRandNumber < iPeopleUpgrade[2] && iSumAndCounter[2] < iPeopleUpgrade[2] - iPeopleUpgrade[1])
            {
                UpgradeAI(ref mypaList, i, 2, iSpan);
                iSumAndCounter[2]++;
                if (mypaList[i].iPaihangID > m_mypa.iPaihangID && mypaList[i].iMeterBest >= m_mypa.iMeterBest)
                    iRand++;
            }
            
        }

        // Outside the first page the player also slips 0..floor(rank·0.1) places; rank 57 draws
        // 0..5.
        if (iMyPaihang > iPeopleOnPaihang)
        {
            //更糟情况概率
            iRand += Random.Range(0, (int)(iMyPaihang * 0.1f) + 1);
        }
        #region 争取排行榜进步所需 增加的数据
        //增加两个造假数据
        if (iMyPaihang <= iPeopleOnPaihang)
        {
            mypaList.Add(new MiniPaiHangLine(m_phn.GetNewName(), Random.Range(iDownLevelFloor, iMyLevla)));
        }
        else
        {
            mypaList.Add(new MiniPaiHangLine(m_phn.GetNewName(), Random.Range(iDownLevelFloor, iUpLevelFloor + 1)));
            mypaList.Add(new MiniPaiHangLine(m_phn.GetNewName(), Random.Range(iDownLevelFloor, iUpLevelFloor + 1)));
        }
        #endregion
        //划分阵营
        List<MiniPaiHangLine> mypaFrontList = new List<MiniPaiHangLine>();
        List<MiniPaiHangLine> mypaBackList = new List<MiniPaiHangLine>();

        // Only strictly greater distances go in front; a tie puts the rival behind the player.
        for (int i = 0; i < mypaList.Count; i++)
        {
            if (mypaList[i].iMeterBest > iMyLevla)
            {
                mypaFrontList.Add(mypaList[i]);
            }
            else
                mypaBackList.Add(mypaList[i]);
        }
        int iPeopleForwardTarget = iPeopleForward;
        int iPeopleBackTarget = iPeopleBack;
        #region 随机组装 排行榜
        // The front/back split is recomputed from the worsened rank exactly as the other builders
        // do.
        iMyPaihang += iRand;
        if (iMyPaihang <= iPeopleForward)
        {
            iPeopleForwardTarget = iMyPaihang - 1;
            iPeopleBackTarget = iPeopleOnRecord - 1 - iPeopleForwardTarget;
        }
        // Shortfalls are filled with random rivals: front ones between the player's distance and
        // the window top, back ones between the window bottom and the player's distance.
        for (int i = mypaFrontList.Count; i < iPeopleForwardTarget; i++)
        {
            mypaFrontList.Add(new MiniPaiHangLine(m_phn.GetNewName(), Random.Range(iMyLevla, iUpLevelFloor + 1)));
        }
        // Front is reversed before trimming and back after. So RemoveAt(0) drops the last entries
        // of the sort order in front and the first in back, leaving each list at its target count.
        mypaFrontList.Sort();
        mypaFrontList.Reverse();
        while (mypaFrontList.Count > iPeopleForwardTarget)
        {
            mypaFrontList.RemoveAt(0);
        }

        for (int i = mypaBackList.Count; i < iPeopleBackTarget; i++)
        {
            mypaBackList.Add(new MiniPaiHangLine(m_phn.GetNewName(), Random.Range(iDownLevelFloor, iMyLevla + 1)));
        }
        mypaBackList.Sort();
        while (mypaBackList.Count > iPeopleBackTarget)
        {
            mypaBackList.RemoveAt(0);
        }
        mypaBackList.Reverse();
        // iMigong is the rank ID written for each line. It starts at playerRank - frontTarget so
        // the front rivals end one rank above the player. iPaihangLine is the slot argument.
        int iPaihangLine = 1; int iMigong = iMyPaihang - iPeopleForwardTarget;

        for (int i = 0; i < mypaFrontList.Count; i++)
        {
            int implicit_IndexName = mypaFrontList[i].iIndexName;
            PaiHangLine.SaveOnly(iMigong, m_phn.strPlayerName[implicit_IndexName], mypaFrontList[i].iMeterBest, false, implicit_IndexName, iPaihangLine);
            iPaihangLine++; iMigong++;
        }
        // iMigong lands on iMyPaihang only when the front list held exactly iPeopleForwardTarget
        // rivals.
        if (iMigong != iMyPaihang)
        {
            Debug.LogError("低级错误");
        }
        PaiHangLine.SaveOnly(iMigong, m_mypa.strName, iMyLevla, true, -1, iPaihangLine);
        iPaihangLine++; iMigong++;
        for (int i = 0; i < mypaBackList.Count; i++)
        {
            int imp_IndexName = mypaBackList[i].iIndexName;
            // With the minus one, the first back rival shares the self line's slot number and the
            // 18 rivals take slot arguments 1..18 without a gap.
            PaiHangLine.SaveOnly(iMigong, m_phn.strPlayerName[imp_IndexName], mypaBackList[i].iMeterBest, false, imp_IndexName, iPaihangLine - 1);
            iPaihangLine++; iMigong++;
        }
        #endregion
    }
    /// <summary>
    /// 更新 假证 分数
    /// </summary>
    /// <param name="theLine">对象</param>
    /// <param name="iIndex">第几条</param>
    /// <param name="iDangci">提升范围</param>
    /// <param name="iSpan">区间大小</param>
    private void UpgradeAI(ref List<MiniPaiHangLine> theLine, int iIndex, int iDangci, int iSpan)
    {
        int iScale = -1;
        switch (iDangci)
        {
            case 0:
                iScale = Random.Range(15, 31);
                break;
            case 1:
                iScale = Random.Range(10, 21);
                break;
            case 2:
                iScale = Random.Range(0, 11);
                break;
            default: Debug.LogError("XXXX"); return;
        }
        theLine[iIndex].iMeterBest += (int)(iSpan / 100.0f * iScale);
    }
    ///初始化 假证数据
    private void InitMyPaihang() 
    {
        //预计算
        #region 算排行
        int iMyLevla =GodBLL.HighMeter;
        float fMyLevel =iMyLevla;

        string pName = dradevan.Tools.ConstValue.playerName;

        float fBrilliantMeter = -Mathf.Log(1.0f / fPopulation, fDishu);
        float fScaleX = fBrilliantDis / fBrilliantMeter;
        float GetPopulationFront = Mathf.Pow(fDishu, -fMyLevel / fScaleX) * fPopulation;
        float GetPopulationBack = Mathf.Pow(fDishu, -fMyLevel / fScaleX) * fPopulation / (1.0f / Mathf.Log(fDishu));

        // Unlike ResetMyPaihang, the modelled rank is used directly here.
        int iMyPaihang = Mathf.CeilToInt(GetPopulationFront);
        float fScaleY = 1.0f * iPeopleOnPaihang / GetPopulationBack;
        fScaleY *= fScaleX;
        float fLimit = Mathf.Log(fPopulation / iPeopleOnPaihang, fDishu) * fScaleX;
        if (fLimit < fMyLevel)
        {
            float fTolerate = iPeopleOnPaihang * fScaleX / (Mathf.Pow(fDishu, -fLimit / fScaleX) * fPopulation * Mathf.Log(fDishu));
            fScaleY = fTolerate;
        }
        float fMyLevelDownLimit = fMyLevel - fScaleY;
        fMyLevelDownLimit = Mathf.Max(fMyLevelDownLimit, 0);
        float fMyLevelUpLimit = fMyLevel + fScaleY;
        int iUpLevelFloor = Mathf.FloorToInt(fMyLevelUpLimit + 0.5f);
        int iDownLevelFloor = Mathf.FloorToInt(fMyLevelDownLimit + 0.5f);
        #endregion
        //画前面版块
        int iPeopleForwardTarget = iPeopleForward;
        int iPeopleBackTarget = iPeopleBack;

        // Same split rule as the other builders, keeping 18 rivals in total.
        if (iMyPaihang <= iPeopleForward)
        {
            iPeopleForwardTarget = iMyPaihang - 1;
            iPeopleBackTarget = iPeopleOnRecord - 1 - iPeopleForwardTarget;
        }

        int iIndexIcon = 0;

        List<int> leftPeople = new List<int>();
        for (iIndexIcon = 0; iIndexIcon < iPeopleForwardTarget; iIndexIcon++)
        {
            leftPeople.Add(Random.Range(iMyLevla, iUpLevelFloor + 1));
        }

        List<int> RightPerrson = new List<int>();
        for (iIndexIcon = 0; iIndexIcon < iPeopleBackTarget; iIndexIcon++)
        {
            RightPerrson.Add(Random.Range(iDownLevelFloor, iMyLevla + 1));
        }

        // Both int lists are sorted ascending then reversed, so rows run from the highest distance
        // down on each side of the player.
        leftPeople.Sort();
        RightPerrson.Sort();

        leftPeople.Reverse();
        RightPerrson.Reverse();

        //顺序
        int iPaihangLine = 1;PaiHangName namelist = new PaiHangName();
        namelist.Init();
        // Front rivals get rank IDs from playerRank - frontTarget up to playerRank - 1.
        int iMigong = iMyPaihang - iPeopleForwardTarget;

        for (int i = 0; i < leftPeople.Count; i++)
        {
            int imp_IndexName = namelist.GetNewName();
            PaiHangLine.SaveOnly(iMigong, namelist.strPlayerName[imp_IndexName], leftPeople[i], false, imp_IndexName, iPaihangLine);
            iPaihangLine++; iMigong++;
        }
        if (iMigong != iMyPaihang)
        {
            Debug.LogError("低级错误");
        }
        PaiHangLine.SaveOnly(iMigong, pName, iMyLevla, true, -1, iPaihangLine);
        iPaihangLine++; iMigong++;
        for (int i = 0; i < RightPerrson.Count; i++)
        {
            int imp_IndexName2 = namelist.GetNewName();
            // Same slot offset as in ResetMyPaihang, so the rivals take slot arguments 1..18.
            PaiHangLine.SaveOnly(iMigong, namelist.strPlayerName[imp_IndexName2], RightPerrson[i], false, imp_IndexName2, iPaihangLine-1);
            iPaihangLine++; iMigong++;
        }

        ShowPaihangRecord();
    }
    /// <summary>
    /// 展示 排行榜
    /// </summary>
    private void ShowPaihangRecord() 
    {
        int iMyLevla = GodBLL.HighMeter;
        PaiHangName namelist = new PaiHangName();
        string pName = dradevan.Tools.ConstValue.playerName;
        List<MiniPaiHangLine> mypaList = new List<MiniPaiHangLine>();
        for (int i = 0; i < iPeopleOnRecord - 1; i++)
        {
            if (!PlayerPrefs.HasKey("KeyPaihangbang_" + (i + 1).ToString()))
                Debug.LogError("yanzhong bug");

            string strValue = PlayerPrefs.GetString("KeyPaihangbang_" + (i + 1).ToString());

            MiniPaiHangLine mypa = new MiniPaiHangLine();
            mypa.Init(strValue,false);
            mypaList.Add(mypa);
        }
        MiniPaiHangLine m_mypa = new MiniPaiHangLine();
        if (!PlayerPrefs.HasKey("KeyPaihangbang_Self"))
            Debug.LogError("yanzhong bug");
        string strValue_my = PlayerPrefs.GetString("KeyPaihangbang_Self");
        m_mypa.Init(strValue_my, true);
        // Player's row on a ten-row page: rank 57 gives row 7, and rank 60 gives row 10 instead of
        // 0.
        int iLineSel = m_mypa.iPaihangID % iPeopleOnPaihang;
        if (iLineSel == 0)
            iLineSel = 10;

        // iMyOrder is the self line's saved slot. Dropping iMyOrder - iLineSel leading rivals
        // leaves exactly iLineSel - 1 rivals above the player. Example: slot 10 on row 7 drops 3.
        for (int i = 0; i < m_mypa.iMyOrder - iLineSel; i++)
        {
            mypaList.RemoveAt(0);
        }

        int k = 0;
        // Rivals above the player: list index k is drawn at y = 289 - 70k.
        for (; k < iLineSel - 1; k++)
        {
            GameObject obj = Instantiate(objPrefLine, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            obj.transform.parent = objParent.transform;
            obj.transform.localPosition = new Vector3(0, pos_y - (k + 1-1) * iHeight_OneLine, 0);
            obj.transform.localScale = new Vector3(1, 1, 1);
            var lt2 = obj.GetComponent<PaiHangLine>();
            lt2.Init(mypaList[k].iPaihangID.ToString(), namelist.strPlayerName[mypaList[k].iIndexName], mypaList[k].iMeterBest.ToString(), false);
            obj.SetActive(true);
        }

        GameObject obj0 = Instantiate(objPrefLine, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        obj0.transform.parent = objParent.transform;
        obj0.transform.name = pName;
        // Player row at y = 289 - 70·(iLineSel - 1), directly below the last rival drawn above.
        obj0.transform.localPosition = new Vector3(0, pos_y - (iLineSel - 1) * iHeight_OneLine, 0);
        obj0.transform.localScale = new Vector3(1, 1, 1);
        var lt25 = obj0.GetComponent<PaiHangLine>();
        lt25.Init(m_mypa.iPaihangID.ToString(), pName, m_mypa.iMeterBest.ToString(), true);
        obj0.SetActive(true);

        // Remaining rivals continue with the same list index k but one row lower to leave the
        // player's row free. k stops at 9, so a page holds 9 rivals plus the player.
        for (; k < 9; k++)
        {
            GameObject obj = Instantiate(objPrefLine, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            obj.transform.parent = objParent.transform;
            obj.transform.localPosition = new Vector3(0, pos_y - (k + 1) * iHeight_OneLine, 0);
            obj.transform.localScale = new Vector3(1, 1, 1);
            var lt2 = obj.GetComponent<PaiHangLine>();
            lt2.Init(mypaList[k].iPaihangID.ToString(), namelist.strPlayerName[mypaList[k].iIndexName], mypaList[k].iMeterBest.ToString(), false);
            obj.SetActive(true);
        }
    
    }
    /// <summary>
    /// 重新生成排行榜
    /// </summary>
    private void InitNewRecord() 
    {
        //预计算
        #region 算排行
        int iMyLevla = GodBLL.HighMeter;
        float fMyLevel = iMyLevla;
        string pName = dradevan.Tools.ConstValue.playerName;

        float fBrilliantMeter = -Mathf.Log(1.0f / fPopulation, fDishu);
        float fScaleX = fBrilliantDis / fBrilliantMeter;
        float GetPopulationFront = Mathf.Pow(fDishu, -fMyLevel / fScaleX) * fPopulation;
        float GetPopulationBack = Mathf.Pow(fDishu, -fMyLevel / fScaleX) * fPopulation / (1.0f / Mathf.Log(fDishu));

        int iMyPaihang = Mathf.CeilToInt(GetPopulationFront);
        float fScaleY = 1.0f * iPeopleOnPaihang / GetPopulationBack;
        fScaleY *= fScaleX;
        float fLimit = Mathf.Log(fPopulation / iPeopleOnPaihang, fDishu) * fScaleX;
        if (fLimit < fMyLevel)
        {
            float fTolerate = iPeopleOnPaihang * fScaleX / (Mathf.Pow(fDishu, -fLimit / fScaleX) * fPopulation * Mathf.Log(fDishu));
            fScaleY = fTolerate;
        }
        float fMyLevelDownLimit = fMyLevel - fScaleY;
        fMyLevelDownLimit = Mathf.Max(fMyLevelDownLimit, 0);
        float fMyLevelUpLimit = fMyLevel + fScaleY;
        int iUpLevelFloor = Mathf.FloorToInt(fMyLevelUpLimit + 0.5f);
        int iDownLevelFloor = Mathf.FloorToInt(fMyLevelDownLimit + 0.5f);
        #endregion
        #region 获取 老的数据
        List<MiniPaiHangLine> mypaList = new List<MiniPaiHangLine>();
        List<MiniPaiHangLine> mypa_FrontList = new List<MiniPaiHangLine>();
        List<MiniPaiHangLine> mypa_BackList = new List<MiniPaiHangLine>();

        PaiHangName m_phn = new PaiHangName();
        m_phn.Init();

        for (int i = 0; i < iPeopleOnRecord - 1; i++)
        {
            if (!PlayerPrefs.HasKey("KeyPaihangbang_" + (i + 1).ToString()))
                Debug.LogError("yanzhong bug");
            string strValue = PlayerPrefs.GetString("KeyPaihangbang_" + (i + 1).ToString());
            MiniPaiHangLine mypa = new MiniPaiHangLine();
            mypa.Init(strValue,false);
            mypaList.Add(mypa);

            m_phn.bSelected[mypaList[i].iIndexName] = true;
            //筛选
            if (mypaList[i].iMeterBest >= iDownLevelFloor)
            {
                if (mypaList[i].iMeterBest > iMyLevla)
                {
                    mypa_FrontList.Add(mypaList[i]);
                }
                else
                {
                    mypa_BackList.Add(mypaList[i]);
                }
            }
        }
        #endregion
        #region 如果 上层数据 异常大
        // The last front rival in stored order sets a floor one rank ID past it. Example: model
        // rank 40 and last front ID 45 give 46.
        if (mypa_FrontList.Count != 0)
        {
            int iTopLimit = mypa_FrontList[mypa_FrontList.Count - 1].iPaihangID + 1;
            iMyPaihang = Mathf.Max(iTopLimit, iMyPaihang);
        }
        #endregion
        #region 随机组装 排行榜
        int iPeopleForwardTarget = iPeopleForward;
        int iPeopleBackTarget = iPeopleBack;
        if (iMyPaihang <= iPeopleForward)
        {
            iPeopleForwardTarget = iMyPaihang - 1;
            iPeopleBackTarget = iPeopleOnRecord - 1 - iPeopleForwardTarget;
        }
        //过滤散了的异常值
        #region 找不到合适数据 自己造假
        for (int i = mypa_FrontList.Count; i < iPeopleForwardTarget; i++)
        {
            mypa_FrontList.Add(new MiniPaiHangLine(m_phn.GetNewName(), Random.Range(iMyLevla, iUpLevelFloor + 1)));
        }
        mypa_FrontList.Sort();
        mypa_FrontList.Reverse();

        for (int i = mypa_BackList.Count; i < iPeopleBackTarget; i++)
        {
            mypa_BackList.Add(new MiniPaiHangLine(m_phn.GetNewName(), Random.Range(iDownLevelFloor, iMyLevla + 1)));
        }
        mypa_BackList.Sort();
        mypa_BackList.Reverse();
        #endregion
        int iPaihangLine = 1; int iMigong = iMyPaihang - iPeopleForwardTarget;
        for (int i = 0; i < mypa_FrontList.Count; i++)
        {
            int imp_IndexName = mypa_FrontList[i].iIndexName;
            PaiHangLine.SaveOnly(iMigong, m_phn.strPlayerName[imp_IndexName],
                mypa_FrontList[i].iMeterBest, false, imp_IndexName, iPaihangLine);
            iPaihangLine++; iMigong++;

        }
        // Holds only when the front list ended with exactly iPeopleForwardTarget rivals.
        if (iMigong != iMyPaihang)
        {
            Debug.LogError("低级错误");
        }
        PaiHangLine.SaveOnly(iMigong, pName, iMyLevla, true, -1, iPaihangLine);
        iPaihangLine++; iMigong++;

        for (int i = 0; i < mypa_BackList.Count; i++)
        {
            int imp_IndexName = mypa_BackList[i].iIndexName;
            PaiHangLine.SaveOnly(iMigong, m_phn.strPlayerName[imp_IndexName],
               mypa_BackList[i].iMeterBest, false, imp_IndexName, iPaihangLine - 1);
            iPaihangLine++; iMigong++;
        }
        #endregion
        ShowPaihangRecord();
    }
    /// <summary>
    /// Returns to the screen chosen by enum_enterView, then destroys this object immediately so the
    /// panel is gone in the same frame.
    /// </summary>
    public void ClickX()
    {
        switch (enum_enterView)
        {
            case EnterViewType.SelectStage:
                GodBLL.viewButtom = Enum_viewButtom.SelectStage;
                break;
            case EnterViewType.EndlessView:
                if (Footprint_CS.isOpenFoot)
                {
                    Footprint_CS.Popup().obj.SetActive(true);
                    Footprint_CS.Clear();
                }
                break;
        }
        DestroyImmediate(gameObject);
    }
}
