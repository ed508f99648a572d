/*
 * Runs a step-by-step tutorial over the scene's TeachInfo markers. The static ShowTeach starts a
 * group, reusing the live instance or spawning the TeachRoot prefab, and each step is found by
 * matching group and step number among all TeachInfo objects in the scene. Button steps darken the
 * screen, lift the target onto this overlay's own camera and point a hand at it; message steps
 * wait for the OK button, which calls NextStep. NextStep puts lifted buttons back, advances the
 * step and shows the next one, and once no marker matches, the root destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class TeachBLL : MonoBehaviour
{
    /// <summary>
    /// Set in Start or by Teach_PreShow and cleared in OnDestroy; the static helpers reach the
    /// running tutorial through it.
    /// </summary>
    public static TeachBLL ins = null;

    public Transform transHand;
    public UISprite spriteBlack;
    public UISprite spriteBlack_3D;
    public GameObject obj_3D;
    TweenAlpha tweenAlpha;
    public Camera cameraSelf;
    public Camera cameraSelf_3D;
    public Transform transNewParent;
    Enum_TeachGroup enumGroup;
    int iCurrentStep;
    TweenAlpha tweenAlpha_3D;

    /// <summary>
    /// Original parent and world position of each object lifted onto the overlay, so SetbackButtons
    /// can restore them.
    /// </summary>
    List<ButtonInfo> listButtons = new List<ButtonInfo>();

    void Awake()
    {
        tweenAlpha = spriteBlack.GetComponent<TweenAlpha>();
        tweenAlpha_3D = spriteBlack_3D.GetComponent<TweenAlpha>();
        // The 3D overlay starts at alpha 1/255, nearly transparent rather than zero.
        float alpha = 1 / 255.0f;
        Color color = spriteBlack_3D.color;
        color.a = alpha;
        spriteBlack_3D.color = color;
    }

    // Use this for initialization
    void Start()
    {
        ins = this;
        dradevan.Tools.ConstValue.isUITeachModel = true;
    }

    void OnDestroy()
    {
        ins = null;
        dradevan.Tools.ConstValue.isUITeachModel = false;
    }

    public static void ShowTeach(Enum_TeachGroup group)
    {
        Transform trans = null;
        if (ins != null)
        {
            trans = ins.transform;
        }
        else
        {
            trans = dradevan.Tools.ConstTools.NewPrefab(Enum_PrefabName.TeachRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        }
        if (trans != null)
        {
            TeachBLL bll = trans.GetComponent<TeachBLL>();
            if (bll != null)
            {
                // Every group starts at step 0. When a step starts, the hand and dark overlay are
                // hidden at once; Button steps show the hand again after their one-second delay.
                bool startMove = bll.ShowTeach(group, 0);
                if (startMove)
                {
                    bll.ShowHideHand(false);
                    bll.ShowHideBlack(false);
                }
            }
        }
    }

    public static void Teach_PreShow()
    {
        // Sets ins right away rather than waiting for Start, so a ShowTeach on a later frame
        // reuses this root; its overlay starts at alpha 1/255.
        Transform trans = dradevan.Tools.ConstTools.NewPrefab(Enum_PrefabName.TeachRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        if (trans != null)
        {
            TeachBLL bll = trans.GetComponent<TeachBLL>();
            ins = bll;
            bll.spriteBlack.alpha = 1 / 255f;
        }
    }

    TeachInfo.TeachType enumTeachType;
    int iGiveMoneyNum;

    public bool ShowTeach(Enum_TeachGroup group, int step)
    {
        enumGroup = group;
        iCurrentStep = step;
        // All TeachInfo objects in the scene are searched and the first matching both group and
        // step is used; markers sharing a group and step yield only one step.
        TeachInfo[] infos = FindObjectsOfType<TeachInfo>();
        if (infos != null && infos.Length > 0)
        {
            List<TeachInfo> tempList = new List<TeachInfo>();
            tempList.AddRange(infos);
            TeachInfo target = tempList.FirstOrDefault<TeachInfo>(node => node.group == group && node.step == step);
            if (target != null)
            {
                enumTeachType = target.type;
                switch (target.type)
                {
                    case TeachInfo.TeachType.GiveMoney:
                        iGiveMoneyNum = target.iGiveMoneyNum;
                        // The text must split on '|' into exactly two parts or false is returned
                        // and nothing is shown. For example Reward|Gold x with iGiveMoneyNum 100
                        // becomes Reward, a line break, then Gold x100.
                        string[] infosSplit = target.strGiveMoneyInfo.Split('|');
                        if (infosSplit.Length != 2)
                            return false;

                        StringBuilder sb = new StringBuilder();
                        sb.Append(infosSplit[0]);
                        sb.Append("\n");
                        sb.Append(infosSplit[1]);
                        sb.Append(target.iGiveMoneyNum);

                        MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, sb.ToString(), NextStep, null);
                        break;
                    case TeachInfo.TeachType.Button:
                        StartTween();
                        StartCoroutine(MoveButton(target));
                        break;
                    case TeachInfo.TeachType.Dialog:
                        MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonOK, target.strGiveMoneyInfo, NextStep, null);
                        break;
                    case TeachInfo.TeachType.Button_3D:
                        // 3D steps use the separate 3D camera and overlay, so the 2D black sprite
                        // is hidden until NextStep reactivates it.
                        ShowHide3DCamera(true);
                        spriteBlack.gameObject.SetActive(false);
                        StartTween_3D();
                        StartCoroutine(MoveButton_3D(target));
                        break;
                }
                return true;
            }
            else
            {
                // No marker for this step ends the group: lifted objects go back and the root is
                // destroyed at once. With no TeachInfo in the scene at all, false is returned and
                // the root stays.
                SetbackButtons();
                DestroyImmediate(this.gameObject);
            }
        }
        return false;
    }
    IEnumerator MoveButton(TeachInfo target)
    {
        yield return new WaitForSeconds(1f);
        ButtonInfo info = new ButtonInfo();
        info.objButton = target.gameObject;
        info.position = target.transform.position;
        info.transParent = target.transform.parent;
        listButtons.Add(info);

        // Projecting through the marker's camera to the screen and back through the overlay camera
        // keeps the button at the same screen spot while drawing it above the dark overlay.
        Vector3 screenPos = target.cameraSelf.WorldToScreenPoint(target.transform.position);
        Vector3 newWorldPos = cameraSelf.ScreenToWorldPoint(screenPos);

        target.transform.parent = transNewParent;
        target.transform.position = newWorldPos;
        // Toggling active makes Unity run OnDisable and OnEnable on the button's components after
        // the reparenting.
        target.gameObject.SetActive(false);
        target.gameObject.SetActive(true);

        Vector3 offset = new Vector3();
        Vector3 rotate = new Vector3();

        switch (target.handType)
        {
            // Base puts the hand 88 right and 16 down, tilted 40 degrees about Z; PlayerSet takes
            // offset and rotation from the marker.
            case TeachInfo.HandOffsetType.Base:
                offset.Set(88, -16, 0);
                rotate.Set(0, 0, 40);
                break;
            case TeachInfo.HandOffsetType.PlayerSet:
                offset = target.v3HandOffset;
                rotate.x = target.v3HandRotate.x;
                rotate.y = target.v3HandRotate.y;
                rotate.z = target.v3HandRotate.z;
                break;
        }

        ShowHideHand(true);
        // The offset is added to the button's local position under transNewParent, e.g. a button
        // at (100, 50, 0) with the Base offset puts the hand at (188, 34, 0).
        offset += target.transform.localPosition;
        transHand.transform.localPosition = offset;
        transHand.transform.eulerAngles = rotate;
    }
    IEnumerator MoveButton_3D(TeachInfo target)
    {
        yield return new WaitForSeconds(1f);
        ButtonInfo info = new ButtonInfo();
        info.objButton = target.gameObject;
        info.position = target.transform.position;
        info.transParent = target.transform.parent;
        listButtons.Add(info);

        // Copying field of view and viewport rect gives the 3D overlay camera the marker camera's
        // projection, so the conversion below lands the object where it appeared on screen.
        cameraSelf_3D.fieldOfView = target.cameraSelf.fieldOfView;
        cameraSelf_3D.rect = target.cameraSelf.rect;

        Vector3 oldWorldPos = target.transform.position;
        Vector3 screenPos = target.cameraSelf.WorldToScreenPoint(target.transform.position);
        Vector3 newWorldPos = cameraSelf_3D.ScreenToWorldPoint(screenPos);

        target.transform.parent = transNewParent;
        target.transform.position = newWorldPos;
        target.gameObject.SetActive(false);
        target.gameObject.SetActive(true);

        Vector3 offset = new Vector3();
        Vector3 rotate = new Vector3();

        switch (target.handType)
        {
            case TeachInfo.HandOffsetType.Base:
                offset.Set(88, -16, 0);
                rotate.Set(0, 0, 40);
                break;
            case TeachInfo.HandOffsetType.PlayerSet:
                offset = target.v3HandOffset;
                rotate.x = target.v3HandRotate.x;
                rotate.y = target.v3HandRotate.y;
                rotate.z = target.v3HandRotate.z;
                break;
        }

        ShowHideHand(true);
        // Unlike the 2D step, the offset is used as is, not added to the object's position.
        transHand.transform.localPosition = offset;
        transHand.transform.eulerAngles = rotate;
    }

    void SetbackButtons()
    {
        GameObject obj = null;
        // Walks backward so RemoveAt never shifts an entry not yet visited; the list is empty
        // afterwards.
        for (int i = listButtons.Count - 1; i >= 0; i--)
        {
            obj = listButtons[i].objButton;
            if (listButtons[i].transParent != null)
            {
                obj.transform.parent = listButtons[i].transParent;
                obj.transform.position = listButtons[i].position;
                // The active toggle keeps whatever active state the object already had.
                bool temp = obj.activeSelf;
                obj.SetActive(false);
                obj.SetActive(temp);
            }
            else
            {
                // An object recorded with no parent is destroyed instead of restored.
                Destroy(obj);
            }
            listButtons.RemoveAt(i);
        }
    }

    void ShowHideHand(bool show)
    {
        transHand.gameObject.SetActive(show);
    }

    void ResetTween()
    {
        if (tweenAlpha != null)
        {
            // The tween is disabled, restarted with Begin and then given a 0.1 to 0.7 alpha range;
            // StartTween enables it again.
            tweenAlpha.enabled = false;
            TweenAlpha.Begin(tweenAlpha.gameObject, 0.5f, 0f);
            tweenAlpha.from = 0.1f;
            tweenAlpha.to = 0.7f;
        }
    }

    void StartTween()
    {
        ResetTween();
        tweenAlpha.enabled = true;
    }

    void StartTween_3D()
    {
        if (tweenAlpha_3D != null)
        {
            TweenAlpha.Begin(tweenAlpha_3D.gameObject, 0.5f, 0f);
            tweenAlpha_3D.from = 0.1f;
            tweenAlpha_3D.to = 0.7f;
        }
    }

    void ShowHideBlack(bool show)
    {
        // Shown is 200/255, about 0.78; hidden is 1/255, nearly transparent but not zero.
        float alpha = show ? 200 / 255f : 1 / 255f;
        Color color = spriteBlack.color;
        color.a = alpha;
        spriteBlack.color = color;
    }

    void ShowHide3DCamera(bool show)
    {
        if (show)
        {
            obj_3D.SetActive(true);
        }
        else
        {
            obj_3D.SetActive(false);
        }
    }

    public void NextStep()
    {
        switch (enumTeachType)
        {
            // Coins for a GiveMoney step are added only once the player confirms the message.
            case TeachInfo.TeachType.GiveMoney:
                //给玩家钱
                GodBLL.publicData.JinBi_Add(iGiveMoneyNum);
                break;
        }
        iCurrentStep++;
        SetbackButtons();
        // Restores the 2D overlay sprite that a Button_3D step hid.
        if (!spriteBlack.gameObject.activeSelf)
        {
            spriteBlack.gameObject.SetActive(true);
        }
        ShowHideHand(false);
        ShowHideBlack(false);
        ShowHide3DCamera(false);
        // If no marker has the new step number, this call destroys the root.
        ShowTeach(enumGroup, iCurrentStep);
    }

    public static IEnumerator NextStep_NextUpdate()
    {
        // Yielding a non-null value waits one frame; nothing happens if the tutorial has ended by
        // then. Must be run with StartCoroutine.
        yield return 1;
        if (ins != null)
        {
            ins.NextStep();
        }
    }

    public static IEnumerator NextStep_ShowTeach(Enum_TeachGroup group)
    {
        // Waits one frame between creating the root and starting the group, which then reuses that
        // root through ins.
        TeachBLL.Teach_PreShow();
        yield return 1;
        TeachBLL.ShowTeach(group);
    }
}
