// Stand-in for UnityEngine's Physics, LayerMask, RigidbodyConstraints and ForceMode (engine not available here): nothing simulates.
using System;

namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
    }

    public struct LayerMask
    {
        // The built-in layers and the project's own layers (its TagManager), by index.
        static readonly string[] arrLayerName =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Item", "Road", "Sky", "Effect", "Player"
        };

        public static int NameToLayer(string layerName) { return Array.IndexOf(arrLayerName, layerName); }
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
        FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
    }

    public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
}
