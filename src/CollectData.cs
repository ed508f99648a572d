/*
 * Keeps four fixed-size ushort counter tables for a play session: player actions (4 slots), items
 * (33), enemy kills (16) and miscellaneous counts (one slot per Enum_CountType member before
 * EnumLength, so 14). Each slot is found by casting an enum value to int. Callers bump or set
 * slots during play, read them back singly or as sums, and clear them with the Reset methods or
 * ResetAll. For saving, each table becomes its values joined by '|', and GetAllSaveData joins the
 * four tables with '*' in a fixed order. ParseSaveData reverses this by position, so each enum's
 * member order is also the save layout.
 */
using System.Text;
using dradevan.Item;
using UnityEngine;
using dradevan.Tools;

/// <summary>
/// 游戏内收集数据对象
/// </summary>
public class CollectData
{
    /// <summary>
    /// 关卡是否获得所有星星
    /// </summary>
    public int ID_Star;

    #region 人物行为统计
    
    /// <summary>
    /// 玩家行为统计数组
    /// </summary>
    public ushort[] arrPlayerActionTime = new ushort[4];
    
    /// <summary>
    /// 增加玩家行为次数
    /// </summary>
    /// <param name="actionType"></param>
    public void AddPlayerActionTime(Enum_PlayerAction actionType)
    {
        // While ConstValue.isTeachModel is set, action counts are left unchanged; of the methods
        // here, only this one checks that flag.
        if (ConstValue.isTeachModel)
            return;
        // The action's int value is the slot index, so any action valued 4 or more throws
        // IndexOutOfRangeException.
        arrPlayerActionTime[(int)actionType]++;
    }

    /// <summary>
    /// 设置玩家行为次数
    /// </summary>
    /// <param name="actionType"></param>
    /// <param name="num"></param>
    public void SetPlayerActionTime(Enum_PlayerAction actionType, int num)
    {
        // The int is truncated to ushort, so it is stored as its low 16 bits, for example -1
        // becomes 65535; no teach-mode check applies here.
        arrPlayerActionTime[(int)actionType] = (ushort)num;
    }

    /// <summary>
    /// 获取玩家行为统计次数
    /// </summary>
    /// <param name="actionType"></param>
    /// <returns></returns>
    public int GetPlayerActionTime(Enum_PlayerAction actionType)
    {
        return arrPlayerActionTime[(int)actionType];
    }

    /// <summary>
    /// 获取玩家多国障碍变换次数
    /// </summary>
    public int GetPlayerLeftRightActionTime()
    {
        // Sums slots 2 and 3 of the action table; both ushorts are promoted to int, so 40000 +
        // 40000 gives 80000 rather than wrapping.
        return arrPlayerActionTime[2] + arrPlayerActionTime[3];
    }

    /// <summary>
    /// 重置玩家行为计数
    /// </summary>
    public void ResetPlayerActionTime()
    {
        // Clears only the action table; ResetAll clears all four.
        int length = arrPlayerActionTime.Length;
        for (int i = 0; i < length; i++)
        {
            arrPlayerActionTime[i] = 0;
        }
    }

    /// <summary>
    /// 获取玩家行为存档数据
    /// </summary>
    /// <returns></returns>
    public string GetPlayerActionSaveData()
    {
        // Produces the slot values joined by '|' with no trailing separator; counts 5, 0, 2, 1
        // give "5|0|2|1".
        StringBuilder saveData = new StringBuilder();
        int length = arrPlayerActionTime.Length;
        for (int i = 0; i < length; i++)
        {
            saveData.Append(arrPlayerActionTime[i]);
            // The separator goes only between values, so a later Split yields exactly one segment
            // per slot.
            if (i + 1 < length)
            {
                saveData.Append('|');
            }
        }
        return saveData.ToString();
    }

    /// <summary>
    /// 解析玩家行为的存档数据
    /// </summary>
    /// <param name="data"></param>
    public void ParsePlayerActionData(string data)
    {
        // Writes values back by position; slots beyond the end of the string keep their current
        // values.
        ParseSaveData(data, ref arrPlayerActionTime);
    }
    #endregion

    #region 物品统计
    
    /// <summary>
    /// 道具使用统计数组
    /// </summary>
    public ushort[] arrItemNum = new ushort[33];
    
    /// <summary>
    /// 增加道具使用次数
    /// </summary>
    public void AddItemNum(Enum_ItemID id)
    {
        // None is ignored rather than used as an index.
        if (id == Enum_ItemID.None)
        {
            return;
        }
        // Any other id is used directly as the slot index, so ids must be below 33.
        arrItemNum[(int)id]++;
    }

