/*
 * Holds the game's shared static state and the constant tables that screens read and write between
 * scenes: player name, NGUI colour codes, stage progress and stars, render and start-road tables,
 * mode flags and item upgrade data. The helper methods look up item data: names and descriptions
 * come from the Text tables with a range check, icon names are built from the ID, and durations
 * combine the scene's AdjustData with the current item level. Upgrade costs come from
 * GodBLL.publicData, and pay codes are found by mapping an item to an Enum_PayID and then matching
 * that name in SomeCode.Enum_PayCodeType. Static field initializers run in textual order, so
 * strRoleName must stay above strRoleText and strRoleLevelupText, which read its length while they
 * are built.
 */
using dradevan.Item;
using dradevan.Road;
using static AndroidManager;

namespace dradevan.Tools
{
    /// <summary>
    /// 全局常量与跨界面的状态(关卡、星星、模式标志、道具等级...), 以及道具的查表方法。
    /// </summary>
    public class ConstValue
    {
        #region 版本 玩家
        public static float version = 1.0f;
        //玩家昵称, 未起名时为 null (InputNameBLL.IsNameMissing)
        public static string strPlayerName;
        //排行榜上显示的名字
        public static string playerName { get { return strPlayerName ?? "火焰神"; } }
        #endregion

        #region 颜色 (NGUI 颜色码, 以 "[-]" 结束)
        public static string strColor_red = "[ff0000]";
        public static string strColor_green = "[00ff00]";
        public static string strColor_yellow = "[ffff00]";
        #endregion

