/*
 * Collects one endless run's kill, combo and pickup counts and converts them to score and coins;
 * Reset empties them for the next run.
 */
using System.Collections.Generic;
using dradevan.Item;

/// <summary>
/// 无尽模式一局的统计(结算界面 LabelAct 用), 每局开始时 Reset
/// </summary>
public class EndlessData
{
    public Dictionary<Enum_EnemyType, int> lstNumKillEnemy = new Dictionary<Enum_EnemyType, int>(); //各类小怪击杀数
    public List<Enum_BossTimeSection> lstSectionKillBoss = new List<Enum_BossTimeSection>();        //每次击杀BOSS时所在的时间段
    public int iMaxCombat;      //满连击次数(每 AdjustData.iCombat_Max 连击一次), 即倍数
    public int iEarnEnergyNum;  //吃到的能量豆

    public void Reset()
    {
        lstNumKillEnemy.Clear();
        lstSectionKillBoss.Clear();
        iMaxCombat = 0;
        iEarnEnergyNum = 0;
    }

    //路程得分: 每米1分
    public int GetLuCheng_CoinNum(int iLuCheng)
    {
        // Distance counts one-for-one, so 250 metres give 250 points.
        return iLuCheng;
    }

    //小怪击杀: 每只10分
    public int GetBaseEnemyScore()
    {
        int num = 0;
        // Kills of all enemy types are summed, so 3 of one type and 2 of another give 5 * 10 = 50.
        foreach (int n in lstNumKillEnemy.Values)
        {
            num += n;
        }
        return num * 10;
    }

    //BOSS击杀: 剩余时间越多(越早的时间段)分越高
    public int GetBossSocre()
    {
        int score = 0;
        foreach (Enum_BossTimeSection section in lstSectionKillBoss)
        {
            switch (section)
            {
                case Enum_BossTimeSection.First: score += 1000; break;
                case Enum_BossTimeSection.Second: score += 600; break;
                // Any section after Second is worth 300, so kills in First and Third add 1000 +
                // 300 = 1300.
                default: score += 300; break;
            }
        }
        return score;
    }

    //道具收集: 每个能量豆5分
    public int GetNengLiangDouSocre()
    {
        return iEarnEnergyNum * 5;
    }

    //倍数
    public int GetCombatTime()
    {
        return iMaxCombat;
    }

    //分数换金币: 10分1金币
    public int GetCoinNum(int score)
    {
        // Integer division drops the remainder, so 1299 points give 129 coins.
        return score / 10;
    }
}
