/*
 * Stage, scene and quality settings. Enum_ResolutionType has the same members as Enum_Quality, Low
 * 0 through High 2. Enum_RenderSetting reuses sky names at other values: CityCloudy is 0 in
 * Enum_Sky but 1 here.
 */
using System;


public enum Enum_StageState
{
    NoNeeding,
    Lock,
    Open
}

public enum Enum_StageJointModel
{
    Fixed,
    Random,
}

public enum Enum_ViewModel
{
    Base,
    HuanJing,
}

public enum Enum_Sky
{
    CityCloudy,
    VillageCloudy,
    CitySunny,
}

public enum Enum_Quality
{
    Low,
    Medium,
    High
}


public enum Enum_RenderSetting
{
    SelectHero,
    CityCloudy,
    VillageCloudy,
    HuanJing,
    SelectStage,
    CitySunny
}


public enum Enum_Camera
{
    Game,
    Boss,
    BossShow,
}

/// <summary>
/// 与 Enum_Quality 的值一一对应 (按 int 比较)
/// </summary>
public enum Enum_ResolutionType
{
    Low,
    Medium,
    High
}
