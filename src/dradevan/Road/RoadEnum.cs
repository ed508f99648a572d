/*
 * Road-building enums: bit sets for item effects and directions, environment and shape kinds,
 * prefab IDs, trigger kinds, random road pools, group names and starting road kinds. Where a
 * member is named EnumLength, it equals the number of members before it, because those values run
 * from 0 without gaps: 5 environments, 14 shapes and 8 triggers.
 */
namespace dradevan.Road
{
	#region 道具表现
	/// <summary>
	/// Each value is a single bit, so several effects can be OR-ed into one int. For example, AddHp
	/// | AddScore is 6, and each effect is tested with a bitwise AND.
	/// </summary>
	public enum Enum_ItemEffect
	{
		None					= 0,
		SubHp					= 1,
		AddHp					= 2,
		AddScore				= 4,
		AddAnger				= 8,
		AddNengLiang			= 16,
		CollideFly				= 32,
	}
	#endregion

	#region 方向
	/// <summary>
	/// Directions are single bits too, so Up | Left is 5; None is 0, meaning no bit is set.
	/// </summary>
	public enum Enum_RoadDirection
	{
		None	= 0,
		Up		= 1,
		Down	= 2,
		Left	= 4,
		Right	= 8
	}
	#endregion

    #region 路面类型
    public enum Enum_RoadEnvironment {
        City,
        Village,
        Forest,
        HuanJing,
        GuoDu,
		EnumLength,
    }
    #endregion

    public enum Enum_EndlessModelType {
        Base,
        Boss,
        GuoDu,
    }

	#region 路段形状
	public enum Enum_RoadShape
	{
		Straight	= 0,
		Left		= 1,
		Right		= 2,
		TShape		= 3,
		Hole		= 4,
		Incomplete	= 5,
        Village2City01 = 6,
        Village2City02 = 7,
        Village2City03 = 8,
        Village2City04 = 9,
        City2Village01 = 10,
        City2Village02 = 11,
        City2Village03 = 12,
        City2Village04 = 13,
        EnumLength = 14,
	}
	#endregion

	#region 路段预设名称
	public enum Enum_RoadPrefabName
	{
		/// <summary>
		/// None is -1, outside the prefab range 0 to 19.
		/// </summary>
		None	= -1,

		CityRoadLeft		= 0,
		CityRoadRight		= 1,
		CityRoadStraight01	= 2,
		CityRoadStraight02	= 3,
		CityRoadStraight03	= 4,
		HuanJingStraight	= 5,
		Road_City_01		= 6,
		Road_City_02		= 7,
		Road_City_03		= 8,
		Road_City_04		= 9,
		Road_Village_01		= 10,
		Road_Village_02		= 11,
		Road_Village_03		= 12,
		Road_Village_04		= 13,
		VillageRoadLeft 	= 14,
		VillageRoadRight	= 15,
		VillageRoadStraight01	= 16,
		VillageRoadStraight02	= 17,
		VillageRoadStraight03	= 18,
		VillageRoadStraight04	= 19,
	}
	#endregion

	#region 更新增长类型
    public enum Enum_AddLevelType {
        MinLevel,
        MaxLevel,
    }
	#endregion

	#region 扔到垃圾的类型
	public enum Enum_RoadDeleteType
	{
		None = 0,
		PrepareDele,
		Delete,
	}
	#endregion

    #region 触发器
    public enum Enum_RoadTrigger {
        Straight = 0,//直行
        TrunLeft = 1,//左转
        TrunRight = 2,//右转
        Border = 3,//边界
        Ground = 4,//地面
        CloseInput = 5,//关闭操作
        OpenInput = 6,//打开操作
        TurnOver = 7,//过渡转弯
        EnumLength = 8,
    }


    #endregion

    #region 道路堆类型-随机用

    public enum Enum_RoadTypeOfRandom {
		Base,
		Boss,
		JiangLi,
        /// <summary>
        /// Values differ from Enum_RoadGroupName: GuoDu_City2Village is 3 here but 0 there, so the
        /// two enums cannot be cast into each other.
        /// </summary>
        GuoDu_City2Village, //过渡 城镇-->乡村
        GuoDu_Village2City, //过渡 乡村-->城镇
    }
	#endregion


	#region 各个预设在道路中的组名
	public enum Enum_RoadGroupName
	{
		GuoDu_City2Village, //过渡 城镇-->乡村
        GuoDu_Village2City, //过渡 乡村-->城镇
		City01,
		City02,
		Village01,
		Village02,
		Village_SuiDao01,
		Village_SuiDao02,
	}
	#endregion

    #region 起始路堆
    /*1开始的城镇路
     *2开始的隧道路*/
    public enum Enum_StartRoadType
    {
        None = 0,
        City = 1,
        SuiDao,
        Ciyt2Village,
        Village2City,
    }
    #endregion
}
