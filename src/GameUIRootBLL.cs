/*
 * Drives the in-game HUD as a Unity component. On Start it loads the energy-bar, button and anger
 * effects, places the energy marker from gameRoot.fTargetEnergyValue, and in endless mode shows
 * the distance label, boss marker and countdown. The item buttons check pause and teach state,
 * spend one item from GodBLL.publicData and apply it through PlayerManager. When the count is zero
 * they force a pause and open the gift shop instead. Buff icons occupy up to five slots, tracked
 * together by the fBuffTimes flags and the transformBuff list. stateNengLiang is shared by
 * UpdateEnergyUI, EffectFull and ClickNengLiang, and gates the energy button.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using dradevan.Item;
using dradevan.Tools;

public class GameUIRootBLL : MonoBehaviour
{

    public GameObject objGameRoot;

    public GameMainBLL gameRoot;
    /// <summary>
    /// Anger buttons and counters work with the Skill item, not a separate anger item.
    /// </summary>
    private Enum_ItemID itemType_Anger = Enum_ItemID.Skill;
    private Enum_ItemID itemType_Energy = Enum_ItemID.EnergyItem;

    public GameObject objParent;
    public UISprite spriteFill;

    public GameObject objKuang;
    public GameObject objBiaoJi;
    public GameObject objBiaoJi_Boss;

    public GameObject objEnergyFill;
    public GameObject objEnergyKuang;

    public GameObject objEffectEnergy;
    public GameObject objEffectEnergyFlash;
    /// <summary>
    /// Local position of the energy-level effect. UpdateEnergyUI recomputes it and EffectFlash
    /// reuses it, so the flash spawns at the current fill height.
    /// </summary>
    private Vector3 v3PosFeffectFlash = new Vector3(0, -210, 0);
    public GameObject objEffectEnergyFull;
    /// <summary>
    /// 1 while energy is at or above full; 2 for the one update right after it drops below full; 0
    /// otherwise. ClickNengLiang only spends an item in state 0.
    /// </summary>
    private int stateNengLiang;


    public GameObject objEffectAngery;
    public GameObject objEffectAngery2;
    public GameObject objAngryParent;

    public GameObject objKeyNengLiang;
    public UILabel labelNengLiangNum;
    /// <summary>
    /// Handed to every BuffUI.Init call in InitBuffPrefab.
    /// </summary>
    public GameUIRootBLL uiRoot;

    public GameObject objSkillParent;

    public UILabel labelSkillNum;
    public GameObject objKeyJiNeng;

    public GameObject objLT;
    public GameObject objRT;
    public GameObject objLeft;
    public GameObject objLB;
    public GameObject objHB;
    public GameObject objRight;
    public GameObject objBossNameParent;

    public GameObject objJinDuTiao;
    public GameObject objParentBuff;

    /// <summary>
    /// Template cloned once for each buff icon.
    /// </summary>
    public GameObject objCopyedBuff;
    /// <summary>
    /// Slot used by the next buff icon. BeginBuff sets it to -1 to mean that no free slot was
    /// found.
    /// </summary>
    private int indexBuffOrder;

    /// <summary>
    /// One flag per buff slot, true while the slot is taken. Start sizes it to five, which caps how
    /// many buff icons can show at once.
    /// </summary>
    private bool[] fBuffTimes;

    /// <summary>
    /// Live buff icons, looked up by the buffName of their BuffUI.
    /// </summary>
    private List<Transform> transformBuff = new List<Transform>();


    public GameObject objLianJi;
    private LianJi_Effect lianji;
    private Times_CS lianji_time;

    public GameObject objJiQiao;
    private LianJi_Effect jiqiao;
    private Times_CS jiqiao_time;

    /// <summary>
    /// Combo Animator on objLianJi. It is only fetched in endless mode and is passed to
    /// LianJi_Effect.InitLianJi.
    /// </summary>
    Animator ani;

    //特殊效果
    public GameObject objEffect_JiFen_time;
    public GameObject obj_JiaBei_win;

    public GameObject objLuCheng;
    public GameObject objDaoJiShi;

    public UILabel label_LuCheng;
    public UILabel label_DaoJiShi;

    /// <summary>
    /// 标识的位置
    /// </summary>
    public float fPos_biaoshi;
    /// <summary>
    /// 标识位置的百分比
    /// </summary>
    public float fPos_biaoshi_fill;

    public GameObject obj_right_parent;
    public UILabel[] label_daoju_right;
    public GameObject obj_ZheDang;
    public BoxCollider box_Daoju_1;

    /// <summary>
    /// Scratch reference used while LoadEffect creates the hidden templates under "Temp".
    /// </summary>
    private Transform transNew22;

    // Use this for initialization
    void Start()
    {
        stateNengLiang = 0;
        // Must run before UpdateEnergyUI, which moves objEffectEnergy and toggles
        // objEffectEnergyFull; LoadEffect creates both.
        LoadEffect();
        UpdateEnergyUI(gameRoot.fTargetEnergyValue);
        if (objJinDuTiao != null)
        {
            objJinDuTiao.SetActive(true);

        }

        indexBuffOrder = 0;
        // Five slots, all free at the start, so a sixth simultaneous buff gets no icon in
        // BeginBuff.
        fBuffTimes = new bool[5];
        for (int i = 0; i < fBuffTimes.Length; i++)
        {
            fBuffTimes[i] = false;
        }

        transformBuff.Clear();

        objLuCheng.SetActive(false);
        objLianJi.SetActive(false);
        label_DaoJiShi.gameObject.SetActive(false);
        objDaoJiShi.SetActive(false);
        // lianji, lianji_time and ani are assigned only on this branch. HideLianJi and DrawCombat
        // use them, so they depend on endless mode having been set when Start ran.
        if (ConstValue.isEndless)
        {
            objBiaoJi_Boss.SetActive(true);
            objLuCheng.SetActive(true);
            objDaoJiShi.SetActive(true);

            lianji = objLianJi.transform.GetComponent<LianJi_Effect>();
            lianji_time = lianji.transform.GetComponent<Times_CS>();

            ani = objLianJi.transform.GetComponent<Animator>();

            Draw_LuCheng();

            // Runs after Draw_LuCheng, so the fill bar starts empty while the marker keeps the
            // position Draw_LuCheng just computed.
            spriteFill.fillAmount = 0;
        }
        else
        {
            objBiaoJi_Boss.SetActive(false);
        }

        // Item buttons start locked: the cover is shown and the item collider is off until
        // ShowHideRight_Daoju(true) is called.
        ShowHideRight_Daoju(false);
        if (ConstValue.isTeachModel)
        {
            obj_right_parent.SetActive(false);
        }
        else
        {
            obj_right_parent.SetActive(true);
        }
    }

    #region 隐藏道具按钮

    /// <summary>
    /// Toggles every HUD group except objLB. The skill button is always hidden when b is false.
    /// When b is true it is shown only if PlayerManager.ins is missing or its armor flag is set;
    /// with armor false the early return leaves it hidden.
    /// </summary>
    public void HideShow_All_UI_Not_LB(bool b)
    {
        if (objLT) objLT.SetActive(b);
        if (objLeft) objLeft.SetActive(b);
        if (objHB) objHB.SetActive(b);
        if (objRight) objRight.SetActive(b);
        if (objRT) objRT.SetActive(b);

        if (gameRoot.objSkill_rb)
        {
            //隐藏按钮
            if (b && PlayerManager.ins != null)
            {
                if (PlayerManager.ins.armor == false)
                {
                    return;
                }
            }
            gameRoot.objSkill_rb.SetActive(b);
        }
    }

    /// <summary>
    /// Unlike HideShow_All_UI_Not_LB, this also toggles objLB. The skill button is touched only
    /// when a PlayerManager exists with armor true, in both directions; otherwise the button keeps
    /// its current state.
    /// </summary>
    public void HideShow_All_UI(bool b)
    {
        if (objLT) objLT.SetActive(b);
        if (objLeft) objLeft.SetActive(b);
        if (objLB) objLB.SetActive(b);
        if (objHB) objHB.SetActive(b);
        if (objRight) objRight.SetActive(b);
        if (objRT) objRT.SetActive(b);

        if (gameRoot.objSkill_rb)
        {
            //隐藏按钮
            if (PlayerManager.ins != null)
            {
                if (PlayerManager.ins.armor == true)
                {
                    gameRoot.objSkill_rb.SetActive(b);
                }
            }
        }
    }

    /// <summary>
    /// Writes the energy item count into label 2 of the right-side counters. Negative counts show
    /// as 0. Counts above 999 show "∞" in a larger font: 12 gives "12" at size 26, while 1000 gives
    /// "∞" at size 36.
    /// </summary>
    public void DrawLeft_num()
    {
        int num = GodBLL.publicData.GetItemNum(itemType_Energy);
        if (num <= 0)
        {
            num = 0;
        }

        if (num <= 999)
        {

            label_daoju_right[2].fontSize = 26;
            label_daoju_right[2].text = num + "";
        }
        else
        {
            label_daoju_right[2].fontSize = 36;
            label_daoju_right[2].text = "∞";
        }
    }

    /// <summary>
    /// Same formatting as DrawLeft_num, but for the Skill (anger) item in label 1.
    /// </summary>
    public void DrawRB_num()
    {
        int num = GodBLL.publicData.GetItemNum(itemType_Anger);
        if (num <= 0)
        {
            num = 0;
        }
        if (num <= 999)
        {
            label_daoju_right[1].fontSize = 26;
            label_daoju_right[1].text = num + "";
        }
        else
        {
            label_daoju_right[1].fontSize = 36;
            label_daoju_right[1].text = "∞";
        }
    }


    #endregion

    #region 能量道具

    /// <summary>
    /// Creates the energy bar effects. The two effects placed under the child "Temp" are kept
    /// inactive as templates for EffectFlash, so their names set here must match the paths
    /// EffectFlash looks up.
    /// </summary>
    public void LoadEffect()
    {
        string effName = "UI_nengliangtiao";
        Transform trans = EffectManager.LoadEffect(effName, objAngryParent.transform, new Vector3(0, 0, 0), Quaternion.identity);
        trans.name = effName;
        trans.localScale = Vector3.one;
        objEffectEnergy = trans.gameObject;


        effName = null;
        transNew22 = null;

        effName = "UI_Eatnengliang";
        transNew22 = EffectManager.LoadEffect(effName, objAngryParent.transform.FindChild("Temp"), new Vector3(0, 0, 0), Quaternion.identity);
        transNew22.name = effName;
        transNew22.localScale = Vector3.one;
        // Tells the flicker animation which root object it belongs to.
        transNew22.FindChild("nengliangtiao_shanshuo").GetComponent<EffectAnim>().obj = transNew22.gameObject;
        transNew22.gameObject.SetActive(false);

        effName = null;
        transNew22 = null;

        effName = "UI_nengliang_shanshuo 3";
        transNew22 = EffectManager.LoadEffect(effName, objAngryParent.transform.FindChild("Temp"), new Vector3(0, 0, 0), Quaternion.identity);
        transNew22.name = effName;
        transNew22.localScale = Vector3.one;
        // The template must survive its own animation. The clones made in EffectFlash set this
        // flag to true instead.
        transNew22.GetComponent<EffectAnim4>().isRunDestroy = false;
        transNew22.gameObject.SetActive(false);

        effName = null;
        trans = null;

        effName = "UI_nengliang_shanshuo";
        // This full-energy glow stays hidden until EffectFull sees stateNengLiang equal to 1.
        trans = EffectManager.LoadEffect(effName, objAngryParent.transform, new Vector3(0, 0, 0), Quaternion.identity);
        trans.name = effName;
        trans.localScale = Vector3.one;
        objEffectEnergyFull = trans.gameObject;
        objEffectEnergyFull.SetActive(false);


        effName = "UI_anniu";
        // The UI_anniu prefab is loaded once and instantiated twice, once under the energy key and
        // once under the skill key.
        GameObject objP = Resources.Load("Prefabs/Effect/" + effName) as GameObject;

        GameObject objNew = Instantiate(objP, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        objNew.transform.parent = objKeyNengLiang.transform;
        objNew.transform.name = effName;
        objNew.transform.localPosition = new Vector3(0, 0, 0);
        objNew.transform.localScale = new Vector3(1, 1, 1);

        objNew = null;
        objNew = Instantiate(objP, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        objNew.transform.parent = objKeyJiNeng.transform;
        objNew.transform.name = effName;
        objNew.transform.localPosition = new Vector3(0, 0, 0);
        objNew.transform.localScale = new Vector3(1, 1, 1);


        effName = null;
        trans = null;
        effName = "UI_nuqi";
        // Anger-ready effect under the skill button. It starts hidden and is toggled by
        // ShowEffectSkill.
        trans = EffectManager.LoadEffect(effName, objSkillParent.transform, new Vector3(0, 0, 0), Quaternion.identity);
        trans.name = effName;
        trans.localScale = Vector3.one;


        objEffectAngery2 = trans.gameObject;
        objEffectAngery2.SetActive(false);
    }

    /// <summary>
    /// Plays an energy pickup flash by cloning the two "Temp" templates made in LoadEffect into
    /// objAngryParent. The shimmer clone is placed at v3PosFeffectFlash, the energy height from the
    /// last UpdateEnergyUI call, and is allowed to destroy itself.
    /// </summary>
    public void EffectFlash()
    {
        string effName = "UI_Eatnengliang";
        Transform trans = null;
        GameObject objP = objAngryParent.transform.FindChild("Temp/" + effName).gameObject;
        GameObject objNew = Instantiate(objP, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        trans = objNew.transform;
        trans.parent = objAngryParent.transform;
        trans.name = effName;
        trans.localPosition = new Vector3(0, 0, 0);
        trans.localScale = Vector3.one;
        trans.FindChild("nengliangtiao_shanshuo").GetComponent<EffectAnim>().obj = trans.gameObject;
        trans.gameObject.SetActive(true);

        objP = null;
        objNew = null;

        Transform transNew2 = null;
        effName = "UI_nengliang_shanshuo 3";

        objP = objAngryParent.transform.FindChild("Temp/" + effName).gameObject;

        objNew = Instantiate(objP, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        transNew2 = objNew.transform;
        transNew2.parent = objAngryParent.transform;
        transNew2.name = effName;
        transNew2.localPosition = v3PosFeffectFlash;
        transNew2.localScale = Vector3.one;
        transNew2.GetComponent<EffectAnim4>().isRunDestroy = true;

        transNew2.gameObject.SetActive(true);
    }



    /// <summary>
    /// Applies the state that UpdateEnergyUI just set. State 1 shows the full glow. State 2 hides
    /// it and drops back to 0. State 0 leaves the glow as it is.
    /// </summary>
    public void EffectFull()
    {
        if (stateNengLiang == 1)
        {
            if (objEffectEnergyFull != null)
                objEffectEnergyFull.SetActive(true);

        }
        else if (stateNengLiang == 2)
        {
            stateNengLiang = 0;
            if (objEffectEnergyFull != null)
                objEffectEnergyFull.SetActive(false);
        }


    }

    /// <summary>
    /// 能量UGUI的初始化
    /// </summary>
    void InitEnergyLine()
    {
        // This reads gameRoot's target value, not the curr passed to UpdateEnergyUI.
        if (gameRoot.fTargetEnergyValue > 0)//判断在游戏启动的时候是否有电池，有则播放能量条上浮的特效，没有则不要，显得脏
        {
            objEffectEnergy.SetActive(true);
        }
        else
        {
            objEffectEnergy.SetActive(false);
        }
    }

    /// <summary>
    /// 增加能量，改变能量条长度的方式以及特效，是需要考虑Energy的值是否超过了100
    /// </summary>
    /// <param name="curr"></param>
    public void UpdateEnergyUI(float curr)
    {
        // curr is the energy fraction, where 1 means full. The state only becomes 2 on the update
        // that leaves full; any later update below full gives 0.
        if (curr >= 1)
        {
            stateNengLiang = 1;
        }
        else
        {
            if (stateNengLiang == 1)
            {
                stateNengLiang = 2;
            }
            else
            {
                stateNengLiang = 0;
            }

        }

        EffectFull();
        InitEnergyLine();
        // The bar is 430 units tall and the marker is clamped to 428. For example, curr 0.5 gives
        // 215 and y = 5; curr 1.2 gives 516, clamped to 428, so y = 218; a negative curr gives y =
        // -210.
        float yPos = 430 * curr;
        if (yPos < 0)
        {
            yPos = 0;
        }
        if (yPos > 428)
        {
            yPos = 428;
        }

        v3PosFeffectFlash = new Vector3(0, (-210) + yPos, 0);

        objEffectEnergy.transform.localPosition = v3PosFeffectFlash;


    }

    #endregion

    #region 怒气技能

    public void ShowEffectSkill(bool isShow)
    {
        objEffectAngery2.SetActive(isShow);
    }

    /// <summary>
    /// Only the showEffect flag changes the display here.
    /// </summary>
    public void UpdateSkillUI(float curr, bool showEffect)
    {
        ShowEffectSkill(showEffect);
    }


    /// <summary>
    /// Maps run progress 0..1 onto x from -90 to 90, so 0.5 places the marker at 0. Values outside
    /// 0..1 are not clamped.
    /// </summary>
    public void UpdateRunUI(float curr)
    {
        float xPos = -90 + curr * 180;
        objBiaoJi.transform.localPosition = new Vector3(xPos, 0, 0);
    }


    /// <summary>
    /// 显示某个UI节点
    /// </summary>

    public void ShowUIEffect(string name, Vector3 localPosition, Vector3 localScale)
    {
        Transform trans = EffectManager.LoadEffect(name, objParent.transform, localPosition, Quaternion.identity);
        trans.localScale = localScale;
    }

    #endregion

    #region BOSS血条和姓名
    /// <summary>
    /// 显示BOSS血条
    /// </summary>
    public GameObject objBossBlood;
    /// <summary>
    /// BOSS血条
    /// </summary>
    public UISprite spriteBossBlood;

    /// <summary>
    /// 显示隐藏BOSS血条
    /// </summary>
    /// <param name="show"></param>
    public void ShowHideBossBlood(bool show)
    {
        // Does nothing when objBossBlood is unassigned. Showing the bar in endless mode also shows
        // the countdown root, but hiding the bar leaves the countdown as it is.
        if (objBossBlood != null)
        {
            objBossBlood.SetActive(show);
            if (show && ConstValue.isEndless)
            {
                objDaoJiShi.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 设置BOSS血量
    /// </summary>
    /// <param name="current"></param>
    /// <param name="max"></param>
    public void SetBossBlood(float current, float max)
    {
        if (spriteBossBlood != null)
        {
            // Fill is the fraction of health left; for example, 30 of 120 gives 0.25.
            spriteBossBlood.fillAmount = current / max;
        }
    }

    /// <summary>
    /// 成批加载BOSS的名字
    /// </summary>
    /// <param name="type"></param>
    public void LoadBossName(Enum_EnemyType type)
    {
        string nameEffect = string.Empty;
        // Only these two boss types have a name effect. Any other type leaves nameEffect empty, so
        // nothing is loaded.
        switch (type)
        {
            case Enum_EnemyType.Boss_DuMoJiang:
                nameEffect = "Boss_Name_DMJ";
                break;
            case Enum_EnemyType.Boss_ZhutianTongzi:
                nameEffect = "Boss_Name_GMJ";
                break;

        }

        if (!string.IsNullOrEmpty(nameEffect) && objBossNameParent != null)
        {
            EffectManager.LoadEffect(nameEffect, objBossNameParent.transform, Vector3.zero, Quaternion.identity, Vector3.one);
        }

    }

    public void ClickSkillAdd()
    {


        // The guards run in this order: game break, anger already full, teach mode. Any one of
        // them ignores the click without spending an item.
        if (GameMainBLL.ins.isBreak())
        {
            return;
        }
        if (PlayerManager.ins.IsAngerFull())
        {
            return;
        }

        if (ConstValue.isTeachModel)
        {
            return;
        }


        int num = GodBLL.publicData.GetItemNum(itemType_Anger);
        // With stock, one item is logged, deducted and shown as a "-1" popup before anger is
        // filled. With none left, the game is force-paused and the gift shop opens.
        if (num > 0)
        {
            CountTools.UM_UseItem(itemType_Anger, 1, 0);
            GodBLL.publicData.ChangeItemNum(itemType_Anger, -1);
            GameMainBLL.ins.uiRootBLL.ShowTiShi_PiaoZi(itemType_Anger);
            AddJiNengOK();
        }
        else
        {
            gameRoot.GamePauseForced(false);
            InitLiBao_TuHao();
        }

    }

    public void ClickNengLiang()
    {
        if (GameMainBLL.ins.isBreak())
        {
            return;
        }
        if (ConstValue.isTeachModel)
        {
            return;
        }
        int num = GodBLL.publicData.GetItemNum(itemType_Energy);

        // The button only works in state 0. While energy is full, or on the update just after it
        // drops, clicks are ignored and no shop opens.
        if (stateNengLiang == 0)
        {
            if (num > 0)
            {
                CountTools.UM_UseItem(itemType_Energy, 1, 0);
                GodBLL.publicData.ChangeItemNum(itemType_Energy, -1);
                AddNengLiangOK();
                ShowTiShi_PiaoZi(itemType_Energy);
            }
            else
            {
                gameRoot.GamePauseForced(false);
                InitLiBao_TuHao();
            }
        }

    }


    /// <summary>
    /// The cover object and the item collider always take opposite states: shown cover means the
    /// button cannot be clicked.
    /// </summary>
    public void ShowHideRight_Daoju(bool b)
    {
        if (b)
        {
            obj_ZheDang.SetActive(false);
            box_Daoju_1.enabled = true;
        }
        else
        {
            obj_ZheDang.SetActive(true);
            box_Daoju_1.enabled = false;
        }
    }


    /// <summary>
    /// 使用生命道具 ： 调用hp_anchor的方法
    /// </summary>
    public void ClickHpAdd()
    {
        // Health use is handed to the top-left anchor; nothing happens if that anchor is absent.
        if (GodBLL.ins.anchorLT != null)
        {
            GodBLL.ins.anchorLT.ClickAdd();
        }
    }

    public void InitLiBao_TuHao()
    {
        // The static entry type is set before the shop prefab is created.
        DaoJuUiRoot.typeEnter = DaoJuUiRoot.EnumTypeEnter.DaoJu_LiBao_Game;
        Transform trans = ConstTools.NewPrefab(Enum_PrefabName.DaoJuUiRoot_new_2.ToString(), Enum_PrefabType.UI, Enum_PrefabType.UI.ToString());

        if (trans)
        {
            DaoJuUiRoot dao = trans.GetComponent<DaoJuUiRoot>();
            // The shop's continue callback is wired back to this HUD so that play can resume.
            dao.event_contiue = Event_GamingContinue;
        }
    }

    private void Event_GamingContinue()
    {
        // Clears the start-view flag and asks GameMainBLL to run its countdown jump.
        Debug.Log("道具商店 按键事件.");
        GodBLL.isGameStartView = false;
        GameMainBLL.ins.JumpDaoJiShi();
    }


    private void AddNengLiangOK()
    {
        // Applies the energy item through PlayerManager, then refreshes the energy count label.
        PlayerManager.ins.ClickNengliangOK();
        DrawLeft_num();
    }

    /// <summary>
    /// 直接使用技能
    /// </summary>
    public void AddJiNengOK()
    {
        // Sets anger straight to PlayerManager.iMaxAnger, then refreshes the skill count label.
        PlayerManager.ins.ChangeAngerDirectly(PlayerManager.iMaxAnger);
        DrawRB_num();
    }

    /// <summary>
    /// 游戏暂停，继续游戏
    /// </summary>
    public void RusumeGame()
    {
        // Undoes a pause: resumes all TimeCounter timers, hides the pause label, clears both pause
        // flags, sets time scale to 1 and resumes sound. Nothing happens without gameRoot.
        if (gameRoot != null)
        {
            TimeCounter.ResumeAllCounter();
            gameRoot.labelPause.gameObject.SetActive(false);
            GodBLL.isPause = false;
            // Comparing with false uses the UnityEngine.Object bool conversion, so this is true
            // only when a player manager is assigned and not destroyed.
            if (gameRoot.playerManager != false)
            {
                gameRoot.playerManager.enabled = true;
                gameRoot.playerManager.SetPlayerInput(true);
            }
            GodBLL.isForcePause = false;
            GameRootBLL.SetTimeScale(1f);
            SoundManager.ResumeSoundEffect();
        }
    }
    #endregion

    #region Buff道具
    /// <summary>
    /// 重置bool数组，buff时间，消除对应的对象
    /// </summary>
    /// <param name="bf"></param>
    public void ResetBoolBuff(BuffUI bf)
    {
        // Frees slot bf.indexPos for every listed icon whose buffName matches bf.buffName and
        // drops that icon from the list. The icon's GameObject is not destroyed here.
        for (int i = 0; i < transformBuff.Count; i++)
        {
            BuffUI bf1 = transformBuff[i].GetComponent<BuffUI>();

            if (bf1.buffName.Equals(bf.buffName))
            {
                transformBuff.Remove(transformBuff[i]);
                fBuffTimes[bf.indexPos] = false;
            }
        }
    }

    /// <summary>
    /// 添加重置Buff
    /// </summary>
    /// <param name="buffName"></param>
    /// <returns></returns>
    public bool DelBoolBuff(string buffName)
    {
        // Returns at the first icon that matches. On false, neither indexBuffOrder nor any slot
        // flag is changed.
        for (int i = 0; i < transformBuff.Count; i++)
        {
            BuffUI bf1 = transformBuff[i].GetComponent<BuffUI>();
            if (bf1.buffName.Equals(buffName))
            {
                // The freed slot number is kept in indexBuffOrder so that InitBuffPrefab reuses
                // the same position for the refreshed buff; the slot flag stays set so the slot
                // remains taken on that path.
                fBuffTimes[bf1.indexPos] = true;
                indexBuffOrder = bf1.indexPos;
                transformBuff.Remove(transformBuff[i]);
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Buffing使用的
    /// </summary>
    /// <param name="eBuff"></param>
    public void BeginBuff(Enum_ItemSingleEffect eBuff)
    {
        if (!eBuff.Equals(Enum_ItemSingleEffect.None))
        {
            // -1 marks that no slot has been chosen yet. On a refresh, DelBoolBuff overwrites it
            // with the old slot.
            indexBuffOrder = -1;
            if (DelBoolBuff(eBuff.ToString()))
            {
                InitBuffPrefab(eBuff);
                return;
            }
            // Takes the lowest free slot; for example, with slots 0 and 1 taken the new icon goes
            // to slot 2. With all five taken the loop leaves -1, and no icon is created.
            for (int i = 0; i < fBuffTimes.Length; i++)
            {
                if (fBuffTimes[i] == false)
                {
                    indexBuffOrder = i;
                    fBuffTimes[i] = true;
                    break;
                }
            }
            if (indexBuffOrder == -1)
            {
                return;
            }

            InitBuffPrefab(eBuff);
        }
    }

    /// <summary>
    /// Clones the template under objParentBuff and registers it in transformBuff. The clone's name
    /// gets the slot number appended.
    /// </summary>
    private void InitBuffPrefab(Enum_ItemSingleEffect eBuff)
    {
        string objPName = objCopyedBuff.name;
        GameObject realObjP = Instantiate(objCopyedBuff, new Vector3(0, 0, 0), Quaternion.identity)
            as GameObject;
        realObjP.transform.parent = objParentBuff.transform;
        transformBuff.Add(realObjP.transform);
        BuffUI buffBll = realObjP.transform.GetComponent<BuffUI>();
        buffBll.indexPos = indexBuffOrder;
        realObjP.transform.name = objPName + string.Empty + indexBuffOrder;

        realObjP.transform.localScale = Vector3.one;
        // Icons are spaced 50 units apart from x = -30, so slot 0 sits at -30 and slot 4 at 170.
        // The duration comes from GetReleaseTime.
        buffBll.Init(uiRoot, indexBuffOrder,
            new Vector3(-30 + indexBuffOrder * 50, 40, 0), eBuff, (GetReleaseTime(eBuff)));
    }

    /// <summary>
    /// Returns the time left on the player's timer for the given buff, read through the matching
    /// PlayerManager key. EnterHuanJing and any buff not listed return 0.
    /// </summary>
    public float GetReleaseTime(Enum_ItemSingleEffect eBuff)
    {
        float value = 0;

        if (eBuff.Equals(Enum_ItemSingleEffect.CiTie))
        {
            value = TimeCounter.GetReleaseTime(PlayerManager.ins.iCiTieKey);
            return value;
        }
        else if (eBuff.Equals(Enum_ItemSingleEffect.AddSpeed))
        {
            value = TimeCounter.GetReleaseTime(PlayerManager.ins.iSpeedUpKey);
            return value;
        }
        else if (eBuff.Equals(Enum_ItemSingleEffect.DoubleEnergy))
        {
            value = TimeCounter.GetReleaseTime(PlayerManager.ins.iDoubleEnergyKey);
            return value;
        }
        else if (eBuff.Equals(Enum_ItemSingleEffect.EnterHuanJing))
        {
            return value;
        }
        else if (eBuff.Equals(Enum_ItemSingleEffect.PowerUp))
        {
            value = TimeCounter.GetReleaseTime(PlayerManager.ins.iPowerUpKey);
            return value;
        }
        else if (eBuff.Equals(Enum_ItemSingleEffect.WuDi))
        {
            value = TimeCounter.GetReleaseTime(PlayerManager.ins.iWuDiKey);
            return value;
        }


        return value;
    }

    #endregion

    #region 怒气，能量道具代码管理

    /// <summary>
    /// Refreshes the on-screen count for one item type. Health goes through the top-left anchor;
    /// other item ids are ignored.
    /// </summary>
    public void DrawDaoJuNum(Enum_ItemID id)
    {
        switch (id)
        {
            case Enum_ItemID.HPItem:
                if (GodBLL.ins.anchorLT != null)
                {
                    GodBLL.ins.anchorLT.DrawHeart_DaoJu();
                }
                break;
            case Enum_ItemID.EnergyItem:
                DrawLeft_num();
                break;
            case Enum_ItemID.Skill:
                DrawRB_num();
                break;
        }
    }

    #endregion

    #region 连击

    /// <summary>
    /// Counter for TempClick. Every nnMax-th call counts as a full combo.
    /// </summary>
    int nn = 0;

    int nnMax = 8;

    /// <summary>
    /// 测试方法
    /// </summary>
    public void TempClick()
    {
        // Calls 1 to 7 draw a normal combo, which is only visible from 4 on. Call 8 raises the
        // endless record iMaxCombat, draws the max effect and resets the counter to 0.
        nn++;

        if (nn == nnMax)
        {
            GodBLL.curEndlessData.iMaxCombat++;
            DrawCombat(nn, true);
            nn = 0;
        }
        else
        {
            DrawCombat(nn, false);
        }
    }

    public void HideLianJi()
    {
        // lianji is only set by Start in endless mode.
        lianji.HideMyself();
    }

    public void DrawCombat(int num, bool isMax)
    {
        // Counts of 0 or below do nothing. A max combo clears the timer delay and spawns the
        // doubling effect. Otherwise only counts of 4 or more restart the combo timer and show the
        // combo counter; 1 to 3 show nothing.
        if (num > 0)
        {
            if (isMax)
            {
                lianji_time.ClearDelay_1();
                //特效 加倍特效
                InitEffect_JiaBei(1);

            }
            else
            {
                if (num >= 4)
                {
                    lianji_time.SetBegin();
                    lianji_time.attrCountType = Times_CS.Enum_TimeCountType.LianJiTime;
                    lianji.transform.gameObject.SetActive(true);
                    lianji.InitLianJi(num, ani);
                }
            }
        }
    }

    /// <summary>
    /// 初始化 加倍龙珠
    /// type 可能是其他类型
    /// </summary>
    /// <param name="type"></param>
    private void InitEffect_JiaBei(int type)
    {
        // Type 1 loads a named effect, and type 2 clones objEffect_JiFen_time; any other type does
        // nothing. DrawCombat passes 1.
        if (type == 1)
        {
            EffectManager.LoadEffect("UI_jifenjiabei", obj_JiaBei_win.transform, Vector3.zero, Quaternion.identity, Vector3.one);
        }
        else if (type == 2)
        {
            GameObject objNew = Instantiate(objEffect_JiFen_time, Vector3.zero, Quaternion.identity) as GameObject;
            objNew.transform.parent = obj_JiaBei_win.transform;
            objNew.transform.localPosition = Vector3.zero;
            objNew.transform.localScale = Vector3.one;
            objNew.SetActive(true);
        }
    }
    #endregion

    #region BOSS 标记

    public void Draw_LuCheng()
    {
        // Endless mode only. The distance label switches to flashing colored text once it passes
        // GodBLL.HighMeter.
        if (ConstValue.isEndless)
        {
            if (label_LuCheng != null && PlayerManager.ins != null)
            {
                int iDis = PlayerManager.ins.attrSumStraightDis;
                if (iDis > GodBLL.HighMeter)
                {
                    label_LuCheng.text = ConstTools.SetLabelFlash(iDis, ConstValue.strColor_green, ConstValue.strColor_yellow);
                }
                else
                {
                    label_LuCheng.text = iDis.ToString();
                }
            }
            if (dradevan.Road.RoadManager.ins != null && PlayerManager.ins != null &&
                dradevan.Road.RoadManager.ins.nextRoadLength >= 0)
            {
                // Section progress is capped at 1 but not floored. For example, 300 of 1200 gives
                // 0.25 and a marker x of -45; 1500 of 1200 caps at 1, giving x = 90.
                fPos_biaoshi_fill = (float)PlayerManager.ins.attrSectionSumDis / (float)(dradevan.Road.RoadManager.ins.nextRoadLength);
                if (fPos_biaoshi_fill >= 1)
                {
                    fPos_biaoshi_fill = 1;
                }
                fPos_biaoshi = -90f + fPos_biaoshi_fill * 180f;
                DrawBiaoJi_Boss();
            }
        }
    }



    /// <summary>
    /// 在update中刷新 标识 的显示
    /// </summary>
    public void DrawBiaoJi_Boss()
    {
        // Applies the values computed by Draw_LuCheng: fill fraction to the bar and x position to
        // the marker.
        spriteFill.fillAmount = fPos_biaoshi_fill;
        objBiaoJi.transform.localPosition = new Vector3(fPos_biaoshi, 0, 0);
    }

    void InitFlash()
    {
        // Spawns the UI_lianji effect next to the combo counter, at (-80, 150) under objLianJi's
        // parent, and starts it with EffectAnim5.Init.
        GameObject objP = Resources.Load("Prefabs/Effect/UI_lianji") as GameObject;

        GameObject objNew = Instantiate(objP, Vector3.zero, Quaternion.identity) as GameObject;
        objNew.transform.parent = objLianJi.transform.parent;
        objNew.transform.localPosition = new Vector3(-80, 150, 0);
        objNew.transform.localScale = new Vector3(1, 1, 1);

        objNew.transform.GetComponent<EffectAnim5>().Init();
    }

    /// <summary>
    /// Main主程序，BOSS时间剩余100%
    /// </summary>
    /// <param name="iTimeRemain"></param>
    public void BossTimeRemain_delegate(int iTimeRemain, Enum_BossTimeSection eSection)
    {
        if (ConstValue.isEndless)
        {
            if (label_DaoJiShi != null)
            {
                // A remaining time of zero or below hides the countdown instead of showing 00:00.
                if (iTimeRemain <= 0)
                {
                    label_DaoJiShi.gameObject.SetActive(false);
                }
                else
                {
                    label_DaoJiShi.gameObject.SetActive(true);

                    // Splits seconds into zero-padded minutes and seconds; for example, 125 gives
                    // fen 2 and miao 5, shown as "02:05". The section picks the color wrap, and a
                    // section not listed leaves the text empty.
                    int fen = iTimeRemain / 60;
                    int miao = iTimeRemain - fen * 60;
                    string str_fen = string.Empty;
                    string str_miao = string.Empty;
                    str_fen = fen >= 10 ? string.Empty + fen : "0" + fen;
                    str_miao = miao >= 10 ? string.Empty + miao : "0" + miao;
                    string str = string.Empty;

                    switch (eSection)
                    {
                        case Enum_BossTimeSection.First:
                            str = "[11631b]" + str_fen + ":" + str_miao + "[-]";
                            break;
                        case Enum_BossTimeSection.Second:
                            str = "[ff6727]" + str_fen + ":" + str_miao + "[-]";
                            break;
                        case Enum_BossTimeSection.Third:
                            str = ConstValue.strColor_red + str_fen + ":" + str_miao + "[-]";
                            break;
                    }

                    //一会红色代表 接近死亡
                    //一会橘色 代表 快追上
                    //一会绿色 代表 BOSS和你的距离比较远
                    label_DaoJiShi.text = str;

                }
            }
        }

    }

    #endregion

    #region 不冲突道具的飘字提示
    public void ShowTiShi_PiaoZi(Enum_ItemID item)
    {
        // Pops up the item's name with " -1" in red next to its icon at the screen origin.
        PopupLabelBLL.ShowLabelAndIcon(Vector3.zero, ConstValue.GetNameItem(item) + " -1", Color.red, ConstValue.GetPngNameItem(item));
    }

    #endregion
}
