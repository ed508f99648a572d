/// <summary>
/// Game-wide enums used across screens: canvas layers, game states, achievement and tutorial
/// groups, PlayerPrefs key names, localization keys, object pool names, in-app purchase states and
/// products, camera moves and boss behaviour states. Most members take implicit values from 0, so a
/// member's int is its position and inserting one shifts every later value. The few with explicit
/// numbers keep them fixed: the IAP products, the Enum_PayResult aliases and the activation code
/// type. Enum_CanvasSortOrder ends with Length, which equals the 8 layers listed before it.
/// </summary>
public enum Enum_CanvasSortOrder
{
    Root,
    Back,
    Fix,
    Pop,
    Escape,
    Effect,
    FadeLoading,
    Teach,
    Length,
}


public enum Enum_WinType
{
    Base,
    Distance,
    KillEnemyNum,
    EarnItem,
    TotalKillEnemy
}



public enum Enum_GameState
{
    /// <summary>
    /// Implicit values run across both lines from Ready 0 to Account 13, so Win is 5, MainMenu is 8
    /// and Game_Running is 10.
    /// </summary>
    Ready, Start, Pause, Fail, Resume,Win,StartPause, Cancel,
    MainMenu, BigLoading, Game_Running, Game_UI_Pause, Game_Action_Pause, Account
}


public enum Enum_AchieveName
{
    BeginnerAchieve,
    MasterAchieve,
    EnduranceAchieve,
    ExpertAchieve,
    EqualMeetAchieve,
    OfferingAchieve,
}



public enum Enum_AchieveColumnName
{
    LevelMax,
    AchieveCur,
}


public enum Enum_PlayerPrefs_KeyEachHero
{
    KeyLevel_HuoYanShen,
    KeyLevel_GuangHuiShen,
    KeyLevel_TuoShen,
    KeyLevel_ShuiShen,
    KeyLevel_TianShen,
}


public enum Enum_PlayerPrefs_KeyBuff
{
    KeyBuff,
    KeyBuff_FirstBuy,
    KeyBuff_Endless,
    KeyBuff_DefenceAngle,
}


public enum Enum_TanMuType
{
    BossWarning,
    StageClear,
}

public enum Enum_TeachDialogType
{
    EatEnergy,
    UseSkill,
    Archer,
    AllowInput,
    Boss,
    Revive,
    KillEnemy,
}

public enum Enum_TeachGroup
{
    UpgradeHero,
    UpgradeWeapon,
    ChangeHero,
    Revive,
    SelectStage,
    SelectEndless,
    UnlockHero,
    UpgradeWeapon_step2,
    UpgradeArmor,
    NoticeNewRole,
}

/// <summary>
/// The three Zhutian animator enums list the same members in the same order, so a name has the same
/// int in all three, e.g. bossShow is 2 and dead is 8.
/// </summary>
public enum Enum_ZhutianAnimatorState
{
    idle,
    skill_1,
    bossShow,
    skill_2,
    attacked,
    skill_3,
    skill_4,
    skill_5,
    dead,
    skill_6,
}

public enum Enum_Zhutian2AnimatorState
{
    idle,
    skill_1,
    bossShow,
    skill_2,
    attacked,
    skill_3,
    skill_4,
    skill_5,
    dead,
    skill_6,
}

public enum Enum_Zhutian3AnimatorState
{
    idle,
    skill_1,
    bossShow,
    skill_2,
    attacked,
    skill_3,
    skill_4,
    skill_5,
    dead,
    skill_6,
}


