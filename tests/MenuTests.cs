/*
 * Checks the Menu scene: the Play button's fade and scene load, an out-of-range level, Quit, the
 * options panel's pause and volume, a chapter button, the start-up cleanup of the saved inventory
 * and menu music, and the controller cursor. Each test starts its scene through the shared host
 * and runs frames or time before checking scenes, objects, log lines and engine state.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class MenuTests
{
    [Fact]
    public void PlayFadesToBlackThenLoadsTheCharacterSelect()
    {
        Play.Start("Menu");
        Engine.Frames(2);
        Play.Click("Canvas/Play");
        Engine.Run(0.5f);
        float halfway = Host.Find("Canvas/Overlay").GetComponent<Image>().color.a;
        // Half a second into the fade, the overlay is partly dark, with alpha between 0.3 and 0.7,
        // and the menu is still loaded. By 1.1 seconds the next scene has loaded.
        Assert.InRange(halfway, 0.3f, 0.7f);
        Assert.Equal("Menu", Play.Scene);
        Engine.Run(0.6f);
        Assert.Equal("CharacterSelect", Play.Scene);
        // The click sound is logged as an audio line.
        Assert.Contains("[audio] ButtonSounds: button_click", Engine.Log);
    }

    [Fact]
    public void ALevelOutOfRangeLoadsTheFirstLevel()
    {
        Play.Start("CharacterSelect");
        var loader = new GameObject("LevelLoader").AddComponent<LoadLevel>();
        // Level 9 is past the five scenes in the build, so the loader logs it, and 1.2 seconds
        // later the active scene is index 0.
        loader.loadLevel(9);
        Engine.Run(1.2f);
        Assert.Contains("level 9 out of bounds. Number of scenes: 5", Engine.Log);
        Assert.Equal(0, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Play.Start("Menu");
        Engine.Frame();
        Play.Click("Canvas/Quit");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void OptionsPanelPausesTimeAndSetsTheVolume()
    {
        Play.Start("Menu");
        Engine.Frame();
        Assert.Null(GameObject.Find("Canvas/Options/Panel"));
        Play.Click("Canvas/OptionsButton");
        Assert.NotNull(GameObject.Find("Canvas/Options/Panel"));
        // The open panel pauses time at scale 0, and Back closes it and restores 1.
        Assert.Equal(0, Time.timeScale);
        Host.Command("slide Canvas/Options/Panel/Volume 0.25");
        // Setting the slider to 0.25 sets the global listener volume to the same value at once,
        // with no frame in between.
        Assert.Equal(0.25f, AudioListener.volume);
        Play.Click("Canvas/Options/Panel/Back");
        Assert.Null(GameObject.Find("Canvas/Options/Panel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AChapterButtonStoresItsCutsceneBeforeTheVillageLoads()
    {
        Play.Start("Menu");
        Engine.Frame();
        Play.Click("Canvas/Chapter Chase");
        // The cutscene is stored before any frame runs, ahead of the Village load.
        Assert.Equal("chase", PlayerPrefs.GetString("cutscene"));
        Play.Until(() => Play.Scene == "Village", 2, "the Village");
    }

    [Fact]
    public void TheMenuDeletesTheSavedInventoryAndKeepsOneMusicObject()
    {
        string dir = Play.Start("Menu");
        File.WriteAllText(Path.Combine(dir, "inventory.txt"), "Dono\n");
        Engine.Frames(2);
        // The menu deletes the saved inventory within its first two frames.
        Assert.False(File.Exists(Path.Combine(dir, "inventory.txt")));
        GameObject music = GameObject.Find("MenuMusic");
        Engine.LoadScene(0);
        Engine.Frames(2);
        // Reloading scene 0 leaves exactly one MenuMusic, and it is the same object as before.
        Assert.Same(music, Engine.AllObjects().Single(g => g.name == "MenuMusic"));
    }

    [Fact]
    public void AControllerCursorClicksAMenuButton()
    {
        Play.Start("Menu");
        Input.PlugController(true);
        Engine.Frames(2);
        GameObject cursor = Host.Find("Canvas/CursorObject");
        Assert.True(cursor.activeInHierarchy);
        Vector3 options = Host.Find("Canvas/OptionsButton").transform.position;
        // The left stick moves the cursor CursorSpeed pixels a frame at full tilt; pushed up, its Y axis is negative.
        Input.SetAxis("LeftJoystickY", -1);
        Play.Until(() => cursor.transform.position.y >= options.y - 5, 10, "the cursor over the Options button");
        Input.SetAxis("LeftJoystickY", 0);
        Host.Press("Interact");
        Assert.NotNull(GameObject.Find("Canvas/Options/Panel"));

        // Unplugged, the mouse takes over again
        Input.PlugController(false);
        Engine.Frame();
        // Unplugging hides the cursor and re-enables the standalone input module for the mouse.
        Assert.False(cursor.activeInHierarchy);
        Assert.True(Host.Find("EventSystem").GetComponent<UnityEngine.EventSystems.StandaloneInputModule>().enabled);
    }
}
