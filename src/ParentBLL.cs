/*
 * Base for a stage scene controller. It loads a binary stage file, applies its sky, lighting,
 * sound, road and item data, and starts periodic win and progress checks. LoadStage builds the
 * path under StreamingAssets and passes LoadStageFromStream to DataReader.Load. That method must
 * consume the reader in the exact written order, with later fields gated by the leading version
 * string. Derived classes receive the parsed win parameters through iParam1 and iParam2.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using dradevan.Tools;
using dradevan.Road;
using dradevan.Data;
using dradevan.Item;
public class ParentBLL : MonoBehaviour
{
    public Light directionLight;

    public RoadManager roadManager;
    public ItemManager itemManager;
    public PlayerManager playerManager;
    public Camera mainCamera;

    public Enum_StageJointModel jointModel;
    public Enum_Sky skyboxType;
    public Enum_WinType winType;
    public Enum_SoundBack soundBackType = Enum_SoundBack.None;
    public Enum_StartRoadType startRoadType;

    public Enum_RenderSetting renderSetting = Enum_RenderSetting.CityCloudy;

    public GameObject objBaseViewParent;

    /// <summary>
    /// Set in Start, so stage loads depend on Start having run first.
    /// </summary>
    string strStagePath = string.Empty;

    /// <summary>
    /// Raw win parameters; empty values become "0" so the int.Parse calls in LoadStageFromStream
    /// succeed.
    /// </summary>
    protected string strParam1 = "0";
    protected string strParam2 = "0";

    private int iStageDistance;
    public int stageDistance
    {
        get { return iStageDistance; }
    }
    public ProgressBar scriptProgressBar;

    protected int iParam1;
    protected int iParam2;

    protected virtual void Start()
    {
        strStagePath = Path.Combine(Application.streamingAssetsPath,"StreamStage");
    }
    protected virtual void OnDestroy()
    {
        // Stops the CheckWinCondition and UpdateStageProgress repeats started by
        // LoadStageFromStream.
        CancelInvoke();
    }
    /// <summary>
    /// 光照强度
    /// </summary>
    /// <param name="type"></param>
    protected void SetDirectionLight(Enum_RenderSetting type)
    {
        if (directionLight == null)
            return;

        // The enum's integer value selects the ConstValue.arrRenderSetting row. Columns 9 to 11
        // are 0 to 255 colour channels, and column 12 is intensity in hundredths, so 80 gives 0.8.
        int index = (int)type;

        float r = ConstValue.arrRenderSetting[index, 9] / 255.0f;
        float g = ConstValue.arrRenderSetting[index, 10] / 255.0f;
        float b = ConstValue.arrRenderSetting[index, 11] / 255.0f;
        directionLight.color = new Color(r, g, b);

        float strength = ConstValue.arrRenderSetting[index, 12] / 100.0f;
        directionLight.intensity = strength;
    }
    //(方法)加载管理器
    protected Transform LoadManagerPrefab(string prefabName)
    {
        // Returns null when the pool load fails. Otherwise it reparents under objBaseViewParent
        // when set, else under this object, and resets local position and scale to the parent's
        // origin.
        Transform trans = ObjectManager.LoadPrefab(Enum_PoolName.Game.ToString(), prefabName, transform);
        if (trans != null)
        {
            if (objBaseViewParent == null)
                trans.parent = transform;
            else
                trans.parent = objBaseViewParent.transform;

            trans.localPosition = Vector3.zero;
            trans.localScale = Vector3.one;
            trans.name = prefabName;
        }
        return trans;
    }
    public void ShowHideCamera(bool show)
    {
        mainCamera.enabled = show;
        if (directionLight != null)
            directionLight.enabled = show;
    }
    public void LoadStage(string name,Enum_ViewModel model)
    {
        if (string.IsNullOrEmpty(name))
            return;

        // The view model rides in listParam and comes back to LoadStageFromStream as listParam[0].
        name += ".btb";

        string path = Path.Combine(strStagePath, name);

        List<object> listParam = new List<object>();
        listParam.Add(model);
        DataReader.Load(path, this, LoadStageFromStream, listParam);
    }
    private void LoadStageFromStream(BinaryReader r, List<object> listParam)
    {
        Enum_ViewModel model = (Enum_ViewModel)(int)listParam[0];

        // Invariant culture makes the version string parse the same under any locale; each later
        // field is present only from the version in its check.
        float version = float.Parse(r.ReadString(), System.Globalization.CultureInfo.InvariantCulture);

        if (version >= 1.04f)
        {
            // Files from before 1.04 store no distance and default to 1000.
            iStageDistance = r.ReadInt16();
        }
        else
        {
            iStageDistance = 1000;
        }

        string type = r.ReadString();
        // The name Cloudy maps to CityCloudy; any other name must match an Enum_Sky member, or
        // Enum.Parse throws.
        if (type.Equals("Cloudy"))
        {
            skyboxType = Enum_Sky.CityCloudy;
        }
        else
            skyboxType = (Enum_Sky)System.Enum.Parse(typeof(Enum_Sky), type);

        if (version > 1.02f)
        {
            type = r.ReadString();
            renderSetting = (Enum_RenderSetting)System.Enum.Parse(typeof(Enum_RenderSetting), type);
        }

        // From 1.05 a sound name is read and played unless None; older files get Back_City.
        if (version >= 1.05f)
        {
            type = r.ReadString();
            soundBackType = (Enum_SoundBack)System.Enum.Parse(typeof(Enum_SoundBack), type);

            if (soundBackType != Enum_SoundBack.None)
                SoundManager.PlaySoundBack(soundBackType);
        }
        else
            SoundManager.PlaySoundBack(Enum_SoundBack.Back_City);

        if (version >= 1.06f)
        {
            // From 1.06 one byte selects the start road type; a non-None type builds its camera
            // path group before the road data is parsed.
            byte b = r.ReadByte();
            startRoadType = (Enum_StartRoadType)b;
            if (startRoadType != Enum_StartRoadType.None)
            {
                roadManager.scriptStraightManager.CreateCameraPathGroup(startRoadType);
            }
        }

        type = r.ReadString();
        winType = (Enum_WinType)System.Enum.Parse(typeof(Enum_WinType), type);
        type = r.ReadString();
        jointModel = (Enum_StageJointModel)System.Enum.Parse(typeof(Enum_StageJointModel), type);

        strParam1 = r.ReadString();
        if (string.IsNullOrEmpty(strParam1))
            strParam1 = "0";
        strParam2 = r.ReadString();
        if (string.IsNullOrEmpty(strParam2))
            strParam2 = "0";

        // The road manager consumes its own section next, so the item data below is read only
        // after it returns.
        roadManager.ParseFromStream(r, jointModel, version);

        switch (jointModel)
        {
            case Enum_StageJointModel.Fixed:
                List<StraightGroup> list = roadManager.scriptStraightManager.GetStraightList();

                // Fixed layouts continue with an Int16 count of item groups, each parsing its own
                // block against the straight list; Random layouts have nothing further.
                int itemCount = r.ReadInt16();
                Transform itemTrans = null;
                string name = "ItemGroup";
                for (int i = 0; i < itemCount; i++)
                {
                    itemTrans = dradevan.Item.ItemManager.GetItem(name, Enum_PrefabType.Other, itemManager.transform);
                    if (!itemTrans)
                    {
                        continue;
                    }
                    ItemGroup itemGroup = itemTrans.GetComponent<ItemGroup>();
                    if (itemGroup)
                    {
                        itemGroup.ParseStream(r, list);
                    }
                }
                // Connections and start groups are set up only after all item groups are read.
                roadManager.UpdateRoadConnect();
                roadManager.InitStartDiWuGroup(model);
                break;
            case Enum_StageJointModel.Random:
                break;
        }

        //////1.6-设置 渲染效果

        if (ConstValue.isEndless)
        {
            // Endless mode forces the sunny render setting and sky, but the light below still uses
            // the stage's renderSetting.
            GodBLL.SetRenderSetting(Enum_RenderSetting.CitySunny);
            skyboxType = Enum_Sky.CitySunny;
        }
        else
            GodBLL.SetRenderSetting(renderSetting);
        SetDirectionLight(renderSetting);

        // Base, Distance and TotalKillEnemy read one parameter, and EarnItem and KillEnemyNum read
        // two; other win types leave iParam1 and iParam2 unchanged.
        switch (winType)
        {
            case Enum_WinType.Base:
                iParam1 = int.Parse(strParam1);
                break;
            case Enum_WinType.EarnItem:
                iParam1 = int.Parse(strParam1);
                iParam2 = int.Parse(strParam2);
                break;
            case Enum_WinType.Distance:
                iParam1 = int.Parse(strParam1);
                break;
            case Enum_WinType.KillEnemyNum:
                iParam1 = int.Parse(strParam1);
                iParam2 = int.Parse(strParam2);
                break;
            case Enum_WinType.TotalKillEnemy:
                iParam1 = int.Parse(strParam1);
                break;
        }
        if (winType != Enum_WinType.Base)
        {
            // Each non-Base win type polls CheckWinCondition every second after a one-second
            // delay; InvokeRepeating finds the method by name on this component.
            InvokeRepeating("CheckWinCondition", 1, 1);
        }
        //显示进度条
        if (winType == Enum_WinType.Base
            || (winType == Enum_WinType.Distance && scriptProgressBar != null)
            )
        {
            // Progress updates twice a second for Base stages, and for Distance stages only when a
            // progress bar is assigned.
            InvokeRepeating("UpdateStageProgress", 1, 0.5f);
        }
        // Checks the static GameMainBLL.viewModel, not the model passed to LoadStage.
        if (GameMainBLL.viewModel == Enum_ViewModel.Base)
        {
            LoadSkybox();
        }
    }

    #region (方法)加载天空盒子

    private void LoadSkybox()
    {
        string path = ConstTools.GetPrefabPath(skyboxType.ToString(), Enum_PrefabType.Skybox);
        GameObject skyboxPrefab = Resources.Load(path) as GameObject;
        // A missing prefab at this path leaves the scene without a skybox and logs nothing.
        if (skyboxPrefab)
        {
            GameObject skyboxObj = Instantiate(skyboxPrefab) as GameObject;
            if (objBaseViewParent == null)
                skyboxObj.transform.parent = transform;
            else
                skyboxObj.transform.parent = objBaseViewParent.transform;
            // Copying the prefab's local position and rotation after reparenting keeps its offset
            // relative to the new parent.
            skyboxObj.transform.localPosition = skyboxPrefab.transform.localPosition;
            skyboxObj.transform.localRotation = skyboxPrefab.transform.localRotation;
            skyboxObj.transform.localScale = Vector3.one;
            skyboxObj.name = "Skybox";
            SkyboxManager script = skyboxObj.GetComponent<SkyboxManager>();
            if (script)
            {
                script.mainCamera = mainCamera;
            }
        }
    }
    #endregion
}
