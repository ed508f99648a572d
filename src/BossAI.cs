/*
 * Drives a boss's timing and difficulty choice, and builds its skills from tables and XML under
 * StreamingAssets/BossAiData. The static InitReadExcelData fills three flat tables (boss, skill,
 * posture) from .bin files through ReadExcel, and caches difficulty XML by file name. Its callback
 * fires once all four loads have counted in through the shared nReadCount. Each instance's Start
 * reuses or loads its own difficulty groups, then runs LoadBossList, which polls until the tables
 * are complete, adds skill and posture components, and sets bLoadSkillSuccessful. After
 * SetActive(true) succeeds, Update waits out a health-scaled common cooldown while idle, asks
 * BasicBoss.ins to cast a skill of the current difficulty, and advances through difficulty
 * sequences chosen by elapsed time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Globalization;
using System.Xml;
using dradevan.Data;
using dradevan.Tools;

public class BossAI : MonoBehaviour
{
    delegate void DelegFuncVoid();
    [HideInInspector]
    private bool bActive ;
    [HideInInspector]
    public bool bIdle = true;

    /// <summary>
    /// Base name of the difficulty XML; ".xml" is appended when it is looked up in the cache and
    /// when it is loaded.
    /// </summary>
    public string xmlBossAi = string.Empty;
    /// <summary>
    /// The common cooldown runs from fCommonCD_max at full health toward fCommonCD_min as health
    /// falls; see UpdateIdle.
    /// </summary>
    public float fCommonCD_max = 3.0f;
    public float fCommonCD_min = 2.0f;
    /// <summary>
    /// Seconds of active time per difficulty level: level = floor(fTimeTotal / fChangeDifficulty),
    /// so with 20 a boss active for 45 seconds is at level 2.
    /// </summary>
    public float fChangeDifficulty = 20.0f;
    private float fCd_Cur;
    /// <summary>
    /// Active time since the last SetActive(true); it grows only on frames where Update gets past
    /// its pause checks.
    /// </summary>
    private float fTimeTotal;

    /// <summary>
    /// Difficulty levels from the XML: each entry is an ArrayList of sequences, and each sequence
    /// is an ArrayList of int difficulties.
    /// </summary>
    private ArrayList arrSkillDifficultyGroup;
    /// <summary>
    /// The sequence being walked; nCurIndex is the position in it and nCurDifficulty the value at
    /// that position.
    /// </summary>
    private ArrayList arrDifficulty;
    private int nCurIndex = 0;
    /// <summary>
    /// One-shot action that Update runs in place of the next idle tick; set by ReadyForUltimate.
    /// </summary>
    private DelegFuncVoid PauseIdle;
    private DelegFuncVoid ResumeIdle;

    private int nCurDifficulty;

    private bool bLoadSkillSuccessful;

    #region excel数据读取相关
    private static SortedList<string, int> bossList = null;
    public static SortedList<string, int> postureList = null;
    private static SortedList<string, int> skillList = null;

    #region 从excel里读取数据(读取.bin文件)

    /// <summary>
    /// Parsed difficulty groups keyed by XML file name, shared by every instance for the life of
    /// the program.
    /// </summary>
    private static SortedList<string, ArrayList> staticSkillDifficultyGroups = new SortedList<string, ArrayList>();

    /// <summary>
    /// Each table is stored flat: row count, column count, then a header row and the data rows,
    /// cell by cell; ReadExcel fills them.
    /// </summary>
    private static List<object> bossExcel = new List<object>();
    private static List<object> skillExcel = new List<object>();
    private static List<object> postureExcel = new List<object>();

	public delegate  void EndReading();
    private static EndReading FuncEndReading = null;
    /// <summary>
    /// Counts finished loads toward four (three tables plus the XML pass); reaching four runs
    /// FuncEndReading once and resets to zero.
    /// </summary>
    private static int nReadCount = 0;

    /// <summary>
    /// Indexed by posture ID, so a posture used by several skills gets only one Common_Posture
    /// component.
    /// </summary>
    private bool[] bLoadedPosture;
    /// <summary>
    /// g_nCurRow and g_skill carry the current skill-table row and the skill under construction
    /// between LoadSkillList, LoadOneSkill and LoadOneStep, so those coroutines must run one at a
    /// time.
    /// </summary>
    private int g_nCurRow;
    private FarNormal2_Zhutian g_skill;
    #endregion
    #endregion
    /// <summary>
    /// The static column maps are built once for all instances. With an empty xmlBossAi nothing is
    /// loaded and bLoadSkillSuccessful stays false, so SetActive(true) keeps retrying.
    /// </summary>
    void Start()
    {
        if (bossList == null)
        {
            InitBossList();
        }

        if (postureList == null)
        {
            InitPostureList();
        }

        if (skillList == null)
        {
            InitSkillList();
        }

        if (xmlBossAi != string.Empty)
        {
            if (staticSkillDifficultyGroups.ContainsKey(xmlBossAi+".xml"))
            {
                arrSkillDifficultyGroup= staticSkillDifficultyGroups[xmlBossAi + ".xml"];
            }
            else
            {
                arrSkillDifficultyGroup = new ArrayList();
                // The list exists before loading starts, and LoadPostures_ fills this same object
                // in place.
                LoadPostures(xmlBossAi + ".xml");
            }

            StartCoroutine(LoadBossList());
        }

    }

    void Update()
    {
        if (!bActive)
        {
            return;
        }
		if (GameMainBLL.isPauseAllExceptHero) {
			return;
		}

        if(Time.timeScale == 0)
        { return; }

        // Counted only past the checks above, so inactive or paused time does not raise the
        // difficulty level.
        fTimeTotal += Time.deltaTime;

        if (bIdle)
        {
            // A pending PauseIdle replaces this tick: it runs once, is cleared, and leaves the
            // boss non-idle until EndUltimate or another reset sets bIdle again.
            if (PauseIdle != null)
            {
                PauseIdle();
                bIdle = false;
                PauseIdle = null;
            }
            else
            {
                UpdateIdle();
            }
           
        }
    }

    void UpdateIdle()
    {
        fCd_Cur += Time.deltaTime;
        // Health fraction blends the two cooldowns: with max 3, min 2 and 25% health, 0.25*3 +
        // 0.75*2 = 2.25 seconds. When max life is 0.1 or less, the max cooldown is used.
        float fCommonCD = fCommonCD_max;

        if (BasicBoss.ins.fBossMaxLife > 0.1)
        {
            float Per = BasicBoss.ins.fBossLife / BasicBoss.ins.fBossMaxLife;
            fCommonCD = Per * fCommonCD_max + (1.0f - Per) * fCommonCD_min;
        }

        if (fCd_Cur > fCommonCD)
        {
            Enum_BossSkillType eSkillType = Enum_BossSkillType.farSkill_normal;

            // On failure the cooldown restarts from zero and the difficulty still advances, so the
            // next try comes a full cooldown later at the next value.
            if (!BasicBoss.ins.CastSkill(eSkillType, nCurDifficulty))
            {
                Debug.Log("BossAi.UpdateIdle出现意外，缺少指定难度为"+nCurDifficulty.ToString()+"的技能");
                fCd_Cur = 0;
                RefreshDifficulty();
                return;
            }

            // fCd_Cur is left as it is here; ResetCommonCD or IncompleteReset can clear it from
            // outside.
            RefreshDifficulty();
            bIdle = false;
            
        }
    }

    /// <summary>
    /// Steps to the next value in the current sequence, and picks a fresh sequence when there is
    /// none yet or the last value was used. With [1,2,3] the values go 1, 2, 3, then a new sequence
    /// starts at its index 0.
    /// </summary>
    void RefreshDifficulty()
    {
        if (arrDifficulty == null || nCurIndex == arrDifficulty.Count -1 )
        {
            RefreshDifficulty_();
        }
        else
        {
            nCurIndex++;
        }

        nCurDifficulty = (int)(arrDifficulty[nCurIndex]);    
    }

    void RefreshDifficulty_()
    {
        // Elapsed time picks the level, clamped to the highest defined level; for example 45 s
        // with fChangeDifficulty 20 gives level 2.
        int nCurLevel = Mathf.FloorToInt(fTimeTotal / fChangeDifficulty);

        if (nCurLevel >= arrSkillDifficultyGroup.Count)
        {
            nCurLevel = arrSkillDifficultyGroup.Count - 1;
        }
        // Empty levels are skipped downward to the nearest lower level that has sequences.
        while(((ArrayList)arrSkillDifficultyGroup[nCurLevel]).Count == 0)
        {
             nCurLevel--;
             if (nCurLevel == -1)
             {
                 Debug.Log("RefreshDifficulty_了个去，没有最低难度的技能组");
             }
        }
        ArrayList tempGroup = (ArrayList)(arrSkillDifficultyGroup[nCurLevel]);
        // Unity's integer Random.Range excludes its upper bound, so any sequence in the level can
        // be picked.
        arrDifficulty = ((ArrayList)tempGroup[Random.Range(0, tempGroup.Count)]);

        nCurIndex = 0;
    }

	void SetActiveWhenSkillSuccessful(){
		SetActive (true);
	}
    public void SetActive(bool bActive_)
    {
		// Activation waits for LoadBossList: the request is retried every second through Invoke
		// until bLoadSkillSuccessful is true. Deactivation applies at once.
		if (bActive_ && !bLoadSkillSuccessful) {
			Invoke("SetActiveWhenSkillSuccessful", 1.0f);
			return;
		}


        bActive = bActive_;
        bIdle = true;
        if (bActive)
        {
            // When fCommonCD_min does not exceed fCommonCD_max, starting at the max cooldown makes
            // the first UpdateIdle tick already pass it, so the first skill comes almost at once;
            // elapsed time restarts at level 0.
            fCd_Cur = fCommonCD_max;
            fTimeTotal = 0.0f;
            RefreshDifficulty();
        }

    }

    public bool IsActive()
    {
        return bActive;
    }

    /// <summary>
    /// 重置公共cd
    /// </summary>
    public void ResetCommonCD()
    {
        fCd_Cur = 0.0f;
    }
    /// <summary>
    /// Returns to idle and restarts the cooldown from zero, without touching elapsed time or the
    /// difficulty sequence.
    /// </summary>
    public void IncompleteReset()
    {
        bIdle = true;
        ResetCommonCD();
    }

 

    /// <summary>
    /// 得到下个技能类型---step
    /// </summary>
    /// <param name="skillType"></param>
    /// <returns></returns>
    Enum_BossSkillType GetNextSkillType(Enum_BossSkillType skillType)
    {
        // Relies on enum order: the first three cases step to the next numeric value, and
        // meleeSkill_normal wraps to farSkill_mayStrike, giving a cycle; any other value returns
        // typeSize.
        switch (skillType)
        {
            case Enum_BossSkillType.farSkill_mayStrike:
            case Enum_BossSkillType.farSkill_normal:
            case Enum_BossSkillType.meleeSkill_mayStrike:
                {
                    skillType = (Enum_BossSkillType)((int)skillType + 1);
                    return skillType;
                }
           
            case Enum_BossSkillType.meleeSkill_normal:
                return Enum_BossSkillType.farSkill_mayStrike;
                
            default:
                Debug.Log("XXX");
                return Enum_BossSkillType.typeSize;
               
        }
    }


    #region 从外部文件(.xml文件)读取技能难度数据到arrSkillDifficultyGroup
    /// <summary>
    /// Does nothing when GameMainBLL.ins is null. The coroutine runs on GameMainBLL.ins, not on
    /// this component.
    /// </summary>
    void LoadPostures(string name)
    {
        if (GameMainBLL.ins == null)
        {
            return;
        }
        string dirPath = Path.Combine(Application.streamingAssetsPath, "BossAiData");
        string path = Path.Combine(dirPath, name);
        path = DataReader.GetWWWPath(path);
        GameMainBLL.ins.StartCoroutine(LoadPostures_(path));
    }

    IEnumerator LoadPostures_(string path)
    {
        // Each pass samples the shared counter, waits a frame, and goes on only if no other loader
        // bumped it meanwhile, then bumps it itself; loaders using this loop therefore start at
        // most one per frame.
        while (true)
        {
            int nCurCount = BasicBoss.g_nFrameCount;
            yield return 1;
            if (nCurCount == BasicBoss.g_nFrameCount)
            {
                ++BasicBoss.g_nFrameCount;
                break;
            }
        }

        string xml = null;
        WWW www = new WWW(path);
        yield return www;

        xml = www.text;

        int i = 0;
        XmlElement e = null;
        XmlElement DifficultyGroup = null;
        string strTmp = null;
        try
        {
            // Each child of Root is one difficulty level, by position; each of its children holds
            // a difficulty attribute of comma-separated ints, so "1,2,2" becomes the sequence
            // [1,2,2].
            XmlDocument doc = ConstTools.GetXmlDocument(xml);
            XmlElement root = doc.SelectSingleNode("Root") as XmlElement;

            // Filled in place, so this instance's list grows as parsing proceeds; on an exception
            // the error is logged and the entries added so far remain.
            arrSkillDifficultyGroup.Clear();
            for (i = 0; i < root.ChildNodes.Count; i++)
            {

                ArrayList group = new ArrayList();

                e = root.ChildNodes[i] as XmlElement;
                for (int j = 0; j < e.ChildNodes.Count; j++)
                {
                    DifficultyGroup = e.ChildNodes[j] as XmlElement;
                    strTmp = DifficultyGroup.GetAttribute("difficulty");
                    string[] arrDifficultyNumber = strTmp.Split(',');
                    ArrayList difficulty_ = new ArrayList();

                    for (int k = 0; k < arrDifficultyNumber.Length; k++)
                    {
                        difficulty_.Add(int.Parse(arrDifficultyNumber[k]));
                    }

                    group.Add(difficulty_);

                }
                arrSkillDifficultyGroup.Add(group);
            }

            // The same list object goes into the cache, so later instances share it.
            staticSkillDifficultyGroups[xmlBossAi] = arrSkillDifficultyGroup;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }
    #endregion

    #region 从外部文件(.xml文件)读取技能难度数据到staticSkillDifficultyGroups
    /// <summary>
    /// Same folder, path handling and frame gate as LoadPostures, but the result goes only to the
    /// cache, under the file name.
    /// </summary>
    static void StaticLoadPostures(string name)
    {
        string dirPath = Path.Combine(Application.streamingAssetsPath, "BossAiData");
        string path = Path.Combine(dirPath, name);
        path = DataReader.GetWWWPath(path);
        GameMainBLL.ins.StartCoroutine(StaticLoadPostures_(path,name));
    }

    static IEnumerator StaticLoadPostures_(string path, string name)
    {
        while (true)
        {
            int nCurCount = BasicBoss.g_nFrameCount;
            yield return 1;
            if (nCurCount == BasicBoss.g_nFrameCount)
            {
                ++BasicBoss.g_nFrameCount;
                break;
            }
        }

        string xml = null;
        WWW www = new WWW(path);
        yield return www;

        xml = www.text;

        int i = 0;
        XmlElement e = null;
        XmlElement DifficultyGroup = null;
        string strTmp = null;
        try
        {
            XmlDocument doc = ConstTools.GetXmlDocument(xml);
            XmlElement root = doc.SelectSingleNode("Root") as XmlElement;
            // Built in a separate list and stored only after the whole file parses, so a cached
            // entry is never partial; on failure no entry is stored for that name.
            ArrayList tmp = new ArrayList();

            for (i = 0; i < root.ChildNodes.Count; i++)
            {

                ArrayList group = new ArrayList();

                e = root.ChildNodes[i] as XmlElement;
                for (int j = 0; j < e.ChildNodes.Count; j++)
                {
                    DifficultyGroup = e.ChildNodes[j] as XmlElement;
                    strTmp = DifficultyGroup.GetAttribute("difficulty");
                    string[] arrDifficultyNumber = strTmp.Split(',');
                    ArrayList difficulty_ = new ArrayList();

                    for (int k = 0; k < arrDifficultyNumber.Length; k++)
                    {
                        difficulty_.Add(int.Parse(arrDifficultyNumber[k]));
                    }

                    group.Add(difficulty_);

                }
                tmp.Add(group);
            }

            staticSkillDifficultyGroups[name] = tmp;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }
    #endregion

    #region 初始化excel各表的列索引
    /// <summary>
    /// Maps each header name to its column index; cell (row, col) sits at row * columnCount + col +
    /// columnCount + 2. With 4 columns, row 0 of the AI file column (2) is at 0*4 + 2 + 6 = 8.
    /// </summary>
    static void InitBossList()
    {
        bossList = new SortedList<string, int>();
        bossList["BossID"] = 0;
        bossList["Boss名称"] = 1;
        bossList["对应aiXML文件名"] = 2;
        bossList["技能ID"] = 3;
    }


    static void InitPostureList()
    {
        postureList = new SortedList<string, int>();
        postureList["招式ID"] = 0;
        postureList["招式名称"] = 1;
        postureList["生成物品名称"] = 2;
        postureList["类型"] = 3;//0直线型,1起点终点型
        postureList["X"] = 4;
        postureList["Y"] = 5;
        postureList["Z"] = 6;
        postureList["终点"] = 7;
        postureList["预警特效生成点"] = 8;
        postureList["预警特效名称"] = 9;
        postureList["速度"] = 10;
        postureList["加速度"] = 11;
        postureList["物品生成延迟时间"] = 12;
        postureList["启动移动延迟时间"] = 13;
        postureList["到达终点时间"] = 14;
    }

    static void InitSkillList()
    {
        skillList = new SortedList<string, int>();
        skillList["技能ID"] = 0;
        skillList["技能名称"] = 1;
        skillList["招式顺序ID"] = 2;
        skillList["技能难度"] = 3;
        skillList["步骤类型"] = 4;            //0 - 横向移动步骤, 1 - 等待步骤, 2 - 招式步骤,3---纵向移动    
        skillList["移动目的跑道类型"] = 5;
        skillList["移动动作ID"] = 6;          //移动时播放的动作id，XX表示0
        skillList["移动速度"] = 7;
        skillList["等待时长"] = 8;            //单位为秒
        skillList["招式ID"] = 9;
        skillList["招式名称"] = 10;
        skillList["招式动作ID"] = 11;         //播放的动作
    }

    /// <summary>
    /// 读取boss相关的数据表
    /// </summary>
    /// <param name="func">读取完成的回调</param>
    public static void InitReadExcelData(EndReading func)
    {
        // When all three tables already hold data, the callback runs at once and nothing is
        // reloaded.
        if (bossExcel.Count > 0 && skillExcel.Count > 0 && postureExcel.Count > 0)
        {
            if (func != null)
            {
                func();
            }
            return;
        }
        string dirPath = Path.Combine(Application.streamingAssetsPath, "BossAiData");

        // Callback and counter are shared statics; the callback runs when the three ReadExcel
        // calls and InitReadAiXml have each counted in.
        FuncEndReading = func;
        nReadCount = 0;
        DataReader.Load(dirPath + "/BossList.bin", GodBLL.ins, ReadExcel, bossExcel);
        DataReader.Load(dirPath + "/SkillList.bin", GodBLL.ins, ReadExcel, skillExcel);
        DataReader.Load(dirPath + "/PostureList.bin", GodBLL.ins, ReadExcel, postureExcel);

        // 读取其他外部文件(xml)
        GameMainBLL.ins.StartCoroutine(InitReadAiXml());
    }

    static IEnumerator InitReadAiXml()
    {
        if (bossList == null)
        {
            InitBossList();
        }

        while (true)
        {
            // Polls each frame until the table holds its two counts and all (rows+1)*cols cells; 3
            // rows by 4 columns is complete at 18 entries.
            if (bossExcel.Count >= 2)
            {
                int t1 = (int)bossExcel[0];
                int t2 = (int)bossExcel[1];
                if (bossExcel.Count == (t1 + 1) * t2 + 2)
                {
                    break;
                }
                yield return 1;
            }
            else
            {
                yield return 1;
            }
        }

        int iRow = (int)bossExcel[0];
        int iCol = (int)bossExcel[1];
        // Skips the two counts and the header row of iCol cells.
        int nOffset = iCol + 2;

        int colData = bossList["对应aiXML文件名"];

        List<string> aiFiles = new List<string>();

        for (int i = 0; i < iRow; i++)
        {
            string strBossAi = (string)bossExcel[i * iCol + colData + nOffset];

            // Each distinct file name is requested once, and names already cached are not
            // reloaded.
            if (aiFiles.Contains(strBossAi))
            {
                continue;
            }
            aiFiles.Add(strBossAi);

            if (!staticSkillDifficultyGroups.ContainsKey(strBossAi))
            {
                StaticLoadPostures(strBossAi);
            }
        }

        while (true)
        {
            // Finishes only when the cache holds an entry for every distinct file name named by
            // the boss rows.
            if (aiFiles.TrueForAll(staticSkillDifficultyGroups.ContainsKey))
            {
                /*
                 * 1.excel：BossList
                 * 2.excel：SkillList
                 * 3.excel：PostureList
                 * 4.外部文件：技能难度数据(xml)
                 * 
                 */
                ++nReadCount;
                if (nReadCount == 4 && FuncEndReading != null)
                {
                    FuncEndReading();
                    nReadCount = 0;
                    FuncEndReading = null;
                }

                Debug.Log("bossAi读取OK");
                break;
            }
            yield return 1;
        }


    }
    #endregion

    #region Boss战的技能加载

    IEnumerator LoadBossList()
    {
        // Cleared first, so SetActive(true) keeps deferring until the whole skill build below has
        // finished.
        bLoadSkillSuccessful = false;
        
        //判断excel是否读完
        while (true)
        {
            if (bossExcel.Count >= 2)
            {
                int t1 = (int)bossExcel[0];
                int t2 = (int)bossExcel[1];
                if (bossExcel.Count == (t1 + 1) * t2 + 2)
                {
                    break;
                }
                yield return 1;
            }
            else
            {
                yield return 1;
            }
        }

        int iRow = (int)bossExcel[0];
        int iCol = (int)bossExcel[1];
        int nOffset = iCol + 2;

        int colID = bossList["BossID"];
        int colData = bossList["技能ID"];

        string skills = null;

        for (int i = 0; i < iRow; i++)
        {
            string strTmp = (string)bossExcel[i * iCol + colID + nOffset];
            int nBossID = int.Parse(strTmp);
            // The first row whose BossID matches this boss supplies the skill ID list, separated
            // by commas.
            if (nBossID == BasicBoss.ins.BossID)
            {
                skills = (string)bossExcel[i * iCol + colData + nOffset];
                break;
            }
        }

        if (skills == null)
        {
            Debug.LogError("找不到的bossID" + BasicBoss.ins.BossID.ToString());            
        }

        string[] skillIDs = skills.Split(',');

        //判断excel是否读完
        while (true)
        {
            if (skillExcel.Count >= 2)
            {
                int t1 = (int)skillExcel[0];
                int t2 = (int)skillExcel[1];
                if (skillExcel.Count == (t1 + 1) * t2 + 2)
                {
                    break;
                }
                yield return 1;
            }
            else
            {
                yield return 1;
            }
        }

        //判断excel是否读完
        while (true)
        {
            if (postureExcel.Count >= 2)
            {
                int t1 = (int)postureExcel[0];
                int t2 = (int)postureExcel[1];
                if (postureExcel.Count == (t1 + 1) * t2 + 2)
                {
                    break;
                }
                yield return 1;
            }
            else
            {
                yield return 1;
            }
        }

        //读取最大招式ID
        iRow = (int)postureExcel[0];
        iCol = (int)postureExcel[1];
        nOffset = iCol + 2;
        colID = postureList["招式ID"];
        // Takes the last row's posture ID as the largest, which holds when posture rows are sorted
        // by ascending ID, as LoadPosture's early stop also needs; the array gets that ID plus one
        // slots.
        string strTmp_ = (string)postureExcel[(iRow - 1) * iCol + colID + nOffset];
        int iMaxPosture = int.Parse(strTmp_);
        bLoadedPosture = new bool[iMaxPosture + 1];

        // Every skill is built before the FarNormalSkill components are collected for
        // BasicBoss.ins.
        yield return StartCoroutine(LoadSkillList(skillIDs, skillExcel, postureExcel));
        BasicBoss.ins.fnSkills = GetComponents<FarNormalSkill>();

        bLoadSkillSuccessful = true;

        yield return 0;
    }

    /// <summary>
    /// The scan moves forward and never restarts at row 0, so skill IDs must be listed in table
    /// order, with each skill's rows contiguous. For IDs "101,102" over rows 101,101,102: 101
    /// matches row 0, LoadOneSkill consumes rows 0–1 and leaves g_nCurRow at 2, where 102 matches.
    /// </summary>
    public IEnumerator LoadSkillList(string[] skillIDs, List<object> skillExcel, List<object> postureExcel)
    {

        int iRow = (int)skillExcel[0];
        int iCol = (int)skillExcel[1];
        int nOffset = iCol + 2;

        int colID = skillList["技能ID"];

        int iCurRow = 0;

        for (int i = 0; i < skillIDs.Length; i++)
        {
            while (iCurRow < iRow)
            {
                if ((string)skillExcel[iCurRow*iCol+colID+nOffset] == skillIDs[i])
                {
                    g_nCurRow = iCurRow;
                    
                    yield return StartCoroutine(LoadOneSkill(skillExcel, postureExcel, iRow, iCol, nOffset, colID));
                    // Resumes after the last row of the skill just built.
                    iCurRow = g_nCurRow;
                    break;
                }
                // Reaching the last row without a match logs the whole ID list and the ID not
                // found.
                if (iCurRow == iRow - 1)
                {
                    //做到这了，报错
                    string strLog = "应该是boss表里的技能数组有错误";
                    for (int j = 0; j < skillIDs.Length; j++)
                    {
                        strLog = strLog + ","+ skillIDs[j];
                    }
                    strLog = strLog + "问题项为" + skillIDs[i];
                    Debug.LogError(strLog);
                }

                ++iCurRow;
            }
        }

        yield return null;
    }

    public IEnumerator LoadOneSkill(List<object> skillExcel, List<object> postureExcel, int iRow, int iCol, int nOffset, int colID)
    {
        int iCurRow = g_nCurRow;

        // Each skill ID becomes its own FarNormal2_Zhutian component; Start is called directly, so
        // it runs now rather than when Unity would first call it.
        FarNormal2_Zhutian skill = gameObject.AddComponent<FarNormal2_Zhutian>();
        skill.Start();

        string skillID = (string)skillExcel[iCurRow * iCol + colID + nOffset];

		g_skill = skill;
        // Consecutive rows with the same skill ID are its steps; the shared g_nCurRow advances
        // with the local row so LoadSkillList knows where the skill ended.
        while (iCurRow < iRow)
        {
            if (skillID == (string)skillExcel[iCurRow*iCol+colID + nOffset])
            {
                yield return StartCoroutine(LoadOneStep(iCurRow,skillExcel,postureExcel,iCol,nOffset));
            }
            else
            {
                break;
            }
            ++iCurRow;
            ++g_nCurRow;
        }
        g_skill = null;
    }

    public IEnumerator LoadOneStep(int iCurRow, List<object> skillExcel, List<object> postureExcel, int iCol, int nOffset)
    {
        FarNormal2_Zhutian skill = g_skill;
        
        // Every step row writes nDifficulty, so the skill keeps the value from its last row.
        string strTmp = (string)skillExcel[iCurRow*iCol+skillList["技能难度"]+nOffset];
        skill.nDifficulty = int.Parse(strTmp);
        strTmp = (string)skillExcel[iCurRow*iCol+skillList["步骤类型"]+nOffset];
        Enum_SkillStep eStepType = (Enum_SkillStep)(int.Parse(strTmp));
        // Step type values follow the list in InitSkillList; an unknown value only logs and adds
        // no step.
        switch (eStepType)
        {
            case Enum_SkillStep.moveHori:
                BS_HoriMoveStep step1 = new BS_HoriMoveStep();
                step1.stepType = eStepType;

                strTmp = (string)skillExcel[iCurRow * iCol + skillList["移动目的跑道类型"] + nOffset];
                step1.eBH_Aim = (Enum_BossHorizonState)(int.Parse(strTmp));

                strTmp = (string)skillExcel[iCurRow * iCol + skillList["移动速度"] + nOffset];
                // The invariant culture parses decimal points the same way on every device locale.
                step1.fHSpeed = float.Parse(strTmp, CultureInfo.InvariantCulture);   

                strTmp = (string)skillExcel[iCurRow * iCol + skillList["移动动作ID"] + nOffset];
                if (strTmp == "XX")
                {
                    step1.iAnimatorID = 0;
                }
                else
                {
                    step1.iAnimatorID = int.Parse(strTmp);
                }

                skill.skillSteps.Add(step1);

                break;
            case Enum_SkillStep.wait:
                BS_WaitStep step2 = new BS_WaitStep();
                step2.stepType = eStepType;

                strTmp = (string)skillExcel[iCurRow * iCol + skillList["等待时长"] + nOffset];
                step2.fWaitTime = float.Parse(strTmp, CultureInfo.InvariantCulture);

                step2.timeOut = new BS_WaitStep.TimeOut(skill.EndTheStep);

                skill.skillSteps.Add(step2);
                break;
            case Enum_SkillStep.posture:
                BS_PostureStep step3 = new BS_PostureStep();
                step3.stepType = eStepType;
                step3.strPostureName = "Common_Posture";

                strTmp = (string)skillExcel[iCurRow * iCol + skillList["招式ID"] + nOffset];

                // The posture component is created before GetCommonPosture is given the step,
                // posture name and animation ID.
                yield return StartCoroutine(LoadOnePosture(strTmp, postureExcel));

                strTmp = (string)skillExcel[iCurRow * iCol + skillList["招式动作ID"] + nOffset];
                int iAni = int.Parse(strTmp);

                string subName = (string)skillExcel[iCurRow*iCol + skillList["招式名称"] + nOffset];
                skill.GetCommonPosture(ref step3, subName, iAni);

                skill.skillSteps.Add(step3);
                break;
            case Enum_SkillStep.moveVert:
                BS_VertMoveStep step4 = new BS_VertMoveStep();
                step4.stepType = eStepType;
                strTmp = (string)skillExcel[iCurRow * iCol + skillList["移动目的跑道类型"] + nOffset];
                step4.eBV_Aim = (Enum_BossDisState)(int.Parse(strTmp));

                strTmp = (string)skillExcel[iCurRow * iCol + skillList["移动速度"] + nOffset];
                step4.fVSpeed = float.Parse(strTmp, CultureInfo.InvariantCulture);

                strTmp = (string)skillExcel[iCurRow * iCol + skillList["移动动作ID"] + nOffset];
                if (strTmp == "XX")
                {
                    step4.iAnimatorID = 0;
                }
                else
                {
                    step4.iAnimatorID = int.Parse(strTmp);
                }

                skill.skillSteps.Add(step4);

                break;
            default:
                Debug.Log("XXSXX");
                break;
        }

        yield return null;
    }

    public IEnumerator LoadOnePosture(string strPostureID, List<object> postureExcel)
    {
        int nPostureID = int.Parse(strPostureID);

        // IDs must lie between 0 and the largest posture ID found in LoadBossList. The flag is set
        // before loading, so later steps with the same ID skip creation.
        if (bLoadedPosture[nPostureID])
        {
            yield return null; 
            yield break;
        }

        bLoadedPosture[nPostureID] = true;
        
        yield return StartCoroutine(LoadPosture(nPostureID, postureExcel));
    }

    public IEnumerator LoadPosture(int nPostureID, List<object> postureExcel)
    {
        // The component is added even if no row matches the ID.
        Common_Posture posture = gameObject.AddComponent<Common_Posture>();

        int iRow = (int)postureExcel[0];
        int iCol = (int)postureExcel[1];
        int nOffset = iCol + 2;
        int colID = postureList["招式ID"];

        int iCurRow = 0;

        //找到对应招式ID的所有行
        for (iCurRow = 0; iCurRow < iRow; ++iCurRow)
        {
            string strTmp = (string)postureExcel[iCurRow*iCol+postureList["招式ID"]+ nOffset];
            int iPostureID_Cur = int.Parse(strTmp);
            // Rows are taken as sorted by ID, so the first larger ID ends the search.
            if (iPostureID_Cur > nPostureID)
            {               
                break;
            }
            if (iPostureID_Cur == nPostureID)
            {
                // Yields one frame before each item, spreading a long posture over several frames.
                yield return 1;

                PostureItem itemTmp = new PostureItem();
                itemTmp.strItemName = (string)postureExcel[iCurRow * iCol + postureList["生成物品名称"] + nOffset];
                strTmp = (string)postureExcel[iCurRow * iCol + postureList["类型"] + nOffset];
                itemTmp.postureType = (Enum_BossPostureType)(int.Parse(strTmp));

                strTmp = (string)postureExcel[iCurRow * iCol + postureList["物品生成延迟时间"] + nOffset];
                itemTmp.fDelay = float.Parse(strTmp, CultureInfo.InvariantCulture);

  
                strTmp = (string)postureExcel[iCurRow * iCol + postureList["加速度"] + nOffset];
                itemTmp.fAccelerate = float.Parse(strTmp, CultureInfo.InvariantCulture);



                strTmp = (string)postureExcel[iCurRow * iCol + postureList["启动移动延迟时间"] + nOffset];
                itemTmp.fDelayMove = float.Parse(strTmp, CultureInfo.InvariantCulture);

                // Straight-line items read Z as distance, X as a lane state and Y as height;
                // start-and-end items read X, Y and Z as the start point and take the end point
                // from one "x,y,z" cell.
                if (itemTmp.postureType == Enum_BossPostureType.StraghtLine)
                {
                    strTmp = (string)postureExcel[iCurRow * iCol + postureList["Z"] + nOffset];
                    itemTmp.fDistance = float.Parse(strTmp, CultureInfo.InvariantCulture);

                    strTmp = (string)postureExcel[iCurRow * iCol + postureList["X"] + nOffset];
                    itemTmp.eHorizonState = (Enum_BossHorizonState)(int.Parse(strTmp));

                    strTmp = (string)postureExcel[iCurRow * iCol + postureList["Y"] + nOffset];
                    itemTmp.fHeight = float.Parse(strTmp, CultureInfo.InvariantCulture);

                    strTmp = (string)postureExcel[iCurRow * iCol + postureList["速度"] + nOffset];
                    itemTmp.fSpeed = float.Parse(strTmp, CultureInfo.InvariantCulture);                 
                }
                else if (itemTmp.postureType == Enum_BossPostureType.StartAndEndPt)
                {
                    strTmp = (string)postureExcel[iCurRow * iCol + postureList["Z"] + nOffset];
                    itemTmp.posStart.z = float.Parse(strTmp, CultureInfo.InvariantCulture);

                    strTmp = (string)postureExcel[iCurRow * iCol + postureList["X"] + nOffset];
                    itemTmp.posStart.x = float.Parse(strTmp, CultureInfo.InvariantCulture);

                    strTmp = (string)postureExcel[iCurRow * iCol + postureList["Y"] + nOffset];
                    itemTmp.posStart.y = float.Parse(strTmp, CultureInfo.InvariantCulture);

                    strTmp = (string)postureExcel[iCurRow * iCol + postureList["终点"] + nOffset];
                    string[] posEnd = strTmp.Split(',');
                    itemTmp.posEnd.x = float.Parse(posEnd[0], CultureInfo.InvariantCulture);
                    itemTmp.posEnd.y = float.Parse(posEnd[1], CultureInfo.InvariantCulture);
                    itemTmp.posEnd.z = float.Parse(posEnd[2], CultureInfo.InvariantCulture);
                    itemTmp.strWarning = (string)postureExcel[iCurRow * iCol + postureList["预警特效名称"] + nOffset];
                    // The warning position is parsed only when a warning effect is named, that is,
                    // not "XX" or "None".
                    if (itemTmp.strWarning != "XX" && itemTmp.strWarning != "None")
                    {
                        strTmp = (string)postureExcel[iCurRow * iCol + postureList["预警特效生成点"] + nOffset];

                        string[] posWarning = strTmp.Split(',');
                        itemTmp.posWarning.x = float.Parse(posWarning[0], CultureInfo.InvariantCulture);
                        itemTmp.posWarning.y = float.Parse(posWarning[1], CultureInfo.InvariantCulture);
                        itemTmp.posWarning.z = float.Parse(posWarning[2], CultureInfo.InvariantCulture);
                    }


                    strTmp = (string)postureExcel[iCurRow * iCol + postureList["到达终点时间"] + nOffset];
                    itemTmp.fTime_ItemFly = float.Parse(strTmp, CultureInfo.InvariantCulture);

                    // Called only after both points and the flight time have been filled in.
                    itemTmp.CalcSpeed();
                }

                // The posture's subName comes from its first matching row only.
                if (posture.postureItems.Count == 0)
                {
                    posture.subName = (string)postureExcel[iCurRow * iCol + postureList["招式名称"] + nOffset];
                }

                posture.postureItems.Add(itemTmp);
            }
        }



        yield return null;
    }

    #endregion

    #region 新版本读取excel的统一回调
    /// <summary>
    /// 读取.bin回调
    /// </summary>
    /// <param name="r"></param>
    /// <param name="something"></param>
    public static void ReadExcel(BinaryReader r, List<object> something)
    {
        // Reads a row count and a column count as strings, then (rows+1)*cols cell strings, the
        // extra row being the header; 2 rows of 3 columns read 9 cells and leave 11 entries.
        string strRowCount = r.ReadString();
        int iRowCount = int.Parse(strRowCount);
        something.Add(iRowCount);

        string strColCount = r.ReadString();
        int iColCount = int.Parse(strColCount);

        something.Add(iColCount);


        for (int i = 0; i < (iRowCount+1) * iColCount; i++)
        {
            string strData = r.ReadString();
            something.Add(strData);
        }

        // Shares the counter with InitReadAiXml; the fourth completion runs the callback.
        ++nReadCount;

        if (nReadCount == 4 && FuncEndReading != null)
        {
            FuncEndReading();
            nReadCount = 0;
            FuncEndReading = null;
        }
    }



    #endregion

    public void ReadyForUltimate()
    {
        // The ultimate is queued, not started: Update runs it on the next frame the boss is active
        // and idle.
        PauseIdle = ReadyForUltimate_step;
    }

    void ReadyForUltimate_step()
    {
        BasicBoss.ins.ReadyForUltimate();
    }

    public void EndUltimate()
    {
        // Returns to idle so the cooldown check resumes; fCd_Cur keeps its value.
        bIdle = true;
    }
}
