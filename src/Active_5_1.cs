/*
 * Panel for the double-coin event. InitData fills the description and a time label from the range
 * string, and ClickX opens the next pending event before destroying itself.
 */
using UnityEngine;

//[2015年五一活动] 类 双倍金币
public class Active_5_1 : MonoBehaviour
{
    public UILabel label_time;
    public UILabel label_shuoming;

    void Start()
    {
    }

    public void InitData(string str)
    {
        label_shuoming.text = "庆祝劳动节！活动期间所有\n金币类道具都将[FF0000]双倍[-]获得金币！\n不论是关卡中吃到的金币，\n还是摇骰子获得的道具，\n都是双倍呦~";
        label_time.text = "活动时间：" + str;
    }

    public void ClickX()
    {
        if (this.gameObject != null)
        {
            ActiveDays_CS.NextPush();
            Destroy(this.gameObject);
        }
    }
}
