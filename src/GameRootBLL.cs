/*
 * Runs one play session. It registers itself as the static instance, builds the object pools and
 * popup roots, and switches between the base view and a separate HuanJing view. LoadHuanJing saves
 * the player's position, rotation, lane and horizontal movement, along with the road and item
 * manager instances, then resets the player and loads the new root. QuitHuanJing writes all of
 * that back, so it needs a prior LoadHuanJing. OnResetClick brings up a loading screen and tears
 * the session down.
 */
using UnityEngine;
using System.Collections.Generic;

// Play one game
public class GameRootBLL : MonoBehaviour
{
    public ParentBLL currentBLL;
    public GameObject objGamePool;
    public GameObject objPoolParent;
    public List<GameObject> listTeachHide;

    [HideInInspector]
    public ParentBLL prevBLL;
    public ObjectManager objManager;

    /// <summary>
    /// Non-null only between Awake and OnDestroy, which is what isRunning reports.
    /// </summary>
    public static GameRootBLL ins = null;

    /// <summary>
    /// 判断是否正在游戏State，因为暂停时，其他代码会给GameBLL直接赋值null，层级会太深
    /// </summary>
    /// <returns></returns>
    public static bool isRunning()
    {
        return GameRootBLL.ins != null;
    }

    // Use this for initialization
    void Awake()
    {
        ins = this;
        objManager = new ObjectManager();
		
        // The clone is renamed to the template's name, dropping the suffix Unity adds to
        // instantiated objects.
        GameObject objGamePoolIns = (GameObject)Instantiate(objGamePool);
        if (objGamePoolIns != null)
        {
            Transform tParent = objPoolParent.transform;
            objGamePoolIns.transform.parent = tParent;
            objGamePoolIns.name = objGamePool.name;

            string poolName = Enum_PoolName.Game.ToString();
            Transform tPool;
            // tPool is reused for each load; only the two popup roots use the returned transform,
            // to offset them to opposite positions.
            tPool = ObjectManager.LoadPrefab(poolName, "RoadPool", tParent);
            tPool = ObjectManager.LoadPrefab(poolName, "ItemPool", tParent);
            tPool = ObjectManager.LoadPrefab(poolName, "EffectPool", tParent);
            tPool = ObjectManager.LoadPrefab(poolName, "CameraPathPool", tParent);

            tPool = ObjectManager.LoadPrefab(poolName, "GamePopupRoot", tParent);
            if (tPool != null)
            {
                tPool.localPosition = new Vector3(321, 123, 0);
            }

            tPool = ObjectManager.LoadPrefab(poolName, "PopupLabelRoot", tParent);
            if (tPool != null)
            {
                tPool.localPosition = new Vector3(-321, -123, 0);
            }
        }
       

        // 教程模式隐藏其他游戏下的物体
        if (dradevan.Tools.ConstValue.isTeachModel && listTeachHide != null)
        {
            for (int i = 0; i < listTeachHide.Count; i++)
            {
                // Entries may be empty or destroyed, and Unity objects test false in that case, so
                // they are skipped.
                if (listTeachHide[i])
                {
                    listTeachHide[i].SetActive(false);
                }
            }
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnDestroy()
    {        
        ins = null;
        currentBLL = null;
        objManager = null;
    }

    /// <summary>
    /// Changes Unity's global time scale, which affects every scaled timer and WaitForSeconds in
    /// the scene.
    /// </summary>
    public static void SetTimeScale(float scale)
    {
        Time.timeScale = scale;
    }

    dradevan.Road.RoadManager tempRoadManager;
    dradevan.Item.ItemManager tempItemManager;
    public void LoadHuanJing()
    {
        GameMainBLL.viewModel = Enum_ViewModel.HuanJing;
        // 隐藏当前模式下的画面
        currentBLL.objBaseViewParent.SetActive(false);
        // Captured so QuitHuanJing can put back the instances that were in place before the
        // switch.
        tempRoadManager = dradevan.Road.RoadManager.ins;
        tempItemManager = dradevan.Item.ItemManager.ins;


        // 必要数据存储
        prevBLL = currentBLL;
        tempPosRoleInMiddle = PlayerManager.ins.posRoleInMiddle;
        tempPlayerPosition = PlayerManager.ins.transform.position;
        tempPlayerRotation = PlayerManager.ins.transform.rotation;
        tempPlayerRoad = PlayerManager.ins.playerCurrentRoad;

        // Copies the horizontal movement fields into a separate object, because the live values
        // are overwritten just below.
        tempPlayerMoveData = new HorizonMoveData();
        tempPlayerMoveData.eMoveState = PlayerManager.ins.moveHorizon.eMoveState;
        tempPlayerMoveData.fCurAim = PlayerManager.ins.moveHorizon.fCurAim;
        tempPlayerMoveData.fCurPos = PlayerManager.ins.moveHorizon.fCurPos;
        tempPlayerMoveData.fMaxDis = PlayerManager.ins.moveHorizon.fMaxDis;
        tempPlayerMoveData.fSpeedH = PlayerManager.ins.moveHorizon.fSpeedH;

        // Puts the player at rest in the middle lane, with a fixed lateral speed of 10 and a range
        // of 2.55 for the new view.
        PlayerManager.ins.moveHorizon.eMoveState = Enum_HorizonMoveState.NoMove;
        PlayerManager.ins.moveHorizon.fSpeedH = 10f;
        PlayerManager.ins.moveHorizon.fMaxDis = 2.55f;
        PlayerManager.ins.moveHorizon.fCurPos = 0;
        PlayerManager.ins.moveHorizon.fCurAim = 0;
        PlayerManager.ins.RestoreSpeed(null);
        PlayerManager.ins.playerCurrentRoad = Enum_PlayerCurrentRoad.Middle;
        PlayerManager.ins.PauseSpeedUpCounter();
        PlayerManager.ins.ChangePlayerSpeedType(Enum_PlayerSpeedState.huanjing);

        PlayerManager.ins.posRoleInMiddle = Vector3.zero;
        PlayerManager.ins.transform.rotation = Quaternion.identity;

        GameMainBLL.ins.uiRootBLL.ShowUIEffect("TanMu_XinLiuHuanjing", new Vector3(-60, -100, 0), new Vector3(70, 70, 1));
        EffectManager.LoadEffect("HJ_PlayerLocation", PlayerManager.ins.transform, Vector3.zero, Quaternion.identity);



        Transform t = ObjectManager.LoadPrefab(Enum_PoolName.Game.ToString(), "HuanJingRoot", transform);
        if (t != null)
        {
            // 设置当前主体BLL
            HuanJingBLL bll = t.GetComponent<HuanJingBLL>();
            if (bll != null)
            {
                // currentBLL switches only if the loaded root carries a HuanJingBLL; prevBLL holds
                // the base BLL either way.
                currentBLL = bll;
                HuanJingBLL bllNow = (HuanJingBLL)bll;
                bll.playerManager = PlayerManager.ins;
                bllNow.MoveCameraInPlayer(); 
            }

        }

        PlayerManager.ins.EnterHuanjing();
    }

    public void QuitHuanJing()
    {
        // Order matters: this reads currentBLL before it is switched back to prevBLL below.
        currentBLL.mainCamera.transform.parent = currentBLL.transform;// 环境的相机移动至自己的BLL下
        currentBLL.gameObject.SetActive(false);


        GameMainBLL.viewModel = Enum_ViewModel.Base;

            dradevan.Road.RoadManager.ins = tempRoadManager;
            dradevan.Item.ItemManager.ins = tempItemManager;
        // The base BLL is restored before its view is shown and its renderSetting applied; prevBLL
        // then stays empty until the next LoadHuanJing.
        currentBLL = prevBLL;
        prevBLL = null;
        currentBLL.objBaseViewParent.SetActive(true);
        GodBLL.SetRenderSetting(currentBLL.renderSetting);

        // Each saved value is written back, reversing the resets made in LoadHuanJing.
        PlayerManager.ins.transform.position = tempPlayerPosition;
        PlayerManager.ins.transform.rotation = tempPlayerRotation;
        PlayerManager.ins.playerCurrentRoad = tempPlayerRoad;
        PlayerManager.ins.moveHorizon.eMoveState = tempPlayerMoveData.eMoveState;
        PlayerManager.ins.moveHorizon.fCurAim = tempPlayerMoveData.fCurAim;
        PlayerManager.ins.moveHorizon.fCurPos = tempPlayerMoveData.fCurPos;
        PlayerManager.ins.moveHorizon.fMaxDis = tempPlayerMoveData.fMaxDis;
        PlayerManager.ins.moveHorizon.fSpeedH = tempPlayerMoveData.fSpeedH;

        PlayerManager.ins.ResumeSpeedUpCounter();
        PlayerManager.ins.RecoverPlayerSpeed();

        PlayerManager.ins.posRoleInMiddle = tempPosRoleInMiddle;
        PlayerManager.ins.QuitHuanjing();
    }

    /// <summary>
    /// Saved player state, written in LoadHuanJing and read only in QuitHuanJing.
    /// </summary>
    HorizonMoveData tempPlayerMoveData;
    Vector3 tempPlayerPosition = new Vector3();
    Enum_PlayerCurrentRoad tempPlayerRoad = Enum_PlayerCurrentRoad.Middle;
    Vector3 tempPosRoleInMiddle = new Vector3();
    Quaternion tempPlayerRotation = Quaternion.identity;

    public void OnResetClick()
    {
        // Resets the time scale to 1 before leaving, so a pause set through SetTimeScale does not
        // carry into the loading screen.
        SetTimeScale(1f);
        string path = dradevan.Tools.ConstTools.GetPrefabPath("BigLoadingRoot", Enum_PrefabType.UI);
        GameObject objPrefab = Resources.Load(path) as GameObject;
        if (objPrefab != null)
        {
            // The loading prefab is spawned from the God pool. If the Resources load fails,
            // nothing is spawned, but this root is still destroyed.
            Transform t = PathologicalGames.PoolManager.Pools[Enum_PoolName.God.ToString()].Spawn(objPrefab.transform);
        }
        // Removes the session root at once; its OnDestroy clears ins, so isRunning turns false.
        DestroyImmediate(gameObject);
    }
}
