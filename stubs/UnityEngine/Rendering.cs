// Stand-in for the Unity engine: placeholder.
namespace UnityEngine
{
    public class Camera : Behaviour { public Vector3 WorldToScreenPoint(Vector3 p) => p; }
    public static class AudioListener { public static float volume = 1; }
}
