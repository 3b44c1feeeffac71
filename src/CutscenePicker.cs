/*
 * Records a cutscene choice in PlayerPrefs through its setters. When build index 2 loads, it
 * enables the matching cutscene component on the CutsceneManager object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CutscenePicker : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		if (SceneManager.GetActiveScene().buildIndex == 2) {
			GameObject cutsceneManager = GameObject.Find("CutsceneManager");
			string cutscene = PlayerPrefs.GetString("cutscene");
			// A missing key reads as empty and plays the intro; an unrecognised value enables no
			// cutscene.
			if (cutscene == string.Empty || cutscene == "intro") {
				cutsceneManager.GetComponent<AnanseIntroCutscene>().enabled = true;
			} else if (cutscene == "yam") {
				cutsceneManager.GetComponent<YamCutscene>().enabled = true;
			} else if (cutscene == "chase") {
				cutsceneManager.GetComponent<ChaseCutscene>().enabled = true;
			} else if (cutscene == "mother") {
				cutsceneManager.GetComponent<MotherVillageCutscene>().enabled = true;
			} else if (cutscene == "marketend") {
				cutsceneManager.GetComponent<MarketEndCutscene>().enabled = true;
			}
		} else {
			// Awake in any other scene erases the stored choice, so a setter's value survives only
			// until the next scene load that is not build index 2.
			PlayerPrefs.DeleteKey("cutscene");
		}
	}
	
	public void setYamCutscene () {
		PlayerPrefs.SetString("cutscene", "yam");
	}

	public void setChaseCutscene() {
		PlayerPrefs.SetString("cutscene", "chase");
	}

	public void setMotherCutscene() {
		PlayerPrefs.SetString("cutscene", "mother");
	}

	public void setIntroCutscene() {
		PlayerPrefs.SetString("cutscene", "intro");
	}

	public void setMarketEndCutscene() {
		PlayerPrefs.SetString("cutscene", "marketend");
	}
}
