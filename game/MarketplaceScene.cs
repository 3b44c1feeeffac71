// The Marketplace scene (build index 3): the father's cutscene, the drum game, the cloth game and
// the market's end.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static Build;

public static class MarketplaceScene
{
    /// <summary>
    /// Swatch colours for the cloth game, in the order their swatches appear left to right.
    /// </summary>
    static readonly (string name, Color color)[] Colors =
    {
        ("Black", Color.black), ("White", Color.white), ("Red", Color.red), ("Gold", new Color(1, 0.84f, 0)), ("Green", Color.green),
    };
    /// <summary>
    /// Anchor count for each of the five cloths; the layout loop in BuildClothGame turns each count
    /// into a grid.
    /// </summary>
    static readonly int[] Anchors = { 6, 7, 8, 6, 8 };

    public static void Build()
    {
        // The player rig is built first; the rest of the scene hangs off its canvas, camera and
        // player.
        Rig rig = PlayerRig.Build(new Vector3(0, 0, -6));
        Transform c = rig.canvas.transform;
        GameObject minimap = rig.minimapMenu;
        // Found by name, so the rig must already hold an active object named "Inventory".
        GameObject inventory = GameObject.Find("Inventory");
        rig.minimap.transform.Find("Location Text").GetComponent<Text>().text = "Marketplace";

        GameObject ground = Obj("Terrain", null, 0, -0.5f, 0);
        Box(ground, new Vector3(120, 1, 120));
        // Layer 8 is the layer Host.Setup registers as "Environment".
        ground.layer = 8;
        GameObject music = Obj("Market Music");
        // A 120-second looping track that starts with the scene; the end cutscene receives it
        // below.
        Audio(music, "market_music", 120, loop: true, playOnAwake: true);

        // The people of the market: each speaks its pages when the player presses Fire at it.
        GameObject father = Person("Father", 0, 0, -2, "Father", "There you are, child. The market is full today.", "Come and find me by the door when you are ready to go home.");
        GameObject drummer = Person("Drummer", -8, 0, 6, "Drummer", "Welcome! Listen to my drums.", "Can you play back what I play?");
        GameObject clothmaker = Person("Clothmaker", 8, 0, 6, "Clothmaker", "These cloths carry the adinkra symbols.", "Would you like to design your own cloth?");
        // A villager walking between the stalls; the menus stop her while shown.
        Transform villagers = Obj("Villagers").transform;
        GameObject woman = Person("Market Woman", 4, 0, 12, "Market Woman", "Fresh yams, fresh yams!", "My yams are the biggest in the market.");
        // worldPositionStays true keeps her at (4, 1, 12) after the move under Villagers.
        woman.transform.SetParent(villagers, true);
        // Two waypoints, 3 units apart along x at her starting depth.
        Add<Villager>(woman, v => v.waypoints = new[] { Obj("Market Woman Waypoint 1", villagers, 4, 0, 12).transform, Obj("Market Woman Waypoint 2", villagers, 7, 0, 12).transform });

        // Cutscenes: the father's (enabled) and the market's end (enabled by the door panel).
        GameObject manager = Obj("CutsceneManager");
        manager.AddComponent<CutscenePicker>();
        // The cutscene's private fields are filled by reflection through Inspector, as the
        // inspector would.
        DadMarketCutscene dad = manager.AddComponent<DadMarketCutscene>();
        Inspector(dad, "navAnansi", father.GetComponent<NavMeshAgent>());
        GameObject start = Obj("Market Start", null, 0, 0, 0);
        Inspector(dad, "playerWaypoints", new[] { start.transform });
        // Disabled at start; only the door panel's Yes button turns it on.
        MarketEndCutscene end = manager.AddComponent<MarketEndCutscene>();
        end.enabled = false;
        // Built inactive, yet already tagged MainCamera and given a Camera.
        end.endSceneCamera = Obj("End Scene Camera", null, new Vector3(0, 6, -20), false);
        end.endSceneCamera.tag = "MainCamera";
        end.endSceneCamera.AddComponent<Camera>();
        end.marketMusic = music;
        // Inactive at start, with a 60-second non-looping clip that does not play on awake.
        end.marketEndMusic = Obj("Market End Music", null, null, false);
        Audio(end.marketEndMusic, "market_end_music", 60);
        Text("Intro Text", c, "", 960, 540);
        // Inactive at start; its logo and text both begin at alpha 0.
        end.comingSoonPanel = Panel("Coming Soon Panel", c, false);
        Image("Logo", end.comingSoonPanel.transform, "sankofa_logo", 960, 640, alpha: 0, w: 300, h: 300);
        Text("Coming Soon Text", end.comingSoonPanel.transform, "Coming soon", 960, 400, alpha: 0);

        // The drum game is built first, because the cloth game needs it to link the drum symbol's
        // button.
        DrumGame drum = BuildDrumGame(rig, minimap, inventory, drummer);
        BuildClothGame(rig, minimap, clothmaker, drum);

        // The door panel: the father's talk offers to go home.
        EndSceneConfirmation door = Confirmation<EndSceneConfirmation>("EndSceneConfirmation", c, "Are you ready to go home with Father?", out Button doorYes, out Button doorNo);
        door.father = father;
        // Yes hides the door panel and then enables the end cutscene; No only hides it.
        doorYes.onClick.AddListener(door.ToggleActive);
        doorYes.onClick.AddListener(() => end.enabled = true);
        doorNo.onClick.AddListener(door.ToggleActive);

        // A blocker on the road out of the market, removed by its button; the texture memory at start.
        GameObject blocker = Obj("Blocker", null, 0, 1.5f, 25);
        // A wall 10 wide and 3 tall across the road at z 25, resting on the ground.
        Box(blocker, new Vector3(10, 3, 1));
        DestroyBlocker destroyer = Obj("BlockerControl").AddComponent<DestroyBlocker>();
        Button("Remove Blocker", c, destroyer.DestroyBlockerButton, 1800, 1040, "Remove Blocker");
        Obj("MemoryTest").AddComponent<MemoryTest>();
    }

