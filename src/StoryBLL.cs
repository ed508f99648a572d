/*
 * Plays one story scene: it reads a story index from PlayerPrefs and shows that row's text in a
 * typewriter effect that steps through the characters on a timer. If the row names a character, it
 * also sets up a 3D hero or boss model. Awake uses up the stored index and Start picks the
 * character and starts the ShowWord coroutine chain. ShowWord keeps calling itself until the text
 * is complete, then ShowOver shows the quit button. Quit sends the player either to the menu with
 * an unlock tutorial or to stage selection, then destroys the scene. The static IsShowStory lets
 * callers decide whether a story is waiting.
 */
using UnityEngine;
using System.Collections;

public class StoryBLL : MonoBehaviour
{
    public GameObject objLabelInfo;
    public GameObject objButtonQuit;

    public UILabel labelText;
    /// <summary>
    /// Seconds between reveal steps; each step shows at least one more character.
    /// </summary>
    public float fTimePerWord = 0.5f;
    string strWord = string.Empty;

    private bool isShowOver = false;
    /// <summary>
    /// Count of characters currently shown; used as the Substring length, so it may run past the
    /// end and is capped there.
    /// </summary>
    private int iShowWordNum = 0;

    /// <summary>
    /// Loop flag for CountColorWord's skip loops only; it is false outside them.
    /// </summary>
    private bool isWordLock = false;
    char[] arrChars;

    public GameObject obj3D_parent;

    private int iStoryIndex = 0;

    public Transform transTextOffset;
    public Transform transButtonOffset;
    public Transform transBossTextOffset;
    public Transform transBossButtonOffset;
    public UILabel labelButtonText;

    public UISprite spriteHeroName;

    private bool isGoToSelectHero = false;

    #region 动画
    public float fAnimatorCircle = 1f;
    #endregion

    // Use this for initialization
    void Awake()
    {
        objButtonQuit.SetActive(false);
        objLabelInfo.SetActive(true);

        isShowOver = false;
        iShowWordNum = 0;

        // The stored index picks the row of Text.arrStory: column 0 is the story text and column 1
        // is an optional character id.
        string strStoryKey = Enum_PlayerPrefsKey.KeyStoryIndex.ToString();
        iStoryIndex = PlayerPrefs.GetInt(strStoryKey);

        strWord = Text.arrStory[iStoryIndex, 0];

        // The key is reset to -1 and the max stage is set to this index. IsShowStory then returns
        // false until a caller stores a new index above this one.
        PlayerPrefs.SetInt(strStoryKey, -1);
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyStoryMaxStageIndex.ToString(), iStoryIndex);
        PlayerPrefs.Save();