    /// <summary>
    /// 设置道具使用次数
    /// </summary>
    /// <param name="id"></param>
    public void SetItemNum(Enum_ItemID id, int num)
    {
        // No None check is made here; the id's int value is used as the index as is, and the count
        // is truncated to ushort.
        arrItemNum[(int)id] = (ushort)num;
    }

    /// <summary>
    /// 获取道具使用次数
    /// </summary>
    /// <param name="id"></param>
    public int GetItemNum(Enum_ItemID id)
    {
        // Reading None returns 0 without touching the table.
        if (id == Enum_ItemID.None)
        {
            return 0;
        }
        return arrItemNum[(int)id];
    }

    /// <summary>
    /// 获取拿到的道具总和
    /// </summary>
    /// <returns></returns>
    public int GetAllItemNum()
    {
        // Only a fixed subset of slots counts toward this total, not every item collected.
        int num = 0;
        int len = arrItemNum.Length;
        Enum_ItemID id;
  
        for(int i = 0; i < len; i++)
        {
            id = (Enum_ItemID)i;
            // Slot 0 is included by index, together with the four named item types; with 3 in
            // DoubleEnergy, 2 in TouZi and 0 in the other included slots, the result is 5.
            if((int)id == 0 ||
               id == Enum_ItemID.DoubleEnergy ||
               id == Enum_ItemID.WuDi ||
               id == Enum_ItemID.AddSpeed ||
               id == Enum_ItemID.TouZi)
            {
                num += arrItemNum[i];
            }
        }
        return num;
    }

    /// <summary>
    /// 重置道具使用数据
    /// </summary>
    public void ResetItemNum()
    {
        // Zeroes every item slot, including the ones GetAllItemNum leaves out.
        int length = arrItemNum.Length;
        for (int i = 0; i < length; i++)
        {
            arrItemNum[i] = 0;
        }
    }

    /// <summary>
    /// 获取道具使用数据存档数据
    /// </summary>
    /// <returns></returns>
    public string GetItemSaveData()
    {
        // Same '|'-joined layout as the action table, here 33 values long.
        StringBuilder saveData = new StringBuilder();
        int length = arrItemNum.Length;
        for (int i = 0; i < length; i++)
        {
            saveData.Append(arrItemNum[i]);
            if (i + 1 < length)
            {
                saveData.Append('|');
            }
        }
        return saveData.ToString();
    }

    /// <summary>
    /// 解析道具使用数据
    /// </summary>
    /// <param name="data"></param>
    public void ParseItemData(string data)
    {
        // Values are applied by position, so a shorter string leaves the trailing item slots
        // unchanged.
        ParseSaveData(data, ref arrItemNum);
    }
    #endregion

    #region 击杀怪物统计

    /// <summary>
    /// 击杀怪物统计计数组
    /// </summary>
    public ushort[] arrKillEnemy = new ushort[16];
    
    /// <summary>
    /// 击杀一只怪物
    /// </summary>
    public void KillEnemy(Enum_EnemyType type)
    {
        // A None kill is not recorded.
        if (type == Enum_EnemyType.None)
        {
            return;
        }
        // Enemy type values index the 16-slot table directly.
        arrKillEnemy[(int)type]++;
    }

    /// <summary>
    /// 设置击杀怪物数量
    /// </summary>
    /// <param name="type"></param>
    /// <param name="num"></param>
    public void SetKillEnemy(Enum_EnemyType type, int num)
    {
        // No None check here; the count is truncated to ushort as in the other setters.
        arrKillEnemy[(int)type] = (ushort)num;
    }

    /// <summary>
    /// 获取击杀怪物数量
    /// </summary>
    /// <param name="type"></param>
    public int GetKillEnemyNum(Enum_EnemyType type)
    {
        if (type == Enum_EnemyType.None)
        {
            return 0;
        }
        return arrKillEnemy[(int)type];
    }

    /// <summary>
    /// 获取击杀怪物总数量
    /// </summary>
    /// <returns></returns>
    public int GetTotalKillEnemyNum()
    {
        // Adds every slot with no type excluded, summing into an int so the total cannot wrap.
        int num = 0;
        int len = arrKillEnemy.Length;
        for (int i = 0; i < len; i++)
        {
            num += arrKillEnemy[i];
        }

        return num;
    }

