// The rig's menus and panels: pause menu, inventory, facts panel and control hints, which the
// Village and the Marketplace both show.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class RigMenus
{
    /// <summary>The adinkra symbols of the inventory, each with what it means.</summary>
    public static readonly (string name, string meaning)[] Symbols =
    {
        ("Sankofa", "Go back and get it: learn from the past to build the future."),
        ("Gye Nyame", "Except for God: the supremacy of God."),
        ("Nkyinkyim", "Twisting: initiative, dynamism and versatility."),
        ("Dwennimmen", "Ram's horns: humility together with strength."),
        ("Dono", "The talking drum: praise, goodwill and rhythm."),
    };

    public static void Build(Rig rig)
    {
        Transform c = rig.canvas.transform;
        GameObject minimap = rig.minimapMenu;

        // The area name on the minimap, which the LocationBox triggers write
        Add<MinimapLocationManager>(minimap, m => m.MinimapLocationText = Text("Location Text", rig.minimap.transform, "Village", 1720, 710));

        // Control hints; the cutscenes show and hide the move, interact and target ones through the Manager
        GameObject hints = Ui("Controls", c, 960, 540, 10, 10);
        var controls = Add<ControlsUIManager>(hints);
        GameObject move = Hint(hints.transform, "Move Controls", 100, "WASD: move   Shift: run   Space: jump", "Left stick: move   B: run   A: jump",
            out controls.MovingKeyboardControls, out controls.MovingControllerControls, false);
        GameObject interact = Hint(hints.transform, "Interact Controls", 140, "E: grab   Left click: throw   R: mask", "X: grab   RT: throw   Y: mask",
            out controls.InteractKeyboardControls, out controls.InteractControllerControls, false);
        GameObject target = Hint(hints.transform, "Target Controls", 180, "Tab: target", "LB: target",
            out controls.TargetKeyboardControls, out controls.TargetControllerControls, false);
        Hint(hints.transform, "Inventory Controls", 220, "I: inventory   J: facts   Esc: pause", "Back: inventory   Start: pause",
            out controls.InventoryKeyboardControls, out controls.InventoryControllerControls, true);
        Hint(hints.transform, "Dialogue Controls", 260, "Left click: talk", "A: talk",
            out controls.DialogueKeyboardControls, out controls.DialogueControllerControls, true);
        Manager manager = Singleton<Manager>.Instance;
        manager.moveControls = move;
        manager.interactControls = interact;
        manager.targetControls = target;

        // Pause menu: the object keeps no graphic of its own, so that hiding its graphics leaves it running
        GameObject pauseObj = Ui("PauseMenu", c, 960, 540, 10, 10);
        PauseMenu pause = Add<PauseMenu>(pauseObj, p => { p.Minimap = minimap; p.otherUIElements = new[] { hints }; });
        Inspector(pause, "menuSceneName", "Menu");
        Transform pp = Panel("Pause Panel", pauseObj.transform).transform;
        Text("Title", pp, "Paused", 960, 780);
        Button resume = Button("Resume", pp, pause.ToggleActive, 960, 640, "Resume");
        resume.onClick.AddListener(() => minimap.GetComponent<MinimapMenu>().SetMinimapActive(true));
        Button("Exit to Menu", pp, pause.ExitToMenu, 960, 560, "Exit to Menu");
        Button("Unstuck", pp, pause.Unstuck, 960, 480, "Unstuck");
        Button("Quit", pp, pause.QuitGame, 960, 400, "Quit");

        // Inventory: the saved symbols, and the menu that shows them (also the collect panel of the pick-ups)
        Add<InventoryManager>(Obj("Inventory"));
        SelectSlider select = Add<SelectSlider>(rig.canvas);
        GameObject invObj = Ui("Inventory Panel", c, 960, 540, 10, 10);
        InventoryMenu inv = Add<InventoryMenu>(invObj, m => { m.Minimap = minimap; m.MainCanvas = rig.canvas.GetComponent<Canvas>(); });
        Inspector(inv, "menuSceneName", "Menu");
        Transform ip = invObj.transform;
        Panel("Background", ip, true, 960, 540, 1400, 800);
        Text("Title", ip, "Inventory", 960, 900);
        Transform grid = Panel("Panel", Panel("Panel 1", Panel("Adinkra Panel", ip, true, 600, 540, 600, 600).transform, true, 600, 540, 560, 560).transform,
            true, 600, 540, 520, 520).transform;
        inv.AdinkraSlider = Slider("Adinkra Slider", ip, 940, 540, 0, 1, 1);
        inv.TextSlider = Slider("Text Slider", ip, 1640, 540, 0, 1, 1);
        Add<ControllerSlider>(inv.AdinkraSlider.gameObject);
        Add<ControllerSlider>(inv.TextSlider.gameObject);
        Text name = Text("Adinkra Name", ip, "", 1300, 800);
        Text meaning = Text("Adinkra Description", ip, "", 1300, 500);
        Image picture = Image("Adinkra Image", ip, null, 1300, 680);
        Transform meanings = Obj("Descriptions", ip, active: false).transform;
        for (int i = 0; i < Symbols.Length; i++)
        {
            var (symbol, text) = Symbols[i];
            Text("Description " + symbol, meanings, text);
            // A locked button shows its lock and does nothing; once unlocked it shows its symbol on the right
            Button b = Button(symbol + " button", grid, () => { name.text = symbol; meaning.text = text; picture.sprite = Sprite(symbol); },
                420 + i % 3 * 180, 700 - i / 3 * 180);
            b.GetComponent<Image>().sprite = Sprite(symbol);
            b.enabled = false;
            Image("Lock", b.transform, "lock", b.transform.position.x, b.transform.position.y, true, 1, 60, 60);
        }
        Button close = Button("Close", ip, inv.ToggleActive, 1550, 200, "Close");
        close.onClick.AddListener(select.DeselectSlider);
        close.onClick.AddListener(() => minimap.GetComponent<MinimapMenu>().SetMinimapActive(true));

        // Facts panel: the cutscenes and the hornets fill it in; J shows it again
        GameObject infoObj = Ui("InformationMenu", c, 960, 540, 10, 10);
        InformationPanelMenu infoMenu = Add<InformationPanelMenu>(infoObj, m => m.Minimap = minimap);
        Inspector(infoMenu, "menuSceneName", "Menu");
        InformationPanelManager info = Add<InformationPanelManager>(infoObj);
        Transform fp = (info.InformationPanel = Panel("Information Panel", infoObj.transform, true, 960, 540, 1200, 800)).transform;
        // The real facts panel for the minimap menu's check, in place of the rig's stand-in
        rig.informationPanel = minimap.GetComponent<MinimapMenu>().InformationPanel = info.InformationPanel;
        info.MainCanvas = rig.canvas.GetComponent<Canvas>();
        info.InformationTitle = Text("Title", fp, "", 960, 880).gameObject;
        info.InformationText = Text("Text", fp, "", 1150, 540).gameObject;
        info.NumPageText = Text("Page", fp, "", 960, 200).gameObject;
        info.InformationImage = Image("Image", fp, null, 600, 540, true, 1, 400, 400);
        info.InformationImages = new System.Collections.Generic.List<Sprite> { Sprite("YAMS_INFO1"), Sprite("YAMS_INFO2"), Sprite("HORNETS_INFO1") };
        // The page buttons are off until a page shows them (UpdatePageButtons); the panel hides them with itself
        Button next = Button("Next", fp, info.GetNextPageInformation, 1400, 200, "Next", false);
        next.onClick.AddListener(info.UpdatePageButtons);
        Button previous = Button("Previous", fp, info.GetPreviousPageInformation, 520, 200, "Previous", false);
        previous.onClick.AddListener(info.UpdatePageButtons);
        info.NextPageButton = next.gameObject;
        info.PreviousPageButton = previous.gameObject;
        Button done = Button("Close", fp, infoMenu.ToggleActive, 960, 120, "Close");
        done.onClick.AddListener(() => minimap.GetComponent<MinimapMenu>().SetMinimapActive(true));
    }

    // A hint with its keyboard and its controller version; the keyboard one shows until a controller is plugged in.
    static GameObject Hint(Transform parent, string name, float y, string keys, string pad, out GameObject keyboard, out GameObject controller, bool active)
    {
        GameObject hint = Ui(name, parent, 200, y, 10, 10, active);
        keyboard = Text("Keyboard", hint.transform, keys, 300, y).gameObject;
        controller = Text("Controller", hint.transform, pad, 300, y, false).gameObject;
        return hint;
    }
}