        arrChars = strWord.ToCharArray();
    }

    #region 测试剧情表现
    public int iTestIndex = 0;


    #endregion



    void Start()
    {
        int iCharacterID = -1;
        // Ids below 100 are bosses and ids of 100 or more are heroes, with the model number in id
        // % 100. For example, "1" becomes boss 1 and "103" becomes Hero3.
        if (string.IsNullOrEmpty(Text.arrStory[iStoryIndex, 1]) == false) //有人物
        {
            GodBLL.SetRenderSetting(Enum_RenderSetting.CitySunny);

            iCharacterID = int.Parse(Text.arrStory[iStoryIndex, 1]);

            bool bBoss = false;
            if (iCharacterID < 100)
            {
                bBoss = true;
            }
            else
            {
                bBoss = false;
            }

            ShowCharacter(iCharacterID % 100, bBoss);

            if (bBoss)//boss出场音效
            {
                SoundManager.PlayerSoundEffect(Enum_SoundEffect.Boss_ChuChang);
            }
            else
            {
                labelText.fontSize = 50;
                labelText.pivot = UIWidget.Pivot.Center;

                labelButtonText.text = "去解锁";
                spriteHeroName.gameObject.SetActive(true);

                // Heroes skip the typewriter effect: the first tick shows all but the last
                // character, the increment after the wait reaches Length, and ShowOver runs.
                iShowWordNum = arrChars.Length - 1;
                isGoToSelectHero = true;

                SoundManager.PlaySoundBack(Enum_SoundBack.Back_Menu);
            }

            //同步一下文字和按钮偏移位置
            transTextOffset.localPosition = transBossTextOffset.localPosition;
            // The boss offsets are copied for heroes too, since this block runs for any character
            // row.
            transButtonOffset.localPosition = transBossButtonOffset.localPosition;
        }

        StartCoroutine(ShowWord());
    }



    /// <summary>
    /// Jumps iShowWordNum past NGUI colour tags and runs of spaces, so a half-written "[rrggbb]"
    /// tag never shows. For "[ffff00]Hi" at index 0 it steps to the ']' at 7, then to 8.
    /// </summary>
    void CountColorWord()
    {
        //由于颜色数为6位,因此为方法下面通过检测包含颜色的特殊字符进行文字的出现修正
        if (arrChars[iShowWordNum] == '[')
        {
            isWordLock = true;
            while (isWordLock)
            {
                if (iShowWordNum >= arrChars.Length || arrChars[iShowWordNum] == ']')
                {
                    isWordLock = false;
                }
                iShowWordNum++;
            }
        }

        // The space loop also steps once past the first non-space character. For "a  b" at index 1
        // it checks 1, 2 and 3 ('b'), then ends at 4.
        if (iShowWordNum < arrChars.Length && arrChars[iShowWordNum] == ' ')//通过匹配包含空格检测 由于 Labe颜色应用 中未删除空格 导致 llabel宽度会出现 未知空格的情况 有待深入 检测空格仅为测试
        {
            isWordLock = true;
            while (isWordLock)
            {
                if (iShowWordNum >= arrChars.Length || arrChars[iShowWordNum] != ' ')
                {
                    isWordLock = false;
                }
                iShowWordNum++;
            }
        }
    }



    /// <summary>
    /// Each tick starts a new coroutine instead of looping. The chain ends when the count reaches
    /// the text length or when ShowOver's StopAllCoroutines stops it.
    /// </summary>
    IEnumerator ShowWord()
    {
        if (isShowOver == false)
        {
            CountColorWord();
            // After skipping a tag or spaces, iShowWordNum can exceed strWord.Length, so the
            // substring length is capped at the text length.
            labelText.text = strWord.Substring(0, Mathf.Min(iShowWordNum, strWord.Length));
        }


        // Waits after the text is drawn, so the first chunk appears as soon as Start runs.
        yield return new WaitForSeconds(fTimePerWord);
        iShowWordNum++;

        if (iShowWordNum < strWord.Length)
            StartCoroutine(ShowWord());
        else
            ShowOver();
    }

    /// <summary>
    /// Shows the full text at once and swaps the info label for the quit button. Both the timer
    /// path and Skip end here.
    /// </summary>
    void ShowOver()
    {
        isShowOver = true;
        StopAllCoroutines();
        labelText.text = strWord;

        objButtonQuit.SetActive(true);
        objLabelInfo.SetActive(false);
    }

    public void Skip()
    {
        // Ignores repeat presses once the text is complete.
        if (isShowOver == true) return;
        ShowOver();
    }

    /// <summary>
    /// Hero stories return to the main menu with the bottom view set to DouShi, choose GuangHuiShen
    /// and start the UnlockHero tutorial. Boss stories go to stage selection.
    /// </summary>
    public void Quit()
    {
        if (isGoToSelectHero)
        {
            GodBLL.viewButtom_old = Enum_viewButtom.DouShi;
            GodBLL.viewButtom = Enum_viewButtom.DouShi;
            dradevan.Tools.ConstValue.isAccountBack = false;
            GodBLL.ins.OtherViewReturnMianMenu();


            //强制进入教学
            GodBLL.roleType = RoleData.RoleType.GuangHuiShen;
            // The tutorial coroutine runs on GodBLL.ins because this GameObject is destroyed at
            // the end of Quit, and Unity stops coroutines hosted on a destroyed object.
            GodBLL.ins.StartCoroutine(TeachBLL.NextStep_ShowTeach(Enum_TeachGroup.UnlockHero));
        }
        else
        {
            GodBLL.GoToSelectStageUI();
        }

        DestroyImmediate(this.gameObject);
    }

    #region 剧情系统调用接口
    /// <summary>
    /// 是否展示剧情
    /// </summary>
    /// <returns></returns>
    public static bool IsShowStory()
    {
        // Returns true only when a story index is stored, it is above the recorded max stage (or
        // none is recorded), it lies within the rows of arrStory, and its text is not empty.
        int iStoryIndex = 0;
        string strStoryKey = Enum_PlayerPrefsKey.KeyStoryIndex.ToString();
        string strKeyStoryMaxStage = Enum_PlayerPrefsKey.KeyStoryMaxStageIndex.ToString();

        if (PlayerPrefs.HasKey(strStoryKey))
        {
            iStoryIndex = PlayerPrefs.GetInt(strStoryKey); //保留当前值不立即清除

            //判断是否全过
            if (PlayerPrefs.HasKey(strKeyStoryMaxStage))
            {
                int iStoryMaxStage = PlayerPrefs.GetInt(strKeyStoryMaxStage);
                // Stories already shown, whose index is at or below the max, are not shown again;
                // the -1 that Awake writes also fails here.
                if (iStoryIndex <= iStoryMaxStage)
                {
                    return false;
                }
            }


            if (iStoryIndex >= 0 && iStoryIndex < Text.arrStory.GetLength(0) && string.IsNullOrEmpty(Text.arrStory[iStoryIndex, 0]) == false)
            {
                return true;
            }
        }

        return false;
    }

    #region 剧情人物展现

    public void ShowCharacter(int iCharacterID, bool bBoss)
    {
        if (!bBoss)
        {
            ShowHero(iCharacterID);
        }
        else
        {
            ShowBoss(iCharacterID);
        }
    }

    //剧情英雄:间隔 100
    void ShowHero(int iCharacterID)
    {
        // Loads Resources/Prefabs/Hero/Hero{id}; if the prefab is missing, nothing is shown.
        string strHeroName = "Hero";
        strHeroName += iCharacterID;

        GameObject objHero_prefabs = Resources.Load("Prefabs/Hero/" + strHeroName) as GameObject;
        if (objHero_prefabs)
        {
            GameObject objHero_Instant = Instantiate(objHero_prefabs, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            objHero_Instant.transform.parent = obj3D_parent.transform;

            objHero_Instant.name = strHeroName;
            objHero_Instant.transform.localPosition = new Vector3(0f, 0.3f, 0f);
            objHero_Instant.transform.localRotation = Quaternion.identity;

            objHero_Instant.GetComponent<PlayerCamera>().enabled = false;
            // Position and rotation are frozen and gravity is turned off, so the gameplay prefab
            // stays still as a display model.
            objHero_Instant.GetComponent<Rigidbody>().constraints =
                RigidbodyConstraints.FreezePositionX |
                RigidbodyConstraints.FreezePositionY |
                RigidbodyConstraints.FreezePositionZ |
                RigidbodyConstraints.FreezeRotationX |
                RigidbodyConstraints.FreezeRotationY |
                RigidbodyConstraints.FreezeRotationZ;

            PlayerManager PlayerManager_sh = objHero_Instant.GetComponent<PlayerManager>();
            // The game-only behaviour is turned off (load flag and run speed at 0) before the
            // intro and hero-show animations start.
            PlayerManager_sh.isLoadInGame = false;
            PlayerManager_sh.fRunSpeed_Cur = 0;
            PlayerManager_sh.ShowStart();
            PlayerManager_sh.AnimatorHeroShow();


            objHero_Instant.transform.rigidbody.useGravity = false;
        }
    }

    /// <summary>
    /// 获取剧情Boss名称根据ID
    /// </summary>
    /// <param name="iBossID"></param>
    /// <returns></returns>
    string GetBossName_ByID(int iBossID)
    {
        // Only ids 0 and 1 are mapped. Any other id logs an error and returns null.
        switch (iBossID)
        {
            case 0:
                return "Boss_ZhutianTongzi";
            case 1:
                return "Boss_DuMoJiang";
            default:
                Debug.LogError("剧情中没有id为" + iBossID + "的boss");
                break;
        }
        return null;
    }

    void ShowBoss(int iCharacterID)
    {
        string strBossName = GetBossName_ByID(iCharacterID);

        GameObject objHero_prefabs = Resources.Load("Prefabs/Item/" + strBossName) as GameObject;
        if (objHero_prefabs)
        {
            GameObject objHero_Instant = Instantiate(objHero_prefabs, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            objHero_Instant.transform.parent = obj3D_parent.transform;

            objHero_Instant.name = strBossName;
            objHero_Instant.transform.localPosition = new Vector3(0f, 0f, 0f);

            #region 对boss美术需求做一些调整

            objHero_Instant.transform.localRotation = Quaternion.identity;
            // The boss is turned 180 degrees about Y and scaled by 40/70 (about 0.571) to fit the
            // story frame.
            objHero_Instant.transform.Rotate(Vector3.up, 180);

            objHero_Instant.transform.localScale = new Vector3(40f / 70f, 40f / 70f, 40f / 70f);

            #endregion

            BasicBoss BasicBoss_sh = objHero_Instant.GetComponent<BasicBoss>();
            BasicBoss_sh.bShowInStory = true;

            // Replays the boss show animation every fAnimatorCircle seconds, starting after one
            // period.
            InvokeRepeating("BossAnimatorRepeat", fAnimatorCircle, fAnimatorCircle);
        }
    }

    void BossAnimatorRepeat()
    {
        // Goes through the static BasicBoss.ins rather than the instance just created, so it does
        // nothing while that is null.
        if (BasicBoss.ins != null)
        {
            BasicBoss.ins.ChangeAnimator(Enum_BossAnimatorState.bossShow);
        }
    }
    #endregion

    #endregion
}
