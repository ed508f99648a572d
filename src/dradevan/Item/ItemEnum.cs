/*
 * Codes for item kinds, drops, item effects, item IDs and enemy types. Several enums fix their
 * values explicitly, so inserting a member there does not shift the rest. A few trailing members
 * (Length, EnumLength, EnemySize) equal the count of implicit members before them. Item IDs,
 * endless item IDs and the CaiBuJun amounts are separate numberings that reuse names, so a value
 * is only meaningful together with its enum type.
 */
using UnityEngine;

namespace dradevan.Item
{
    #region 物体类型
    public enum Enum_ItemType
    {
        ZhangAi = 0,
        Enemy,
        DaoJu,

        JinBi,
        Collider,//只与玩家发生碰撞

        Other,
    }
    #endregion

    #region 物品飞出通常发出来的类型

    /// <summary>
    /// 物品飞出通常发出来的类型
    /// </summary>
    public enum Enum_DropFrom
    {
        刀兵,
        弓兵,
        障碍,
        /// <summary>
        /// Length is 3, the count of drop sources before it.
        /// </summary>
        Length
    }

    #endregion

    #region 道具的Buff
    public enum Enum_ItemSingleEffect
    {
        /// <summary>
        /// Values run 0 to 8 in sequence, so each effect is one distinct code rather than a
        /// combinable bit.
        /// </summary>
        None = 0,
        DoubleEnergy	= 1, // 双倍能量
        AddSpeed		= 2, // 加速
        CiTie			= 3, // 磁铁
        WuDi			= 4, // 无敌

        EnterHuanJing	= 5, // 进入幻境
        PowerUp         = 6, // 上升道具
		KuangNu			= 7,
        Charge          = 8, // 双倍伤害
    }
    #endregion

    #region 物体ID
    public enum  Enum_ItemID
    {
        None			= -1,
        CiTie			= 0, //磁铁道具ID
        WuDi			= 1, //无敌道具ID
        Coin			= 2, //银币
        Energy			= 3, //奖杯 
        /// <summary>
        /// IDs 4 to 6 are skipped. Because the values are explicit, the gap keeps every later ID
        /// fixed.
        /// </summary>
        HPItem			= 7, // 恢复生命值道具
        Skill			= 8, // 技能面板

        Revive			= 9, // 技能复活道具
        DoubleEnergy	= 10, // 双倍能量道具
        AddSpeed		= 11, // 冲刺速度道具
        EnterHuanJing	= 12, // 进入幻境

        TuHaoLiBao      = 13, // 土豪礼包
        ChaoZhiLiBao    = 14, // 超值礼包
        XiaoCaiBuDai    = 15, // 小彩不带点卡
        ZhongCaiBuDai   = 16, // 中彩不带点卡
        DaCaiBuDai      = 17, // 大彩不带点卡

        Anger			= 18, // 怒气值
        EnergyItem		= 19, // 能量条
        TouZi           = 20, // 投子
        Endless_HuiHuangDI = 21, // 返回基地
        Endless_AddArr = 22,    // 箭塔
        Endless_AddHp  = 23,    // 无限生命道具
        Endless_ShapeChange = 24, // 轻重甲变身石
        Endless_RunStart =  25,// 无尽模式起点
        Endless_RunDead  = 26,// 无尽模式终点
        GanEnLiBao       = 27,
        JiHuoMaLiBao	 = 28,
        ManXueFuHuoLiBao = 29,
        LiBao_TiYan      = 30,
        LiBao_YuanDan      = 31,
        StageItem_KuangNu = 32,

        /// <summary>
        /// EnumLength is 33, one past the last explicit ID 32. Since 4 to 6 are unused, it is not a
        /// count of the members.
        /// </summary>
        EnumLength,

        // GameMainBLL.PlayerEatItem 的 ID, 放在最后, 前面的值不变
        Heart,
        /// <summary>
        /// These continue from EnumLength: Heart is 34 and Magnet is 35, through Earth_E at 40. All
        /// of them lie above EnumLength.
        /// </summary>
        Magnet,
        Magnet_E,
        Revive_E,
        Skill_E,
        Earth,
        Earth_E,

    }
    #endregion

    public enum Enum_ItemCaiBuJun
    {
        /// <summary>
        /// Reuses the three names of Enum_ItemID 15 to 17, but holds the amounts 100, 500 and 2000
        /// instead of IDs.
        /// </summary>
        XiaoCaiBuDai = 100,
        ZhongCaiBuDai = 500,
        DaCaiBuDai = 2000,
    }

