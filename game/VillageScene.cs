// The Village scene (build index 2).
using UnityEngine;
using static Build;

public static class VillageScene
{
    public static void Build()
    {
        Rig rig = PlayerRig.Build(new Vector3(0, 0, 0));
        VillageExtras.Build(rig);
        VillageCutscenes.Build(rig);
    }
}
