using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;

public class AnanseIntroCutscene : SankofaCutscene {

    public GameObject introCamera;
    public GameObject introCamera2;
    public GameObject introMusic;
    public GameObject villageMusic;
    public bool beginScroll;
    public bool beginScrollOut;
    public bool beginScrollDown;
    public bool toIntroCamera;
    public int cam;
    public int speed = 5;
    public bool playMusic = true;
    private bool musicPlayed;
    private GameObject mainCamera;

    void Start () {
        mainCamera = Camera.main.gameObject;

        SetReferences();
        InitEvents();
        InitDialogue();
        nextCutscene = GetComponent<MotherVillageCutscene>();
        // disable Ananse
        GameObject.Find("Ananse").GetComponent<AnansiBehaviour>().enabled = false;
        GameObject.Find("Ananse").SetActive(false);
        hand.ToggleActive(false);
        hand.unlocked = false;
        targeter.unlocked = false;
        fader.FadeOut(0);
    }

    void Update()
    {
        if (toIntroCamera) 
        {
            switchCamera(cam);
            toIntroCamera = false;
        }
        if (beginScroll == true && beginScrollOut == false)
        {
            Vector3 newPos = introCamera.transform.position;
            newPos.x += speed * Time.deltaTime;
            introCamera.transform.position = newPos;
        }
        if (beginScrollOut == true) {
            Vector3 newPos = introCamera.transform.position;
            newPos.z -= (speed / 2) * Time.deltaTime;
            introCamera.transform.position = newPos;
        }
        if (beginScrollDown == true) {
            Vector3 newPos = introCamera2.transform.position;
            newPos.y -= 2 * Time.deltaTime;
            introCamera2.transform.position = newPos;
        }

        if (playMusic)
        {
            controlMusic();
        }
        else
        {
            introMusic.SetActive(false);
            villageMusic.SetActive(true);
            villageMusic.GetComponent<AudioSource>().Play();
        }

        TryToDoNextEvent();
    }

    //SankofaEvent.start time + endTime represent the time in seconds the event will take to complete.  
    protected override void InitEvents() {
        events = new SankofaEvent[]{
            new SankofaEvent(EventEnum.FADE_OUT, 0,false), 
            new SankofaEvent(EventEnum.INTERACTION_DISABLE, 0.1f,false),
            new SankofaEvent(EventEnum.SWITCH_CAMERA, new float[1]{1},0),
            new SankofaEvent(EventEnum.BEGIN_CAMERA_SCROLL,0,false),
            new SankofaEvent(EventEnum.FADE_IN, 2,false),
            new SankofaEvent(EventEnum.INTRO_ANANSE_SPEAK,7,false),//[0]"People often ask, "Ananse, why do you play tricks on people? You know you always get in trouble!"
            new SankofaEvent(EventEnum.INTRO_ANANSE_SPEAK,7,false),//[1]"Why don't you learn your lesson and be nice?""
            new SankofaEvent(EventEnum.INTRO_ANANSE_SPEAK,7,false),//[2]"First of all, I don't ALWAYS get in trouble, but that's not really the point. You see, I like stories."
            new SankofaEvent(EventEnum.BEGIN_CAMERA_ZOOM_OUT,0,false),
            new SankofaEvent(EventEnum.INTRO_ANANSE_SPEAK,7,false),//[3]"That's why I got them from the Sky God and share the stories with all the people of the world.
            new SankofaEvent(EventEnum.INTRO_ANANSE_SPEAK,7,false),//[4]"No one likes a good story better than old Ananse, and if there's one thing all good stories have, it's conflict."
            new SankofaEvent(EventEnum.INTRO_ANANSE_SPEAK,2,false),
            new SankofaEvent(EventEnum.FADE_OUT, 2,false),
            new SankofaEvent(EventEnum.SWITCH_CAMERA, new float[1]{2},0),
            new SankofaEvent(EventEnum.TOGGLE_SCROLL_DOWN,0,false),
            new SankofaEvent(EventEnum.FADE_IN, 2,false),
            new SankofaEvent(EventEnum.INTRO_ANANSE_SPEAK,7,false), //[6]"Let me show you what I mean."
            new SankofaEvent(EventEnum.INTRO_ANANSE_SPEAK,3,false),
            new SankofaEvent(EventEnum.TOGGLE_SCROLL_DOWN,0,false),
            new SankofaEvent(EventEnum.INTRO_ANANSE_SPEAK,7,false),//[8]"See that young child there? Now, I COULD have left the child alone and all the troubles we had could have been avoided."
            new SankofaEvent(EventEnum.INTRO_ANANSE_SPEAK,4,false),//[9]"But then we wouldn't have a story, would we?"
            new SankofaEvent(EventEnum.TURN_OFF_INTRO_TEXT,0,false),
            new SankofaEvent(EventEnum.FADE_OUT, 2,false),
            new SankofaEvent(EventEnum.SWITCH_CAMERA, new float[1]{0},0),
            new SankofaEvent(EventEnum.TOGGLE_INTRO_MUSIC,0,false),
            new SankofaEvent(EventEnum.NEXT_CUTSCENE,0,false)};
    }

    //Iniializes all the dialogue spoken in this cutscene.
    protected override void InitDialogue() {
        anansiDialogue = new string[]{"People often ask, \"Ananse, why do you play tricks on people? You know you always get in trouble!\"", 
            "\"Why don't you learn your lesson and be nice?\"",
            "First of all, I don't ALWAYS get in trouble, but that's not really the point. You see, I like stories.",
            "That's why I got them from the Sky God and share the stories with all the people of the world.",
            "No one likes a good story better than old Ananse, and if there's one thing all good stories have, it's conflict.", 
            string.Empty, 
            "Let me show you what I mean.",
            string.Empty,
            "See that young child there? Now, I COULD have left the child alone and all the troubles we had could have been avoided.",
            "But then we wouldn't have a story, would we?"};
    }

    public void switchCamera(int camera)
    {
        switch(camera)
        {
            case 0: mainCamera.SetActive(true);
                introCamera.SetActive(false);
                introCamera2.SetActive(false);
                break;
            case 1: mainCamera.SetActive(false);
                introCamera.SetActive(true);
                introCamera2.SetActive(false);
                break;
            case 2: mainCamera.SetActive(false);
                introCamera.SetActive(false);
                introCamera2.SetActive(true);
                break;
        }
    }

    //Controls the music being played to begin the game
    public void controlMusic () {
        // play some music
        if (!musicPlayed)
        {
            introMusic.GetComponent<AudioSource>().time = 5f;
            introMusic.GetComponent<AudioSource>().Play();
            musicPlayed = true;
        }
    }
}
