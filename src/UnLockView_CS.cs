/*
 * Fills the unlock dialog for the role currently in GodBLL.roleType: name, attribute text, price
 * or unlock text, description and name sprite. The role index also selects which texts are used.
 * Start separately builds a still, idle 3D model of the same role under objRoot_3DHero. The buy
 * and close buttons act on the whole dialog by destroying its parent object. ClickBuy needs
 * InitLockText to have run first, because it uses the SelectRoleUiRoot stored there.
 */
using UnityEngine;
using dradevan.Tools;

public class UnLockView_CS : MonoBehaviour
{

    public UILabel label_name;
    public UILabel label_attr;
    public UILabel label_rmb;
    public UILabel label_info;
    public UISprite sprite_name;

    private SelectRoleUiRoot srr;

    public GameObject objRoot_3DHero;

    public GameObject obj_Buttons;
    /// <summary>
    /// Name-sprite names indexed by role index, 0 to 5; Awake fills them before InitLockText reads
    /// them.
    /// </summary>
    private string[] strSprite = new string[6];

    void Awake()
    {
        strSprite[ 0 ] = "mingzi_01";
        strSprite[ 1 ] = "mingzi_06";
        strSprite[ 2 ] = "mingzi_05";
        strSprite[ 3 ] = "mingzi_02";
        strSprite[ 4 ] = "mingzi_03";
        strSprite[ 5 ] = "mingzi_07";
    }


    #region 初始3D角色
    // Use this for initialization
    void Start()
    {
        Init3DHero();
    }
    #endregion

    /// <summary>
    /// Stores the caller so ClickBuy can return to it later. All texts depend on the role index
    /// from GodBLL.GetTypeName.
    /// </summary>
    public void InitLockText(SelectRoleUiRoot srr)
    {
        this.srr = srr;

        int roleIndex = GodBLL.GetTypeName(GodBLL.roleType);
        int level = GodBLL.roleData[(int)GodBLL.roleType].level;
        label_name.text = GodBLL.roleData[(int)GodBLL.roleType].strName;
        label_attr.text = ConstValue.strRoleText[roleIndex, 0];
        int price = 0;

        // Role 1 gets unlock text instead of a price. Roles 2 to 4 take their price from SomeCode
        // pay codes, with 3 and 4 sharing the same code. Roles 0 and 5 show a price from
        // publicData.data_BuyRole.
        switch (roleIndex)
        {
            case 1:
                label_rmb.text = "通过第五关自动解锁";
                label_info.text = "精通剑道，恪守礼仪，家族道场继承人";
                break;
            case 2:
                price = SomeCode.GetPrice(SomeCode.Enum_PayCodeType.购买角色6);
                label_rmb.text = "是否花费" + price + MM_ChangeLabel.Enum_TextType.元解锁;
                label_info.text = "热衷功夫与美食的“义”之守护者";
                break;
            case 3:
                price = SomeCode.GetPrice(SomeCode.Enum_PayCodeType.购买角色8);
                label_rmb.text = "是否花费" + price + MM_ChangeLabel.Enum_TextType.元解锁;
                label_info.text = "在漩涡中修炼自我的“信”之守护者";
                break;
            case 4:
                price = SomeCode.GetPrice(SomeCode.Enum_PayCodeType.购买角色8);
                label_rmb.text = "是否花费" + price + MM_ChangeLabel.Enum_TextType.元解锁;
                label_info.text = "冷静的思考者，从天空得到力量的天才";
                break;
            case 0:
            case 5:
                // The price entry is used as it is stored, with no currency word added, unlike the
                // pay-code cases above.
                label_rmb.text = "是否花费" + GodBLL.publicData.data_BuyRole[roleIndex] + "解锁";
                label_info.text = "拥有力量却从不滥用力量，仁之斗士";
                break;
        }

        switch (roleIndex)
        {
            case 5:
                // Role 5 uses a smaller font for its name; every other role uses 50.
                label_name.fontSize = 40;
                break;
            default:
                label_name.fontSize = 50;
                break;
        }

        label_attr.color = new Color(71 / 255f, 1f, 202 / 255f, 1f);

        sprite_name.spriteName = strSprite[roleIndex];


        // Roles that are already unlocked hide both the buy buttons and the price line, so the
        // dialog only shows information.
        if (GodBLL.ins.IsUnlockRole(GodBLL.roleType))
        {
            obj_Buttons.SetActive(false);
            label_rmb.gameObject.SetActive(false);
        }
        else
        {
            obj_Buttons.SetActive(true);
            label_rmb.gameObject.SetActive(true);
        }
    }

    public void ClickBuy()
    {
        Debug.Log(GodBLL.roleType);

        // Buying is handed to the role screen, and this dialog then closes itself.
        srr.OnClickBuy();
        ClickX();
    }



    public void ClickX()
    {
        if (gameObject)
        {
            // Destroys the parent, not just this object, so the whole dialog closes.
            DestroyImmediate(gameObject.transform.parent.gameObject);
        }
    }

    void Init3DHero()
    {
        string strHeroName = "Hero";
        // The prefab number comes from GodBLL.GetModelIndex, which may differ from the role index
        // used for the texts.
        strHeroName += GodBLL.GetModelIndex(GodBLL.roleType);

        GameObject objHero_prefabs = Resources.Load("Prefabs/Hero/" + strHeroName) as GameObject;
        if (objHero_prefabs)
        {
            GameObject objHero_Instant = Instantiate(objHero_prefabs, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            objHero_Instant.transform.parent = objRoot_3DHero.transform;

            objHero_Instant.name = strHeroName;
            objHero_Instant.transform.localScale = new Vector3(1f, 1f, 1f);

            objHero_Instant.GetComponent<Rigidbody>().useGravity = false;
            objHero_Instant.GetComponent<PlayerCamera>().enabled = false;
            // The collider is also turned off, unlike in the story scene, so the display model
            // cannot collide with anything.
            objHero_Instant.GetComponent<CapsuleCollider>().enabled = false;
            objHero_Instant.GetComponent<Rigidbody>().constraints =
                RigidbodyConstraints.FreezePositionX |
                RigidbodyConstraints.FreezePositionY |
                RigidbodyConstraints.FreezePositionZ |
                RigidbodyConstraints.FreezeRotationX |
                RigidbodyConstraints.FreezeRotationY |
                RigidbodyConstraints.FreezeRotationZ;

            PlayerManager PlayerManager_sh = objHero_Instant.GetComponent<PlayerManager>();
            PlayerManager_sh.isLoadInGame = false;
            PlayerManager_sh.fRunSpeed_Cur = 0;
            PlayerManager_sh.ShowStart();
            PlayerManager_sh.AnimatorIdle();

            objHero_Instant.transform.localPosition = Vector3.zero;
        }
    }
}
