// Stand-in for UnityEngine's Resources and AsyncOperation (engine not available here): there are no assets.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Resources
    {
        // As Unity does for a path with no asset behind it.
        public static Object Load(string path) { return null; }

        public static void UnloadAsset(Object assetToUnload) { }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }
}
