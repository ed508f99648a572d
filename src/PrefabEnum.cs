/// <summary>
/// Names of prefab roots, prefab categories and main-view buttons. Values are implicit, so each
/// name's int is its position, starting from BigLoadingRoot at 0, and adding a member mid-list
/// shifts all later values. Screens with several versions, such as the _New, _new_2 and _Endless
/// roots, each have their own separate member.
/// </summary>
public enum Enum_PrefabName {
    BigLoadingRoot,
    GameMainRoot,
    GamePauseUiRoot,
    MainMenuRoot,
    SelectStageRoot,
    WeaponRoot,
    ShowViewRoot,
    GameFailUiRoot,
    GameAccountUiRoot,
	SettingUiRoot,
    ChengJiuUiRoot,
    ChouJiangRoot,

	DaoJuUiRoot,
    HuoDongUiRoot,
    DaoJuUiRoot_LiBao,
    SelectRoleUiRoot,
    PaiHangUiRoot,           
    SelectHeroRoot,
    OneDayUiRoot,
    SelectHeroRootNew,
    GameMissionRoot,
    ReviveSelectHeroRoot,
    StoryRoot,
    GameFailUiRoot_Endless,
    GameStartPauseUiRoot,
    DaoJuUiRoot_GameStart,
    WeaponRoot_New,
    DaoJuUiRoot_new,
    TeachRoot,
    MissionView_New,
    EndLess_GameStart,
    GamePauseUiRoot_Endless,
    GameAccountUiRoot_Endless,
    GameFailUiRootFront,    
    EndlessMessageBox,
    WeaponRoot_New_2,
    DaoJuUiRoot_new_2,
    LiBaoUiRoot_new_2,
    UI_Button_Group,
    PopupLabelRoot,
    AccountBackRoot,
    PayPause,
    IosInnerShop,
    IosShop_New,
}

public enum Enum_PrefabType
{
    Base,
    Effect,
    Hero,
    Item,
    Other,
    Road,
    UI,
    Achieve,
    Skybox,
    Sound,
    
   

}

public enum Enum_viewButtom
{
    DaoJu,
    Mission,
    SelectStage,
    ShuXing,
    DouShi,
    Setting,
    ChengJiu,
    LiBao,
    LiBao_TiYan,
    LiBao_YuanDan,
    PaiHangBang,
}
