/*
 * Marks a scene object as one tutorial step that TeachBLL finds by group and step and handles by
 * type; cameraSelf must be the camera rendering the object.
 */
using UnityEngine;

[AddComponentMenu("BTB/TeachInfo")]
public class TeachInfo : MonoBehaviour
{
    public Enum_TeachGroup group;
    public int step;
    public HandOffsetType handType;
    public TeachType type;
    public int iGiveMoneyNum;
    public Camera cameraSelf;
    public Vector3 v3HandOffset = new Vector3();
    public Vector3 v3HandRotate = new Vector3();
    /// <summary>
    /// Message text for GiveMoney and Dialog steps; GiveMoney needs exactly one '|'.
    /// </summary>
    public string strGiveMoneyInfo = string.Empty;

    public enum HandOffsetType
    {
        Base = 0,
        PlayerSet,
    }

    public enum TeachType
    {
        GiveMoney = 0,
        Button = 1,
        Dialog = 2,
        Button_3D = 3,
    }

    void Start()
    {

    }
}
