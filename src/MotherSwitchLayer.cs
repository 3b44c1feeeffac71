/*
 * Starts the object on the default layer. On the first Update after something sets triggered, it
 * moves the object to the Dialogue layer once and clears the flag.
 */
using UnityEngine;

public class MotherSwitchLayer : MonoBehaviour
{
    [SerializeField]
    private MotherVillageCutscene cutscene;
    public bool triggered = false;

    void Start()
    {
        gameObject.layer = 0; 
    }

    // Update is called once per frame
    void Update()
    {
        if (!triggered)
            return;

        // Change layer to prevent underlying ui elements from being unclickable
        gameObject.layer = LayerMask.NameToLayer("Dialogue");

        triggered = false;
    }
}
