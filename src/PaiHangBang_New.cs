/*
 * Holds the leaderboard pieces: a plain row record that can be sorted by distance, a UI line that
 * shows and saves one row, and a pool of fake player names. Rows are kept in PlayerPrefs as
 * comma-separated text: "rank,meters,order" for the player and "rank,meters,nameIndex" for other
 * players under a key ending in their order. MiniPaiHangLine.Init reads back this same format, and
 * PaiHangName hands out name indices without repeating them.
 */
using UnityEngine;
using System;
using static CollectData;
using static Umeng.GA;
using dradevan.Tools;


/// <summary>
/// One leaderboard row in memory; sorting uses iMeterBest.
/// </summary>
public class MiniPaiHangLine : IComparable
{
    //名字索引
    public int iIndexName;
    //玩家名字
    public string strName = null;
    //前900名玩家排行，0为5900名玩家
    public int iPaihangID;
    //最大距离
    public int iMeterBest;
    public bool isMe = false;
    public int iMyOrder = 0;

    public MiniPaiHangLine()
    {

    }

    public MiniPaiHangLine(int iIndexName_, int iMeterBest_)
    {
        iIndexName = iIndexName_;
        iMeterBest = iMeterBest_;
    }

    /// <summary>
    /// Sorts rows by best distance, lowest first, by subtracting the two values. A non-row argument
    /// becomes null through the as cast, and the resulting exception is rethrown as a plain
    /// Exception with the same message.
    /// </summary>
    public int CompareTo(object obj)
    {
        try
        {
            MiniPaiHangLine comObj = obj as MiniPaiHangLine;
            return this.iMeterBest - comObj.iMeterBest;
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
    }

    /// <summary>
    /// Reads text saved by PaiHangLine.SaveOnly: the first field is the rank, the second the best
    /// distance, and the third is the player's order for the own row or the name index for another
    /// player.
    /// </summary>
    public void Init(string strData, bool isMe_)
    {
        this.isMe = isMe_;

        string[] arrData = strData.Split(',');
        this.iPaihangID = int.Parse(arrData[0]);
        this.iMeterBest = int.Parse(arrData[1]);

        if (isMe_)
        {
            this.iMyOrder = int.Parse(arrData[2]);
        }
        else
        {
            this.iIndexName = int.Parse(arrData[2]);
        }
    }
}

/// <summary>
/// Shows one leaderboard line in the UI and can save it to PlayerPrefs.
/// </summary>
public class PaiHangLine : MonoBehaviour
{
    public GameObject objRoot;
    public PaiHangRoot phRoot;

    public UILabel label_ID;
    public UILabel label_text1;
    public UILabel label_text2;
    public UILabel label_text3;

    public GameObject objMy;
    public GameObject objHead;

    void Start()
    {

    }

    /// <summary>
    /// Each label is wrapped in a color tag; the second label is colored only on the player's own
    /// row, and the third gets a unit suffix. The player marker and head are shown only on that
    /// row.
    /// </summary>
    public void Init(string str1, string str2, string str3, bool isMy)
    {
        this.label_text1.text = "[00ffff]" + str1 + "[-]";
        if (isMy)
        {
            this.label_text2.text = "[00ff00]" + str2 + "[-]";
        }
        else
        {
            this.label_text2.text = str2;
        }
        this.label_text3.text = "[ffff00]" + str3 + "[-]" + "米";

        this.objMy.SetActive(isMy);
        this.objHead.SetActive(isMy);
    }

    /// <summary>
    /// Saves first and then shows the same values, with rank and distance turned into text.
    /// </summary>
    public void InitAndSave(int iRank_, string name_, int iMeter, bool isMe, int iNameIndex, int iOrder_)
    {

        SaveOnly(iRank_, name_, iMeter, isMe, iNameIndex, iOrder_);

        Init(iRank_.ToString(), name_, iMeter.ToString(), isMe);

    }

