/*
 * Handles a collectible adinkra that spins in place. When something collides with it, it plays its
 * sound, fills the collect panel with its name, description and sprite, and adds the name to the
 * inventory, which is then written out. It then unlocks one or two buttons by enabling them and
 * destroying their "Lock" child, and destroys itself. A delayed check at start removes adinkras
 * already in the inventory. The static flags are shared by every instance and decide when the
 * collect panel and the inventory tutorial are shown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AdinkraEffects : MonoBehaviour {

    public GameObject inventory;
    public Button adinkra_button;
    public Button adinkra_button2;
    public GameObject collectPanel, inventoryTutorial, collectPanelImage, firstAdinkraPanel;
    public Sprite buttonImage;
    public Text collectPanelText, collectPanelAdinkraDescription, adinkraText;
    private float timePassed;
    /// <summary>
    /// Static, so it is shared by all instances: once any one of them toggles the panel after the
    /// tutorial, no other instance does.
    /// </summary>
    static bool foundFirstAdinkra;
    public static bool tutorialFinished = false;

    // Use this for initialization
    void Start() {
        inventory = GameObject.Find("Inventory");
        // The inventory list is read only after the coroutine's 0.1 second wait, not in Start
        // itself.
        StartCoroutine(collected());
    }

    // Update is called once per frame
    void Update() {
        // Rotates one degree about Y per frame, so the spin speed follows the frame rate.
        transform.Rotate(Vector3.up);

        if (inventoryTutorial && Input.GetButtonDown("Inventory"))
            inventoryTutorial.SetActive(false);

        // Set true through disableTutorial. Because both flags are static, this toggle fires once
        // across all adinkras, on the first frame after the tutorial ends.
        if (tutorialFinished && !foundFirstAdinkra) {
            collectPanel.GetComponent<InventoryMenu>().ToggleActive();
            foundFirstAdinkra = true;
        }
    }

    void OnCollisionEnter(Collision collision) {

        // If we are on the gameplay scene, the game will tell the player how the they collected the adinkra and how to use it
        string button = gameObject.name + " button";
        playSound();

        collectPanelText.text = gameObject.name;
        collectPanelAdinkraDescription.text = adinkraText.text ;
        collectPanelImage.GetComponent<Image>().sprite = buttonImage;

        // In the Village scene the panel waits for the tutorial to finish. Every other scene shows
        // it at once.
        if (SceneManager.GetActiveScene().name == "Village") {
            if (tutorialFinished)
                collectPanel.GetComponent<InventoryMenu>().ToggleActive();
        }
        else {
            collectPanel.GetComponent<InventoryMenu>().ToggleActive();
        }

        inventory.GetComponent<InventoryManager>().adinkras.Add(gameObject.name);
        inventory.GetComponent<InventoryManager>().writeToFile();

        // The first collection opens the tutorial only in Village, but the flag is set in any
        // scene, so the tutorial is not offered later.
        if (!inventory.GetComponent<InventoryManager>().firstAdinkraCollected) {
            if (SceneManager.GetActiveScene().name == "Village")
                tutorial();
            inventory.GetComponent<InventoryManager>().firstAdinkraCollected = true;
        }

        adinkra_button.GetComponent<Button>().enabled = true;
        Destroy(adinkra_button.transform.Find("Lock").gameObject);

        if (adinkra_button2 != null) {
            adinkra_button2.GetComponent<Button>().enabled = true;
            Destroy(adinkra_button2.transform.Find("Lock").gameObject);
        }

        Destroy(gameObject);
    }

    System.Collections.IEnumerator collected() {
        yield return new WaitForSeconds(0.1f);
        // Destroy takes effect at the end of the frame, so the loop finishes safely even after a
        // match.
        foreach (string name in inventory.GetComponent<InventoryManager>().adinkras) {
            if (name == gameObject.name)
                Destroy(gameObject);
        }
    }

    public void tutorial() {
        inventoryTutorial.SetActive(true);
        firstAdinkraPanel.GetComponent<InventoryMenu>().ToggleActive();
    }

    public void disableTutorial() {
        tutorialFinished = true;
    }

    public void playSound() {
        AudioSource _sound = GetComponent<AudioSource>();
        // PlayClipAtPoint plays through a temporary source at this position, so the sound keeps
        // going after Destroy(gameObject) removes this object.
        AudioSource.PlayClipAtPoint(_sound.clip, transform.position, _sound.volume);
    }
}
