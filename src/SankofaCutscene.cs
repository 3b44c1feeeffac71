/*
 * Runs a scripted cutscene by stepping through an array of SankofaEvent records that subclasses
 * build in InitEvents, driving the player, the Ananse NavMesh agent, dialogue, cameras and
 * assorted scene objects. Subclasses fill the references with SetReferences and then call
 * TryToDoNextEvent, which uses Time.deltaTime and so suits being called once per frame. That
 * method either counts down a timer or, when the last event asked for a trigger, polls
 * CheckIfTriggered until its condition is met. DoEvent performs an event's effect and then loads
 * that event's wait time and trigger flag, so each event's settings govern the pause after it.
 * Dialogue, waypoint and bee-trigger indices are cursors that events consume in order, so the
 * event list must line up with those arrays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Abstract base: subclasses supply the event list and dialogue arrays through InitEvents and
/// InitDialogue, and the shared runner below executes them.
/// </summary>
public abstract class SankofaCutscene : MonoBehaviour
{
    /// <summary>
    /// Every value is handled in DoEvent's switch. Several values do nothing when started and only
    /// matter when the event is built with wait set to true, because CheckIfTriggered holds the
    /// sequence until their condition is met.
    /// </summary>
    public enum EventEnum
    {
        PLAYER_SPEAK,
        ANANSE_SPEAK,
        ANANSI_APPEAR,
        PLAYER_LOOK,
        ANANSE_LOOK,
        ANANSE_WALK,
        PLAYER_WALK,
        ANANSE_RUN,
        PLAYER_RUN,
        INTERACTION_ENABLE,
        INTERACTION_DISABLE,
        DIALOGUE_CLOSE,
        HAND_UNLOCK,
        TELEPORT,
        FADE_IN,
        FADE_OUT,
        WAIT,
        DISPLAY_INSTRUCTIONS,
        TRY_TO_GRAB,
        TRY_WITH_SPIRIT,
        TRY_TO_THROW,
        ANANSI_PATTERN,
        WAIT_TIL_NEAR_ANANSE,
        TRIGGER_BEES,
        NEXT_CUTSCENE,
        PLAYER_NEAR_ANANSI,
        BEES_AGITATED,
        BEES_ATTACKING_ANANSI,
        DROP_ANANSIBASKET,
        SET_VIEWPOINT_FORWARD,
        SET_VIEWPOINT,
        NEXT_SCENE,
        TOGGLE_SHOW_MOVE_CONTROLS,
        TOGGLE_SHOW_INTERACT_CONTROLS,
        TOGGLE_SHOW_TARGET_CONTROLS,
        TELEPORT_PLAYER,
        CLEAR_TARGET,
        SWITCH_MASK,
        SET_EXPLORING,
        WAIT_TIL_FIELD,
        CLOSE_GATE,
        MOVE_SPIDER,
        KILL_SPIDER,
        KILL_AISPIDER,
        BEGIN_CAMERA_SCROLL,
        SWITCH_CAMERA,
        INTRO_ANANSE_SPEAK,
        BEGIN_CAMERA_ZOOM_OUT,
        TOGGLE_SCROLL_DOWN,
        TOGGLE_INTRO_MUSIC,
        TURN_OFF_INTRO_TEXT,
        COMING_SOON,
        SWITCH_ANANSE_CAMERA,
        SWITCH_CHASE_CAMERA,
        SHOW_INFORMATION_PANEL,
        ENABLE_MINIMAP,
        DISABLE_MINIMAP
    }
    
    // Easily manage a new Cutscene event and the objects they act on
    protected class SankofaEvent
    {
        public EventEnum myEnum;
        /// <summary>
        /// Seconds to pause after this event runs. FADE_IN and FADE_OUT also use it as the fade
        /// length, and WAIT_TIL_NEAR_ANANSE scales it by 100 into a distance.
        /// </summary>
        public float waitTime;
        public bool waitForTrigger;
        /// <summary>
        /// Only SHOW_INFORMATION_PANEL reads intParams and stringParams, and only their first
        /// entries.
        /// </summary>
        public int[] intParams;
        /// <summary>
        /// SET_VIEWPOINT reads four entries. The camera-switch events read the first entry and cast
        /// it to int.
        /// </summary>
        public float[] myParams;
        public string[] stringParams;
        public int trigger_distance;

        /// <summary>
        /// The default is a 2 second pause with no trigger wait. The parameter arrays stay null, so
        /// events that read parameters must use one of the other constructors.
        /// </summary>
        public SankofaEvent(EventEnum e, float t = 2f, bool wait = false)
        {
            myEnum = e;
            waitTime = t;
            waitForTrigger = wait;
        }

        public SankofaEvent(EventEnum e, float[] parameters, float t = 2f, bool wait = false)
        {
            myEnum = e;
            waitTime = t;
            waitForTrigger = wait;
            myParams = parameters;
        }

        public SankofaEvent(EventEnum e, int[] intParameters, string[] parameters, float t = 2f, bool wait = false)
        {
            myEnum = e;
            waitTime = t;
            waitForTrigger = wait;
            intParams = intParameters;
            stringParams = parameters;
        }
    }

    /// <summary>
    /// Set just before DoEvent runs, so it names the event currently in effect, including one still
    /// waiting on its trigger.
    /// </summary>
    public EventEnum currentEventEnum;
    [SerializeField]
    protected NavMeshAgent navAnansi;
    protected NavMeshAgent navPlayer;
    protected AncestorHand hand;
    protected Fade fader;
    protected Targeter targeter;
    protected ThrowObject thrower;
    protected Transform anansiBasket;
    protected YamSpawner spawner;
    protected SankofaCutscene nextCutscene;
    protected GameObject moveControls, interactControls, targetControls;
    protected GameObject gate;
    protected GameObject cutsceneManager;
    protected GameObject Minimap;
    protected TPRBController player;
    protected DialogueManager dialogueManager;

    [SerializeField]
    protected float runSpeed = 14f;
    [SerializeField]
    protected float walkSpeed = 7f;

    [SerializeField]
    protected Transform[] anansiWaypoints;
    [SerializeField]
    protected Transform[] playerWaypoints;
    [SerializeField]
    protected BeeTrigger[] beeTriggers;
    // NPC conversations
    protected string[] anansiDialogue;
    protected string[] playerDialogue;
    // Events sequentially triggered, with times to wait between them
    protected float timer;
    /// <summary>
    /// Value of timer when the current event began. The skip check compares against it to measure
    /// how long the event has been running.
    /// </summary>
    float initialTime;
    bool eventCanBeSkipped;
    protected bool waitForTrigger;
    /// <summary>
    /// Index of the next event to run. CheckIfTriggered reads eventIndex - 1, which is the event
    /// that was just started.
    /// </summary>
    public int eventIndex;
    protected int anansiDialogueIndex, playerDialogueIndex;
    protected int anansiWaypointIndex, playerWaypointIndex;
    /// <summary>
    /// TRIGGER_BEES advances this cursor when it fires, and BEES_ATTACKING_ANANSI advances it when
    /// it completes. BEES_AGITATED reads the entry before it, which is the trigger just fired.
    /// </summary>
    int beeTriggerIndex;
    protected SankofaEvent[] events;
    protected abstract void InitEvents();
    protected abstract void InitDialogue();
    #region Cool Triggering Stuff

    /// <summary>
    /// Values from the previous poll, used to detect changes. lastRattling catches a change from
    /// true to false and lastHeld a change to held. TRY_WITH_SPIRIT and
    /// TOGGLE_SHOW_INTERACT_CONTROLS share lastHeld.
    /// </summary>
    bool lastRattling, lastHeld;
    /// <summary>
    /// Dunk count captured when a throw event starts. The trigger clears once the spawner's count
    /// rises above it.
    /// </summary>
    int initDunks;
    /// <summary>
    /// Dissipate timer captured when BEES_ATTACKING_ANANSI starts, used for the half-way check.
    /// </summary>
    float initBeeTimer;

	#endregion

	AudioPlayer ref_playerAudio;

	private void Awake()
	{
        // Adds every cutscene instance to the AudioManager's cutscenes list as soon as the
        // component wakes.
        Singleton<AudioManager>.Instance.cutscenes.Add(this);
	}
	/// <summary>
	/// Must run before any event executes, because DoEvent dereferences these fields. anansiBasket
	/// is looked up only when navAnansi is assigned. The GameObject.Find lookups return null when
	/// no active object has that name.
	/// </summary>
	protected void SetReferences()
    {
        dialogueManager = Singleton<Manager>.Instance.dialogueManager;
        hand = Singleton<Manager>.Instance.hand;
        player = Singleton<Manager>.Instance.player;
        fader = Singleton<Manager>.Instance.fader;
        targeter = Singleton<Manager>.Instance.targeter;
        thrower = Singleton<Manager>.Instance.thrower;
        spawner = Singleton<Manager>.Instance.spawner;
        navPlayer = player.GetComponent<NavMeshAgent>();
        ref_playerAudio = player.GetComponent<AudioPlayer>();
        if (navAnansi)
        {
            anansiBasket = navAnansi.transform.Find("AnansiBasket");
        }
        moveControls = Singleton<Manager>.Instance.moveControls;
        interactControls = Singleton<Manager>.Instance.interactControls;
        targetControls = Singleton<Manager>.Instance.targetControls;
        Minimap = GameObject.Find("MinimapMenu");
        gate = GameObject.Find("Gate");
    }

    /// <summary>
    /// Each call either polls the pending trigger or counts the timer down. When the timer passes
    /// below zero, it runs exactly one event. With timer at its default of 0, the first call runs
    /// event 0 at once.
    /// </summary>
    protected void TryToDoNextEvent()
    {
        if (waitForTrigger)
        {
            CheckIfTriggered();
        }
        else
        {
            timer -= Time.deltaTime;
            // Only speech events can be skipped, and only after 0.25 s. For example, a line with t
            // = 2 sets initialTime to 2, so after 0.1 s the difference is 0.1 and a press is
            // ignored, while after 0.3 s it skips. Fire is read with GetButton, so holding it
            // keeps skipping lines as each passes 0.25 s.
            bool skip = eventCanBeSkipped && (Input.GetKeyDown(KeyCode.E) || Input.GetButton("Fire")) && initialTime - timer > .25f;
            if (timer < 0f || skip)
            {
                // Past the last event nothing more runs. The timer just keeps falling.
                if (eventIndex < this.events.Length)
                {
                    currentEventEnum = events[eventIndex].myEnum;
                    DoEvent(events[eventIndex]);
                    eventIndex++;
                }
            }
        }
    }

    void DoEvent(SankofaEvent e)
    {
        switch (e.myEnum)
        {
            case EventEnum.PLAYER_SPEAK:
                dialogueManager.StopTalking();
                // The dialogue index moves forward on every PLAYER_SPEAK, so the number of these
                // events must not exceed playerDialogue's length.
                dialogueManager.StartTalking(player.transform, playerDialogue[playerDialogueIndex++], false);
				if (ref_playerAudio)
				{
					ref_playerAudio.PlaySoundAtIndex(2);
				}
                break;
            case EventEnum.ANANSE_SPEAK:
                dialogueManager.StopTalking();
                // ANANSE_SPEAK shares anansiDialogueIndex with INTRO_ANANSE_SPEAK, so both consume
                // the same anansiDialogue array in turn.
                dialogueManager.StartTalking(navAnansi.transform, anansiDialogue[anansiDialogueIndex++], false);
				if (ref_playerAudio)
				{
					ref_playerAudio.PlaySoundAtIndex(4);
				}
                break;
            case EventEnum.ANANSI_APPEAR:
                navAnansi.gameObject.SetActive(true);
                break;
            case EventEnum.PLAYER_LOOK:
                player.transform.LookAt(navAnansi.transform);
                break;
            case EventEnum.ANANSE_LOOK:
                navAnansi.transform.LookAt(player.transform);
                break;
            case EventEnum.INTERACTION_DISABLE:
                SetPlayerInteraction(false);
                break;
            case EventEnum.INTERACTION_ENABLE:
                SetPlayerInteraction(true);
                break;
            case EventEnum.ANANSE_WALK:
                // Each walk or run event consumes the next waypoint for that agent. With wait set,
                // CheckIfTriggered holds the sequence until the path completes.
                SetAgentSpeedDest(navAnansi, walkSpeed, NextWaypoint(ref anansiWaypoints, ref anansiWaypointIndex));
                break;
            case EventEnum.ANANSE_RUN:
                SetAgentSpeedDest(navAnansi, runSpeed, NextWaypoint(ref anansiWaypoints, ref anansiWaypointIndex));
                break;
            case EventEnum.PLAYER_WALK:
                SetAgentSpeedDest(navPlayer, walkSpeed, NextWaypoint(ref playerWaypoints, ref playerWaypointIndex));
                break;
            case EventEnum.PLAYER_RUN:
                SetAgentSpeedDest(navPlayer, runSpeed, NextWaypoint(ref playerWaypoints, ref playerWaypointIndex));
                break;
            case EventEnum.DIALOGUE_CLOSE:
                dialogueManager.StopTalking();
                break;
            case EventEnum.HAND_UNLOCK:
                // Unlocks both the hand and the targeter and shows the hand.
                hand.unlocked = true;
                hand.ToggleActive(true);
                targeter.unlocked = true;
                break;
            case EventEnum.TELEPORT:
                Teleport();
                break;
            case EventEnum.TELEPORT_PLAYER:
                TeleportPlayer();
                break;
            case EventEnum.FADE_IN:
                // waitTime serves both as the fade duration and, through the timer set at the end,
                // as the delay before the next event. The fade therefore finishes before the
                // sequence moves on.
                fader.FadeIn(e.waitTime);
                break;
            case EventEnum.FADE_OUT:
                fader.FadeOut(e.waitTime);
                break;
            // These cases have no start action. Their effect lies entirely in the trigger
            // condition polled by CheckIfTriggered.
            case EventEnum.TRY_TO_GRAB:
                break;
            case EventEnum.TRY_WITH_SPIRIT:
                break;
            case EventEnum.TRY_TO_THROW:
                // Captures the dunk count so the trigger can detect the next dunk.
                initDunks = spawner.DunkCount;
                break;
            case EventEnum.ANANSI_PATTERN:
                // Ananse's behaviour script stays enabled until a dunk is counted, and
                // CheckIfTriggered then disables it.
                navAnansi.GetComponent<AnansiBehaviour>().enabled = true;
                initDunks = spawner.DunkCount;
                break;
            case EventEnum.WAIT_TIL_NEAR_ANANSE:
                break;
            case EventEnum.TRIGGER_BEES:
                break;
            case EventEnum.BEES_AGITATED:
                break;
            case EventEnum.BEES_ATTACKING_ANANSI:
                // Records the current bee trigger's dissipate timer so completion can be measured
                // as it halves.
                initBeeTimer = beeTriggers[beeTriggerIndex].dissipateTimer;
                break;
            case EventEnum.WAIT:
                break;
            case EventEnum.NEXT_CUTSCENE:
                if (nextCutscene)
                {
                    nextCutscene.enabled = true;
                }
                // Disabling this component stops Unity's per-frame callbacks on it, handing
                // control to nextCutscene when one is assigned. The lines after the switch still
                // run for this event.
                this.enabled = false;
                break;
            case EventEnum.PLAYER_NEAR_ANANSI:
                break;
            case EventEnum.DROP_ANANSIBASKET:
                // Detaches the basket from Ananse. SWITCH_MASK finds Ananse through the basket's
                // parent, so it must run before this event.
                anansiBasket.transform.parent = null;
                break;
            case EventEnum.SET_VIEWPOINT:
                // Passes myParams[0] to myParams[3] in order. With wait set, CheckIfTriggered
                // waits until the camera stops lerping.
                player.setCameraLook(e.myParams[0], e.myParams[1], e.myParams[2],e.myParams[3]);
                break;
            case EventEnum.SET_VIEWPOINT_FORWARD:
                player.setCameraLook(0f, 0f, 60f, -1f);
                break;
            case EventEnum.NEXT_SCENE:
                // Loads the scene whose build index comes right after the active one.
                UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1);
                break;
            case EventEnum.TOGGLE_SHOW_MOVE_CONTROLS:
                moveControls.SetActive(!moveControls.activeSelf);
                break;
            case EventEnum.TOGGLE_SHOW_INTERACT_CONTROLS:
                interactControls.SetActive(!interactControls.activeSelf);
                break;
            case EventEnum.TOGGLE_SHOW_TARGET_CONTROLS:
                // Before the toggle, YamCutscene's flag is set to true when the target controls
                // are about to appear and to false when they are about to hide.
                if (GameObject.Find("CutsceneManager").GetComponent<YamCutscene>()!= null)
                {
                    if (!targetControls.activeSelf)
                    {
                        GameObject.Find("CutsceneManager").GetComponent<YamCutscene>().targetingTutorialActivated = true;
                    }
                    else
                    {
                        GameObject.Find("CutsceneManager").GetComponent<YamCutscene>().targetingTutorialActivated = false;
                    }
                }
                
                // The basket is activated on both show and hide.
                anansiBasket.gameObject.SetActive(true);
                targetControls.SetActive(!targetControls.activeSelf);
                break;
            case EventEnum.CLEAR_TARGET:
                targeter.ClearTarget();
                // Requires a child named BasketTarget under the basket.
                anansiBasket.Find("BasketTarget").gameObject.SetActive(false);
                break;
            case EventEnum.SWITCH_MASK:
                // Hides every SkinnedMeshRenderer named maskMesh under the basket's parent object.
                Transform anansiParent = anansiBasket.transform.parent;
                Component[] skin = anansiParent.GetComponentsInChildren<SkinnedMeshRenderer>();
                foreach(SkinnedMeshRenderer rend in skin)
                {
                    if(rend.name =="maskMesh")
                    {
                        rend.enabled = false;
                    }
                }
                break;
            case EventEnum.SET_EXPLORING:
                GameObject.Find("CutsceneManager").GetComponent<MotherVillageCutscene>().exploring = true;
                break;
            case EventEnum.WAIT_TIL_FIELD:
                // Marks the Mother object as triggered. If an AI spider spawn point exists, starts
                // its spawn coroutine with a 5 s argument.
                GameObject.Find("Mother").GetComponent<MotherSwitchLayer>().triggered = true;
                GameObject spawn = GameObject.Find("AISpiderSpawnPoint");
                if (spawn != null)
                {
                    StartCoroutine(spawn.GetComponent<AISpiderSpawner>().SpawnSpider(5f));
                }
                break;
            case SankofaCutscene.EventEnum.CLOSE_GATE:
                Vector3 angles = gate.transform.localEulerAngles;
                // Sets only the gate's local Y rotation to 150 degrees and keeps its X and Z.
                angles.y = 150;
                Debug.Log(angles);
                gate.transform.localEulerAngles = angles;
                break;
            case EventEnum.MOVE_SPIDER:
                // Caches the manager here. KILL_SPIDER reuses this cached field, so MOVE_SPIDER
                // must run earlier in the same cutscene.
                cutsceneManager = GameObject.Find("CutsceneManager");
                cutsceneManager.GetComponent<MotherVillageCutscene>().moveSpider = true;
                break;
            case EventEnum.KILL_SPIDER:
                GameObject.Destroy(cutsceneManager.GetComponent<MotherVillageCutscene>().spider);
                break;
            case EventEnum.KILL_AISPIDER:
                GameObject AISpider = GameObject.Find("AI_Spider");
                AISpider.GetComponent<AISpiderMovementController>().DestroySpider();
                break;
            case EventEnum.SWITCH_CAMERA:
                // Intro cutscenes set the flag on their AnanseIntroCutscene. Otherwise a
                // MarketEndCutscene on the manager is used if present, and if neither applies
                // nothing happens. myParams[0] picks the camera number.
                if (this is AnanseIntroCutscene)
                {
                    GameObject.Find("CutsceneManager").GetComponent<AnanseIntroCutscene>().toIntroCamera = true;
                    GameObject.Find("CutsceneManager").GetComponent<AnanseIntroCutscene>().cam = (int)e.myParams[0];
                }
                else if (GameObject.Find("CutsceneManager").GetComponent<MarketEndCutscene>() != null)
                {
                    GameObject.Find("CutsceneManager").GetComponent<MarketEndCutscene>().toEndSceneCamera = true;
                    GameObject.Find("CutsceneManager").GetComponent<MarketEndCutscene>().cam = (int)e.myParams[0];
                }
                break;
            case EventEnum.SWITCH_ANANSE_CAMERA:
                if (GameObject.Find("CutsceneManager").GetComponent<YamCutscene>() != null)
                {
                    GameObject.Find("CutsceneManager").GetComponent<YamCutscene>().toAnanseCamera = true;
                    GameObject.Find("CutsceneManager").GetComponent<YamCutscene>().cam = (int)e.myParams[0];
                }
                break;
            case EventEnum.SWITCH_CHASE_CAMERA:
                if (GameObject.Find("CutsceneManager").GetComponent<ChaseCutscene>() != null)
                {
                    GameObject.Find("CutsceneManager").GetComponent<ChaseCutscene>().toAnanseCamera = true;
                    GameObject.Find("CutsceneManager").GetComponent<ChaseCutscene>().cam = (int)e.myParams[0];
                }
                break;
            case EventEnum.BEGIN_CAMERA_SCROLL:
                GameObject.Find("CutsceneManager").GetComponent<AnanseIntroCutscene>().beginScroll = true;
                break;
            case EventEnum.INTRO_ANANSE_SPEAK:
                GameObject introText = GameObject.Find("Intro Text");
                // Writes the next Ananse line straight into the Intro Text UI element instead of
                // using the dialogue manager.
                introText.GetComponent<Text>().text = anansiDialogue[anansiDialogueIndex++];
                break;
            case EventEnum.BEGIN_CAMERA_ZOOM_OUT:
                if (this is AnanseIntroCutscene)
                {
                    GameObject.Find("CutsceneManager").GetComponent<AnanseIntroCutscene>().beginScrollOut = true;
                }
                else if (GameObject.Find("CutsceneManager").GetComponent<MarketEndCutscene>() != null)
                {
                    GameObject.Find("CutsceneManager").GetComponent<MarketEndCutscene>().beginScrollOut = true;
                }
                break;
            case EventEnum.TOGGLE_SCROLL_DOWN:
                    // Flips the intro scroll-down flag, so paired events turn it on and off.
                    bool toScrollDown = GameObject.Find("CutsceneManager").GetComponent<AnanseIntroCutscene>().beginScrollDown;
                    GameObject.Find("CutsceneManager").GetComponent<AnanseIntroCutscene>().beginScrollDown = !toScrollDown;
                break;
            case EventEnum.TOGGLE_INTRO_MUSIC:
                // Despite the name, this sets a fixed value rather than flipping one. It sets
                // false for the intro cutscene and true for the market end cutscene.
                if (this is AnanseIntroCutscene)
                {
                    GameObject.Find("CutsceneManager").GetComponent<AnanseIntroCutscene>().playMusic = false;
                }
                else if (GameObject.Find("CutsceneManager").GetComponent<MarketEndCutscene>() != null)
                {
                    GameObject.Find("CutsceneManager").GetComponent<MarketEndCutscene>().playMusic = true;
                }
                break;
            case EventEnum.TURN_OFF_INTRO_TEXT:
                GameObject.Find("Intro Text Panel").SetActive(false);
                break;
            case EventEnum.COMING_SOON:
                GameObject.Find("CutsceneManager").GetComponent<MarketEndCutscene>().comingSoon = true;
                break;
            case EventEnum.SHOW_INFORMATION_PANEL:
                // Uses intParams[0] as the panel type and stringParams[0] as the text, so the
                // event must be built with the int and string constructor.
                ShowInformationPanel(e.intParams[0],e.stringParams[0]);
                break;
            case EventEnum.ENABLE_MINIMAP:
                Minimap.GetComponent<MinimapMenu>().SetMinimapActive(true);
                break;
            case EventEnum.DISABLE_MINIMAP:
                Minimap.GetComponent<MinimapMenu>().SetMinimapActive(false);
                break;
            default:
                break;
        }
        // These settings are loaded after the effect, so this event's waitTime and trigger flag
        // decide when the next event may run.
        waitForTrigger = e.waitForTrigger;
        timer = e.waitTime;
        initialTime = timer;
        // Only speech events can be skipped early.
        eventCanBeSkipped = e.myEnum == EventEnum.PLAYER_SPEAK || e.myEnum == EventEnum.ANANSE_SPEAK;
    }

    /// <summary>
    /// Polled each frame while waitForTrigger is true. Clearing the flag lets TryToDoNextEvent
    /// start counting down this event's waitTime. Enum values without a case here leave the flag
    /// true, so building such an event with wait set stalls the sequence.
    /// </summary>
    void CheckIfTriggered()
    {
        SankofaEvent e = events[eventIndex - 1];
        switch (e.myEnum)
        {
            case EventEnum.ANANSE_WALK:
            case EventEnum.ANANSE_RUN:
                if (UtilityScripts.NavAgentPathComplete(navAnansi))
                {
                    waitForTrigger = false;
                }
                break;
            case EventEnum.PLAYER_WALK:
            case EventEnum.PLAYER_RUN:
                if (UtilityScripts.NavAgentPathComplete(navPlayer))
                {
                    waitForTrigger = false;
                }
                break;
            case EventEnum.TRY_TO_GRAB:
                // Clears only on the frame Rattling changes from true to false, meaning the
                // previous poll saw rattling and this one does not.
                waitForTrigger = !(lastRattling && !thrower.Rattling);
                lastRattling = thrower.Rattling;
                break;
            case EventEnum.TRY_WITH_SPIRIT:
                // Clears only on the frame heldObject changes from nothing held to something held.
                waitForTrigger = !(!lastHeld && thrower.heldObject);
                lastHeld = thrower.heldObject;
                break;
            case EventEnum.TRY_TO_THROW:
                // Waits until at least one more dunk than the count captured at the start.
                waitForTrigger = spawner.DunkCount <= initDunks;
                break;
            case EventEnum.ANANSI_PATTERN:
                waitForTrigger = spawner.DunkCount <= initDunks;
                if (!waitForTrigger)
                {
                    navAnansi.GetComponent<AnansiBehaviour>().enabled = false;
                }
                break;
            case EventEnum.WAIT_TIL_NEAR_ANANSE:
                // waitTime scales the distance. For example, waitTime 0.1 clears once Ananse and
                // the player are within 10 units, and the same 0.1 s is then the pause before the
                // next event.
                waitForTrigger = !(Vector3.Distance(navAnansi.transform.position, navPlayer.transform.position) < e.waitTime * 100);
                break;
            case EventEnum.TRIGGER_BEES:
                // When Ananse is within 7 units of the current bee trigger, fires it and advances
                // the cursor, so BEES_AGITATED afterwards reads index - 1.
                waitForTrigger = !(Vector3.Distance(navAnansi.transform.position, beeTriggers[beeTriggerIndex].transform.position) < 7f);
                if (!waitForTrigger)
                {
                    beeTriggers[beeTriggerIndex++].Trigger();
                }
                break;
            case EventEnum.BEES_AGITATED:
                // Waits until the bees of the trigger just fired have ejected the player.
                waitForTrigger = !beeTriggers[beeTriggerIndex - 1].bees.playerEjected;
                break;
            case EventEnum.PLAYER_NEAR_ANANSI:
                waitForTrigger = !(Vector3.Distance(navAnansi.transform.position, navPlayer.transform.position) < 20f);
                break;
            case EventEnum.BEES_ATTACKING_ANANSI:
                // Clears once the dissipate timer falls below half its starting value. For
                // example, a start of 10 clears below 5, and the cursor then moves to the next
                // trigger.
                waitForTrigger = !(beeTriggers[beeTriggerIndex].dissipateTimer < initBeeTimer / 2);
                if (!waitForTrigger)
                {
                    beeTriggerIndex++;
                }
                break;
            case EventEnum.SET_VIEWPOINT:
                // Holds while the player's camera is still lerping toward the viewpoint set by
                // SET_VIEWPOINT.
                waitForTrigger = player.CamLerping;
                break;
            case EventEnum.TOGGLE_SHOW_TARGET_CONTROLS:
                // Holds until the targeter has a current target.
                waitForTrigger = !targeter.currentTarget;
                break;
            case EventEnum.TOGGLE_SHOW_INTERACT_CONTROLS:
                // Same edge test as TRY_WITH_SPIRIT, sharing the lastHeld field.
                waitForTrigger = !(!lastHeld && (thrower.heldObject));
                lastHeld = thrower.heldObject;
                break;
            case EventEnum.WAIT_TIL_FIELD:
                // Clears when the player is within 5 units of the named Mother waypoint, looked up
                // by name on every poll.
                waitForTrigger = !(Vector3.Distance(GameObject.Find("Mother_PlayerWaypoints/waypoint (1)").transform.position,
                    navPlayer.transform.position) < 5f);
                break;
        }
    }

    /// <summary>
    /// Returns the waypoint's position and post-increments the shared index. Each call consumes one
    /// entry, and running past the array end throws.
    /// </summary>
    Vector3 NextWaypoint(ref Transform[] waypoints, ref int waypointIndex)
    {
        return waypoints[waypointIndex++].position;
    }

    /// <summary>
    /// Setting destination starts the agent pathing at the given speed. Completion is judged later
    /// by NavAgentPathComplete.
    /// </summary>
    void SetAgentSpeedDest(NavMeshAgent agent, float speed, Vector3 destination)
    {
        agent.speed = speed;
        agent.destination = destination;
    }

    /// <summary>
    /// Toggles player movement and look, and sets each menu's cutscene flag to the opposite value.
    /// Each named object must exist, because its Find result is dereferenced directly.
    /// </summary>
    void SetPlayerInteraction(bool active)
    {
        player.setCanMove(active);
        player.canLook = active;
        GameObject.Find("PauseMenu").GetComponent<PauseMenu>().cutscene = !active;
        GameObject.Find("Inventory Panel").GetComponent<InventoryMenu>().cutscene = !active;
        GameObject.Find("InformationMenu").GetComponent<InformationPanelMenu>().cutscene = !active;
        player.GetComponent<DialogueManager>().cutscene = !active;
    }

    /// <summary>
    /// Consumes one Ananse waypoint and one player waypoint, then turns the two to face each other.
    /// Warp is used while the player's agent is enabled, and the transform is moved directly
    /// otherwise. Player interaction is left enabled on exit.
    /// </summary>
    void Teleport()
    {
        SetPlayerInteraction(false);
        navAnansi.Warp(anansiWaypoints[anansiWaypointIndex++].position);
        if (navPlayer.enabled)
        {
            navPlayer.Warp(playerWaypoints[playerWaypointIndex++].position);
        }
        else
        {
            navPlayer.transform.position = playerWaypoints[playerWaypointIndex++].position;
        }
        navAnansi.transform.LookAt(navPlayer.transform);
        navPlayer.transform.LookAt(navAnansi.transform);
        SetPlayerInteraction(true);
    }

    /// <summary>
    /// Consumes one player waypoint, moves the transform directly without Warp, and faces along the
    /// waypoint's forward direction. Player interaction is enabled first.
    /// </summary>
    void TeleportPlayer()
    {
        SetPlayerInteraction(true);
        Transform newLoc = playerWaypoints[playerWaypointIndex++];
        Debug.Log(newLoc.name);
        navPlayer.transform.position = newLoc.position;
        navPlayer.transform.LookAt(newLoc.position + newLoc.forward);
    }

    /// <summary>
    /// Coroutine that shows the Intro Text object, waits the given seconds and then hides it again.
    /// </summary>
    IEnumerator introSpeak(float seconds)
    {
        GameObject introText = GameObject.Find("Intro Text");
        introText.SetActive(true);
        yield return new WaitForSeconds(seconds);
        introText.SetActive(false);
    }

    /// <summary>
    /// Does nothing when the InformationMenu object or its InformationPanelManager is missing.
    /// Otherwise sets the type and text, then toggles the menu, so a panel that is already open
    /// gets closed.
    /// </summary>
    void ShowInformationPanel(int InfoType, string TextToShow)
    {
        GameObject panel = GameObject.Find("InformationMenu");

        if(panel != null && panel.GetComponent<InformationPanelManager>() != null)
        {
            panel.GetComponent<InformationPanelManager>().SetInformationType(InfoType);
            panel.GetComponent<InformationPanelManager>().SetInformationText(TextToShow);
            if(panel.GetComponent<InformationPanelMenu>() != null)
            {
                panel.GetComponent<InformationPanelMenu>().ToggleActive();
            }
        }
    }
}
