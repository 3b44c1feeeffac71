/*
 * Shows or hides the child Panel, stopping time entirely (timeScale 0) while it is shown, and sets
 * the global audio volume.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour {

	public LoadLevel loader;
	AudioSnapshots ref_audioSnapshots;
	GameObject ref_audio;
	GameObject panel;
	// Use this for initialization
	void Awake () {
	}

    void Start()
    {
        // Expects a direct child named Panel, which starts hidden.
        panel = transform.Find("Panel").gameObject;
        panel.SetActive(false);
    }


	public void setVisible (bool b){
		panel.SetActive(b);
		Time.timeScale = b? 0f : 1f;
    }
	
	public void setVolume (float volume){
		AudioListener.volume = volume;
	}
}
