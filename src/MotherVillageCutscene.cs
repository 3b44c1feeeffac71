using UnityEngine;

public class MotherVillageCutscene : SankofaCutscene {
    public bool exploring = false;
    public GameObject spider;

    public bool moveSpider = false;

    // Use this for initialization
    void Start() {
        spider = GameObject.Find("spider");
        SetReferences();

        InitEvents();
        InitDialogue();

        // runs another cutscene after it
        nextCutscene = GetComponent<YamCutscene>();
    }

    // Update is called once per frame
    void Update() {
        
        if (moveSpider == true) {
            Vector3 position = spider.transform.position;
            //moves the spider down
            position.y -= 3f * Time.deltaTime;
            spider.transform.position = position;
            //stop moving the spider
            if (spider.transform.position.y <= 31.5) {
                moveSpider = false;
            }
        }
        //Move to next event if conditions are met
        TryToDoNextEvent();
    }

    // Initialize dialogue
    protected override void InitDialogue() {
        //calling variables to hold the text for each part of the cutscene
        anansiDialogue = new string[]
        {
            "Today is market day. You need to go to the field to collect yams and take them to your father at his stall.",
            "Make sure you go straight to the market and don't fall for any of Ananse's tricks along the way.",
            "Don’t be foolish, child. Talk like that and Ananse will show up for sure, just to prove you wrong. Now I have to go. Get on with your work, and I’ll see you later."
        };
        playerDialogue = new string[]
        {
            "Yes, mother.",
            "Mother, that’s just an old story. Ananse isn’t real."
        };
    }

    // Initialize events
    protected override void InitEvents() {
        //creating the cutscene order
        events = new SankofaCutscene.SankofaEvent[]
        {
            //fade out
            new SankofaEvent(SankofaCutscene.EventEnum.FADE_OUT, 0f, false),
            //disable interaction
            new SankofaEvent(SankofaCutscene.EventEnum.INTERACTION_DISABLE, 0.1f, false),
            //player look
            new SankofaEvent(SankofaCutscene.EventEnum.PLAYER_LOOK, 0.1f, false),
            //ananse look
            new SankofaEvent(SankofaCutscene.EventEnum.ANANSE_LOOK, 0.1f, false),
            //set viewpoint
            new SankofaEvent(SankofaCutscene.EventEnum.SET_VIEWPOINT_FORWARD, 0.1f, false),
            //set viewpoint
            new SankofaEvent(SankofaCutscene.EventEnum.SET_VIEWPOINT, new float[]{0f, 1f, 80f, -1}, 0f, false),
            //fade in
            new SankofaEvent(SankofaCutscene.EventEnum.FADE_IN, 2f, false),
            //anansi intro
            new SankofaEvent(SankofaCutscene.EventEnum.ANANSE_SPEAK, 300f, false),
            //player intro
            new SankofaEvent(SankofaCutscene.EventEnum.PLAYER_SPEAK, 300f, false),
            //move spider
            new SankofaEvent(SankofaCutscene.EventEnum.MOVE_SPIDER, 0f, false),
            //anansais speak
            new SankofaEvent(SankofaCutscene.EventEnum.ANANSE_SPEAK, 300f, false),
            //player speak
            new SankofaEvent(SankofaCutscene.EventEnum.PLAYER_SPEAK, 300f, false),
            //anansais speak
            new SankofaEvent(SankofaCutscene.EventEnum.ANANSE_SPEAK, 300f, false),
            //fade out
            new SankofaEvent(SankofaCutscene.EventEnum.FADE_OUT, 2f, false),
            //close dialogue
            new SankofaEvent(SankofaCutscene.EventEnum.DIALOGUE_CLOSE, 0f, false),
            //kill spider
            new SankofaEvent(SankofaCutscene.EventEnum.KILL_SPIDER, 0f, false),
            //teleport player
            new SankofaEvent(SankofaCutscene.EventEnum.TELEPORT_PLAYER, 0f, false),
            //viewpoint
            new SankofaEvent(SankofaCutscene.EventEnum.SET_VIEWPOINT, new float[]{0f, 0f, 80f, -1f}, 0f, false),
            //interaction enable
            new SankofaEvent(SankofaCutscene.EventEnum.INTERACTION_ENABLE, 0f, false),
            //minimap enable
            new SankofaEvent(SankofaCutscene.EventEnum.ENABLE_MINIMAP, 0f, false),
            //control show
            new SankofaEvent(SankofaCutscene.EventEnum.TOGGLE_SHOW_MOVE_CONTROLS, 0f, false),
            //fade in
            new SankofaEvent(SankofaCutscene.EventEnum.FADE_IN, 1f , false),
            new SankofaEvent(SankofaCutscene.EventEnum.FADE_IN, 1f, false),
            new SankofaEvent(SankofaCutscene.EventEnum.FADE_IN, 1f, false),
            new SankofaEvent(SankofaCutscene.EventEnum.FADE_IN, 1f, false),
            new SankofaEvent(SankofaCutscene.EventEnum.TOGGLE_SHOW_MOVE_CONTROLS, 0f, false),
            //minimap disable
            new SankofaEvent(SankofaCutscene.EventEnum.DISABLE_MINIMAP, 0f, false),
            //information panel open
            new SankofaEvent(SankofaCutscene.EventEnum.SHOW_INFORMATION_PANEL, new int[]{(int)InformationPanelManager.InformationType.YAM}, new string[]{"YAMS_INFORMATION_PAGE1"}, 0f, false),
            //waits until in field
            new SankofaEvent(SankofaCutscene.EventEnum.WAIT_TIL_FIELD, 0f, true),
            //deconstruct ai spider
            new SankofaEvent(SankofaCutscene.EventEnum.KILL_AISPIDER, 0f, false),
            //minimap disable
            new SankofaEvent(SankofaCutscene.EventEnum.DISABLE_MINIMAP, 0f, false),
            //fade out
            new SankofaEvent(SankofaCutscene.EventEnum.FADE_OUT, 0.5f, false),
            // Teleport player to the marketplace
            new SankofaEvent(SankofaCutscene.EventEnum.TELEPORT_PLAYER, 0f, false),
            //next cutscene on the agenda
            new SankofaEvent(SankofaCutscene.EventEnum.NEXT_CUTSCENE, 0f, false)
        };
    }
        
}
