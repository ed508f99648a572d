/// <summary>
/// 游戏文字表。道具表按 dradevan.Item.Enum_ItemID 的值做下标(0..32, 4~6 未用)。
/// 名字取自代码里已有的写法(ItemEnum 的注释、礼包支付名), 没有的用枚举名; 描述未知的留空。
/// </summary>
public class Text
{
    //道具名, 下标为 Enum_ItemID
    public static string[] arrItemName = {
        "磁铁", "无敌", "银币", "奖杯", "", "", "", "恢复生命值道具", "技能面板",
        "技能复活道具", "双倍能量道具", "冲刺速度道具", "进入幻境",
        "土豪礼包", "超值礼包", "小彩不带点卡", "中彩不带点卡", "大彩不带点卡",
        "怒气值", "能量条", "投子", "返回基地", "箭塔", "无限生命道具", "轻重甲变身石", "无尽模式起点", "无尽模式终点",
        "感恩大礼包", "JiHuoMaLiBao", "满血复活大礼包", "体验礼包", "元旦礼包", "StageItem_KuangNu",
    };

    //道具描述, 下标为 Enum_ItemID
    public static string[] arrItemMiaoShu = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Repeat("", arrItemName.Length));

    /// <summary>
    /// 每行一个道具(下标为 Enum_ItemID): 0 空, 1 名字, 2 描述, 3 空, 4 预制体名(用枚举名)
    /// </summary>
    public static string[,] arrItem_Name_MiaoShu = MakeItemTable();

    /// <summary>
    /// 无尽模式跑马灯的 7 格(EndlessStart.num): 行0 图标, 行1 空, 行2 文字, 行3 道具ID。
    /// 前4格是 EndlessRoot.DaoJuData 的道具和图标, 后3格是无尽模式道具。
    /// </summary>
    public static string[,] arrItemText_Endless = {
        { "IT_998", "IT_103", "IT_997", "IT_994", "Endless_AddArr", "Endless_AddHp", "Endless_ShapeChange" },
        { "", "", "", "", "", "", "" },
        { "能量条", "恢复生命值道具", "技能面板", "技能复活道具", "箭塔", "无限生命道具", "轻重甲变身石" },
        { "19", "7", "8", "9", "22", "23", "24" },
    };

    /// <summary>
    /// 剧情表, 按关卡下标(0..19)一行: 列0 剧情文字, 列1 人物ID(空为无人物)。文字为空的关不放剧情。
    /// 现有关卡(0 教学, 1 第一关)各放一行占位剧情: 0 为 boss(ID 0), 1 为英雄(ID 101)。
    /// </summary>
    public static string[,] arrStory = MakeStoryTable();

    //加载界面提示
    public static string[] arrLoadingInfo = { "" };

    //公告
    public static string[] arrGongGao = { "公告一(占位)", "公告二(占位)" };

    //通用文字
    public static string[] textPublic = { "", "", "", "", "", "", "获得", "你的金币不足," };

    static string[,] MakeItemTable()
    {
        string[,] arr = Blank(arrItemName.Length, 5);
        for (int i = 0; i < arrItemName.Length; i++)
        {
            arr[i, 1] = arrItemName[i];
            //4~6 没有道具
            if (System.Enum.IsDefined(typeof(dradevan.Item.Enum_ItemID), i))
            {
                arr[i, 4] = ((dradevan.Item.Enum_ItemID)i).ToString();
            }
        }
        return arr;
    }

    static string[,] MakeStoryTable()
    {
        string[,] arr = Blank(20, 2);
        arr[0, 0] = "剧情一(占位)";
        arr[0, 1] = "0";
        arr[1, 0] = "剧情二(占位)";
        arr[1, 1] = "101";
        return arr;
    }

    //全部填 "" 的二维表
    static string[,] Blank(int rows, int cols)
    {
        string[,] arr = new string[rows, cols];
        for (int i = 0; i < rows; i++)
            for (int j = 0; j < cols; j++)
                arr[i, j] = "";
        return arr;
    }
}
