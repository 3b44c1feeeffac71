/*
 * Fades a full-screen RawImage between black and clear over a given time. Awake registers it as
 * the Manager's fader, which other code then calls.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour {

	private RawImage image;

	void Awake() {
		image = GetComponent<RawImage>();
		Manager.Instance.fader = this;
	}

	public void FadeIn(float t){
        if (t <= 0) { image.color = Color.clear; return; }
		StartCoroutine(fadein(t));
	}

	public void FadeOut(float t){
        if (t <= 0) { image.color = Color.black; return; }
        StartCoroutine(fadeout(t));
	}

	IEnumerator fadein(float interval) {
		float progress = 0;
		// Runs while any alpha remains and always starts from full black, so it does nothing on an
		// already clear image. Lerp clamps progress/interval at 1, which ends the loop.
		while (image.color.a > 0) {
			progress += Time.deltaTime;
			image.color = Color.Lerp(Color.black, Color.clear, progress / interval);
			yield return new WaitForEndOfFrame();
		}
	}

	IEnumerator fadeout(float interval) {
		float progress = 0;
		while (image.color.a < 1) {
			progress += Time.deltaTime;
			image.color = Color.Lerp(Color.clear, Color.black, progress / interval);
			yield return new WaitForEndOfFrame();
		}
	}
}
