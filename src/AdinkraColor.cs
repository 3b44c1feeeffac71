/*
 * Copies this UI element's Image colour onto the selected adinkra whenever the control panel
 * reports that a selection exists.
 */
using UnityEngine;
using UnityEngine.UI;


public class AdinkraColor : MonoBehaviour {

	public GameObject adinkra;
	public GameObject selected;
	// Use this for initialization
	void Start () {
		selected = GameObject.Find("Selected");
    }
	public void changeColor()
	{
		if(GameObject.Find("Control Panel").GetComponent<AdinkraController>().isSelected)
		{
			// The colour goes to the first child of the first child of "Selected".
			adinkra = selected.transform.GetChild(0).gameObject;

			Color newColor;
			newColor = this.gameObject.GetComponent<Image>().color;
			
			adinkra.transform.GetChild(0).gameObject.GetComponent<Image>().color = newColor;
		}
	}
	
}
