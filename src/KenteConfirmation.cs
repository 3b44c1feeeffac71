/*
 * Shows a confirmation panel each time the clothmaker's Dialogue reports finished, and hides it on
 * Cancel or the next finish. While it is shown, the listed other UI elements and the minimap are
 * hidden, game time nearly stops, the cursor is freed and the player cannot move or look. Hiding
 * the panel restores all of these.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class KenteConfirmation : MonoBehaviour
{
    [SerializeField]
    private string menuSceneName = string.Empty;
    public GameObject[] otherUIElements = new GameObject[0];

    public GameObject clothmaker;
    public GameObject Minimap;

    private bool[] otherUIElementWasVisible;
    private MaskableGraphic[] myUIElements;
    private Button[] myButtons;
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
        // With isVisible false, this hides the panel's own graphics and disables its buttons at
        // start, leaving the other elements as they were.
        ToggleMyVisibility();
    }

    // Update is called once per frame
    void Update()
    {
        // Close the confirmation when cancel is pressed
        if (isVisible && Input.GetButtonDown("Cancel"))
        {
            ToggleActive();
        }

        // Toggle when the clothmaker's dialogue has finished
        if (clothmaker.GetComponent<Dialogue>().finished)
        {
            // Clearing finished makes each finished dialogue toggle once; left set, the panel
            // would flip every frame.
            ToggleActive();
            clothmaker.GetComponent<Dialogue>().finished = false;
        }
    }

    public void ExitToMenu()
    {
        if (menuSceneName != null && menuSceneName.Length > 0)
        {
            // Reset timescale before leaving scene, else that scene's timescale will be really slow when we return
            Time.timeScale = 1;
            SceneManager.LoadScene(menuSceneName);
        }
        else
        {
            Debug.LogError("Missing menu scene name. Please set it in the PauseMenu script attached to " + name);
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }


    public void Unstuck()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ToggleActive()
    {
        // Runs before isVisible flips, so it records the other elements as they stood just before
        // the panel opens.
        CheckIfOtherUIElementsAreVisible();
        isVisible = !isVisible;
        Minimap.GetComponent<MinimapMenu>().SetMinimapActive(!isVisible);
        ToggleMyVisibility();
        ToggleFreezeGameTime();
    }

    private void CheckIfOtherUIElementsAreVisible()
    {
        // Snapshots only while hidden, so closing restores the states saved before opening, not
        // the hidden ones.
        if (!isVisible)
        {
            for (int i = 0; i < otherUIElements.Length; i++)
            {
                otherUIElementWasVisible[i] = otherUIElements[i].gameObject.activeSelf;
            }
        }
    }

    private void ToggleMyVisibility()
    {
        for (int i = 0; i < otherUIElements.Length; i++)
        {
            otherUIElements[i].gameObject.SetActive(!isVisible && otherUIElementWasVisible[i]);
        }
        for (int i = 0; i < myUIElements.Length; i++)
        {
            if (myUIElements[i] != null)
            {
                myUIElements[i].gameObject.SetActive(isVisible);
            }
        }
        for (int i = 0; i < myButtons.Length; i++)
        {
            myButtons[i].interactable = isVisible;
        }
    }

    private void ToggleFreezeGameTime()
    {
        // For example, while the panel is shown one real second advances game time by 0.00001
        // seconds.
        Time.timeScale = (isVisible ? 0.00001f : 1);
        Cursor.lockState = (isVisible ? CursorLockMode.None : CursorLockMode.Confined);
        Cursor.visible = isVisible;
		EventSystem.current.GetComponent<InputModuleManager>().SetCursorShouldBeVisible(Cursor.visible);
        player.setCanMove(!isVisible);
        player.canLook = !isVisible;
    }
}
