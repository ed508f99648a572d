/*
 * Drives a marquee over seven item heads. BeginRun picks a hidden target head, a starting interval
 * and a step count, then Update moves a highlight one head per interval. After every iChange steps
 * the interval grows by fIntervalAdding × iChange; once it passes fLimitInterval it is clamped and
 * the final phase starts, in which stepping goes on until the highlight reaches the target. Then
 * the final effect is shown and bFinish stops Update. arrIndex maps step positions to heads and
 * arrUnIndex maps back, which is how the final check finds the target.
 */
using UnityEngine;
using dradevan.Tools;

public class EndlessStart : MonoBehaviour 
{
    public GameObject[] arrHead;
    public PerDaoJu[] per;
	
    EndlessStart endless;
	public UILabel label_text;
    public SelectStageRoot ssRoot;

    /// <summary>
    /// 跑马灯的总圈数
    /// </summary>
    public float fTimeShinning = 1f;
    /// <summary>
    /// 变化间隔时间
    /// </summary>
    public float fStartInterval_Min;
    public float fStartInterval_Max;

    /// <summary>
    /// 变化间隔时间每次变慢值
    /// </summary>
    public float fIntervalAdding;

    /// <summary>
    /// 变化间隔最小次数，实际变化次数=random(iMinChange~iMaxChange)
    /// </summary>
    public int iMinChange;
    public int iMaxChange;

    /// <summary>
    /// 变化间隔最大界限值
    /// </summary>
    public float fLimitInterval;


    public int iAimHead = 6;
    //循环遍历个数
    public int validCount = 7;

    /// <summary>
    /// arrIndex maps a step position to a head in arrHead and arrUnIndex is its inverse; both are
    /// sized for num = 7, so arrHead needs at least seven entries.
    /// </summary>
    private int[] arrIndex = new int[7];
    private int[] arrUnIndex = new int[7];


    int num = 7;

    #region variables

    /// <summary>
    /// 本次抽奖的变化间隔时间
    /// </summary>
    private float fInterval;
    /// <summary>
    /// 本次抽奖的变化间隔次数
    /// </summary>
    private int iChange;

    /// <summary>
    /// 时间累计
    /// </summary>
    float fTimeAccumulate;

    /// <summary>
    /// 抽奖跑动累计
    /// </summary>
    int iStepAccumulate;


    public GameObject objEffectSteping;
    public GameObject objEffectFinal;
    #endregion 

    /// <summary>
    /// 是否处于最终抽奖阶段
    /// </summary>
    bool bFinal;

    /// <summary>
    /// Starts true so Update does nothing until Click1 calls BeginRun.
    /// </summary>
    bool bFinish = true;

    /// <summary>
    /// 头指针
    /// </summary>
    int iHead;

    int iCurHero;

    ///选取的英雄
    dradevan.Item.Enum_ItemID selectId;

    //钥匙
    public BoxCollider Key1;
    public BoxCollider Key2;
    public BoxCollider Key3;

	// Use this for initialization
	void Start () 
	{
		
	}
	void SetBox(bool b)
	{
		// Shows or hides the three key objects together; BeginRun and the end of the final phase
		// both pass true.
		Key1.gameObject.SetActive(b);
		Key2.gameObject.SetActive(b);
		Key3.gameObject.SetActive(b);
	}

    /// <summary>
    /// 初始化，开始抽奖
    /// </summary>
    void BeginRun()
    {
		SetBox(true);
        for (int i = 0; i < this.per.Length; i++ )
        {
            this.per[i].Init(this, i);
        }


        fInterval = UnityEngine.Random.Range(fStartInterval_Min, fStartInterval_Max);
        // Unity's integer Random.Range excludes its upper bound, hence the + 1: with iMinChange 3
        // and iMaxChange 5 the count is 3, 4 or 5.
        iChange = UnityEngine.Random.Range(iMinChange, iMaxChange + 1);


        fTimeAccumulate = 0f;
        iStepAccumulate = 0;

        iHead = 0;
        // The highlight starts on head 0, before ReplaceIndex rearranges the heads at the end of
        // this method.
        objEffectSteping.transform.localPosition = arrHead[iHead].transform.localPosition;

        objEffectFinal.SetActive(false);

        bFinal = false;
        bFinish = false;

        // 选出目标英雄
        iAimHead = ConstTools.RandomInRange(0, 6);
        Debug.Log("    iAimHead = " + iAimHead);

        // The target's item id is parsed from row 3 of the endless item table at the target
        // column, the same row PerDaoJu parses as its id.
        selectId = (dradevan.Item.Enum_ItemID)(int.Parse(Text.arrItemText_Endless[3, iAimHead]));


        objEffectSteping.SetActive(true);
        objEffectFinal.SetActive(false);


        ReplaceIndex();

    }