    static DrumGame BuildDrumGame(Rig rig, GameObject minimap, GameObject inventory, GameObject drummer)
    {
        Transform c = rig.canvas.transform;
        // The rig's dialogue panel must carry a DisableDialogue, which the game's buttons switch
        // on and off.
        DisableDialogue dialogue = rig.dialoguePanel.GetComponent<DisableDialogue>();

        DrumGameConfirmation offer = Confirmation<DrumGameConfirmation>("DrumGameConfirmation", c, "Would you like to play the drums?", out Button yes, out Button no);
        offer.drummer = drummer;
        offer.Minimap = minimap;

        // The drum game's object carries the dono symbol's name: its win adds that name to the inventory.
        GameObject game = Panel("Dono", c);
        // A component's name is its GameObject's name, so drum.name reads "Dono"; BuildClothGame
        // compares symbol names with it.
        DrumGame drum = game.AddComponent<DrumGame>();
        DrumGameUISwitch ui = game.AddComponent<DrumGameUISwitch>();
        ui.Minimap = minimap;
        Transform g = game.transform;
        drum.redH = Sprite("highlight_red");
        drum.greenH = Sprite("highlight_green");
        drum.yellowH = Sprite("highlight_yellow");
        // The key letters also choose each drum's clip, drum_a, drum_w, drum_d and drum_s.
        string[] keys = { "A", "W", "D", "S" };
        var hints = new List<Text>();
        for (int i = 0; i < 4; i++)
        {
            // Drums sit 200 pixels apart, at x 660, 860, 1060 and 1260.
            float x = 660 + i * 200;
            GameObject d = Image("Drum " + (i + 1), g, "drum", x, 540, w: 150, h: 150).gameObject;
            Audio(d, "drum_" + keys[i].ToLower(), 0.5f);
            // Each highlight is 20 pixels larger than its drum and starts hidden.
            Image h = Image("Drum " + (i + 1) + " Highlight", g, null, x, 540, w: 170, h: 170);
            h.enabled = false;
            hints.Add(Text("Drum " + (i + 1) + " Key", g, keys[i], x, 420));
            // The list alternates keyboard hint then controller hint, so drum i's hints sit at 2i
            // and 2i + 1.
            hints.Add(Text("Drum " + (i + 1) + " Button", g, new[] { "X", "Y", "B", "A" }[i], x, 420));
            hints[hints.Count - 1].enabled = false; // the keyboard's hint shows until a controller is plugged in
            // Fields are found by name, drum1 to drum4 and drum1H to drum4H. GetField with no
            // flags finds only public fields.
            typeof(DrumGame).GetField("drum" + (i + 1)).SetValue(drum, d);
            typeof(DrumGame).GetField("drum" + (i + 1) + "H").SetValue(drum, h.gameObject);
        }
        drum.scoreText = Text("Score", g, "0/5", 960, 760);
        drum.inventory = inventory;
        // Host.Find also reaches inactive objects, so the button is found even while its menu is
        // hidden.
        drum.adinkra_button = Host.Find("Dono button");
        drum.donoImage1 = Sprite("dono_novice");
        drum.donoImage2 = Sprite("dono_adequate");
        drum.donoImage3 = Sprite("dono_master");

        // The result, shown by the game when the last turn is played.
        GameObject win = Panel("Win Panel", g, false, 960, 540, 600, 500);
        drum.drumTitle = Text("Title", win.transform, "", 960, 720);
        drum.finalScore = Text("Final Score", win.transform, "Your final score is: ", 960, 660);
        drum.adinkraImage = Image("Adinkra", win.transform, null, 960, 500, w: 200, h: 200);
        Button("Close", win.transform, () => win.SetActive(false), 960, 340, "Close");

        // setDifficulty runs before startGame, since listeners fire in the order added.
        Button("Easy", g, () => drum.setDifficulty("easy"), 560, 900, "Easy").onClick.AddListener(drum.startGame);
        Button("Medium", g, () => drum.setDifficulty("medium"), 760, 900, "Medium").onClick.AddListener(drum.startGame);
        Button("Hard", g, () => drum.setDifficulty("hard"), 960, 900, "Hard").onClick.AddListener(drum.startGame);
        // Free Play only switches the mode; unlike the difficulty buttons it does not call
        // startGame.
        Button("Free Play", g, () => drum.setFreePlay(true), 1160, 900, "Free Play");
        // Reset restarts the game, leaves free play and hides the result.
        Button reset = Button("Reset", g, drum.resetGame, 1360, 900, "Reset");
        reset.onClick.AddListener(() => drum.setFreePlay(false));
        reset.onClick.AddListener(() => win.SetActive(false));
        // Exit does Reset's three steps, then closes the game and gives dialogue back.
        ui.ExitButton = Button("Exit", g, drum.resetGame, 960, 200, "Exit");
        ui.ExitButton.onClick.AddListener(() => drum.setFreePlay(false));
        ui.ExitButton.onClick.AddListener(() => win.SetActive(false));
        ui.ExitButton.onClick.AddListener(ui.ToggleActive);
        ui.ExitButton.onClick.AddListener(dialogue.enable);

        yes.onClick.AddListener(offer.ToggleActive);
        yes.onClick.AddListener(ui.ToggleActive);
        // Yes hides the offer, shows the game and turns dialogue off, in that order.
        yes.onClick.AddListener(dialogue.disable);
        no.onClick.AddListener(offer.ToggleActive);

        // The drum hints that the control hints switch with a controller plugged in.
        ControlsUIManager controls = Object.FindObjectOfType<ControlsUIManager>();
        // Even list entries are keyboard hints and odd entries controller hints, matching the
        // order they were added.
        controls.Drum1KeyboardText = hints[0]; controls.Drum1ControllerText = hints[1];
        controls.Drum2KeyboardText = hints[2]; controls.Drum2ControllerText = hints[3];
        controls.Drum3KeyboardText = hints[4]; controls.Drum3ControllerText = hints[5];
        controls.Drum4KeyboardText = hints[6]; controls.Drum4ControllerText = hints[7];
        return drum;
    }

