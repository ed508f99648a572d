/*
 * Drives the top-left HUD anchor. Start shows one of obj1, obj2 or obj3 according to stateScript.
 * In Heart_Add mode it shows the player's heart count instead: one to five as icons under obj5
 * with the add button obj4 beside the last icon, or more than five as obj1 with the numeric label.
 * ClickAdd spends one HP item to add a heart, or opens a gift pack when none remain. The Draw
 * methods refresh the level, heart, achievement point and item labels from GodBLL and GameMainBLL
 * data.
 */
using dradevan.Item;
using dradevan.Tools;
using UnityEngine;

public class AnchorLT2 : MonoBehaviour
{
    #region 参数
    public GameObject objAnchorLT2;

    public AnchorLT2 anchorLT2;

    public UILabel label_num;
    public UILabel label_level;
    public UILabel label_num_cj;
    public UILabel label_num_dj;

    public GameObject obj1;
    public GameObject obj2;
    public GameObject obj3;
    public GameObject obj4;
    public GameObject obj5;

    public Enum_LT_TYPE stateScript;

    public Anchor_LT_heart anchor_heart;

    #region 私有参数
    private Enum_ItemID itemType_Hp = Enum_ItemID.HPItem;

    /// <summary>
    /// Local positions for obj4: row n-1 for a heart count n from 1 to 5, and row 5 for counts
    /// above 5.
    /// </summary>
    private int[,] pos4 = {
     /*0*/  {-40, 0, 0}
     /*1*/ ,{-10, 0, 0}
     /*2*/ ,{ 20, 0, 0}
     /*3*/ ,{ 50, 0, 0}
     /*4*/ ,{ 80, 0, 0}
     /*5*/ ,{-15, 0, 0}
    };
    #endregion

    #endregion

    void Start()
    {
        switch (stateScript)
        {
            case Enum_LT_TYPE.None:
                obj1.SetActive(false);
                obj2.SetActive(false);
                obj3.SetActive(false);
                Obj4(false);
                obj5.SetActive(false);
                break;
            case Enum_LT_TYPE.Heart:
                obj1.SetActive(true);
                obj2.SetActive(false);
                obj3.SetActive(false);
                Obj4(false);
                obj5.SetActive(false);
                break;
            case Enum_LT_TYPE.Level:
                obj1.SetActive(false);
                obj2.SetActive(true);
                obj3.SetActive(false);
                Obj4(false);
                obj5.SetActive(false);
                break;
            case Enum_LT_TYPE.ChengJiu:
                obj1.SetActive(false);
                obj2.SetActive(false);
                obj3.SetActive(true);
                Obj4(false);
                obj5.SetActive(false);
                break;
            // Without a PlayerManager no object is toggled here, so the scene's own active states
            // remain.
            case Enum_LT_TYPE.Heart_Add:
                if (PlayerManager.ins != null)
                {
                    QieHuan_Heart(PlayerManager.ins.iHeart);
                }
                break;
        }

        // Applied in every mode after the switch.
        transform.localPosition = new Vector3(30, -35, 0);
    }

    #region 切换左上角显示

    private void QieHuan_Heart(int num)
    {
        obj2.SetActive(false);
        obj3.SetActive(false);
        // The add button is hidden in teach mode.
        Obj4(true && !ConstValue.isTeachModel);
        // A count of zero or less changes neither obj1 nor obj5, leaving the previous display.
        if (PlayerManager.ins != null && num>0)
        {
            if (num <= 5)
            {
                obj1.SetActive(false);
                obj5.SetActive(true);
                anchor_heart.ChangeNum(num);
                if (obj4)
                {
                    // For 3 hearts row 2 is used, placing the button at x = 20.
                    obj4.transform.localPosition = new Vector3(pos4[num - 1, 0], pos4[num - 1, 1], pos4[num - 1, 2]);
                }
            }
            else
            {
                obj1.SetActive(true);
                obj5.SetActive(false);
            }
        }
    }