    /// <summary>
    /// 获取击杀所有BOSS的数量
    /// </summary>
    /// <returns></returns>
    public int GetKillBossNum()
    {
        // Bosses are found by enum name: every slot whose enemy type name contains "Boss_" is
        // added in.
        string curName = "Boss_";
        string tempName = null;
        int len = arrKillEnemy.Length;
        int result = 0;
        for (int i = 0; i < len; i++)
        {
            // An index with no matching enum member turns into its number as text, so it is never
            // counted.
            tempName = ((Enum_EnemyType)i).ToString();
            if (tempName.IndexOf(curName) != -1)
            {
                result += arrKillEnemy[i];
            }
        }
        return result;
    }

    /// <summary>
    /// 重置击杀怪物数据
    /// </summary>
    public void ResetKillEnemyNum()
    {
        int length = arrKillEnemy.Length;
        for (int i = 0; i < length; i++)
        {
            arrKillEnemy[i] = 0;
        }
    }

    /// <summary>
    /// 获取击杀数据存档数据
    /// </summary>
    /// <returns></returns>
    public string GetKillEnemySaveData()
    {
        // Same '|'-joined layout, 16 values long.
        StringBuilder saveData = new StringBuilder();
        int length = arrKillEnemy.Length;
        for (int i = 0; i < length; i++)
        {
            saveData.Append(arrKillEnemy[i]);
            if (i + 1 < length)
            {
                saveData.Append('|');
            }
        }
        return saveData.ToString();
    }

    /// <summary>
    /// 解析击杀怪物数据
    /// </summary>
    /// <param name="data"></param>
    public void ParseKillEnemyData(string data)
    {
        ParseSaveData(data, ref arrKillEnemy);
    }
    #endregion

    #region 杂项统计

    /// <summary>
    /// 杂项统计枚举
    /// </summary>
    public enum Enum_CountType
    {
        /// <summary>
        /// 玩家死亡次数
        /// </summary>
        PlayerDead = 0,

        /// <summary>
        /// 玩家重生次数
        /// </summary>
        PlayerRevive,

        /// <summary>
        /// 玩家使用技能次数
        /// </summary>
        PlayerUseSkill,

        /// <summary>
        /// 实验过关时间
        /// </summary>
        StageClearTime,

        /// <summary>
        /// 血量满血通关
        /// </summary>
        FullHpClearStageTime,

        /// <summary>
        /// 降低一次血通关
        /// </summary>
        LoseOneHpClearStageTime,

        /// <summary>
        /// 击杀BOSS时间
        /// </summary>
        KillBossTime,

        /// <summary>
        /// 击杀BOSS数量
        /// </summary>
        KillBossNum,

        /// <summary>
        /// 解锁关卡数量
        /// </summary>
        UnlockStageNum,

        /// <summary>
        /// 技能升级成功的次数
        /// </summary>
        SkillUpdateTime,

        /// <summary>
        /// 道具升级成功的次数
        /// </summary>
        ItemUpdateTime,

        /// <summary>
        /// 装备升级成功的次数
        /// </summary>
        EquipmentUpdateTime,

        /// <summary>
        /// 角色成组成功的次数
        /// </summary>
        RoleUpdateTime,

        /// <summary>
        /// 签到数量
        /// </summary>
        SignInNum,

        /// <summary>
        /// 数组长度
        /// </summary>
        EnumLength
    }

    /// <summary>
    /// 杂项数组
    /// </summary>
    public ushort[] arrOtherCount = new ushort[(int)Enum_CountType.EnumLength];

    /// <summary>
    /// 增加计数器
    /// </summary>
    /// <param name="type"></param>
    public void AddOtherCount(Enum_CountType type, int delta)
    {
        arrOtherCount[(int)type] += (ushort)delta;
        arrOtherCount[(int)type] = (ushort)Mathf.Clamp(arrOtherCount[(int)type], 0, ushort.MaxValue);
    }

    /// <summary>
    /// 获取杂项计数
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public ushort GetOtherCount(Enum_CountType type)
    {
        // The enum value is the slot index; EnumLength itself is one past the last slot.
        return arrOtherCount[(int)type];
    }

    /// <summary>
    /// 设置其它类型时间为指定数量
    /// </summary>
    /// <param name="type"></param>
    /// <param name="num"></param>
    public void SetOtherCount(Enum_CountType type, int num)
    {
        arrOtherCount[(int)type] = (ushort)num;
        arrOtherCount[(int)type] = (ushort)Mathf.Clamp(arrOtherCount[(int)type], 0, ushort.MaxValue);
    }

    /// <summary>
    /// 重置杂项计数
    /// </summary>
    /// <param name="type"></param>
    public void ResetOtherCount(Enum_CountType type)
    {
        arrOtherCount[(int)type] = 0;
    }

