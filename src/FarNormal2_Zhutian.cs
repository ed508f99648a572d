/*
 * Boss skill that runs a sequence of steps read from an XML file in the StreamingAssets SkillData
 * folder: horizontal moves, timed waits and postures. CastSkill starts at the first step. Each
 * step ends through EndTheStep, which is reached from a wait's timeout, a move's arrival callback
 * on BasicBoss.ins, or AttackEnd. EndTheStep cleans up according to the step type and begins the
 * next step, until the last one ends the skill. InterruptSkill sets bFrozen, which makes
 * BeginTheStep and EndTheStep do nothing until the next CastSkill. Hit and interrupt events are
 * passed on to the current step's posture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.IO;
using dradevan.Item;
using dradevan.Data;
using dradevan.Tools;

public class FarNormal2_Zhutian : FarNormalSkill
{
    public string nameXML;
    public string strDescribe;
    Enum_BossHorizonState eCastCondition_HorizonState;
    /// <summary>
    /// Steps in execution order, filled by LoadPostures_; CastSkill reads index 0, so the list
    /// needs at least one entry before casting.
    /// </summary>
    [HideInInspector]
    public ArrayList skillSteps;
    /// <summary>
    /// Index of the running step; only CastSkill resets it and only EndTheStep advances it.
    /// </summary>
    int nCurStepIndex;
    /// <summary>
    /// Set by InterruptSkill so that late timeouts and arrival callbacks cannot move the sequence
    /// on; cleared only by CastSkill.
    /// </summary>
    bool bFrozen;

    public FarNormal2_Zhutian()
    {
    }

    #region Monobehaviour
    public void Awake()
    {
        // Created here so the list exists before the loader coroutine clears and fills it.
        skillSteps = new ArrayList();
    }

    public void Start()
    { 
    }
    #endregion

    #region load script
    /// <summary>
    /// Builds the path under the streaming assets folder and converts it with DataReader.GetWWWPath
    /// for WWW loading. The loader coroutine runs on GameMainBLL.ins rather than on this component.
    /// </summary>
    void LoadPostures(string name)
    {
        string folderPath = Path.Combine(Application.streamingAssetsPath, "SkillData");
        string path = Path.Combine(folderPath, name);
        path = DataReader.GetWWWPath(path);
        GameMainBLL.ins.StartCoroutine(LoadPostures_(path));
    }

    IEnumerator LoadPostures_(string path)
    {//必须延后一帧实例化类，因为在awake函数里无法获取引用对象的正确状态.
        // Waits for a frame on which no other loader has advanced the shared
        // BasicBoss.g_nFrameCount, then advances it. When two loaders read the same count, the
        // first to resume passes; the other sees a changed count and waits another frame.
        while (true)
        {
            int nCurCount = BasicBoss.g_nFrameCount;
            yield return 1;
            if (nCurCount == BasicBoss.g_nFrameCount)
            {
                BasicBoss.g_nFrameCount++;
                break;
            }
        }

        string xml = null;
        WWW www = new WWW(path);
        // Waits for the download to finish before its text is parsed.
        yield return www;
        xml = www.text;

        int i;
        XmlElement e;
        string strTmp;
        Enum_SkillStep step;
        
        try
        {
            // Any failure from here on, such as a missing attribute or a bad number, is caught and
            // logged; steps added before the failure stay in skillSteps.
            XmlDocument doc = ConstTools.GetXmlDocument(xml);
            XmlElement root = doc.SelectSingleNode("Root") as XmlElement;

            // Clearing first makes a reload replace the list instead of appending to it.
            skillSteps.Clear();
            for (i = 0; i < root.ChildNodes.Count; i++)
            {
                e = root.ChildNodes[i] as XmlElement;
                strTmp = e.GetAttribute("StepType");
                // StepType is stored as the enum's integer value, so the file must use the numbers
                // assigned in Enum_SkillStep.
                step = (Enum_SkillStep)int.Parse(strTmp);
                switch (step)
                {
                    case Enum_SkillStep.moveHori:
                        {
                            BS_HoriMoveStep theStep = new BS_HoriMoveStep();
                            theStep.stepType = step;
                            strTmp = e.GetAttribute("HorizonMove");
                            theStep.eBH_Aim = (Enum_BossHorizonState)int.Parse(strTmp);
                            strTmp = e.GetAttribute("HorizonSpeed");
                            // Invariant culture keeps '.' as the decimal separator whatever the
                            // device locale.
                            theStep.fHSpeed = float.Parse(strTmp, System.Globalization.CultureInfo.InvariantCulture);
                            skillSteps.Add(theStep);
                        }
                        break;
                    case Enum_SkillStep.wait:
                        {
                            BS_WaitStep theStep = new BS_WaitStep();
                            theStep.stepType = step;
                            strTmp = e.GetAttribute("DelayTime");
                            theStep.fWaitTime = float.Parse(strTmp, System.Globalization.CultureInfo.InvariantCulture);
                            // The wait step reports its end through this delegate, which moves the
                            // sequence on.
                            theStep.timeOut = EndTheStep;
                            skillSteps.Add(theStep);
                        }
                        break;
                    case Enum_SkillStep.posture:
                        {
                            BS_PostureStep theStep = new BS_PostureStep();
                            theStep.stepType = step;
                            theStep.strPostureName = e.GetAttribute("Posture");
                            // Several Common_Posture components can sit on the skill child, so
                            // they are told apart by the SubName attribute. Any other posture is
                            // found by its component type name and cast to BossPosture.
                            if (theStep.strPostureName == "Common_Posture")
                            {
                                string nameTmp = e.GetAttribute("SubName");
                                GetCommonPosture(ref theStep, nameTmp);
                            }
                            else
                            {
                                theStep.posture = (BossPosture)BasicBoss.ins.transform.Find("skill").GetComponent(theStep.strPostureName);
                            }
                            skillSteps.Add(theStep);
                        }
                        break;
                    case Enum_SkillStep.moveVert:
                        {

                        }
                        break;
                    default:
                        Debug.Log("XXSXX");
                        break;
                }
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.ToString());
        }
    }

    /// <summary>
    /// Linear search over the Common_Posture components on the boss's skill child for the first one
    /// with a matching subName. When none matches, the loop ends with i equal to the length, a
    /// message is logged and theStep.posture is left unchanged.
    /// </summary>
    public void GetCommonPosture(ref BS_PostureStep theStep, string name)
    {
        Common_Posture[] posArray = BasicBoss.ins.transform.Find("skill").GetComponents<Common_Posture>();
        int i;
        for (i = 0; i < posArray.Length; i++)
        {
            if (posArray[i].subName == name)
            {
                theStep.posture = posArray[i];
                break;
            }
        }
        if (i == posArray.Length)
        {
            Debug.Log("脚本里有无效的CommonPosture名字：" + name);
        }
    }

    /// <summary>
    /// Same search, but it also writes nAnimator into the matched component's nSkillAnimatorID; the
    /// component is shared, so every step pointing at it sees the new value.
    /// </summary>
    public void GetCommonPosture(ref BS_PostureStep theStep, string name, int nAnimator)
    {
        Common_Posture[] posArray = BasicBoss.ins.transform.Find("skill").GetComponents<Common_Posture>();
        int i;
        for (i = 0; i < posArray.Length; i++)
        {
            if (posArray[i].subName == name)
            {
                posArray[i].nSkillAnimatorID = nAnimator;
                theStep.posture = posArray[i];
                break;
            }
        }
        if (i == posArray.Length)
        {
            Debug.Log("脚本里有无效的CommonPosture名字：" + name);
        }
    }
    #endregion

    #region IUpdateItem
    public override void Update()
    { 
    }
    #endregion

    #region IBossSkill
    /// <summary>
    /// CanAttack returns true, so this goes straight to Attack.
    /// </summary>
    public void StartSkill()
    {
        if (CanAttack())
        {
            eSkillStep = Enum_BossSkillStep.attack;
            Attack();
        }
        else
        {
            eSkillStep = Enum_BossSkillStep.prepareWalk;
            PrepareWalk();
        }
    }

    public bool CanAttack()
    {
        //这里进行攻击条件判断，条件满足推出true，否则返回false。
        return true;
    }

    public void PrepareWalk()
    { 
    }

    public void prepareWalkEnd()
    {
        eSkillStep = Enum_BossSkillStep.attack;
        Attack(); 
    }

    public void Attack()
    {
        
    }

    /// <summary>
    /// Finishes the current step through EndTheStep, so it is also ignored while frozen.
    /// </summary>
    public override void AttackEnd()
    { 
        //一轮结束
        EndTheStep();
    }

    /// <summary>
    /// A step that reports it can be skipped is ended at once, which starts the next step; a run of
    /// skippable steps therefore recurses once per step through BeginTheStep and EndTheStep. Move
    /// steps hook EndTheStep onto the boss's arrival callback, so the boss reaching its target ends
    /// them.
    /// </summary>
    void BeginTheStep()
    {
        if (bFrozen)
        {
            return;
        }

        if (((BossSkillStep)skillSteps[nCurStepIndex]).CanSkipTheStep())
        {
            EndTheStep();
            return;
        }

        ((BossSkillStep)skillSteps[nCurStepIndex]).BeginTheStep();

        if (((BossSkillStep)skillSteps[nCurStepIndex]).stepType == Enum_SkillStep.moveHori)
        {
            BasicBoss.ins.OnHorizontalArrive = EndTheStep;
        }
        else if (((BossSkillStep)skillSteps[nCurStepIndex]).stepType == Enum_SkillStep.moveVert)
        {
            BasicBoss.ins.OnVerticalArrive = EndTheStep;
        }
    }

    /// <summary>
    /// Undoes what the current step set up, then either advances or ends the skill. With three
    /// steps, ending index 2 partly resets the AI and calls SkillEnding, while ending index 0 or 1
    /// begins the next step.
    /// </summary>
    public void EndTheStep()
    {
        if (bFrozen)
        {
            return;
        }

        switch (((BossSkillStep)skillSteps[nCurStepIndex]).stepType)
        {
            case Enum_SkillStep.moveHori:
                {
                    if (BasicBoss.ins.effectBossMove != null)
                    {
                        //起跑一蹦烟终止
                        BasicBoss.ins.EffectBossMove(false);
                    }
                    BasicBoss.ins.OnHorizontalArrive = null;
                    // The attack animator is started only when the boss is not already in attack1.
                    if (BasicBoss.ins.GetAnimatorState() != (int)Enum_BossAnimatorState.attack1)
                    {
                        BasicBoss.ins.ChangeAnimator_DoAttack(0);
                    }

                }
                break;
            case Enum_SkillStep.posture:
                BasicBoss.ins.ChangeAnimator(Enum_BossAnimatorState.idle);
                break;
            case Enum_SkillStep.moveVert:
                {
                    BasicBoss.ins.OnVerticalArrive = null;
                    if (BasicBoss.ins.GetAnimatorState() != (int)Enum_BossAnimatorState.attack1)
                    {
                        BasicBoss.ins.ChangeAnimator_DoAttack(0);
                    }
                }
                break;
            default:
                break;
        }

        if (nCurStepIndex == skillSteps.Count - 1)
        {
            BasicBoss.ins.myAI.IncompleteReset();
            //撤出
            eSkillStep = Enum_BossSkillStep.ending;
            SkillEnding();
        }
        else
        {
            nCurStepIndex++;
            BeginTheStep();
        }
    }

    public void SkillEnding()
    { 
    }

    public override bool IsInCoolDown()
    {  
        return false;
    }

    /// <summary>
    /// Restarts the sequence from the first step and clears any earlier interrupt.
    /// </summary>
    public override void CastSkill()
    {
        nCurStepIndex = 0;
        bFrozen = false;
        BeginTheStep();
    }

    /// <summary>
    /// Only a posture step takes a hit point; during moves and waits the call is ignored.
    /// </summary>
    public override void HurtPoint()
    {
        if (bFrozen)
        {
            return;
        }

        if (((BossSkillStep)skillSteps[nCurStepIndex]).stepType != Enum_SkillStep.posture)
        {
            return;
        }
        ((BS_PostureStep)skillSteps[nCurStepIndex]).posture.HurtPoint();
    }

    /// <summary>
    /// The freeze is set before the type check, so even when the step is not a posture, later
    /// timeouts and arrival callbacks cannot start further steps.
    /// </summary>
    public override void InterruptSkill()
    {
        //不能再触发别人的EndStep了
        bFrozen = true;

        if (((BossSkillStep)skillSteps[nCurStepIndex]).stepType != Enum_SkillStep.posture)
        {
            return;
        }
        ((BS_PostureStep)skillSteps[nCurStepIndex]).posture.InterruptSkill();
    }

    /// <summary>
    /// Only wait steps are paused here; nothing is done for posture steps.
    /// </summary>
    public override void PauseSkill()
    {
        switch (((BossSkillStep)skillSteps[nCurStepIndex]).stepType)
        {
            case Enum_SkillStep.moveHori:
            case Enum_SkillStep.moveVert:
                //转到巡逻树tick里找状态
                break;
            case Enum_SkillStep.posture:
                break;
            case Enum_SkillStep.wait:
                ((BS_WaitStep)skillSteps[nCurStepIndex]).Pause();
                break;
            default:
                break;
        }
    }

    public override void ResumeSkill()
    {
        switch (((BossSkillStep)skillSteps[nCurStepIndex]).stepType)
        {
            case Enum_SkillStep.moveHori:
            case Enum_SkillStep.moveVert:
                //转到巡逻树tick里找状态
                break;
            case Enum_SkillStep.posture:
                break;
            case Enum_SkillStep.wait:
                ((BS_WaitStep)skillSteps[nCurStepIndex]).Resume();
                break;
            default:
                break;
        }
    }
    #endregion
}
