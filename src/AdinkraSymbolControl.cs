/*
 * Manages single selection of symbols placed on the cloth on left click. A symbol counts as
 * selected while it is a child of "Cloth Workspace/Selected". It then carries a slightly smaller
 * copy of itself that holds its real colour, while the symbol itself is tinted red. Clicking a
 * selected symbol or its copy deselects everything. Each selected symbol goes back under
 * NotSelected, takes back its colour from its copy, and the copy is destroyed. Clicking an
 * unselected symbol does the same, then selects that symbol, registers it with the control panel,
 * and defers the colour swap to Update.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AdinkraSymbolControl : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler { // This script works z=with the touch controls 
    public Transform notSelected;
    public bool highlight;
    public bool move;
    /// <summary>
    /// The placement code sets this to "a" plus the one-based slot index, for example slot 2 gives
    /// "a3".
    /// </summary>
    public string currPos = "a1"; // This position in the grid 
    public GameObject clothWorkspace, highlightedObject;
    private float maxX = 160, minX = -160, maxY = 240, minY = -240;
    // Use this for initialization
    void Start() {
        clothWorkspace = GameObject.Find("Cloth Workspace");
        notSelected = GameObject.Find("NotSelected").transform;
    }

    // Update is called once per frame
    void Update() {
        if (highlight && gameObject.transform.parent.name == "Selected") {
            // The original colour is copied before the symbol turns red, so that deselecting can
            // restore it from the copy.
            highlightedObject.GetComponent<Image>().color = gameObject.GetComponent<Image>().color;
            gameObject.GetComponent<Image>().color = Color.red;
            highlight = false;
        }
    }

    public void OnPointerClick(PointerEventData eventData) {
        if (eventData.button == PointerEventData.InputButton.Left) {
            // The parent.parent test catches clicks on the highlight copy, whose parent is the
            // selected symbol.
            if (gameObject.transform.parent.parent.name == "Selected" || gameObject.transform.parent.name == "Selected") {
                foreach (Transform child in clothWorkspace.transform.Find("Selected")) {
                    child.parent = notSelected;
                    foreach (Transform adinkra_symbolChild in child) {
                        child.gameObject.GetComponent<Image>().color = adinkra_symbolChild.GetComponent<Image>().color;
                        Destroy(adinkra_symbolChild.gameObject);
                    }
                }
                GameObject.Find("Control Panel").GetComponent<AdinkraController>().isSelected = false;
            } else if (gameObject.transform.parent.name != "Selected") {
                foreach (Transform child in clothWorkspace.transform.Find("Selected")) {
                    child.parent = notSelected;
                    foreach (Transform adinkra_symbolChild in child) {
                        child.gameObject.GetComponent<Image>().color = adinkra_symbolChild.GetComponent<Image>().color;
                        Destroy(adinkra_symbolChild.gameObject);
                    }
                }
                GameObject.Find("Control Panel").GetComponent<AdinkraController>().isSelected = true;
                 GameObject.Find("Control Panel").GetComponent<AdinkraController>().adinkra= gameObject;
                gameObject.transform.parent = GameObject.Find("Cloth Workspace").transform.Find("Selected");
                // The clone gets this component too, but with highlight still false, because the
                // flag is set only afterwards.
                highlightedObject = Instantiate(gameObject, gameObject.transform);
                // Gives x and y a scale of 1 - 0.05 = 0.95 and z a scale of 0, so the copy sits
                // just inside the red outline.
                Vector3 scale = new Vector3(1f, 1f, 0);
                scale.x -= 0.05f;
                scale.y -= 0.05f;
                highlightedObject.transform.localScale = scale;

                highlightedObject.transform.localPosition = new Vector3(0f, 0f, 0f);
                // The colour swap happens on the next Update, once the copy exists.
                highlight = true;


            }
        }
    }

    public  void OnPointerDown(PointerEventData eventData) {

        
    }
    public  void OnPointerUp(PointerEventData eventData) {

      
    }
}
