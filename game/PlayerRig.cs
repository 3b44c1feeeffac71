// The player rig that the Village and the Marketplace share, built by one function as a Unity
// prefab would be: the Player with its camera, hand, canvas, menus and event system.
using UnityEngine;
using static Build;

/// <summary>What a scene builder needs from the rig once it is built.</summary>
public class Rig
{
    public GameObject player, camera, canvas, eventSystem;
}

public static class PlayerRig
{
    public static Rig Build(Vector3 playerPosition)
    {
        var rig = new Rig();
        rig.canvas = Canvas("Canvas");
        rig.player = Obj("Player", null, playerPosition);
        rig.player.tag = "Player";
        rig.camera = Obj("Main Camera");
        rig.camera.tag = "MainCamera";
        rig.camera.AddComponent<Camera>();
        RigMenus.Build(rig);
        rig.eventSystem = EventSystem(rig.canvas.transform);
        return rig;
    }
}