    /// <summary>
    /// The player's row is kept under a single key; other rows are keyed by their order, so saving
    /// the same order again replaces the earlier row.
    /// </summary>
    public static void SaveOnly(int iRank_, string name_, int iMeter, bool isMe, int iNameIndex, int iOrder_)
    {
        if (isMe)
        {
            PlayerPrefs.SetString("KeyPaihangbang_Self", iRank_ + "," + iMeter + "," + iOrder_);
        }
        else
        {
            PlayerPrefs.SetString("KeyPaihangbang_" + iOrder_.ToString(), iRank_ + "," + iMeter + "," + iNameIndex);
        }
        PlayerPrefs.Save();
    }
}

/// <summary>
/// Pool of display names for fake leaderboard players; bSelected records which names are already in
/// use.
/// </summary>
public class PaiHangName
{
    public string[] strPlayerName = new string[] 
            {
                "SPED米","Np猫眼","Doren雪","追风","RMB双舞","小宝","步风云","LOT夜枫","De胖子","Fun碎紫"
                ,"噬U夜","凌迟","yang颖o","雨之吻","唐朝熊猫","飞雪","弥纳娜亚","Doreen","圣帝蓝毒","灵U法师"
                ,"唐朝S","Sexy","AT肆虐","炽火晴天","灵US姬","永毅叶红","En孤傲","Dor星辰","SPD豆豆","阿尔卡多"
                ,"Do初雪","狂狂","楼罗","Dor佲","团子","舞小俊","樂容容","情e依依","S媚D","随心狂"
                ,"琪琪GL","炽火眼泪","SPE圣诞","踏雪随风","十字军","冰净","Rank碎月","Fun约瑟","决战坏ki","天下"
                ,"虎妹K","Sa月II","熙诺","表哥","CY红月","寨根","炽黑炭","众男爵","吉安娜","hhke"
                ,"OKJ","小猫崽子","完美z","灵U舞动","疾风","adw","战士","葬礼","飞机射箭","眯雷睨亚"
                ,"九州残疯","众MJ","冰羽龙","文森特","哈了哈","U无风","芝麻乃","火王","LO月夜","小猪OP"
                ,"鬼冢刃","蓝颜祸水","白梅","蔚蓝凰琊","YS刀Y","军ren","风中舞","DG战歌","唐朝新星","决战凡猪"
                ,"左手皇牌","DG零七","tgnds","灵U潇牛","通无影","COLAN","暗颖","AYUKIMI","名字够帅","Den狂风"
                ,"泛海心","挂挂","glas嘉嘉","星之翼","D帝零五","若之尘","战烈焰","众阿龙","梦子佩","帝国火烈"
                ,"Dn啊飞","天籁De","Ko绝杀","希伊斯","天使烧香","众子夜","小白","opyb","大能猫","目舜"
                ,"打老虎","baodaw","ci暴风雪","Np炫耀","Yaakov","LOT萧宣","艾丫丫","九州少辉","狂贼X","lost曦曜"
                ,"鲁鲁修","喜悦","炽火死命","大力士","天阙天使","TEEM","灵U米米","許仙","门徒","天心"
                ,"jkjkjk","asasa","右手佛陀","冰焱","asdfg","蝶舞淡啦","DK殇","深蓝伯爵","子弹","风过无痕"
                ,"DH瞬间","asasas","苹果","Loc泪印","天V绝恋","胖哥哥","FYHN","dsaxz","mjhui","靡靡WO"
                ,"更健康","嫣雨尘絮","钉子户","筱唧","SPED小","布衣","生命光辉","飘荡KI","守护KOK","黑小猪"
                ,"蔚蓝Da","幻月爱娜","拉拉密","宝丫","AT琉萤","oafhe","麦克斯","xhte","njkm","rtop"
                ,"伴我同行","STONE","九州化身","DOD奔奔","永恒霸刀","偑褚","珈蓝孤寂","樱桃","悠久之翼","影子"
                ,"颓废kok","唐朝寻卡","yhnkol","仙度俪娜","DoD流胭","DG清凨","LOVE科","天阙幻境","吞吞王","沐风"
            };

    //已经选过
    public bool[] bSelected;
    //姓名的数量
    private int iSize = -1;

    /// <summary>
    /// Must run before GetNewName, which needs iSize and bSelected.
    /// </summary>
    public void Init()
    {
        iSize = strPlayerName.Length;
        bSelected = new bool[iSize];
    }

    /// <summary>
    /// Picks a random index from 1 to iSize-1, as Unity's integer Random.Range leaves out its upper
    /// bound. If that name is taken, it walks toward the middle, down from the upper half and up
    /// from the lower half, to the first free name that differs from the player's own; e.g. with
    /// iSize 10, a taken 7 leads to 6, then 5, and so on. The chosen index is then marked as used.
    /// </summary>
    public int GetNewName()
    {
        int r = UnityEngine.Random.Range(1, iSize);
        if (bSelected[r])
        {
            if (r > iSize / 2)
            {
                --r;
                for(; bSelected[r] || strPlayerName[r] == ConstValue.strPlayerName; --r)
                {
                    
                }

            }
            else
            {
                ++r;
                for(; bSelected[r]  || strPlayerName[r] == ConstValue.strPlayerName; ++r)
                {

                }
            }
        }
        bSelected[r] = true;
        return r;
    }
}
