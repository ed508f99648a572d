/*
 * Keeps the player's shared progress in fields whose values pass through the inherited Encode, and
 * writes each change to PlayerPrefs at once: gold (JinBi), GouYu, ChengJiu, account level and
 * experience, and a 33-slot item count array. The constructor runs InitData, which restores or
 * creates the key index before loading any value, so every getter depends on that order. Gold
 * changes go through JinBi_Add and JinBi_Cut, which also drive popups, the gold display animation
 * and the two change callbacks. Three coin-bag item ids become gold instead of being counted.
 * Fixed tables for role upgrade costs, gift bundles and equipment levels are read by query methods
 * that report whether an upgrade or reward is available.
 */
using UnityEngine;
using dradevan.Item;
using System.Text;
using dradevan.Tools;

public class PublicData : EncryptionData
{
    /// <summary>
    /// Holds the encoded gold amount; read it only through attrJinBi, which decodes it, never
    /// directly.
    /// </summary>
    private int iJinBi;
    private int iGouYu;
    /// <summary>
    /// Encoded item counts indexed by the integer value of Enum_ItemID; LoadItemNum always
    /// allocates 33 slots.
    /// </summary>
    private int[] arrItemNum;
    private int iChengJiu;
    /// <summary>
    /// This initializer never survives construction, because InitData's Load overwrites the field
    /// with either the stored value or Encode(0).
    /// </summary>
    private int iAccountLevel = 11;
    private int iAccountExp;

    /// <summary>
    /// 金币: 初始化数据(消耗)
    /// </summary>
    private int[,] data_LevelUp_JinBi = new int[,]{
                                                               { 0, 300, 800, 2000, 3500 },
                                                               { 0, 300, 800, 2000, 3500 },
                                                               { 0, 300, 800, 2000, 3500 },
                                                               { 0, 300, 800, 2000, 3500 },
                                                               { 0, 300, 800, 2000, 3500 },
                                                               { 0, 200, 500, 1500, 3000 }
                                                           };
    /// <summary>
    /// Only the last entry is nonzero; no method shown here reads this array.
    /// </summary>
    public int[] data_BuyRole = new int[]{0,0,0,0,0,6000};
    /// <summary>
    /// Each bundle array starts with the number in its field name and a second plain number,
    /// followed by "a*b" strings; GetLiBaoData hands these out by position without parsing them.
    /// </summary>
    private string[] LiBaoData_13 = { "13", "30", "2*8888", "19*25", "8*15", "7*30", "9*10" };
    public string LiBao_14_Text = "解锁陀神";
    private string[] LiBaoData_14 = { "14", "2", "2*1000", "19*2", "8*2" };
    private string[] LiBaoData_27 = { "27", "15", "2*5000", "19*10", "8*10", "7*10", "9*10" };
    private string[] LiBaoData_28 = { "28", "0", "2*200", "9*2", "7*2" };
    private string[] LiBaoData_29 = { "29", "8", "9*8" };
    private string[] LiBaoData_30 = { "30", "1", "9*1", "19*2","7*2","8*2" };
    private string[] LiBaoData_31 = { "31", "16", "9*6", "2*888" };
    public string LiBao_31_Text = "解锁水神";

