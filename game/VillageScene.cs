// The Village scene (build index 2). The player starts at the middle of the village looking west
// (-x): the yam field lies ahead to the right, Ananse with his basket ahead to the left, the bridge
// and a moving target beyond him, the spider guide to the left, an elder ahead, and the way to the
// market (a loading zone) behind.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Build;

public static class VillageScene
{
    public static void Build()
    {
        Rig rig = PlayerRig.Build(new Vector3(0, 0, 0));
        Transform c = rig.canvas.transform;

        GameObject terrain = Obj("Terrain", null, 0, -0.5f, 0);
        terrain.layer = 8;
        Box(terrain, new Vector3(200, 1, 200));

        // The level loader that the loading zone uses, with the overlay it fades
        Image("Overlay", c, null, 960, 540, true, 0, 1920, 1080).raycastTarget = false;
        GameObject loaderObj = Obj("LevelLoader");
        loaderObj.AddComponent<LoadLevel>();

        Obj("YamSpawner").AddComponent<YamSpawner>();
        GameObject field = Obj("Yam Field");
        YamPlant(field.transform, "Yam Plant 1", -6, 5);
        YamPlant(field.transform, "Yam Plant 2", -6, 7);
        YamPlant(field.transform, "Yam Plant 3", -8, 6);

        Bridge(new Vector3(-4, 0, -9));
        Ananse(rig);
        Spider(rig);

        // Villagers who stand and talk: the Dialogue sits on the collider child and takes the
        // villager's name from its parent
        Talker("Elder", new Vector3(-9, 0, -1.8f), "Akwaaba, child. The yams are ready in the field.",
            "But watch out for Ananse the spider. He is a trickster!", "Go well.");
        Talker("Yam Farmer", new Vector3(-11, 0, 10), "These yams took a whole season to grow.", "Harvest them with care.");

        // A target that slides back and forth, waiting at each end as long as a thrown yam takes
        GameObject mover = Obj("Moving Target", null, -10, 1, -12);
        mover.layer = 9;
        Box(mover, new Vector3(1, 1, 1), true);
        mover.AddComponent<MeshRenderer>();
        Add<LerpPos>(mover, l => { l.direction = LerpPos.Direction.Right; l.speed = 2; l.distance = 6; });

        // The road to the market
        GameObject zone = Obj("LoadingZone", null, 16, 1, 3);
        Box(zone, new Vector3(2, 4, 16), true);
        Add<LoadingZone>(zone, z => z.level = 3);

        VillageExtras.Build(rig);
        VillageCutscenes.Build(rig);
    }

    // A yam plant: the hand lifts it to its pickup spot, where it bursts into grabbable yams
    static void YamPlant(Transform field, string name, float x, float z)
    {
        GameObject plant = Obj(name, field, x, 0, z);
        plant.tag = "Yam";
        plant.layer = 9;
        Box(plant, new Vector3(1, 0.8f, 1), false, new Vector3(0, 0.4f, 0));
        plant.AddComponent<MeshRenderer>();
        ParticleSystem burst = plant.AddComponent<ParticleSystem>();
        burst.duration = 1;
        burst.startLifetime = 1;
        Audio(plant, "yam_burst", 1);
        Obj("PickupSpot", plant.transform, x, 2.5f, z);
        Obj("Yam_Vines", plant.transform, x, 0.5f, z).AddComponent<MeshRenderer>();
        GameObject top = Obj("Yam_Top", plant.transform, x, 1, z);
        for (int i = 0; i < 3; i++)
        {
            GameObject yam = Obj("Yam", top.transform, x - 0.4f + 0.4f * i, 1, z);
            Box(yam, new Vector3(0.3f, 0.3f, 0.3f));
            yam.AddComponent<Rigidbody>().isKinematic = true;
            yam.AddComponent<MeshRenderer>();
            yam.AddComponent<YamSplatter>();
        }
    }

    // The broken bridge: the hand hooks its loose plank into the gap
    static void Bridge(Vector3 at)
    {
        GameObject bridge = Obj("Bridge", null, at);
        GameObject gap = Obj("Gap", bridge.transform, at + new Vector3(0, 0.5f, 0));
        gap.tag = "Bridge";
        gap.layer = 9;
        Box(gap, new Vector3(2, 1, 1), true);
        gap.AddComponent<MeshRenderer>();
        Obj("Hook", bridge.transform, at + new Vector3(0, 0.3f, 0));
        GameObject plank = Obj("HookPlank", bridge.transform, at + new Vector3(3, 0.1f, 0));
        Box(plank, new Vector3(2, 0.2f, 0.6f));
        plank.AddComponent<Rigidbody>();
        plank.AddComponent<MeshRenderer>();
    }

