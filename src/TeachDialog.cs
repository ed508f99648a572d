/*
 * Shows one in-game tutorial message, chosen by type, and freezes play until the player dismisses
 * it. SetDialog fills the label and hint, shows one dialog panel, sets the time scale to 0 and
 * marks the game as UI-paused with the UI hidden. Each type closes through its own entry point: a
 * screen tap for ordinary messages, the skill button for UseSkill, and the revive handler for
 * Revive. Closing resumes counters, sets the time scale back to 1, returns the dialog to the Teach
 * pool and sets the game running.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeachDialog : MonoBehaviour
{
    public GameObject objOtherBorder;
    public GameObject objReviveBorder;
    private Enum_TeachDialogType type;
    public UILabel labelText;
    public UILabel labelControlInfo;
    public GameObject objUseSkill;
    public GameObject objUserInputDialog;
    public GameObject objArrowWarning;
    //记录所有的对话框
    List<GameObject> list = new List<GameObject>();
    /// <summary>
    /// Panels ShowDialogType switches between; the revive border is not among them and is handled
    /// by ShowBackBorder.
    /// </summary>
    bool isInit;

    void Start()
    {
        Init();
    }

    /// <summary>
    /// Runs its body once and is also called from ShowDialogType, so SetDialog works even before
    /// Start has run.
    /// </summary>
    void Init()
    {
        if (!isInit)
        {
            isInit = true;
            list.Add(objArrowWarning);
            list.Add(objUserInputDialog);
        }
    }
    public void SetDialog(Enum_TeachDialogType type)
    {
        // Every dialog starts with the ordinary border and the hint label; Revive switches these
        // afterwards.
        ShowBackBorder(false, true);
        ShowHideInfo(true);
        this.type = type;
        GodBLL.gameState = Enum_GameState.Game_UI_Pause;
        dradevan.Tools.ConstValue.isHideUI = true;
        switch (type)
        {
            case Enum_TeachDialogType.EatEnergy:
                // Labels use NGUI color tags: [FF0000] starts red text and [-] ends the color.
                SetLabel("晶块会转换为[FF0000]能量值[-]，飞入能量槽，当能量槽[FF0000]满值[-]时，你就能[FF0000]武装[-]自己.", 0, 0);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");
                break;
            case Enum_TeachDialogType.UseSkill:
                SetLabel("技能已被激活，使用技能可摧毁前方任何障碍.", 0, 0);
                ShowDialogType(objUserInputDialog);
                ShowHideSkillObject(true);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击右下角技能按钮");
                break;
            case Enum_TeachDialogType.Archer:
                // Archer is the only message with 5 extra line spacing.
                SetLabel("弓兵的[ff0000]箭支[-]虽然强大，" + "        " + "但却可以通过\n[00ff00]跳跃[-]或[00ff00]下滑[-]进行闪避。", 0, 5);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");
                break;
            case Enum_TeachDialogType.AllowInput:
                SetLabel("操作已解锁，战斗吧，斗士！", 0, 0);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");
                break;
            case Enum_TeachDialogType.Boss:
                SetLabel("注意躲避Boss的技能攻击，[FF0000]释放技能[-]才可以给Boss造成[FF0000]伤害[-].", 0, 0);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");
                break;
            case Enum_TeachDialogType.Revive:
                // Revive shows its own border, hides both listed panels since neither equals it,
                // and hides the hint label.
                ShowBackBorder(true, false);
                ShowDialogType(objReviveBorder);
                GameRootBLL.SetTimeScale(0f);
                ShowHideInfo(false);
                break;
            case Enum_TeachDialogType.KillEnemy:
                SetLabel("[00ff00]变身状态[-]下[ff0000]接近[-]即可击杀小怪，击杀小怪可以获得[ffff00]金币[-]或[00ff00]道具[-].", 0, 0);
                ShowDialogType(objUserInputDialog);
                GameRootBLL.SetTimeScale(0f);
                SetControlInfo("点击屏幕继续");
                break;
            default:
                // An unlisted type undoes the pause flags and leaves the time scale unchanged.
                GodBLL.gameState = Enum_GameState.Game_Running;
                dradevan.Tools.ConstValue.isHideUI = false;
                break;
        }
    }

    void ShowBackBorder(bool showRevive, bool showOther)
    {
        if (objReviveBorder != null)
        {
            objReviveBorder.SetActive(showRevive);
        }
        if (objOtherBorder != null)
        {
            objOtherBorder.SetActive(showOther);
        }
    }

    void ShowHideInfo(bool show)
    {
        if (labelControlInfo != null)
        {
            labelControlInfo.gameObject.SetActive(show);
        }
    }

    void SetControlInfo(string text)
    {
        if (labelControlInfo != null)
        {
            labelControlInfo.text = text;
        }
    }

    void ShowDialogType(GameObject showObj)
    {
        Init();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                // Only the panel equal to showObj stays active; null entries are skipped.
                list[i].SetActive(list[i].Equals(showObj));
            }
        }
    }

    void SetLabel(string text, int spacingX, int spacingY)
    {
        if (labelText != null)
        {
            labelText.text = text;
            labelText.spacingX = spacingX;
            labelText.spacingY = spacingY;
        }
    }

    void ShowHideSkillObject(bool show)
    {
        if (objUseSkill != null)
        {
            objUseSkill.SetActive(show);
        }
    }

    void DestroySelf()
    {
        // Undoes what SetDialog set, then returns this object to the Teach pool with no delay.
        TimeCounter.ResumeSomeCounter();
        GameRootBLL.SetTimeScale(1f);
        ObjectManager.Destroy(Enum_PoolName.Teach.ToString(), transform, 0f);
        GodBLL.gameState = Enum_GameState.Game_Running;
        dradevan.Tools.ConstValue.isHideUI = false;
    }

    /// <summary>
    /// 点击屏幕继续游戏
    /// </summary>
    public void ContinueRun()
    {
        // UseSkill and Revive ignore screen taps; they close only through UseSkill and
        // ContinueRun_Revive.
        switch (type)
        {
            case Enum_TeachDialogType.UseSkill:
            case Enum_TeachDialogType.Revive:
                break;
            default:
                DestroySelf();
                break;
        }
    }
    /// <summary>
    /// 使用技能
    /// </summary>
    public void UseSkill()
    {
        if (PlayerManager.ins != null)
        {
            // Fires the player's skill, when a player exists, before closing the dialog.
            PlayerManager.ins.UseSkill(false);
        }
        ShowHideSkillObject(false);
        DestroySelf();
    }
    /// <summary>
    /// 主要是为了区分是hero复活还是骑士的复活
    /// </summary>
    public void ContinueRun_Revive()
    {
        // Closes only a Revive dialog; other types stay open.
        if (type == Enum_TeachDialogType.Revive)
        {
            DestroySelf();
        }
    }
}