    void Update()
    {
        if (bFinish) return;

        if (!bFinal)
        {
            fTimeAccumulate += Time.deltaTime;
            // The accumulator is reset to zero rather than reduced after a step, so even a long
            // frame advances at most one head.
            if (fTimeAccumulate > fInterval)
            {
                FinishOneStep();
            }
        }
        else
        {
            fTimeAccumulate += Time.deltaTime;
            if (fTimeAccumulate > fInterval)
            {
                FinishOneStep_Final();
            }
        }

    }

    void FinishOneStep()
    {
        fTimeAccumulate = 0f;
        iHead = (iHead + 1) % (num);
        objEffectSteping.transform.localPosition = arrHead[arrIndex[iHead]].transform.localPosition;

		// The label reads column iHead of row 2 of the item table, not the head that arrIndex maps
		// iHead to.
		label_text.text = Text.arrItemText_Endless[2, iHead];

        iStepAccumulate++;

        if (iStepAccumulate == iChange)
        {
            // 达到本轮抽时间的次数，则间隔时间以及变慢
            ChangeInterval();
        }

    }


    // 变换时间间隔
    void ChangeInterval()
    {
        iStepAccumulate = 0;

        // With a start of 0.05, fIntervalAdding 0.02 and iChange 5, each round adds 0.1, giving
        // 0.15, 0.25 and 0.35; the last exceeds an fLimitInterval of 0.3, is clamped to 0.3 and
        // starts the final phase after 15 steps.
        fInterval += fIntervalAdding * iChange;

        if (fInterval > fLimitInterval)
        {
            fInterval = fLimitInterval;
            bFinal = true;
        }
    }

    void FinishOneStep_Final()
    {
        fTimeAccumulate = 0f;
        iHead = (iHead + 1) % num;
        objEffectSteping.transform.localPosition = arrHead[arrIndex[iHead]].transform.localPosition;
		label_text.text = Text.arrItemText_Endless[2, iHead];
        // iHead equals arrUnIndex[iAimHead] exactly when arrIndex[iHead] is iAimHead, that is when
        // the highlight sits on arrHead[iAimHead].
        if (iHead == arrUnIndex[iAimHead])
        {
            objEffectFinal.SetActive(true);
            objEffectSteping.SetActive(false);

            objEffectFinal.transform.localPosition = arrHead[arrIndex[iHead]].transform.localPosition;

			
            Debug.Log("iHead: " + iHead + "    selectId == " + selectId);
            bFinish = true;
			SetBox(true);

        }

    }



    /// <summary>
    /// 生成随机位置
    /// </summary>
    void RandomIndex()
    {
        for (int i = 0; i < num; i++)
        {
            arrIndex[i] = i;
        }

        // Builds the inverse so that arrUnIndex[arrIndex[i]] == i.
        for (int i = 0; i < num; i++)
        {
            arrUnIndex[arrIndex[i]] = i;
        }
    }

    /// <summary>
    /// 内容替换
    /// </summary>
    void ReplaceIndex()
    {
        RandomIndex();

        // Positions are copied first so moving one head can't change a position that is still to
        // be read.
        Vector3[] arrVector = new Vector3[num];
        for (int i = 0; i < num; i++)
        {
            arrVector[i] = arrHead[i].transform.localPosition;
        }

        for (int i = 0; i < num; i++)
        {
            arrHead[arrIndex[i]].transform.localPosition = arrVector[i];
        }

    }


    public void Click1()
    {

        Debug.Log("Click1-------抽取道具");
        BeginRun();
    }

    public void Click2()
    {
        Debug.Log("选取的道具  selectId = " + selectId);

        if (ssRoot != null)
        {
            ConstValue.isEndless = true;
            ssRoot.OnEnterGame();
            // The panel is destroyed only when ssRoot is set and the game was entered.
            Destroy(this.gameObject);
        }
    }

    public void Click3()
    {
        Destroy(this.gameObject);
    }
	
}
