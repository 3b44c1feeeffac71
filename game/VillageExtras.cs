// The Village, part 2: villagers, adinkra pick-ups, minimap places, sound zones and hornets.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Adds the Village's villagers, pick-ups, minimap, sound zones and hornets. It looks up "Inventory
/// Panel" on the rig's canvas, which RigMenus.Build creates, and "Ananse/AnansiBasket" in the
/// scene, so both must exist first.
/// </summary>
public static class VillageExtras
{
    public static void Build(Rig rig)
    {
        Transform c = rig.canvas.transform;

        // Villagers walking their rounds; the menus stop them while shown
        Transform villagers = Obj("Villagers").transform;
        // Each villager walks between its two points: Kwabena along x from -4 to 6 at z 14.
        Villager(villagers, "Kwabena", new Vector3(-4, 0, 14), new Vector3(6, 0, 14), "Akwaaba! Welcome, child.", "The yams are nearly ready to harvest.");
        Villager(villagers, "Efua", new Vector3(4, 0, -12), new Vector3(10, 0, -12), "Have you seen Ananse? He is up to something again.");

        // Adinkra symbols to collect; the first one explains the inventory
        Transform inv = c.Find("Inventory Panel");
        // The tutorial line starts inactive.
        GameObject tutorial = Text("Inventory Tutorial", c, "Press I to open your inventory of adinkra symbols", 960, 980, false).gameObject;
        GameObject first = Ui("First Adinkra Panel", c, 960, 540, 10, 10);
        // The first-symbol menu borrows the main inventory menu's Minimap, so both menus handle
        // the same minimap.
        InventoryMenu firstMenu = Add<InventoryMenu>(first, m => { m.cutscene = true; m.MainCanvas = rig.canvas.GetComponent<Canvas>(); m.Minimap = inv.GetComponent<InventoryMenu>().Minimap; });
        Transform fp = Panel("Panel", first.transform, true, 960, 540, 900, 500).transform;
        Text("Title", fp, "You found an adinkra symbol!", 960, 700);
        Text("Text", fp, "Adinkra symbols hold the wisdom of the Akan people. Collect them all and find them in your inventory.", 960, 560);
        // One OK button serves every pick-up, and each Pickup adds its own disableTutorial to it,
        // so a single click calls all three.
        Button ok = Button("OK", fp, firstMenu.ToggleActive, 960, 380, "OK");
        Pickup(rig, "Sankofa", new Vector3(3, 1, 6), inv, tutorial, first, ok);
        Pickup(rig, "Gye Nyame", new Vector3(8, 1, -8), inv, tutorial, first, ok);
        Pickup(rig, "Nkyinkyim", new Vector3(-20, 1, -14), inv, tutorial, first, ok);

        // The minimap: a camera above the player, icons above the things it shows, and the names of the areas
        GameObject mapCam = Obj("Minimap Camera", null, 0, 100, 0);
        mapCam.transform.rotation = Quaternion.Euler(90, 0, 0);
        mapCam.AddComponent<Camera>().targetTexture = new RenderTexture(256, 256, 16);
        Add<MinimapManager>(mapCam, m => m.player = rig.player.transform);
        // The icon prefabs sit under an inactive parent.
        Transform prefabs = Obj("Minimap Icon Prefabs", null, active: false).transform;
        GameObject playerIcon = Icon(prefabs, "Player Icon"), placeIcon = Icon(prefabs, "Place Icon");
        IconSpawner(rig.player.transform, playerIcon);
        // Looping over a Transform visits its direct children. Here those are the villagers and
        // the waypoint objects that Villager places beside them.
        foreach (Transform v in villagers) IconSpawner(v, placeIcon);
        Transform places = Obj("Locations").transform;
        // Each place box matches a sound zone below: Village Centre matches AudioZone, Yam Field
        // matches AudioZone_dadetrial, and Forest matches AudioZone_BK.
        Place(rig, places, "Village Centre", new Vector3(2, 0, 0), new Vector3(16, 10, 30), placeIcon);
        Place(rig, places, "Yam Field", new Vector3(-9, 0, 7), new Vector3(6, 10, 8), placeIcon);
        Place(rig, places, "Ananse's Path", new Vector3(-15, 0, -7), new Vector3(18, 10, 10), placeIcon);
        Place(rig, places, "Forest", new Vector3(-40, 0, 0), new Vector3(30, 10, 60), placeIcon);

        // Ambient sound zones and the grab sounds
        Zone<AudioZone>("AudioZone", new Vector3(2, 0, 0), new Vector3(16, 10, 30), "village_ambience");
        Zone<AudioZone_BK>("AudioZone_BK", new Vector3(-40, 0, 0), new Vector3(30, 10, 60), "forest_ambience");
        Zone<AudioZone_dadetrial>("AudioZone_dadetrial", new Vector3(-9, 0, 7), new Vector3(6, 10, 8), "farm_music");
        GameObject drum = Obj("Village Drum", null, 6, 0.5f, -6);
        Box(drum, Vector3.one);
        Audio(drum);
        Add<AU_GrabThrowAudio>(drum, a => a.GrabClip = Clip("drum_hit", 1.5f));
        GameObject grab = Obj("AU_PlayOneShot", rig.player.transform);
        Add<AU_PlayOneShot>(grab, a => a.au_clip = Clip("grab_whoosh", 0.5f));

        // Hornets along the chase through the forest, and the hive above where it ends
        Bees("BeeTrigger 1", new Vector3(-30, 0, -5));
        Bees("BeeTrigger 2", new Vector3(-40, 0, 5));
        GameObject hive = Obj("Hive", null, -48, 6, 0);
        // The hive is tagged Grabbable and put on layer 11. Its kinematic Rigidbody is not moved
        // by physics forces.
        hive.tag = "Grabbable";
        hive.layer = 11;
        Add<Rigidbody>(hive, r => r.isKinematic = true);
        Box(hive, new Vector3(1, 1.2f, 1));
        hive.AddComponent<MeshRenderer>();
        hive.AddComponent<ParticleSystem>();
        Audio(hive, "hive_burst", 2);
        hive.AddComponent<ExplodeHive>();
        // The hive's swarm starts inactive, on the ground under the hive.
        GameObject hiveBees = Obj("Hive Bees", null, new Vector3(-48, 0, 0), false);
        Box(hiveBees, new Vector3(6, 4, 6), true);
        Add<BeeSwarm>(hiveBees);
        // This is the third BeeTrigger, the one VillageCutscenes reads as index 2 and takes as the
        // hive's spot.
        Add<BeeTrigger>(hive, t => t.bees = hiveBees.GetComponent<BeeSwarm>());
        // The basket's bottom: solid, so that the hive lands on it (the basket itself is a trigger for the yams)
        Transform basket = GameObject.Find("Ananse/AnansiBasket").transform;
        // The bottom is a child of the basket, 0.45 below its centre, so it moves with the basket.
        Box(Obj("AnansiBasket Bottom", basket, basket.position - new Vector3(0, 0.45f, 0)), new Vector3(1.2f, 0.1f, 1.2f));
    }

