/*
 * Opens and closes a pause-style panel on J, or on Escape while it is open, unless cutscene is
 * set. Opening records which other UI objects were active, then hides them and the minimap. It
 * also shows this object's graphics and buttons, nearly stops game time, frees the cursor, blocks
 * player movement and looking, and sets paused on every Villager under "Villagers". Closing
 * reverses each of these steps. The panel also offers menu-scene exit, scene reload and quit
 * actions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using UnityEngine.EventSystems;

public class InformationPanelMenu : MonoBehaviour
{
    [SerializeField] private string menuSceneName = string.Empty;
    public GameObject[] otherUIElements = new GameObject[0];
    public GameObject Minimap;

    /// <summary>
    /// Parallel to otherUIElements. Each entry records whether that element was active before the
    /// panel opened, so closing restores only those.
    /// </summary>
    private bool[] otherUIElementWasVisible;
    private MaskableGraphic[] myUIElements;
    private Button[] myButtons;
    private TPRBController player;

    public bool cutscene;
    bool aiPaused = false;
    /// <summary>
    /// Panel state from which visibility, time scale, cursor and player control are all derived.
    /// </summary>
    private bool isVisible
        ;

    public bool adinkraCollected = false;
    public bool closeScreen = false;

    void Start()
    {
        player = Manager.Instance.player;
        myUIElements = GetComponentsInChildren<MaskableGraphic>();
        myButtons = GetComponentsInChildren<Button>();
        otherUIElementWasVisible = new bool[otherUIElements.Length];
        isVisible = false;
        CheckIfOtherUIElementsAreVisible();
        // With isVisible false, this shows the other elements as recorded and hides this panel's
        // graphics, so the game starts with the panel closed.
        ToggleMyVisibility();
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.J) || (Input.GetKeyDown(KeyCode.Escape) && isVisible))
        {

            if (!cutscene)
            {
                this.ToggleActive();
                Minimap.GetComponent<MinimapMenu>().SetMinimapActive(!isVisible);
            }
        }
    }
    public void setCloseScreen(){
        closeScreen = true;
    }

    public void ExitToMenu()
    {
        if (menuSceneName != null && menuSceneName.Length > 0)
        {
            Time.timeScale = 1f;// we don't want to load a frozen time scene
            SceneManager.LoadScene(menuSceneName);
        }
        else
        {
            Debug.LogError("Missing menu scene name. Please set it in the PauseMenu script attached to " + this.name);
        }
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void Unstuck()
    {
        Time.timeScale = 1f;
        // Reloads the active scene by name after restoring normal time.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void ToggleActive()
    {
        // Must run before isVisible flips, because it only records the other elements while the
        // panel is still closed.
        CheckIfOtherUIElementsAreVisible();
        isVisible = !isVisible;
        Minimap.GetComponent<MinimapMenu>().SetMinimapActive(!isVisible);

        ToggleMyVisibility();
        ToggleFreezeGameTime();

        pauseAI();
    }

    private void CheckIfOtherUIElementsAreVisible()
    {
        // Recording while open would read the elements this panel has just hidden and mark them
        // all inactive.
        if(!isVisible)
        {
            for(int i = 0; i < otherUIElements.Length; i++)
            {
                otherUIElementWasVisible[i] = otherUIElements[i].gameObject.activeSelf;
            }
        }
    }

    private void ToggleMyVisibility()
    {
        for(int i = 0; i < otherUIElements.Length; i++)
        {
            // An element is shown only when the panel is closed and it was active at the last
            // recording.
            otherUIElements[i].gameObject.SetActive(!isVisible && otherUIElementWasVisible[i]);
        }

        for(int i = 0; i < myUIElements.Length; i++)
        {
            if(myUIElements[i] != null)
            {
                myUIElements[i].gameObject.SetActive(isVisible);
            }
        }
        for(int i = 0; i < myButtons.Length; i++)
        {
            myButtons[i].interactable = isVisible;
        }
    }

    private void ToggleFreezeGameTime()
    {
        // Open uses a tiny non-zero scale of 0.00001 rather than 0; closed restores 1.
        Time.timeScale = (isVisible) ? 0.00001f : 1f;
        Cursor.lockState = (isVisible) ? CursorLockMode.None : CursorLockMode.Locked;
        Cursor.visible = isVisible;
        // Passes the cursor state to InputModuleManager on the EventSystem object, which uses it
        // to choose between the mouse and the controller cursor.
        EventSystem.current.GetComponent<InputModuleManager>().SetCursorShouldBeVisible(Cursor.visible);
        player.setCanMove(!isVisible);
        player.canLook = !isVisible;
    }

    private void pauseAI()
    {
        // aiPaused flips independently of isVisible. It stays in step because ToggleActive is the
        // only caller and each call both toggles the panel and calls this.
        if(aiPaused)
        {
            aiPaused = false; 
            Transform AIParent = GameObject.Find("Villagers").transform;
            toggleNavMesh(AIParent, false);
        }
        else
        {
            aiPaused = true;
            Transform AIParent = GameObject.Find("Villagers").transform;
            toggleNavMesh(AIParent, true);
        }
                
    }

    /// <summary>
    /// Depth-first walk. An object with a NavMeshAgent must also have a Villager, which gets the
    /// flag, and that object's children are not searched.
    /// </summary>
    private void toggleNavMesh(Transform parent, bool pause)
    {
        if (parent.GetComponent<NavMeshAgent>() != null)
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
