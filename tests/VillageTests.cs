// The Village, part 1: what the player does there, through the scene as the program builds it.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class VillageTests
{
    /// <summary>
    /// Found by tag on each use; Targeter and Thrower are components on that same object.
    /// </summary>
    static GameObject Player => GameObject.FindWithTag("Player");
    static Targeter Targeter => Player.GetComponent<Targeter>();
    static ThrowObject Thrower => Player.GetComponent<ThrowObject>();
    static GameObject DialoguePanel => Host.Find("Canvas/DialoguePanel");
    static string Speaker => Host.Find("Canvas/DialoguePanel/Name").GetComponent<Text>().text;
    static string Said => Host.Find("Canvas/DialoguePanel/Text").GetComponent<Text>().text;
    /// <summary>
    /// Matches any audio line that contains the given text; for example, ": footstep_" matches any
    /// footstep clip.
    /// </summary>
    static bool Heard(string line) => Engine.Log.Any(l => l.StartsWith("[audio] ") && l.Contains(line));

    /// <summary>The Village with no cutscene playing, as in the editor with the cutscenes switched off.</summary>
    static void StartVillage()
    {
        Play.StartFree("Village");
        // The cutscenes are off, so Ananse's pattern is switched on by hand here.
        Host.Find("Ananse").GetComponent<AnansiBehaviour>().enabled = true; // as the yam game's pattern event does
        Engine.Frame();
    }

    /// <summary>
    /// Holds a key for the given seconds of game time, then releases it.
    /// </summary>
    static void Walk(string key, float seconds)
    {
        Input.Hold(key);
        Engine.Run(seconds);
        Input.Release(key);
    }

    static void TabTo(string name)
    {
        // Presses Target up to 8 times, stopping as soon as the named target is locked; the assert
        // then reports the last target reached.
        for (int i = 0; i < 8 && (!Targeter.currentTarget || Targeter.currentTarget.name != name); i++) Host.Press("Target");
        Assert.Equal(name, Targeter.currentTarget.name);
    }

    [Fact]
    public void WalksRunsAndJumpsWithTheCameraFollowing()
    {
        StartVillage();
        Transform player = Player.transform, cam = Camera.main.transform;
        Vector3 ahead = cam.forward;

        Walk("W", 1);
        Vector3 walked = player.position;
        // After one second of W, the player's position projected on the camera's flat forward must
        // lie between 6 and 7.5.
        Assert.InRange(Vector3.Dot(walked, new Vector3(ahead.x, 0, ahead.z).normalized), 6, 7.5f);
        // The camera stays 6 units, to 2 decimal places, from a point 1.5 units above the player.
        Assert.Equal(6, Vector3.Distance(cam.position, walked + Vector3.up * 1.5f), 2);
        Assert.True(Heard(": footstep_"));

        Engine.Run(1);
        walked = player.position;
        Input.Hold("LeftShift");
        // With LeftShift held, one second of S covers 11 to 14 units.
        Walk("S", 1);
        Input.Release("LeftShift");
        Assert.InRange(Vector3.Distance(walked, player.position), 11, 14);

        Engine.Run(1);
        Host.Press("Jump");
        Engine.Run(0.5f);
        Assert.True(Heard(": jump_"));
        // Half a second after the jump the player is above 2; after the landing sound its height
        // is 0 to one decimal place.
        Assert.True(player.position.y > 2);
        Play.Until(() => Heard(": land_"), 2, "the landing sound");
        Assert.Equal(0, player.position.y, 1);

        // slidePrevention is set to false as from the inspector, and the player must still come to
        // rest.
        Build.Inspector(Player.GetComponent<TPRBController>(), "slidePrevention", false);
        Walk("W", 1);
        // The player gets two seconds to settle, then must move less than 0.01 in the next second.
        Engine.Run(2);
        walked = player.position;
        Engine.Run(1);
        Assert.True(Vector3.Distance(walked, player.position) < 0.01f, "the player slides on at rest");
    }

    [Fact]
    public void TargetLocksOnTheNearestThenCyclesAndALongHoldClears()
    {
        StartVillage();
        Image reticle = Host.Find("Canvas/TargetReticle").GetComponent<Image>();
        Assert.False(reticle.enabled);

        Host.Press("Target");
        // The first press locks on Yam Plant 1, and the next press moves on to Yam Plant 2.
        Assert.Equal("Yam Plant 1", Targeter.currentTarget.name);
        Assert.True(reticle.enabled);
        // The reticle sits over the target's screen point, to whole pixels.
        Vector3 over = Camera.main.WorldToScreenPoint(Targeter.currentTarget.position);
        Assert.Equal(over.x, reticle.transform.position.x, 0);
        Assert.Equal(over.y, reticle.transform.position.y, 0);

        Host.Press("Target");
        Assert.Equal("Yam Plant 2", Targeter.currentTarget.name);

        // A hold of 1.3 seconds clears the target and hides the reticle.
        Input.Hold("Target");
        Engine.Run(1.3f);
        Input.Release("Target");
        Engine.Frames(2);
        Assert.Null(Targeter.currentTarget);
        Assert.False(reticle.enabled);
    }

    [Fact]
    public void TheMaskHarvestsAYamPlantAndShowsDustWhileMoving()
    {
        StartVillage();
        GameObject spawner = Host.Find("YamSpawner");
        Host.Press("Target");
        Host.Press("E");
        Play.Until(() => Host.Find("Yam Plant 1") == null, 6, "the plant to burst");
        Assert.True(Heard("Yam Plant 1: yam_burst"));
        // The burst plant leaves three yams under YamSpawner, each tagged Grabbable and on layer
        // 11.
        Assert.Equal(3, spawner.transform.childCount);
        foreach (Transform yam in spawner.transform)
        {
            Assert.Equal("Grabbable", yam.tag);
            Assert.Equal(11, yam.gameObject.layer);
        }

        Renderer mask = Host.Find("AncestorHand/AnanseMask").GetComponent<SkinnedMeshRenderer>();
        // Each R press toggles whether the mask is drawn.
        Host.Press("R");
        Assert.False(mask.enabled);
        Host.Press("R");
        Assert.True(mask.enabled);

        Transform dust = Host.Find("AncestorHand/AnanseMask/Magic Dust").transform;
        // The Magic Dust children are all off at rest and all on while A is held. They are off
        // again two frames after A is released.
        Assert.All(dust.Cast<Transform>(), d => Assert.False(d.gameObject.activeSelf));
        Input.Hold("A");
        Engine.Frames(2);
        Assert.All(dust.Cast<Transform>(), d => Assert.True(d.gameObject.activeSelf));
        Input.Release("A");
        Engine.Frames(2);
        Assert.All(dust.Cast<Transform>(), d => Assert.False(d.gameObject.activeSelf));
    }

    [Fact]
    public void TheMaskHooksTheBridgePlankIntoTheGap()
    {
        StartVillage();
        TabTo("Gap");
        Host.Press("E");
        Transform plank = Host.Find("Bridge/HookPlank").transform, hook = Host.Find("Bridge/Hook").transform;
        // The Gap's layer drops to 0 once the plank is hooked.
        Play.Until(() => Host.Find("Bridge/Gap").layer == 0, 10, "the plank to be hooked");
        // The plank is within 0.2 of the hook, and still is one second later.
        Assert.True(Vector3.Distance(plank.position, hook.position) < 0.2f);
        Engine.Run(1);
        Assert.True(Vector3.Distance(plank.position, hook.position) < 0.2f);
    }

    [Fact]
    public void AGrabbedYamThrownAtTheBasketCountsOneDunk()
    {
        StartVillage();
        Host.Press("Target");
        Host.Press("E");
        // A spawned yam below height 0.5 is taken as one that has fallen.
        Play.Until(() => Host.Find("YamSpawner/Yam") is GameObject y && y.transform.position.y < 0.5f, 8, "the yams to fall");
        // 0.7 seconds of D brings a yam into view, checked through targetLookingTowards.
        Walk("D", 0.7f);
        Engine.Run(0.5f);
        Assert.Equal("Yam", Targeter.targetLookingTowards.name);
        Host.Press("E");
        Play.Until(() => Thrower.heldObject, 5, "the yam to be grabbed");
        Play.Until(() => Host.Find("AncestorHand").GetComponent<AncestorHand>().onBack, 5, "the yam on the back");

        // Face Ananse and throw while he stands and calls out
        Host.Press("W");
        // The throw waits until Ananse is talking, because that is when he stands still.
        Play.Until(() => DialoguePanel.activeSelf && Speaker == "Ananse", 10, "Ananse to stop and talk");
        TabTo("BasketTarget");
        Host.Press("Fire2");
        // The throw empties the hand at once.
        Assert.Null(Thrower.heldObject);
        Transform mask = Host.Find("AncestorHand").transform, hold = Host.Find("SpiritHoldPos").transform;
        // Right after the throw the mask is more than 0.5 from its hold, and it gets there within
        // 2 seconds.
        Assert.True(Vector3.Distance(mask.position, hold.position) > 0.5f, "the mask glides back to the hand");
        Play.Until(() => Vector3.Distance(mask.position, hold.position) < 0.01f, 2, "the mask in the hand");
        Play.Until(() => Singleton<Manager>.Instance.spawner.DunkCount > 0, 3, "the yam in the basket");
        // One more second checks that the count stays at one.
        Engine.Run(1);
        Assert.Equal(1, Singleton<Manager>.Instance.spawner.DunkCount);
    }

    [Fact]
    public void AnanseWalksHisPatternWaitsTalksAndLoops()
    {
        StartVillage();
        Transform ananse = Host.Find("Ananse").transform;
        Vector3 first = Host.Find("Ananse Waypoints/Ananse Waypoint 1").transform.position;
        // Ananse speaks his first line as soon as the scene starts.
        Assert.True(DialoguePanel.activeSelf);
        Assert.Equal("Ananse", Speaker);
        Assert.Equal("Ha! Throw me a yam if you can!", Said);
        // 2.2 seconds later the line is gone and he is within 0.5 of his first waypoint.
        Engine.Run(2.2f);
        Assert.False(DialoguePanel.activeSelf);
        Assert.True(Vector3.Distance(ananse.position, first) < 0.5f);

        Play.Until(() => DialoguePanel.activeSelf, 10, "Ananse at his second point");
        Assert.Equal("Over here, child!", Said);
        Assert.True(Vector3.Distance(ananse.position, Host.Find("Ananse Waypoint 2").transform.position) < 0.5f);
        Play.Until(() => DialoguePanel.activeSelf && Said == "Too slow! Try again!", 10, "Ananse at his last point");
        // After his last point he returns to his first, so the pattern loops.
        Play.Until(() => Vector3.Distance(ananse.position, first) < 0.5f, 10, "Ananse back at his first point");
    }

    [Fact]
    public void TheSpiderWaitsToBeSpokenToThenLeadsAlongItsWaypoints()
    {
        StartVillage();
        Transform spider = Host.Find("AI_Spider").transform;
        Text box = Host.Find("AI_Spider/WorldTextBox/Text").GetComponent<Text>();
        Vector3 start = spider.position;
        // For one second, with no one speaking to it, the spider does not move.
        Engine.Run(1);
        Assert.Equal(start, spider.position);

        // 0.4 seconds of A brings the player close enough for Interact.
        Walk("A", 0.4f);
        Host.Press("Interact");
        Play.Until(() => box.enabled && box.text == TextDefinitions.UI_TEXT["AI_SPIDER_TEXT1"], 10, "the first text");
        Play.Until(() => box.enabled && box.text == TextDefinitions.UI_TEXT["AI_SPIDER_TEXT2"], 10, "the second text");
        Vector3 last = Host.Find("Spider Waypoints/Spider Waypoint 6").transform.position;
        Play.Until(() => Vector3.Distance(spider.position, last) < 0.5f, 10, "the last waypoint");
        // At the last waypoint the third text shows, and the spider is still there two seconds
        // later.
        Assert.Equal(TextDefinitions.UI_TEXT["AI_SPIDER_TEXT3"], box.text);
        Engine.Run(2);
        Assert.True(Vector3.Distance(spider.position, last) < 0.5f);
    }

    [Fact]
    public void AVillagerTalksPageByPageAndStopsWhenThePlayerWalksAway()
    {
        StartVillage();
        // Ananse's call must end first so the panel is free for the elder.
        Play.Until(() => !DialoguePanel.activeSelf, 3, "Ananse's first call to end");
        Walk("W", 0.8f);
        Engine.Run(0.5f);
        // Fire near the elder opens the talk, and each further press turns a page until the last
        // press closes it.
        Host.Press("Fire");
        Assert.True(DialoguePanel.activeSelf);
        Assert.Equal("Elder", Speaker);
        Assert.Equal("Akwaaba, child. The yams are ready in the field.", Said);
        Host.Press("Fire");
        Host.Press("Fire");
        Assert.Equal("Go well.", Said);
        Host.Press("Fire");
        Assert.False(DialoguePanel.activeSelf);

        Engine.Run(2.1f); // the wait before the same villager talks again
        Host.Press("Fire");
        Assert.True(DialoguePanel.activeSelf);
        // Walking away for half a second closes the panel.
        Walk("S", 0.5f);
        Assert.False(DialoguePanel.activeSelf);
    }

    [Fact]
    public void AMoverWaitsAtEachEndAndTheLoadingZoneLoadsTheMarket()
    {
        StartVillage();
        Transform mover = Host.Find("Moving Target").transform;
        float start = mover.position.x;
        // After 3.2 seconds the mover is 6 units along +x, to whole units.
        Engine.Run(3.2f);
        Assert.Equal(start + 6, mover.position.x, 0);
        // The wait at the far end is SecondsFromPosition plus half a second. 0.3 seconds before it
        // ends the mover is still there, and one second later it is back below start + 5.
        float wait = Thrower.SecondsFromPosition(mover.position) + 0.5f;
        Engine.Run(wait - 0.3f);
        Assert.Equal(start + 6, mover.position.x, 0);
        Engine.Run(1);
        Assert.True(mover.position.x < start + 5);

        // Three seconds of S reach the loading zone.
        Walk("S", 3);
        Play.Until(() => Play.Scene == "Marketplace", 2, "the Marketplace");

        // A mover turned a quarter round goes its distance along its own right axis (world -Z) and waits there
        Play.StartFree("Village");
        mover = Host.Find("Moving Target").transform;
        mover.rotation = Quaternion.Euler(0, 90, 0);
        Vector3 from = mover.position;
        Engine.Run(3.2f);
        wait = Thrower.SecondsFromPosition(mover.position) + 0.5f;
        Engine.Run(wait - 0.3f);
        // x stays the same to one decimal place, while z drops by 6.
        Assert.Equal(from.x, mover.position.x, 1);
        Assert.Equal(from.z - 6, mover.position.z, 0);
    }

    [Fact]
    public void TheNameFromTheCharacterSelectIsThePlayersInTheDialoguePanel()
    {
        // The name is stored after Setup and before Host.Start, so the Village is built with it.
        Host.Setup(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N")));
        Engine.Echo = false;
        PlayerPrefs.SetString("name", "Adwoa"); // as the birthday screen stores it
        Host.Start("Village");
        foreach (SankofaCutscene c in Object.FindObjectsOfType<SankofaCutscene>()) c.enabled = false;
        Engine.Frame();
        // The player object takes the stored name.
        Assert.Equal("Adwoa", Player.name);
        // as a cutscene makes the player speak
        Singleton<Manager>.Instance.dialogueManager.StartTalking(Player.transform, "Yes, mother.", false);
        Assert.Equal("Adwoa", Speaker);
    }
}