    #region 无尽模式 ItemID

    public enum Enum_ItemID_Endless
    {
        /// <summary>
        /// This numbering overlaps Enum_ItemID: 0 is Change_FullSkill here but CiTie there, while
        /// WuDi is 1 in both.
        /// </summary>
        None = -1,
        Change_FullSkill = 0, // 技能重置
        WuDi = 1,   // 无敌道具ID
        Change_HeavyArmor = 2, // 重甲
        Add_Hp1 = 3,// 无限生命道具
    }

    #endregion

    #region 道具所在的位子
    public enum Enum_ItemRoad
    {
        Left,
        Middle,
        Right,
    }
    #endregion

    #region 怪( 包括boss ) 的类型
    public enum Enum_EnemyType
    {
        None = -1,
        /// <summary>
        /// Implicit values interleave soldiers and bosses: Human2 is 2 because Boss_ZhutianTongzi
        /// takes 1. The endless bosses are 10 to 15, and EnumLength is 16.
        /// </summary>
        Human1 = 0,                             // 刀兵
        Boss_ZhutianTongzi,                     // 厨神1
        Human2,                                 // 弓兵
        HJ_Eye,
        HJ_LaoShu,
        Boss_DuMoJiang,
        Boss_ZhutianTongzi2,
        Boss_ZhutianTongzi3,
        Boss_DuMoJiang2,
        Boss_DuMoJiang3,

        Endless_Boss_ZhutianTongzi,
        Endless_Boss_ZhutianTongzi2,
        Endless_Boss_ZhutianTongzi3,
        Endless_Boss_DuMoJiang,
        Endless_Boss_DuMoJiang2,
        Endless_Boss_DuMoJiang3,

        EnumLength,
    }
    #endregion

    #region 在Adjust中遇到的怪类型
	public enum Enum_EnemyTypeInAdjust
    {
        /// <summary>
        /// Here Human2 is 1, not 2 as in Enum_EnemyType, so casting an int between the two enums is
        /// wrong for Human2. EnemySize counts the two entries.
        /// </summary>
        Human1 = 0,                             // 刀兵
        Human2 = 1,                                 // 弓兵
        EnemySize = 2,                              //敌人相关size
    }
    #endregion

    #region 敌人出现条件
    public enum Enum_EnemyShowCondition
    {
        None = 0, //不需要条件
        QingJia = 1, //仅在轻甲状态出现
        ZhongJia = 2, //仅在重甲状态出现
    }
    #endregion

    #region 碰到物品以后的效果
    /// <summary>
    /// 碰到物品以后的效果
    /// </summary>
    public enum Enum_ItemTriggerEffectType
    {
        None,
        CameraStop,
        ShowWin,
        Boss,
        Condition,
        QuitHuanJing,
        TeachOperation,
        AllowOperation,
        AddAnger,
        ShowDialog,
        TeachFinish,
        SetTimeScale,
        SetTimeScale0, //将转换成0
        ShowTanMu,
    }
    #endregion

    #region 飞行后触发的类型
    /// <summary>
    /// 飞行后触发的类型
    /// </summary>
    public enum Enum_ItemFlyAfterTrigger
    {
        None = 0,
        Landscape = 1,//光辉碰到金币
        Disappear = 2,//碰到后不飞
    }
    #endregion

    #region 移动类型
    public enum Enmu_MoveType
    {
        Forward,
        FallDown,
    }
    #endregion

    #region 碰到物品以后
    /// <summary>
    /// 碰到物品的类型(仅描述物品自身的响应，如物品消失等..., 不包括物品附带的参数如能量、血量、无敌等..）
    /// </summary>
    public enum Enum_ItemTriggerType
    {
        Eat,
        Hurt,
        Attack,
        Collider,
        DestroyEnemy,
        BossActive,
        Move,
        Trigger,
        HitBoss,
        JumpOut,
        EnemyAttack,
        HurtOrDisappear,
        Fall,
    }
    #endregion

    #region 飞行类型
    public enum Enum_ItemFlyType
    {
        FlyOutOfView,
        FlyToPlayer,
        FlyToTarget,
    }
    #endregion

    #region 删除进度
    public enum Enum_DeleteState
    {
        None,
        Prepare,
        Delete,
    }
    #endregion
}
