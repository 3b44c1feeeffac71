/*
 * Scripts the yam-field cutscene as an ordered array of SankofaEvent steps, with two string arrays
 * of dialogue lines. Start captures the main camera and calls SetReferences, then InitEvents and
 * InitDialogue. It also takes ChaseCutscene from the same object as nextCutscene, and hides the
 * basket and clears the hand and targeter unlocked flags. Update applies camera requests made
 * through the public flags and swaps the target and interact prompts during the targeting
 * tutorial. It ends by calling TryToDoNextEvent each frame.
 */
using UnityEngine;

public class YamCutscene : SankofaCutscene{



	/// <summary>
	/// Captured in Start from Camera.main. Camera.main only finds an active camera, so this
	/// reference is what lets switchCamera(0) turn it back on after deactivating it.
	/// </summary>
	public GameObject   mainCamera;
    /// <summary>
    /// The views selected by switchCamera cases 1 and 2.
    /// </summary>
    public GameObject ananseCamera;
	public GameObject ananseCamera2;

	/// <summary>
	/// Polled in Update, and nothing in this class sets them true. Each applies the camera in cam
	/// once and then resets itself.
	/// </summary>
	public bool toAnanseCamera = false;
    public bool toPlayerCamera = false;
	/// <summary>
	/// Index passed to switchCamera: 0 main, 1 ananseCamera, 2 ananseCamera2.
	/// </summary>
	public int cam = 1;
	/// <summary>
	/// While true, Update re-evaluates the target and interact prompts every frame.
	/// </summary>
	public bool targetingTutorialActivated = false;
    void Start () {
		
		// Must run before any camera switch deactivates the main camera.
		mainCamera = Camera.main.gameObject;
        SetReferences();
        InitEvents();
        InitDialogue();
        // The array ends with a NEXT_CUTSCENE step.
        nextCutscene = this.GetComponent<ChaseCutscene>();


        // Starting state before any step runs. A HAND_UNLOCK step appears later in the array.
        anansiBasket.gameObject.SetActive(false);
		hand.unlocked = false;
		targeter.unlocked = false;


	}

	void Update () {
		if (toAnanseCamera) {
			// Both flags take the same path and differ only in which one was set.
			switchCamera (cam);
			toAnanseCamera = false;
		}
		if (toPlayerCamera) {
			switchCamera (cam);
			toPlayerCamera = false;
		}
		if (targetingTutorialActivated) {
			// Unity object truthiness treats an unset or destroyed currentTarget as false, which
			// shows the target prompt.
			if (player.GetComponent<Targeter>().currentTarget){
				targetControls.SetActive (false);
				interactControls.SetActive (true);
			} else {
				targetControls.SetActive (true);
				interactControls.SetActive (false);
			}
		}
		// Runs after the camera and prompt updates of the same frame.
		TryToDoNextEvent ();
    }