    // A walking villager: the Dialogue sits on the collider child and takes the villager's name from its parent
    static void Villager(Transform parent, string name, Vector3 from, Vector3 to, params string[] lines)
    {
        GameObject v = Obj(name, parent, from);
        Obj("Model", v.transform).AddComponent<Animator>();
        v.AddComponent<NavMeshAgent>().speed = 1.5f;
        GameObject talk = Obj("Talk", v.transform, from + new Vector3(0, 0.9f, 0));
        // The talk collider goes on layer 10.
        talk.layer = 10;
        Box(talk, new Vector3(0.8f, 1.8f, 0.8f));
        var dialogue = new ListWrapper();
        // All the lines go into a single ListWrapper, so the villager has one dialogue made of
        // them.
        dialogue.myList.AddRange(lines);
        Add<Dialogue>(talk, d => d.dialogs.Add(dialogue));
        // The waypoints are created under the Villagers parent and not under the villager, so they
        // stay put while the villager walks.
        Add<Villager>(v, w => w.waypoints = new[] { Obj(name + " Waypoint 1", parent, from).transform, Obj(name + " Waypoint 2", parent, to).transform });
    }

    static void Pickup(Rig rig, string symbol, Vector3 at, Transform inv, GameObject tutorial, GameObject first, Button ok)
    {
        GameObject p = Obj(symbol, null, at);
        Box(p, new Vector3(1, 1, 0.2f));
        Audio(p, "adinkra_collect", 1.5f);
        AdinkraEffects e = Add<AdinkraEffects>(p, a =>
        {
            // These paths must match the names RigMenus builds: a symbol missing from
            // RigMenus.Symbols makes Find return null, and GetComponent then throws.
            a.adinkra_button = inv.Find("Adinkra Panel/Panel 1/Panel/" + symbol + " button").GetComponent<Button>();
            a.collectPanel = inv.gameObject;
            a.collectPanelImage = inv.Find("Adinkra Image").gameObject;
            a.collectPanelText = inv.Find("Adinkra Name").GetComponent<Text>();
            a.collectPanelAdinkraDescription = inv.Find("Adinkra Description").GetComponent<Text>();
            a.adinkraText = inv.Find("Descriptions/Description " + symbol).GetComponent<Text>();
            a.buttonImage = Sprite(symbol);
            a.inventoryTutorial = tutorial;
            a.firstAdinkraPanel = first;
        });
        // Each pick-up adds its disableTutorial to the shared OK button.
        ok.onClick.AddListener(e.disableTutorial);
    }

    static GameObject Icon(Transform parent, string name)
    {
        GameObject icon = Obj(name, parent);
        icon.AddComponent<MeshRenderer>();
        return icon;
    }

    static void IconSpawner(Transform at, GameObject icon)
    {
        // The spawner is a child of the given transform, so it moves with whatever carries it.
        Add<MinimapIconSpawner>(Obj("Minimap Icon Spawner", at), s => s.IconToSpawn = icon);
    }

    static void Place(Rig rig, Transform parent, string name, Vector3 at, Vector3 size, GameObject icon)
    {
        GameObject box = Obj(name, parent, at);
        Box(box, size, true);
        // Each location box holds the player and the area's name for LocationBox.
        Add<LocationBox>(box, l => { l.Player = rig.player; l.LocationName = name; });
        IconSpawner(box.transform, icon);
    }

    static void Zone<T>(string name, Vector3 at, Vector3 size, string clip) where T : Component
    {
        GameObject zone = Obj(name, null, at);
        Box(zone, size, true);
        // Each zone loops its clip; the component type T is the only thing that differs between
        // zones.
        Audio(zone, clip, 30, loop: true);
        zone.AddComponent<T>();
    }

    static void Bees(string name, Vector3 at)
    {
        GameObject trigger = Obj(name, null, at);
        // The swarm is an inactive child at the trigger's position.
        GameObject swarm = Obj("Bees", trigger.transform, at, false);
        Box(swarm, new Vector3(6, 4, 6), true);
        // The BeeSwarm is added to the swarm and assigned to the trigger in the same step.
        Add<BeeTrigger>(trigger, t => t.bees = Add<BeeSwarm>(swarm));
    }
}