    // Ananse walks his pattern with his basket, waiting at each point and calling out
    static void Ananse(Rig rig)
    {
        GameObject route = Obj("Ananse Waypoints");
        Transform[] points =
        {
            Obj("Ananse Waypoint 1", route.transform, -12, 0, -4).transform,
            Obj("Ananse Waypoint 2", route.transform, -12, 0, -10).transform,
            Obj("Ananse Waypoint 3", route.transform, -17, 0, -7).transform,
        };
        GameObject ananse = Obj("Ananse", null, points[0].position);
        Obj("Model", ananse.transform).AddComponent<Animator>();
        Add<NavMeshAgent>(ananse, a => a.stoppingDistance = 0.2f);
        GameObject basket = Obj("AnansiBasket", ananse.transform, points[0].position + new Vector3(0, 1, 0));
        Box(basket, new Vector3(1.2f, 1, 1.2f), true);
        GameObject basketTarget = Obj("BasketTarget", basket.transform, basket.transform.position);
        basketTarget.layer = 9;
        Box(basketTarget, new Vector3(0.4f, 0.4f, 0.4f), true);
        basketTarget.AddComponent<MeshRenderer>();
        ananse.AddComponent<AnansiAnimControl>();
        Add<AnansiBehaviour>(ananse, b =>
        {
            b.waypoints = points;
            b.waitTimes = new float[] { 2, 4, 2 };
            b.dialogue = new[] { "Too slow! Try again!", "Ha! Throw me a yam if you can!", "Over here, child!" };
            b.loop = true;
            b.enabled = false; // the yam game's pattern event switches it on
        });
    }

    // The spider guide: idle at its spawn point until spoken to, then along its waypoints
    static void Spider(Rig rig)
    {
        GameObject spawn = Obj("AISpiderSpawnPoint", null, 0.8f, 0, -4);
        var spawner = spawn.AddComponent<AISpiderSpawner>();
        Obj("Spawn Marker", spawn.transform);

        GameObject container = Obj("Spider Waypoints");
        Vector3[] at = { new Vector3(0.8f, 0, -4), new Vector3(4, 0, -2), new Vector3(5, 0, 4),
            new Vector3(2, 0, 9), new Vector3(-3, 0, 10), new Vector3(-6, 0, 9) };
        var waypoints = new Waypoint[at.Length];
        for (int i = at.Length - 1; i >= 0; i--)
        {
            waypoints[i] = Add<Waypoint>(Obj("Spider Waypoint " + (i + 1), container.transform, at[i]), w => w.WaitingTime = 0.5f);
            if (i < at.Length - 1) waypoints[i].NextWaypoint = waypoints[i + 1].gameObject;
        }
        // The spider stops for good while waiting at a point whose next one is the last: it walks
        // through the point before the last without waiting, so that it reaches the last
        waypoints[at.Length - 2].WaitingTime = 0;
        waypoints[at.Length - 1].IsLastWaypoint = true;
        waypoints[at.Length - 1].WaitingTime = 1;
        waypoints[at.Length - 1].WorldTextBoxText = "AI_SPIDER_TEXT3";
        spawner.WaypointsAssociatedWithSpawner = System.Array.ConvertAll(waypoints, w => w.transform);

        // Not a child of the spawn point, which hides its children: the guide is there without a cutscene
        GameObject spider = Obj("AI_Spider", null, at[0]);
        spider.layer = 10;
        Box(spider, new Vector3(0.6f, 0.5f, 0.6f), false, new Vector3(0, 0.25f, 0));
        spider.AddComponent<Animator>();
        spider.AddComponent<NavMeshAgent>();
        spider.AddComponent<AISpiderStateManager>();
        Add<AISpiderMovementController>(spider, m => m.Player = rig.player);
        GameObject box = Obj("WorldTextBox", spider.transform, at[0] + new Vector3(0, 1.5f, 0));
        box.AddComponent<WorldTextBox>();
        Text("Text", box.transform, "", 0, 0).transform.localPosition = Vector3.zero;
        spawner.AISpider = spider;
    }

    static void Talker(string name, Vector3 at, params string[] pages)
    {
        GameObject villager = Obj(name, null, at);
        Obj("Model", villager.transform).AddComponent<Animator>();
        GameObject talk = Obj("Talk", villager.transform, at + new Vector3(0, 0.9f, 0));
        talk.layer = 10;
        Box(talk, new Vector3(0.8f, 1.8f, 0.8f));
        talk.AddComponent<MeshRenderer>();
        Dialogue d = talk.AddComponent<Dialogue>();
        d.dialogs.Add(new ListWrapper());
        d.dialogs[0].myList.AddRange(pages);
    }
}