public enum Enum_LocalizeKey
{
    NAME,
    SKILL,
    DETAIL,
    WIN,
    FAIL,
    TYPE,
    GET_DEFAULT_COINS,
    REVIVE,
    NULL_CHANCE,
    REVIVE_TXT,
    TOTALSKILL,
    BAR,
    REVIVE_TIP,
    STORY_WORDS,
    HEROPALE,
    NO_AD,
    ADD_TOU_ZI_TIP,
    HEROLIST,
    CONTINUE,
    PLAYLEVEL,
    TOTALBATTLE,
    MAXWAVE,
    WAVE,
    LIVE,
    ALREADYPLAY,
    PLAY,
    PAUSE,
    USERNAME,
    UploadError,
    OK,
    NoInternet,
    StageNotCompeleted,
    SelectAccount,
    CANCEL,
    ACHIEVE_DESC,
    ACHIEVE_NAME,
    ACHIEVE_AWARD,
    ACHIEVE_EVERY_AWARD,
    ACHIEVE_TITLE,
    ADD_SPRING,
    ADD_ITEM,
    ADD_TOU_ZI,
    TOTALSPRING,
    TOTAL_TOU_ZI,
    ADD_COINS,
    SKIP,
    CLICK_TO_CONTINUE,
    MONEY_LACK,
    STOP_GAME_TEXT,
    PERFORM_NOW,
    GIVE_UP,
    LOGIN,
    LOGIN_MSG,
    LOGINING,
    LOGIN_TIP,
    ACHIEVE_BUTTON,
    ENDLESSTTEXT,
    ENDLESS_WIN,
    Endless_REVIVE_TXT,
    Endless_DETAIL,
    ILLUST,
    KICK_BUY,
    LOCK,
    OPEN_LOCK,
    USED,
    USE,
    STAGE_TREE,
    MONEY_ACTIVE,
    TOU_ZI_ACTIVE,
    NOTICE,
    PASS,
    TIME,
    NORMAL,
    GET_ENERGY,
    LEVEL_UP,
    UP,
    CUR_LEVEL,
    H_EQUIP,
    Endless_REVIVE_TIP,
    Endless_BUY,
    MONTH,
    DAYS,
    STAGE_NAME_TITLE,
    REBORN_CUR_LEVEL,
    Endless_VIEW_NAME,
    BUY_30,
    OTHERS,
    TODAY,
    TOMORROW,
    ANDTOMORROW,
    MASK,
    HEALTH,
    MAKE_UP,
    DINING_ROOM,
    FOOD,
    THANK_TIP,
    LESSERPIGS,
    PROFIT,
    HOTELSTAY,
    COMMON_ROOM,
    EMPTY_ROOM,
    RECEPTION,
    CREATION,
    MATERIAL,
    RICH_TIP,
    PLAT_FORM_INFORMATION,
    DEVELOPER,
    FUZZ_PANSHI,
    REALESE_DATE,
    NEW_REALESE,
    PAY_PRIVACY,
    TRADE_PRIVACY,
    TRADE_NOTICE,
    TIPS,
    APP_STORE,
    ServerMaintenance,
    LOGOUT,
    LOGOUT_DESC,
    GM_LOGGER,
    EQUIP_WEAPON,
    EQUIP_ARMOR,
    EQUIP_SHOE,
    Endless_World,
    /// <summary>
    /// The revive texts alternate CoachSon and KingSi. For round n, CoachSonRevive is 121 + 2n and
    /// KingSiRevive is one higher, so round 1 gives 123 and 124 and round 10 gives 141 and 142.
    /// </summary>
    CoachSonRevive1,
    KingSiRevive1,
    CoachSonRevive2,
    KingSiRevive2,
    CoachSonRevive3,
    KingSiRevive3,
    CoachSonRevive4,
    KingSiRevive4,
    CoachSonRevive5,
    KingSiRevive5,
    CoachSonRevive6,
    KingSiRevive6,
    CoachSonRevive7,
    KingSiRevive7,
    CoachSonRevive8,
    KingSiRevive8,
    CoachSonRevive9,
    KingSiRevive9,
    CoachSonRevive10,
    KingSiRevive10,
    CoachSonPass,
    KingSiPass,

};
public enum Enum_LocalizeMissionKey
{
    COINS_TEN,
    COINS_TWENTY,
    TOUZI_TEN,
    StageClear,
    StageFail,
    Not_Win_Stage_1,
    Win_Stage_1,
    Not_Win_StageEndlessQishi,
    Win_StageEndlessQishi,
    Not_Win_StageEndlessYiji,
    Win_StageEndlessYiji,
    Not_Win_StageEndlessDiyu,
    Win_StageEndlessDiyu,
    Not_Win_StageEndlessLiulang,
    Win_StageEndlessLiulang,
    /// <summary>
    /// AchieveBeginer through AchieveOffering take 15 to 20 and follow the order of
    /// Enum_AchieveName. An Enum_AchieveName value plus 15 gives the matching key, e.g.
    /// ExpertAchieve 3 gives AchieveExpert 18.
    /// </summary>
    AchieveBeginer,
    AchieveMaster,
    AchieveEndurance,
    AchieveExpert,
    AchieveEqualmeet,
    AchieveOffering,
    Finished_Mission,
    UnFinished_Mission,
    FinishedTimes,
    UnFinish,
    Endless_EVAR,
    StageClearTitle,
    StageFailTitle,
    StageClearText,
    StageFailText,
    StageNote,
};
public enum Enum_LocalizeViewKey
{
    FLAME,
    LIGHT,
    DEATH,
    WATER,
    GOD,
    DOUSHI,
    ZHUANGJIA,
    DAOJU,
    CONFIRM,
    CANCEL,
    HERO_NAME,
    HERO_DESC,
    TRANSFORM,
    FIRST_CHOOSE,
    ARMOR,
    COMPETE_FAIL,
    REVIVE,
    GIVE_UP,
    RETRY,
    PAUSE,
    CONTINUE,
    EXIT,
    EXIT_TO_HOME,
    COMING_SOON
};

