/*
 * Runs a cloth-game menu that opens only through the public ToggleActive and closes here on
 * Cancel, which also reactivates the player object and returns the camera to MainCamera through
 * CameraLerp. Showing and hiding work as in the inventory overlay: record the other UI elements,
 * flip isVisible, hide or show, freeze time, free the cursor and stop the player. The minimap is
 * shown only while the menu is closed. While open, focus is forced onto the cloth slider when no
 * slider is selected, and Target swaps it between the two sliders.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;


public class KenteClothGameUISwitch : MonoBehaviour
{
    public GameObject Minimap;

    [SerializeField] private string menuSceneName = string.Empty;
    public GameObject[] otherUIElements = new GameObject[0];
    public Camera MainCamera;

    public Canvas MainCanvas;

    public Slider ClothSlider;
    public Slider AdinkraSlider;


    private bool[] otherUIElementWasVisible;
    private MaskableGraphic[] myUIElements;
    private Button[] myButtons;
    private TPRBController player;
    
    private bool isVisible;

	void Start ()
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
        // While visible, cancel closes the menu and returns to the main camera
        if (isVisible)
        {
            if (Input.GetButtonDown("Cancel"))
            {
                // ToggleActive resets time, cursor and player control before the player object is
                // activated again.
                ToggleActive();
                player.gameObject.SetActive(true);
                MainCamera.GetComponent<CameraLerp>().changeToMain(MainCamera);
            }
            // If no slider is selected, select the cloth slider
            // Else switch between the cloth slider and the adinkra slider
            if (AdinkraSlider != null && ClothSlider != null && MainCanvas != null)
            {
                // This is checked every frame while the menu is open, so focus never stays on
                // neither slider.
                if (ClothSlider.GetComponent<ControllerSlider>().IsSelected == false && AdinkraSlider.GetComponent<ControllerSlider>().IsSelected == false)
                {
                    if (MainCanvas.GetComponent<SelectSlider>())
                    {
                        MainCanvas.GetComponent<SelectSlider>().SetSelectedSlider(ClothSlider);
                    }
                }
                else if (ClothSlider.GetComponent<ControllerSlider>().IsSelected && Input.GetButtonDown("Target"))
                {
                    if (MainCanvas.GetComponent<SelectSlider>())
                    {
                        MainCanvas.GetComponent<SelectSlider>().SetSelectedSlider(AdinkraSlider);
                    }
                }
                else if (AdinkraSlider.GetComponent<ControllerSlider>().IsSelected && Input.GetButtonDown("Target"))
                {
                    if (MainCanvas.GetComponent<SelectSlider>())
                    {
                        MainCanvas.GetComponent<SelectSlider>().SetSelectedSlider(ClothSlider);
                    }
                }
            }
        }
        else
        {
            // If the menu is not visible, deselect slider
            if (MainCanvas.GetComponent<SelectSlider>())
            {
                // Runs every frame while the menu is closed, which keeps any slider from holding
                // focus.
                MainCanvas.GetComponent<SelectSlider>().DeselectSlider();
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
        Time.timeScale = 1;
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
        // Records only while the menu is still closed, before isVisible flips, so closing restores
        // the states from just before opening.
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
            // Opening hides every other element; closing turns back on only those recorded as
            // active.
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
        // Same freeze as the inventory overlay: time runs at 0.00001 while open and at 1 when
        // closed.
        Time.timeScale = (isVisible ? 0.00001f : 1);
        Cursor.lockState = (isVisible ? CursorLockMode.None : CursorLockMode.Confined);
        Cursor.visible = isVisible;
		EventSystem.current.GetComponent<InputModuleManager>().SetCursorShouldBeVisible(Cursor.visible);
        player.setCanMove(!isVisible);
        player.canLook = !isVisible;
    }
}
