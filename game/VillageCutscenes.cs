// The Village's CutsceneManager, its cutscenes and the objects their events look up.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Builds the Village's cutscene objects by looking up things already in the scene: "Yam Field/Yam
/// Plant 1", "Bridge", "Ananse", "Ananse/AnansiBasket" and the BeeTriggers. It must therefore run
/// after the objects those lookups find exist.
/// </summary>
public static class VillageCutscenes
{
    public static void Build(Rig rig)
    {
        Transform c = rig.canvas.transform;
        // Most intro, mother and end positions are offsets from the player's start, so moving the
        // rig moves them too.
        Vector3 p = rig.player.transform.position;

        // The intro's texts, cameras and music
        GameObject introPanel = Ui("Intro Text Panel", c, 960, 150, 1400, 200);
        Text("Intro Text", introPanel.transform, "", 960, 150);
        // Cam creates each camera inactive and aimed at the given point, here the player.
        GameObject introCamera = Cam("Intro Camera", p + new Vector3(-40, 25, -30), p);
        GameObject introCamera2 = Cam("Intro Camera 2", p + new Vector3(0, 12, -12), p);
        GameObject introMusic = Obj("IntroMusic");
        Audio(introMusic, "intro_music", 120);
        // The village music is made inactive and looping; the intro and the market end both
        // receive it.
        GameObject villageMusic = Obj("VillageMusic", null, null, false);
        Audio(villageMusic, "village_music", 180, loop: true);

        // The mother before the child at home, the spider that drops beside her, the way to the yam
        // field and its gate (waypoint (1) is the field's edge, which the mother's cutscene waits for)
        Vector3 field = At("Yam Field/Yam Plant 1");
        GameObject mother = Obj("Mother", null, p + new Vector3(-2.5f, 0, 0));
        mother.transform.LookAt(p);
        Box(mother, new Vector3(1, 2, 1), true, new Vector3(0, 1, 0)); // to talk to, not in the way
        NavMeshAgent motherAgent = Add<NavMeshAgent>(mother);
        motherAgent.enabled = false; // she stands; the cutscene only turns her to the child
        Add<Dialogue>(mother, d =>
        {
            d.myName = "Mother";
            d.dialogs.Add(new ListWrapper { myList = { "Go on to the field, child. The yams will not pick themselves." } });
        });
        // The spider starts 34 units above the mother and 0.8 to her side; its drop sound is tied
        // to the mother's cutscene below.
        GameObject spider = Obj("spider", null, mother.transform.position + new Vector3(0.8f, 34, 0));
        GameObject motherWaypoints = Obj("Mother_PlayerWaypoints");
        // Both mother waypoints turn to face the field, and they are handed to
        // MotherVillageCutscene in this order: home, then field.
        Transform home = Point("waypoint", motherWaypoints, p + new Vector3(8, 0, -2), field);
        Transform fieldPoint = Point("waypoint (1)", motherWaypoints, field + new Vector3(3, 0, 2), field);
        Obj("Gate", null, field + new Vector3(4, 0, -1));

        // Ananse comes to the field, plays his yam game, then runs off over the bridge and through the hornets
        NavMeshAgent anansi = GameObject.Find("Ananse").GetComponent<NavMeshAgent>();
        Vector3 bridge = At("Bridge");
        GameObject chasePoints = Obj("Chase_Waypoints");
        // The bee triggers in scene order: the two along the way, then the hive's
        BeeTrigger[] bees = Object.FindObjectsOfType<BeeTrigger>();
        // Keeps a trigger's x and z but takes the player's height: for a trigger at (-30, 0, -5)
        // with p.y 1, this gives (-30, 1, -5).
        Vector3 Bees(int i) => Ground(bees[i].transform.position, p.y);
        // Ananse starts 11 units behind the bridge on z, passes the three bee spots, then takes
        // two steps of (20, 0, -20) past the last one.
        Transform[] chaseAnansi =
        {
            Point("Ananse 1", chasePoints, bridge + new Vector3(0, 0, -11)),
            Point("Ananse 2", chasePoints, Bees(0)),
            Point("Ananse 3", chasePoints, Bees(1)),
            Point("Ananse 4", chasePoints, Bees(2)),
            Point("Ananse 5", chasePoints, Bees(2) + new Vector3(20, 0, -20)),
            Point("Ananse 6", chasePoints, Bees(2) + new Vector3(40, 0, -40)),
        };
        // The first chase point faces Ananse's first chase point. The second point faces 10 units
        // further along x from itself.
        Transform[] chasePlayer =
        {
            Point("Player 1", chasePoints, bridge + new Vector3(0, 0, 7), chaseAnansi[0].position),
            Point("Player 2", chasePoints, p + new Vector3(10, 0, -3), p + new Vector3(20, 0, -3)),
        };
        GameObject yamPoints = Obj("Yam_Waypoints");
        // The yam route ends on chaseAnansi[0], the same Transform the chase starts from, so the
        // yam run leaves Ananse where the chase picks him up.
        Transform[] yamAnansi =
        {
            Point("Ananse 1", yamPoints, field + new Vector3(-4, 0, -4)),
            Point("Ananse 2", yamPoints, field + new Vector3(-8, 0, -6)),
            Point("Ananse 3", yamPoints, field + new Vector3(-14, 0, -16)),
            chaseAnansi[0],
        };
        // Likewise, the player's yam route ends at the chase start, chasePlayer[0].
        Transform[] yamPlayer =
        {
            Point("Player 1", yamPoints, field + new Vector3(-1, 0, -2), yamAnansi[0].position),
            chasePlayer[0],
        };
        GameObject ananseCamera = Cam("Ananse Camera", yamAnansi[0].position + new Vector3(-3, 2, 3), yamAnansi[0].position);
        GameObject ananseCamera2 = Cam("Ananse Camera 2", yamPlayer[0].position + new Vector3(3, 2, -3), yamPlayer[0].position);
        GameObject ananseCamera3 = Cam("Ananse Camera 3", chaseAnansi[0].position + new Vector3(-4, 3, 4), chaseAnansi[0].position);
        // This camera sits at eye height, 1.6 above the player's chase start, and looks at
        // Ananse's first chase point.
        GameObject ananseCamera4 = Cam("Ananse Camera 4", chasePlayer[0].position + new Vector3(0, 1.6f, 0), chaseAnansi[0].position);

        // The market's end, which a chapter button can also start here
        GameObject endCamera = Cam("End Scene Camera", p + new Vector3(0, 20, -40), p);
        GameObject endMusic = Obj("MarketEndMusic", null, null, false);
        Audio(endMusic, "market_end_music", 120);
        // The coming-soon panel is created inactive, and its logo and text start at alpha 0.
        GameObject comingSoon = Panel("Coming Soon Panel", c, false);
        Image("Logo", comingSoon.transform, "logo", 960, 640, alpha: 0, w: 400, h: 200);
        Text("Coming Soon Text", comingSoon.transform, "Coming soon", 960, 400, alpha: 0);

        // The CutsceneManager: the picker turns on the chosen cutscene
        GameObject manager = Obj("CutsceneManager");
        // All five cutscenes share this object, and Cutscene leaves each one disabled, so only the
        // one the picker enables runs.
        manager.AddComponent<CutscenePicker>();
        AnanseIntroCutscene intro = Cutscene<AnanseIntroCutscene>(manager, null);
        intro.introCamera = introCamera;
        intro.introCamera2 = introCamera2;
        intro.introMusic = introMusic;
        intro.villageMusic = villageMusic;
        // The mother's cutscene gets her own NavMeshAgent and only player waypoints; Cutscene
        // turns the missing Ananse waypoints into an empty array.
        MotherVillageCutscene motherScene = Cutscene<MotherVillageCutscene>(manager, motherAgent, null, new[] { home, fieldPoint });
        YamCutscene yam = Cutscene<YamCutscene>(manager, anansi, yamAnansi, yamPlayer);
        yam.ananseCamera = ananseCamera;
        yam.ananseCamera2 = ananseCamera2;
        ChaseCutscene chaseScene = Cutscene<ChaseCutscene>(manager, anansi, chaseAnansi, chasePlayer, bees);
        chaseScene.ananseCamera3 = ananseCamera3;
        chaseScene.ananseCamera4 = ananseCamera4;
        MarketEndCutscene end = Cutscene<MarketEndCutscene>(manager, null);
        end.endSceneCamera = endCamera;
        // In the Village, the end cutscene's market music slot is filled with the village music.
        end.marketMusic = villageMusic;
        end.marketEndMusic = endMusic;
        end.comingSoonPanel = comingSoon;
        Add<MotherSwitchLayer>(mother, m => Inspector(m, "cutscene", motherScene));

        // The cutscene sounds: the AudioManager passes each event on to these
        GameObject sounds = Obj("CutsceneAudio");
        // Each Sound ties one clip to a single cutscene and one of its events, so the same event
        // raised by a different cutscene plays nothing here.
        Sound(sounds, "Spider Drop", "spider_drop", motherScene, SankofaCutscene.EventEnum.MOVE_SPIDER);
        Sound(sounds, "Gate Close", "gate_close", yam, SankofaCutscene.EventEnum.CLOSE_GATE);
        Sound(sounds, "Mask Magic", "mask_magic", yam, SankofaCutscene.EventEnum.SWITCH_MASK);
        Sound(sounds, "Ananse Laugh", "ananse_laugh", yam, SankofaCutscene.EventEnum.ANANSE_RUN);
        Sound(sounds, "Hornets", "hornets_buzz", chaseScene, SankofaCutscene.EventEnum.TRIGGER_BEES);
        Sound(sounds, "Basket Drop", "basket_drop", chaseScene, SankofaCutscene.EventEnum.DROP_ANANSIBASKET);
    }