public enum Enum_LocalizeClass
{
    MissionView,
    ViewModle

};

public enum Enum_PoolName
{
    God,
    Game,
    Item,
    Road,
    UI,
    Achieve,
    Effect,
    Event,
    Sound,
    Teach,
    SelectStage,
    SelectHero,
    CameraPath,
};


public enum Enum_IAP_State
{
    IDLE,
    INITING,
    INITED
};

public enum Enum_IAP_Flag
{
    IAP_INIT_SUCCESS,
    IAP_INIT_FAILED,
    IAP_PURCHASE_SUCCESS,
    IAP_PURCHASE_FAILED,
    IAP_IS_INITED,
    IAP_NOT_INITED,
    IAP_IN_INITING,
    IAP_DIS_SUPPORTED
}

public enum Enum_IAP_Button
{
    OK,
    RETRY
}

/// <summary>
/// None is 0, so a field of this type left at its default reads as no product; the products run
/// from 1 to 8.
/// </summary>
public enum Enum_IAP_IN_APP
{
    None = 0,
    double01 = 1,
    double02 = 2,
    double03 = 3,
    double04 = 4,
    Jin03 = 5,
    Jin05 = 6,
    Jin07 = 7,
    BuyEnergy = 8,
}

public enum Enum_IAP_SUBSCRIBE
{
    /// <summary>
    /// This numbering restarts at 1, so ints overlap with Enum_IAP_IN_APP: 1 is double06 here but
    /// double01 there. A stored int is only meaningful together with its enum type.
    /// </summary>
    None = 0,
    double06 = 1,
    double07 = 2
}

public enum Enum_PlayerCameraState
{
    normal,
    Larger,
    RunAfter,
}

/// <summary>
/// Read as an int from the skill camera data, so the order is the file format.
/// </summary>
public enum Enum_CameraMoveType
{
    /// <summary>
    /// With implicit values, PosBothMove is 3 and CameraChange is 5.
    /// </summary>
    NomoveJustWait,
    PosCameraMove,
    PosAimMove,
    PosBothMove,
    AimChange,
    CameraChange,
}

public enum Enum_AimChangeType
{
    MoveImmediately,
    GuaDian,
}