	/// <summary>
	/// Fills events; Start calls it after SetReferences.
	/// </summary>
	protected override void InitEvents()
    {
        // Steps run in array order, so inserting or removing one shifts everything after it. The
        // groups are: setup; the first exchange; WAIT_TIL_NEAR_ANANSE; a second exchange; tutorial
        // goals; and a closing sequence that runs, teleports and then moves on with NEXT_CUTSCENE.
        // The tutorial goals are TRY_WITH_SPIRIT, two TRY_TO_THROW steps and ANANSI_PATTERN. In
        // the second exchange, SWITCH_ANANSE_CAMERA takes 1 before Ananse's lines and 2 before the
        // player's, then 0 after its FADE_OUT, matching switchCamera's cases. After
        // TRY_WITH_SPIRIT and each TRY_TO_THROW, the ANANSE_SPEAK step sits between
        // DISABLE_MINIMAP and ENABLE_MINIMAP.
        events = new SankofaCutscene.SankofaEvent[]{
												//primes the cutscene with necessary interactions
			new SankofaCutscene.SankofaEvent (EventEnum.SET_VIEWPOINT, new float[4] {5f, -5f, 80f, -1f}, 0f, true),
			new SankofaCutscene.SankofaEvent (EventEnum.INTERACTION_DISABLE, 2f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.SET_VIEWPOINT, new float[4]{0f, 1f, 80f, -1f}, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.CLOSE_GATE, 0f, false),

												//anansis dialogue 1	
                                                new SankofaCutscene.SankofaEvent (EventEnum.FADE_IN, 1f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.ANANSI_APPEAR, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_WALK, 0f, true),
			new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_LOOK, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_SPEAK, 300f, false),										// 1
			new SankofaCutscene.SankofaEvent (EventEnum.PLAYER_SPEAK, 300f, false),
                                                new SankofaCutscene.SankofaEvent (EventEnum.SET_VIEWPOINT, new float[4]{5f, -5f, 80f, -1f}, 0f, true),

			new SankofaCutscene.SankofaEvent (EventEnum.DIALOGUE_CLOSE, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.ENABLE_MINIMAP, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.INTERACTION_ENABLE, 0f, false),

			new SankofaCutscene.SankofaEvent (EventEnum.WAIT_TIL_NEAR_ANANSE, 0.08f, true),

                                                //anansis dialogue 2
			new SankofaCutscene.SankofaEvent (EventEnum.PLAYER_LOOK, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.FADE_OUT, 0.5f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.TELEPORT_PLAYER, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.SWITCH_ANANSE_CAMERA, new float[1]{1}, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.DISABLE_MINIMAP, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.INTERACTION_DISABLE, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.FADE_IN, 0.5f, false),
                                                	new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_SPEAK, 300f, false),									// 2
			new SankofaCutscene.SankofaEvent (EventEnum.SWITCH_ANANSE_CAMERA, new float[1]{2}, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.PLAYER_SPEAK, 300f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.SWITCH_ANANSE_CAMERA, new float[1]{1}, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_SPEAK, 300f, false),										// 3
			new SankofaCutscene.SankofaEvent (EventEnum.SWITCH_ANANSE_CAMERA, new float[1]{2}, 0f, false),
		                                        new SankofaCutscene.SankofaEvent (EventEnum.PLAYER_SPEAK, 300f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.SWITCH_ANANSE_CAMERA, new float[1]{1}, 0f, false),
		new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_SPEAK, 300f, false),										// 4
			new SankofaCutscene.SankofaEvent (EventEnum.SWITCH_ANANSE_CAMERA, new float[1]{2}, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.PLAYER_SPEAK, 300f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.SWITCH_ANANSE_CAMERA, new float[1]{1}, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_SPEAK, 300f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.SWITCH_ANANSE_CAMERA, new float[1]{2}, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.PLAYER_SPEAK, 300f, false),
                                                        new SankofaCutscene.SankofaEvent (EventEnum.SWITCH_ANANSE_CAMERA, new float[1]{1}, 0f, false),
                                                        new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_SPEAK, 300f, false),	
			new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_SPEAK, 300f, false),										// 5
			new SankofaCutscene.SankofaEvent (EventEnum.SWITCH_MASK, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.HAND_UNLOCK, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.SWITCH_ANANSE_CAMERA, new float[1]{2}, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.PLAYER_SPEAK, 300f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.SWITCH_ANANSE_CAMERA, new float[1]{1}, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_SPEAK, 300f, false),										// 6

		new SankofaCutscene.SankofaEvent (EventEnum.FADE_OUT, 0.5f, false),

		new SankofaCutscene.SankofaEvent (EventEnum.SWITCH_ANANSE_CAMERA, new float[1]{0}, 0f, false),
		new SankofaCutscene.SankofaEvent (EventEnum.ENABLE_MINIMAP, 0f, false),
		new SankofaCutscene.SankofaEvent (EventEnum.INTERACTION_ENABLE, 0f, false),
		new SankofaCutscene.SankofaEvent (EventEnum.DIALOGUE_CLOSE, 0f, false),
		new SankofaCutscene.SankofaEvent (EventEnum.FADE_IN, 0f, false),


		new SankofaCutscene.SankofaEvent (EventEnum.TOGGLE_SHOW_TARGET_CONTROLS, 0f, true),
		new SankofaCutscene.SankofaEvent (EventEnum.TOGGLE_SHOW_INTERACT_CONTROLS, 0f, false),
		new SankofaCutscene.SankofaEvent (EventEnum.TRY_WITH_SPIRIT, 0f, true),			 // 7


													new SankofaCutscene.SankofaEvent (EventEnum.DISABLE_MINIMAP, 0f, false),
														new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_SPEAK, 300f, false),			 // 8
			new SankofaCutscene.SankofaEvent (EventEnum.DIALOGUE_CLOSE, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.ENABLE_MINIMAP, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.TRY_TO_THROW, 0f, true),			 // 9

			new SankofaCutscene.SankofaEvent (EventEnum.DISABLE_MINIMAP, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_SPEAK, 300f, false),			 // 10
			new SankofaCutscene.SankofaEvent (EventEnum.DIALOGUE_CLOSE, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.ENABLE_MINIMAP, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_WALK, 0f, true),
			new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_LOOK, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.TRY_TO_THROW, 0.5f, true),			 // 11

			new SankofaCutscene.SankofaEvent (EventEnum.DISABLE_MINIMAP, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_SPEAK, 300f, false),			 // 12
			new SankofaCutscene.SankofaEvent (EventEnum.DIALOGUE_CLOSE, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.ENABLE_MINIMAP, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.ANANSI_PATTERN, 0f, true),			 // 13



            new SankofaCutscene.SankofaEvent (EventEnum.CLEAR_TARGET, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.TOGGLE_SHOW_TARGET_CONTROLS, 0f, false),

			new SankofaCutscene.SankofaEvent (EventEnum.DISABLE_MINIMAP, 0f, false),

			new SankofaCutscene.SankofaEvent (EventEnum.PLAYER_SPEAK, 300f, false),			 // 14
			new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_SPEAK, 300f, false),			 // 15

			new SankofaCutscene.SankofaEvent (EventEnum.ANANSE_RUN, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.PLAYER_SPEAK, 300f, false),			 // 16
			new SankofaCutscene.SankofaEvent (EventEnum.INTERACTION_DISABLE, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.FADE_OUT, 1f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.TELEPORT, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.INTERACTION_ENABLE, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.DIALOGUE_CLOSE, 0f, false),
			new SankofaCutscene.SankofaEvent (EventEnum.CLEAR_TARGET, 0f, false),

			new SankofaCutscene.SankofaEvent (EventEnum.NEXT_CUTSCENE, 2f, false) // 17
		};

}
	/// <summary>
	/// anansiDialogue has twelve lines and playerDialogue eight, the same counts as the
	/// ANANSE_SPEAK and PLAYER_SPEAK steps in InitEvents. Keep them in step when editing either.
	/// </summary>
	protected override void InitDialogue()
    {
        anansiDialogue = new string[]{
            "Hey kid, what are you doing here?", // 0
			"I agree with you, not a fun job.",
			"Ananse, maybe you've heard of me?",
			"Do you think I’m just a talking spider! NO I am not, I AM Ananse.",
			"I can offer you my help.", 
			"Yeah . . . no. No, that’s not what I meant. I am thinking we can turn this job into a game.",
			"Try this...", 

			"Its my magic mask, that’s why I am ANANSE! Now that you are holding the mask, reach down for a yam...",
			"Good! Good! Now use the mask to throw the yam and I will catch it with the basket!",
			"Terrific! Here, see if you can throw it a little farther!",

			"Let's make a game out of it. I'll run in a pattern. Throw the yam when I stop to rest.",
			"You sure that's enough? Aren't there more over there?"

        };
        playerDialogue = new string[]{
			"My mother told me to pick yams for the market. It is hard work, they're heavy and hard to pull out of the ground!",  // 0
			"Who are you?",
			"You... you can’t be! I didn't think you were real!",
			"What are you doing here?",
			"You want to help me pick yams? My mother warned me not to trust you.",
			"What is this?",
			"That should be good enough for today’s market Ananse!",
			"Hey! Come back with those yams!"
        };
    }

	/// <summary>
	/// Activates exactly one of the three camera objects; any other value leaves all three
	/// unchanged.
	/// </summary>
	public void switchCamera(int camera){
		switch (camera) {
			case 0:
				mainCamera.SetActive (true);
				ananseCamera.SetActive (false);
				ananseCamera2.SetActive (false);
				break;
			case 1:
				mainCamera.SetActive (false);
				ananseCamera.SetActive (true);
				ananseCamera2.SetActive (false);
				break;
			case 2:
				mainCamera.SetActive (false);
				ananseCamera.SetActive (false);
				ananseCamera2.SetActive (true);
				break;
		}
	}
}
