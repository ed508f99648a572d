/// <summary>
/// Background music and sound effect identifiers. Both start at None = -1, so the first real entry
/// is 0; Back_Boss is 3 and JiaoBu is 32.
/// </summary>
public enum Enum_SoundBack
{
    None=-1,
    Back_Menu,
    Back_City,
    Back_Village,
    Back_Boss,
}

public enum Enum_SoundEffect
{
    None = -1,
    Account_StageClear, 
    Account_StageLost, 
    Boss_Behit, 
    Skill_GHS, 
    Boss_ChuChang,  
    Boss_Dead, 
    Boss_Skill, 
    Game_BianShen, 
    Game_BusMove, 
    Game_EatCoin, 
    Game_EatEnergy, 
    Game_HuDun, 
    Player_BaseAttack, 
    Player_Behit, 
    Player_Collider, 
    Player_Dead,
    UI_ButtonClick, 
    UI_StarFly, 
    ChouJiang_TouZi, 
    Skill_GHS_CTD, 
    Skill_HYS, 
    Skill_HYS_CTD, 
    Skill_TS, 
    Skill_TS_CTD, 
    Skill_SS, 
    Skill_SS_CTD, 
    Skill_TiS, 
    Skill_TiS_CTD,
    Account_WinBack, 
    Player_Bomb, 
    ToLarge,
    ToSmall,
    JiaoBu,
}
