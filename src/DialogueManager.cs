using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    public float TimeToWaitToSpeakAgain = 2.0f;
    public GameObject Minimap;
    public bool cutscene = false;

    private float previousSpeakerTimer = 0.0f;
    private Camera cam;
    private TPRBController player;
    private Text speakerText = null;
    private Text speakerName = null;
    private Dialogue speaker = null;
    private Dialogue previousSpeaker = null;
    private GameObject panel;
    private Targeter targeter = null;
    void Awake()
    {
        Singleton<Manager>.Instance.dialogueManager = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main;
        player = Singleton<Manager>.Instance.player;
        targeter = Singleton<Manager>.Instance.targeter;
        try
        {
            panel = GameObject.Find("DialoguePanel");
            speakerText = panel.transform.Find("Text").GetComponent<Text>();
            speakerName = panel.transform.Find("Name").GetComponent<Text>();
        }
        catch
        {
            Debug.Log("Failed to find text and/or name. Have you altered DialoguePanel?");
        }
        

        if (panel)
        {
            panel.SetActive(false);
        }
        else
        {
            Debug.Log("DialoguePanel missing. Put DialoguePanel under canvas");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // in case two dialogues are right after each other, a timer will limit how often a player can talk
        if (previousSpeakerTimer > 0)
        {
            previousSpeakerTimer -= Time.deltaTime;
        }

        
        bool fire = Input.GetButtonDown("Fire");
        // Start upon pressing fire
        if (!speaker && fire && targeter.targetLookingTowards)
        {
            Dialogue d = targeter.targetLookingTowards.GetComponent<Dialogue>();
            if (d && !cutscene)
            {
                if (d != previousSpeaker)
                {
                    StartTalking(d);
                    previousSpeaker = d;
                }
                else if (previousSpeakerTimer <= 0)
                {
                    StartTalking(d);
                }
            }
        }
        
        // Stop when the player gets too far away from the speaker
        if (speaker && Vector3.Distance(cam.transform.position, speaker.transform.position) > player.CamDistance + 5.0f)
        {
            StopTalking();
        }

        // Continue if pressing fire while talking to that person
        if (speaker && fire)
        {
            if (speaker.IsDoneTalking())
            {
                StopTalking();
            }
            else
            {
                speakerText.text = speaker.GetNextString();
            }
        }
    }

    // Allow your own dialogue text when just talking with one person
    public void StartTalking(Dialogue d, bool lookAtPlayer = true)
    {
        StopTalking();
        Minimap.GetComponent<MinimapMenu>().SetMinimapActive(false);
        panel.SetActive(true);

        speaker = d;
        speakerName.text = speaker.myName;
        
        // By default, talkers look at the player, unless tagged as Bridge
        if (lookAtPlayer && speaker.tag != "Bridge")
        {
            speaker.transform.LookAt(transform);
        }
        
    }
    public void StartTalking(Transform talker, string message, bool lookAtPlayer = true)
    {
        StopTalking();
        Minimap.GetComponent<MinimapMenu>().SetMinimapActive(false);
        panel.SetActive(true);
        
        speakerName.text = talker.name;
        speakerText.text = message;
        if (lookAtPlayer)
        {
            talker.transform.LookAt(transform);
        }
    }
    public void StopTalking()
    {
        panel.SetActive(false);
        if (!cutscene) Minimap.GetComponent<MinimapMenu>().SetMinimapActive(true);
        if (speaker)
        {
            speaker.Reset();
        }
        speaker = null;
        previousSpeakerTimer = TimeToWaitToSpeakAgain;
        
    }
}
