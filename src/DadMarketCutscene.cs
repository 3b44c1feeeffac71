using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;

public class DadMarketCutscene : SankofaCutscene {
	
	void Start () {
        SetReferences();
        InitEvents();
        InitDialogue();

        fader.FadeOut(0);
    }

    void Update()
    {
        TryToDoNextEvent();
    }

    //SankofaEvent.start time + endTime represent the time in seconds the event will take to complete.  
    protected override void InitEvents()
    {
        events = new SankofaEvent[]{
            new SankofaEvent(EventEnum.FADE_OUT, 0,false), //0) stay faded out 
            new SankofaEvent(EventEnum.INTERACTION_DISABLE, 0.1f,false), //1) Disables interaction for player and Ananse
            new SankofaEvent(EventEnum.PLAYER_LOOK, 0.1f,false), //2) Make the player look
            new SankofaEvent(EventEnum.ANANSE_LOOK, 0.1f,false), //3) Make Ananse look
            new SankofaEvent(EventEnum.SET_VIEWPOINT_FORWARD, 0.1f,false), //4) Set the viewpoint forward
            new SankofaEvent(EventEnum.SET_VIEWPOINT, new float[4]{0,1,80,-1}, 0,false), //5) Set the viewpoint.  Start time sets when to call this event
            new SankofaEvent(EventEnum.FADE_IN, 2,false), //6) Fade into the screen
            new SankofaEvent(EventEnum.ANANSE_SPEAK, 300,false), //7) Ananse"There you are..."
            new SankofaEvent(EventEnum.PLAYER_SPEAK, 300,false), //8) Player[0]"You wouldn't believe it father!"
            new SankofaEvent(EventEnum.ANANSE_SPEAK, 300,false), //9)  Ananse"Whoa!..."
            new SankofaEvent(EventEnum.PLAYER_SPEAK, 300,false), //10) Player[1] "Yes! It is true", 
            new SankofaEvent(EventEnum.ANANSE_SPEAK, 300,false), //11) "Well, sounds to me..."
            new SankofaEvent(EventEnum.ANANSE_SPEAK, 300,false), //12) "Start from the beginning..."
            new SankofaEvent(EventEnum.FADE_OUT, 2,false), //13) 2 second fade out
            new SankofaEvent(EventEnum.DIALOGUE_CLOSE, 0,false), //14) close the dialogue
            new SankofaEvent(EventEnum.TELEPORT_PLAYER, 0,false), //15) teleport to our game play location
            new SankofaEvent(EventEnum.SET_VIEWPOINT, new float[4]{0,0,80,-1}, 0,false), //16) reset the player view angle to normal
            new SankofaEvent(EventEnum.ENABLE_MINIMAP, 0,false), //17) enable the minimap for game
            new SankofaEvent(EventEnum.INTERACTION_ENABLE, 0,false), //18) enables player input 
            new SankofaEvent(EventEnum.FADE_IN, 1,false), //19) Fade into the screen	
            new SankofaEvent(EventEnum.PLAYER_SPEAK, 300,false), //20) Player[2]" Father always understands..."
            new SankofaEvent(EventEnum.DIALOGUE_CLOSE, 0,false), //21) make dialogue die
            new SankofaEvent(EventEnum.NEXT_CUTSCENE, 2,false)//22) Go to next cutscene
        };
    }

    protected override void InitDialogue(){
		anansiDialogue = new string[]{"There you are, child! My, you picked this many yams!?", 
			"Whoa! Slow down! You ran into Ananse?", 
			"Well, sounds to me he gave you quite a gift - a story to tell.",
			"Start from the beginning, and don't leave out any details. I want to hear it all."
		};

		playerDialogue = new string[] {"You wouldn't believe it, Father! Ananse the spider tricked me! He stole all our yams! He ran and I chased him and . . .", 
			"Yes! It is true, he is a trickster and he tricked me!",
			"Father always understands. Maybe I will explore the market some!"
		};
	}
}
