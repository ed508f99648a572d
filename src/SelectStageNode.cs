/*
 * Drives one stage button on the stage-select map. SetStageName runs once, from the root that
 * creates the node. It picks the icon, background, boss arrow, lock overlay, stars and label from
 * the shared ConstValue tables, and stores the stage number, boss flag, unlock cost and background
 * name for later calls. StarFly_OneByOne uses TimeCounter to schedule a shine and then a fly for
 * each newly earned star; each fly ends in OnStarMoveOver, and the completion border appears once
 * the last fly starts. Presses and clicks read the stored state to open a stage, offer an unlock
 * by stars or by payment, or explain that the previous stage is required.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using PathologicalGames;
using dradevan.Tools;

public class SelectStageNode : MonoBehaviour
{
    public UILabel labelStageName;
    public UISprite spriteEnemyIcon;
    public UISprite spriteBackgroundIcon;
    private SelectStageRoot_new root;
    /// <summary>
    /// Three star slots indexed 0 to 2, matching the three columns of ConstValue.arrStageStar and
    /// ConstValue.arrNewStars; the fixed loops below read indices 0 to 2, so the array needs at
    /// least three entries.
    /// </summary>
    public GameObject[] listStar = new GameObject[3];
    public GameObject objStarsParent;
    public UISprite spriteLock;
    public GameObject objArrow;
    public GameObject objBossBorder;
    public GameObject objNormalBorder;

    /// <summary>
    /// One-based stage number, or -1 until SetStageName stores it; ResetBorder, OnClick and the
    /// unlock methods subtract one from it to index the ConstValue arrays.
    /// </summary>
    private int iStageIndexNode = -1;
    private bool bBossStage = false;
    /// <summary>
    /// Star total needed to unlock this stage; copied from the root only while the stage is locked,
    /// otherwise it stays 0.
    /// </summary>
    private int iUnlockStars = 0;
    /// <summary>
    /// Background sprite name without the pressed suffix; OnPress appends "_2", and OnClick and
    /// UnPress put this name back.
    /// </summary>
    private string strBackgroundName = null;

    void Start()
    {
    }

    public void SetStageName(int stage, SelectStageRoot_new root_)
    {
        // Stage numbers are one-based while the ConstValue arrays are zero-based, so stage 1 reads
        // index 0.
        int iStage = stage - 1;
        // Stays 0 when there is no enemy icon sprite, and 0 counts as a boss stage below because
        // only types 1 and 2 are normal.
        byte enemyType = 0;

        // Hides both borders first so the node starts without one; ResetBorder at the end turns
        // one back on when all three stars are earned.
        InitBorder();

        //___关卡的图标___
        if (spriteEnemyIcon != null)
        {
            if (iStage >= 0 && iStage < ConstValue.arrStageIconType.Length)
            {
                StringBuilder stb = new StringBuilder();
                // The sprite name is the prefix plus the icon type number, e.g. type 3 gives
                // "SelectStage_3".
                stb.Append("SelectStage_");
                stb.Append(ConstValue.arrStageIconType[iStage]);
                spriteEnemyIcon.spriteName = stb.ToString();

                enemyType = ConstValue.arrStageIconType[iStage];
            }
            else
            {
                // Outside the table the node falls back to icon type 1, which also marks it as a
                // normal stage.
                spriteEnemyIcon.spriteName = "SelectStage_1";

                enemyType = 1;
            }
            spriteEnemyIcon.MakePixelPerfect();

            //是否有至少通过一次的星星
            for (int i = 0; i < 3; ++i)
            {
                // Each slot shows whether that star has ever been earned on this stage.
                if (ConstValue.arrStageStar[iStage, i])
                {
                    listStar[i].SetActive(true);
                }
                else
                {
                    listStar[i].SetActive(false);
                }
            }
        }
        // Types 1 and 2 are normal stages; every other type is a boss stage, which changes the
        // background, arrow, lock size and label height.
        bool isBoss = true;
        if (enemyType == 1 || enemyType == 2)
        {
            isBoss = false;
        }
        bBossStage = isBoss;

        //___关卡的背景图___
        if (spriteBackgroundIcon != null)
        {
            string strBG = null;
            if (iStage >= 0 && iStage < ConstValue.arrBackgroundType.Length)
            {
                // Two-step lookup: the stage's background type selects the name in arrStrBG.
                strBG = ConstValue.arrStrBG[ConstValue.arrBackgroundType[iStage]];
            }
            else
            {
                strBG = ConstValue.arrStrBG[0];
            }

            if (isBoss)
            {
                // Boss stages use a separate background named with the "_boss" suffix.
                strBG += "_boss";
            }

            spriteBackgroundIcon.spriteName = strBG;
            spriteBackgroundIcon.MakePixelPerfect();
            strBackgroundName = strBG;
        }

        //___箭头的显示与否___
        if (objArrow != null)
        {
            objArrow.SetActive(isBoss);
        }

        //___是否加锁___
        bool isLocked = (ConstValue.arrStageState[iStage] == Enum_StageState.Lock);

        if (spriteLock != null)
        {
            if (isLocked)
            {
                // The cost is only stored for locked stages; OnClick and AutoUnlockStage compare
                // it with ConstValue.starGetAll.
                iUnlockStars = root_.arrUnlockStars[iStage];
                if (isBoss)
                {
                    // The lock overlay is taller on boss stages (246 by 180) than on normal ones
                    // (246 by 146).
                    spriteLock.SetDimensions(246, 180);
                }
                else
                {
                    spriteLock.SetDimensions(246, 146);
                }
            }

            spriteLock.gameObject.SetActive(isLocked);
        }

        //___星星与关卡名的显示___
        if (objStarsParent != null)
        {
            // Stars are hidden exactly while the lock is shown.
            objStarsParent.SetActive(!isLocked);
        }

        if (labelStageName != null && root_ != null)
        {
            StringBuilder stb = new StringBuilder();
            stb.Append("第.");
            stb.Append(stage);
            stb.Append("关.");

            labelStageName.text = stb.ToString();

            // The stage number and root are stored only here, when both the label and the root are
            // present; StarFly, the click handlers and the unlock methods rely on them.
            iStageIndexNode = stage;//对应的关卡号
            root = root_;

            if (isBoss)
            {
                Vector3 pos = labelStageName.transform.localPosition;
                // Boss nodes lift the label 30 units above its current position.
                pos.y += 30;
                labelStageName.transform.localPosition = pos;
            }

            // Shows the three-star border at once; for a node with new stars, StarFly_OneByOne
            // hides it again and shows it after the animation.
            ResetBorder();
        }
        else
        {
            Debug.Log("严重的错误！！.");
        }

        SelectStageTeach(stage);
    }

    /// <summary>
    /// On stage 1 and stage 3 the node's tutorial component is enabled and pointed at the root's
    /// camera, and stage 3 also sets the weapon-upgrade group at step 1; on every other stage the
    /// component is removed.
    /// </summary>
    private void SelectStageTeach(int stage)
    {
        if (stage == 1)
        {
            //教学第一关 镜头定位
            TeachInfo teach = GetComponent<TeachInfo>();
            if (teach != null)
            {
                teach.enabled = true;
                teach.cameraSelf = root.transform.GetComponentInChildren<Camera>();
            }
        }
        else if (stage == 3)
        {
            //教学镜头二 升级武器
            TeachInfo teach = GetComponent<TeachInfo>();
            if (teach != null)
            {
                teach.enabled = true;
                teach.cameraSelf = root.transform.GetComponentInChildren<Camera>();
                teach.group = Enum_TeachGroup.UpgradeWeapon_step2;
                teach.step = 1;
            }
        }
        else
        {
            TeachInfo teach = GetComponent<TeachInfo>();
            if (teach != null)
            {
                DestroyObject(teach);
            }
        }
    }

    /// <summary>
    /// Spawns a moving star from the root's pool at the on-screen spot of the given slot and tweens
    /// it to the root's star target; indices outside the slot array do nothing.
    /// </summary>
    public void StarFly(int index)
    {
        if (index < 0 || index >= listStar.Length)
        {
            return;
        }

        Transform trans = ObjectManager.LoadPrefab(root.poolName, "Effect_StageStarMove", root.transStarMoveParent);
        if (trans != null)
        {
            //计算移动的起点
            Vector3 pos3D = listStar[index].transform.position;
            // The slot is seen by the 3D camera while the moving star sits under the UI camera, so
            // the position goes world to screen with camera3D and back to world with cameraUI; z
            // is then zeroed in world and again in local space to keep it on the UI plane.
            Vector3 pos2D = root.camera3D.WorldToScreenPoint(pos3D);
            Vector3 posUI = root.cameraUI.ScreenToWorldPoint(pos2D);
            posUI.z = 0;
            trans.position = posUI;

            Vector3 posLocal = trans.localPosition;
            posLocal.z = 0;
            trans.localPosition = posLocal;
            trans.localScale = Vector3.one;

            //位置插值移动
            iTweenTools tween = trans.GetComponent<iTweenTools>();
            if (tween != null)
            {
                tween.v3Move = root.transStarTarget.position;
                tween.isLocal = false;
                // OnStarMoveOver runs when the tween ends and receives the moving star's
                // transform.
                tween.OnMoveOver = OnStarMoveOver;
                tween.Run();
            }
        }
    }

    /// <summary>
    /// Adapter for TimeCounter, which passes its argument as a list; the first element is the star
    /// index boxed as an int.
    /// </summary>
    public void StarFly(List<object> something)
    {
        StarFly((int)something[0]);
    }

    /// <summary>
    /// Places a burst effect where the star arrived, returns the star to the pool, then plays the
    /// star sound.
    /// </summary>
    private void OnStarMoveOver(Transform trans)
    {
        //创建一个特效
        Transform trans_parent = trans.parent;
        Transform transEff = ObjectManager.LoadPrefab(root.poolName, "Effect_StageStarBomb", trans_parent);
        if (transEff != null)
        {
            transEff.localPosition = trans.localPosition;
            transEff.localScale = Vector3.one;
        }

        //销毁落下的星星
        ObjectManager.Destroy(root.poolName, trans);

        SoundManager.PlayerSoundEffect(Enum_SoundEffect.UI_StarFly);
    }

    /// <summary>
    /// Timer callback whose list holds the star transform; it shows the star again after
    /// StarFly_OneByOne hid it and puts a burst on it with z set to 0.
    /// </summary>
    private void OnStarShinning(List<object> something)//单个星星从淡到亮的计时调用
    {
        Transform transObjStar = (Transform)something[0];
        transObjStar.gameObject.SetActive(true);
        Transform transEff = ObjectManager.LoadPrefab(root.poolName, "Effect_StageStarBomb", transObjStar.parent);
        if (transEff != null)
        {
            transEff.localPosition = transObjStar.localPosition;
            transEff.localScale = Vector3.one;

            Vector3 pos = transEff.localPosition;
            pos.z = 0;
            transEff.localPosition = pos;
        }
    }

    /// <summary>
    /// Schedules a shine and a fly for each star flagged in ConstValue.arrNewStars and clears the
    /// flag, so each new star animates only once; returns when the last fly ends. Example with
    /// blow-out 0.3, fly 0.4 and new stars 0 and 2: shine at 0.1, fly at 0.4, shine at 0.8, fly at
    /// 1.1, result 1.5.
    /// </summary>
    public float StarFly_OneByOne(float fTimeBlowOut, float fTimeFly)
    {
        float fDelay = 0.1f;

        bool hasShowAFly = false;

        InitBorder();

        for (int i = 0; i < 3; ++i)
        {
            if (ConstValue.arrNewStars[i])
            {
                hasShowAFly = true;

                //星星泡泡从小到大吹出来
                List<object> listShinning = new List<object>();
                listShinning.Add(listStar[i].transform);
                TimeCounter.AddTimeData(fDelay, OnStarShinning, listShinning);
                fDelay += fTimeBlowOut;
                // The star stays hidden until its shine callback fires.
                listStar[i].SetActive(false);

                //灯泡星星飞向蓝色星星
                List<object> list = new List<object>();
                list.Add(i);
                TimeCounter.AddTimeData(fDelay, StarFly, list);
                fDelay += fTimeFly;

                ConstValue.arrNewStars[i] = false;
            }
        }

        // The border appears when the last fly starts, at fDelay minus fTimeFly, which is 1.1 in
        // the example above; with no new stars it is shown immediately.
        if (hasShowAFly && fDelay > fTimeFly)
        {
            TimeCounter.AddTimeData(fDelay - fTimeFly, ResetBorder);
        }
        else
        {
            ResetBorder();
        }

        // CreateStageNode uses this end time to extend the stage mover's delay.
        return fDelay;
    }

    /// <summary>
    /// Overload matching the TimeCounter callback signature; the list is ignored.
    /// </summary>
    private void ResetBorder(List<object> nothing)
    {
        ResetBorder();
    }

    /// <summary>
    /// Shows the boss or the normal border only when all three stars are earned; it never hides a
    /// border, so InitBorder has to run first to clear an earlier state.
    /// </summary>
    private void ResetBorder()
    {
        int iStage = iStageIndexNode - 1;
        bool get3Star = true;
        for (int i = 0; i < 3; ++i)
        {
            if (!ConstValue.arrStageStar[iStage, i])
            {
                get3Star = false;
            }
        }

        if (!get3Star)
        {
            return;
        }

        if (bBossStage)
        {
            objBossBorder.SetActive(true);
        }
        else
        {
            objNormalBorder.SetActive(true);
        }
    }

    private void InitBorder()
    {
        objBossBorder.SetActive(false);
        objNormalBorder.SetActive(false);
    }

    #region 按钮的触发函数

    /// <summary>
    /// Restores the normal background and clears the root's pressed node, then takes one of three
    /// paths. Stages past the highest reached stage show an OK box and return early. Locked stages
    /// offer an unlock by stars or by payment, and open stages start through the root; on these
    /// paths the tutorial then advances.
    /// </summary>
    private void OnClick()//单击后选关
    {
        spriteBackgroundIcon.spriteName = strBackgroundName;
        root.iPressNode = -1;

        if (iStageIndexNode > ConstValue.iStageIndexMax)
        {
            // The box is stored as the current pop-up window on the StageInput of SelectStage_02.
            root.SelectStage_02.GetComponent<StageInput>().popWindow = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, "解锁本关卡需完成上一关卡");
            return;
        }
        else
        {
            if (ConstValue.arrStageState[iStageIndexNode - 1] == Enum_StageState.Lock)
            {
                // Example: with 12 stars owned and a cost of 10, the player is asked to unlock now
                // through UnlockStage; with a cost of 15 the payment offer is shown instead.
                if (ConstValue.starGetAll >= iUnlockStars)
                {
                    root.SelectStage_02.GetComponent<StageInput>().popWindow = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo,
                        "你拥有的星数足够解锁本关卡，是否现在解锁？",
                        null,
                        UnlockStage);

                    MessageBox.SetMessageBox(root.SelectStage_02.GetComponent<StageInput>().popWindow,
                        MessageBox.Enum_ButtonFlash.ButtonRight, "选关", "解锁",
                        "zjm-an-z1", "zjm-an-z2",
                        "slsb-an-z1", "slsb-an-z2");
                }
                else
                {
                    string strMessageBox = "解锁本关卡需要关卡星级X颗，是否前去获得？";
                    // Splits the text at its single X and puts the star cost in its place, e.g. a
                    // cost of 15 replaces X with 15.
                    string[] strColorNum = strMessageBox.Split('X');
                    strMessageBox = strColorNum[0] + iUnlockStars.ToString() + strColorNum[1];

                    root.SelectStage_02.GetComponent<StageInput>().popWindow = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo,
                        strMessageBox,
                        null,
                        PayForUnlock_);

                    MessageBox.SetMessageBox(root.SelectStage_02.GetComponent<StageInput>().popWindow,
                        MessageBox.Enum_ButtonFlash.ButtonRight, "选关", "购买",
                        "zjm-an-z1", "zjm-an-z2",
                        "slsb-an-z1", "slsb-an-z2");
                }
            }
            else
            {
                root.ClickStage(iStageIndexNode);
            }
        }

        if (TeachBLL.ins != null)
        {
            TeachBLL.ins.NextStep();
        }
    }

    /// <summary>
    /// A press shows the pressed background, records this node on the root so UnPressNode can find
    /// it by name, and plays the click sound; release is handled by OnClick or UnPress.
    /// </summary>
    private void OnPress(bool bPress)
    {
        if (bPress)
        {
            spriteBackgroundIcon.spriteName = strBackgroundName + "_2";
            root.iPressNode = iStageIndexNode;
            SoundManager.PlayerSoundEffect(Enum_SoundEffect.UI_ButtonClick);
        }
    }

    public void UnPress()
    {
        spriteBackgroundIcon.spriteName = strBackgroundName;
        root.iPressNode = -1;
    }
    #endregion

    #region 解锁关卡

    private void UnlockStage(List<object> nothing)
    {
        UnlockStage();
    }

    /// <summary>
    /// Marks the stage open in the shared state array and saves all stage states, then starts the
    /// lock's sprite animation if it has one; the lock object is not hidden here.
    /// </summary>
    private void UnlockStage()
    {
        ConstValue.arrStageState[iStageIndexNode - 1] = Enum_StageState.Open;
        GodBLL.ins.SaveStageState();

        if (spriteLock != null)
        {
            UISpriteAnimation spriteAnim = spriteLock.GetComponent<UISpriteAnimation>();
            if (spriteAnim != null)
            {
                spriteAnim.pixelPerfect = false;
                spriteAnim.enabled = true;
            }
        }
    }

    /// <summary>
    /// Sets the static payment callback before paying, so the result comes back to
    /// PayForUnlockStage.
    /// </summary>
    private void PayForUnlock_(List<object> nothing)
    {
        PayALL.OnCallBack = PayForUnlockStage;
        PayALL.Pay(SomeCode.Enum_PayCodeType.解锁关卡);
    }

    /// <summary>
    /// Only a successful payment unlocks the stage and records the purchase; other results leave
    /// the stage locked.
    /// </summary>
    private void PayForUnlockStage(List<object> nothing, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            UnlockStage();
            CountTools.UM_Pay(AndroidManager.Enum_PayID.解锁关卡, 2, 1, 0);
        }
    }

    /// <summary>
    /// Unlocks without a prompt when the stage is still locked and the star total covers its cost;
    /// the root calls this for the highest reached stage or for the node it held back.
    /// </summary>
    public void AutoUnlockStage()
    {
        if (ConstValue.arrStageState[iStageIndexNode - 1] == Enum_StageState.Lock
            && ConstValue.starGetAll >= iUnlockStars)
        {
            UnlockStage();
        }
    }
    #endregion
}