    static void BuildClothGame(Rig rig, GameObject minimap, GameObject clothmaker, DrumGame drum)
    {
        Transform c = rig.canvas.transform;
        // Built on the rig's canvas, like the drum offer.
        KenteConfirmation offer = Confirmation<KenteConfirmation>("KenteConfirmation", c, "Would you like to design a kente cloth?", out Button yes, out Button no);
        offer.clothmaker = clothmaker;
        offer.Minimap = minimap;

        // The cloth game has its own canvas, whose SelectSlider keeps the controller's slider.
        GameObject game = Canvas("Adinkra Cloth Game");
        // The cloth game gets its own canvas, separate from the rig's.
        game.AddComponent<SelectSlider>();
        Transform g = game.transform;
        KenteClothGameUISwitch ui = game.AddComponent<KenteClothGameUISwitch>();
        ui.Minimap = minimap;
        ui.MainCanvas = game.GetComponent<Canvas>();
        // The switcher gets the rig's main camera and this game's canvas.
        ui.MainCamera = rig.camera.GetComponent<Camera>();
        CameraLerp lerp = rig.camera.AddComponent<CameraLerp>();
        // The main view: the camera's place behind the player, where it glides back after the game.
        lerp.mainView = Obj("Main View", rig.player.transform).transform;
        // 2.5 units up and 5.9 units behind the player, tilted 10 degrees down.
        lerp.mainView.localPosition = new Vector3(0, 2.5f, -5.9f);
        lerp.mainView.localRotation = Quaternion.Euler(10, 0, 0);

        // The workspace: the five cloths with their anchors, and the placed symbols.
        GameObject workspace = Image("Cloth Workspace", g, null, 960, 560, w: 400, h: 560).gameObject;
        // Selected and NotSelected hold the placed symbols; the drag buttons put new ones under
        // NotSelected.
        GameObject selected = Obj("Selected", workspace.transform);
        GameObject notSelected = Obj("NotSelected", workspace.transform);
        var cloths = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            // Only the first cloth starts active.
            GameObject cloth = Ui("adinkra" + (i + 1), workspace.transform, 960, 560, 320, 480, i == 0);
            // Only 7 anchors give three rows; 6 and 8 give two. Columns round up: 6 makes 2 by 3,
            // 7 makes 3 by 3, 8 makes 2 by 4.
            int n = Anchors[i], rows = n == 6 ? 2 : n == 7 ? 3 : 2, cols = (n + rows - 1) / rows;
            // Columns spread over 240 pixels from x 840, rows over 400 pixels down from y 760.
            // Max(…, 1) avoids dividing by zero. For 7 anchors, anchor 4 lands at (960, 560) and
            // anchor 6 at (840, 360).
            for (int a = 0; a < n; a++)
                Ui("a" + (a + 1), cloth.transform, 960 - 120 + 240f * (a % cols) / Mathf.Max(cols - 1, 1), 760 - 400f * (a / cols) / Mathf.Max(rows - 1, 1), 80, 80);
            Image("Picture", cloth.transform, "kente" + (i + 1), 960, 560, w: 320, h: 480);
            cloths[i] = cloth;
        }

