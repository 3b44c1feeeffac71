using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;

public class MarketEndCutscene : SankofaCutscene {

    public GameObject endSceneCamera;
    public GameObject marketMusic;
    public GameObject marketEndMusic;
    public GameObject comingSoonPanel;
    public bool toEndSceneCamera;
    public bool playMusic;
    public bool beginScrollOut;
    public bool comingSoon;
    public bool fadeIn = true;
    public bool fadeOut = false;
    public int cam;
    public float speed = 1f;
    private GameObject mainCamera;

    void Start()
    {
        mainCamera = Camera.main.gameObject;

        SetReferences();
        InitEvents();
        InitDialogue();
        fader.FadeOut(0);
       
    }

    void Update()
    {
        if (toEndSceneCamera)
        {
            switchCamera(cam);
            toEndSceneCamera = false;
        }
        if(playMusic) { controlMusic(); playMusic = false; }
        if (beginScrollOut == true)
        {
            Vector3 newPos = endSceneCamera.transform.position;
            newPos.z += speed * Time.deltaTime;
            endSceneCamera.transform.position = newPos;
        }

        if(comingSoon)
        {
            comingSoonPanel.SetActive(true);
            foreach (Transform child in comingSoonPanel.transform)
            {
                if (child.gameObject.name == "Logo")
                {
                    if (fadeIn)
                    {
                        Color c = child.gameObject.GetComponent<Image>().color;
                        c.a += .001f;
                        if (child.gameObject.GetComponent<Image>().color.a >= 1)
                        {
                            fadeIn = false;
                            fadeOut = true;
                        }
                        child.gameObject.GetComponent<Image>().color = c;
                    }
                    if (fadeOut)
                    {
                        Color c = child.gameObject.GetComponent<Image>().color;
                        c.a -= .003f;
                        child.gameObject.GetComponent<Image>().color = c;
                    }
                }
                if (child.gameObject.name == "Coming Soon Text")
                {
                    if (fadeIn)
                    {
                        Color c = child.gameObject.GetComponent<Text>().color;
                        c.a += .001f;
                        if (child.gameObject.GetComponent<Text>().color.a >= 1)
                        {
                            fadeIn = false;
                            fadeOut = true;
                        }
                        child.gameObject.GetComponent<Text>().color = c;
                    }
                    if (fadeOut)
                    {
                        Color c = child.gameObject.GetComponent<Text>().color;
                        c.a -= .003f;
                        child.gameObject.GetComponent<Text>().color = c;
                    }
                }

            }
        }

        TryToDoNextEvent();
    }

    //SankofaEvent.start time + endTime represent the time in seconds the event will take to complete.  
    protected override void InitEvents()
    {
        events = new SankofaEvent[]{
            new SankofaEvent(EventEnum.FADE_OUT, 0,false), //0) stay faded out
            new SankofaEvent(EventEnum.DISABLE_MINIMAP, 0,false), //1) disable the minimap for game
            new SankofaEvent(EventEnum.TOGGLE_INTRO_MUSIC, 0,false), //2) Toggle the music
            new SankofaEvent(EventEnum.INTERACTION_DISABLE, 0.1f,false), //3) Disables interaction for player and Ananse
            new SankofaEvent(EventEnum.SWITCH_CAMERA, new float[1]{1},0), //4) Switch to the end scene camera
            new SankofaEvent(EventEnum.FADE_IN, 2,false), //5) 2 second delay, FADE IN
            new SankofaEvent(EventEnum.BEGIN_CAMERA_ZOOM_OUT,0,false),//6) Begin zooming the camera out
            new SankofaEvent(EventEnum.INTRO_ANANSE_SPEAK,7,false),//7) "Stories need conflict. No conflict, no story. It's that simple."
            new SankofaEvent(EventEnum.INTRO_ANANSE_SPEAK,7,false),//8) "I could have been nice..."
            new SankofaEvent(EventEnum.INTRO_ANANSE_SPEAK,2,false),//9) "And there's nothing I like more than a good story!"
            new SankofaEvent(EventEnum.FADE_OUT, 5,false),//10)  Fade out of text and into the music
            new SankofaEvent(EventEnum.COMING_SOON, 7,false),//11)Show the Coming soon image for 7 seconds
            new SankofaEvent(EventEnum.FADE_IN, 5,false),
            new SankofaEvent(EventEnum.FADE_OUT, 5,false),
	        new SankofaEvent(EventEnum.NEXT_SCENE,0,false),//14) Goes back to the menu
            };
    }

    //Iniializes all the dialogue spoken in this cutscene.
    protected override void InitDialogue(){
        anansiDialogue = new string[]{"Stories need conflict. No conflict, no story. It's that simple.", 
            "I could have been nice and just helped the child with their chores, but then the child would not have such a rich tale to share!", 
            "And there's nothing I like more than a good story!",
            string.Empty
        };

        playerDialogue = new string[]{};
    }

    public void switchCamera(int camera)
    {
        switch (camera)
        {
            case 0:
                mainCamera.SetActive(true);
                endSceneCamera.SetActive(false);
                break;
            case 1:
                mainCamera.SetActive(false);
                endSceneCamera.SetActive(true);
                break;
        }
    }
    //Controls the music being played to begin the game
    public void controlMusic () {
        marketMusic.SetActive(false);
        marketEndMusic.SetActive(true);
        marketEndMusic.GetComponent<AudioSource>().Play();
    }
}
