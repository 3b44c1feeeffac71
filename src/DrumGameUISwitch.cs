/*
 * Toggles a panel of UI in the same way as the drum game confirmation panel, but nothing in this
 * class opens it: ToggleActive has to be called from outside. Each call flips isVisible. On
 * opening, it records and hides the other listed UI objects, hides the minimap, shows and enables
 * this panel's graphics and buttons, nearly freezes time and releases the cursor; the next call
 * restores everything. Start puts the panel in its hidden state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DrumGameUISwitch : MonoBehaviour
{
    public GameObject Minimap;
    [SerializeField]
    private string menuSceneName = string.Empty;

    public GameObject[] otherUIElements = new GameObject[0];
    private bool[] otherUIElementWasVisible;
    private MaskableGraphic[] myUIElements;
    private Button[] myButtons;
    public Button ExitButton;


    private TPRBController player;
    private bool isVisible;

    


    void Start()
    {
        player = Singleton<Manager>.Instance.player;
        myUIElements = GetComponentsInChildren<MaskableGraphic>();
        myButtons = GetComponentsInChildren<Button>();
        otherUIElementWasVisible = new bool[otherUIElements.Length];
        isVisible = false;
        CheckIfOtherUIElementsAreVisible();
        ToggleMyVisibility();
    }

    void Update()
    {
        
    }

    public void ExitToMenu()
    {
        // Requires a non-empty scene name; timeScale is reset first because an open panel leaves
        // it at 0.00001.
        if (menuSceneName != null && menuSceneName.Length > 0)
        {
            Time.timeScale = 1f;
            SceneManager.LoadScene(menuSceneName);
        }
        else
        {
            Debug.LogError("Missing menu scene name. Please set it in the PauseMenu script attached to " + gameObject.name);
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void Unstuck()
    {
        // Reloads the active scene after restoring normal time.
        Time.timeScale = 1f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ToggleActive()
    {
        CheckIfOtherUIElementsAreVisible();
        isVisible = !isVisible;
        Minimap.GetComponent<MinimapMenu>().SetMinimapActive(!isVisible);
        ToggleMyVisibility();
        ToggleFreezeGameTime();
    }

    private void CheckIfOtherUIElementsAreVisible()
    {
        // Records only while the panel is hidden, so each opening captures the current state and
        // closing restores it.
        if (!isVisible)
        {
            for (int i = 0; i < otherUIElements.Length; ++i)
            {
                otherUIElementWasVisible[i] = otherUIElements[i].gameObject.activeSelf;
            }
        }
    }

    private void ToggleMyVisibility()
    {
        // Ignore other UI buttons while paused
        for (int i = 0; i < otherUIElements.Length; ++i)
        {
            // Other UI objects return only if they were active when the panel opened.
            otherUIElements[i].gameObject.SetActive(!isVisible && otherUIElementWasVisible[i]);
        }

        for (int i = 0; i < myUIElements.Length; ++i)
        {
            if (myUIElements[i] != null)
            {
                myUIElements[i].gameObject.SetActive(isVisible);
            }
        }
        for (int i = 0; i < myButtons.Length; ++i) 
        {
            myButtons[i].interactable = isVisible;
        }
    }

    private void ToggleFreezeGameTime()
    {
        // While the panel is open, game time runs at 0.00001 of normal speed, the cursor is free
        // and visible, and the player can neither move nor look.
        Time.timeScale = isVisible ? 0.00001f : 1f;
        Cursor.lockState = isVisible ? CursorLockMode.None : CursorLockMode.Locked;
        Cursor.visible = isVisible;
        EventSystem.current.GetComponent<InputModuleManager>().SetCursorShouldBeVisible(Cursor.visible);
        player.setCanMove(!isVisible);
        player.canLook = !isVisible;
    }
}
