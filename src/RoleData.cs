/*
 * Holds one role's four levels as encoded ints, decoding on each read and encoding and saving on
 * each write, so every level assignment writes PlayerPrefs. The constructor looks up the display
 * name by enum value and loads from the role's own key, creating a key and setting every level to
 * 1 when nothing is stored.
 */
using UnityEngine;

/// <summary>
/// 角色数据: 斗士等级和三件装备(武器/铠甲/靴子)的等级.
/// 内存里和 PlayerPrefs 里都是编码后的值(EncryptionData), 每个角色一个键.
/// </summary>
public class RoleData : EncryptionData
{
    /// <summary>
    /// 数值就是 GodBLL.roleData 的下标
    /// </summary>
    public enum RoleType
    {
        HuoYanShen,     // 火焰神
        GuangHuiShen,   // 光辉神
        TuoShen,        // 陀神
        ShuiShen,       // 水神
        TianShen,       // 天神
        HuoYanShen_G,   // 金·火焰神
        HuiHuangDi,     // 灰皇帝
    }
    /// <summary>
    /// Entries must stay in RoleType order; the constructor indexes this array by the enum value.
    /// </summary>
    private static string[] arrName = { "火焰神", "光辉神", "陀神", "水神", "天神", "金·火焰神", "灰皇帝" };

    public RoleType type;
    public string strName;
    public int levelMax = 5;
    public int iLevelWeaponMax = 5;
    public int iLevelCamailMax = 5;
    public int iLevelShoesMax = 5;
    //编码后的等级
    private int iLevel;
    private int iLevelWeapon;
    private int iLevelCamail;
    private int iLevelShoes;

    public RoleData(RoleType typeRole)
    {
        type = typeRole;
        strName = arrName[(int)typeRole];
        Load();
    }

    //赋值即存档
    public int level { get { return Decode(iLevel); } set { iLevel = Encode(value); Save(); } }
    public int levelWeapon { get { return Decode(iLevelWeapon); } set { iLevelWeapon = Encode(value); Save(); } }
    public int levelCamail { get { return Decode(iLevelCamail); } set { iLevelCamail = Encode(value); Save(); } }
    public int levelShoes { get { return Decode(iLevelShoes); } set { iLevelShoes = Encode(value); Save(); } }

    /// <summary>
    /// 血量: 铠甲表(x02)当前等级行的第7列, 与 PlayerManager.SetPlayerMaxHeart 一致
    /// </summary>
    public int hp
    {
        // levelCamail minus one is the row, so level 1 reads the first row.
        get { return int.Parse(GodBLL.publicData.GetWeaponData((GodBLL.GetTypeName(type) + 1) * 100 + 2, levelCamail - 1, 7)); }
    }

    private string strKey { get { return "RoleData_" + type; } }

    /// <summary>
    /// 存为 "钥匙标号|等级|武器|铠甲|靴子", 后四个是编码后的值
    /// </summary>
    public void Save()
    {
        // The key index is stored first and handed to GetKeyByIndex on load; the levels are stored
        // still encoded, as held in memory.
        PlayerPrefs.SetString(strKey, iKeyIndex + "|" + iLevel + "|" + iLevelWeapon + "|" + iLevelCamail + "|" + iLevelShoes);
        PlayerPrefs.Save();
    }

    private void Load()
    {
        string str = PlayerPrefs.GetString(strKey);
        if (string.IsNullOrEmpty(str))
        {
            //新角色: 全部1级
            CreateKey();
            iLevel = iLevelWeapon = iLevelCamail = iLevelShoes = Encode(1);
            return;
        }
        string[] arr = str.Split('|');
        GetKeyByIndex(int.Parse(arr[0]));
        // Stored values go into the fields as they are, without encoding them again.
        iLevel = int.Parse(arr[1]);
        iLevelWeapon = int.Parse(arr[2]);
        iLevelCamail = int.Parse(arr[3]);
        iLevelShoes = int.Parse(arr[4]);
    }
}