    // A cutscene on the manager, disabled until the picker chooses it, with its inspector fields
    static T Cutscene<T>(GameObject manager, NavMeshAgent navAnansi, Transform[] anansiWaypoints = null,
        Transform[] playerWaypoints = null, BeeTrigger[] beeTriggers = null) where T : SankofaCutscene
    {
        T cs = manager.AddComponent<T>();
        // Disabled until the picker enables it.
        cs.enabled = false;
        Inspector(cs, "navAnansi", navAnansi);
        // Missing arrays become empty ones, so these three fields are never null; navAnansi stays
        // null for the intro and the end.
        Inspector(cs, "anansiWaypoints", anansiWaypoints ?? new Transform[0]);
        Inspector(cs, "playerWaypoints", playerWaypoints ?? new Transform[0]);
        Inspector(cs, "beeTriggers", beeTriggers ?? new BeeTrigger[0]);
        return cs;
    }

    static GameObject Cam(string name, Vector3 position, Vector3 lookAt)
    {
        GameObject go = Obj(name, null, position, false);
        go.transform.LookAt(lookAt);
        go.AddComponent<Camera>();
        return go;
    }

    static Transform Point(string name, GameObject parent, Vector3 position, Vector3? facing = null)
    {
        Transform t = Obj(name, parent.transform, position).transform;
        // The LookAt only happens when a facing point is given; otherwise the point keeps its
        // default rotation.
        if (facing is Vector3 f) t.LookAt(f);
        return t;
    }

    static void Sound(GameObject parent, string name, string clip, SankofaCutscene cs, SankofaCutscene.EventEnum e)
    {
        GameObject go = Obj(name, parent.transform);
        Audio(go, clip, 2);
        Add<CutsceneAudio>(go, a => { a.cutscene = cs; a.eventEnum = e; });
    }

    // Where a thing of the Village world stands
    static Vector3 At(string path) => GameObject.Find(path).transform.position;

    static Vector3 Ground(Vector3 v, float y) => new Vector3(v.x, y, v.z);
}
