// The Village, part 2: villagers, adinkra pick-ups, minimap places, sound zones and hornets.
using UnityEngine;
using static Build;

public static class VillageExtras
{
    public static void Build(Rig rig)
    {
    }
}
