/*
 * Serializable description of one camera move: type, duration, camera and aim positions, aim
 * switch.
 */
using UnityEngine;

[System.Serializable]
public class CameraMoveStep
{
    public Enum_CameraMoveType eStepType;
    public float fStepTime;

    public Vector3 posCamera;
    public Vector3 posAim;

    public Enum_AimChangeType eAimChange;
    public int iAimIndex;
}