        GameObject panel = Panel("Control Panel", g, true, 1500, 540, 300, 600);
        AdinkraController controller = panel.AddComponent<AdinkraController>();
        // Eight slots, the largest anchor count in Anchors.
        controller.spaces = new List<int> { 0, 0, 0, 0, 0, 0, 0, 0 };
        controller.selected = selected;
        controller.notSelected = notSelected;
        controller.currentCloth = cloths[0];
        string[] moves = { "up", "down", "left", "right", "rotate" };
        for (int i = 0; i < moves.Length; i++)
        {
            // The loop counter is copied into a per-iteration local so each lambda keeps its own
            // move. Capturing the shared loop state would hand every button the last one.
            string move = moves[i];
            // Names are capitalised ("Up"); labels stay lowercase ("up").
            Button(char.ToUpper(move[0]) + move.Substring(1), panel.transform, () => controller.setMove(move), 1500, 780 - i * 50, move);
        }
        Button("Delete", panel.transform, controller.deleteSymbol, 1500, 500, "Delete");
        Button("Clear", panel.transform, controller.clearCloth, 1500, 450, "Clear");
        for (int i = 0; i < Colors.Length; i++)
        {
            // Swatches sit 50 pixels apart, from x 1400 to 1600.
            Image swatch = Image(Colors[i].name, panel.transform, null, 1400 + i * 50, 380, w: 40, h: 40);
            swatch.color = Colors[i].color;
            // The AdinkraColor is created while the argument is evaluated, so the Button and the
            // AdinkraColor both exist before the listener is added.
            swatch.gameObject.AddComponent<Button>().onClick.AddListener(swatch.gameObject.AddComponent<AdinkraColor>().changeColor);
        }

