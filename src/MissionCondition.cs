/*
 * Describes one achievement or task built from a row of a string table, and decides whether a
 * CollectData instance meets it. The constructor parses the row column by column into fields, then
 * records whether the type is checked while a stage is running. IsMeetCondition applies that flag
 * while ConstValue.isInStage is set. CheckCondition then maps the missionType to one CollectData
 * counter or sum, reports it through the ref currentNum, and compares it with iConditionNum.
 * GetMissionSaveData and ParseMissionSaveData use the same per-type mapping to save and restore
 * the progress held in dataMission, either as one number or as a whole '|'-joined table.
 */
using dradevan.Item;
using dradevan.Tools;

/// <summary>
/// 成就条件
/// </summary>
public class MissionCondition
{
    /// <summary>
    /// 成就枚举
    /// </summary>
    public enum missionType
    {
        /// <summary>
        /// Type values are read from the table's Type column as integers, so each member's number
        /// must match the table; the groups use separate ranges: 91 to 95, 97 to 98, and 10 to 30
        /// with 12 unused.
        /// </summary>
        None = 0,//无
        #region 局内成就
        /// <summary>
        /// 跳跃次数
        /// </summary>
        TiaoYue = 91,
        /// <summary>
        /// 滑滑梯
        /// </summary>
        DiHua,
        /// <summary>
        /// 吃游戏币
        /// </summary>
        ChiJinBi,
        /// <summary>
        /// 击杀怪物
        /// </summary>
        JiShaGuaiWu,
        /// <summary>
        /// 收集道具
        /// </summary>
        ShouJiDaoJu,
        #endregion

        #region 局外成就
        /// <summary>
        /// 签到奖励
        /// </summary>
        QianDaoJiangLi = 97,
        /// <summary>
        /// 角色死亡
        /// </summary>
        JueSeSiWang = 98,
        #endregion

        #region 任务系统
        /// <summary>
        /// 局内通关时间
        /// </summary>
        TongGuanShiJian = 10,  //过关时间 <0证明尚未通过该关卡
        /// <summary>
        /// 多国障碍 
        /// </summary>
        DuoGuoZhangAi = 11,  //左右躲避障碍次数 >0
        /// <summary>
        /// 满血通关
        /// </summary>
        ManXueTongGuan = 13,  //满血条下通关时间 <0证明尚未通过该关卡
        /// <summary>
        /// 损血易地 
        /// </summary>
        SunXueYiDi = 14,  //损失血量 2/3 个 非>=
        /// <summary>
        /// 释放技能
        /// </summary>
        ShiFangJiNeng = 15,  //释放技能次数 >0
        /// <summary>
        /// 击杀Boss
        /// </summary>
        JiShaBOSS = 16,  //击杀boss数量 
        /// <summary>
        /// 打BOSS时间
        /// </summary>
        JiShaBOSS_Time = 17,  //击杀boss的时间<0 未击杀
        /// <summary>
        /// 解锁关卡
        /// </summary>
        JieSuoGuanQia = 18,  //解锁关卡，下关前置条件 <0 表示未解锁
        /// <summary>
        /// 吃能量豆
        /// </summary>
        ChiNengLiangDou = 19,  //能量豆
        /// <summary>
        /// 重生
        /// </summary>
        FuHuoCiShu = 20,  //复活次数 >0
        /// <summary>
        /// 技能升级
        /// </summary>
        JiNengShengJi = 21,  //技能升级 成功是返回
        /// <summary>
        /// 道具升级
        /// </summary>
        DaoJuShengJi = 22,  //道具升级 成功是返回
        /// <summary>
        /// 装备升级
        /// </summary>
        ZhuangBeiShengJi = 23,  //装备升级 成功是返回
        /// <summary>
        /// 角色升级
        /// </summary>
        JueSeShengJi = 24,  //角色成组 成功是返回
        /// <summary>
        /// 吃怒气豆
        /// </summary>
        ChiNuQiDou = 25,  //怒气豆
        /// <summary>
        /// 吃投资豆
        /// </summary>
        ChiTouZi = 26,  //投资豆
        /// <summary>
        /// 吃无敌豆
        /// </summary>
        ChiHuDun = 27,  //护盾
        /// <summary>
        /// 吃磁铁豆
        /// </summary>
        ChiCiTie = 28,  //磁铁
        /// <summary>
        /// 吃加速豆
        /// </summary>
        ChiJiaSu = 29,  //加速
        /// <summary>
        /// 不放技能
        /// </summary>
        ShiFangJiNeng_2 = 30,  //释放技能次数 == 0
        #endregion
    }