    //当前只有体力有Obj4
    private void Obj4(bool b)
    {
        if (obj4 != null)
        {
            obj4.SetActive(b);
            // The effect is created under obj4's "add" child only once; later calls find it and
            // return.
            if (obj4.transform.FindChild("add/UI_anniu"))
                return;

            string effectName = "UI_anniu";
            GameObject objEffectPrefab = Resources.Load("Prefabs/Effect/" + effectName) as GameObject;
            GameObject bombEffect = Instantiate(objEffectPrefab, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            bombEffect.transform.parent = obj4.transform.FindChild("add");
            bombEffect.transform.name = effectName;
            bombEffect.transform.localPosition = new Vector3(0, 0, 0);
            bombEffect.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
    #endregion

    #region 更新等级 DrawLevel()

    public void DrawLevel()
    {
        // Indexes roleData by the current role type; a missing entry leaves the label unchanged.
        if (GodBLL.roleData != null && GodBLL.roleData[(int)GodBLL.roleType] != null)
        {
            label_level.text = GodBLL.roleData[(int)GodBLL.roleType].level.ToString();
        }
    }
    #endregion

    #region 更新士兵数量 DrawHeart()

    public void DrawHeart()
    {
        if (GodBLL.roleData != null && PlayerManager.ins != null)
        {
            label_num.gameObject.SetActive(true);
            label_num.text = "x" + PlayerManager.ins.iHeart.ToString();

            //刷新士兵UI
            QieHuan_Heart(PlayerManager.ins.iHeart);
        }
    }

    /// <summary>
    /// 士兵奖励回调
    /// </summary>
    /// <param name="curr"></param>
    public void DrawHeart(int curr)
    {
        label_num.gameObject.SetActive(true);
        label_num.text = "x" + curr;

        //刷新士兵UI
        QieHuan_Heart(curr);

        // QieHuan_Heart leaves obj4 where it was for counts above 5, so this overload moves it to
        // row 5 at x = -15.
        if (curr >5)
        {
            if (obj4)
            {
                obj4.transform.localPosition = new Vector3(pos4[5, 0], pos4[5, 1], pos4[5, 2]);
            }
        }
    }

    public void HideHeart(bool b)
    {
        objAnchorLT2.SetActive(b);
    }

    #endregion

    #region 更新成就值 DrawChengJiu()

    public void DrawChengJiu()
    {
        if (GodBLL.publicData != null)
        {
            label_num_cj.text = "成就点:" + GodBLL.publicData.attrChengJiu;
        }
    }
    #endregion

    #region 点击士兵补充  ClickAdd()
    public void ClickAdd()
    {

        if (GameMainBLL.ins.isBreak()) return; //战斗结束后连续点击 返回
        #region 判断体力道具剩余量

        int hpNum = GodBLL.publicData.GetItemNum(itemType_Hp);

        #region 从【体力道具】中扣除
        // One HP item becomes one heart: the item count drops by one, a floating hint shows, and
        // AddHp raises iHeart and redraws.
        if (hpNum > 0)//从【体力道具】中扣除
        {
            CountTools.UM_UseItem(itemType_Hp, 1, 0);
            GodBLL.publicData.ChangeItemNum(itemType_Hp, -1); //【体力道具】
            GameMainBLL.ins.uiRootBLL.ShowTiShi_PiaoZi(itemType_Hp);
            AddHp();
        }
        else  //【体力道具】不足
        {
            // With no HP item left, GamePauseForced is called and the gift pack panel is opened
            // instead.
            GameMainBLL.ins.GamePauseForced(false);

            GameMainBLL.ins.uiRootBLL.InitLiBao_TuHao();
        }

        #endregion

        #endregion
    }

    #endregion

    #region 更新道具士兵数量

    public void DrawHeart_DaoJu()
    {
        if (GodBLL.publicData != null && label_num_dj != null)
        {
            if (GameMainBLL.ins != null && GameMainBLL.ins.uiRootBLL != null)
            {
                int num = GodBLL.publicData.GetItemNum(Enum_ItemID.HPItem);
                // Negative counts display as 0; counts above 999 switch to the "∞" symbol at font
                // size 36.
                if (num <= 0) num = 0;

                if (num <= 999)
                {
                    GameMainBLL.ins.uiRootBLL.label_daoju_right[0].fontSize = 26;
                    GameMainBLL.ins.uiRootBLL.label_daoju_right[0].text = num + "";
                }
                else
                {
                    GameMainBLL.ins.uiRootBLL.label_daoju_right[0].fontSize = 36;
                    GameMainBLL.ins.uiRootBLL.label_daoju_right[0].text = "∞";
                }
            }
        }
    }

    #endregion

    #region 补充体力回调
    private void AddHp()
    {
        InitFlash();

        // Increments the player's heart directly, then redraws through the count overload so obj4
        // repositions above five.
        PlayerManager.ins.iHeart += 1;
        this.DrawHeart(PlayerManager.ins.iHeart);
        this.DrawHeart_DaoJu();
    }
    #endregion

    private void InitFlash()
    {
        if (obj4)
        {
            GameObject star = (GameObject)Resources.Load("Prefabs/Effect/Effect_StageStarBomb");
            GameObject starFlash = Instantiate(star, Vector3.zero, Quaternion.identity) as GameObject;
            if (starFlash)
            {
                starFlash.transform.parent = obj4.transform;
                // The flash sits 80 units right of obj4's origin and starts through
                // EffectAnim5.Init.
                starFlash.transform.localPosition = new Vector3(80f, 0f, 0f);
                starFlash.transform.localScale = new Vector3(1f, 1f, 1f);
                starFlash.SetActive(true);

                starFlash.transform.GetComponent<EffectAnim5>().Init();
            }
        }
    }


    /// <summary>
    /// Selects which top-left element Start shows; Heart_Add is the only mode that reads the heart
    /// count.
    /// </summary>
    public enum Enum_LT_TYPE { None, Heart, Level, ChengJiu, Heart_Add }
}