        // The symbols: one button each, locked until the inventory holds the symbol.
        GameObject symbols = Panel("Adinkra Panel", g, true, 300, 540, 300, 700);
        GameObject symbolPanel = Ui("Panel", symbols.transform, 300, 540, 300, 700);
        var drags = new List<AdinkraDrag>();
        // One button per symbol, 90 pixels apart from y 800 down.
        for (int i = 0; i < RigMenus.Symbols.Length; i++)
        {
            string symbol = RigMenus.Symbols[i].name;
            Button b = Button(symbol, symbolPanel.transform, null, 300, 800 - i * 90, symbol);
            b.GetComponent<Image>().sprite = Sprite(symbol);
            // The Button component starts disabled and carries a lock icon.
            b.enabled = false;
            Image("Lock", b.transform, "lock", 300, 800 - i * 90, w: 40, h: 40);
            AdinkraDrag drag = b.gameObject.AddComponent<AdinkraDrag>();
            drag.adinkra = Sprite(symbol);
            drag.name = symbol;
            drag.notSelected = notSelected.transform;
            drag.controlPanel = panel;
            drag.currentCloth = cloths[0];
            // Pressing a symbol's button creates that symbol through its drag script.
            b.onClick.AddListener(drag.createAdinkra);
            drags.Add(drag);
            // The symbol whose name equals the drum game's object name becomes the drum game's
            // second button.
            if (symbol == drum.name) drum.adinkra_button2 = b.gameObject;
        }
        GameObject clothButtons = Panel("Cloth Panel", g, true, 960, 120, 700, 100);
        for (int i = 0; i < 5; i++)
        {
            // A per-iteration copy, so each button's lambdas capture their own cloth.
            GameObject cloth = cloths[i];
            Button b = Button("Cloth " + (i + 1), clothButtons.transform, () => controller.setCloth(cloth), 720 + i * 120, 120, "Cloth " + (i + 1));
            // Each button moves every drag script to the chosen cloth as well as the controller.
            foreach (AdinkraDrag drag in drags) b.onClick.AddListener(() => drag.setCloth(cloth));
            // Each button then activates only its own cloth and deactivates the other four.
            foreach (GameObject other in cloths) b.onClick.AddListener(() => other.SetActive(other == cloth));
        }
        ui.ClothSlider = Slider("ClothSlider", clothButtons.transform, 960, 60);
        // Both sliders get a ControllerSlider.
        ui.ClothSlider.gameObject.AddComponent<ControllerSlider>();
        ui.AdinkraSlider = Slider("AdinkraSlider", symbols.transform, 480, 540);
        ui.AdinkraSlider.gameObject.AddComponent<ControllerSlider>();