/// <summary>
/// 爆出的金币: fly flies to the player, lieDown stays on the road.
/// </summary>
public enum Enum_BurstMoneyType
{
    fly,
    lieDown,
}

#region Boss
/// <summary>
/// These names match the Zhutian enums but their values do not: attacked is 3 here and 4 there, and
/// dead is 4 here and 8 there. An int from one cannot be read as the other.
/// </summary>
public enum Enum_BossAnimatorState
{
    idle,
    attack1,
    bossShow,
    attacked,
    dead,
}

public enum Enum_BossCameraState
{
    inactive,
    moveClose,
    stayOnBoss,
    moveAway,
}

/// <summary>
/// Read as an int from the boss data; fightDis is 0, midDis and maxDis come from BossMoveData.
/// </summary>
public enum Enum_BossDisState
{
    fightDis,
    midDis,
    maxDis,
}

/// <summary>
/// Read as an int from the boss data.
/// </summary>
public enum Enum_BossHorizonState
{
    followPlayer,
    leftPlayer,
    rightPlayer,
    leftRoad,
    midRoad,
    rightRoad,
}

public enum Enum_BossSkillStep
{
    prepareWalk,
    attack,
    ending,
}

/// <summary>
/// BossAI cycles through the first four by value; typeSize is the count.
/// </summary>
public enum Enum_BossSkillType
{
    farSkill_mayStrike,
    farSkill_normal,
    meleeSkill_mayStrike,
    meleeSkill_normal,
    typeSize,
}

public enum Enum_BossTimeSection
{
    First,
    Second,
    Third,
}

/// <summary>
/// Read as an int from the boss data.
/// </summary>
public enum Enum_BossPostureType
{
    StraghtLine,
    StartAndEndPt,
}
#endregion

/// <summary>
/// PlayerPrefs 的键, 用 ToString() 作键名, 所以名字就是存档格式
/// </summary>
public enum Enum_PlayerPrefsKey
{
    KeyPublicDataKeyIndex,
    KeyMoneyNum,
    KeyGouYuNum,
    KeyChengJiuNum,
    KeyChengJiuData,
    KeyChengJiuState,
    KeyAccountLevel,
    KeyAccountExp,
    KeyItemNum,
    KeyQuality,
    KeyHasBuyHero,
    KeyPlayerName,
    KeyUseHero,
    KeyVersion,
    KeyFinishTeach,
    keyArrStageState,
    keyStarSave,
    KeyAccountFirst,
    KeyAccountFirst_2,
    KeyAccountFirst_3,
    KeyAccountFirst_6,
    KeyStage3_WithWeapon,
    KeyStage4_NoticeNewRole,
    KeyEndlessState,
    KeyEndlessHighScore,
    KeyGameFailFirst,
    KeyLiBaoTiYan,
    KeyLoginDays,
    KeyLoginDaysTotal,
    KeySavedLogin,
    KeyMissionData,
    KeyMissionID,
    KeyMissionID_Order,
    KeyPaihangLogin,
    KeyPaihangbang_Self,
    KeySelectStageFirst,
    KeyStoryIndex,
    KeyStoryMaxStageIndex,
    KeyTotolPayRMB,
    TeachOfBossFight,
}

/// <summary>
/// 支付结果; Suc、Succeeded、ok 是调用处对 Success 的别名
/// </summary>
public enum Enum_PayResult
{
    Success,
    Fail,
    /// <summary>
    /// Suc, Succeeded and ok all equal 0, so a comparison against any of them matches Success.
    /// ToString on a value shared by several names may return any of those names.
    /// </summary>
    Suc = Success,
    Succeeded = Success,
    ok = Success,
}

/// <summary>
/// 激活码类型; 值进激活码的计算(类型 = 值 - 1), 所以从 1 开始
/// </summary>
public enum Enum_ActivationSequenceType
{
    /// <summary>
    /// Applying the value-minus-one rule, this first type computes as 0.
    /// </summary>
    ASType_FengMianDuiHuan_Normal = 1,
}
