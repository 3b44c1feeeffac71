/*
 * Holds shared references to the player, targeting, throwing, hand, dialogue, fade and spawner
 * objects, plus the control-hint objects, on one object that is kept across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class Manager : Singleton<Manager>
{
    public TPRBController player;
    public Targeter targeter;
    public ThrowObject thrower;
    public AncestorHand hand;
    public DialogueManager dialogueManager;
    public Fade fader;
    public YamSpawner spawner;
    public bool button1;
    public GameObject moveControls;
    public GameObject interactControls;
    public GameObject targetControls;

    protected Manager() { }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
    

    /// <summary>
    /// Clears only the scene system references. button1 and the three control objects keep their
    /// values.
    /// </summary>
    void ResetReferences()
    {
        player = null;
        targeter = null;
        thrower = null;
        hand = null;
        dialogueManager = null;
        fader = null;
        spawner = null;
    }
}
