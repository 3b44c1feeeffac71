/*
 * Hides or shows the dialogue panel's contents by switching the Text and Image components of its
 * children on or off, while the child GameObjects themselves stay active.
 */
using UnityEngine;
using UnityEngine.UI;


public class DisableDialogue : MonoBehaviour
{
    public GameObject dialoguePanel;

    public void disable()
    {
        // Iterating a Transform visits only its direct children, so graphics nested deeper under
        // the panel are left unchanged.
        foreach (Transform child in dialoguePanel.transform)
        {
            if (child.gameObject.GetComponent<Text>()!= null)
            {
                child.gameObject.GetComponent<Text>().enabled = false;
            }
            if (child.gameObject.GetComponent<Image>()!=null){
                child.gameObject.GetComponent<Image>().enabled = false;
            }
        }
    }

    public void enable()
    {
        foreach (Transform child in dialoguePanel.transform)
        {
            if (child.gameObject.GetComponent<Text>()!= null)
            {
                child.gameObject.GetComponent<Text>().enabled = true;
            }
            if (child.gameObject.GetComponent<Image>()!=null){
                child.gameObject.GetComponent<Image>().enabled = true;
            }
        }
    }
    
}
