/*
 * Builds the price text on this object's UILabel. Set stores a pay code and draws at once, and
 * OnEnable redraws while one is set. Draw maps the pay code to one of four suffixes and appends
 * the suffix's name to SomeCode.GetPrice.
 */
using UnityEngine;

/// <summary>
/// 按计费点把价格写到同一物体的 UILabel 上, 如 "8元满级"
/// </summary>
public class MM_ChangeLabel : MonoBehaviour
{
    public enum Enum_TextType
    {
        元购买,
        元解锁,
        元升级,
        元满级,
    }

    private bool isSet = false;
    private SomeCode.Enum_PayCodeType payCode;

    public void Set(SomeCode.Enum_PayCodeType code)
    {
        payCode = code;
        isSet = true;
        Draw();
    }

    //被禁用期间别的脚本可能改过文字, 重新启用时写回价格
    void OnEnable()
    {
        if (isSet)
        {
            Draw();
        }
    }

    void Draw()
    {
        UILabel label = GetComponent<UILabel>();
        if (label == null)
        {
            return;
        }
        // Pay codes not listed in the switch keep the 元购买 suffix.
        Enum_TextType type = Enum_TextType.元购买;
        switch (payCode)
        {
            case SomeCode.Enum_PayCodeType.斗士满级:
            case SomeCode.Enum_PayCodeType.装备满级:
            case SomeCode.Enum_PayCodeType.道具满级:
                type = Enum_TextType.元满级;
                break;
            case SomeCode.Enum_PayCodeType.装备升级:
                type = Enum_TextType.元升级;
                break;
            case SomeCode.Enum_PayCodeType.购买陀神:
            case SomeCode.Enum_PayCodeType.解锁关卡:
            case SomeCode.Enum_PayCodeType.购买角色6:
            case SomeCode.Enum_PayCodeType.购买角色8:
                type = Enum_TextType.元解锁;
                break;
        }
        // The enum member's own name is the text suffix, so renaming a member changes what the
        // player sees; a price of 8 with 斗士满级 gives 8元满级.
        label.text = SomeCode.GetPrice(payCode) + type.ToString();
    }
}