    /// <summary>
    /// 装备特效数据
    /// </summary>
    public string[,] WEAPON_101 = new string[,]
 {
	 {
         "11001","烈火剑","1","","双炎斩","增加5点技能伤害","伤害增加5点","","","5","","","2","0","4"
	 },
	 {
         "11002","烈火剑","2","","双炎斩","增加13点技能伤害","伤害增加8点","","","13","","","4","200","4"
	 },
	 {
          "11003","烈火剑","3","","双炎斩","增加21点技能伤害","伤害增加8点","","","21","","","6","800","4"
	 },
	 {
          "11004","烈火剑","4","","双炎斩","增加29点技能伤害","伤害增加8点","","","29","","","8","1500","4"
	 },
	 {
          "11005","烈火剑","5","","双炎斩","增加37点技能伤害","伤害增加8点","","","37","","","10","3000","4"
	 },
 };
    public string[,] WEAPON_102 = new string[,]
 {
	 {
         "12001","烈火铠","1","","","增加角色1点血量","血量增加1点","1","","","10","","","0","4"
	 },
	 {
         "12002","烈火铠","2","","","增加角色2点血量","血量增加1点","2","","","20","","","-2","4"
	 },
	 {
         "12003","烈火铠","3","","","增加角色3点血量","血量增加1点","3","","","30","","","-2","4"
	 },
	 {
         "12004","烈火铠","4","","","增加角色4点血量","血量增加1点","4","","","40","","","-2","4"
	 },
	 {
         "12005","烈火铠","5","","","增加角色5点血量","血量增加1点","5","","","50","","","-2","4"
	 },
 };
    public string[,] WEAPON_103 = new string[,]
 {
	 {
         "13001","烈火靴","1","","","每秒恢复0.5点怒气","恢复速度增加0.5点","","0.5","","","0.2","","0","4"
	 },
	 {
         "13002","烈火靴","2","","","每秒恢复1点怒气","恢复速度增加0.5点","","1","","","0.4","","200","4"
	 },
	 {
         "13003","烈火靴","3","","","每秒恢复1.5点怒气","恢复速度增加0.5点","","1.5","","","0.6","","800","4"
	 },
	 {
         "13004","烈火靴","4","","","每秒恢复2点怒气","恢复速度增加0.5点","","2","","","0.8","","1500","4"
	 },
	 {
         "13005","烈火靴","5","","","每秒恢复2.5点怒气","恢复速度增加0.5点","","2.5","","","1","","3000","4"
	 },
 };
    public string[,] WEAPON_201 = new string[,]
 {
	 {
         "21001","光轮剑","1","","雷光斩","增加10点技能伤害","伤害增加10点","","","10","","","2","0","4"
	 },
	 {
         "21002","光轮剑","2","","雷光斩","增加18点技能伤害","伤害增加8点","","","18","","","4","200","4"
	 },
	 {
         "21003","光轮剑","3","","雷光斩","增加26点技能伤害","伤害增加8点","","","26","","","6","800","4"
	 },
	 {
         "21004","光轮剑","4","","雷光斩","增加34点技能伤害","伤害增加8点","","","34","","","8","1500","4"
	 },
	 {
         "21005","光轮剑","5","","雷光斩","增加42点技能伤害","伤害增加8点","","","42","","","10","3000","4"
	 },
 };
    public string[,] WEAPON_202 = new string[,]
 {
	 {
         "22001","光轮铠","1","","","增加角色1点血量","血量增加1点","1","","","10","","","0","4"
	 },
	 {
         "22002","光轮铠","2","","","增加角色2点血量","血量增加1点","2","","","20","","","-2","4"
	 },
	 {
         "22003","光轮铠","3","","","增加角色3点血量","血量增加1点","3","","","30","","","-2","4"
	 },
	 {
         "22004","光轮铠","4","","","增加角色4点血量","血量增加1点","4","","","40","","","-2","4"
	 },
	 {
         "22005","光轮铠","5","","","增加角色5点血量","血量增加1点","5","","","50","","","-2","4"
	 },
 };
    public string[,] WEAPON_203 = new string[,]
 {
	 {
         "23001","光轮靴","1","","","每秒恢复0.5点怒气","恢复速度增加0.5点","","0.5","","","0.2","","0","4"
	 },
	 {
         "23002","光轮靴","2","","","每秒恢复1.1点怒气","恢复速度增加0.6点","","1.1","","","0.4","","200","4"
	 },
	 {
         "23003","光轮靴","3","","","每秒恢复1.7点怒气","恢复速度增加0.7点","","1.7","","","0.6","","800","4"
	 },
	 {
         "23004","光轮靴","4","","","每秒恢复2.3点怒气","恢复速度增加0.8点","","2.3","","","0.8","","1500","4"
	 },
	 {
         "23005","光轮靴","5","","","每秒恢复2.9点怒气","恢复速度增加0.9点","","2.9","","","1","","3000","4"
	 },
 };
    public string[,] WEAPON_301 = new string[,]
 {
	 {
         "31001","金刚杖","1","","岩铁碎","增加12点技能伤害","伤害增加12点","","","12","","","2","0","4"
	 },
	 {
         "31002","金刚杖","2","","岩铁碎","增加20点技能伤害","伤害增加8点","","","20","","","4","200","4"
	 },
	 {
         "31003","金刚杖","3","","岩铁碎","增加28点技能伤害","伤害增加8点","","","28","","","6","800","4"
	 },
	 {
         "31004","金刚杖","4","","岩铁碎","增加36点技能伤害","伤害增加8点","","","36","","","8","1500","4"
	 },
	 {
         "31005","金刚杖","5","","岩铁碎","增加44点技能伤害","伤害增加8点","","","44","","","10","3000","4"
	 },
 };
    public string[,] WEAPON_302 = new string[,]
 {
	 {
         "32001","金刚铠","1","","","增加角色1点血量","血量增加1点","1","","","10","","","0","4"
	 },
	 {
         "32002","金刚铠","2","","","增加角色2点血量","血量增加1点","2","","","20","","","-2","4"
	 },
	 {
         "32003","金刚铠","3","","","增加角色3点血量","血量增加1点","3","","","30","","","-2","4"
	 },
	 {
         "32004","金刚铠","4","","","增加角色4点血量","血量增加1点","4","","","40","","","-2","4"
	 },
	 {
         "32005","金刚铠","5","","","增加角色5点血量","血量增加1点","5","","","50","","","-2","4"
	 },
 };
    public string[,] WEAPON_303 = new string[,]
 {
	 {
         "33001","金刚靴","1","","","每秒恢复0.8点怒气","恢复速度增加0.8点","","0.8","","","0.2","","0","4"
	 },
	 {
         "33002","金刚靴","2","","","每秒恢复1.3点怒气","恢复速度增加0.5点","","1.3","","","0.4","","200","4"
	 },
	 {
         "33003","金刚靴","3","","","每秒恢复1.8点怒气","恢复速度增加0.5点","","1.8","","","0.6","","800","4"
	 },
	 {
         "33004","金刚靴","4","","","每秒恢复2.3点怒气","恢复速度增加0.5点","","2.3","","","0.8","","1500","4"
	 },
	 {
         "33005","金刚靴","5","","","每秒恢复2.8点怒气","恢复速度增加0.5点","","2.8","","","1","","3000","4"
	 },
 };
    public string[,] WEAPON_401 = new string[,]
 {
	 {
         "41001","二条枪","1","","超流破","增加10点技能伤害","伤害增加10点","","","10","","","2","0","4"
	 },
	 {
         "41002","二条枪","2","","超流破","增加20点技能伤害","伤害增加10点","","","20","","","4","200","4"
	 },
	 {
         "41003","二条枪","3","","超流破","增加30点技能伤害","伤害增加10点","","","30","","","6","800","4"
	 },
	 {
         "41004","二条枪","4","","超流破","增加40点技能伤害","伤害增加10点","","","40","","","8","1500","4"
	 },
	 {
         "41005","二条枪","5","","超流破","增加50点技能伤害","伤害增加10点","","","50","","","10","3000","4"
	 },
 };
    public string[,] WEAPON_402 = new string[,]
 {
	 {
         "42001","二条铠","1","","","增加角色1点血量","血量增加1点","1","","","100","","","0","4"
	 },
	 {
         "42002","二条铠","2","","","增加角色2点血量","血量增加1点","2","","","200","","","-2","4"
	 },
	 {
         "42003","二条铠","3","","","增加角色3点血量","血量增加1点","3","","","300","","","-2","4"
	 },
	 {
         "42004","二条铠","4","","","增加角色4点血量","血量增加1点","4","","","400","","","-2","4"
	 },
	 {
         "42005","二条铠","5","","","增加角色5点血量","血量增加1点","5","","","500","","","-2","4"
	 },
 };
    public string[,] WEAPON_403 = new string[,]
 {
	 {
         "43001","二条靴","1","","","每秒恢复1点怒气","恢复速度增加0.5点","","1","","","0.2","","0","4"
	 },
	 {
         "43002","二条靴","2","","","每秒恢复1.5点怒气","恢复速度增加0.5点","","1.5","","","0.4","","200","4"
	 },
	 {
         "43003","二条靴","3","","","每秒恢复2点怒气","恢复速度增加0.5点","","2","","","0.6","","800","4"
	 },
	 {
         "43004","二条靴","4","","","每秒恢复2.5点怒气","恢复速度增加0.5点","","2.5","","","0.8","","1500","4"
	 },
	 {
         "43005","二条靴","5","","","每秒恢复3点怒气","恢复速度增加0.5点","","3","","","1","","3000","4"
	 },
 };
    public string[,] WEAPON_501 = new string[,]
 {
	 {
         "51001","翔破弓","1","","真空波","增加5点技能伤害","伤害增加5点","","","5","","","2","0","4"
	 },
	 {
         "51002","翔破弓","2","","真空波","增加15点技能伤害","伤害增加10点","","","15","","","4","200","4"
	 },
	 {
         "51003","翔破弓","3","","真空波","增加25点技能伤害","伤害增加10点","","","25","","","6","800","4"
	 },
	 {
         "51004","翔破弓","4","","真空波","增加35点技能伤害","伤害增加10点","","","35","","","8","1500","4"
	 },
	 {
         "51005","翔破弓","5","","真空波","增加45点技能伤害","伤害增加10点","","","45","","","10","3000","4"
	 },
 };
    public string[,] WEAPON_502 = new string[,]
 {
	 {
         "52001","翔破铠","1","","","增加角色1点血量","血量增加1点","1","","","10","","","0","4"
	 },
	 {
         "52002","翔破铠","2","","","增加角色2点血量","血量增加1点","2","","","20","","","-2","4"
	 },
	 {
         "52003","翔破铠","3","","","增加角色3点血量","血量增加1点","3","","","30","","","-2","4"
	 },
	 {
         "52004","翔破铠","4","","","增加角色4点血量","血量增加1点","4","","","40","","","-2","4"
	 },
	 {
         "52005","翔破铠","5","","","增加角色5点血量","血量增加1点","5","","","50","","","-2","4"
	 },
 };
    public string[,] WEAPON_503 = new string[,]
 {
	 {
         "53001","翔破靴","1","","","每秒恢复1.2点怒气","恢复速度增加1.2点","","1.2","","","0.2","","0","4"
	 },
	 {
         "53002","翔破靴","2","","","每秒恢复1.6点怒气","恢复速度增加0.4点","","1.6","","","0.4","","200","4"
	 },
	 {
         "53003","翔破靴","3","","","每秒恢复2点怒气","恢复速度增加0.4点","","2","","","0.6","","800","4"
	 },
	 {
         "53004","翔破靴","4","","","每秒恢复2.4点怒气","恢复速度增加0.4点","","2.4","","","0.8","","1500","4"
	 },
	 {
         "53005","翔破靴","5","","","每秒恢复2.8点怒气","恢复速度增加0.4点","","2.8","","","1","","3000","4"
	 },
 };
    public string[,] WEAPON_601 = new string[,]
 {
	 {
         "61001","金·烈火剑","1","","双炎斩","增加5点技能伤害","伤害增加5点","","","5","","","2","0","4"
	 },
	 {
         "61002","金·烈火剑","2","","双炎斩","增加13点技能伤害","伤害增加8点","","","13","","","2","100","4"
	 },
	 {
          "61003","金·烈火剑","3","","双炎斩","增加21点技能伤害","伤害增加8点","","","21","","","2","400","4"
	 },
	 {
          "61004","金·烈火剑","4","","双炎斩","增加29点技能伤害","伤害增加8点","","","29","","","2","750","4"
	 },
	 {
          "61005","金·烈火剑","5","","双炎斩","增加37点技能伤害","伤害增加8点","","","37","","","2","1500","4"
	 },
 };
    public string[,] WEAPON_602 = new string[,]
 {
	 {
         "62001","金·烈火铠","1","","","增加角色1点血量","血量增加1点","1","","","10","","","0","4"
	 },
	 {
         "62002","金·烈火铠","2","","","增加角色2点血量","血量增加1点","2","","","20","","","400","4"
	 },
	 {
         "62003","金·烈火铠","3","","","增加角色3点血量","血量增加1点","3","","","30","","","1500","4"
	 },
	 {
         "62004","金·烈火铠","4","","","增加角色4点血量","血量增加1点","4","","","40","","","2500","4"
	 },
	 {
         "62005","金·烈火铠","5","","","增加角色5点血量","血量增加1点","5","","","50","","","4000","4"
	 },
 };
    public string[,] WEAPON_603 = new string[,]
 {
	 {
         "63001","金·烈火靴","1","","","每秒恢复0.5点怒气","恢复速度增加0.5点","","0.5","","","0.2","","0","4"
	 },
	 {
         "63002","金·烈火靴","2","","","每秒恢复1点怒气","恢复速度增加0.5点","","1","","","0.4","","100","4"
	 },
	 {
         "63003","金·烈火靴","3","","","每秒恢复1.5点怒气","恢复速度增加0.5点","","1.5","","","0.6","","400","4"
	 },
	 {
         "63004","金·烈火靴","4","","","每秒恢复2点怒气","恢复速度增加0.5点","","2","","","0.8","","750","4"
	 },
	 {
         "63005","金·烈火靴","5","","","每秒恢复2.5点怒气","恢复速度增加0.5点","","2.5","","","1","","1500","4"
	 },
 };

