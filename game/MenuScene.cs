// The Menu scene (build index 0, and 4 after the market): play, quit, options, chapter select.
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Every button on this menu gets foley.GetButtonDown as an extra click listener, added after its
/// action, so the click sound plays alongside the action.
/// </summary>
public static class MenuScene
{
    public static void Build()
    {
        GameObject canvas = Canvas("Canvas");
        Transform c = canvas.transform;

        // The one LoadLevel here serves Play, Quit, the options menu and every chapter button.
        var loaderObj = Obj("LevelLoader");
        LoadLevel loader = Add<LoadLevel>(loaderObj);
        // With raycastTarget off, the full-screen overlay is left out of UI hit tests and does not
        // take clicks meant for the buttons.
        Image("Overlay", c, null, 960, 540, true, 0, 1920, 1080).raycastTarget = false;

        Obj("Main Menu").AddComponent<MainMenu>();
        Obj("DeleteInventory").AddComponent<DeleteInventory>();

        GameObject music = Obj("MenuMusic");
        Audio(music, "menu_music", 120, loop: true, playOnAwake: true);
        music.AddComponent<SingletonTraveler>();

        GameObject sounds = Obj("ButtonSounds");
        Audio(sounds, "button_click", 0.3f);
        // The foley plays through its own object, which carries the button_click audio set up on
        // the line before.
        AudioPlayerFoley foley = Add<AudioPlayerFoley>(sounds, f => f.SoundSource = sounds);

        // Play loads build index 1, while the chapter buttons below load index 2.
        Button("Play", c, () => loader.loadLevel(1), 960, 700, "Play").onClick.AddListener(foley.GetButtonDown);
        Button("Quit", c, loader.Quit, 960, 400, "Quit").onClick.AddListener(foley.GetButtonDown);

        GameObject optionsObj = Ui("Options", c, 960, 540, 10, 10);
        // The options menu gets the same loader; the Options button shows it and its Back button
        // hides it.
        OptionsMenu options = Add<OptionsMenu>(optionsObj, o => o.loader = loader);
        Button("OptionsButton", c, () => options.setVisible(true), 960, 600, "Options").onClick.AddListener(foley.GetButtonDown);
        GameObject panel = Panel("Panel", optionsObj.transform);
        Text("VolumeLabel", panel.transform, "Volume", 760, 600);
        // Each slider change passes its new value to options.setVolume.
        Slider("Volume", panel.transform, 1060, 600).onValueChanged.AddListener(options.setVolume);
        Button("Back", panel.transform, () => options.setVisible(false), 960, 400, "Back").onClick.AddListener(foley.GetButtonDown);

        GameObject chapters = Obj("Chapters");
        CutscenePicker picker = chapters.AddComponent<CutscenePicker>();
        // With the 300 offset in Chapter, the buttons sit at y 500, 460, 420, 380 and 340, from
        // Intro down to MarketEnd.
        Chapter(c, "Intro", 200, picker.setIntroCutscene, loader, foley);
        Chapter(c, "Mother", 160, picker.setMotherCutscene, loader, foley);
        Chapter(c, "Yam", 120, picker.setYamCutscene, loader, foley);
        Chapter(c, "Chase", 80, picker.setChaseCutscene, loader, foley);
        Chapter(c, "MarketEnd", 40, picker.setMarketEndCutscene, loader, foley);

        // Unity UI needs an EventSystem in the scene before any of these buttons or the slider
        // receive input.
        EventSystem(c);
    }

    static void Chapter(Transform c, string name, float y, UnityEngine.Events.UnityAction set, LoadLevel loader, AudioPlayerFoley foley)
    {
        // The picker's setter is the button's own action, and the level load is added after it, so
        // the cutscene is chosen before level 2 starts loading.
        Button b = Button("Chapter " + name, c, set, 1700, y + 300, name);
        b.onClick.AddListener(() => loader.loadLevel(2));
        b.onClick.AddListener(foley.GetButtonDown);
    }
}
