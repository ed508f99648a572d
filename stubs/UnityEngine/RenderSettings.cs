// Stand-in for UnityEngine's RenderSettings (engine not available here): holds the scene's fog and ambient values.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogStartDistance = 0f;
        public static float fogEndDistance = 300f;
        public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
    }
}
