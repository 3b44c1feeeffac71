// Stand-in for the Unity engine: placeholder, replaced by the physics part.
namespace UnityEngine
{
    public static class Physics
    {
        internal static void Simulate(float dt) { }
        internal static void Reset() { }
    }
}
