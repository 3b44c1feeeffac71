// The rig's menus and panels: pause menu, inventory, facts panel, minimap and control hints.
using UnityEngine;
using static Build;

public static class RigMenus
{
    public static void Build(Rig rig)
    {
    }
}
