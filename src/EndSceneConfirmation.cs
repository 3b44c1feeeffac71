using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

// Manages an in-game confirmation menu that pauses the game while shown
public class EndSceneConfirmation : MonoBehaviour
{
    public GameObject father;
    // The UI elements that can be enabled and disabled by this menu
    public GameObject[] otherUIElements = new GameObject[0];
    // Keep track of the visibility of those other UI elements
    private bool[] otherUIElementWasVisible;
    // The UI elements (images, text, etc.) of this menu
    private MaskableGraphic[] myUIElements;
    // The buttons of this menu
    private Button[] myButtons;
    // The name of the menu scene to load by default (i.e. when quitting to the menu)
    [SerializeField]
    private string menuSceneName = string.Empty;

    // A reference to the player object
    private TPRBController player;
    // Determine if this menu is visible or not

    private bool isVisible;
    
    private void Start()
    {

        player = Manager.Instance.player;
        // Initialize the array of UI elements of this menu
        myUIElements = GetComponentsInChildren<MaskableGraphic>();
        // Initialize the array of buttons of this menu
        myButtons = GetComponentsInChildren<Button>();
        // Create the array to keep track of other UI elements visibility
        otherUIElementWasVisible = new bool[otherUIElements.Length];
        // Initially we're not visible
        
        isVisible = false;
        CheckIfOtherUIElementsAreVisible();
        ToggleMyVisibility();


    }
    private void Update()
    {
        //enable door panel when dialogue finishes
        if (father.GetComponent<Dialogue>().finished)
        {
            ToggleActive();
            father.GetComponent<Dialogue>().finished = false;
        }

    }

    /// <summary>
    /// Quits the current gameplay scene and loads the menu scene.
    /// </summary>
    public void ExitToMenu()
    {
        if (menuSceneName != null && menuSceneName.Length > 0)
        {
            Time.timeScale = 1.0f;

            SceneManager.LoadScene(menuSceneName);
        }
        else
        {
            Debug.LogError("Missing menu scene name. Please set it in the PauseMenu script attached to " + this.name);
        }
    }

    // Closes the game
    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Restarts the current scene
    /// </summary>
    public void Unstuck()
    {
        Time.timeScale = 1.0f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    // Toggles this menu ON <-> OFF
    public void ToggleActive()
    {


        CheckIfOtherUIElementsAreVisible();
        isVisible = !isVisible;
        ToggleMyVisibility();
        ToggleFreezeGameTime();
    }
    // Check if any other UI elements are currently visible
    private void CheckIfOtherUIElementsAreVisible()
    {
        // Only check when we're turning on visibility
        if (!isVisible)
        {
            // Loop over all containing UI GameObjects
            for (int i = 0; i < otherUIElements.Length; ++i)
            {
                otherUIElementWasVisible[i] = otherUIElements[i].gameObject.activeSelf;
            }
        }
    }
    // Toggle onscreen visibility of this menu
    private void ToggleMyVisibility()
    {
        // Toggle visibility of other UI elements (if we're turning visibility off, this will be all false)
        for (int i = 0; i < otherUIElements.Length; ++i)
        {
            otherUIElements[i].gameObject.SetActive(!isVisible && otherUIElementWasVisible[i]);
        }
        // Toggle visibility of this menu's UI elements
        for (int i = 0; i < myUIElements.Length; ++i)
        {
            if (myUIElements[i] != null)
            {
                myUIElements[i].gameObject.SetActive(isVisible);
            }
        }
        // Toggle whether this menu's buttons are interactable
        for (int i = 0; i < myButtons.Length; ++i)
        {
            myButtons[i].interactable = isVisible;
        }
    }
    // Enable / Disable cursor and other stuff when paused
    private void ToggleFreezeGameTime()
    {
        // If our menu is now visible
        if (isVisible == true)
        {
            Time.timeScale = 0.00001f;
        }
        // If our menu is not visible anymore
        else
        {
            Time.timeScale = 1.0f;
        }
        Cursor.lockState = isVisible ? CursorLockMode.None : CursorLockMode.Locked;
		Cursor.visible = isVisible;
        EventSystem.current.GetComponent<InputModuleManager>().SetCursorShouldBeVisible(Cursor.visible);
        player.setCanMove(!isVisible);
        player.canLook = !isVisible;
    }
}