    /// <summary>
    /// 重置所有杂项计数
    /// </summary>
    public void ResetOtherCount()
    {
        // This overload takes no argument and clears every miscellaneous slot.
        int length = arrOtherCount.Length;
        for (int i = 0; i < length; i++)
        {
            arrOtherCount[i] = 0;
        }
    }

    /// <summary>
    /// 获取杂项统计数据存档数据
    /// </summary>
    /// <returns></returns>
    public string GetOtherSaveData()
    {
        // Same '|'-joined layout, one value per Enum_CountType member before EnumLength.
        StringBuilder saveData = new StringBuilder();
        int length = arrOtherCount.Length;
        for (int i = 0; i < length; i++)
        {
            saveData.Append(arrOtherCount[i]);
            if (i + 1 < length)
            {
                saveData.Append('|');
            }
        }
        return saveData.ToString();
    }

    /// <summary>
    /// 解析杂项统计数据
    /// </summary>
    /// <param name="data"></param>
    public void ParseOtherData(string data)
    {
        ParseSaveData(data, ref arrOtherCount);
    }
    #endregion

    #region 其它函数
    
    /// <summary>
    /// 获取收集存档数据
    /// </summary>
    /// <returns></returns>
    public string GetAllSaveData()
    {
        // The tables are serialized in a fixed order that ParseSaveData(string) relies on:
        // actions, items, kills, then miscellaneous counts.
        string actionSaveData = GetPlayerActionSaveData();
        string itemSaveData = GetItemSaveData();
        string killEnemySaveData = GetKillEnemySaveData();
        string otherSaveData = GetOtherSaveData();
        StringBuilder result = new StringBuilder();

        result.Append(actionSaveData);
        // '*' separates tables and '|' separates values inside each one, so a full save reads like
        // "1|0|0|0*0|2|...*...*...".
        result.Append('*');
        result.Append(itemSaveData);
        result.Append('*');
        result.Append(killEnemySaveData);
        result.Append('*');
        result.Append(otherSaveData);

        return result.ToString();
    }

    /// <summary>
    /// 解析收集存档数据
    /// </summary>
    /// <param name="data"></param>
    public void ParseSaveData(string data)
    {
        // Null or empty input leaves every table as it was.
        if (string.IsNullOrEmpty(data))
        {
            return;
        }
        // After the split on '*', each section is matched to its table by position.
        string[] subDatas = data.Split(new char[] { '*' });
        string subdata;
        const int PLAYER_ACTION_SAVE_INDEX = 0;
        const int ITEM_SAVE_INDEX = 1;
        const int KILL_ENEMY_SAVE_INDEX = 2;
        const int OTHER_SAVE_INDEX = 3;
        int length = subDatas.Length;
        for (int i = 0; i < length; i++)
        {
            subdata = subDatas[i];
            // An empty section is skipped, so that table keeps its current values; sections past
            // the fourth match no case and are ignored.
            if (string.IsNullOrEmpty(subdata))
            {
                continue;
            }
            // Tables are not reset first, so any values the string does not cover survive from
            // before the call.
            switch (i)
            {
                case PLAYER_ACTION_SAVE_INDEX:
                    ParseSaveData(subdata, ref arrPlayerActionTime);
                    break;

                case ITEM_SAVE_INDEX:
                    ParseSaveData(subdata, ref arrItemNum);
                    break;

                case KILL_ENEMY_SAVE_INDEX:
                    ParseSaveData(subdata, ref arrKillEnemy);
                    break;

                case OTHER_SAVE_INDEX:
                    ParseSaveData(subdata, ref arrOtherCount);
                    break;
            }
        }
    }
    
    /// <summary>
    ///  解析指定格式存档数据
    /// </summary>
    /// <param name="data"></param>
    /// <param name="array"></param>
    public void ParseSaveData(string data, ref ushort[] array)
    {
        // Expects one table's '|'-joined text; null data throws NullReferenceException here.
        string[] subDatas = data.Split(new char[] { '|' });
        // Using the smaller length drops extra values and leaves uncovered slots alone; "4|7"
        // parsed into the 4-slot action table sets slots 0 and 1 only.
        int length = Mathf.Min(subDatas.Length, array.Length);
        for (int i = 0; i < length; i++)
        {
            // ushort.Parse throws FormatException on an empty or non-numeric segment and
            // OverflowException above 65535; slots already written by then keep their new values.
            array[i] = ushort.Parse(subDatas[i]);
        }
    }
    
    /// <summary>
    /// 重置所有统计数据
    /// </summary>
    public void ResetAll()
    {
        // Clears the four counter tables; ID_Star is not touched.
        ResetPlayerActionTime();
        ResetItemNum();
        ResetKillEnemyNum();
        ResetOtherCount();
    }
    #endregion
}
