/*
 * Drives the Village's cutscene chain from the menu's chapter buttons, one chapter per test, and
 * checks each hand-off to the next cutscene or scene. Chapter starts a fresh game, clicks a
 * chapter and returns that chapter's cutscene component once it is enabled. TalkUntil and CatchUp
 * then step time in 0.3-second slices, pressing Fire and closing the facts panel, so the talk
 * moves on as a user clicking through would move it. The static said list is shared by these
 * helpers: TalkUntil adds each new dialogue line to it, and Chapter clears it so each test reads
 * only its own lines. ThrowAYam and Face set the player's position directly rather than walking it
 * there.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;
using E = SankofaCutscene.EventEnum;

/// <summary>
/// The shared engine collection runs these tests one at a time, because they all use the one
/// engine, loaded scene and static said list.
/// </summary>
[Collection("engine")]
public class VillageCutsceneTests
{
    /// <summary>
    /// Looked up on each use, so it finds the manager in whichever scene is loaded at that moment.
    /// </summary>
    static GameObject Cutscenes => Host.Find("CutsceneManager");
    static TPRBController Player => Manager.Instance.player;
    /// <summary>
    /// Dialogue lines in the order they appeared, each added only when it differs from the last one
    /// added. A line shown across many slices therefore counts once, and the shown lines "A", "A",
    /// "B", "A" give the list A, B, A.
    /// </summary>
    static readonly System.Collections.Generic.List<string> said = new System.Collections.Generic.List<string>();

    // The user's chapter choice on the menu, then the Village loads with that cutscene
    static T Chapter<T>(string button) where T : SankofaCutscene
    {
        // Play.Start gives a fresh data folder, so no earlier save changes what the menu offers.
        Play.Start("Menu");
        said.Clear();
        Engine.Frame();
        Play.Click("Canvas/Chapter " + button);
        // Allows 3 seconds for the load, which is 180 frames at Play.Until's 60 frames per second.
        Play.Until(() => Play.Scene == "Village", 3, "the Village");
        Assert.True(Cutscenes.GetComponent<T>().enabled);
        return Cutscenes.GetComponent<T>();
    }

    // Clicks (Fire) through the talk until the cutscene reaches the event, after the given one
    static void TalkUntil(SankofaCutscene cs, E e, float seconds = 60, int after = -1)
    {
        // Each pass advances 0.3 seconds, so the default 60 seconds allow 200 passes. The loop
        // ends when the event matches and eventIndex is greater than after. With after = -1 any
        // index qualifies, so the first arrival at e ends the loop; ThrowAYam passes its starting
        // index so that only a later event of the same type counts.
        for (float t = 0; t < seconds && !(cs.currentEventEnum == e && cs.eventIndex > after); t += 0.3f)
        {
            Engine.Run(0.3f);
            // The text is read on every slice but recorded only while the panel is active.
            string line = Host.Find("Canvas/DialoguePanel/Text").GetComponent<Text>().text;
            if (Host.Find("Canvas/DialoguePanel").activeSelf && said.LastOrDefault() != line) said.Add(line);
            // Fire is pressed on every slice, whether or not a line is showing.
            Host.Press("Fire");
            // Closing the facts panel after each press keeps a paused game from stalling the talk.
            CloseFacts();
        }
        // If time runs out, this fails and reports the event that was current instead.
        Assert.Equal(e, cs.currentEventEnum);
    }

    // The facts panel that the hornets open pauses the game until the user closes it
    static void CloseFacts()
    {
        // A time scale near zero is taken to mean the facts panel is open. Play.Click then fails
        // the test if the Close button is not there.
        if (Time.timeScale < 0.001f) Play.Click("InformationMenu/Information Panel/Close");
    }

    /// <summary>
    /// Wraps Play.Until so that a timeout message names the event it waited for.
    /// </summary>
    static void Until(SankofaCutscene cs, E e, float seconds) => Play.Until(() => cs.currentEventEnum == e, seconds, e.ToString());

    /// <summary>
    /// Sets the position outright, with no walking or physics in between.
    /// </summary>
    static void Put(Transform t, Vector3 at) => t.position = at;

    [Fact]
    public void TheIntroTellsAnansesStoryThenTheMotherCutsceneBegins()
    {
        var intro = Chapter<AnanseIntroCutscene>("Intro");
        Text text = Host.Find("Intro Text").GetComponent<Text>();
        // Waits up to 10 seconds, 600 frames, for the intro text to reach Ananse's first line.
        Play.Until(() => text.text.StartsWith("People often ask"), 10, "Ananse's first line");
        // While the intro plays its own camera is on and the main one is off; they swap back once
        // the mother cutscene takes over.
        Assert.True(Host.Find("Intro Camera").activeSelf);
        Assert.False(Host.Find("Main Camera").activeSelf);
        // 90 seconds covers the whole intro story playing with no clicks at all.
        Play.Until(() => Cutscenes.GetComponent<MotherVillageCutscene>().enabled, 90, "the mother cutscene");
        Assert.False(intro.enabled);
        Assert.False(Host.Find("Intro Text Panel").activeSelf);
        Assert.True(Host.Find("Main Camera").activeSelf);
        // By now both tracks have started: the intro music, then the looping village music after
        // the hand-off.
        Assert.Contains("[audio] IntroMusic: intro_music", Engine.Log);
        Assert.Contains("[audio] VillageMusic: village_music (loop)", Engine.Log);
    }

    [Fact]
    public void MotherSendsTheChildToTheFieldThenTheYamCutsceneBegins()
    {
        var mother = Chapter<MotherVillageCutscene>("Mother");
        TalkUntil(mother, E.WAIT_TIL_FIELD);
        Assert.Equal("YAMS", Host.Find("InformationMenu/Information Panel/Title").GetComponent<Text>().text);
        // No object named spider is found at this point of the chapter.
        Assert.Null(Host.Find("spider"));
        // One more second with the player standing still shows that the cutscene keeps waiting
        // instead of moving on with time.
        Engine.Run(1);
        Assert.Equal(E.WAIT_TIL_FIELD, mother.currentEventEnum);
        // A spot 2 units off in x and z from the second mother waypoint is close enough to end the
        // wait.
        Put(Player.transform, Host.Find("Mother_PlayerWaypoints/waypoint (1)").transform.position + new Vector3(2, 0, 2));
        Play.Until(() => Cutscenes.GetComponent<YamCutscene>().enabled, 3, "the yam cutscene");
        Assert.False(mother.enabled);
        // After the hand-off the Mother object is on layer 10.
        Assert.Equal(10, Host.Find("Mother").layer);
    }

    [Fact]
    public void TheYamGameEndsWithAnanseRunningOffThenTheChaseBegins()
    {
        var yam = Chapter<YamCutscene>("Yam");
        TalkUntil(yam, E.WAIT_TIL_NEAR_ANANSE);
        Transform ananse = Host.Find("Ananse").transform;
        // A spot 3 units off in x and z from Ananse counts as near him.
        Put(Player.transform, ananse.position + new Vector3(3, 0, 3));
        TalkUntil(yam, E.TOGGLE_SHOW_TARGET_CONTROLS);
        Assert.True(Host.Find("Target Controls").activeSelf);
        Host.Press("Target");
        Assert.Equal("BasketTarget", Manager.Instance.targeter.currentTarget.name);
        // Only 1 second is allowed here, so locking on the basket has to move the cutscene on at
        // once.
        Until(yam, E.TRY_WITH_SPIRIT, 1);
        Assert.True(Host.Find("Interact Controls").activeSelf);
        ThrowAYam(yam, E.TRY_TO_THROW);   // into the basket held out close by
        ThrowAYam(yam, E.TRY_TO_THROW);   // a little farther
        ThrowAYam(yam, E.ANANSI_PATTERN); // when he rests from his running pattern
        TalkUntil(yam, E.NEXT_CUTSCENE, 10);
        Play.Until(() => Cutscenes.GetComponent<ChaseCutscene>().enabled, 3, "the chase");
        Assert.False(yam.enabled);
        // Three throws give three dunks, since each ThrowAYam call waits for DunkCount to rise by
        // one.
        Assert.Equal(3, Manager.Instance.spawner.DunkCount);
        // every line once, in order, each with its voice
        string[] from = { "I can offer you my help.", "You want to help me pick yams?", "Yeah . . . no.", "Try this...", "What is this?",
            "Its my magic mask", "Good! Good!", "Terrific!", "Let's make a game", "That should be good enough", "You sure that's enough?", "Hey! Come back" };
        // Eight lines come before these twelve, so the check pairs the twelve expected openings
        // with said[8] through said[19].
        Assert.Equal(20, said.Count);
        // StartsWith lets a heard line run on past the expected opening; for example, "Hey! Come
        // back" matches any longer line that begins that way.
        Assert.All(from.Zip(said.Skip(8), (line, heard) => (line, heard)), p => Assert.StartsWith(p.line, p.heard));
        Assert.Contains(Engine.Log, l => l.EndsWith(": player_voice"));
        Assert.Contains(Engine.Log, l => l.EndsWith(": ananse_voice"));
    }

    [Fact]
    public void TheChaseEndsWithTheHiveOnAnansesBasketThenTheMarketplaceLoads()
    {
        var chase = Chapter<ChaseCutscene>("Chase");
        Transform ananse = Host.Find("Ananse").transform;
        BeeTrigger[] bees = UnityEngine.Object.FindObjectsOfType<BeeTrigger>();
        CatchUp(chase, 19);               // over the bridge
        TalkUntil(chase, E.TRIGGER_BEES);
        // bees[0], bees[1] and bees[2] are treated as the first hornets, the second hornets and
        // the hive, in the order FindObjectsOfType returns them.
        Play.Until(() => bees[0].bees.gameObject.activeSelf, 10, "the first hornets");
        CatchUp(chase, 36);               // round the hornets
        Play.Until(() => bees[1].bees.gameObject.activeSelf, 10, "the second hornets");
        CatchUp(chase, 44);               // under the hive
        TalkUntil(chase, E.BEES_ATTACKING_ANANSI, 30);
        Transform hive = bees[2].transform;
        // Places the hive 3 units in front of the player and 1 unit up, within the mask's reach.
        Put(hive, Player.transform.position + Player.transform.forward * 3 + Vector3.up); // brought down within reach
        Face(hive);
        Host.Press("E");
        Play.Until(() => Manager.Instance.thrower.heldObject == hive, 5, "the hive in the mask's hold");
        // Up to four Target presses cycle until the basket is locked; the ?. covers the case where
        // nothing is targeted yet.
        for (int i = 0; i < 4 && Manager.Instance.targeter.currentTarget?.name != "BasketTarget"; i++) Host.Press("Target");
        Host.Press("Fire2");
        Until(chase, E.DROP_ANANSIBASKET, 10);
        TalkUntil(chase, E.NEXT_SCENE, 20);
        // Build index 3 is the scene this test waits for as the Marketplace.
        Play.Until(() => UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex == 3, 3, "the Marketplace");
    }

    [Fact]
    public void TheMarketEndChapterTurnsOnItsCameraAndMusicBesideTheIntro()
    {
        Chapter<MarketEndCutscene>("MarketEnd");
        Transform cam = Host.Find("End Scene Camera").transform;
        // Records the camera's starting z, because the test needs it to pass z + 1 within 10
        // seconds.
        float z = cam.position.z;
        Play.Until(() => Engine.Log.Contains("[audio] MarketEndMusic: market_end_music"), 2, "the end music");
        Play.Until(() => cam.gameObject.activeSelf, 3, "the end scene camera");
        Play.Until(() => cam.position.z > z + 1, 10, "the camera to move back");
    }

    [Fact]
    public void ACutsceneSoundPlaysAtItsEventInItsOwnCutsceneOnly()
    {
        var chase = Chapter<ChaseCutscene>("Chase");
        CatchUp(chase, 19);
        TalkUntil(chase, E.TRIGGER_BEES);
        Engine.Frames(2);
        // Assert.Single with a value requires exactly one buzz line in the whole log, not one per
        // frame.
        Assert.Single(Engine.Log, "[audio] Hornets: hornets_buzz");
        // the chase's Ananse runs too, but the laugh is the yam game's
        Assert.DoesNotContain("[audio] Ananse Laugh: ananse_laugh", Engine.Log);
    }

    // Follows Ananse once the chase reaches its wait for the player (the event at that index)
    static void CatchUp(ChaseCutscene chase, int waitAt)
    {
        // Runs 0.3-second slices for up to 30 seconds, 100 passes, and stops once eventIndex
        // passes waitAt; for waitAt 19 it stops at index 20. The loop has no assertion of its own.
        for (float t = 0; t < 30 && chase.eventIndex <= waitAt; t += 0.3f)
        {
            Engine.Run(0.3f);
            Host.Press("Fire");
            CloseFacts();
        }
        NavMeshAgent ananse = Host.Find("Ananse").GetComponent<NavMeshAgent>();
        // Ananse is followed only after his agent's velocity is exactly zero.
        Play.Until(() => ananse.velocity == Vector3.zero, 10, "Ananse to stop");
        // A spot 6 units off in x and z from the stopped Ananse counts as caught up.
        Put(Player.transform, ananse.transform.position + new Vector3(6, 0, 6));
    }

    // Grabs a yam with the mask (E), harvesting a plant first when none lies about, then throws it
    // at the basket (Fire2) once the cutscene waits for it and Ananse stands still
    static void ThrowAYam(YamCutscene yam, E waitingFor)
    {
        ThrowObject thrower = Manager.Instance.thrower;
        Targeter targeter = Manager.Instance.targeter;
        // Records the starting dunk count and event index, so the throw is judged by a rise in
        // dunks and TalkUntil looks only past the current event.
        int dunks = Manager.Instance.spawner.DunkCount, from = yam.eventIndex;
        // Makes up to six tries of 2 seconds each to get a yam in hand; a try that bursts a plant
        // leaves loose yams for the next try.
        for (int i = 0; i < 6 && !thrower.heldObject; i++)
        {
            // Loose yams come first, nearest first: active objects on layer 11 with a YamSplatter
            // that have no parent or sit under YamSpawner. After them come active objects tagged
            // Yam on layer 9. First picks the nearest loose yam if there is one, otherwise the
            // first object of the second group, and throws if both groups are empty.
            Transform yamAtHand = Engine.AllObjects().Where(g => g.activeInHierarchy && g.layer == 11 && g.GetComponent<YamSplatter>() && (!g.transform.parent || g.transform.parent.name == "YamSpawner"))
                .OrderBy(g => Vector3.Distance(g.transform.position, Player.transform.position)).Concat(Engine.AllObjects().Where(g => g.activeInHierarchy && g.CompareTag("Yam") && g.layer == 9)).First().transform;
            Face(yamAtHand);
            Host.Press("E");
            Engine.Run(2);
        }
        Assert.NotNull(thrower.heldObject);
        TalkUntil(yam, waitingFor, 30, from);
        NavMeshAgent ananse = Host.Find("Ananse").GetComponent<NavMeshAgent>();
        // A velocity of exactly zero marks Ananse at rest at a point of his pattern.
        Play.Until(() => ananse.velocity == Vector3.zero, 10, "Ananse to rest");
        // Cycling may pass other targets first, so up to four presses are allowed to reach the
        // basket.
        for (int i = 0; i < 4 && !(targeter.currentTarget && targeter.currentTarget.name == "BasketTarget"); i++) Host.Press("Target");
        Host.Press("Fire2");
        // Success is any rise above the dunk count recorded at the start, within 3 seconds.
        Play.Until(() => Manager.Instance.spawner.DunkCount > dunks, 3, "the yam in the basket");
    }

    // Steps up to a thing so that the camera looks at it, as the user walks and turns to it
    static void Face(Transform thing)
    {
        Vector3 ahead = Camera.main.transform.forward;
        // The forward vector is flattened so the step back is horizontal and the player keeps its
        // own height.
        ahead.y = 0;
        // Puts the player 2 units behind the thing along the camera's flat forward. For example,
        // forward (0, -0.5, 1) flattens to (0, 0, 1), so a thing at (4, 1, 10) puts the player at
        // (4, y, 8).
        Put(Player.transform, new Vector3(thing.position.x, Player.transform.position.y, thing.position.z) - ahead.normalized * 2);
        // Two frames let the new position take effect before the next input.
        Engine.Frames(2);
    }
}
