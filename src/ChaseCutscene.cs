using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;

public class ChaseCutscene : SankofaCutscene {

    public GameObject mainCamera;
    public GameObject ananseCamera3;
    public GameObject ananseCamera4;
    public bool toAnanseCamera;
    public bool toPlayerCamera;
    public int cam = 1;

	void Start () { 

        mainCamera = Camera.main.gameObject;

        navAnansi.GetComponent<AnansiBehaviour>().enabled = false;

        SetReferences();
        InitEvents();
        InitDialogue();
    }

    void Update()
    {
        if(toAnanseCamera)
        {
            switchCamera(cam);
            toAnanseCamera = false;
        }

        if (toPlayerCamera)
        {
            switchCamera(cam);
            toPlayerCamera = false;
        }

        TryToDoNextEvent();
    }

    //SankofaEvent.start time + endTime represent the time in seconds the event will take to complete.  
    protected override void InitEvents()
    {
        events = new SankofaEvent[]{
            new SankofaEvent(EventEnum.FADE_OUT, 0, false), //0) Initial Fade Out
            new SankofaEvent(EventEnum.TELEPORT, 0, false), //1) Teleport player to start of cutscene
            new SankofaEvent(EventEnum.PLAYER_LOOK, 0, false), //2) Player is forced to look at Ananse
            new SankofaEvent(EventEnum.SET_VIEWPOINT, new float[4]{0,2,70,-1}, 0, true), //3) Set the viewpoint that we want
            new SankofaEvent(EventEnum.INTERACTION_DISABLE, 2, false), //4) 2 second delay 
            new SankofaEvent(EventEnum.SWITCH_CHASE_CAMERA, new float[1]{2}, 0), //5) switch to specified camera
            new SankofaEvent(EventEnum.FADE_IN, 0.5f, false), //6) Fade back in
            new SankofaEvent(EventEnum.PLAYER_SPEAK, 300, false), //7) Player[0]"Hey! Get back over here with those yams, Ananse!"
            new SankofaEvent(EventEnum.SWITCH_CHASE_CAMERA, new float[1]{1}, 0), // 8) Switch to a third person camera
            new SankofaEvent(EventEnum.ANANSE_SPEAK, 300, false), //9) Ananse[0]"*munch munch munch* They are so tasty!"
            new SankofaEvent(EventEnum.SWITCH_CHASE_CAMERA, new float[1]{2}, 0), // 10) Switch back to the first person camera
            new SankofaEvent(EventEnum.PLAYER_SPEAK, 300, false), //11) Player[1]"(How did he get over there? The bridge is broken!)"
            new SankofaEvent(EventEnum.PLAYER_SPEAK, 300, false), //12) Player[2]"Maybe with this trinket I can pick up more than just yams..."
            new SankofaEvent(EventEnum.DIALOGUE_CLOSE, 0, false), //13) close the dialogue
            new SankofaEvent(EventEnum.FADE_OUT, 0.5f, false), //14) Fade out
            new SankofaEvent(EventEnum.SWITCH_CHASE_CAMERA, new float[1]{0}, 0), // 15) Switch back to the main camera
            new SankofaEvent(EventEnum.FADE_IN, 0, false), //16) Fade back in
            new SankofaEvent(EventEnum.ENABLE_MINIMAP, 0, false), //17) enable the minimap for game
            new SankofaEvent(EventEnum.INTERACTION_ENABLE, 2, false), //18) 2 second delay
            new SankofaEvent(EventEnum.WAIT_TIL_NEAR_ANANSE, 0.15f, true), //19) Begin the chase, wait until Ananse is close to end chase 
            new SankofaEvent(EventEnum.ANANSE_RUN, 0, false), //20) Ananse runs
            new SankofaEvent(EventEnum.DISABLE_MINIMAP, 0, false), //21) disable the minimap
            new SankofaEvent(EventEnum.ANANSE_SPEAK, 3, false), //22) Ananse[1]"What? No! I forgot I gave you that mask!"
            new SankofaEvent(EventEnum.DIALOGUE_CLOSE, 0, false), //23) close the dialogue
            new SankofaEvent(EventEnum.ENABLE_MINIMAP, 0,false), //24) enable the minimap for game
            new SankofaEvent(EventEnum.TRIGGER_BEES, 0,true), //25) make boss bees enter stage and begin to swarm the player
            new SankofaEvent(EventEnum.DISABLE_MINIMAP, 0, false), //26) disable the minimap
            new SankofaEvent(EventEnum.ANANSE_SPEAK, 300, false), //27) Ananse[2]"Haha! Good luck getting your yams back now, child!" 
            new SankofaEvent(EventEnum.DIALOGUE_CLOSE, 0, false), //28) close the dialogue
            new SankofaEvent(EventEnum.ENABLE_MINIMAP, 0,false), //29) enable the minimap for game
            new SankofaEvent(EventEnum.ANANSE_RUN, 0, false), //30) Ananse runs
            new SankofaEvent(EventEnum.DISABLE_MINIMAP, 0, false), //31) disable the minimap
            new SankofaEvent(EventEnum.PLAYER_SPEAK, 300, false), //32) Player[3]"There must be another way around these hornets..."
            new SankofaEvent(EventEnum.PLAYER_SPEAK, 300, false), //33) Player[4]"If only I could trap Ananse with the hornets instead!"
            new SankofaEvent(EventEnum.DIALOGUE_CLOSE, 0, false), //34) close the dialogue
            new SankofaEvent(EventEnum.ENABLE_MINIMAP, 0,false), //35) enable the minimap for game
            new SankofaEvent(EventEnum.WAIT_TIL_NEAR_ANANSE, 0.3f, true), //36) Begin the chase, wait until Ananse is close to end chase 
            new SankofaEvent(EventEnum.TRIGGER_BEES, 0,true), //37) make boss bees enter stage and begin to swarm the player
            new SankofaEvent(EventEnum.ANANSE_RUN, 0, false), //38) Ananse runs
            new SankofaEvent(EventEnum.DISABLE_MINIMAP, 0, false), //39) disable the minimap
            new SankofaEvent(EventEnum.ANANSE_SPEAK, 300, false), //40) Ananse[3]"What? How did you get around?"
            new SankofaEvent(EventEnum.PLAYER_SPEAK, 300, false), //41) Player[5]"Where is he off to now?"
            new SankofaEvent(EventEnum.DIALOGUE_CLOSE, 3, false), //42) close the dialogue
            new SankofaEvent(EventEnum.ENABLE_MINIMAP, 0,false), //43) enable the minimap for game
            new SankofaEvent(EventEnum.WAIT_TIL_NEAR_ANANSE, 0.2f, true), //44) Begin the chase, wait until Ananse is close to end chase 
            new SankofaEvent(EventEnum.DISABLE_MINIMAP, 0, false), //45) disable the minimap
            new SankofaEvent(EventEnum.PLAYER_SPEAK, 300, false), //46) Player[6]"Hmm, how can I get my yams back from Ananse?"
            new SankofaEvent(EventEnum.PLAYER_SPEAK, 300, false), //47) Player[7]"Wait, is that a hornet nest right above his head? How convenient..."
            new SankofaEvent(EventEnum.DIALOGUE_CLOSE, 0, false), //48) close the dialogue
            new SankofaEvent(EventEnum.ENABLE_MINIMAP, 0, false), //49) enable the minimap for game
            new SankofaEvent(EventEnum.BEES_ATTACKING_ANANSI, 0, true),//50) bees spawn and attack Ananse
            new SankofaEvent(EventEnum.DROP_ANANSIBASKET, 0, false),//51) drop Ananse's basket
            new SankofaEvent(EventEnum.ANANSE_SPEAK, 0, false),//52) Ananse[4]"Aggghhh! Ouch! Yeeee! Ouch!"
            new SankofaEvent(EventEnum.ANANSE_RUN, 2.5f, false), //53) allow him time to get away
            new SankofaEvent(EventEnum.FADE_OUT, 0.7f, false), //54) Fade out
            new SankofaEvent(EventEnum.INTERACTION_DISABLE, 0, false), //55) disable input
            new SankofaEvent(EventEnum.TELEPORT, 0, false), //56) Teleport player to start of next cutscene
            new SankofaEvent(EventEnum.DIALOGUE_CLOSE, 0, false), //57) close the dialogue
            new SankofaEvent(EventEnum.PLAYER_LOOK, 0, false), //58) make player look forward
            new SankofaEvent(EventEnum.SET_VIEWPOINT_FORWARD, 0, false), //59) Set the viewpoint back to forward
            new SankofaEvent(EventEnum.FADE_IN, 0.7f, false), //60) Fade back in
            new SankofaEvent(EventEnum.PLAYER_SPEAK, 300, false), //61) Player[8]"Now to get these yams to my father..."
            new SankofaEvent(EventEnum.FADE_OUT, 1.5f, false), //62) Fade out
            new SankofaEvent(EventEnum.NEXT_SCENE, 2, false)          
        };
    }