        #region 关卡
        public static int iStageIndex = 1;
        public static int iStageIndexMax = 1;
        //刚结束的关卡, -1 表示没有
        public static int iStageFinished = -1;
        /// <summary>
        /// Both stage arrays have 19 rows, one per stage, matching the 19 entries of
        /// arrStageIconType and arrBackgroundType.
        /// </summary>
        public static Enum_StageState[] arrStageState = new Enum_StageState[19];
        /// <summary>
        /// Indexed as [stage, star], with three stars per stage.
        /// </summary>
        public static bool[,] arrStageStar = new bool[19, 3];
        //本局点亮的星 / 本局新获得的星
        public static bool[] arrTempStageStar = new bool[3];
        public static bool[] arrNewStars = new bool[3];
        public static int iStarNum;
        public static int starGetAll;
        //"关卡#解锁所需星星数", 列出的关卡初始为加锁
        public static string strUnlockStageStar = "5#12,10#24,15#36";
        //选关图标类型: 1、2 普通关, 其余为 boss 关
        public static byte[] arrStageIconType = { 1, 2, 3, 1, 2, 3, 1, 2, 3, 1, 2, 3, 1, 2, 3, 1, 2, 3, 1 };
        //选关背景, 下标进 arrStrBG
        public static int[] arrBackgroundType = { 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
        /// <summary>
        /// Only two names, so every value in arrBackgroundType must stay 0 or 1.
        /// </summary>
        public static string[] arrStrBG = { "SelectStage_City", "SelectStage_Village" };
        #endregion

        #region 场景
        /// <summary>
        /// 每行一个 Enum_RenderSetting: 雾开关, 雾色 rgb, 雾起止距离, 环境光 rgb, 平行光 rgb, 光强(百分比)
        /// </summary>
        public static int[,] arrRenderSetting = {
            { 0, 0, 0, 0, 0, 0, 128, 128, 128, 255, 255, 255, 100 },
            { 0, 0, 0, 0, 0, 0, 128, 128, 128, 255, 255, 255, 100 },
            { 0, 0, 0, 0, 0, 0, 128, 128, 128, 255, 255, 255, 100 },
            { 0, 0, 0, 0, 0, 0, 128, 128, 128, 255, 255, 255, 100 },
            { 0, 0, 0, 0, 0, 0, 128, 128, 128, 255, 255, 255, 100 },
            { 0, 0, 0, 0, 0, 0, 128, 128, 128, 255, 255, 255, 100 },
        };
        //起始路堆(Enum_StartRoadType - 1)的镜头路径与路段
        public static string[] arrCameraPathName = { "CameraPath_City", "CameraPath_SuiDao", "CameraPath_Ciyt2Village", "CameraPath_Village2City" };
        /// <summary>
        /// Four rows of four road segments. A new start type needs a row here and a path name at
        /// the same index in arrCameraPathName.
        /// </summary>
        public static Enum_RoadPrefabName[,] arrStartRoad = {
            { Enum_RoadPrefabName.CityRoadStraight01, Enum_RoadPrefabName.CityRoadStraight02, Enum_RoadPrefabName.CityRoadStraight03, Enum_RoadPrefabName.CityRoadStraight01 },
            { Enum_RoadPrefabName.VillageRoadStraight01, Enum_RoadPrefabName.VillageRoadStraight02, Enum_RoadPrefabName.VillageRoadStraight03, Enum_RoadPrefabName.VillageRoadStraight04 },
            { Enum_RoadPrefabName.Road_City_01, Enum_RoadPrefabName.Road_City_02, Enum_RoadPrefabName.Road_City_03, Enum_RoadPrefabName.Road_City_04 },
            { Enum_RoadPrefabName.Road_Village_01, Enum_RoadPrefabName.Road_Village_02, Enum_RoadPrefabName.Road_Village_03, Enum_RoadPrefabName.Road_Village_04 },
        };
        #endregion

        #region 模式与界面状态
        /// <summary>
        /// Every flag and counter in this region starts at false or 0, except isFirstLogin and
        /// isTodayRevived, which start true.
        /// </summary>
        public static bool isEndless;
        public static bool isTeachModel;
        public static bool isUITeachModel;
        public static bool isEditorModel;
        public static bool isInStage;
        public static bool isWinOrFail;
        public static bool isHideUI;
        public static bool isScreenTouch;
        public static bool isAccountBack;
        public static bool isButtonCS;
        public static bool isCMCCorOther;
        public static bool isCharge_StartGame;
        public static bool isFirstLogin = true;
        public static bool isGeted;
        public static bool isGongGao;
        public static bool isMiddle;
        public static bool isPlaySelectStage;
        public static bool isReviveState;
        public static bool isShow_LiBao_Once;
        public static bool isTodayRevived = true;
        public static bool isYuanDiFuHuo;
        public static bool isYuanDiFuHuo_Ran;
        public static int iMainMenu;
        public static int iSelectRoleState;
        public static int iZhuangBeiState;
        //1 游戏中, 2 任务界面打开
        public static int iDaoJuState;
        public static int iHpCurr;
        public static int iDistance;
        public static int timeGame;
        #endregion

        #region 任务奖励弹窗的位置
        /// <summary>
        /// Three popup slots; true marks a slot as taken.
        /// </summary>
        public static bool[] jumpMissionOrder = new bool[3];
        public static int jumpMissionIndex;

        //第一个空着的弹窗位置, 都占用时用 0
        public static int GetJumpMissionIndex()
        {
            for (int i = 0; i < jumpMissionOrder.Length; i++)
            {
                // With {true, false, true} the result is 1.
                if (!jumpMissionOrder[i]) return i;
            }
            // When all slots are taken the result is 0, the same value as a free first slot, so
            // callers cannot tell the two cases apart.
            return 0;
        }
        #endregion

        #region 角色
        //下标为 GodBLL.GetTypeName
        public static string[] strRoleName = { "火焰神", "光辉神", "陀神", "水神", "天神", "金·火焰神" };
        /// <summary>
        /// Built once when the type initializes. Changes to PublicData.fRoleAttribute after that do
        /// not show in the text.
        /// </summary>
        public static string[,] strRoleText = MakeRoleText();
        public static string[] strRoleLevelupText = MakeLevelupText();

        //每级的属性加成, 取自 PublicData.fRoleAttribute (列为等级)
        static string[,] MakeRoleText()
        {
            // The six attributes, in this order, are the rows read from PublicData.fRoleAttribute,
            // so that table needs at least six rows and five level columns.
            string[] arrAttr = { "攻击", "血量", "范围", "移动", "攻速", "穿透" };
            string[,] arr = new string[strRoleName.Length, 5];
            for (int i = 0; i < strRoleName.Length; i++)
                for (int lv = 0; lv < 5; lv++)
                {
                    string str = string.Empty;
                    // Each level's text is six lines joined by "\n", for example "攻击+" followed by
                    // fRoleAttribute[0, lv]. The role index i is not read, so every role gets the
                    // same row of texts.
                    for (int a = 0; a < arrAttr.Length; a++)
                        str += (a > 0 ? "\n" : "") + arrAttr[a] + "+" + PublicData.fRoleAttribute[a, lv];
                    arr[i, lv] = str;
                }
            return arr;
        }

        static string[] MakeLevelupText()
        {
            string[] arr = new string[strRoleName.Length];
            // For example, the first role gives "火焰神 升级成功".
            for (int i = 0; i < arr.Length; i++) arr[i] = strRoleName[i] + " 升级成功";
            return arr;
        }
        #endregion

        #region 道具
        //可升级的道具 ID (磁铁 无敌 双倍能量 加速), 顺序固定
        public static int[] orderID = { (int)Enum_ItemID.CiTie, (int)Enum_ItemID.WuDi, (int)Enum_ItemID.DoubleEnergy, (int)Enum_ItemID.AddSpeed };
        //道具等级的存档键: strKey 为"已存档"标记, keyID/keyLV 后接道具 ID
        public static string strKey = "KeyDaoJu";
        /// <summary>
        /// Keys are built by appending the item number, so keyLV followed by an ID gives
        /// "KeyDaoJuLV_" plus that number.
        /// </summary>
        public static string keyID = "KeyDaoJuID_";
        public static string keyLV = "KeyDaoJuLV_";
        //每行对应 orderID: ID, 等级, 持续时间
        public static float[,] data_DaoJu_Curr_IdLevelTime = new float[4, 3];

        //礼包商城的行, 从 jump_num 起是单个道具(每次购买 numGroupDaoJu 个)
        public static int[] orderID_LiBao = { 13, 31, 29, 7, 8, 19 };
        /// <summary>
        /// Entries 0 to 2 of orderID_LiBao (13, 31, 29) are packs. Entries from index 3 (7, 8, 19)
        /// are single items, the same IDs as orderID_EndlessStart, and numGroupDaoJu holds one
        /// count for each of them.
        /// </summary>
        public static int jump_num = 3;
        public static int[] orderID_EndlessStart = { 7, 8, 19 };
        public static int[] numGroupDaoJu = { 2, 2, 2 };

        /// <summary>
        /// Exactly seven pack IDs. Of these, JiHuoMaLiBao has no case in Get_PayID, so its pay ID
        /// is 购买复活.
        /// </summary>
        public static bool isLiBao(Enum_ItemID id)
        {
            switch (id)
            {
                case Enum_ItemID.TuHaoLiBao:
                case Enum_ItemID.ChaoZhiLiBao:
                case Enum_ItemID.GanEnLiBao:
                case Enum_ItemID.JiHuoMaLiBao:
                case Enum_ItemID.ManXueFuHuoLiBao:
                case Enum_ItemID.LiBao_TiYan:
                case Enum_ItemID.LiBao_YuanDan:
                    return true;
            }
            return false;
        }

        public static string GetNameItem(Enum_ItemID id)
        {
            int i = (int)id;
            // A negative ID or one past the table gives an empty string instead of an index
            // exception.
            return i >= 0 && i < Text.arrItemName.Length ? Text.arrItemName[i] : string.Empty;
        }

        public static string GetNameItemId(int id)
        {
            // Any int is cast without a check; out-of-range values are caught by the range check
            // in GetNameItem.
            return GetNameItem((Enum_ItemID)id);
        }

        public static string GetItemMiaoShu(Enum_ItemID id)
        {
            int i = (int)id;
            return i >= 0 && i < Text.arrItemMiaoShu.Length ? Text.arrItemMiaoShu[i] : string.Empty;
        }

        //图标名, 与 EndlessRoot、PublicData 里用的一致
        public static string GetPngNameItem(Enum_ItemID id)
        {
            // The coin and the three purses share one icon. The other four listed items have fixed
            // icons.
            switch (id)
            {
                case Enum_ItemID.Coin:
                case Enum_ItemID.XiaoCaiBuDai:
                case Enum_ItemID.ZhongCaiBuDai:
                case Enum_ItemID.DaCaiBuDai:
                    return "IT_100";
                case Enum_ItemID.HPItem: return "IT_103";
                case Enum_ItemID.Skill: return "IT_997";
                case Enum_ItemID.Revive: return "IT_994";
                case Enum_ItemID.EnergyItem: return "IT_998";
            }
            // Any other item uses its number, so ID 7 gives "IT_7".
            return "IT_" + (int)id;
        }

        //道具持续时间(秒): 1 级取场景里 AdjustData 的时长(没有时用它的默认值), 每升一级加 1 秒
        public static float GetDaoJuData(int id, int level)
        {
            // Searches the scene on every call. If no AdjustData is found, a fresh instance
            // supplies its field defaults.
            AdjustData adjust = UnityEngine.Object.FindObjectOfType<AdjustData>();
            if (!adjust) adjust = new AdjustData();
            float fBase = 0f;
            // IDs other than the four upgradable items keep a base of 0, so the result is just
            // level - 1.
            switch ((Enum_ItemID)id)
            {
                case Enum_ItemID.CiTie: fBase = adjust.fCiTieTime; break;
                case Enum_ItemID.WuDi: fBase = adjust.fWuDiTime; break;
                case Enum_ItemID.DoubleEnergy: fBase = adjust.fDoubleEnergyTime; break;
                case Enum_ItemID.AddSpeed: fBase = adjust.fSpeedUpTime; break;
            }
            // With a base of 5 seconds, level 3 gives 5 + 2 = 7. Level 0 gives the base minus 1.
            return fBase + (level - 1);
        }

        //升到 level 级要的金币, 用 PublicData 的升级金币表(行为 orderID 的下标); 没有下一级为 -1
        public static int GetLevel_JinBi(int id, int level)
        {
            // The position in orderID selects the cost row. For WuDi (index 1) at level 2, the
            // call is LvevlUpJinBi(1, 1).
            int index = System.Array.IndexOf(orderID, id);
            if (index < 0 || level < 1) return -1;
            return GodBLL.publicData.LvevlUpJinBi(index, level - 1);
        }

        //拾取道具的 Buff 时长, 按当前道具等级
        public static float GetBuffData(Enum_ItemSingleEffect effect)
        {
            Enum_ItemID id;
            switch (effect)
            {
                case Enum_ItemSingleEffect.CiTie: id = Enum_ItemID.CiTie; break;
                case Enum_ItemSingleEffect.WuDi: id = Enum_ItemID.WuDi; break;
                case Enum_ItemSingleEffect.DoubleEnergy: id = Enum_ItemID.DoubleEnergy; break;
                case Enum_ItemSingleEffect.AddSpeed: id = Enum_ItemID.AddSpeed; break;
                // Effects that are not one of the four timed buffs last 0 seconds.
                default: return 0f;
            }
            float[,] data = data_DaoJu_Curr_IdLevelTime;
            for (int i = 0; data != null && i < data.GetLength(0); i++)
            {
                // Rows are matched by the ID column cast to int, and rows with a level below 1 are
                // skipped. The first match returns its stored time from column 2.
                if ((int)data[i, 0] == (int)id && data[i, 1] >= 1) return data[i, 2];
            }
            // When no row has a level of at least 1 (for example, while the table is still all
            // zeros), the level-1 duration is used.
            return GetDaoJuData((int)id, 1);
        }

        //道具对应的支付 ID, 其余为 购买复活
        public static int Get_PayID(int id)
        {
            switch ((Enum_ItemID)id)
            {
                case Enum_ItemID.HPItem: return (int)Enum_PayID.购买生命饭团;
                case Enum_ItemID.Skill: return (int)Enum_PayID.购买觉醒之剑;
                case Enum_ItemID.EnergyItem: return (int)Enum_PayID.购买铸甲结晶;
                case Enum_ItemID.Revive: return (int)Enum_PayID.购买重生御守;
                case Enum_ItemID.TuHaoLiBao: return (int)Enum_PayID.土豪大礼包;
                case Enum_ItemID.ChaoZhiLiBao: return (int)Enum_PayID.超值大礼包;
                case Enum_ItemID.GanEnLiBao: return (int)Enum_PayID.感恩大礼包;
                case Enum_ItemID.ManXueFuHuoLiBao: return (int)Enum_PayID.满血复活大礼包;
                case Enum_ItemID.LiBao_TiYan: return (int)Enum_PayID.体验礼包;
                case Enum_ItemID.LiBao_YuanDan: return (int)Enum_PayID.元旦礼包;
            }
            return (int)Enum_PayID.购买复活;
        }

        //支付码类型与支付 ID 同名, 没有同名的为 购买复活
        public static int Get_SomeCode(int id)
        {
            SomeCode.Enum_PayCodeType code;
            // The two enums are linked only by name, not by number. For HPItem, the name 购买生命饭团 is
            // parsed, and the returned value is Enum_PayCodeType's number for that name.
            if (!System.Enum.TryParse(((Enum_PayID)Get_PayID(id)).ToString(), out code))
            {
                code = SomeCode.Enum_PayCodeType.购买复活;
            }
            return (int)code;
        }
        #endregion
    }
}
