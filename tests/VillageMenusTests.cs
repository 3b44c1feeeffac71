/*
 * Checks the Village's menus and world systems with the cutscenes switched off: pausing,
 * collecting a symbol and saving it, the information panel's pages, the minimap, sound zones,
 * controller hints and the hornets. Each test starts a fresh game through Play.StartFree and runs
 * half a second so the scene can settle. It then gives input through Host and Input, and reads
 * results from the scene objects, from the audio lines in Engine.Log and, for the symbol, from the
 * inventory file in the test's data folder.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class VillageMenusTests
{
    static string Text(string path) => Host.Find(path).GetComponent<Text>().text;
    /// <summary>
    /// The pattern match makes a missing object count as not shown instead of throwing.
    /// activeInHierarchy also counts an active child of a hidden parent as not shown.
    /// </summary>
    static bool Shown(string path) => Host.Find(path) is GameObject g && g.activeInHierarchy;
    /// <summary>
    /// Found by tag on each use, so it follows the player rebuilt by a new scene load.
    /// </summary>
    static Transform Player => GameObject.FindWithTag("Player").transform;

    [Fact]
    public void PauseStopsTheWorldAndExitGoesToTheMenu()
    {
        Play.StartFree("Village");
        Engine.Run(0.5f);
        Transform villager = Host.Find("Villagers/Kwabena").transform, player = Player;
        Host.Press("Pause");
        Assert.True(Shown("Canvas/PauseMenu/Pause Panel/Resume"));
        Assert.True(Time.timeScale < 0.001f);
        Assert.True(Cursor.visible);
        // Records both positions, because neither may change during a second of held W while the
        // game is paused.
        Vector3 was = villager.position, at = player.position;
        Input.Hold("W");
        Engine.Run(1);
        Input.Release("W");
        Assert.Equal(was, villager.position);
        Assert.Equal(at, player.position);
        Play.Click("Canvas/PauseMenu/Pause Panel/Resume");
        Assert.False(Shown("Canvas/PauseMenu/Pause Panel"));
        Assert.Equal(1, Time.timeScale);
        // After one second with time running, the villager must have moved.
        Engine.Run(1);
        Assert.NotEqual(was, villager.position);
        Host.Press("Pause");
        // Unstuck leaves the pause, and one frame later time runs at scale 1 again.
        Play.Click("Canvas/PauseMenu/Pause Panel/Unstuck");
        Engine.Frame();
        Assert.Equal(1, Time.timeScale);
        Play.Free();
        Engine.Run(0.5f);
        Host.Press("Pause");
        Play.Click("Canvas/PauseMenu/Pause Panel/Exit to Menu");
        Engine.Frame();
        // One frame after Exit to Menu, the active scene is already the menu.
        Assert.Equal("Menu", Play.Scene);
    }

    [Fact]
    public void ACollectedSymbolIsUnlockedSavedAndGoneNextTime()
    {
        // The returned data folder lets the test read the saved inventory file.
        string data = Play.StartFree("Village");
        Engine.Run(0.5f);
        // Placed one unit above the player, the symbol is picked up by walking forward within 2
        // seconds.
        Host.Find("Sankofa").transform.position = Player.position + Vector3.up;
        Input.Hold("W");
        Play.Until(() => Host.Find("Sankofa") == null, 2, "the symbol to be collected");
        Input.Release("W");
        Assert.Contains("[audio] One shot audio: adinkra_collect", Engine.Log);
        // After this pickup the inventory file holds exactly the one line "Sankofa".
        Assert.Equal(new[] { "Sankofa" }, File.ReadAllLines(Path.Combine(data, "inventory.txt")));
        Assert.True(Shown("Canvas/Inventory Tutorial"));
        Assert.True(Shown("Canvas/First Adinkra Panel/Panel"));
        // The lock over the symbol's button is gone, so Host.Find returns null for it.
        Assert.Null(Host.Find("Sankofa button/Lock"));
        Play.Click("Canvas/First Adinkra Panel/Panel/OK");
        Engine.Frame();
        // OK on the first-symbol panel opens the inventory with the new symbol showing.
        Assert.True(Shown("Canvas/Inventory Panel/Background"));
        Assert.Equal("Sankofa", Text("Canvas/Inventory Panel/Adinkra Name"));
        Assert.StartsWith("Go back and get it", Text("Canvas/Inventory Panel/Adinkra Description"));
        Host.Press("Cancel");
        Assert.False(Shown("Canvas/Inventory Panel/Background"));

        // Calling Host.Start again without Setup keeps the same data folder, so the saved
        // inventory is read back. The collected symbol is gone from the world and its button stays
        // unlocked, while Gye Nyame, not collected, is still in the world and locked.
        Host.Start("Village");
        Engine.Run(0.5f);
        Assert.Null(Host.Find("Sankofa"));
        Assert.NotNull(Host.Find("Gye Nyame"));
        Assert.Null(Host.Find("Sankofa button/Lock"));
        Assert.NotNull(Host.Find("Gye Nyame button/Lock"));
    }

    [Fact]
    public void TheYamFactsTurnTheirPagesAndEscapeClosesThem()
    {
        Play.StartFree("Village");
        Engine.Run(0.5f);
        // What the mother's cutscene does when it shows the yam facts
        GameObject menu = Host.Find("InformationMenu");
        // Type 1 and the page-one key set what the panel shows, and ToggleActive then opens it.
        menu.GetComponent<InformationPanelManager>().SetInformationType(1);
        menu.GetComponent<InformationPanelManager>().SetInformationText("YAMS_INFORMATION_PAGE1");
        menu.GetComponent<InformationPanelMenu>().ToggleActive();
        Engine.Frame();
        // Pages count from 1, so the first of two pages reads "1/2", and Previous is hidden on it.
        Assert.Equal("1/2", Text("InformationMenu/Information Panel/Page"));
        Assert.False(Shown("Information Panel/Previous"));
        Play.Click("InformationMenu/Information Panel/Next");
        // The shorter paths starting "Information Panel/" find the same panel under
        // InformationMenu.
        Assert.Equal(TextDefinitions.UI_TEXT["YAMS_INFORMATION_PAGE2"], Text("Information Panel/Text"));
        Assert.Equal("2/2", Text("Information Panel/Page"));
        Assert.False(Shown("Information Panel/Next"));
        Assert.Equal("YAMS_INFO2", Host.Find("Information Panel/Image").GetComponent<Image>().sprite.name);
        // Escape hides the panel and sets the time scale back to 1.
        Host.Press("Escape");
        Assert.False(Shown("Information Panel"));
        Assert.Equal(1, Time.timeScale);
        // J reopens the panel at the page it was left on, 2/2, where Previous is shown.
        Host.Press("J");
        Assert.True(Shown("Information Panel/Previous"));
        Assert.Equal("2/2", Text("Information Panel/Page"));
    }

    [Fact]
    public void TheMinimapFollowsThePlayerAndNamesTheArea()
    {
        Play.StartFree("Village");
        Engine.Run(0.5f);
        Player.position = new Vector3(-9, 0, 7);
        Engine.Run(0.5f);
        Vector3 cam = Host.Find("Minimap Camera").transform.position;
        // The minimap camera sits at the player's x and z, 100 units up, so (-9, 0, 7) gives (-9,
        // 100, 7).
        Assert.Equal((-9f, 100f, 7f), (cam.x, cam.y, cam.z));
        // The player icon sits at height 50, checked to 3 decimal places.
        Assert.Equal(50, Player.Find("Minimap Icon Spawner/Player Icon(Clone)").transform.position.y, 3);
        Assert.Equal("Yam Field", Host.Find("MinimapMenu").GetComponent<MinimapLocationManager>().MinimapLocationText.text);
        Host.Press("Pause");
        // Pausing hides the minimap.
        Assert.False(Host.Find("MinimapMenu").GetComponent<MinimapMenu>().Minimap.activeSelf);
    }

    [Fact]
    public void ZonesLoopTheirSoundWhileThePlayerIsInside()
    {
        Play.StartFree("Village");
        Engine.Run(0.5f);
        // The point (-40, 0, 0) lies in the forest zone, and 0.2 seconds is enough for its loop to
        // start.
        Player.position = new Vector3(-40, 0, 0);
        Engine.Run(0.2f);
        Assert.Contains("[audio] AudioZone_BK: forest_ambience (loop)", Engine.Log);
        Player.position = new Vector3(0, 0, 0);
        Engine.Run(0.2f);
        Assert.Contains("[audio] AudioZone_BK: stop forest_ambience", Engine.Log);
        // the farm music fades out on leaving and plays at full volume again on coming back
        AudioSource farm = Host.Find("AudioZone_dadetrial").GetComponent<AudioSource>();
        Player.position = new Vector3(-9, 0, 7);
        Engine.Run(0.2f);
        Player.position = Vector3.zero;
        Engine.Run(0.5f);
        // Half a second after the player leaves, the farm volume is partway down, between 0.2 and
        // 0.8. It reaches 0 after 1.5 seconds more, and it is back at 1 within 0.2 seconds of
        // returning.
        Assert.InRange(farm.volume, 0.2f, 0.8f);
        Engine.Run(1.5f);
        Assert.Equal(0, farm.volume);
        Player.position = new Vector3(-9, 0, 7);
        Engine.Run(0.2f);
        Assert.Equal(1, farm.volume);
        // Two clicks in a row give one hit, because the drum ignores a click until its wait has
        // passed. A third click 1.6 seconds later plays again.
        Play.Click("Village Drum");
        Play.Click("Village Drum");
        Assert.Single(Engine.Log, "[audio] Village Drum: drum_hit");
        Engine.Run(1.6f);
        Play.Click("Village Drum");
        Assert.Equal(2, Engine.Log.Count(l => l == "[audio] Village Drum: drum_hit"));
        Host.Press("Grab");
        Assert.Contains("[audio] AU_PlayOneShot: grab_whoosh", Engine.Log);
    }

    [Fact]
    public void AControllerSwitchesTheHints()
    {
        Play.StartFree("Village");
        Engine.Run(0.5f);
        Input.PlugController(true);
        Engine.Frame();
        Assert.True(Host.Find("Move Controls/Controller").activeSelf);
        Assert.False(Host.Find("Move Controls/Keyboard").activeSelf);
        Assert.True(Shown("Inventory Controls/Controller"));
        Input.PlugController(false);
        Engine.Frame();
        Assert.False(Shown("Inventory Controls/Controller"));
        Assert.True(Shown("Inventory Controls/Keyboard"));
    }

    [Fact]
    public void HornetsPushThePlayerBackAndTheHiveBurstsOnAnanse()
    {
        Play.StartFree("Village");
        Engine.Run(0.5f);
        BeeTrigger bees = Host.Find("BeeTrigger 1").GetComponent<BeeTrigger>();
        // Trigger shows the hornets without the chase cutscene.
        bees.Trigger(); // as the chase cutscene's TRIGGER_BEES does
        WalkInto("BeeTrigger 1/Bees");
        // The first contact opens the one-page hornet facts.
        Assert.Equal("HORNETS", Text("Information Panel/Title"));
        Assert.Equal("1/1", Text("Information Panel/Page"));
        Host.Press("Escape");
        // The facts froze the player and took the push: coming in again, the push is felt and the facts stay away
        Player.position = At("BeeTrigger 1/Bees", 8, 0, 0);
        Engine.Frames(3);
        WalkInto("BeeTrigger 1/Bees");
        // The facts do not open a second time.
        Assert.False(Shown("Information Panel"));
        Engine.Run(0.5f);
        Vector3 away = Player.position - Host.Find("BeeTrigger 1/Bees").transform.position;
        // Half a second later the player is more than 2.5 units in +x from the hornets, on the
        // side it came in from.
        Assert.True(away.x > 2.5f, "pushed back from where the player came in");
        Assert.True(bees.bees.playerEjected);
        Engine.Run(10);
        // Ten seconds later the hornets are hidden.
        Assert.False(Shown("BeeTrigger 1/Bees"));

        GameObject hive = Host.Find("Hive");
        // With isKinematic off, the hive falls onto the basket under physics.
        hive.GetComponent<Rigidbody>().isKinematic = false; // thrown, as ThrowObject lets it go
        Host.Find("Hive").transform.position = At("AnansiBasket", 0, 0.5f, 0);
        Engine.Run(1);
        Assert.Contains("[audio] Hive: hive_burst", Engine.Log);
        // The burst hides the hive's mesh and shows Hive Bees. After 6 seconds dissipateTimer is
        // below 5, and after 5 more seconds the hive object is switched off.
        Assert.False(hive.GetComponent<MeshRenderer>().enabled);
        Assert.True(Shown("Hive Bees"));
        Engine.Run(6);
        Assert.True(hive.GetComponent<BeeTrigger>().dissipateTimer < 5);
        Engine.Run(5);
        Assert.False(hive.activeSelf);
    }

    /// <summary>
    /// Holds W while placing the player 2 units in +x from the object, so the contact happens while
    /// the player is moving. Three frames let the trigger run before W is released.
    /// </summary>
    static void WalkInto(string path)
    {
        Input.Hold("W");
        Engine.Frame();
        Player.position = At(path, 2, 0, 0);
        Engine.Frames(3);
        Input.Release("W");
    }

    static Vector3 At(string path, float dx, float dy, float dz) => Host.Find(path).transform.position + new Vector3(dx, dy, dz);
}
