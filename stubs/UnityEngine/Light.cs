// Stand-in for UnityEngine's Light (engine not available here): holds its values, lights nothing.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }
}