    /// <summary>
    /// 任务进度状态
    /// </summary>
    public enum Enum_ChengJiuState
    {
        /// <summary>
        /// 未完成
        /// </summary>
        Unfinished = 1,
        /// <summary>
        /// 已完成
        /// </summary>
        Finished = 0,
        /// <summary>
        /// 已领奖
        /// </summary>
        YiLingQu = 2,
    }

    /// <summary>
    /// 成就进度状态
    /// </summary>
    public Enum_ChengJiuState enumChengJiuState = Enum_ChengJiuState.Unfinished;

    /// <summary>
    /// 完成成就状态
    /// </summary>
    private bool isFinish;

    /// <summary>
    /// 是否运行时就需要判断的成就
    /// </summary>
    private bool isRuntimeCheck;

    /// <summary>
    /// 成就编号
    /// </summary>
    public int iID;

    /// <summary>
    /// 成就名称
    /// </summary>
    public string strName;

    /// <summary>
    /// 成就编号字符串
    /// </summary>
    public string strID = "0000";

    /// <summary>
    /// 成就描述
    /// </summary>
    public string strDescription;

    /// <summary>
    /// 成就类型
    /// </summary>
    public missionType type;

    /// <summary>
    /// 条件数值
    /// </summary>
    public short iConditionNum;

    /// <summary>
    /// 吃的豆子ID
    /// </summary>
    public short iItemID = -1;

    /// <summary>
    /// 行为ID
    /// </summary>
    public short iActionID = -1;

    /// <summary>
    /// 角色最低等级
    /// </summary>
    public byte bPlayerMinLevel;

    /// <summary>
    /// 角色最高等级
    /// </summary>
    public byte bPlayerMaxLevel;

    /// <summary>
    /// 奖励的经验数值
    /// </summary>
    public short iAwardExp;

    /// <summary>
    /// 金钱数量
    /// </summary>
    public short iAwardMoney;

    /// <summary>
    /// 奖励的道具字符
    /// </summary>
    public string strAwardItem;

    /// <summary>
    /// 杀死怪物ID
    /// </summary>
    public short iEnemyID = -1;

    /// <summary>
    /// 前置成就条件ID >0标示该ID生效
    /// </summary>
    public short iBeforeConditionID;

    /// <summary>
    /// 是否累加任务,1：累加，0：单关
    /// </summary>
    public bool isAddUp;

    /// <summary>
    /// 难度等级
    /// </summary>
    public byte bDifficultyLevel;

    /// <summary>
    /// 任务刷新时间
    /// </summary>
    public ushort iRefreshTime;

    /// <summary>
    /// 成就点数
    /// </summary>
    public ushort iPoint;

    /// <summary>
    /// 消耗金币数
    /// </summary>
    public ushort iJinBi_XiaoHao;

    /// <summary>
    /// 成就进度存档数据
    /// </summary>
    public CollectData dataMission;
    
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="data"></param>
    /// <param name="index"></param>
    public MissionCondition(string[,] data, int index)
    {
        // Every field comes from row index of data, so a parse error in any cell surfaces here as
        // an exception.
        InitData(data, index);
    }

