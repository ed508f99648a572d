using UnityEngine;
using dradevan.Tools;

public class WeaponIconNode : MonoBehaviour
{
    private WeaponRoot weaponRoot;
    /// <summary>
    /// ClickIcon passes this assigned node to OpenView2, not the component itself.
    /// </summary>
    public WeaponIconNode node;

    public GameObject obj;
    public UISprite spriteIcon;
    public UILabel label;
    public int level;
    public string strName;
    public int ID;
    public int money;
    public string shuxing_curr;
    public string shuxing_xiaoguo;
    public int typeLine;
    bool isCanLevelUp;
    public GameObject objTanhao;
    void Start()
    {

    }

    public void InitNode(int id, int typeLine, WeaponRoot weaponRoot)
    {
        ID = id;
        this.typeLine = typeLine;
        this.weaponRoot = weaponRoot;
        level = 1;
        switch (this.typeLine)
        {
            case 1:
                level = weaponRoot.roleData.levelWeapon;
                this.gameObject.transform.GetComponent<TeachInfo>().cameraSelf = weaponRoot.cCamera;//教学相关
                break;
            case 2:
                level = weaponRoot.roleData.levelCamail;
                this.gameObject.transform.GetComponent<TeachInfo>().cameraSelf = weaponRoot.cCamera;//教学相关
                this.gameObject.transform.GetComponent<TeachInfo>().group = Enum_TeachGroup.UpgradeArmor;//教学相关
                break;
            case 3:
                level = weaponRoot.roleData.levelShoes;
                TeachInfo teachInfo = gameObject.GetComponent<TeachInfo>();
                if (teachInfo != null)
                {
                    DestroyObject(teachInfo);
                    
                }
                break;
        }

        // Levels start at 1 and data rows at 0, so row level - 1 is the current level; column 1
        // holds the name.
        strName = GodBLL.publicData.GetWeaponData(ID, level - 1, 1);
        spriteIcon.spriteName = "EQ_" + ID;

        DrawName_Level();


        DrawShuXing_Money();

        // Needs DrawShuXing_Money to have set money first. The marker shows only when the player's
        // gold covers the upgrade and the level is 2 or less.
        if (this.money <= GodBLL.publicData.attrJinBi && this.level <= 2)
        {
            objTanhao.SetActive(true);

        }
        else
        {
            objTanhao.SetActive(false);
        }

    }

    /// <summary>
    /// 绘制名字及等级
    /// </summary>
    public void DrawName_Level()
    {
        // The name is wrapped in the yellow colour prefix and closed with NGUI's "[-]" tag.
        label.text = ConstValue.strColor_yellow + strName + "LV" + level + "[-]";
    }

    public void DrawShuXing_Money()
    {
        shuxing_curr = GodBLL.publicData.GetWeaponData(ID, level - 1, 5);

        // Level 5 is treated as the cap: below it, the next-level effect (column 6) and cost
        // (column 13) come from row level. At level 5 the effect is empty and money keeps its
        // previous value.
        if (level < 5)
        {
            shuxing_xiaoguo = GodBLL.publicData.GetWeaponData(ID, level, 6);
            money = int.Parse(GodBLL.publicData.GetWeaponData(ID, level, 13));
        }
        else
        {
            shuxing_xiaoguo = string.Empty;
        }
    }

    /// <summary>
    /// 判断是否可以升级
    /// </summary>
    /// <returns></returns>
    public bool JudgeLevel()
    {
        // Reloads level from role data before comparing, so level is current even if it changed
        // after InitNode. Any other typeLine returns false.
        switch (typeLine)
        {
            case 1:
                level = weaponRoot.roleData.levelWeapon;
                return isCanLevelUp = (level < weaponRoot.roleData.level) ? true : false;
            case 2:
                level = weaponRoot.roleData.levelCamail;
                return isCanLevelUp = (level < weaponRoot.roleData.level) ? true : false;
            case 3:
                level = weaponRoot.roleData.levelShoes;
                return isCanLevelUp = (level < weaponRoot.roleData.level) ? true : false;
        }
        return false;
    }

    public void ClickIcon()
    {
        weaponRoot.OpenView2(node);

        if (TeachBLL.ins != null) TeachBLL.ins.NextStep();//教学相关
    }
}