        // Saving a picture of the cloth: the workspace is copied in front of the cloth camera. The
        // save panels sit in the control panel, so that they hide with the game.
        SaveAdinkraCloth save = game.AddComponent<SaveAdinkraCloth>();
        save.clothToCopy = workspace;
        // The copy and its camera sit 50 units below the ground, the camera 10 units behind the
        // copy, out of the player's view.
        save.copyDest = Obj("Cloth Copy", null, 0, -50, 0);
        GameObject camObj = Obj("Cloth Camera", null, 0, -50, -10);
        save.clothCam = camObj.AddComponent<Camera>();
        save.clothCam.backgroundColor = new Color(0.85f, 0.65f, 0.2f);
        // The camera draws into a 512 by 512 texture with a 24-bit depth buffer, not to the
        // screen.
        save.clothCam.targetTexture = new RenderTexture(512, 512, 24) { name = "Cloth Render Texture" };
        // The save panels are children of the control panel, so they hide with the game.
        save.saveToDirectoryPanel = Panel("Save Panel", panel.transform, false, 960, 540, 700, 300);
        Text("Save Label", save.saveToDirectoryPanel.transform, "Folder to save your cloth in:", 960, 640);
        InputField folder = InputField("Folder", save.saveToDirectoryPanel.transform, 960, 580);
        // Save reads the folder field at the moment of the click.
        save.saveButton = Button("Save", save.saveToDirectoryPanel.transform, () => save.saveClothToJPG(folder), 860, 460, "Save");
        Button("Close", save.saveToDirectoryPanel.transform, () => save.saveToDirectoryPanel.SetActive(false), 1060, 460, "Close");
        // E-mailing the picture: the mail server is the stand-in on this machine (stubs/MailServer).
        save.smtpHost = "127.0.0.1";
        // The mail settings point at the local machine, port 2525.
        save.smtpPort = 2525;
        InputField email = InputField("Email", save.saveToDirectoryPanel.transform, 960, 520);
        Button("Send", save.saveToDirectoryPanel.transform, () => save.sendEmail(email), 1220, 520, "Send");
        // Inactive at start, like the save panel.
        save.saveToDirectoryErrorPanel = Panel("Save Error Panel", panel.transform, false, 960, 540, 700, 300);
        Text("Error", save.saveToDirectoryErrorPanel.transform, "That folder does not exist.", 960, 600);
        // Back hides the error, reopens the save panel and makes Save clickable again, in that
        // order.
        Button back = Button("Back", save.saveToDirectoryErrorPanel.transform, () => save.saveToDirectoryErrorPanel.SetActive(false), 960, 460, "Back");
        back.onClick.AddListener(() => save.saveToDirectoryPanel.SetActive(true));
        back.onClick.AddListener(() => save.saveButton.interactable = true);
        Button("Save Cloth", panel.transform, () => save.saveToDirectoryPanel.SetActive(true), 1500, 300, "Save Cloth");

        // Yes hides the offer, opens the cloth game, then deactivates the player.
        yes.onClick.AddListener(offer.ToggleActive);
        yes.onClick.AddListener(ui.ToggleActive);
        yes.onClick.AddListener(() => rig.player.SetActive(false));
        no.onClick.AddListener(offer.ToggleActive);
    }

    /// <summary>A confirmation panel: its script, background, question and yes/no buttons.</summary>
    static T Confirmation<T>(string name, Transform c, string question, out Button yes, out Button no) where T : Component
    {
        // A 10 by 10 root at screen centre holding a 700 by 300 backdrop, the question and two
        // buttons.
        GameObject go = Ui(name, c, 960, 540, 10, 10);
        T script = go.AddComponent<T>();
        // The alpha argument is overwritten: the backdrop ends black at 0.8 alpha.
        Image("Background", go.transform, null, 960, 540, alpha: 0.8f, w: 700, h: 300).color = new Color(0, 0, 0, 0.8f);
        Text("Question", go.transform, question, 960, 600);
        // Yes and No get no listeners here; each caller adds them in the order it needs.
        yes = Button("Yes", go.transform, null, 860, 480, "Yes");
        no = Button("No", go.transform, null, 1060, 480, "No");
        return script;
    }

    /// <summary>A market person: a collider on the Dialogue layer, a walking agent and the pages it speaks.</summary>
    static GameObject Person(string name, float x, float y, float z, string shownName, params string[] pages)
    {
        // Raised by 1 so the 2-high collider, centred on the object, rests its base at the given
        // y.
        GameObject go = Obj(name, null, x, y + 1, z);
        // Layer 10 is the layer Host.Setup registers as "Dialogue".
        go.layer = 10;
        Box(go, new Vector3(1, 2, 1));
        go.AddComponent<NavMeshAgent>();
        Dialogue d = go.AddComponent<Dialogue>();
        d.myName = shownName;
        // All the pages go into a single dialog list.
        d.dialogs.Add(new ListWrapper { myList = new List<string>(pages) });
        return go;
    }
}
