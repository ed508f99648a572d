/*
 * Drives the loading screen between menus and the main game as a frame-stepped state machine. Each
 * frame Update advances a 0–100 progress value and fills the bar with it. When the value lands on
 * certain marks, Update runs the matching loading step: unloading assets, spawning the game root,
 * loading the hero, boss data and resources, and setting up a camera path. At wait marks the value
 * is stepped back until a flag set by a coroutine, callback or timer clears. At 100 it starts the
 * game and destroys itself.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using dradevan.Road;
using dradevan.Item;
using dradevan.Tools;
using PathologicalGames;

public class BigLoadingBLL : MonoBehaviour
{
    int index = 0;

    public UISprite objLoading;
    [HideInInspector]
    public GameMainBLL game;
    public GameObject[] objPoint;
    int num = 0;

    bool isBossSkillLoadOver = false;
    PlayerManager playerManager;
    public UILabel labelInfo;

    AsyncOperation operation;
    bool isUnloadWait = false;

    float fWaitTime = 1f;
    bool isLoadWait = true;

    /// <summary>
    /// Progress moves 2 per frame from 0, so only even marks are ever hit, and every case in Update
    /// is even.
    /// </summary>
    int iLoadingStep = 2;
    int iWaitTimeCounterIndex = -1;

    void Awake()
    {
        GodBLL.gameState = Enum_GameState.BigLoading;
    }

    // Use this for initialization
    void Start()
    {
        transform.localPosition = new Vector3(100, 100, 0);

        num = 0;

        SetInfo();

        ConstValue.isHideUI = true;
    }

    void SetInfo()
    {
        if (labelInfo != null)
        {
           // Picks a random entry from Text.arrLoadingInfo as the loading hint.
           int iRand = ConstTools.RandomInRange(0, Text.arrLoadingInfo.Length - 1);

           labelInfo.text = Text.arrLoadingInfo[iRand];
        }
        
    }


    IEnumerator LoadingJiShi()
    {
        yield return new WaitForSeconds(0.2f);
        // Cycles num through 0, 1, 2 (at 2, ++num gives 3, which wraps to 0), lighting points
        // 0..num every 0.2 seconds.
        num = (++num > 2 ? 0 : num);
        for (int i = 0; i < objPoint.Length; i++)
        {
            if (i <= num)
            {
                objPoint[i].SetActive(true);
            }
            else
            {
                objPoint[i].SetActive(false);
            }
        }

        StartCoroutine(LoadingJiShi());
    }

    IEnumerator UnloadWait()
    {
        yield return true;

        if (!operation.isDone)
        {
            StartCoroutine(UnloadWait());
        }
        else
        {
            isUnloadWait = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Progress rises by one step per frame, so loading speed follows the frame rate.
        index += iLoadingStep;

        if (objLoading != null)
        {
            if (index >= 100)
            {
                index = 100;
            }
            objLoading.fillAmount = index / 100.0f;
        }

        // Each wait mark subtracts the step again, so the next frame lands on the same mark. For
        // example, at 28 during unloading the value goes 28→26→28 until the condition clears.
        switch (index)
        {

            case 20:
                {
                    GodBLL.isNotClick = true;
                    
                    Time.timeScale = 1f;

                    // TimeCounter is cleared here, before the 1-second wait timer is added at mark
                    // 60.
                    TimeCounter.Clear();
                    // Starts the unused-asset unload, and UnloadWait polls its isDone once per
                    // frame to clear isUnloadWait.
                    operation = Resources.UnloadUnusedAssets();
                    System.GC.Collect();

                    isUnloadWait = true;
                    StartCoroutine(UnloadWait());
                   
                }
                break;
            case 28:
                {                    
                    if (isUnloadWait)
                    {
                        index -= iLoadingStep;

                    }
                }
                break;
            case 30:
                {
                    // Spawns the game root from the God pool; the next marks use game and need it
                    // set.
                    LoadGameMain();
                }
                break;
            case 34:
                {
                    if (game != null)
                    {
                        game.ShowUIRoot();
                    }
                }
                break;
            case 36:
                {
                    // Waits until the road manager reports its initialisation is over.
                    if (game && !game.roadManager.isInitOver)
                    {
                        index -= iLoadingStep;
                    }
                }
                break;
            case 46:
                {
                    LoadHero();

                }
                break;
            case 50:
                {
                    // Boss data loads asynchronously, and OnBossSkillLoadOver sets the flag that
                    // mark 52 waits on.
                    BossAI.InitReadExcelData(OnBossSkillLoadOver);

                }
                break;

            case 52:
                {
                    if (!isBossSkillLoadOver)
                    {
                        index -= iLoadingStep;
                    }
                }
                break;
            case 56:
                {
                    if (game != null)
                    {
                        game.LoadRes();
                    }
                }
                break;

            case 60:
                {
                    System.GC.Collect();
                    isLoadWait = true;
                    // Adds a 1-second timer whose callback WaitTimeOver clears both flags, which
                    // releases mark 70.
                    iWaitTimeCounterIndex = TimeCounter.AddTimeData(fWaitTime, WaitTimeOver, null, false);
                }
                break;
            case 66:
                {
                    // Runs only if the current road has a camera path. The path is placed at z
                    // -111.8, the player camera and input are switched off, and the path animates
                    // the main camera while facing the player. CameraPathBLL later hands control
                    // back.
                    if ((playerManager != null) && RoadManager.ins.scriptStraightManager.isHaveCamearPath)
                    {
                        Vector3 pos = new Vector3(0, 0, -111.8f);
                        playerManager.posRoleInMiddle = pos;

                        playerManager.attrPlayerCamera.enabled = false;


                        Transform objCamerPath = ObjectManager.LoadPrefab(Enum_PoolName.CameraPath.ToString(), RoadManager.ins.scriptStraightManager.strCameraPathName, game.transform);
                        if (objCamerPath != null)
                        {
                            objCamerPath.position = pos;
                            CameraPathBLL cameraPath = objCamerPath.GetComponent<CameraPathBLL>();
                            if (cameraPath != null)
                            {
                                cameraPath.scriptCameraAnimator.orientationTarget = playerManager.transform;
                                cameraPath.scriptCameraAnimator.animationObject = Camera.main.transform;

                                game.scriptCameraPath = cameraPath;
                            }
                        }

                        playerManager.SetPlayerInput(false);

                    }
                }
                break;
            case 70:
                {
                    if (isLoadWait && (iWaitTimeCounterIndex != -1))
                    {
                        index -= iLoadingStep;
                    }
                }
                break;
            case 80:
                {
                }
                break;
            // The bar is clamped at 100, so this mark is reached exactly once, and OnEnter Game
            // destroys the object right after.
            case 100:
                this.StopCoroutine("LoadingJiShi");
                OnEnterGame();
                GodBLL.isNotClick = false;
                break;
        }
    }

    void WaitTimeOver(List<System.Object> list)
    {
        isLoadWait = false;
        iWaitTimeCounterIndex = -1;
    }

    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(fWaitTime);
        isLoadWait = false;
    }

    void OnBossSkillLoadOver()
    {
        isBossSkillLoadOver = true;
    }

    void LoadGameMain()
    {
        string sPrefabName = "GameMainRoot";
        string prefabPath = ConstTools.GetPrefabPath(sPrefabName, Enum_PrefabType.UI);

        GameObject bllPrefab = GodBLL.ins.objGameMain;

        if (bllPrefab != null)
        {
            Transform objGameMain = PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(bllPrefab.transform);

            // Cuts the spawned object's name back to the length of "GameMainRoot", which drops any
            // suffix added on spawn.
            objGameMain.transform.name = objGameMain.transform.name.Substring(0, sPrefabName.Length);
            game = objGameMain.GetComponent<GameRootBLL>().currentBLL as GameMainBLL;

            objGameMain.gameObject.SetActive(true);
        }
    }

    void LoadHero()
    {
        GodBLL.roleTypeInGame = GodBLL.roleType;

        if (game == null)
        {
            return;
        }

        playerManager = game.LoadHero(GodBLL.GetModelIndex(GodBLL.roleType));
        // The hero is created standing still, with speed type nomove.
        playerManager.ChangePlayerSpeedType(Enum_PlayerSpeedState.nomove);
    }

    public void OnEnterGame()
    {
        if (objLoading != null)
        {
            // Frees the loading bar's atlas material and texture, since the loading screen is
            // about to be destroyed.
            Resources.UnloadAsset(objLoading.atlas.spriteMaterial);
            Resources.UnloadAsset(objLoading.atlas.texture);
        }

        StopAllCoroutines();
        if (game != null)
        {
            game.GameStart();
        }




        DestroyImmediate(gameObject);
    }



}