    /// <summary>
    /// 成就描述
    /// </summary>
    public string description
    {
        get
        {
            // A null or empty description reads as an empty string.
            if (string.IsNullOrEmpty(strDescription))
            {
                return string.Empty;
            }
            // Text without '|' is returned whole.
            if (strDescription.IndexOf('|') == -1)
            {
                return strDescription;
            }
            // When '|' is present the second segment is returned, so "a|b|c" gives "b".
            string[] datas = strDescription.Split(new char[] { '|' });
            if (datas.Length >= 2)
                return datas[1];
            return strDescription;
        }
    }

    /// <summary>
    /// 完成成就状态
    /// </summary>
    public bool attrFinish
    {
        get
        {
            return isFinish;
        }
        // Only this setter changes the flag; nothing inside the class sets it.
        set { isFinish = value; }
    }

    /// <summary>
    /// 是否运行时就需要判断的成就
    /// </summary>
    public bool attrRuntimeCheck
    {
        get
        {
            // Read-only; the value is fixed by InitCheckType when the row is parsed.
            return isRuntimeCheck;
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="data"></param>
    /// <param name="index"></param>
    void InitData(string[,] data, int index)
    {
        // Each column index is cast to MissionData.Enum_StarCondition, so the table's column order
        // must follow that enum's member order.
        MissionData.Enum_StarCondition eachType;
        int iData = 0;

        // GetLength(1) is the column count and GetLength(0) the row count; the row count is used
        // only in the AchievePoint case.
        int dataTypeLength = data.GetLength(1);
        int dataNumLength = data.GetLength(0);
        for (int i = 0; i < dataTypeLength; i++)
        {
            // Empty cells are skipped, so the field keeps its initializer: -1 for iItemID,
            // iActionID and iEnemyID, "0000" for strID, and zero, false or null for the rest.
            if (string.IsNullOrEmpty(data[index, i]))
            {
                continue;
            }
            eachType = (MissionData.Enum_StarCondition)i;
            switch (eachType)
            {
                case MissionData.Enum_StarCondition.ID:
                    iID = int.Parse(data[index, i]);
                    break;

                case MissionData.Enum_StarCondition.Name:
                    strName = data[index, i];
                    break;

                case MissionData.Enum_StarCondition.Description:
                    strDescription = data[index, i];
                    break;

                // The number is cast straight to missionType with no range check; a value with no
                // member reaches only the default branches of the switches below.
                case MissionData.Enum_StarCondition.Type:
                    iData = int.Parse(data[index, i]);
                    type = (missionType)iData;
                    break;

                case MissionData.Enum_StarCondition.Num:
                    iConditionNum = short.Parse(data[index, i]);
                    break;

                case MissionData.Enum_StarCondition.ItemID:
                    iItemID = short.Parse(data[index, i]);
                    break;

                case MissionData.Enum_StarCondition.ActionID:
                    iActionID = short.Parse(data[index, i]);
                    break;

                case MissionData.Enum_StarCondition.EnemyID:
                    iEnemyID = short.Parse(data[index, i]);
                    break;

                case MissionData.Enum_StarCondition.PlayerLevel:
                    {
                        // The cell holds two levels separated by '-', so "3-10" gives min 3 and
                        // max 10; without a '-' both stay 0, and byte.Parse throws above 255.
                        string[] tempData = data[index, i].Split(new char[] { '-' });
                        if (tempData.Length > 1)
                        {
                            bPlayerMinLevel = byte.Parse(tempData[0]);
                            bPlayerMaxLevel = byte.Parse(tempData[1]);
                        }
                    }
                    break;

                case MissionData.Enum_StarCondition.AwardExp:
                    iAwardExp = short.Parse(data[index, i]);
                    break;

                case MissionData.Enum_StarCondition.AwardMoney:
                    iAwardMoney = short.Parse(data[index, i]);
                    break;

                case MissionData.Enum_StarCondition.AwardItem:
                    strAwardItem = data[index, i];
                    break;

                case MissionData.Enum_StarCondition.BeforeCondition:
                    iBeforeConditionID = short.Parse(data[index, i]);
                    break;

                case MissionData.Enum_StarCondition.SingleStageOrAddUp:
                    // Only the value 1 sets isAddUp; 0 or any other number leaves it false.
                    iData = int.Parse(data[index, i]);
                    isAddUp = iData == 1 ? true : false;
                    break;

                case MissionData.Enum_StarCondition.DifficultyLevel:
                    bDifficultyLevel = byte.Parse(data[index, i]);
                    break;

                case MissionData.Enum_StarCondition.RefreshTime:
                    iRefreshTime = ushort.Parse(data[index, i]);
                    break;

                case MissionData.Enum_StarCondition.AchievePoint:
                    {
                        // When the table has exactly 80 rows this column is read into
                        // iJinBi_XiaoHao, otherwise into iPoint; only one of the two is ever set.
                        if (dataNumLength == 80)
                        {
                            iJinBi_XiaoHao = ushort.Parse(data[index, i]); break;
                        }
                        iPoint = ushort.Parse(data[index, i]); break;
                    }
            }
        }
        // Runs after every column is read, so type is already known.
        InitCheckType();
    }

    /// <summary>
    /// 初始化运行时检查的成就
    /// </summary>
    void InitCheckType()
    {
        // Types in the first group are checked while a stage runs; the second group waits for the
        // end of a stage or for outside one. Unlisted types, such as None, keep the field's false
        // default.
        switch (type)
        {
            //局内成就
            case missionType.DuoGuoZhangAi:
            case missionType.ShiFangJiNeng:
            case missionType.JiShaBOSS:
            case missionType.ChiNengLiangDou:
            case missionType.FuHuoCiShu:
            case missionType.ChiNuQiDou:
            case missionType.ChiTouZi:
            case missionType.ChiHuDun:
            case missionType.ChiCiTie:
            case missionType.ChiJiaSu:
            case missionType.ShiFangJiNeng_2:
            case missionType.TiaoYue:
            case missionType.DiHua:
            case missionType.ChiJinBi:
            case missionType.JiShaGuaiWu:
            case missionType.ShouJiDaoJu:
            //基础条件
            case missionType.JueSeSiWang:
                isRuntimeCheck = true;
                break;
            //需要在游戏结束后算出来的成就
            //也需要在游戏中显示出来
            case missionType.TongGuanShiJian:
            case missionType.ManXueTongGuan:
            case missionType.SunXueYiDi:
            case missionType.JiShaBOSS_Time:
            //外部成就
            case missionType.JieSuoGuanQia:
            case missionType.JiNengShengJi:
            case missionType.DaoJuShengJi:
            case missionType.ZhuangBeiShengJi:
            case missionType.JueSeShengJi:
            /**
             * 签到类
             **/
            case missionType.QianDaoJiangLi:
                // Set to false explicitly for these types, which matches the field's default.
                isRuntimeCheck = false;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 判断成就是否达成条件
    /// </summary>
    /// <param name="data"></param>
    /// <param name="currentNum"></param>
    /// <returns></returns>
    public bool IsMeetCondition(CollectData data, ref int currentNum)
    {
        // While ConstValue.isInStage is set, only runtime-check types are evaluated; the rest
        // return false and leave currentNum untouched.
        if (ConstValue.isInStage)
        {
            //游戏中不做外部OR后面需要计算所以不做检查的成就检查
            if (!isRuntimeCheck)
                return false;
        }

        // Outside a stage, every type goes on to be evaluated.
        return CheckCondition(data, ref currentNum);
    }

    /// <summary>
    /// 检查成就条件
    /// </summary>
    /// <param name="data"></param>
    /// <param name="currentNum"></param>
    /// <returns></returns>
    bool CheckCondition(CollectData data, ref int currentNum)
    {
        // Each case writes current progress into currentNum and returns true when the goal is met;
        // falling out of the switch returns false but keeps whatever currentNum was set to.
        switch (type)
        {
            case missionType.TiaoYue:
                // Compares the jump count with iConditionNum; for a goal of 50, 49 jumps return
                // false and 50 return true.
                currentNum = data.GetPlayerActionTime(Enum_PlayerAction.Jump);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;

            case missionType.DiHua:
                currentNum = data.GetPlayerActionTime(Enum_PlayerAction.Slide);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;

            case missionType.ShouJiDaoJu:
                // Counts only the slots GetAllItemNum includes, not every item picked up.
                currentNum = data.GetAllItemNum();
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;

            case missionType.ChiNengLiangDou:
            case missionType.ChiJinBi:
                // The item comes from the row's ItemID column, so these two types share this code
                // and differ only in table data.
                currentNum = data.GetItemNum((Enum_ItemID)iItemID);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;

            case missionType.JiShaGuaiWu:
                // iEnemyID stays -1 when the EnemyID cell was empty, and that means kills of every
                // type are totalled.
                if (iEnemyID == -1)
                {
                    //击杀所有类型怪物
                    currentNum = data.GetTotalKillEnemyNum();

                    if (currentNum >= iConditionNum)
                    {
                        return true;
                    }
                }
                else
                {
                    // Otherwise only the configured enemy type counts.
                    currentNum = data.GetKillEnemyNum((Enum_EnemyType)iEnemyID);

                    if (currentNum >= iConditionNum)
                    {
                        return true;
                    }
                }
                break;

            case missionType.QianDaoJiangLi:
                currentNum = data.GetOtherCount(CollectData.Enum_CountType.SignInNum);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;

            case missionType.JueSeSiWang:
                currentNum = data.GetOtherCount(CollectData.Enum_CountType.PlayerDead);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;

            //需要算出来的成就
            //跑到终点时计算或者跑场景重新
            case missionType.TongGuanShiJian:
                // currentNum is filled before the win/fail gate, so callers see the time even when
                // the check is not yet judged.
                currentNum = data.GetOtherCount(CollectData.Enum_CountType.StageClearTime);
                // Judged only once ConstValue.isWinOrFail is set; before that the result is false
                // whatever the time.
                if (!ConstValue.isWinOrFail)
                    return false;
                // Lower is better here: the condition is met when the time is at or below the
                // limit. A stored time of 0 or below means the stage was not cleared.
                if (currentNum > 0 && currentNum <= iConditionNum)
                {
                    return true;
                }
                break;
            //需要算出来的成就
            //只能在终点判断要
            case missionType.DuoGuoZhangAi:
                // Reads action slots 2 and 3 combined.
                currentNum = data.GetPlayerLeftRightActionTime();
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;
            //需要算出来的成就
            //只能在终点判断
            case missionType.ManXueTongGuan:
                // Met when the recorded value reaches the goal; unlike TongGuanShiJian, no
                // win/fail gate applies.
                currentNum = data.GetOtherCount(CollectData.Enum_CountType.FullHpClearStageTime);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;
            //需要算出来的成就
            //只能在终点判断
            case missionType.SunXueYiDi:
                currentNum = data.GetOtherCount(CollectData.Enum_CountType.LoseOneHpClearStageTime);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;
            //需要算出来的成就
            //只能在终点判断
            case missionType.ShiFangJiNeng:
                currentNum = data.GetOtherCount(CollectData.Enum_CountType.PlayerUseSkill);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;
            //需要算出来的成就
            //只能在终点判断
            case missionType.ShiFangJiNeng_2:
                // The test is reversed: the goal is met when skill uses stay below iConditionNum,
                // judged only after isWinOrFail; with a goal of 1, zero uses pass and one use
                // fails.
                currentNum = data.GetOtherCount(CollectData.Enum_CountType.PlayerUseSkill);
                if (!ConstValue.isWinOrFail)
                    return false;
                if (currentNum < iConditionNum)
                {
                    return true;
                }
                break;
            //需要算出来的成就
            //只能在终点判断
            case missionType.JiShaBOSS:
                // Boss kills are the kill-table slots whose enemy type name contains "Boss_".
                currentNum = data.GetKillBossNum();
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;
            //需要算出来的成就
            //只能在终点判断
            case missionType.JiShaBOSS_Time:
                // Needs a time at or under the limit and at least one boss kill, judged only after
                // isWinOrFail; with a limit of 60, a time of 45 passes with one kill and fails
                // with none.
                currentNum = data.GetOtherCount(CollectData.Enum_CountType.KillBossTime);
                int kill = data.GetKillBossNum();
                if (!ConstValue.isWinOrFail)
                    return false;
                if (currentNum <= iConditionNum && kill >= 1)
                {
                    return true;
                }
                break;
            //需要算出来的成就
            case missionType.JieSuoGuanQia:
                // ThrowException has an empty body, so this type and the other types routed to it
                // never pass, and currentNum is left as the caller passed it.
                ThrowException();
                break;
            //需要算出来的成就
            //只能在终点判断
            case missionType.FuHuoCiShu:
                currentNum = data.GetOtherCount(CollectData.Enum_CountType.PlayerRevive);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;
            case missionType.JiNengShengJi:
                ThrowException();
                break;
            case missionType.DaoJuShengJi:
                // Reads the upgrade counter from the miscellaneous table.
                currentNum = data.GetOtherCount(CollectData.Enum_CountType.ItemUpdateTime);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;
            case missionType.ZhuangBeiShengJi:
                currentNum = data.GetOtherCount(CollectData.Enum_CountType.EquipmentUpdateTime);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;
            //需要算出来的成就
            case missionType.JueSeShengJi:
                ThrowException();
                break;
            //需要算出来的成就
            //只能在终点判断
            case missionType.ChiNuQiDou:
                // These cases read a fixed item slot each and ignore iItemID.
                currentNum = data.GetItemNum(Enum_ItemID.Anger);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;
            //需要算出来的成就
            //只能在终点判断
            case missionType.ChiTouZi:
                currentNum = data.GetItemNum(Enum_ItemID.TouZi);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;
            //需要算出来的成就
            //只能在终点判断
            case missionType.ChiHuDun:
                currentNum = data.GetItemNum(Enum_ItemID.WuDi);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;
            //需要算出来的成就
            //只能在终点判断
            case missionType.ChiCiTie:
                currentNum = data.GetItemNum(Enum_ItemID.CiTie);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;
            //需要算出来的成就
            //只能在终点判断
            case missionType.ChiJiaSu:
                currentNum = data.GetItemNum(Enum_ItemID.AddSpeed);
                if (currentNum >= iConditionNum)
                {
                    return true;
                }
                break;


            // Unlisted types, including None, never pass.
            default:
                return false;
        }
        return false;
    }

    /// <summary>
    /// 获取成就进度存档数据
    /// </summary>
    /// <returns></returns>
    public string GetMissionSaveData()
    {
        // dataMission must be assigned before this call; for any type that reads a counter, a null
        // value throws NullReferenceException.
        CollectData tempData = dataMission;

        // -9999 means no single number was produced; counters are ushort and never negative, so a
        // real value cannot equal it.
        int dataResult = -9999;
        // Stays null for types that produce nothing, and null is then the return value.
        string strResult = null;

        switch (type)
        {
            case missionType.TiaoYue:
                dataResult = tempData.GetPlayerActionTime(Enum_PlayerAction.Jump);
                break;
            case missionType.DiHua:
                dataResult = tempData.GetPlayerActionTime(Enum_PlayerAction.Slide);
                break;
            case missionType.ShouJiDaoJu:
                // Saves the whole item table as '|'-joined text, because the goal sums several
                // slots.
                strResult = tempData.GetItemSaveData();
                break;
            case missionType.ChiNengLiangDou:
            case missionType.ChiJinBi:
                dataResult = tempData.GetItemNum((Enum_ItemID)iItemID);
                break;
            case missionType.JiShaGuaiWu:
                // Mirrors CheckCondition: an all-type goal saves the whole kill table, a
                // single-type goal just one count.
                if (iEnemyID == -1)
                {
                    strResult = tempData.GetKillEnemySaveData();
                }
                else
                {
                    dataResult = tempData.GetKillEnemyNum((Enum_EnemyType)iEnemyID);
                }
                break;
            case missionType.QianDaoJiangLi:
                {
                    // QianDaoJiangLi saves nothing and returns null, and so do JieSuoGuanQia and
                    // the four upgrade types further down.
                    ThrowException();
                    break;
                }
            case missionType.JueSeSiWang:
                dataResult = tempData.GetOtherCount(CollectData.Enum_CountType.PlayerDead);
                break;
            case missionType.TongGuanShiJian:
                dataResult = tempData.GetOtherCount(CollectData.Enum_CountType.StageClearTime);
                break;
            case missionType.DuoGuoZhangAi:
                // Saves the whole action table, because the count comes from two slots.
                strResult = tempData.GetPlayerActionSaveData();
                break;
            case missionType.ManXueTongGuan:
                dataResult = tempData.GetOtherCount(CollectData.Enum_CountType.FullHpClearStageTime);
                break;
            case missionType.SunXueYiDi:
                dataResult = tempData.GetOtherCount(CollectData.Enum_CountType.LoseOneHpClearStageTime);
                break;
            case missionType.ShiFangJiNeng:
                dataResult = tempData.GetOtherCount(CollectData.Enum_CountType.PlayerUseSkill);
                break;
            case missionType.ShiFangJiNeng_2:
                dataResult = tempData.GetOtherCount(CollectData.Enum_CountType.PlayerUseSkill);
                break;
            case missionType.JiShaBOSS:
                // Saves the whole kill table, because boss kills are summed across slots.
                strResult = tempData.GetKillEnemySaveData();
                break;
            case missionType.JiShaBOSS_Time:
                dataResult = tempData.GetOtherCount(CollectData.Enum_CountType.KillBossTime);
                break;
            case missionType.JieSuoGuanQia:
                ThrowException();
                break;
            case missionType.FuHuoCiShu:
                dataResult = tempData.GetOtherCount(CollectData.Enum_CountType.PlayerRevive);
                break;
            case missionType.JiNengShengJi:
                ThrowException();
                break;
            case missionType.DaoJuShengJi:
                ThrowException();
                break;
            case missionType.ZhuangBeiShengJi:
                ThrowException();
                break;
            case missionType.JueSeShengJi:
                ThrowException();
                break;
            case missionType.ChiNuQiDou:
                dataResult = tempData.GetItemNum(Enum_ItemID.Anger);
                break;
            case missionType.ChiTouZi:
                dataResult = tempData.GetItemNum(Enum_ItemID.TouZi);
                break;
            case missionType.ChiHuDun:
                dataResult = tempData.GetItemNum(Enum_ItemID.WuDi);
                break;
            case missionType.ChiCiTie:
                dataResult = tempData.GetItemNum(Enum_ItemID.CiTie);
                break;
            case missionType.ChiJiaSu:
                dataResult = tempData.GetItemNum(Enum_ItemID.AddSpeed);
                break;
        }
        // Only single counters are turned into text here; table strings were already set in the
        // switch.
        if (dataResult != -9999)
        {
            strResult = dataResult.ToString();
        }
        return strResult;
    }

    /// <summary>
    /// 解析成就进度存档数据
    /// </summary>
    /// <param name="database"></param>
    public void ParseMissionSaveData(string database)
    {
        // dataMission must be assigned before this call, as for GetMissionSaveData.
        CollectData tempData = dataMission;
        int result = 0;
        // TryParse leaves result at 0 when database is a table string or not a number, so
        // single-counter types then restore 0.
        int.TryParse(database, out result);

        switch (type)
        {
            case missionType.TiaoYue:
                // Each case restores the same slot that GetMissionSaveData wrote for this type,
                // and the setters truncate the int to ushort.
                tempData.SetPlayerActionTime(Enum_PlayerAction.Jump, result);
                break;
            case missionType.DiHua:
                tempData.SetPlayerActionTime(Enum_PlayerAction.Slide, result);
                break;
            case missionType.ShouJiDaoJu:
                // Table-string types pass the raw text to CollectData's positional parser; a null
                // database throws there.
                tempData.ParseItemData(database);
                break;
            case missionType.ChiNengLiangDou:
            case missionType.ChiJinBi:
                tempData.SetItemNum((Enum_ItemID)iItemID, result);
                break;
            case missionType.JiShaGuaiWu:
                if (iEnemyID == -1)
                {
                    tempData.ParseKillEnemyData(database);
                }
                else
                {
                    // A single-type kill goal restores just that enemy's count.
                    tempData.SetKillEnemy((Enum_EnemyType)iEnemyID, result);
                }
                break;
            case missionType.QianDaoJiangLi:
                {
                    // Types that save nothing also restore nothing.
                    ThrowException();
                    break;
                }
            case missionType.JueSeSiWang:
                tempData.SetOtherCount(CollectData.Enum_CountType.PlayerDead, result);
                break;
            case missionType.TongGuanShiJian:
                tempData.SetOtherCount(CollectData.Enum_CountType.StageClearTime, result);
                break;
            case missionType.DuoGuoZhangAi:
                // Restores all four action slots, not just the two this type reads.
                tempData.ParsePlayerActionData(database);
                break;
            case missionType.ManXueTongGuan:
                tempData.SetOtherCount(CollectData.Enum_CountType.FullHpClearStageTime, result);
                break;
            case missionType.SunXueYiDi:
                tempData.SetOtherCount(CollectData.Enum_CountType.LoseOneHpClearStageTime, result);
                break;
            case missionType.ShiFangJiNeng:
                tempData.SetOtherCount(CollectData.Enum_CountType.PlayerUseSkill, result);
                break;
            case missionType.ShiFangJiNeng_2:
                tempData.SetOtherCount(CollectData.Enum_CountType.PlayerUseSkill, result);
                break;
            case missionType.JiShaBOSS:
                // Restores the whole kill table, as saved for this type.
                tempData.ParseKillEnemyData(database);
                break;
            case missionType.JiShaBOSS_Time:
                tempData.SetOtherCount(CollectData.Enum_CountType.KillBossTime, result);
                break;
            case missionType.JieSuoGuanQia:
                ThrowException();
                break;
            case missionType.FuHuoCiShu:
                tempData.SetOtherCount(CollectData.Enum_CountType.PlayerRevive, result);
                break;
            case missionType.JiNengShengJi:
                ThrowException();
                break;
            case missionType.DaoJuShengJi:
                ThrowException();
                break;
            case missionType.ZhuangBeiShengJi:
                ThrowException();
                break;
            case missionType.JueSeShengJi:
                ThrowException();
                break;
            case missionType.ChiNuQiDou:
                // Like CheckCondition, these cases write to a fixed item slot and ignore iItemID.
                tempData.SetItemNum(Enum_ItemID.Anger, result);
                break;
            case missionType.ChiTouZi:
                tempData.SetItemNum(Enum_ItemID.TouZi, result);
                break;
            case missionType.ChiHuDun:
                tempData.SetItemNum(Enum_ItemID.WuDi, result);
                break;
            case missionType.ChiCiTie:
                tempData.SetItemNum(Enum_ItemID.CiTie, result);
                break;
            case missionType.ChiJiaSu:
                tempData.SetItemNum(Enum_ItemID.AddSpeed, result);
                break;
        }
    }

    /// <summary>
    /// 不支持的成就类型（不做处理）
    /// </summary>
    void ThrowException()
    {
    }
}
