/*
 * Drives the Marketplace scene. Market starts it with an optional saved inventory and the father's
 * cutscene turned off. TalkTo places the player before a character and presses through the
 * dialogue, and Click follows each click with a frame. The tests cover the father's cutscene, the
 * drum game, the Adinkra cloth game (placing, moving, coloring, deleting and saving symbols), the
 * ending, the blocker, villager dialogue and the unlocks an inventory brings. OpenClothGame is
 * shared with the mail tests, which carry on from the opened cloth game.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class MarketplaceTests
{
    // The market with the father's cutscene left out, the player free, as after it has played.
    static string Market(params string[] inventory)
    {
        // Play.Start returns the folder that holds inventory.txt. The file is written before any
        // frame runs, and the collected-symbols test shows that the listed symbols come out
        // unlocked.
        string dir = Play.Start("Marketplace");
        if (inventory.Length > 0) File.WriteAllLines(Path.Combine(dir, "inventory.txt"), inventory);
        Host.Find("CutsceneManager").GetComponent<DadMarketCutscene>().enabled = false;
        Engine.Frames(2);
        return dir;
    }

    // Walks up to someone (as the editor would put the player there), facing them, and talks to the end.
    static void TalkTo(string who, int fires = 3)
    {
        Transform cam = Camera.main.transform, person = Host.Find(who).transform;
        // This is the camera's forward with Y dropped, so the player is set 3 units from the
        // person on the camera's side, level with them and 0.1 above, facing them as the camera
        // does.
        Vector3 back = cam.forward; back.y = 0;
        Host.Find("Player").transform.position = person.position - back.normalized * 3 + Vector3.up * 0.1f;
        Engine.Frames(3);
        // Each Fire press gets two frames for the dialogue to advance. The default three presses
        // reach the end, while the villager test passes two to stop on a page.
        for (int i = 0; i < fires; i++) { Host.Press("Fire"); Engine.Frames(2); }
    }

    // A user's click, then the frame that follows it (a hand clicks at most once a frame).
    internal static void Click(string path) { Play.Click(path); Engine.Frame(); }

    static bool Active(string path) => Host.Find(path).activeInHierarchy;
    static string Text(string path) => Host.Find(path).GetComponent<Text>().text;

    [Fact]
    public void FathersCutscenePlaysThroughAndLeavesThePlayerFree()
    {
        Play.Start("Marketplace");
        Play.Until(() => Text("Canvas/DialoguePanel/Name") == "Father", 5, "the father speaks");
        var dad = Host.Find("CutsceneManager").GetComponent<DadMarketCutscene>();
        // E advances the father's lines: up to 20 presses half a second apart, stopping as soon as
        // the cutscene component disables itself.
        for (int i = 0; i < 20 && dad.enabled; i++) { Host.Press("E"); Engine.Run(0.5f); }
        Play.Until(() => !dad.enabled, 5, "the cutscene's end");
        Assert.False(Active("Canvas/DialoguePanel"));
        Vector3 at = Host.Find("Player").transform.position;
        // Holding W for one second must move the player more than a unit, which shows control has
        // been handed back.
        Input.Hold("W");
        Engine.Run(1);
        Input.Release("W");
        Assert.True(Vector3.Distance(at, Host.Find("Player").transform.position) > 1);
    }

    [Fact]
    public void DrumsRepeatedScoreTheResultAndUnlockDonoOnce()
    {
        string dir = Market();
        TalkTo("Drummer");
        Assert.True(Active("Canvas/DrumGameConfirmation/Yes"));
        Click("Canvas/DrumGameConfirmation/Yes");
        Assert.False(Active("Canvas/DrumGameConfirmation/Yes"));
        Click("Canvas/Dono/Easy");
        var drum = Host.Find("Canvas/Dono").GetComponent<DrumGame>();
        // Index 0 is empty, so a move's name, 1 to 4, indexes its drum key directly.
        string[] keys = { "", "Drum - A", "Drum - W", "Drum - D", "Drum - S" };
        bool missed = false;
        for (int turn = 0; turn < 5; turn++)
        {
            Play.Until(() => drum.playersTurn, 10, "the player's turn");
            if (!missed)
            {
                missed = true;
                // name % 4 + 1 is always a different drum from the first move (1 gives 2, 2 gives
                // 3, 3 gives 4, 4 gives 1), so this press is a sure miss and its highlight turns
                // red.
                Host.Press(keys[drum.ai_moves[0].name % 4 + 1]);
                Assert.Equal("highlight_red", Host.Find("Canvas/Dono/Drum " + (drum.ai_moves[0].name % 4 + 1) + " Highlight").GetComponent<Image>().sprite.name);
                // The miss does not use up a turn, so five full replays still follow it.
                turn--;
                continue;
            }
            // Replays the whole sequence 0.3 seconds apart. It iterates a copy because the
            // drummer's list grows as the game goes on.
            foreach (var move in drum.ai_moves.ToList()) { Host.Press(keys[move.name]); Engine.Run(0.3f); }
        }
        Play.Until(() => Active("Canvas/Dono/Win Panel"), 2, "the result");
        Assert.Equal("You are an adequate drummer!", Text("Canvas/Dono/Win Panel/Title"));
        Assert.Equal("Your final score is: 4/5", Text("Canvas/Dono/Win Panel/Final Score"));
        Assert.Equal("dono_adequate", Host.Find("Canvas/Dono/Win Panel/Adinkra").GetComponent<Image>().sprite.name);
        // Winning writes Dono, and only Dono, to the saved inventory, and removes its locks in
        // both the cloth game and the inventory panel.
        Assert.Equal(new[] { "Dono" }, File.ReadAllLines(Path.Combine(dir, "inventory.txt")));
        Assert.Null(Host.Find("Adinkra Cloth Game/Adinkra Panel/Panel/Dono/Lock"));
        Assert.Null(Host.Find("Inventory Panel/Adinkra Panel/Panel 1/Panel/Dono button/Lock"));
        Assert.True(Host.Find("Adinkra Cloth Game/Adinkra Panel/Panel/Dono").GetComponent<Button>().enabled);
        // Two more seconds show the finished game stays still: no new moves, time not paused and
        // no drum highlight left on.
        Engine.Run(2);
        Assert.Equal(5, drum.ai_moves.Count); // the drummer plays no more after the result
        Assert.Equal(1, Time.timeScale);
        Assert.False(drum.drum1H.GetComponent<Image>().enabled || drum.drum2H.GetComponent<Image>().enabled || drum.drum3H.GetComponent<Image>().enabled || drum.drum4H.GetComponent<Image>().enabled);

        Click("Canvas/Dono/Reset");
        Click("Canvas/Dono/Easy");
        Play.Until(() => drum.playersTurn, 10, "the player's turn");
        Host.Press(keys[drum.ai_moves[0].name]);
        // Resetting while a drummer turn is pending must cancel it: two seconds later no moves
        // have been added and time runs normally.
        Click("Canvas/Dono/Reset"); // while the drummer's next turn is pending
        Engine.Run(2);
        Assert.Empty(drum.ai_moves);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ClothmakersOfferOpensTheClothGameAndCancelLeavesIt()
    {
        Market();
        TalkTo("Clothmaker");
        Click("Canvas/KenteConfirmation/Yes");
        Assert.True(Active("Adinkra Cloth Game/Control Panel"));
        // While the cloth game is open, the player object is inactive.
        Assert.False(Active("Player"));
        Input.PlugController(true);
        Engine.Frames(2);
        Assert.True(Host.Find("Adinkra Cloth Game/Cloth Panel/ClothSlider").GetComponent<ControllerSlider>().IsSelected);
        // Target moves the controller's choice from the cloth slider to the symbol slider.
        Host.Press("Target");
        Slider symbols = Host.Find("Adinkra Cloth Game/Adinkra Panel/AdinkraSlider").GetComponent<Slider>();
        Assert.True(symbols.GetComponent<ControllerSlider>().IsSelected);
        float before = symbols.value;
        Input.SetAxis("RightJoystickY", -1);
        Engine.Frames(5);
        Input.SetAxis("RightJoystickY", 0);
        Assert.True(symbols.value < before); // the right stick moves the chosen slider
        Host.Press("Cancel");
        Assert.False(Active("Adinkra Cloth Game/Control Panel"));
        Assert.True(Active("Player"));
        Assert.Equal(1, Time.timeScale);
        Engine.Run(1);
        // After a second the camera is back within a unit of the player's view.
        Assert.True(Vector3.Distance(Camera.main.transform.position, Host.Find("Player/Main View").transform.position) < 1);
    }

    internal static Transform OpenClothGame(params string[] inventory)
    {
        Market(inventory);
        TalkTo("Clothmaker");
        Click("Canvas/KenteConfirmation/Yes");
        return Host.Find("Adinkra Cloth Game").transform;
    }

    [Fact]
    public void SymbolsArePlacedSelectedMovedRotatedColoredAndDeleted()
    {
        Transform game = OpenClothGame("Sankofa", "Dwennimmen");
        Transform cloth = game.Find("Cloth Workspace/adinkra1");
        Click("Adinkra Cloth Game/Adinkra Panel/Panel/Sankofa");
        Transform sankofa = game.Find("Cloth Workspace/Selected/Sankofa");
        // A new symbol goes to the first slot of the active cloth, child 0 of adinkra1, and
        // becomes selected, with a red frame around a black symbol.
        Assert.Equal(cloth.GetChild(0).position, sankofa.position);
        Assert.Equal(Color.red, sankofa.GetComponent<Image>().color);
        Assert.Equal(Color.black, sankofa.GetChild(0).GetComponent<Image>().color);
        Click("Adinkra Cloth Game/Control Panel/Right");
        Click("Adinkra Cloth Game/Control Panel/Rotate");
        Assert.Equal(cloth.GetChild(1).position, sankofa.position);
        // Right moves the symbol one slot, to child 1. Rotate leaves it at 270 degrees about Z,
        // compared to three decimals.
        Assert.Equal(270, sankofa.localEulerAngles.z, 3);

        Click("Adinkra Cloth Game/Adinkra Panel/Panel/Dwennimmen");
        Click("Adinkra Cloth Game/Control Panel/Gold");
        // Slot 0 is free again, so the second symbol takes it. Choosing it moves Sankofa under
        // NotSelected and turns Sankofa's frame black.
        Assert.Equal(cloth.GetChild(0).position, game.Find("Cloth Workspace/Selected/Dwennimmen").position);
        Assert.Equal(sankofa.parent, game.Find("Cloth Workspace/NotSelected"));
        Assert.Equal(Color.black, sankofa.GetComponent<Image>().color);
        Click("Adinkra Cloth Game/Cloth Workspace/NotSelected/Sankofa");
        Engine.Frames(2);
        Assert.Equal(Color.red, sankofa.GetComponent<Image>().color);
        // Gold stays on Dwennimmen after the selection moves away from it.
        Assert.Equal(new Color(1, 0.84f, 0), game.Find("Cloth Workspace/NotSelected/Dwennimmen").GetComponent<Image>().color);
        Click("Adinkra Cloth Game/Control Panel/Delete");
        Engine.Frame();
        Assert.Null(game.Find("Cloth Workspace/Selected/Sankofa"));
        // The array holds one entry per slot. After the delete, only slot 0, held by Dwennimmen,
        // is taken, and nothing is selected.
        Assert.Equal(new[] { 1, 0, 0, 0, 0, 0, 0, 0 }, game.Find("Control Panel").GetComponent<AdinkraController>().spaces);
        Assert.False(game.Find("Control Panel").GetComponent<AdinkraController>().isSelected);
    }

    [Fact]
    public void AFullClothRefusesASymbolClearEmptiesItAndAnotherClothChangesTheLayout()
    {
        Transform game = OpenClothGame("Dono");
        AdinkraController controller = game.Find("Control Panel").GetComponent<AdinkraController>();
        // Seven clicks go to a cloth that holds six symbols: the seventh is refused, and no symbol
        // is left selected.
        for (int i = 0; i < 7; i++) Click("Adinkra Cloth Game/Adinkra Panel/Panel/Dono");
        Engine.Frame();
        Transform workspace = game.Find("Cloth Workspace");
        Assert.Equal(6, workspace.Find("Selected").childCount + workspace.Find("NotSelected").childCount);
        Assert.False(controller.isSelected);
        Click("Adinkra Cloth Game/Cloth Workspace/NotSelected/Dono");
        Click("Adinkra Cloth Game/Control Panel/Clear");
        Engine.Frame();
        Assert.Equal(0, workspace.Find("Selected").childCount + workspace.Find("NotSelected").childCount);
        Assert.False(controller.isSelected);
        // Choosing cloth 3 swaps the active layout to adinkra3; a new symbol there then moves Down
        // onto its child 5.
        Click("Adinkra Cloth Game/Cloth Panel/Cloth 3");
        Assert.True(Active("Adinkra Cloth Game/Cloth Workspace/adinkra3"));
        Assert.False(Active("Adinkra Cloth Game/Cloth Workspace/adinkra1"));
        Click("Adinkra Cloth Game/Adinkra Panel/Panel/Dono");
        Click("Adinkra Cloth Game/Control Panel/Down");
        Assert.Equal(workspace.Find("adinkra3").GetChild(5).position, workspace.Find("Selected/Dono").position);
    }

    [Fact]
    public void SaveWritesTheClothPictureAsAJpgInTheTypedFolder()
    {
        OpenClothGame("Dwennimmen");
        Click("Adinkra Cloth Game/Adinkra Panel/Panel/Dwennimmen");
        Click("Adinkra Cloth Game/Control Panel/Save Cloth");
        string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-tests", "cloth-" + System.Guid.NewGuid().ToString("N"))).FullName;
        Host.Command("type Adinkra Cloth Game/Control Panel/Save Panel/Folder " + folder);
        Click("Adinkra Cloth Game/Control Panel/Save Panel/Save");
        byte[] jpg = File.ReadAllBytes(Path.Combine(folder, "AdinkraCloth.jpg"));
        // The file must begin with the JPEG start-of-image marker.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpg.Take(2));
        // The search runs from index 2 over Length - 10 positions, so i + 8 stays inside the file,
        // and stops at the baseline start-of-frame marker.
        int sof = Enumerable.Range(2, jpg.Length - 10).First(i => jpg[i] == 0xFF && jpg[i + 1] == 0xC0);
        // In that frame header the height sits at offsets 5 and 6 and the width at 7 and 8,
        // big-endian, so bytes 0x02 and 0x00 give 512.
        Assert.Equal(512, jpg[sof + 5] << 8 | jpg[sof + 6]);
        Assert.Equal(512, jpg[sof + 7] << 8 | jpg[sof + 8]);
        Engine.Frame();
        // A frame later, a clone of the workspace, holding the placed symbol, is kept under Cloth
        // Copy.
        Assert.NotNull(Host.Find("Cloth Copy/Cloth Workspace(Clone)/Selected/Dwennimmen"));
    }

    [Fact]
    public void AFolderThatDoesNotExistShowsTheErrorPanel()
    {
        OpenClothGame();
        Click("Adinkra Cloth Game/Control Panel/Save Cloth");
        Host.Command("type Adinkra Cloth Game/Control Panel/Save Panel/Folder " + Path.Combine(Path.GetTempPath(), "no-such-folder-here"));
        Click("Adinkra Cloth Game/Control Panel/Save Panel/Save");
        // A missing folder swaps the save panel for the error panel and disables the save panel's
        // Save button.
        Assert.True(Active("Adinkra Cloth Game/Control Panel/Save Error Panel"));
        Assert.False(Active("Adinkra Cloth Game/Control Panel/Save Panel"));
        Assert.False(Host.Find("Adinkra Cloth Game/Control Panel/Save Panel/Save").GetComponent<Button>().interactable);
    }

    [Fact]
    public void FathersTalkOpensTheDoorPanelAndTheMarketsEndGoesBackToTheMenu()
    {
        Market();
        TalkTo("Father");
        Click("Canvas/EndSceneConfirmation/Yes");
        // Waits for the end music in the engine log, then for Ananse's first line in the intro
        // text, with the end camera active.
        Play.Until(() => Engine.Log.Contains("[audio] Market End Music: market_end_music"), 2, "the end music");
        Play.Until(() => Text("Canvas/Intro Text").StartsWith("Stories need conflict"), 5, "Ananse's first line");
        Assert.True(Active("End Scene Camera"));
        Play.Until(() => Active("Canvas/Coming Soon Panel"), 30, "coming soon");
        Play.Until(() => Play.Scene == "Menu", 20, "the menu");
        Assert.Equal(4, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void TheBlockerButtonRemovesTheBlockerAndTextureMemoryIsLogged()
    {
        Market();
        // This line is logged when the market starts, before any click.
        Assert.Contains("Texture: Cloth Render Texture : hideFlags: None: Memory: 1.048576", Engine.Log);
        Click("Canvas/Remove Blocker");
        Engine.Frame();
        // GameObject.Find sees only active objects, so the blocker is either gone or deactivated.
        Assert.Null(GameObject.Find("Blocker"));
    }

    [Fact]
    public void AVillagerTalksPageByPageAndWalkingAwayEndsIt()
    {
        Market();
        // Two presses leave the dialogue open on a page.
        TalkTo("Villagers/Market Woman", 2);
        Assert.Equal("Market Woman", Text("Canvas/DialoguePanel/Name"));
        Assert.Equal("My yams are the biggest in the market.", Text("Canvas/DialoguePanel/Text"));
        // Moving 20 units back along Z takes the player out of the conversation, and within three
        // frames the panel closes.
        Host.Find("Player").transform.position += new Vector3(0, 0, -20);
        Engine.Frames(3);
        Assert.False(Active("Canvas/DialoguePanel"));
    }

    [Fact]
    public void SymbolsCollectedInTheVillageAreUnlockedInTheMarket()
    {
        Market("Sankofa");
        // A saved Sankofa loses its lock in both panels, while Dwennimmen, which was not saved,
        // keeps its lock.
        Assert.Null(Host.Find("Adinkra Cloth Game/Adinkra Panel/Panel/Sankofa/Lock"));
        Assert.NotNull(Host.Find("Adinkra Cloth Game/Adinkra Panel/Panel/Dwennimmen/Lock"));
        Assert.Null(Host.Find("Inventory Panel/Adinkra Panel/Panel 1/Panel/Sankofa button/Lock"));
    }

    [Fact]
    public void DrumHintsShowTheControllerButtonsWithAControllerPluggedIn()
    {
        Market();
        Input.PlugController(true);
        Engine.Frames(2);
        // With a controller plugged in, each drum's hint shows the controller button and hides the
        // keyboard key.
        Assert.True(Host.Find("Canvas/Dono/Drum 1 Button").GetComponent<Text>().enabled);
        Assert.False(Host.Find("Canvas/Dono/Drum 1 Key").GetComponent<Text>().enabled);
    }
}
