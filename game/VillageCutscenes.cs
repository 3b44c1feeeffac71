// The Village's CutsceneManager, its cutscenes and the objects their events look up.
using UnityEngine;
using static Build;

public static class VillageCutscenes
{
    public static void Build(Rig rig)
    {
    }
}
