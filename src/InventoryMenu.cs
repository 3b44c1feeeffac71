/*
 * Shows and hides an inventory overlay in response to the Inventory and Cancel buttons, and pauses
 * play while it is open. Start caches every UI graphic and button under this object and hides
 * them. Each toggle first records which of the other UI elements are active, flips isVisible, then
 * shows or hides both sets, slows time, frees the cursor, stops player movement and look, and
 * flips the paused flag on villagers. While the overlay is open, the Target button moves
 * controller focus between the adinkra and text sliders through the canvas's SelectSlider, and the
 * minimap is shown only while the overlay is closed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class InventoryMenu : MonoBehaviour
{
	public GameObject Minimap;

	public Slider AdinkraSlider;
	public Slider TextSlider;
	public Canvas MainCanvas;
    [SerializeField] private string menuSceneName = string.Empty;
    public GameObject[] otherUIElements = new GameObject[0];

	public bool cutscene = false;
    public bool adinkraCollected = false;
    public bool closeScreen = false;

    /// <summary>
    /// Entry i holds whether otherUIElements[i] was active when the overlay last opened, so closing
    /// restores only the elements that were showing.
    /// </summary>
    private bool[] otherUIElementWasVisible;
    private MaskableGraphic[] myUIElements;
    private Button[] myButtons;
    private TPRBController player;

	void Start ()
    {
        player = Singleton<Manager>.Instance.player;
        myUIElements = GetComponentsInChildren<MaskableGraphic>();
        myButtons = GetComponentsInChildren<Button>();
        otherUIElementWasVisible = new bool[otherUIElements.Length];
        // With isVisible false, the next call hides this menu's own elements and sets each other
        // element to its recorded state, which leaves it as it was.
        isVisible = false;
        CheckIfOtherUIElementsAreVisible();
        ToggleMyVisibility();
    }

    /// <summary>
    /// Tracked apart from isVisible; the two stay in step only because ToggleActive flips both on
    /// every call.
    /// </summary>
    bool aiPaused = false;
    bool isVisible;

    public void setCloseScreen()
    {
        closeScreen = true;
    }

    void Update()
    {
        if (isVisible && AdinkraSlider != null && TextSlider != null && MainCanvas != null)
        {
            // If the adinkra slider is selected, switch to the text slider
            // Else if the text slider is selected, switch to the adinkra slider
            if (AdinkraSlider.GetComponent<ControllerSlider>().IsSelected && Input.GetButtonDown("Target"))
            {
                if (MainCanvas.GetComponent<SelectSlider>())
                {
                    MainCanvas.GetComponent<SelectSlider>().SetSelectedSlider(TextSlider);
                }
            }
            else if (TextSlider.GetComponent<ControllerSlider>().IsSelected && Input.GetButtonDown("Target"))
            {
                if (MainCanvas.GetComponent<SelectSlider>())
                {
                    MainCanvas.GetComponent<SelectSlider>().SetSelectedSlider(AdinkraSlider);
                }
            }
        }

		// Inventory both opens and closes the overlay, while Cancel can only close it; during a
		// cutscene neither has any effect.
		if ((Input.GetButtonDown ("Inventory")) || (Input.GetButtonDown ("Cancel") && isVisible)) {
			if (!cutscene) {
				ToggleActive ();

				if (isVisible) {
					// If the menu is visible, but no slider is selected, select the adinkra slider
					if (AdinkraSlider != null && TextSlider != null && MainCanvas != null && TextSlider.GetComponent<ControllerSlider> ().IsSelected == false && AdinkraSlider.GetComponent<ControllerSlider> ().IsSelected == false) {
						if (MainCanvas.GetComponent<SelectSlider> ()) {
							MainCanvas.GetComponent<SelectSlider> ().SetSelectedSlider (AdinkraSlider);
						}
					}
				} else {
					// If the menu is not visible, deselect slider
					if (MainCanvas.GetComponent<SelectSlider> ()) {
						MainCanvas.GetComponent<SelectSlider> ().DeselectSlider ();
					}
				}
				// The minimap is shown exactly when the overlay is hidden.
				Minimap.GetComponent<MinimapMenu> ().SetMinimapActive (!isVisible);
			}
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
        // Restores normal time before reloading the active scene, so the reloaded scene does not
        // start nearly frozen.
        Time.timeScale = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }


    public void ToggleActive()
    {
        // Must run before isVisible flips, because it only records states while the overlay is
        // still closed.
        CheckIfOtherUIElementsAreVisible();
        isVisible = !isVisible;
        ToggleMyVisibility();
        ToggleFreezeGameTime();

        pauseAI();
    }

    private void CheckIfOtherUIElementsAreVisible()
    {
        // Records only when opening; when closing, the other elements are hidden, so reading them
        // then would overwrite the saved states with false.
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
            // Opening hides every other element, and closing turns back on only those recorded as
            // active. Example: A was active and B inactive, so opening turns both off and closing
            // turns on A only.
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
        // While open, scaled time runs at 0.00001 of real time, about 0.00001 s per real second;
        // closing restores 1.
        Time.timeScale = (isVisible ? 0.00001f : 1);
        // Closing confines the cursor to the window rather than locking it.
        Cursor.lockState = (isVisible ? CursorLockMode.None : CursorLockMode.Confined);
        Cursor.visible = isVisible;
		EventSystem.current.GetComponent<InputModuleManager>().SetCursorShouldBeVisible(Cursor.visible);        player.setCanMove(!isVisible);
        player.canLook = !isVisible;
    }

    /*
* This function pauses all villagers while the menu is open, and resumes them after the game is being resumed
*/
    private void pauseAI()
    {
        // aiPaused starts false, so the first call, made when the overlay opens, sets it true and
        // pauses villagers; the next call resumes them.
        if (aiPaused)
        {
            aiPaused = !aiPaused;
            Transform villagers = GameObject.Find("Villagers").transform;
            toggleNavMesh(villagers, false);
        }
        else
        {
            aiPaused = !aiPaused;
            Transform villagers = GameObject.Find("Villagers").transform;
            toggleNavMesh(villagers, true);
        }
    }

    /*
* Sets the paused state of every villager with a NavMeshAgent below the given parent
*/
    private void toggleNavMesh(Transform parent, bool pause)
    {
        // The search stops at the first object with a NavMeshAgent, so that object's children are
        // not visited. The object is also expected to carry a Villager component.
        if (parent.GetComponent<UnityEngine.AI.NavMeshAgent>() != null)
        {
            parent.GetComponent<Villager>().paused = pause;
        }
        else
        {
            foreach (Transform child in parent)
            {
                toggleNavMesh(child, pause);
            }
        }
    }
}