    protected override void InitDialogue(){
        anansiDialogue = new string[]{
            "*munch munch munch* They are so tasty!",
            "What? No! I forgot I gave you that mask!",
            "Haha! Good luck getting your yams back now, child!",
            "What? How did you get around?", 
            "Aggghhh! Ouch! Yeeee! Ouch!"
        };

        playerDialogue = new string[]{
            "Hey! Get back over here with those yams, Ananse!", 
            "(How did he get over there? The bridge is broken!)",
            "Maybe with this trinket I can pick up more than just yams...",
            "There must be another way around these hornets...",
            "If only I could trap Ananse with the hornets instead!", 
            "Where is he off to now?", 
            "Hmm, how can I get my yams back from Ananse?",
            "Wait, is that a hornet nest right above his head? How convenient...",
            "Now to get these yams to my father..."
        };
    }


    public void switchCamera(int camera)
    {
        Debug.Log("heeeeeere");
        switch (camera)
        {
            case 0:
                mainCamera.SetActive(true);
                ananseCamera3.SetActive(false);
                ananseCamera4.SetActive(false);
                break;
            case 1:
                mainCamera.SetActive(false);
                ananseCamera3.SetActive(true);
                ananseCamera4.SetActive(false);
                break;
            case 2:
                mainCamera.SetActive(false);
                ananseCamera3.SetActive(false);
                ananseCamera4.SetActive(true);
                break;
        }
    }

}
