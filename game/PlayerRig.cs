// The player rig that the Village and the Marketplace share, built by one function as a Unity
// prefab would be: the Player with its camera, hand, canvas, menus and event system.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Build;

/// <summary>What a scene builder needs from the rig once it is built.</summary>
public class Rig
{
    public GameObject player, camera, canvas, eventSystem;
    public TPRBController controller;
    public DialogueManager dialogueManager;
    public Targeter targeter;
    public ThrowObject thrower;
    public AncestorHand hand;
    public Fade fader;
    // Canvas parts: the dialogue panel, the lock-on reticle, and the minimap menu with its minimap
    public GameObject dialoguePanel, reticle, minimapMenu, minimap, informationPanel;
}

public static class PlayerRig
{
    public static Rig Build(Vector3 playerPosition)
    {
        var rig = new Rig();
        rig.canvas = Canvas("Canvas");
        Transform c = rig.canvas.transform;

        // The player faces where the camera first looks (TPRBController's camera yaw starts at 0.2 rad)
        rig.player = Obj("Player", null, playerPosition);
        rig.player.tag = "Player";
        rig.player.transform.rotation = Quaternion.Euler(0, 270 - 0.2f * Mathf.Rad2Deg, 0);
        Box(rig.player, new Vector3(0.8f, 1.8f, 0.8f), false, new Vector3(0, 0.9f, 0));
        rig.player.AddComponent<Rigidbody>();
        rig.player.AddComponent<NavMeshAgent>().enabled = false;
        Audio(rig.player);
        Obj("Model", rig.player.transform).AddComponent<Animator>();
        rig.controller = rig.player.AddComponent<TPRBController>();
        Inspector(rig.controller, "m_FootstepSounds", Clips("footstep_1", "footstep_2", "footstep_3", "footstep_4"));
        Inspector(rig.controller, "m_JumpSound", Clips("jump_1", "jump_2"));
        Inspector(rig.controller, "m_LandSound", Clips("land_1", "land_2"));
        Add<AudioPlayer>(rig.player, a => a.m_arrClips = Clips("target_lock", "grab", "player_voice", "throw", "ananse_voice"));
        rig.dialogueManager = rig.player.AddComponent<DialogueManager>();
        // The lock-on arrow is a prefab: an inactive object that the Targeter copies
        GameObject arrow = Obj("TargetArrow", null, null, false);
        arrow.AddComponent<MeshRenderer>();
        rig.targeter = Add<Targeter>(rig.player, t =>
        {
            t.arrow = arrow;
            t.allInteractibleLayers = LayerMask.GetMask("Target", "Dialogue", "Grabbable");
        });
        rig.thrower = Add<ThrowObject>(rig.player, t => t.maxHeight = 2);
        Spot("SpiritHoldPos", rig.player.transform, 0.9f, 1.5f, 0.6f);
        Spot("SpiritBackPos", rig.player.transform, 0, 1.4f, -0.5f);
        Spot("SpiritTransPos", rig.player.transform, 0, 2.6f, 1);
        Obj("PlayerName").AddComponent<LoadPlayerName>();

        rig.camera = Obj("Main Camera");
        rig.camera.tag = "MainCamera";
        rig.camera.AddComponent<Camera>();

        // The ancestor's hand: the mask with its dust, kept at the hold or back spot
        GameObject hand = Obj("AncestorHand", null, playerPosition);
        GameObject mask = Obj("AnanseMask", hand.transform);
        mask.AddComponent<SkinnedMeshRenderer>();
        GameObject dust = Obj("Magic Dust", mask.transform);
        dust.AddComponent<ParticleSystem>().loop = true;
        foreach (string sparkle in new[] { "Sparkles", "Glow", "Trail" })
            Obj(sparkle, dust.transform, null, false).AddComponent<ParticleSystem>().loop = true;
        Obj("Green Magic Dust", mask.transform).AddComponent<ParticleSystem>().loop = true;
        rig.hand = hand.AddComponent<AncestorHand>();
        hand.AddComponent<MagicDustManager>();

        rig.dialoguePanel = Panel("DialoguePanel", c, true, 960, 160, 1400, 260);
        Text("Name", rig.dialoguePanel.transform, "", 400, 260);
        Text("Text", rig.dialoguePanel.transform, "", 960, 150);
        Add<DisableDialogue>(rig.dialoguePanel, d => d.dialoguePanel = rig.dialoguePanel);
        rig.reticle = Image("TargetReticle", c, "reticle", 960, 540).gameObject;
        rig.reticle.GetComponent<Image>().raycastTarget = false;

        // The minimap menu that DialogueManager hides while someone talks; its facts panel (the
        // InformationPanel it checks) stands in until the menus give the real one
        rig.minimapMenu = Ui("MinimapMenu", c, 1720, 880, 300, 300);
        rig.minimap = Ui("Minimap", rig.minimapMenu.transform, 1720, 880, 300, 300);
        rig.minimap.AddComponent<RawImage>().raycastTarget = false;
        rig.informationPanel = Ui("InformationPanel", c, 960, 540, 900, 700, false);
        Add<MinimapMenu>(rig.minimapMenu, m =>
        {
            m.Minimap = rig.minimap;
            m.DialoguePanel = rig.dialoguePanel;
            m.InformationPanel = rig.informationPanel;
        });
        rig.dialogueManager.Minimap = rig.minimapMenu;

        RigMenus.Build(rig);

        // The fade overlay, clear until a cutscene fades it
        GameObject fade = Ui("Fade", c, 960, 540, 1920, 1080);
        RawImage black = fade.AddComponent<RawImage>();
        black.color = Color.clear;
        black.raycastTarget = false;
        rig.fader = fade.AddComponent<Fade>();

        rig.eventSystem = EventSystem(c);
        return rig;
    }

    static void Spot(string name, Transform parent, float x, float y, float z) =>
        Obj(name, parent).transform.localPosition = new Vector3(x, y, z);

    static AudioClip[] Clips(params string[] names) => System.Array.ConvertAll(names, n => Clip(n, 0.3f));
}
