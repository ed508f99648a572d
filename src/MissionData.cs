/*
 * Keeps the game's mission tables in memory and runs three systems on them: per-stage star
 * conditions, three daily missions (one per difficulty column), and achievements. The constructor
 * turns each string table into MissionCondition objects, drops the table, and then loads saved
 * progress and states from PlayerPrefs. Gameplay counts reach every CollectData registered in
 * listUpdate: the stage-star data, the achievement data and each current mission's data.
 * GetStarNum, CheckMission and CheckChengJiu/CheckAllChengJiu then test conditions against that
 * data and persist any change. The remaining methods build colored progress text for the UI and
 * pay achievement rewards through GodBLL.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using dradevan.Tools;
using dradevan.Item;

/// <summary>
/// One instance owns all star, daily-mission and achievement state; AddOtherCount reaches back into
/// the shared instance through GodBLL.missionData, so that instance is expected to be this one.
/// </summary>
public class MissionData
{
	/// <summary>
	/// Has 17 members, one per column of the 17-wide rows in MISSION_RICHANG and arrChengJiuData;
	/// STAR_TEXT rows stop after 14 columns and LOGIN_REWARD rows after 12, so only leading members
	/// line up with those shorter tables.
	/// </summary>
	public enum Enum_StarCondition
	{
		ID,
		Name,
		Description,
		Type,
		Num,
		ItemID,
		ActionID,
		EnemyID,
		PlayerLevel,
		AwardExp,
		AwardMoney,
		AwardItem,
		BeforeCondition,// 前置任务ID
		SingleStageOrAddUp,// 单关任务、累计任务1为累计任务其他为单关任务
		DifficultyLevel,// 难度等级
		RefreshTime,
		AchievePoint,// 成就任务点
													// 17数组长度
	}

    /// <summary>成就检查类型</summary>
	public enum Enum_ChengJiuCheckType
	{
		/// <summary>用户操作</summary>
		PlayerControl,
		/// <summary>用户行为</summary>
		PlayerAction,
		/// <summary>获得物品</summary>
		EarnItem,
		/// <summary>杀死敌人</summary>
		KillEnemy,
        /// <summary>其他计步</summary>
        OtherCount,

		/// <summary>
		/// Marks the number of check types rather than a real check; CheckChengJiu maps it to no
		/// group, so passing it examines nothing and saves nothing.
		/// </summary>
		EnumLength,
	}

	/// <summary>每一关的3个星级条件ID</summary>
	private int[,] STAGE_STAR = new int[,] {
	{0, 0, 0}, {95001, 10001, 94001}, {15001, 14001, 25001}, {15002, 10002, 95004}, {93002, 25002, 14001},
	{94002, 15001, 95002}, {94003, 15001, 95003}, {17001, 15003, 14001}, {95005, 93002, 25003}, {95006, 13001, 94002},
	{95007, 25004, 15002}, {15003, 17002, 25005}, {95005, 93003, 10003}, {95008, 95009, 13001}, {13001, 94003, 95009},
	{15005, 17002, 25004}, {95015, 13001, 25005}, {95012, 95016, 14001}, {95017, 25006, 94002}, {15005, 17006, 13001},
	{95014, 95012, 17007},
        };

	/// <summary>关卡星级条件数据</summary>
    private string[,] STAR_TEXT = new string[,] {
	{"93001", "获得金币", "获得金币{IT_2003}×20个|获得金币20个", "93", "20", "2", string.Empty, string.Empty, "0", "20", "0", "0", "0", "0"},
	{"93002", "获得金币", "获得金币{IT_2003}×40个|获得金币40个", "93", "40", "2", string.Empty, string.Empty, "0", "50", "0", "0", "0", "0"},
	{"93003", "获得金币", "获得金币{IT_2003}×60个|获得金币60个", "93", "60", "2", string.Empty, string.Empty, "0", "100", "0", "0", "0", "0"},
	{"13001", "满血通关", "满血{IT_2012}通关|满血通关", "13", "1", string.Empty, string.Empty, string.Empty, "0", "20", "0", "0", "0", "0"},
	{"10001", "通关时间", "通关时间{IT_2011}少于120秒|通关时间少于120秒", "10", "120", string.Empty, string.Empty, string.Empty, "0", "50", "0", "0", "0", "0"},
	{"10002", "通关时间", "通关时间{IT_2011}少于180秒|通关时间少于180秒", "10", "180", string.Empty, string.Empty, string.Empty, "0", "100", "0", "0", "0", "0"},
	{"94001", "击杀怪物", "击杀怪物{IT_2009}×20只|击杀怪物20只", "94", "20", string.Empty, string.Empty, "0", "0", "20", "0", "0", "0", "0"},
	{"94002", "击杀怪物", "击杀怪物{IT_2009}×30只|击杀怪物30只", "94", "30", string.Empty, string.Empty, "0", "0", "50", "0", "0", "0", "0"},
	{"94003", "击杀怪物", "击杀怪物{IT_2009}×40只|击杀怪物40只", "94", "40", string.Empty, string.Empty, "0", "0", "100", "0", "0", "0", "0"},
	{"95001", "获得能量豆", "获得能量豆{IT_2005}×18个|获得能量豆18个", "19", "18", "3", string.Empty, string.Empty, "0", "20", "0", "0", "0", "0"},
	{"95002", "获得能量豆", "获得能量豆{IT_2005}×20个|获得能量豆20个", "19", "20", "3", string.Empty, string.Empty, "0", "50", "0", "0", "0", "0"},
	{"95003", "获得能量豆", "获得能量豆{IT_2005}×25个|获得能量豆25个", "19", "25", "3", string.Empty, string.Empty, "0", "100", "0", "0", "0", "0"},
	{"14001", "只损一血通关", "只损一血{IT_2012}通关|只损一血通关", "14", "1", string.Empty, string.Empty, string.Empty, "0", "20", "0", "0", "0", "0"},
	{"11001", "躲避障碍", "躲避障碍{IT_2000}×3次|躲避障碍3次", "11", "3", string.Empty, string.Empty, string.Empty, "0", "50", "0", "0", "0", "0"},
	{"15001", "释放技能", "释放技能{IT_2010}最少1次|释放技能最少1次", "15", "1", string.Empty, string.Empty, string.Empty, "0", "100", "0", "0", "0", "0"},
	{"15002", "释放技能", "释放技能{IT_2010}少于3次|释放技能少于3次", "30", "3", string.Empty, string.Empty, string.Empty, "0", "20", "0", "0", "0", "0"},
	{"17001", "通关时间", "通关时间{IT_2011}少于180秒|通关时间少于180秒", "17", "180", string.Empty, string.Empty, string.Empty, "0", "50", "0", "0", "0", "0"},
	{"16001", "击杀BOSS", "击杀BOSS{IT_2008}×7次|击杀BOSS7次", "16", "7", string.Empty, string.Empty, string.Empty, "0", "100", "0", "0", "0", "0"},

	{"25001", "躲避障碍", "躲避障碍{IT_2000}×10次|躲避障碍10次", "11", "10", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"95004", "获得怒气", "获得怒气{IT_2006}×1次|获得怒气1次", "25", "1", "5", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"25002", "躲避障碍", "躲避障碍{IT_2000}×15次|躲避障碍15次", "11", "15", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"95005", "获得骰子", "获得骰子{IT_2007}×1个|获得骰子1个", "26", "1", "20", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"25003", "躲避障碍", "躲避障碍{IT_2000}×18次|躲避障碍18次", "11", "18", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"95006", "获得灵光盾", "获得灵光盾{IT_2004}×2次|获得灵光盾2次", "27", "2", "1", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"95007", "获得骰子", "获得骰子{IT_2007}×5个|获得骰子5个", "26", "5", "20", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"25004", "躲避障碍", "躲避障碍{IT_2000}×25次|躲避障碍25次", "11", "25", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"15003", "释放技能", "释放技能{IT_2010}少于5次|释放技能少于5次", "30", "5", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"17002", "通关时间", "通关时间{IT_2011}少于240秒|通关时间少于240秒", "17", "240", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"25005", "躲避障碍", "躲避障碍{IT_2000}×30次|躲避障碍30次", "11", "30", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"95008", "获得磁铁", "获得磁铁{IT_2001}×2次|获得磁铁2次", "28", "2", "0", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"95009", "获得能量豆", "获得能量豆{IT_2005}×30个|获得能量豆30个", "19", "30", "3", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"15004", "释放技能", "释放技能{IT_2010}少于7次|释放技能少于7次", "30", "7", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"95010", "获得骰子", "获得骰子{IT_2007}×4个|获得骰子4个", "26", "4", "20", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"94004", "击杀怪物", "击杀怪物{IT_2009}×15只|击杀怪物15只", "94", "15", string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"94005", "击杀怪物", "击杀怪物{IT_2009}×20只|击杀怪物20只", "94", "20", string.Empty, string.Empty, "0", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"94006", "击杀怪物", "击杀怪物{IT_2009}×25只|击杀怪物25只", "94", "25", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"15005", "释放技能", "释放技能{IT_2010}少于10次|释放技能少于10次", "30", "10", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"17003", "通关时间", "通关时间{IT_2011}少于280秒|通关时间少于280秒", "17", "280", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"95011", "获得能量豆", "获得能量豆{IT_2005}×35个|获得能量豆35个", "19", "35", "3", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"95012", "获得骰子", "获得骰子{IT_2007}×3个|获得骰子3个", "26", "3", "20", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"17004", "通关时间", "通关时间{IT_2011}少于40秒|通关时间少于40秒", "17", "40", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"95013", "获得加速", "获得加速{IT_2002}6次|获得加速6次", "29", "6", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"95014", "获得灵光盾", "获得灵光盾{IT_2004}×1次|获得灵光盾1次", "27", "1", "3", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"17005", "通关时间", "通关时间{IT_2011}少于30秒|通关时间少于30秒", "17", "30", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"93004", "获得金币", "获得金币{IT_2003}×40个|获得金币40个", "93", "40", "2", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"25006", "躲避障碍", "躲避障碍{IT_2000}×40次|躲避障碍40次", "11", "40", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"10003", "通关时间", "通关时间{IT_2011}少于55秒|通关时间少于55秒", "10", "55", string.Empty, string.Empty, string.Empty, "0", "100", "0", "0", "0", "0"},
	{"95015", "获得灵光盾", "获得灵光盾{IT_2004}×11次|获得灵光盾11次", "27", "11", "3", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"95016", "获得加速", "获得加速{IT_2002}10次|获得加速10次", "29", "10", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"95017", "获得磁铁", "获得磁铁{IT_2001}×3次|获得磁铁3次", "28", "3", "0", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"17006", "通关时间", "通关时间{IT_2011}少于300秒|通关时间少于300秒", "17", "300", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
	{"17007", "通关时间", "通关时间{IT_2011}少于75秒|通关时间少于75秒", "17", "75", string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty},
        };

	public MissonView missonView;
	/// <summary>每日3个流动任务</summary>
	public const byte bDaliyMissionNum = 3;
	/// <summary>每日流动任务</summary>
    private string[,] MISSION_RICHANG = new string[,] {
	{"91001", "疯狂跳跃1", "累积跳跃2次", "91", "2", string.Empty, "0", string.Empty, "1-100", "0", "20", "8*1", "0", "1", "1", "0", "500"},
	{"91002", "疯狂跳跃2", "累积跳跃10次", "91", "10", string.Empty, "0", string.Empty, "1-100", "0", "30", "19*1", "0", "1", "1", "0", "500"},
	{"91003", "疯狂跳跃3", "累积跳跃20次", "91", "20", string.Empty, "0", string.Empty, "1-100", "0", "50", "8*1", "0", "1", "1", "0", "500"},
	{"91004", "疯狂跳跃4", "累积跳跃100次", "91", "100", string.Empty, "0", string.Empty, "1-100", "0", "50", "19*1", "0", "1", "1", "0", "500"},
	{"91005", "疯狂跳跃5", "累积跳跃200次", "91", "200", string.Empty, "0", string.Empty, "1-100", "0", "100", "7*1", "0", "1", "1", "0", "1000"},
	{"91006", "疯狂跳跃6", "累积跳跃300次", "91", "300", string.Empty, "0", string.Empty, "1-100", "0", "150", "9*1", "0", "1", "1", "0", "2000"},

	{"91007", "疯狂跳跃7", "单关跳跃5次", "91", "5", string.Empty, "0", string.Empty, "1-100", "0", "50", "8*1", "0", "0", "1", "0", "1500"},
	{"91008", "疯狂跳跃8", "单关跳跃10次", "91", "10", string.Empty, "0", string.Empty, "1-100", "0", "70", "19*1", "0", "0", "2", "0", "1500"},
	{"91009", "疯狂跳跃9", "单关跳跃20次", "91", "20", string.Empty, "0", string.Empty, "1-100", "0", "100", "7*1", "0", "0", "2", "0", "1500"},
	{"91010", "疯狂跳跃10", "单关跳跃50次", "91", "50", string.Empty, "0", string.Empty, "1-100", "0", "100", "9*1", "0", "0", "3", "0", "2500"},

	{"92001", "疯狂下滑1", "疯狂下滑过2次", "92", "2", string.Empty, "1", string.Empty, "1-100", "0", "20", "8*1", "0", "1", "1", "0", "500"},
	{"92002", "疯狂下滑2", "疯狂下滑过5次", "92", "5", string.Empty, "1", string.Empty, "1-100", "0", "30", "19*1", "0", "1", "1", "0", "500"},
	{"92003", "疯狂下滑3", "疯狂下滑过10次", "92", "10", string.Empty, "1", string.Empty, "1-100", "0", "50", "8*1", "0", "1", "1", "0", "500"},
	{"92004", "疯狂下滑4", "疯狂下滑过30次", "92", "30", string.Empty, "1", string.Empty, "1-100", "0", "60", "19*1", "0", "1", "1", "0", "500"},
	{"92005", "疯狂下滑5", "疯狂下滑过100次", "92", "100", string.Empty, "1", string.Empty, "1-100", "0", "50", "7*1", "0", "1", "1", "0", "1000"},
	{"92006", "疯狂下滑6", "疯狂下滑过200次", "92", "200", string.Empty, "1", string.Empty, "1-100", "0", "90", "9*1", "0", "1", "1", "0", "2000"},

	{"92007", "疯狂下滑7", "单关疯狂下滑5次", "92", "5", string.Empty, "1", string.Empty, "1-100", "0", "50", "8*1", "0", "0", "1", "0", "1500"},
	{"92008", "疯狂下滑8", "单关疯狂下滑10次", "92", "10", string.Empty, "1", string.Empty, "1-100", "0", "70", "19*1", "0", "0", "2", "0", "1500"},
	{"92009", "疯狂下滑9", "单关疯狂下滑20次", "92", "20", string.Empty, "1", string.Empty, "1-100", "0", "100", "7*1", "0", "0", "2", "0", "1500"},
	{"92010", "疯狂下滑10", "单关疯狂下滑30次", "92", "30", string.Empty, "1", string.Empty, "1-100", "0", "120", "9*1", "0", "0", "3", "0", "3000"},

	{"93001", "收集金币1", "单关收集2个金币", "93", "2", "2", string.Empty, string.Empty, "1-100", "0", "20", "8*1", "0", "0", "1", "0", "500"},
	{"93002", "收集金币2", "单关收集5个金币", "93", "5", "2", string.Empty, string.Empty, "1-100", "0", "30", "19*1", "0", "0", "1", "0", "500"},
	{"93003", "收集金币3", "单关收集10个金币", "93", "10", "2", string.Empty, string.Empty, "1-100", "0", "50", "8*1", "0", "0", "1", "0", "500"},
	{"93004", "收集金币4", "单关收集20个金币", "93", "20", "2", string.Empty, string.Empty, "1-100", "0", "60", "19*1", "0", "0", "2", "0", "500"},
	{"93005", "收集金币5", "累积收集20个金币", "93", "20", "2", string.Empty, string.Empty, "1-100", "0", "65", "7*1", "0", "1", "1", "0", "500"},
	{"93006", "收集金币6", "累积收集50个金币", "93", "50", "2", string.Empty, string.Empty, "1-100", "0", "90", "9*1", "0", "1", "1", "0", "2000"},

	{"93007", "收集金币7", "累积收集100个金币", "93", "100", "2", string.Empty, string.Empty, "1-100", "0", "50", "8*1", "0", "1", "1", "0", "500"},
	{"93008", "收集金币8", "累积收集200个金币", "93", "200", "2", string.Empty, string.Empty, "1-100", "0", "70", "19*1", "0", "1", "1", "0", "1000"},
	{"93009", "收集金币9", "累积收集300个金币", "93", "300", "2", string.Empty, string.Empty, "1-100", "0", "100", "7*1", "0", "1", "2", "0", "1000"},
	{"93010", "收集金币10", "累积收集500个金币", "93", "500", "2", string.Empty, string.Empty, "1-100", "0", "120", "9*1", "0", "1", "3", "0", "2500"},

	{"94001", "疯狂斩杀1", "击杀1个小怪", "94", "1", string.Empty, string.Empty, "-1", "1-100", "0", "20", "8*1", "0", "1", "1", "0", "500"},
	{"94002", "疯狂斩杀2", "累积击杀5个小怪", "94", "5", string.Empty, string.Empty, "-1", "1-100", "0", "30", "19*1", "0", "1", "1", "0", "500"},
	{"94003", "疯狂斩杀3", "累积击杀10个小怪", "94", "10", string.Empty, string.Empty, "-1", "1-100", "0", "50", "8*1", "0", "1", "1", "0", "1000"},
	{"94004", "疯狂斩杀4", "累积击杀50个小怪", "94", "50", string.Empty, string.Empty, "-1", "1-100", "0", "60", "19*1", "0", "1", "1", "0", "1000"},
	{"94005", "疯狂斩杀5", "累积击杀100个小怪", "94", "100", string.Empty, string.Empty, "-1", "1-100", "0", "65", "7*1", "0", "1", "1", "0", "1000"},
	{"94006", "疯狂斩杀6", "累积击杀200个小怪", "94", "200", string.Empty, string.Empty, "-1", "1-100", "0", "90", "9*1", "0", "1", "2", "0", "2500"},

	{"94007", "疯狂斩杀7", "单关击杀2个小怪", "94", "2", string.Empty, string.Empty, "-1", "1-100", "0", "50", "8*1", "0", "0", "1", "0", "1500"},
	{"94008", "疯狂斩杀8", "单关击杀5个小怪", "94", "5", string.Empty, string.Empty, "-1", "1-100", "0", "70", "19*1", "0", "0", "1", "0", "1500"},
	{"94009", "疯狂斩杀9", "单关击杀10个小怪", "94", "10", string.Empty, string.Empty, "-1", "1-100", "0", "100", "7*1", "0", "0", "2", "0", "1500"},
	{"94010", "疯狂斩杀10", "单关击杀20个小怪", "94", "20", string.Empty, string.Empty, "-1", "1-100", "0", "120", "9*1", "0", "0", "3", "0", "3000"},

	{"95001", "收集道具1", "获得1个道具", "95", "1", string.Empty, string.Empty, string.Empty, "1-100", "0", "20", "8*1", "0", "1", "1", "0", "500"},
	{"95002", "收集道具2", "累积获得5个道具", "95", "5", string.Empty, string.Empty, string.Empty, "1-100", "0", "30", "19*1", "0", "1", "1", "0", "500"},
	{"95003", "收集道具3", "累积获得10个道具", "95", "10", string.Empty, string.Empty, string.Empty, "1-100", "0", "50", "8*1", "0", "1", "2", "0", "500"},
	{"95004", "收集道具4", "累积获得30个道具", "95", "30", string.Empty, string.Empty, string.Empty, "1-100", "0", "60", "19*1", "0", "1", "1", "0", "500"},
	{"95005", "收集道具5", "累积获得50个道具", "95", "50", string.Empty, string.Empty, string.Empty, "1-100", "0", "65", "8*1", "0", "1", "1", "0", "1000"},
	{"95006", "收集道具6", "累积获得100个道具", "95", "100", string.Empty, string.Empty, string.Empty, "1-100", "0", "90", "7*1", "0", "1", "1", "0", "2500"},
	{"95007", "收集道具7", "累积获得200个道具", "95", "200", string.Empty, string.Empty, string.Empty, "1-100", "0", "50", "9*1", "0", "1", "1", "0", "1000"},

	{"95008", "收集道具8", "单关吃2个道具", "95", "2", string.Empty, string.Empty, string.Empty, "1-100", "0", "70", "8*1", "0", "0", "1", "0", "500"},
	{"95009", "收集道具9", "单关吃5个道具", "95", "5", string.Empty, string.Empty, string.Empty, "1-100", "0", "100", "19*1", "0", "0", "2", "0", "1000"},
	{"95010", "收集道具10", "单关吃10个道具", "95", "10", string.Empty, string.Empty, string.Empty, "1-100", "0", "120", "9*1", "0", "0", "3", "0", "3000"},

	{"98001", "涅槃1", "累积死亡达到5次", "98", "5", string.Empty, string.Empty, string.Empty, "1-100", "0", "20", "9*1", "0", "1", "1", "0", "2500"},
	{"98002", "涅槃2", "累积死亡达到10次", "98", "10", string.Empty, string.Empty, string.Empty, "1-100", "0", "50", "9*1", "0", "1", "2", "0", "2500"},
	{"98003", "涅槃3", "累积死亡达到15次", "98", "15", string.Empty, string.Empty, string.Empty, "1-100", "0", "100", "9*1", "0", "1", "2", "0", "2500"},

	{"10001", "争分夺秒1", "任意一关200秒通关", "10", "200", string.Empty, string.Empty, string.Empty, "1-100", "0", "20", "8*1", "0", "0", "1", "0", "500"},
	{"10002", "争分夺秒2", "任意一关10秒通关", "10", "10", string.Empty, string.Empty, string.Empty, "1-100", "0", "50", "19*1", "0", "0", "1", "0", "1000"},
	{"10003", "争分夺秒3", "任意一关150秒通关", "10", "150", string.Empty, string.Empty, string.Empty, "1-100", "0", "100", "8*1", "0", "0", "2", "0", "1500"},

	{"11001", "疯狂闪避1", "移动闪避100次", "11", "100", string.Empty, string.Empty, string.Empty, "1-100", "0", "20", "19*1", "0", "1", "1", "0", "1000"},
	{"11002", "疯狂闪避2", "移动闪避200次", "11", "200", string.Empty, string.Empty, string.Empty, "1-100", "0", "50", "7*1", "0", "1", "1", "0", "1000"},
	{"11003", "疯狂闪避3", "移动闪避500次", "11", "500", string.Empty, string.Empty, string.Empty, "1-100", "0", "100", "9*1", "0", "1", "2", "0", "3000"},

	{"13001", "毫发无损1", "累积满血通关5次", "13", "5", string.Empty, string.Empty, string.Empty, "1-100", "0", "20", "8*1", "0", "1", "1", "0", "1500"},
	{"13002", "毫发无损2", "累积满血通关10次", "13", "10", string.Empty, string.Empty, string.Empty, "1-100", "0", "50", "19*1", "0", "1", "2", "0", "1500"},
	{"13003", "毫发无损3", "累积满血通关15次", "13", "15", string.Empty, string.Empty, string.Empty, "1-100", "0", "100", "8*1", "0", "1", "3", "0", "1500"},

	{"14001", "第一滴血1", "累积5次通关，只损1血", "14", "5", string.Empty, string.Empty, string.Empty, "1-100", "0", "20", "19*1", "0", "1", "1", "0", "1500"},
	{"14002", "第一滴血2", "累积10次通关，只损1血", "14", "10", string.Empty, string.Empty, string.Empty, "1-100", "0", "50", "7*1", "0", "1", "1", "0", "1500"},
	{"14003", "第一滴血3", "累积15次通关，只损1血", "14", "15", string.Empty, string.Empty, string.Empty, "1-100", "0", "100", "9*1", "0", "1", "2", "0", "3000"},

	{"15001", "无双乱舞1", "累积释放过5次技能", "15", "5", string.Empty, string.Empty, string.Empty, "1-100", "0", "20", "8*1", "0", "1", "1", "0", "1000"},
	{"15002", "无双乱舞2", "累积释放过10次技能", "15", "10", string.Empty, string.Empty, string.Empty, "1-100", "0", "50", "19*1", "0", "1", "2", "0", "1000"},
	{"15003", "无双乱舞3", "累积释放过20次技能", "15", "20", string.Empty, string.Empty, string.Empty, "1-100", "0", "100", "8*1", "0", "1", "2", "0", "1500"},

	{"16001", "疯狂杀戮1", "累积砍死1只BOSS", "16", "1", string.Empty, string.Empty, "1", "1-100", "0", "20", "19*1", "0", "1", "1", "0", "500"},
	{"16002", "疯狂杀戮2", "累积砍死5只BOSS", "16", "5", string.Empty, string.Empty, "1", "1-100", "0", "50", "7*1", "0", "1", "1", "0", "500"},
	{"16003", "疯狂杀戮3", "累积砍死10只BOSS", "16", "10", string.Empty, string.Empty, "1", "1-100", "0", "100", "9*1", "0", "1", "2", "0", "3000"},

	{"17001", "刻不容缓1", "100秒内杀死BOSS", "17", "100", string.Empty, string.Empty, "1", "1-100", "0", "20", "8*1", "0", "0", "1", "0", "500"},
	{"17002", "刻不容缓2", "80秒内杀死BOSS", "17", "80", string.Empty, string.Empty, "1", "1-100", "0", "50", "19*1", "0", "0", "2", "0", "1000"},
	{"17003", "刻不容缓3", "50秒内杀死BOSS", "17", "50", string.Empty, string.Empty, "1", "1-100", "0", "100", "8*1", "0", "0", "3", "0", "1500"},

	{"19001", "能量应援1", "累积获得100个能量豆", "19", "100", "3", string.Empty, string.Empty, "1-100", "0", "20", "19*1", "0", "1", "1", "0", "1000"},
	{"19002", "能量应援2", "累积获得200个能量豆", "19", "200", "3", string.Empty, string.Empty, "1-100", "0", "50", "7*1", "0", "1", "1", "0", "1000"},
	{"19003", "能量应援3", "累积获得300个能量豆", "19", "300", "3", string.Empty, string.Empty, "1-100", "0", "100", "9*1", "0", "1", "2", "0", "2500"},

	{"20001", "重生1", "复活1次", "20", "1", string.Empty, string.Empty, string.Empty, "1-100", "0", "20", "9*1", "0", "1", "2", "0", "3000"},
	{"20002", "重生2", "复活3次", "20", "3", string.Empty, string.Empty, string.Empty, "1-100", "0", "50", "9*2", "0", "1", "3", "0", "3500"},
	{"20003", "重生3", "复活5次", "20", "5", string.Empty, string.Empty, string.Empty, "1-100", "0", "100", "9*3", "0", "1", "3", "0", "4000"},


        };

    /// <summary>某一种难度下每日任务的顺序</summary>
	public string[,] MISSION_RICHANG_ORDER = new string[,] {// 1-20简单     21-40普通      41-80诡异
	 {"91001", "91008", "91010"},{"92001", "92008", "92010"},{"93001", "93004", "93010"},{"94001", "94006", "94010"},{"95001", "95003", "95010"},
	{"91002", "95009", "13003"},{"92002", "98002", "17003"},{"93002", "10003", "20002"},{"94002", "11003", "20003"},{"95002", "13002", "94007"},
	{"98001", "14003", "91010"},{"10001", "15002", "92010"},{"91003", "15003", "94008"},{"92003", "16003", "93010"},{"93003", "17002", "94009"},
	{"94003", "19003", "94003"},{"95004", "20001", "94010"},{"10002", "91009", "94004"},{"11001", "92009", "95010"},{"91004", "93009", "94005"},
	{"92004", "94009", "13003"},{"93004", "98003", "94007"},{"94004", "95009", "17003"},{"95005", "98002", "94008"},{"11002", "10003", "20002"},
	{"13001", "11003", "94009"},{"91005", "13002", "20003"},{"92005", "14003", "14001"},{"93005", "15002", "94007"},{"94005", "15003", "14002"},
	{"95006", "16003", "91010"},{"14001", "17002", "14003"},{"15001", "19003", "91010"},{"16001", "20001", "92010"},{"91006", "91009", "93010"},
	{"92006", "92009", "94010"},{"93006", "93009", "95010"},{"91007", "94009", "13003"},{"94007", "98003", "17003"},{"92007", "95009", "20002"},
	{"93007", "98002", "20003"},{"94008", "10003", "94007"},{"95007", "11003", "91010"},{"93008", "13002", "92010"},{"95008", "14003", "94008"},
	{"14002", "15002", "93010"},{"16002", "15003", "94009"},{"17001", "16003", "94003"},{"14003", "17002", "94010"},{"19001", "19003", "94004"},
	{"19002", "20001", "95010"},{"92004", "91009", "94005"},{"93004", "92009", "13003"},{"94004", "93009", "94007"},{"95005", "94009", "17003"},
	{"11002", "98003", "94008"},{"13001", "95009", "20002"},{"91005", "98002", "94009"},{"92005", "10003", "20003"},{"93005", "11003", "14001"},
	{"94005", "13002", "94007"},{"95006", "14003", "14002"},{"14001", "15002", "91010"},{"15001", "15003", "14003"},{"16001", "16003", "91010"},
	{"91006", "17002", "92010"},{"92006", "19003", "93010"},{"93006", "20001", "94010"},{"91007", "91009", "95010"},{"94007", "92009", "13003"},
	{"92007", "93009", "17003"},{"93007", "94009", "20002"},{"94008", "98003", "20003"},{"95007", "95009", "94007"},{"93008", "98002", "91010"},
	{"95008", "10003", "92010"},{"14002", "11003", "94008"},{"16002", "13002", "93010"},{"17001", "14003", "94009"},{"14003", "15002", "94003"},
	{"19001", "15003", "94010"},{"19002", "16003", "94004"},{"92004", "17002", "95010"},{"93004", "19003", "94005"},{"94004", "20001", "13003"},
	{"95005", "91009", "94007"},{"11002", "92009", "17003"},{"13001", "93009", "94008"},{"91005", "94009", "20002"},{"92005", "98003", "94009"},
	{"93005", "95009", "20003"},{"94005", "98002", "14001"},{"95006", "10003", "94007"},{"14001", "11003", "14002"},{"15001", "13002", "91010"},
	{"16001", "14003", "14003"},{"91006", "15002", "91010"},{"92006", "15003", "92010"},{"93006", "16003", "93010"},{"91007", "17002", "94010"},
	{"94007", "19003", "95010"},{"92007", "20001", "13003"},{"93007", "91009", "17003"},{"94008", "92009", "20002"},{"95007", "93009", "20003"},
	{"93008", "94009", "94007"},{"95008", "98003", "91010"},{"14002", "95009", "92010"},{"16002", "98002", "94008"},{"17001", "10003", "93010"},
	{"14003", "11003", "94009"},{"19001", "13002", "94003"},{"19002", "14003", "94010"},{"91006", "15002", "94004"},{"92006", "15003", "95010"},
	{"93006", "16003", "94005"},{"91007", "17002", "13003"},{"94007", "19003", "94007"},{"92007", "20001", "17003"},{"93007", "91009", "94008"},
	{"94008", "92009", "20002"},{"95007", "93009", "94009"},{"93008", "94009", "20003"},{"95008", "98003", "14001"},{"14002", "20001", "94007"},
	{"16002", "91009", "14002"},{"17001", "92009", "91010"},{"14003", "93009", "14003"},{"19001", "94009", string.Empty},{"19002", "98003", string.Empty},
	{"93008", "95009", string.Empty},{"95008", "98002", string.Empty},{"14002", "10003", string.Empty},{"16002", "11003", string.Empty},
	{"17001", "13002", string.Empty},{"14003", "14003", string.Empty},{"19001", "15002", string.Empty},{"19002", "15003", string.Empty},
	{"16002", "16003", string.Empty},{"17001", "98003", string.Empty},{"14003", "95009", string.Empty},{"19001", "98002", string.Empty},
	{"19002", "10003", string.Empty},{"93008", "11003", string.Empty},{"95008", "13002", string.Empty},{"14002", "14003", string.Empty},
	{"16002", "15002", string.Empty},{"14003", "15003", string.Empty},{"19001", "16003", string.Empty},{"19002", "17002", string.Empty},
	{"93008", "19003", string.Empty},{"95008", "92009", string.Empty},{"14002", "93009", string.Empty},{"16002", "94009", string.Empty},
	{"17001", "98003", string.Empty},{"14003", "95009", string.Empty},{"19001", "98002", string.Empty},{"19002", "10003", string.Empty},
	{"16002", "11003", string.Empty},{"17001", "13002", string.Empty},{"14003", "14003", string.Empty},{"95008", "15002", string.Empty},
	{"14002", "15003", string.Empty},{"16002", "16003", string.Empty},{"17001", "10003", string.Empty},{"14003", "11003", string.Empty},
	{"19001", "13002", string.Empty},{"19002", "14003", string.Empty},{"16002", "15002", string.Empty},{"94007", "15003", string.Empty},
	{"92007", "16003", string.Empty},{"93007", "17002", string.Empty},{"94008", "19003", string.Empty},{"95007", "92009", string.Empty},
	{"93008", "93009", string.Empty},{"95008", "94009", string.Empty},{"14002", "98003", string.Empty},{"16002", "95009", string.Empty},
	{"17001", "98002", string.Empty},{"14003", "14003", string.Empty},{"19001", "15002", string.Empty},{"19002", "15003", string.Empty},
	{"91006", "16003", string.Empty},{"14002", "17002", string.Empty},{"16002", "19003", string.Empty},{"17001", "92009", string.Empty},
	{"14003", "93009", string.Empty},{"19001", "94009", string.Empty},{"19002", "98003", string.Empty},{"16002", "95009", string.Empty},
	{"94007", "98002", string.Empty},{"92007", string.Empty, string.Empty},{"93007", string.Empty, string.Empty},{"14003", string.Empty, string.Empty},
	{"19001", string.Empty, string.Empty},{"19002", string.Empty, string.Empty},{"91006", string.Empty, string.Empty},{"14002", string.Empty, string.Empty},
	{"16002", string.Empty, string.Empty},{"17001", string.Empty, string.Empty},{"14003", string.Empty, string.Empty},{"19001", string.Empty, string.Empty},
	{"19002", string.Empty, string.Empty},{"17001", string.Empty, string.Empty},{"14003", string.Empty, string.Empty},{"19001", string.Empty, string.Empty},
	{"19002", string.Empty, string.Empty},{"16002", string.Empty, string.Empty},{"94007", string.Empty, string.Empty},{"92007", string.Empty, string.Empty},
	{"93007", string.Empty, string.Empty},{"94008", string.Empty, string.Empty},{"95007", string.Empty, string.Empty},{"93008", string.Empty, string.Empty},
	{"95008", string.Empty, string.Empty},{"14002", string.Empty, string.Empty},{"16002", string.Empty, string.Empty},{"17001", string.Empty, string.Empty},
	{"14003", string.Empty, string.Empty},{"19001", string.Empty, string.Empty},{"19002", string.Empty, string.Empty},{"91006", string.Empty, string.Empty},
	{"14002", string.Empty, string.Empty},{"16002", string.Empty, string.Empty},{"95007", string.Empty, string.Empty},{"93008", string.Empty, string.Empty},
	{"95008", string.Empty, string.Empty},{"14002", string.Empty, string.Empty},{"16002", string.Empty, string.Empty},{"17001", string.Empty, string.Empty},
	{"14003", string.Empty, string.Empty},{"19001", string.Empty, string.Empty},
	        };

    /// <summary>7天登录奖励</summary>
    public string[,] LOGIN_REWARD = new string[,] {
	{"97001", "持续登录", "登陆1天", "97", "1", string.Empty, string.Empty, string.Empty, string.Empty, "0", "0", "16*2"},
	{"97002", "持续登录", "登陆2天", "97", "1", string.Empty, string.Empty, string.Empty, string.Empty, "0", "0", "7*2"},
	{"97003", "持续登录", "登陆3天", "97", "1", string.Empty, string.Empty, string.Empty, string.Empty, "0", "0", "19*2"},
	{"97004", "持续登录", "登陆4天", "97", "1", string.Empty, string.Empty, string.Empty, string.Empty, "0", "0", "16*2"},
	{"97005", "持续登录", "登陆5天", "97", "1", string.Empty, string.Empty, string.Empty, string.Empty, "0", "0", "19*2"},
	{"97006", "持续登录", "登陆6天", "97", "1", string.Empty, string.Empty, string.Empty, string.Empty, "0", "0", "8*2"},
	{"97007", "持续登录", "登陆7天", "97", "1", string.Empty, string.Empty, string.Empty, string.Empty, "0", "0", "17*2"},

        };

	/// <summary>成就数据</summary>
	public string[,] arrChengJiuData = new string[,] {
	{"91001", "疯狂跳跃1", "跳跃次数达到300次", "91", "300", string.Empty, "0", string.Empty, "1-100", "10", "20", "0*1", "0", "1", "0", "0", "10"},
	{"91002", "疯狂跳跃2", "跳跃次数达到800次", "91", "800", string.Empty, "0", string.Empty, "1-100", "100", "50", "0*3", "0", "1", "0", "0", "15"},
	{"91003", "疯狂跳跃3", "跳跃次数达到1200次", "91", "1200", string.Empty, "0", string.Empty, "1-100", "200", "100", "0*5", "0", "1", "0", "0", "20"},
	{"92001", "疯狂下滑1", "下滑次数达到300次", "92", "300", string.Empty, "1", string.Empty, "1-100", "10", "20", "0*1", "0", "1", "0", "0", "10"},
	{"92002", "疯狂下滑2", "下滑次数达到1000次", "92", "1000", string.Empty, "1", string.Empty, "1-100", "100", "50", "0*3", "0", "1", "0", "0", "15"},
	{"92003", "疯狂下滑3", "下滑次数达到5000次", "92", "5000", string.Empty, "1", string.Empty, "1-100", "200", "100", "0*5", "0", "1", "0", "0", "20"},
	{"93001", "金币狂人1", "累积吃到200个金币", "93", "200", "2", string.Empty, string.Empty, "1-100", "10", "20", "0*1", "0", "1", "0", "0", "10"},
	{"93002", "金币狂人2", "累积吃到1000个金币", "93", "1000", "2", string.Empty, string.Empty, "1-100", "100", "50", "0*3", "0", "1", "0", "0", "15"},
	{"93003", "金币狂人3", "累积吃到5000个金币", "93", "5000", "2", string.Empty, string.Empty, "1-100", "200", "100", "0*5", "0", "1", "0", "0", "20"},
	{"94001", "百人斩", "累积砍杀100只小怪", "94", "100", string.Empty, string.Empty, string.Empty, "1-100", "10", "20", "0*1", "0", "1", "0", "0", "10"},
	{"94002", "千人斩", "累积砍杀1000只小怪", "94", "1000", string.Empty, string.Empty, string.Empty, "1-100", "100", "50", "0*3", "0", "1", "0", "0", "15"},
	{"94003", "万人斩", "累积砍杀10000只小怪", "94", "10000", string.Empty, string.Empty, string.Empty, "1-100", "200", "100", "0*5", "0", "1", "0", "0", "20"},
	{"95001", "50个道具", "累积吃到20个道具", "95", "50", string.Empty, string.Empty, string.Empty, "1-100", "10", "20", "0*1", "0", "1", "0", "0", "15"},
	{"95002", "200个道具", "累积吃到100个道具", "95", "200", string.Empty, string.Empty, string.Empty, "1-100", "100", "50", "0*3", "0", "1", "0", "0", "20"},
	{"95003", "1000个道具", "累积吃到500个道具", "95", "1000", string.Empty, string.Empty, string.Empty, "1-100", "200", "100", "0*5", "0", "1", "0", "0", "25"},

	{"97001", "我爱追击20", "累积登录20天", "97", "20", string.Empty, string.Empty, string.Empty, "1-100", "10", "20", "0*1", "0", "1", "0", "0", "15"},
	{"97002", "我爱追击50", "累积登录50天", "97", "50", string.Empty, string.Empty, string.Empty, "1-100", "100", "50", "0*3", "0", "1", "0", "0", "20"},
	{"97003", "我爱追击100", "累积登录100天", "97", "100", string.Empty, string.Empty, string.Empty, "1-100", "200", "100", "0*5", "0", "1", "0", "0", "25"},

	{"98001", "死亡之舞50", "累积死亡50次", "98", "50", string.Empty, string.Empty, string.Empty, "1-100", "10", "20", "0*1", "0", "1", "0", "0", "15"},
	{"98002", "死亡之舞200", "累积死亡200次", "98", "200", string.Empty, string.Empty, string.Empty, "1-100", "100", "50", "0*3", "0", "1", "0", "0", "20"},
	{"98003", "死亡之舞500", "累积死亡500次", "98", "500", string.Empty, string.Empty, string.Empty, "1-100", "200", "100", "0*5", "0", "1", "0", "0", "25"},

	{"11001", "左躲右闪200", "累积躲闪障碍物200次", "11", "200", string.Empty, string.Empty, string.Empty, "1-100", "10", "20", "0*1", "0", "1", "0", "0", "15"},
	{"11002", "左躲右闪1000", "累积躲闪障碍物1000次", "11", "1000", string.Empty, string.Empty, string.Empty, "1-100", "100", "50", "0*3", "0", "1", "0", "0", "20"},
	{"11003", "左躲右闪5000", "累积躲闪障碍物5000次", "11", "5000", string.Empty, string.Empty, string.Empty, "1-100", "200", "100", "0*5", "0", "1", "0", "0", "25"},

	{"13001", "完胜之战50", "累积满血通关达到50次", "13", "50", string.Empty, string.Empty, string.Empty, "1-100", "10", "20", "0*1", "0", "1", "0", "0", "15"},
	{"13002", "完胜之战200", "累积满血通关达到200次", "13", "200", string.Empty, string.Empty, string.Empty, "1-100", "100", "50", "0*3", "0", "1", "0", "0", "20"},
	{"13003", "完胜之战500", "累积满血通关达到500次", "13", "500", string.Empty, string.Empty, string.Empty, "1-100", "200", "100", "0*5", "0", "1", "0", "0", "25"},

	{"16001", "单挑BOSS20", "累积战胜过20个BOSS", "16", "20", string.Empty, string.Empty, string.Empty, "1-100", "10", "20", "0*1", "0", "1", "0", "0", "30"},
	{"16002", "单挑BOSS50", "累积战胜过50个BOSS", "16", "50", string.Empty, string.Empty, string.Empty, "1-100", "100", "50", "0*3", "0", "1", "0", "0", "40"},
	{"16003", "单挑BOSS100", "累积战胜过100个BOSS", "16", "100", string.Empty, string.Empty, string.Empty, "1-100", "200", "100", "0*5", "0", "1", "0", "0", "50"},
	{"16004", "单挑BOSS200", "累积战胜过200个BOSS", "16", "200", string.Empty, string.Empty, string.Empty, "1-100", "500", "200", "0*8", "0", "1", "0", "0", "60"},
	{"16005", "单挑BOSS500", "累积战胜过500个BOSS", "16", "500", string.Empty, string.Empty, string.Empty, "1-100", "1000", "500", "0*9", "0", "1", "0", "0", "70"},

	{"19001", "能量豆达人1000", "累积吃到1000个能量豆", "19", "1000", "3", string.Empty, string.Empty, "1-100", "100", "50", "0*3", "0", "1", "0", "0", "20"},
	{"19002", "能量豆达人3000", "累积吃到3000个能量豆", "19", "3000", "3", string.Empty, string.Empty, "1-100", "200", "100", "0*5", "0", "1", "0", "0", "25"},
	{"19003", "能量豆达人5000", "累积吃到5000个能量豆", "19", "5000", "3", string.Empty, string.Empty, "1-100", "500", "200", "0*8", "0", "1", "0", "0", "30"},
	{"19004", "能量豆达人10000", "累积吃到10000个能量豆", "19", "10000", "3", string.Empty, string.Empty, "1-100", "1000", "500", "0*9", "0", "1", "0", "0", "40"},

	{"20001", "不死鸟20", "累积复活过20次", "20", "20", string.Empty, string.Empty, string.Empty, "1-100", "100", "50", "0*3", "0", "1", "0", "0", "50"},
	{"20002", "不死鸟30", "累积复活过30次", "20", "30", string.Empty, string.Empty, string.Empty, "1-100", "200", "100", "0*5", "0", "1", "0", "0", "60"},
	{"20003", "不死鸟50", "累积复活过50次", "20", "50", string.Empty, string.Empty, string.Empty, "1-100", "500", "200", "0*8", "0", "1", "0", "0", "80"},
	{"20004", "不死鸟100", "累积复活过100次", "20", "100", string.Empty, string.Empty, string.Empty, "1-100", "1000", "500", "0*9", "0", "1", "0", "0", "120"},

	{"21001", "绝技狂人10", "累积升级过10次技能", "21", "10", string.Empty, string.Empty, string.Empty, "1-100", "100", "50", "0*3", "0", "1", "0", "0", "20"},
	{"21002", "绝技狂人20", "累积升级过20次技能", "21", "20", string.Empty, string.Empty, string.Empty, "1-100", "200", "100", "0*5", "0", "1", "0", "0", "30"},
	{"21003", "绝技狂人30", "累积升级过30次技能", "21", "30", string.Empty, string.Empty, string.Empty, "1-100", "500", "200", "0*8", "0", "1", "0", "0", "40"},

	{"22001", "道具大师10", "累积升级过10次任意道具", "22", "10", string.Empty, string.Empty, string.Empty, "1-100", "100", "50", "0*3", "0", "1", "0", "0", "30"},
	{"22002", "道具大师20", "累积升级过20次任意道具", "22", "20", string.Empty, string.Empty, string.Empty, "1-100", "200", "100", "0*5", "0", "1", "0", "0", "50"},
	{"22003", "道具大师30", "累积升级过30次任意道具", "22", "30", string.Empty, string.Empty, string.Empty, "1-100", "500", "200", "0*8", "0", "1", "0", "0", "80"},

	{"23001", "装备师匠10", "累积升级过10次装备", "23", "10", string.Empty, string.Empty, string.Empty, "1-100", "100", "50", "0*3", "0", "1", "0", "0", "30"},
	{"23002", "装备师匠20", "累积升级过20次装备", "23", "20", string.Empty, string.Empty, string.Empty, "1-100", "200", "100", "0*5", "0", "1", "0", "0", "50"},
	{"23003", "装备师匠30", "累积升级过30次装备", "23", "30", string.Empty, string.Empty, string.Empty, "1-100", "500", "200", "0*8", "0", "1", "0", "0", "80"},

        };

	/// <summary>
	/// Current row position in missionRichangOrder for each difficulty column; GetNewMission
	/// updates it and persists all three as "a|b|c" under KeyMissionID_Order, and LoadMissionData
	/// reads them back.
	/// </summary>
	public int[] index_mission_order = new int[bDaliyMissionNum];
	/// <summary>第1，第2，第3难的任务数量</summary>
	public int[] index_mission_num_max = new int[bDaliyMissionNum];
	/// <summary>判断当前任务是否已经接收</summary>
	public bool[] index_mission_over_bool = new bool[] { false, false, false };

	public bool isAddStar;
	/// <summary>选中关卡的成就，每次刷新时重新设定，并且保存</summary>
	public string[,] Mission_Richang;

	public string[,] Login_Reward;

	/// <summary>
	/// Order matters here: listUpdate must exist before AddCollectDataToList runs, and both
	/// CollectData objects must exist before InitMissionData and InitChengJiuData load saved
	/// progress into them. Field initializers, including the check groups declared below, have
	/// already run by the time this body starts.
	/// </summary>
	public MissionData()
	{
		// Stage-star counts live in their own CollectData so that InitStar can clear them per
		// stage without touching achievement totals.
		dataStageStar = new CollectData();
		dataChengJiu = new CollectData();

		// Every CollectData placed in this list receives the deltas pushed by AddOtherCount;
		// current missions register their own data later, on creation or load.
		listUpdate = new List<CollectData>();
		AddCollectDataToList(dataStageStar);
		AddCollectDataToList(dataChengJiu);

		// Each Init call consumes its source table and sets that field to null, so each must run
		// exactly once per instance; a second call would read a null array.
		InitStageStar();
		InitMissionData();
		InitChengJiuData();

		//这个初始化在任何GODBLL数据初始化前，所以加垃圾收集好
		System.GC.Collect();
	}

	/// <summary>
	/// Mission types re-checked by CheckChengJiu(PlayerControl); an achievement whose type is in no
	/// group is only marked finished by CheckAllChengJiu.
	/// </summary>
	MissionCondition.missionType[] arrPlayerControlGroup = new MissionCondition.missionType[] {
		MissionCondition.missionType.TiaoYue,
		MissionCondition.missionType.DiHua,
		MissionCondition.missionType.DuoGuoZhangAi,
	};
	/// <summary>
	/// Types re-checked by CheckChengJiu(PlayerAction); both skill-cast types sit here, so each
	/// cast check covers both of them.
	/// </summary>
	MissionCondition.missionType[] arrPlayerActionGroup = new MissionCondition.missionType[] {
		MissionCondition.missionType.FuHuoCiShu,
		MissionCondition.missionType.ShiFangJiNeng,
		MissionCondition.missionType.JueSeSiWang,
		MissionCondition.missionType.ShiFangJiNeng_2,
	};
	/// <summary>
	/// Types re-checked by CheckChengJiu(EarnItem), covering coins, items and energy beans.
	/// </summary>
	MissionCondition.missionType[] arrEarnItemGroup = new MissionCondition.missionType[] {
		MissionCondition.missionType.ChiJinBi,
		MissionCondition.missionType.ShouJiDaoJu,
		MissionCondition.missionType.ChiNengLiangDou,
	};
	/// <summary>
	/// Types re-checked by CheckChengJiu(KillEnemy); boss kills share this group with ordinary
	/// kills.
	/// </summary>
	MissionCondition.missionType[] arrKillEnemyGroup = new MissionCondition.missionType[] {
		MissionCondition.missionType.JiShaGuaiWu,
		MissionCondition.missionType.JiShaBOSS,
	};
	/// <summary>
	/// Empty, so CheckChengJiu(OtherCount) finds no types to look up, and AddOtherCount's
	/// achievement check changes nothing; its CheckMission call still re-tests the daily missions.
	/// </summary>
	MissionCondition.missionType[] arrOtherCountGroup = new MissionCondition.missionType[] {
	};

	/// <summary>可更新的数据，设置为新数据后可DISPOST旧数据</summary>
	public List<CollectData> listUpdate;

	/// <summary>当前关卡星级数据</summary>
	public CollectData dataStageStar;
	/// <summary>星级数据合集</summary>
	private List<MissionCondition> listStageStar;
	/// <summary>根据关卡随机出的星级</summary>
	public MissionCondition[] arrStageStarCondition;

	/// <summary>
	/// Number of daily mission definitions built from MISSION_RICHANG; set once in InitMissionData.
	/// </summary>
	public int iMissionNum;
	/// <summary>第1,第2，第3难度中数量为index_mission_num_max的任务</summary>
	public string[,] missionRichangOrder;
	/// <summary>全部 任务 数据集合</summary>
	private List<MissionCondition> listMissionData;
	/// <summary>当前任务数组（一共3个）</summary>
	public MissionCondition[] arrCurrentMissionData;

	/// <summary>
	/// Number of current daily missions already marked finished when CheckMission began its pass;
	/// missions that become finished during that pass are counted on the next call.
	/// </summary>
	public int missionFinshedNum;

	/// <summary>当前成就数据</summary>
	public CollectData dataChengJiu;
	/// <summary>成就数据集合</summary>
	public List<MissionCondition> listChengJiu;
	/// <summary>成就类型的任务集合</summary>
	private Hashtable tableChengJiu;

	/// <summary>
	/// Ignores null and skips data already present, so the same CollectData never receives a delta
	/// twice; CreateAllMission and GetNewMission both register the same mission data and rely on
	/// this.
	/// </summary>
	private void AddCollectDataToList(CollectData data)
	{
		if (data == null)
		{
			return;
		}

		if (!listUpdate.Contains(data))
		{
			listUpdate.Add(data);
		}
	}
	/// <summary>
	/// Unregistering stops AddOtherCount from updating the data but leaves its counters as they
	/// are; callers that want a clean slate call ResetAll themselves, as CreateAllMission does.
	/// </summary>
	public void RemoveCollectDataInList(CollectData data)
	{
		if (data == null)
		{
			return;
		}

		if (listUpdate.Contains(data))
		{
			listUpdate.Remove(data);
		}
	}

	//======================================================================================================
	// 关卡累积星级
	//======================================================================================================
	private void InitStageStar()
	{
		// Builds one MissionCondition per STAR_TEXT row; InitStar later picks three of them per
		// stage by matching their iID to STAGE_STAR.
		listStageStar = new List<MissionCondition>();

		MissionCondition mission = null;
		// The row count is read once into i before the loop, and the loop walks rows 0 to i-1 by
		// index.
		for (int i = STAR_TEXT.GetLength(0), index = 0; index < i; index++)
		{
			mission = new MissionCondition(STAR_TEXT, index);
			listStageStar.Add(mission);
		}
        // The parsed conditions hold everything needed from now on, so the table is released;
        // InitStageStar cannot run again on this instance.
        STAR_TEXT = null;
	}

	/// <summary>
	/// Counts how many of the current stage's star conditions are met, lights each met star in
	/// ConstValue.arrTempStageStar, records first-time stars in ConstValue.arrStageStar and flags
	/// them in arrNewStars; InitStar must have run first to fill arrStageStarCondition.
	/// </summary>
	public int GetStarNum(bool saveStar)
	{
		int nStarNum = 0;
		// Cleared on every call so that arrNewStars only reports stars won by this evaluation;
		// only three flags are cleared, matching the three columns of STAGE_STAR.
		ConstValue.arrNewStars[0] = ConstValue.arrNewStars[1] = ConstValue.arrNewStars[2] = false;

		// The persisted star table is indexed from 0 while iStageIndex is used here as one-based:
		// stage 3 maps to row 2 of ConstValue.arrStageStar.
		int index = ConstValue.iStageIndex - 1;
		// STAGE_STAR has 21 rows, so the row is clamped to 0..20: an iStageIndex of 0 still gives
		// row 0 and an index of 40 gives row 20.
		index = Mathf.Clamp(index, 0, STAGE_STAR.GetLength(0) - 1);
		//当前某一关的星级条件个数
		int num = arrStageStarCondition.Length;

		MissionCondition con = null;
		int msgID = 0;
		// Position i in arrStageStarCondition is also the star slot i in both ConstValue arrays,
		// so the three conditions keep a fixed star order.
		for (int i = 0; i < num; i++)
		{
			con = arrStageStarCondition[i];
			// Null slots are left by InitStar when a STAGE_STAR ID matches no STAR_TEXT entry;
			// they are skipped and never count as a star.
			if (con != null && con.IsMeetCondition(dataStageStar, ref msgID))
			{
				//点亮挂机颜色
				ConstValue.arrTempStageStar[i] = true;

				//当前这个星星是新获得的
				if (!ConstValue.arrStageStar[index, i])
				{
					// Set only when the star was not stored before, so a star earned on an earlier
					// run is counted in nStarNum but is not reported as new again.
					ConstValue.arrStageStar[index, i] = true;
					ConstValue.arrNewStars[i] = true;
				}

				nStarNum++;
			}
		}

		//是否记录星星数据
		if (saveStar)
		{
			// Writing to storage is left to the caller through saveStar, so the count can also be
			// evaluated without persisting it.
			GodBLL.SaveStageStar();
		}

		return nStarNum;
	}

	/// <summary>
	/// Prepares the star conditions for the stage in ConstValue.iStageIndex: clears the stage
	/// counters and picks that stage's three conditions from STAGE_STAR; call it before play and
	/// before GetStarNum or GetStageStarState.
	/// </summary>
	public void InitStar()
	{
		// Star counters must start from zero for each stage attempt; without this, counts from the
		// previous stage would carry into the new one.
		dataStageStar.ResetAll();

		// Column count of STAGE_STAR, which is 3, so arrStageStarCondition always has three slots.
		int num = STAGE_STAR.GetLength(1);
		int missionID = 0;

		// Unlike GetStarNum, the stage index is used here without subtracting one; row 0 holds
		// zeros that match no condition ID, so a stage index of 0 leaves all three slots null.
		int index = ConstValue.iStageIndex;
		index = Mathf.Clamp(index, 0, STAGE_STAR.GetLength(0) - 1);
		MissionCondition con = null;
		arrStageStarCondition = new MissionCondition[num];
		for (int i = 0; i < num; i++)
		{
			missionID = STAGE_STAR[index, i];

			// Example: iStageIndex 1 selects the row {95001, 10001, 94001}, and each ID is looked
			// up by iID in listStageStar; an ID with no match leaves its slot null.
			con = listStageStar.FirstOrDefault(obj => obj.iID == missionID);
			if (con != null)
			{
				this.arrStageStarCondition[i] = con;
			}
		}

		// Star total in ConstValue is zeroed at the same time as the counters, so the stage starts
		// with no stars credited.
		isAddStar = true;
		ConstValue.iStarNum = 0;
	}

	/// <summary>
	/// Returns "now/target" for one of the current stage's three stars, for example "12/20", or
	/// "error" if the slot is out of range, empty, or there is no star data.
	/// </summary>
	public string GetStageStarState(int index)
	{
		if (index < 0 || index >= arrStageStarCondition.Length ||
			arrStageStarCondition[index] == null || dataStageStar == null)
		{
			return "error";
		}

		int nowNum = 0;
		// The result of the check is ignored; only the progress value IsMeetCondition leaves in
		// nowNum is used for the text.
		arrStageStarCondition[index].IsMeetCondition(dataStageStar, ref nowNum);

		// No color markup is added here, unlike the overload that takes a MissionCondition.
		System.Text.StringBuilder sb = new System.Text.StringBuilder("");
		sb.Append(nowNum);
		sb.Append("/");
		sb.Append(arrStageStarCondition[index].iConditionNum);
		return sb.ToString();
	}

    /// <summary>
    /// Builds colored progress text for any star condition; with showAll false, condition types
    /// that are not shown as a running count return an empty string.
    /// </summary>
    public string GetStageStarState(MissionCondition con,bool showAll)
    {
        if (con == null)
        {
            return "error";
        }

        // Full-health clear, losing-one-blood and the two boss types are hidden unless showAll is
        // set, because the text for them is not wanted as a running count.
        if (!showAll)
        {
            switch (con.type)
            {
                case MissionCondition.missionType.ManXueTongGuan:
                case MissionCondition.missionType.SunXueYiDi:
				case MissionCondition.missionType.JiShaBOSS:
				case MissionCondition.missionType.JiShaBOSS_Time:
                    return string.Empty;
                default:
                    break;
            }
        }

        int nowNum = 0;

        // ID_Star is set to the condition's ID on the shared stage data before the check runs, so
        // repeated calls overwrite it with the last condition shown.
        dataStageStar.ID_Star = con.iID;
        con.IsMeetCondition(dataStageStar, ref nowNum);

        System.Text.StringBuilder sb = new System.Text.StringBuilder(128);

        string strColorStart = string.Empty;
        string strColorEnd = string.Empty;
		// Time-based conditions pass when the value stays at or under the target, so their
		// coloring is inverted compared with ordinary counts.
		if (con.type == MissionCondition.missionType.TongGuanShiJian ||
			con.type == MissionCondition.missionType.JiShaBOSS_Time)
        {
            // Example: target 120 and nowNum 95 is within the limit; nowNum 130 falls to the
            // red-over-yellow form in the else branch.
            if (nowNum <= con.iConditionNum)
            {
                //不显示  / 数字
                if (ConstValue.isWinOrFail)
                {
                    // When ConstValue.isWinOrFail is set the whole "now/target" is one yellow run;
                    // otherwise the current value is red and the target yellow, even though the
                    // value is within the limit.
                    strColorStart = ConstValue.strColor_yellow + nowNum + "/" + con.iConditionNum + "[-]";
                    sb.Append(strColorStart);
                }
                else//显示 / 数字
                {
                    strColorStart = ConstValue.strColor_red + nowNum + "[-]";
                    strColorEnd = ConstValue.strColor_yellow + con.iConditionNum + "[-]";

                    sb.Append(strColorStart);
                    sb.Append("/");
                    sb.Append(strColorEnd);
                }
            }
            else
            {
                // Over the limit: the current value is shown in red and the target in yellow,
                // whatever isWinOrFail holds.
                strColorStart = ConstValue.strColor_red + nowNum + "[-]";
                strColorEnd = ConstValue.strColor_yellow + con.iConditionNum + "[-]";

                sb.Append(strColorStart);
                sb.Append("/");
                sb.Append(strColorEnd);
            }
        }
        else if (con.type == MissionCondition.missionType.ShiFangJiNeng_2)
        {
            // ShiFangJiNeng_2 passes only while the count stays strictly below the target: with a
            // target of 3, two casts is within it and three is not.
            if (nowNum < con.iConditionNum)
            {
                // Same isWinOrFail split as the time branch: one yellow run when set, red value
                // over yellow target when not.
                if (ConstValue.isWinOrFail)
                {
                    strColorStart = ConstValue.strColor_yellow + nowNum + "/" + con.iConditionNum + "[-]";
                    sb.Append(strColorStart);
                }
                else
                {
                    strColorStart = ConstValue.strColor_red + nowNum + "[-]";
                    strColorEnd = ConstValue.strColor_yellow + con.iConditionNum + "[-]";

                    sb.Append(strColorStart);
                    sb.Append("/");
                    sb.Append(strColorEnd);
                }
            }
            else
            {
                strColorStart = ConstValue.strColor_red + nowNum + "[-]";
                strColorEnd = ConstValue.strColor_yellow + con.iConditionNum + "[-]";

                sb.Append(strColorStart);
                sb.Append("/");
                sb.Append(strColorEnd);
            }
        }
        else
        {
            // Ordinary counts pass once the value reaches the target: 20 of 20 is shown all
            // yellow, 15 of 20 as red 15 and yellow 20.
            if (nowNum >= con.iConditionNum)
            {
                strColorStart = ConstValue.strColor_yellow + nowNum + "/" + con.iConditionNum + "[-]";
                sb.Append(strColorStart);
            }
            else
            {
                strColorStart = ConstValue.strColor_red + nowNum + "[-]";
                strColorEnd = ConstValue.strColor_yellow + con.iConditionNum + "[-]";

                sb.Append(strColorStart);
                sb.Append("/");
                sb.Append(strColorEnd);
            }
        }

        return sb.ToString();
    }


    //======================================================================================================
    // 日常任务
    //======================================================================================================
    public void InitMissionData()
	{
		// Builds the daily mission pool from MISSION_RICHANG, turns MISSION_RICHANG_ORDER into
		// per-difficulty ID sequences, then restores or creates the three current missions.
		listMissionData = new List<MissionCondition>();

		MissionCondition condition = null;
		int num = MISSION_RICHANG.GetLength(0);
		for (int i = 0; i < num; i++)
		{
			condition = new MissionCondition(MISSION_RICHANG, i);

			listMissionData.Add(condition);
		}

		// Counts definitions, not distinct IDs; the table holds each ID once, so the two are equal
		// here.
		iMissionNum = listMissionData.Count;

        // The table is released as soon as the pool is built; only listMissionData is used from
        // here on.
        MISSION_RICHANG = null;
        index_mission_num_max[0] = 0;
		index_mission_num_max[1] = 0;
		index_mission_num_max[2] = 0;
		// MISSION_RICHANG_ORDER is stored as rows of three (one ID per difficulty);
		// missionRichangOrder is its transpose, [difficulty, position], so one difficulty's
		// sequence can be walked by position.
		num = MISSION_RICHANG_ORDER.GetLength(0);
		missionRichangOrder = new string[3, num];
		for (int j = 0; j < missionRichangOrder.GetLength(0); j++)
		{
			for (int i = 0; i < num; i++)
			{
				// Blank cells end a column early: the first row {"91001", "91008", "91010"} fills
				// position 0 of all three columns, while later rows with blank second and third
				// cells add only to the first column.
				if (!string.IsNullOrEmpty(MISSION_RICHANG_ORDER[i, j]))
				{
					index_mission_num_max[j]++;
					// Each ID is copied at its own row index, so the first
					// index_mission_num_max[j] positions are filled only if a column's blanks all
					// come after its IDs, as they do in the table.
					missionRichangOrder[j, i] = MISSION_RICHANG_ORDER[i, j];
				}
			}
		}
        // After the transpose the source order table is no longer read and is released.
        MISSION_RICHANG_ORDER = null;

        //初始化当前任务数据
        InitCurrentMission();
	}

	/// <summary>初始化当前任务数据（永远存在的数据在PlayerPressKey,只和顺序有关的ID在Order里在外面另外存）</summary>
	public void InitCurrentMission()
	{
		// A fresh three-slot array is created before loading, so slots with no saved or matching
		// mission stay null.
		arrCurrentMissionData = new MissionCondition[bDaliyMissionNum];

		// If saved IDs exist they are restored as they are; only a first run with no KeyMissionID
		// entry starts every difficulty from position 0.
		if (!LoadMissionData())// 没有读取到任务数据
		{
			ResetOrderMission();
			CreateAllMission();
		}
	}

	public void ResetOrderMission()
	{
		// Sets every difficulty back to the first position of its sequence; it changes no stored
		// value by itself.
		index_mission_order[0] = 0;
		index_mission_order[1] = 0;
		index_mission_order[2] = 0;
	}

	/// <summary>按顺序创建3个任务（简单，普通，诡异各一个）</summary>
	public void CreateAllMission()
	{
		// Replaces each of the three slots with the mission at that difficulty's current order
		// position, so it re-creates the current missions rather than advancing to the next ones.
		int i = arrCurrentMissionData.Length;
		for (int missionLevel = 0; missionLevel < i; missionLevel++)
		{
			// The outgoing mission's counters are cleared and its data unregistered before the
			// slot is replaced, so the old data stops receiving AddOtherCount deltas.
			if (arrCurrentMissionData[missionLevel] != null)
			{
				arrCurrentMissionData[missionLevel].dataMission.ResetAll();
				RemoveCollectDataInList(arrCurrentMissionData[missionLevel].dataMission);
				arrCurrentMissionData[missionLevel].dataMission = null;
			}

			// GetNewMission has already registered the new mission's data; the extra registration
			// below is absorbed by the duplicate check in AddCollectDataToList.
			arrCurrentMissionData[missionLevel] = GetNewMission(missionLevel, index_mission_order[missionLevel]);
			if (arrCurrentMissionData[missionLevel] != null)
			{
				AddCollectDataToList(arrCurrentMissionData[missionLevel].dataMission);
			}
		}

		// Only IDs and finished flags are written; the stored progress detail is then deleted so
		// that LoadMissionData cannot apply the old missions' progress to the new ones.
		SaveMissionData(false);
		string key = Enum_PlayerPrefsKey.KeyMissionData.ToString();
		PlayerPrefs.DeleteKey(key);
		PlayerPrefs.Save();
	}
	/// <summary>重置当前任务数据，可用于任务已接受或未接受不刷新任务时重新设定任务</summary>
	public void SetNewMission(MissionCondition con, int index)
	{
		// Drops the old slot's data from listUpdate, but does not reset it and does not register
		// con.dataMission; a caller that wants con to receive counts must register its data
		// itself.
		if (arrCurrentMissionData[index] != null)
		{
			if(arrCurrentMissionData[index].dataMission != null)
			{
				RemoveCollectDataInList(arrCurrentMissionData[index].dataMission);
			}
		}

		// The slot holds the given object itself, so later changes to con are visible through
		// arrCurrentMissionData.
		arrCurrentMissionData[index] = con;
	}
    /// <summary>刷新任务（任务已经完成情况下，刷新成顺序的下一个任务）</summary>
	public MissionCondition GetNewMission(int missionLevel, int index)
	{
        // Only difficulties 0, 1 and 2 exist, matching the three current slots; any other value
        // returns null.
        if (missionLevel < 0 || missionLevel > 2)
        {
            return null;
        }

		// Once a difficulty's sequence is used up, the position becomes
		// ConstTools.RandomInRange(5, 10); that random position is also read as a row below, so it
		// must fall inside the filled part of the column.
		if (index >= index_mission_num_max[missionLevel])// 顺序用完，数据超界，需要随机
		{
			index = ConstTools.RandomInRange(5, 10);
		}

		// The chosen position is written back before the lookup, so the stored order reflects a
		// random jump as well as a normal step.
		index_mission_order[missionLevel] = index;

		// The cell must hold a numeric ID; int.Parse throws on a null or blank cell, which is why
		// the position is kept below the column's filled length.
		int missionID = int.Parse(missionRichangOrder[missionLevel, index]);
		for (int i = 0; i < listMissionData.Count; i++)
		{
			if (listMissionData[i].iID == missionID)
			{
				MissionCondition node = listMissionData[i];
				// The returned object is the pool entry itself, not a copy, so its data and
				// finished flag are reset in place; a new CollectData is created only the first
				// time the mission is used.
				if (node.dataMission == null)
				{
					node.dataMission = new CollectData();
				}
				else
				{
					node.dataMission.ResetAll();
				}

				// Registering here makes the new mission start counting as soon as it is returned,
				// even when the caller does not register it again.
				AddCollectDataToList(node.dataMission);

				// A mission drawn again after earlier use must start unfinished; otherwise
				// CheckMission would count it as already done.
				node.attrFinish = false;

				// All three positions are saved together as "a|b|c"; for positions 3, 0 and 7 the
				// stored text is "3|0|7", which LoadMissionData splits back on '|'.
				string missionOrder = string.Empty + index_mission_order[0] +
						'|' + index_mission_order[1] + '|' + index_mission_order[2];
				PlayerPrefs.SetString(Enum_PlayerPrefsKey.KeyMissionID_Order.ToString(), missionOrder);
				PlayerPrefs.Save();

				return node;
			}
		}
		return null;
	}

	public string GetMissionRiChang(MissionCondition con, bool showAll)
	{
		// Returns "error" for null, an empty string for types hidden when showAll is false, and
		// otherwise ChangeColorStringBuilder's colored progress text.
		if (con == null)
		{
			return "error";
		}

		// Hides the same types as the star overload plus TongGuanShiJian, so clear-time missions
		// show no running count here.
		if (!showAll)
		{
			switch (con.type)
			{
				case MissionCondition.missionType.TongGuanShiJian:
				case MissionCondition.missionType.ManXueTongGuan:
                case MissionCondition.missionType.SunXueYiDi:
				case MissionCondition.missionType.JiShaBOSS:
				case MissionCondition.missionType.JiShaBOSS_Time:
					return string.Empty;
				default:
					break;
			}
		}

		// Progress here comes from the mission's own dataMission, not from the stage-star data
		// used by the star overload.
		System.Text.StringBuilder sb = ChangeColorStringBuilder(con);
		return sb.ToString();
	}

    /// <summary>
    /// Clears counters of single-stage missions that are not yet finished, so each new stage starts
    /// them from zero, while accumulative missions keep their totals; then saves IDs, flags and
    /// progress.
    /// </summary>
    public void ResetNoAddUpMissionData()
	{
		int length = arrCurrentMissionData.Length;
		MissionCondition missionCondition = null;
		for (int i = 0; i < length; i++)
		{
			missionCondition = arrCurrentMissionData[i];
			if (missionCondition != null)
			{
				// Missions without data are skipped, so a slot filled by SetNewMission with
				// unregistered data is left alone.
				if (!missionCondition.isAddUp && missionCondition.dataMission != null)
				{
				    // A finished single-stage mission keeps its counters, so its progress text
				    // still shows the values that completed it.
				    if (missionCondition.attrFinish)
				    {
				        continue;
				    }
				    
					missionCondition.dataMission.ResetAll();
				}
			}
		}

		// Saves the full progress detail as well, so the cleared counters replace the stored ones.
		SaveMissionData(true);
	}

	/// <summary>
	/// Re-tests each current mission against its own counters, marks newly met ones finished with a
	/// popup, refreshes index_mission_over_bool and saves only when a state changed.
	/// </summary>
	public void CheckMission()
	{
        // Zeroed at the start; the final value is written after the loop.
        missionFinshedNum = 0;

		MissionCondition con = null;
		int length = arrCurrentMissionData.Length;
		int msgID = 0;
		int missionFinishNum = 0;
		bool saveMissionStateChanged = false;

		for (int i = 0; i < length; i++)
		{
            con = arrCurrentMissionData[i];

			// Every slot's flag is rewritten on each call, so a slot whose mission was replaced
			// reads false until it is finished.
			index_mission_over_bool[i] = false;
			// Missions already marked finished are counted and never re-tested, so their popup
			// appears only once.
			if (con != null && con.attrFinish)
			{
				index_mission_over_bool[i] = true;
				missionFinishNum++;
			}
			else if (con != null && con.dataMission != null)
			{
				// Uses the mission's own dataMission rather than the stage-star data, so each
				// mission advances only by the deltas it has received since registration.
				if (con.IsMeetCondition(con.dataMission, ref msgID))
				{
					// The popup is raised before the flag is set; the flag then stops this mission
					// from being re-tested on later calls.
					UiShowView(con);

					con.attrFinish = true;
					saveMissionStateChanged = true;
				}
			}
		}

		// Only missions that were finished before this pass are in the count; one that finishes in
		// this pass is counted on the next call.
		missionFinshedNum = missionFinishNum;

		// Writes the full progress detail as well, but only when at least one mission has just
		// finished.
		if (saveMissionStateChanged)
		{
			SaveMissionData(true);
		}
	}

	/// <summary>
	/// Writes the three slots under KeyMissionID as "id|finished" joined by '*', for example
	/// "91001|0*92008|1*error" with an empty third slot; progress detail goes under KeyMissionData
	/// only when saveAllData is true.
	/// </summary>
	public void SaveMissionData(bool saveAllData)
	{
		if (arrCurrentMissionData == null)
		{
			return;
		}

		string key = Enum_PlayerPrefsKey.KeyMissionID.ToString();
		System.Text.StringBuilder dataID = new System.Text.StringBuilder();

		string keyData = Enum_PlayerPrefsKey.KeyMissionData.ToString();
		string data = null;
		System.Text.StringBuilder sbData = new System.Text.StringBuilder();

		int num = arrCurrentMissionData.Length;
		MissionCondition con = null;
		for (int i = 0; i < num; i++)
		{
			con = arrCurrentMissionData[i];
			// A null slot is written as "error" in both strings, so slot positions stay aligned
			// when LoadMissionData splits them.
			if (con == null)
			{
				dataID.Append("error");
				sbData.Append("error");
			}
			else
			{
				// The finished flag is stored as 1 or 0, matching the == 1 test in
				// LoadMissionData.
				dataID.Append(con.iID);
				dataID.Append('|');
				dataID.Append(con.attrFinish ? 1 : 0);

				data = con.GetMissionSaveData();
				sbData.Append(data);
			}
			// Separators go only between slots, so three slots always give exactly three
			// '*'-separated parts.
			if (i + 1 < num)
			{
				dataID.Append('*');
				sbData.Append('*');
			}
		}
        
        //只保存ID，状态
        PlayerPrefs.SetString(key, dataID.ToString());
        // Without saveAllData only IDs and flags change, and the stored detail keeps whatever was
        // written last.
        if (saveAllData)//要保存数据
        {
            PlayerPrefs.SetString(keyData, sbData.ToString());
        }

        PlayerPrefs.Save();
	}
	/// <summary>
	/// Restores the current missions from PlayerPrefs in three steps: IDs and finished flags, then
	/// each slot's progress detail, then the order positions. Returns false only when no
	/// KeyMissionID entry exists.
	/// </summary>
	private bool LoadMissionData()
	{
		string key = Enum_PlayerPrefsKey.KeyMissionID.ToString();

		// Only the ID key decides success; a saved string where every slot is "error" or names an
		// unknown ID still returns true, leaving those slots null.
		if (PlayerPrefs.HasKey(key))
		{
			string dataStr = PlayerPrefs.GetString(key);
			// Each '*'-separated part is placed in the slot of the same position, so the saved
			// order of difficulties is kept.
			string[] arrMissionID = dataStr.Split('*');

			MissionCondition con = null;

			//读取任务ID和状态
			int missionID = 0;
			int missionFinish = 0;
			string[] arrMission = null;
			int num = arrMissionID.Length;
			for (int i = 0; i < num; i++)
			{
				// "error" parts stand for slots that were empty when saved and leave the slot
				// null.
				if (!arrMissionID[i].Equals("error"))
				{
					arrMission = arrMissionID[i].Split('|');
					// A part needs both an ID and a flag; anything shorter is skipped, while a
					// non-numeric part makes int.Parse throw.
					if (arrMission.Length > 1)
					{
                        missionID = int.Parse(arrMission[0]);
                        missionFinish = int.Parse(arrMission[1]);

						// IDs are matched against the pool, so a saved ID that is no longer
						// defined simply leaves its slot empty.
						con = listMissionData.FirstOrDefault(node => node.iID == missionID);
						if (con != null)
						{
							con.attrFinish = (missionFinish == 1);

							// A fresh CollectData is created here; the saved counters are applied
							// in the second step, when present.
							con.dataMission = new CollectData();
							AddCollectDataToList(con.dataMission);
							// As in GetNewMission, the slot holds the pool entry itself rather
							// than a copy.
							arrCurrentMissionData[i] = con;
						}
					}
				}
			}

			//读取任务详细数据
			dataStr = null;
			string keyData = Enum_PlayerPrefsKey.KeyMissionData.ToString();
			// The detail key is missing after CreateAllMission, so newly created missions keep the
			// fresh counters set above.
			if (PlayerPrefs.HasKey(keyData))
			{
				dataStr = PlayerPrefs.GetString(keyData);
				arrMissionID = dataStr.Split('*');

				// The loop stops at the shorter of the saved parts and the three slots, so extra
				// saved parts are ignored.
				num = Mathf.Min(arrMissionID.Length, arrCurrentMissionData.Length);
				for (int i = 0; i < num; i++)
				{
					if (!arrMissionID[i].Equals("error"))//空任务保存为error
					{
						con = arrCurrentMissionData[i];
						if (con != null)
						{
							// The detail string is applied to whatever mission now sits in that
							// slot, which is why CreateAllMission deletes the detail key when the
							// missions change.
							con.ParseMissionSaveData(arrMissionID[i]);
						}
					}
				}
			}

			//读取任务顺序ID
			dataStr = null;
			// Missing or empty order text resets every difficulty to position 0; otherwise "3|0|7"
			// sets the positions to 3, 0 and 7.
			dataStr = PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyMissionID_Order.ToString());
			if (string.IsNullOrEmpty(dataStr))
			{
				ResetOrderMission();
			}
			else
			{
				// Assumes at most three parts, one per difficulty; each must be numeric for
				// int.Parse.
				string[] missionArr = dataStr.Split('|');
				for (int i = 0; i < missionArr.Length; i++)
				{
					index_mission_order[i] = int.Parse(missionArr[i]);
				}
			}

			// Reached whenever the ID key existed, whatever the individual slots held.
			return true;
		}

		// Tells InitCurrentMission to reset the order and create new missions.
		return false;
	}

	/// <summary>
	/// Builds the completed-progress text from the target alone, all in yellow: a count target of
	/// 20 shows "20/20", while ShiFangJiNeng_2 with a target of 3 shows "2/3", the highest count
	/// that still passes.
	/// </summary>
	public System.Text.StringBuilder MissionComplete_StringBuilder(MissionCondition con)
	{
		int nowNum = 0;
		con.IsMeetCondition(con.dataMission, ref nowNum);

		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		string strColorStart = string.Empty;
		string strColorEnd = string.Empty;
		if (con.type == MissionCondition.missionType.TongGuanShiJian ||
			con.type == MissionCondition.missionType.JiShaBOSS_Time)
		{
            Debug.Log("1111111111111con.iConditionNum: " + con.iConditionNum);

			strColorStart = ConstValue.strColor_yellow + con.iConditionNum + "/" + con.iConditionNum + "[-]";
			sb.Append(strColorStart);
		}
		else if (con.type == MissionCondition.missionType.ShiFangJiNeng_2)
		{
            Debug.Log("22222222222con.iConditionNum: " + con.iConditionNum);

			// One less than the target, because ShiFangJiNeng_2 passes only while the count stays
			// strictly below it.
			strColorStart = ConstValue.strColor_yellow + (con.iConditionNum - 1) + "/" + con.iConditionNum + "[-]";
			sb.Append(strColorStart);
		}
		else
		{
            Debug.Log("33333333333con.iConditionNum: " + con.iConditionNum);

			strColorStart = ConstValue.strColor_yellow + con.iConditionNum + "/" + con.iConditionNum + "[-]";
			sb.Append(strColorStart);
		}

		return sb;
	}

	/// <summary>
	/// Same text as GetMissionRiChang with showAll set, without hiding any type; returns "error"
	/// for null.
	/// </summary>
	public string GetMissionState(MissionCondition con)
	{
		if (con == null)
		{
			return "error";
		}

		System.Text.StringBuilder sb = ChangeColorStringBuilder(con);
		return sb.ToString();
	}
	/// <summary>
	/// Colors a mission's progress from its own dataMission with the three rules used for stars,
	/// but without the isWinOrFail split: within the limit always gives one yellow "now/target"
	/// run.
	/// </summary>
	private System.Text.StringBuilder ChangeColorStringBuilder(MissionCondition con)
	{
		int nowNum = 0;
		con.IsMeetCondition(con.dataMission, ref nowNum);

		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		string strColorStart = string.Empty;
		string strColorEnd = string.Empty;
		if (con.type == MissionCondition.missionType.TongGuanShiJian ||
			con.type == MissionCondition.missionType.JiShaBOSS_Time)
		{
			// Time types pass at or under the target: 95 against 120 gives yellow "95/120", and
			// 130 gives red 130 over yellow 120.
			if (nowNum <= con.iConditionNum)
			{
                strColorStart = ConstValue.strColor_yellow + nowNum + "/" + con.iConditionNum + "[-]";
                sb.Append(strColorStart);
			}
            else
            {
                strColorStart = ConstValue.strColor_red + nowNum + "[-]";
                strColorEnd = ConstValue.strColor_yellow + con.iConditionNum + "[-]";

                sb.Append(strColorStart);
                sb.Append("/");
                sb.Append(strColorEnd);
            }
		}
		else if (con.type == MissionCondition.missionType.ShiFangJiNeng_2)
		{
			// Passes while strictly below the target: 2 against 3 is yellow "2/3", and 3 against 3
			// switches to red over yellow.
			if (nowNum < con.iConditionNum)
			{
                strColorStart = ConstValue.strColor_yellow + nowNum + "/" + con.iConditionNum + "[-]";
                sb.Append(strColorStart);
			}
			else
			{
				strColorStart = ConstValue.strColor_red + nowNum + "[-]";
				strColorEnd = ConstValue.strColor_yellow + con.iConditionNum + "[-]";

				sb.Append(strColorStart);
				sb.Append("/");
				sb.Append(strColorEnd);
			}
		}
		else
		{
			// Ordinary counts pass at or above the target: 25 against 20 is yellow "25/20", and 5
			// against 20 is red 5 over yellow 20.
			if (nowNum >= con.iConditionNum)
			{
                strColorStart = ConstValue.strColor_yellow + nowNum + "/" + con.iConditionNum + "[-]";
				sb.Append(strColorStart);
			}
			else
			{
				strColorStart = ConstValue.strColor_red + nowNum + "[-]";
				strColorEnd = ConstValue.strColor_yellow + con.iConditionNum + "[-]";

				sb.Append(strColorStart);
				sb.Append("/");
				sb.Append(strColorEnd);
			}
		}

		return sb;
	}

	//======================================================================================================
	// 成就
	//======================================================================================================
	private void InitChengJiuData()
	{
		// Builds listChengJiu in table order and tableChengJiu, which maps each mission type to
		// the achievements of that type, so CheckChengJiu can test only the types an event
		// affects.
		tableChengJiu = new Hashtable();
		listChengJiu = new List<MissionCondition>();

		MissionCondition con = null;
		MissionCondition.missionType type;
		List<MissionCondition> list = null;
		int num = arrChengJiuData.GetLength(0);
		for (int i = 0; i < num; i++)
		{
			con = new MissionCondition(arrChengJiuData, i);

			listChengJiu.Add(con);

			type = con.type;
			// The first achievement of a type creates that type's list; later ones of the same
			// type are added to it, so 91001, 91002 and 91003 share one list.
			if (tableChengJiu.ContainsKey(type))
			{
				list = tableChengJiu[type] as List<MissionCondition>;
			}
			else
			{
				list = new List<MissionCondition>();
				tableChengJiu.Add(type, list);
			}
			list.Add(con);
		}

		// The table is released once the conditions exist; saved counters and states are then
		// loaded into these conditions and into dataChengJiu.
		arrChengJiuData = null;

		//读取数据
		LoadChengJiuData();
	}

	/// <summary>检查成就</summary>
	public void CheckChengJiu(Enum_ChengJiuCheckType type)
	{
		// Maps the check type to its group of mission types; any value without a case, such as
		// EnumLength, leaves arrTemp null and nothing is checked.
		MissionCondition.missionType[] arrTemp = null;
		switch (type)
		{
			case Enum_ChengJiuCheckType.PlayerControl:
				arrTemp = arrPlayerControlGroup;
				break;
			case Enum_ChengJiuCheckType.PlayerAction:
				arrTemp = arrPlayerActionGroup;
				break;
			case Enum_ChengJiuCheckType.EarnItem:
				arrTemp = arrEarnItemGroup;
				break;
			case Enum_ChengJiuCheckType.KillEnemy:
				arrTemp = arrKillEnemyGroup;
				break;
            case Enum_ChengJiuCheckType.OtherCount:
                arrTemp = arrOtherCountGroup;
			    break;
		}

		// Achievements are tested against the shared dataChengJiu, not against any daily mission's
		// counters.
		if (arrTemp != null)
		{
			List<MissionCondition> listData = null;

			int typeLength = arrTemp.Length;
			int num = 0;

			MissionCondition.missionType typeTemp;
			MissionCondition condition = null;

			int msgID = 0;
			bool saveChengJiu = false;
			for (int i = 0; i < typeLength; i++)
			{
				typeTemp = arrTemp[i];
				// Types with no achievement are skipped; JiShaBOSS and ShiFangJiNeng_2, for
				// example, have no entry in arrChengJiuData.
				if (tableChengJiu.ContainsKey(typeTemp))
				{
					//成就任务数据集合
					listData = tableChengJiu[typeTemp] as List<MissionCondition>;
					num = listData.Count;//类型任务个数

					for (int j = 0; j < num; j++)
					{
						condition = listData[j];
						// Only Unfinished achievements are tested, so Finished and collected ones
						// never go back, and each achievement changes state at most once here.
						if (condition.enumChengJiuState == MissionCondition.Enum_ChengJiuState.Unfinished &&
							condition.IsMeetCondition(dataChengJiu, ref msgID))
						{
							condition.enumChengJiuState = MissionCondition.Enum_ChengJiuState.Finished;
							saveChengJiu = true;
						}
					}
				}
			}

			// Saves counters and all states once per call, and only when at least one achievement
			// has just finished.
			if (saveChengJiu)
			{
				SaveChengJiuData();
			}
		}
	}

	/// <summary>检查所有成就</summary>
	public void CheckAllChengJiu(bool sort)
	{
		// Tests every achievement, whatever its type, so types absent from the check groups also
		// get marked; optionally reorders listChengJiu by state.
		int num = listChengJiu.Count;
		int msgID = 0;

		MissionCondition con = null;
		bool saveChengJiuState = false;
		for (int i = 0; i < num; i++)
		{
			con = listChengJiu[i];
			if (con.enumChengJiuState == MissionCondition.Enum_ChengJiuState.Unfinished &&
				con.IsMeetCondition(dataChengJiu, ref msgID))
			{
				con.enumChengJiuState = MissionCondition.Enum_ChengJiuState.Finished;
				saveChengJiuState = true;
			}
		}

		// LINQ orderby is stable, so achievements with the same state keep their table order, and
		// the order follows the numeric value of enumChengJiuState.
		if (sort)
		{
			var query = from node in listChengJiu
						orderby node.enumChengJiuState
						select node;

			// A new list replaces the field; code still holding the old list keeps the old order,
			// while tableChengJiu and saving are unaffected.
			listChengJiu = query.ToList();
		}

		if (saveChengJiuState)
		{
			SaveChengJiuData();
		}
	}

	/// <summary>领取成就奖励</summary>
	public bool LingQuChengJiu(MissionCondition con)
	{
		// Pays one achievement's reward: marks it collected, adds its money and points, and grants
		// its item amount as energy items; returns false only for null. The achievement's state is
		// not checked here.
		if (con == null)
		{
			return false;
		}
		
		// The state is set before the rewards are paid, and nothing in this method saves it;
		// SaveChengJiuData or SaveAll must run for the collected state to persist.
		con.enumChengJiuState = MissionCondition.Enum_ChengJiuState.YiLingQu;

		//奖励金币
		GodBLL.publicData.JinBi_Add(con.iAwardMoney);
        CountTools.UM_EarnCoin(con.iAwardMoney, Umeng.GA.BonusSource.成就奖励);
		//奖励成就点
		GodBLL.publicData.attrChengJiu += con.iPoint;

		// An empty reward string skips the item grant; money and points are paid anyway.
		if (!string.IsNullOrEmpty(con.strAwardItem))
		{
			int itemID = 0;
			int delta = 0;

			// The reward string must contain '*', or arrTemp[1] does not exist; a part that fails
			// to parse leaves its value at 0.
			string[] arrTemp = con.strAwardItem.Split('*');
            
            int.TryParse(arrTemp[0], out itemID);
			int.TryParse(arrTemp[1], out delta);

			// At most five items are granted: "0*8" parses to a count of 8 and pays 5, while "0*3"
			// pays 3.
			if (delta > 5)
			{
				delta = 5;
			}

            // The grant always goes to Enum_ItemID.EnergyItem, and the same amount is reported to
            // the analytics call before the inventory changes.
            CountTools.UM_OtherJiangLi(Enum_ItemID.EnergyItem, delta, 0, Umeng.GA.BonusSource.成就奖励);
            GodBLL.publicData.ChangeItemNum(Enum_ItemID.EnergyItem, delta);
		}

		return true;
	}

	public void SaveChengJiuData()
	{
		//1、基本积分数据
		string key = Enum_PlayerPrefsKey.KeyChengJiuData.ToString();
		// Writes two keys: the achievement counters from dataChengJiu, and every achievement's
		// state as "id|state" joined by '*'.
		string data = dataChengJiu.GetAllSaveData();
		PlayerPrefs.SetString(key, data);

		//2、成就是否领取数据
		int num = listChengJiu.Count;
		MissionCondition con = null;

		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		key = Enum_PlayerPrefsKey.KeyChengJiuState.ToString();
		// States are written in iID order rather than listChengJiu's order, which CheckAllChengJiu
		// may have changed by sorting.
		var query = from node in listChengJiu
					orderby node.iID
					select node;
		List<MissionCondition> conList = query.ToList();

		for (int i = 0; i < num; i++)
		{
			con = conList[i];

			if (con != null)
			{
				sb.Append(con.iID);
				sb.Append('|');
				sb.Append((int)(con.enumChengJiuState));

				// A '*' follows every entry but the last, for example "11001|1*11002|0*...".
				if (i + 1 < num)
				{
					sb.Append('*');
				}
			}
		}

		PlayerPrefs.SetString(key, sb.ToString());
        PlayerPrefs.Save();
	}
	private void LoadChengJiuData()
	{
		// Restores the counters into dataChengJiu and each achievement's state; achievements with
		// no saved entry keep their initial state.
		string key = string.Empty;

		//1、基本积分数据
		key = Enum_PlayerPrefsKey.KeyChengJiuData.ToString();
		string dataStr = null;

		if (PlayerPrefs.HasKey(key))
		{
			dataStr = PlayerPrefs.GetString(key);
			// The counters are applied only if the key exists; on first run dataChengJiu keeps its
			// fresh values.
			dataChengJiu.ParseSaveData(dataStr);
		}

		key = Enum_PlayerPrefsKey.KeyChengJiuState.ToString();
		if (PlayerPrefs.HasKey(key))
		{
			dataStr = PlayerPrefs.GetString(key);
			if (!string.IsNullOrEmpty(dataStr))
			{
				//必须排序，否则数据无法对应
				var query = from node in listChengJiu
							orderby node.iID
							select node;
				List<MissionCondition> conList = query.ToList();

				string[] arrLevel = dataStr.Split('*');
				string[] arrData = null;

				MissionCondition con = null;

				int length = arrLevel.Length;
				int id = 0;
				int state = 0;
				for (int i = 0; i < length; i++)
				{
					arrData = arrLevel[i].Split('|');
					// Entries without both parts are skipped; a non-numeric ID or state makes
					// int.Parse throw.
					if (arrData.Length > 1)
					{
						id = int.Parse(arrData[0]);
						state = int.Parse(arrData[1]);

						// Each entry is matched by ID, so a saved ID that is no longer defined is
						// ignored.
						con = conList.FirstOrDefault(node => node.iID == id);
						if (con != null)
						{
							// The stored integer is cast straight back to the enum; it is the same
							// value SaveChengJiuData wrote with the (int) cast.
							con.enumChengJiuState = (MissionCondition.Enum_ChengJiuState)state;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns "now/target" for an achievement, counted from dataChengJiu; returns "error" for
	/// null.
	/// </summary>
	public string GetChengJiuState(MissionCondition con)
	{
		if (con == null)
		{
			return "error";
		}

		int nowNum = 0;
		con.IsMeetCondition(dataChengJiu, ref nowNum);

		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Reached values are green and unreached ones red: 150 of 300 gives red 150, while the
		// "/300" part that follows carries no color markup.
		if (nowNum >= con.iConditionNum)
		{
			sb.Append("[00ff00]" + nowNum + "[-]");
		}
		else
		{
			sb.Append(ConstValue.strColor_red + nowNum + "[-]");
		}
		sb.Append("/");
		sb.Append(con.iConditionNum);

		return sb.ToString();
	}

	/// <summary>
	/// Returns the achievement's point value as stored on the condition, or 0 for null.
	/// </summary>
	public ushort GetChengJiuPoint(MissionCondition con)
	{
		if (con == null)
		{
			return 0;
		}

		return con.iPoint;
	}

    /// <summary>
    /// Sends one delta to every registered CollectData, including the stage-star data, the
    /// achievement data and each current mission's data, then re-checks achievements and missions.
    /// </summary>
    public void AddOtherCount(CollectData.Enum_CountType type, int delta)
    {
        int length = listUpdate.Count;
        for (int i = 0; i < length; i++)
        {
            // The count is read once before the loop, so the list must not change while the deltas
            // are applied.
            listUpdate[i].AddOtherCount(type,delta);
        }

        // The checks go through GodBLL.missionData rather than this instance, so they affect this
        // data only when this object is that shared instance.
        GodBLL.missionData.CheckChengJiu(Enum_ChengJiuCheckType.OtherCount);
        GodBLL.missionData.CheckMission();
    }

	//======================================================================================================
	// 页面显示
	//======================================================================================================
	public void UiShowView(MissionCondition con)
	{
        // The popup shows the mission's description text; CheckMission calls this only when a
        // mission has just become finished.
        GamePopupBLL.AddMissionFinishPopup("已完成", con.description);
	}

    /// <summary>
    /// Writes missions with their full progress detail and all achievement data, so no counters are
    /// lost when the app goes to the background.
    /// </summary>
    public void SaveAll()//退到后台时用的保存
    {
        SaveMissionData(true);
        SaveChengJiuData();
    }
}
