/*
 * Reveals the endless-mode score breakdown one character at a time. ComputeSmallScore gathers four
 * scores and a multiplier from the current endless data, writes the final score and coin reward to
 * the shared AccountRoot_Endless, and hides all rows. DelayLabel then runs every 0.1 s, typing
 * each row's name and then showing its score. After the last row it hands off to
 * endless.BeginDelay; if endless.isShowAll is set, Stop fills every row at once.
 */
using UnityEngine;
using System.Collections;

public class LabelAct : MonoBehaviour {

    public GameObject objRoot_endless;
    public AccountRoot_Endless endless;
    public GameObject[] objLabel;
    public UILabel[] labelName;
    public UILabel[] labelScore;

    /// <summary>
    /// Row captions; their count sets the size of score and the number of rows revealed.
    /// </summary>
    private string[] text = new string[] { "路程得分：", "小怪击杀：", "BOSS击杀：", "道具收集：" };
    private int index_1;
    private int index_2;
    private int index_3;
    /// <summary>
    /// Null until GetData runs, so Stop and the score reveal need ComputeSmallScore first.
    /// </summary>
    private int[] score;

    public GameObject objFinal;
    public UILabel labelFinalScoreNum;
    public GameObject objFinalScore;

    int scoreBeiShu;
    int scoreFinal;
    int scoreFinal2;
    int jinbiFianl;
    
    void Start()
    {
        isNumShow = false;
        StartCoroutine(DelayLabel());
    }

    #region 统计分数

    void GetData()
    {
        score = new int[this.text.Length];

        score[0] = GodBLL.curEndlessData.GetLuCheng_CoinNum(endless.iLuCheng);
        score[1] = GodBLL.curEndlessData.GetBaseEnemyScore();
        score[2] = GodBLL.curEndlessData.GetBossSocre();
        score[3] = GodBLL.curEndlessData.GetNengLiangDouSocre();
        scoreBeiShu = GodBLL.curEndlessData.GetCombatTime();
        endless.label_beishu.text = scoreBeiShu.ToString();

        // With scores 100, 50, 30 and 20 the total is 200; a multiplier of 3 makes scoreFinal2
        // 600, and coins are computed from 600 instead of 200.
        scoreFinal = score[0] + score[1] + score[2] + score[3];
        labelFinalScoreNum.text = (scoreFinal).ToString();

        // A multiplier of zero or less keeps the plain total and sets isShowChuo false.
        if (scoreBeiShu <= 0)
        {
            endless.isShowChuo = false;
            scoreFinal2 = scoreFinal;
            jinbiFianl = GodBLL.curEndlessData.GetCoinNum(scoreFinal);
        }
        else
        {
            endless.isShowChuo = true;
            scoreFinal2 = scoreFinal * scoreBeiShu;
            jinbiFianl = GodBLL.curEndlessData.GetCoinNum(scoreFinal2) ;
        }

        endless.labelJinBi.text = jinbiFianl.ToString();
    }

    public void DrawScoreFinal2()
    {
        // Swaps the displayed total for the multiplied one, for example 200 to 600.
        labelFinalScoreNum.text = (scoreFinal2).ToString();
    }

    #endregion

    #region 逐步显示分数

    public void ComputeSmallScore()
    {
        GetData();
        SetLabelScore();
     
        index_1 = 0;
        index_2 = 0;
        // Starting at 1 makes the first tick show the first character of the first caption.
        index_3 = 1;
        isNumShow = false;
    }

    public void SetLabelScore()
    {
        for (int i = 0; i < labelName.Length; i++)
        {
            objLabel[i].SetActive(false);
            labelScore[i].gameObject.SetActive(false);
            labelScore[i].text = string.Empty;
            labelName[i].text = string.Empty;
        }
    }

    public void Stop()
    {
        StopCoroutine("DelayLabel");

        for (int i = 0; i < labelName.Length; i++)
        {
            objLabel[i].SetActive(true);
            labelScore[i].gameObject.SetActive(true);
            labelName[i].text = text[i];
            labelScore[i].text = string.Empty + score[i];
        }
    }

    bool isNumShow = false;
    IEnumerator DelayLabel()
    {
        yield return new WaitForSeconds(0.1f);
        if (endless.isShowAll)
        {
            Stop();

            // indexNext is 5 when a multiplier applies and 7 otherwise; endless continues from
            // there.
            if (endless.isShowChuo)
                endless.indexNext = 5;
            else
                endless.indexNext = 7;

            endless.BeginDelay();
        }
        else
        {
            objLabel[index_1].SetActive(true);
            if (isNumShow == true)
            {
                labelScore[index_1].gameObject.SetActive(true);
                labelScore[index_1].text = string.Empty + score[index_1];
                isNumShow = false;

                index_1 += 1;
                index_3 = 1;

                if (index_1 >= text.Length)
                {
                    if (endless.isShowChuo)
                        endless.indexNext = 5;
                    else
                        endless.indexNext = 7;

                    endless.BeginDelay();

                    StopCoroutine("DelayLabel");
                }
                else
                {
                    // Each step starts a fresh DelayLabel rather than looping, so the timing
                    // chains 0.1 s at a time.
                    StartCoroutine(DelayLabel());
                }
            }
            else
            {
                // A five-character caption is typed over five ticks. On the fifth, index_3 passes
                // the length and isNumShow is set, so the sixth tick shows the score, about 0.6 s
                // per row.
                string name = text[index_1].Substring(0, index_3);
                labelName[index_1].text = name;

                index_3 += 1;

                if (index_3 > text[index_1].Length)
                {
                    labelName[index_1].text = name;

                    isNumShow = true;
                    StartCoroutine(DelayLabel());
                }
                else
                {
                    StartCoroutine(DelayLabel());
                }
            }
        }
    }
    #endregion

}
