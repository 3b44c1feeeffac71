/*
 * Opens and closes a pause screen from the Pause button. Each toggle records which other UI
 * objects are visible (only when opening), flips isVisible, swaps the pause graphics and buttons
 * against the other UI, sets time scale and cursor, locks or frees the player, and flips every
 * villager's paused flag. Start must run first, because it fetches the player from the Manager
 * singleton and collects the child graphics and buttons. isVisible and aiPaused both start false
 * and flip together, so the villagers stay in step with the menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector; an empty or null name makes ExitToMenu log an error instead of
    /// loading.
    /// </summary>
    [SerializeField]
    private string menuSceneName = string.Empty;

    // An array of other UI gameobjects to toggle on and off
    public GameObject[] otherUIElements = new GameObject[] {};
    public GameObject Minimap;
    // Stores the other UI gameobjects' original active states to keep track of active other UI gameobjects
    private bool[] otherUIElementWasVisible;

    // Graphical Gameobject elements of the pause menu itself to toggle on and off
    private MaskableGraphic[] myUIElements;

    // Buttons to toggle on and off
    private Button[] myButtons;

    // Stores the player's instance
    private TPRBController player;

    // Variable to keep track of if AI are paused
    private bool aiPaused = false;
    /// <summary>
    /// While true, the Pause button is ignored, so the menu cannot open during a cutscene.
    /// </summary>
    public bool cutscene = false;

    private bool isVisible;

    void Start()
    {
        player = Singleton<Manager>.Instance.player;

        // Gets all the pause menu UI elements and buttons
        myUIElements = GetComponentsInChildren<MaskableGraphic>();
        myButtons = GetComponentsInChildren<Button>();

        // The array storage for keeping track of what other UI elements are visible
        otherUIElementWasVisible = new bool[otherUIElements.Length];

        // Hide the pause menu at the beginning
        isVisible = false;

        // Records visibility while isVisible is still false, then applies it. At start this hides
        // the pause graphics and leaves the other UI in its current state.
        CheckIfOtherUIElementsAreVisible();
        ToggleMyVisibility();
    }

    void Update()
    {
        // Open/close pause menu with ESC key
        if (Input.GetButtonDown("Pause") & !cutscene)
        {
            ToggleActive();
            // Passed after the toggle, so the minimap is hidden while paused and enabled again on
            // resume.
            Minimap.GetComponent<MinimapMenu>().SetMinimapActive(!isVisible);
        }
    }

    /// <summary>
    /// Exits to the menu scene
    /// </summary>
    public void ExitToMenu()
    {
        if (menuSceneName != null && menuSceneName.Length > 0)
        {
            // Time.timeScale carries across scene loads, so it is reset here to keep the near-zero
            // pause scale out of the loaded scene.
            Time.timeScale = 1;
            SceneManager.LoadScene(menuSceneName);
        }
        else
        {
            Debug.LogError("Missing menu scene name. Please set it in the PauseMenu script attached to " + name);
        }
    }

    /// <summary>
    /// Exits to the desktop
    /// </summary>
    public void QuitGame()
    {
        Application.Quit();
    }

    public void Unstuck()
    {
        string sceneName = SceneManager.GetActiveScene().name;
        Time.timeScale = 1;
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// Toggles the active state of the pause menu A.K.A. "opening" and "closing" it
    /// </summary>
    public void ToggleActive()
    {
        // Runs before isVisible flips, so the snapshot is taken only when opening; closing
        // restores from the snapshot taken at that time.
        CheckIfOtherUIElementsAreVisible();

        // Toggle the pause UI elements' visibility
        isVisible = !isVisible;
        ToggleMyVisibility();

        // Freeze game time!
        ToggleFreezeGameTime();

        // Pause AI
        pauseAI();
    }

    /// <summary>
    /// Stores whether other UI gameobjects were originally active
    /// </summary>
    private void CheckIfOtherUIElementsAreVisible()
    {
        // Only check when the pause menu is scheduled to be opened
        if (!isVisible)
        {
            for (int i = 0; i < otherUIElements.Length; ++i)
            {
                // Store what UI elements are originally visible
                otherUIElementWasVisible[i] = otherUIElements[i].gameObject.activeSelf;
            }
        }
    }

    /// <summary>
    /// Toggles the visibility of pause menu UI elements
    /// </summary>
    private void ToggleMyVisibility()
    {
        // Toggles the pause menu's "other" UI elements
        for (int i = 0; i < otherUIElements.Length; ++i)
        {
            // Only hide if visible and only show what used to be visible
            otherUIElements[i].gameObject.SetActive(!isVisible && otherUIElementWasVisible[i]);
        }

        // Toggles the pause menu's graphical UI elements
        for (int i = 0; i < myUIElements.Length; ++i)
        {
            myUIElements[i].gameObject.SetActive(isVisible);
        }

        // Toggles the pause menu's buttonss
        for (int i = 0; i < myButtons.Length; ++i)
        {
            myButtons[i].interactable = isVisible;
        }
    }

    /// <summary>
    /// Toggles freezing the game time upon opening/closing the menu
    /// </summary>
    private void ToggleFreezeGameTime()
    {
        // Freeze or unfreeze the game time using Unity Time object and its timeScale property
        Time.timeScale = isVisible ? 0.00001f : 1f;

        // Show mouse
        Cursor.lockState = isVisible ? CursorLockMode.None : CursorLockMode.Locked;
        Cursor.visible = isVisible;
        // Tells the InputModuleManager on the current EventSystem the new cursor visibility, so it
        // matches the menu.
        EventSystem.current.GetComponent<InputModuleManager>().SetCursorShouldBeVisible(Cursor.visible);

        // Freeze player
        player.setCanMove(!isVisible);
        player.canLook = !isVisible;
    }

    private void pauseAI()
    {
        // The flag flips and its new value becomes each villager's paused state, so the first call
        // pauses and the second resumes.
        if(aiPaused)
        {
            aiPaused = false;
            Transform parent = GameObject.Find("Villagers").transform;
            toggleNavMesh(parent, false);
        }
        else
        {
            aiPaused = true;
            Transform parent = GameObject.Find("Villagers").transform;
            toggleNavMesh(parent, true);
        }
    }

    /// <summary>
    /// Walks the hierarchy depth first. An object with a NavMeshAgent gets its Villager paused flag
    /// set, and its own children are not searched. Example: Villagers &gt; Group &gt;
    /// Villager(agent) reaches the villager through Group.
    /// </summary>
    private void toggleNavMesh(Transform parent, bool pause )
    {
        if (parent.GetComponent<NavMeshAgent>() != null)
        {
            parent.GetComponent<Villager>().paused = pause;
        }
        else
        {
            foreach (Transform child in parent)
            {
                toggleNavMesh(child , pause);
            }
        }
    }
}
