using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AdinkraDrag : MonoBehaviour {
    public Sprite adinkra; //Image
    public GameObject adinkra_symbol; //My instantiatted adinkra 
    public GameObject currentCloth;
    public Transform notSelected;
    public GameObject controlPanel;
    public string name;
    public bool dragging; //Am I dragging my adinkra to the cloth workspace?
    private Vector3 dist;
    private float posX; //Position on screen 
    private float posY; //Position on screen
    public Camera cam;

    public void createAdinkra() { // This function creates a game object and gives this game object the sprite that is the corresponding adinkra symbol
        GameObject adinkraClothWorkspace = GameObject.Find("Cloth Workspace");
        adinkra_symbol = new GameObject("akoma");
        adinkra_symbol.name = name;
        adinkra_symbol.transform.parent = adinkraClothWorkspace.transform; // parent 
        adinkra_symbol.AddComponent<Image>(); // Give it an Image variable 
        adinkra_symbol.GetComponent<Image>().color = Color.black;
        adinkra_symbol.GetComponent<Image>().sprite = adinkra;
        adinkra_symbol.GetComponent<RectTransform>().localScale = new Vector2(0.8f, 0.6f);
        if (adinkra_symbol.name == "aya") {
            adinkra_symbol.GetComponent<RectTransform>().localScale = new Vector2(0.4f, 0.5f);
        }
        adinkra_symbol.AddComponent<AdinkraSymbolControl>(); // To it be able to have an event trigger that the user can click
        GameObject.Find("Control Panel").GetComponent<AdinkraController>().adinkra = adinkra_symbol;
        foreach (Transform child in adinkraClothWorkspace.transform.Find("Selected")) {
            child.parent = notSelected;
            foreach (Transform adinkra_symbolChild in child) {
                child.gameObject.GetComponent<Image>().color = adinkra_symbolChild.GetComponent<Image>().color;
                Destroy(adinkra_symbolChild.gameObject);
            }
        }
        GameObject.Find("Control Panel").GetComponent<AdinkraController>().isSelected = true;
        adinkra_symbol.transform.parent = adinkraClothWorkspace.transform.Find("Selected");
        GameObject adinkraSymbolSelected = Instantiate(adinkra_symbol, adinkra_symbol.transform);
        Vector3 scale = adinkraSymbolSelected.transform.localScale;
        scale.x -= 0.05f;
        scale.y -= 0.05f;
        adinkraSymbolSelected.transform.localScale = scale;
        adinkraSymbolSelected.GetComponent<Image>().color = adinkra_symbol.GetComponent<Image>().color;
        adinkra_symbol.GetComponent<Image>().color = Color.red ;
    
        switch (currentCloth.name) { // Based on the cloth you're working on, there are certain positions that are valid to place your adinkra 
            case "adinkra1":
                for (int i = 0; i < 6; i++) {
                    if (controlPanel.GetComponent<AdinkraController>().spaces[i] != 1) {
                        adinkra_symbol.transform.position = currentCloth.transform.GetChild(i).position; // certain children 
                        string pos = "a" + (i + 1).ToString();
                        adinkra_symbol.GetComponent<AdinkraSymbolControl>().currPos = pos; // Move symbol to the position 
                        controlPanel.GetComponent<AdinkraController>().spaces[i] = 1; // Spot is taken so we can't put another adinkra symbol there
                        break;
                    } else if (i == 5) {
                        Destroy(adinkra_symbol);
                        controlPanel.GetComponent<AdinkraController>().isSelected = false;
                    }
                }
                break;
            case "adinkra2":
                for (int i = 0; i < 7; i++) {
                    if (controlPanel.GetComponent<AdinkraController>().spaces[i] != 1) {
                        adinkra_symbol.transform.position = currentCloth.transform.GetChild(i).position; // certain children 
                        string pos = "a" + (i + 1).ToString();
                        adinkra_symbol.GetComponent<AdinkraSymbolControl>().currPos = pos; // Move symbol to the position 
                        controlPanel.GetComponent<AdinkraController>().spaces[i] = 1; // Spot is taken
                        break;
                    } else if (i == 6) {
                        Destroy(adinkra_symbol); // destroy 
                        controlPanel.GetComponent<AdinkraController>().isSelected = false;
                    }
                }
                break;
            case "adinkra3":
                for (int i = 0; i < 8; i++) {
                    if (controlPanel.GetComponent<AdinkraController>().spaces[i] != 1) {
                        adinkra_symbol.transform.position = currentCloth.transform.GetChild(i).position; // certain children  
                        string pos = "a" + (i + 1).ToString();
                        adinkra_symbol.GetComponent<AdinkraSymbolControl>().currPos = pos; // Move symbol to the position 
                        controlPanel.GetComponent<AdinkraController>().spaces[i] = 1; // Spot is taken 
                        break;
                    } else if (i == 7) {
                        Destroy(adinkra_symbol); // destroy 
                        controlPanel.GetComponent<AdinkraController>().isSelected = false;
                    }
                }
                break;
            case "adinkra4":
                for (int i = 0; i < 6; i++) {
                    if (controlPanel.GetComponent<AdinkraController>().spaces[i] != 1) {
                        adinkra_symbol.transform.position = currentCloth.transform.GetChild(i).position; // certain children 
                        string pos = "a" + (i + 1).ToString();
                        adinkra_symbol.GetComponent<AdinkraSymbolControl>().currPos = pos; // Move symbol to the position 
                        controlPanel.GetComponent<AdinkraController>().spaces[i] = 1; // Spot is taken 
                        break;
                    } else if (i == 5) {
                        Destroy(adinkra_symbol); // destroy 
                        controlPanel.GetComponent<AdinkraController>().isSelected = false;
                    }
                }
                break;
            case "adinkra5":
                for (int i = 0; i < 8; i++) {
                    if (controlPanel.GetComponent<AdinkraController>().spaces[i] != 1) {
                        adinkra_symbol.transform.GetChild(0).GetComponent<Image>().color = Color.white;
                        adinkra_symbol.transform.position = currentCloth.transform.GetChild(i).position; // certain children 
                        string pos = "a" + (i + 1).ToString();
                        adinkra_symbol.GetComponent<AdinkraSymbolControl>().currPos = pos; // Move symbol to the position 
                        controlPanel.GetComponent<AdinkraController>().spaces[i] = 1; // Spot is taken 
                        break;
                    } else if (i == 7) {
                        Destroy(adinkra_symbol); // destroy 
                        controlPanel.GetComponent<AdinkraController>().isSelected = false;
                    }
                }
                break;
            default:
                break;
        }
    }
    public void setCloth(GameObject cloth) { // Set the active clothes
        currentCloth = cloth;
    }

    public void destroyAdinkra() {
        dragging = false;
    }
}
