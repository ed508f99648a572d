/*
 * Payment confirmation panel: InitData_ZhiFu looks up the yuan price for a code type, writes the
 * type's name and the price into three labels and shows the panel; ClickX and ClickOK both only
 * hide it.
 */
using UnityEngine;
using dradevan.Tools;
using Enum_PayCodeType = SomeCode.Enum_PayCodeType;

public class ZhiFu_View : MonoBehaviour
{
    public UILabel label_mingCheng;
    public UILabel label_gongYingShang;
    public UILabel label_shangPin;
    public UILabel label_jiaGe;
    public UILabel label_shuLiang;
    public UILabel label_zhiFuJinE;

    int ID;

    int jiaGe;
    string shangPin;

    Enum_PayCodeType ID_SomeCode = Enum_PayCodeType.土豪大礼包;

    void Start()
    {


    }

    public void InitData_ZhiFu(Enum_PayCodeType ID_SomeCode)
    {
        if (string.IsNullOrEmpty(ID_SomeCode.ToString()))
        {
            return;
        }

        this.ID_SomeCode = ID_SomeCode;

        shangPin = ID_SomeCode.ToString();
        jiaGe = SomeCode.arrRMB[(int)ID_SomeCode];

        label_shangPin.text = ConstValue.strColor_green + shangPin + "[-]";
        // Each value is wrapped between ConstValue.strColor_green and the [-] tag, so a price of
        // 10 reads as that prefix, then "10[-]元".
        label_jiaGe.text = ConstValue.strColor_green + jiaGe + "[-]元";
        label_zhiFuJinE.text = ConstValue.strColor_green + jiaGe + "[-]元";

        ShowHideSelf(true);
    }

    void ShowHideSelf(bool show)
    {
        gameObject.SetActive(show);
    }

    public void ClickX()
    {
        ShowHideSelf(false);
    }

    public void ClickOK()
    {
        ClickX();
    }
}