    /// <summary>
    /// Field initializers, including all tables, run before this body, so InitData can rely on
    /// them.
    /// </summary>
    public PublicData()
    {
        // Must run before any property is read, because arrItemNum stays null until LoadItemNum
        // allocates it.
        InitData();
    }

    /// <summary>
    /// Shared by all instances: six attribute rows, labelled at the end of each row, with five
    /// values per level where level 0 adds nothing.
    /// </summary>
    public static float[,] fRoleAttribute = new float[,]
{
    {0f,2f,5f,8f,10f},//攻击
	{0f,0.5f,1f,1.5f,2f},//血量
    {0f,0.5f,1f,1.5f,2f},//范围
	{0f,0.2f,0.4f,0.6f,0.8f},//移动
	{0f,0.2f,0.4f,0.6f,0.8f},//攻速
	{0f,2f,5f,8f,10f}//穿透
};
    /// <summary>
    /// Setting encodes the value and writes it to PlayerPrefs immediately, so every assignment,
    /// including each += in JinBi_Add and JinBi_Cut, costs one disk save.
    /// </summary>
    public int attrJinBi
    {
        set
        {
            iJinBi = Encode(value);
            Save(Enum_PlayerPrefsKey.KeyMoneyNum, iJinBi);
        }
        get
        {
            // The stored field is encoded, so this decoded value is the real amount callers
            // compare against prices.
            return Decode(iJinBi);
        }
    }
    /// <summary>
    /// Same pattern as attrJinBi: encode, keep in the field, save under its own PlayerPrefs key.
    /// </summary>
    public int attrGouYu
    {
        set
        {
            iGouYu = Encode(value);
            Save(Enum_PlayerPrefsKey.KeyGouYuNum, iGouYu);
        }
        get
        {
            return Decode(iGouYu);
        }
    }
    public int attrChengJiu
    {
        set
        {
            iChengJiu = Encode(value);
            Save(Enum_PlayerPrefsKey.KeyChengJiuNum, iChengJiu);
        }
        get
        {
            return Decode(iChengJiu);
        }
    }
    /// <summary>
    /// The value saved is the encoded form, which Load later copies back into the field without
    /// decoding.
    /// </summary>
    public int attrAccountLevel
    {
        set
        {
            iAccountLevel = Encode(value);
            Save(Enum_PlayerPrefsKey.KeyAccountLevel, iAccountLevel);
        }
        get
        {
            return Decode(iAccountLevel);
        }
    }
    public int attrAccountExp
    {
        set
        {
            iAccountExp = Encode(value);
            Save(Enum_PlayerPrefsKey.KeyAccountExp, iAccountExp);
        }
        get
        {
            return Decode(iAccountExp);
        }
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void InitData()
    {
        // The key index is restored or created first so that values saved in earlier runs are
        // decoded with the same index they were encoded under.
        string keyIndex = Enum_PlayerPrefsKey.KeyPublicDataKeyIndex.ToString();
        if (PlayerPrefs.HasKey(keyIndex))
        {
            iKeyIndex = PlayerPrefs.GetInt(keyIndex);
            GetKeyByIndex(iKeyIndex);
        }
        else
        {
            // On first run a new key is made and its index saved at once, before any value is
            // encoded and stored.
            CreateKey();
            PlayerPrefs.SetInt(keyIndex, iKeyIndex);
            PlayerPrefs.Save();
        }
        // Each Load puts the raw stored integer, or Encode(0) when the key is absent, straight
        // into the encoded field.
        Load(Enum_PlayerPrefsKey.KeyMoneyNum, ref iJinBi);
        Load(Enum_PlayerPrefsKey.KeyGouYuNum, ref iGouYu);
        Load(Enum_PlayerPrefsKey.KeyChengJiuNum, ref iChengJiu);
        Load(Enum_PlayerPrefsKey.KeyAccountLevel, ref iAccountLevel);
        Load(Enum_PlayerPrefsKey.KeyAccountExp, ref iAccountExp);
        LoadItemNum();
    }
    public int GetItemNum(Enum_ItemID id)
    {
        // Throws if id's integer value is 33 or more, since arrItemNum has 33 slots.
        return Decode(arrItemNum[(int)id]);
    }
    public void SetItemNum(Enum_ItemID id, int num)
    {
        //添加 3 种金币的处理
        if (AddJinBi(id, num))
        {
            return;
        }
        // Overwrites the count outright, then rewrites the whole array to PlayerPrefs.
        arrItemNum[(int)id] = Encode(num);
        SaveItemNum();
    }
    /// <summary>
    /// 改变道具数量
    /// </summary>
    public void ChangeItemNum(Enum_ItemID id, int num)
    {
        //添加 3 种金币的处理
        if (AddJinBi(id, num))
        {
            return;
        }
        int n = GetItemNum(id);
        n += num;
        // Counts are clamped at zero, so having 2 and changing by -5 leaves 0, not -3.
        if (n < 0) n = 0;
        arrItemNum[(int)id] = Encode(n);
        SaveItemNum();

        // Only gains get a popup; losses change the count silently.
        if (num > 0)
        {
            // With no GameRootBLL instance the popup is shown directly; otherwise it is queued
            // through GamePopupBLL.
            if (GameRootBLL.ins == null)
            {
                PopupLabelBLL.ShowEarnItem(Vector3.zero, ConstValue.GetNameItem(id), num.ToString(), ConstValue.GetPngNameItem(id));
            }
            else
            {
                GamePopupBLL.AddEarnItemPopup(ConstValue.GetNameItem(id), num.ToString(), ConstValue.GetPngNameItem(id));
            }
        }
    }
    /// <summary>
    /// Returns true when id is one of the three coin bags, after adding 2000, 500 or 100 gold per
    /// unit; for example, ZhongCaiBuDai with multiple 3 adds 1500. Any other id returns false and
    /// leaves gold alone.
    /// </summary>
    private bool AddJinBi(Enum_ItemID id, int multiple /* 倍数 */)
    {
        switch (id)
        {
            case Enum_ItemID.DaCaiBuDai:
                JinBi_Add(2000 * multiple);
                return true;
            case Enum_ItemID.ZhongCaiBuDai:
                JinBi_Add(500 * multiple);
                return true;
            case Enum_ItemID.XiaoCaiBuDai:
                JinBi_Add(100 * multiple);
                return true;
        }
        // A false result tells the caller to handle id as an ordinary counted item.
        return false;
    }
    /// <summary>
    /// 保存数据
    /// </summary>
    public void Save(Enum_PlayerPrefsKey key, int num)
    {
        PlayerPrefs.SetInt(key.ToString(), num);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 加载数据
    /// </summary>
    private void Load(Enum_PlayerPrefsKey key, ref int num)
    {
        string key1 = key.ToString();
        if (PlayerPrefs.HasKey(key1))
        {
            num = PlayerPrefs.GetInt(key1);
        }
        else
        {
            num = 0;
            // A missing key yields an encoded zero, so the getter decodes it to 0.
            num = Encode(num);
        }
    }
    /// <summary>
    /// 保存道具数量
    /// </summary>
    public void SaveItemNum()
    {
        // Every slot is written as its encoded integer, joined by '|' with no trailing separator;
        // for example, three slots produce "a|b|c".
        string key1 = Enum_PlayerPrefsKey.KeyItemNum.ToString();
        StringBuilder s = new StringBuilder();
        for (int i = 0, count = arrItemNum.Length; i < count; ++i)
        {
            s.Append(arrItemNum[i]);
            if (i + 1 < count)
            {
                s.Append('|');
            }
        }
        PlayerPrefs.SetString(key1, s.ToString());
        PlayerPrefs.Save();
    }
    /// <summary>
    /// 加载道具数量
    /// </summary>
    private void LoadItemNum()
    {
        string key1 = Enum_PlayerPrefsKey.KeyItemNum.ToString();
        // The slot count is fixed at 33 however many entries were saved.
        int count = 33;
        if (PlayerPrefs.HasKey(key1))
        {
            string values = PlayerPrefs.GetString(key1);
            string[] temps = values.Split(new char[] { '|' });
            int length = temps.Length;
            arrItemNum = new int[count];
            // Stored entries beyond 33 are ignored; if fewer were stored, the remaining slots keep
            // the array's default 0 without passing through Encode.
            length = Mathf.Min(length, count);
            for (int i = 0; i < length; ++i)
            {
                // int.Parse throws if any stored piece is not a valid integer, so the saved string
                // must keep the format written by SaveItemNum.
                arrItemNum[i] = int.Parse(temps[i]);
            }
        }
        else
        {
            arrItemNum = new int[count];
            for (int i = 0; i < count; ++i)
            {
                arrItemNum[i] = 0;
                arrItemNum[i] = Encode(arrItemNum[i]);
            }
        }
    }

    /// <summary>
    /// 角色升级要的金币
    /// </summary>
    public int LvevlUpJinBi(int index, int level)
    {
        // Levels 5 and above return -1, which GetCurrRole_JinBi treats as not upgradable.
        if (level >= 5)
        {
            return -1;
        }
        // Example: index 0 at level 2 returns 800, and index 5 at level 2 returns 500; an index
        // outside 0 to 5 throws.
        return data_LevelUp_JinBi[index, level];
    }
    /// <summary>
    /// 是否有道具能升级
    /// </summary>
    public bool IsLevelUp_DaoJu()
    {
        // Returns true at the first item in ConstValue.orderID whose next star level is
        // affordable, and false if none is.
        for (int i = 0; i < ConstValue.orderID.Length; ++i)
        {
            int orderID_ = ConstValue.orderID[i];
            // Defaults to star level 1; the saved level is read from keyDJLevel only when the key
            // ConstValue.strKey exists.
            int StarLevel = 1;
            string keyDJLevel = ConstValue.keyLV + orderID_;
            if (PlayerPrefs.HasKey(ConstValue.strKey))
            {
                StarLevel = int.Parse(PlayerPrefs.GetString(keyDJLevel));
            }
            // Items already at star level 5 are skipped, because there is no next level to price.
            if (StarLevel == 5) { continue; }
            int JinBi = ConstValue.GetLevel_JinBi(orderID_, StarLevel + 1);
            if (JinBi <= attrJinBi)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 是否有任务可以领奖
    /// </summary>
    public bool IsLingJiang_Mission()
    {
        // Refreshes mission state first so the attrFinish flags checked below are current.
        GodBLL.missionData.CheckMission();
        for (int i = 0; i < GodBLL.missionData.arrCurrentMissionData.Length; i++)
        {
            if (GodBLL.missionData.arrCurrentMissionData[i].attrFinish)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 礼包数据
    /// </summary>
    public string GetLiBaoData(Enum_ItemID id, int index)
    {
        // Returns the entry at position index of the matching bundle array, null for any other id,
        // and throws when index is past the array's end.
        if (id == Enum_ItemID.TuHaoLiBao)
        {
            return LiBaoData_13[index];
        }
        if (id == Enum_ItemID.ChaoZhiLiBao)
        {
            return LiBaoData_14[index];
        }
        if (id == Enum_ItemID.GanEnLiBao)
        {
            return LiBaoData_27[index];
        }
        if (id == Enum_ItemID.JiHuoMaLiBao)
        {
            return LiBaoData_28[index];
        }
        if (id == Enum_ItemID.ManXueFuHuoLiBao)
        {
            return LiBaoData_29[index];
        }
        if (id == Enum_ItemID.LiBao_TiYan)
        {
            return LiBaoData_30[index];
        }
        if (id == Enum_ItemID.LiBao_YuanDan)
        {
            return LiBaoData_31[index];
        }
        return null;
    }
    /// <summary>
    /// 礼包数据总长度 -- 以 id 为标准
    /// </summary>
    public int GetLiBaoDataLength(Enum_ItemID id)
    {
        // Returns 0 for unknown ids, so a caller that loops up to this length reads nothing and
        // never hits the null from GetLiBaoData.
        if (id == Enum_ItemID.TuHaoLiBao)
        {
            return LiBaoData_13.Length;
        }
        if (id == Enum_ItemID.ChaoZhiLiBao)
        {
            return LiBaoData_14.Length;
        }
        if (id == Enum_ItemID.GanEnLiBao)
        {
            return LiBaoData_27.Length;
        }
        if (id == Enum_ItemID.JiHuoMaLiBao)
        {
            return LiBaoData_28.Length;
        }
        if (id == Enum_ItemID.ManXueFuHuoLiBao)
        {
            return LiBaoData_29.Length;
        }
        if (id == Enum_ItemID.LiBao_TiYan)
        {
            return LiBaoData_30.Length;
        }
        if (id == Enum_ItemID.LiBao_YuanDan)
        {
            return LiBaoData_31.Length;
        }
        return 0;
    }
    /// <summary>
    /// 当前角色是否能升级
    /// </summary>
    public bool GetCurrRole_JinBi(RoleData.RoleType role)
    {
        // The price for upgrading comes from data_LevelUp_JinBi, using the role's table index and
        // its current level as the column.
        int index = GodBLL.GetTypeName(role);
        int currLevel = GodBLL.roleData[index].level;
        int currJinBi = LvevlUpJinBi(index, currLevel);
        // A price of 0 or -1, or a level already at levelMax, all mean no upgrade is possible.
        if (currLevel >= GodBLL.roleData[index].levelMax || currJinBi == 0 || currJinBi == -1)
        {
            return false;
        }
        if (attrJinBi >= currJinBi)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 当前角色武器是否能升级
    /// </summary>
    public bool GetCurrWeapon_JinBi(RoleData.RoleType role)
    {
        // The three slots map to table id suffixes 01, 02 and 03.
        int typeCount = 3; // 武器 铠甲 靴子
        int[] id = new int[typeCount];
        for (int i = 0; i < typeCount; ++i)
        {
            int index = GodBLL.GetTypeName(role);
            // Builds the table id as text; role index 0 gives "101", "102" and "103", and role
            // index 4 gives "501" to "503".
            string strID = (index + 1) + "0" + (i + 1);
            id[i] = int.Parse(strID);
        }
        for (int i = 0; i < 3; ++i)
        {
            // Levels and maximums come from the role at GodBLL.roleType, through GetLevelWeapon
            // and GetLevelWeaponMaxLevel.
            int currLevel = GetLevelWeapon(i);
            if (currLevel == -1)
            {
                continue;
            }
            if (currLevel >= GetLevelWeaponMaxLevel(i))
            {
                continue;
            }
            // The current level is used as the row, and rows hold levels 1 to 5, so this reads the
            // next level's column 13; for example, table 101 at level 1 reads row 1, giving "200".
            int currJinBi = int.Parse(GodBLL.publicData.GetWeaponData(id[i], currLevel, 13));
            if (currJinBi <= GodBLL.publicData.attrJinBi)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取当前等级
    /// </summary>
    private int GetLevelWeapon(int index)
    {
        // The role is taken from GodBLL.roleType; an index outside 0 to 2 returns -1, which the
        // caller skips.
        int n = (int)GodBLL.roleType;
        RoleData role = GodBLL.roleData[n];
        switch (index)
        {
            case 0: return role.levelWeapon;
            case 1: return role.levelCamail;
            case 2: return role.levelShoes;
        }
        return -1;
    }
    /// <summary>
    /// 获取当前等级最大值
    /// </summary>
    private int GetLevelWeaponMaxLevel(int index)
    {
        // Uses the same role lookup as GetLevelWeapon so each level is compared with its own
        // slot's maximum.
        int n = (int)GodBLL.roleType;
        RoleData role = GodBLL.roleData[n];
        switch (index)
        {
            case 0: return role.iLevelWeaponMax;
            case 1: return role.iLevelCamailMax;
            case 2: return role.iLevelShoesMax;
        }
        return -1;
    }
    /// <summary>
    /// 获取武器数据
    /// </summary>
    public string GetWeaponData(int ID, int hang, int lie)
    {
        // Because all eighteen tables share WEAPON_101's 5 by 15 shape, this one check keeps every
        // lookup in range; out-of-range coordinates return "0".
        if (hang >= WEAPON_101.GetLength(0) || hang < 0 || lie >= WEAPON_101.GetLength(1) || lie < 0)
        {
            return "0";
        }
        switch (ID)
        {
            case 101: return WEAPON_101[hang, lie];
            case 102: return WEAPON_102[hang, lie];
            case 103: return WEAPON_103[hang, lie];
            case 201: return WEAPON_201[hang, lie];
            case 202: return WEAPON_202[hang, lie];
            case 203: return WEAPON_203[hang, lie];
            case 301: return WEAPON_301[hang, lie];
            case 302: return WEAPON_302[hang, lie];
            case 303: return WEAPON_303[hang, lie];
            case 401: return WEAPON_401[hang, lie];
            case 402: return WEAPON_402[hang, lie];
            case 403: return WEAPON_403[hang, lie];
            case 501: return WEAPON_501[hang, lie];
            case 502: return WEAPON_502[hang, lie];
            case 503: return WEAPON_503[hang, lie];
            case 601: return WEAPON_601[hang, lie];
            case 602: return WEAPON_602[hang, lie];
            case 603: return WEAPON_603[hang, lie];
        }
        // Unknown ids log an error and fall through to "0", which callers parse as the integer 0.
        Debug.LogError("少东西");
        return "0";
    }

    public bool JinBi_Add(int num)
    {
        // SetActiveData may change num through the ref, so everything below uses the possibly
        // adjusted amount.
        ActiveDays_CS.SetActiveData(ref num);

        if (num > 0)
        {
            if (GameRootBLL.ins == null)
            {
                PopupLabelBLL.ShowEarnItem(Vector3.zero, "金钱", num.ToString(), "IT_100");
            }
            else
            {
                GamePopupBLL.AddEarnItemPopup("金钱", num.ToString(), "IT_100");
            }
        }
        // The display animates from the old total to the new one before the stored value changes,
        // so the call must come ahead of the += below.
        if (AnchorRT2.ins)
        {
            AnchorRT2.ins.DrawJinBi(attrJinBi, attrJinBi + num, true, 0.5f);
        }
        // Assigning through the property encodes and saves the new total; listeners are notified
        // only after that save.
        this.attrJinBi += num;
        if (On_JinBi_Add != null)
        {
            On_JinBi_Add();
        }
        // Always returns true; the bool return matches JinBi_Cut, which can fail.
        return true;
    }
    public bool JinBi_Cut(int num)
    {
        // Refuses the spend and changes nothing when gold is short, returning false so callers can
        // cancel the purchase.
        if (attrJinBi < num)
        {
            return false;
        }
        // Unlike JinBi_Add, this popup is always shown directly and never queued through
        // GamePopupBLL.
        PopupLabelBLL.ShowLabelAndIcon(Vector3.zero, "金钱-" + num, Color.red, "IT_100");
        if (AnchorRT2.ins)
        {
            AnchorRT2.ins.DrawJinBi(attrJinBi, attrJinBi - num, true, 0.5f);
        }
        this.attrJinBi -= num;
        if (On_JinBi_Cut != null)
        {
            On_JinBi_Cut();
        }
        return true;
    }

    public delegate void delegate_JinBi_Add();
    public delegate void delegate_JinBi_Cut();
    /// <summary>
    /// Invoked with no arguments after gold has been added and saved; subscribers read the new
    /// total from attrJinBi.
    /// </summary>
    public delegate_JinBi_Add On_JinBi_Add;
    /// <summary>
    /// Invoked only after a successful spend, never when JinBi_Cut returns false.
    /// </summary>
    public delegate_JinBi_Cut On_JinBi_Cut;
}
