/*
 * Fades a full-screen Overlay image to fadeColor over fadeTime seconds and then loads a scene by
 * build index, ignoring new requests while a change is running. Awake also stores a default player
 * name in PlayerPrefs when none exists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour
{
	private Image fadeImage;
  public bool changingLevel {get; private set;}

    public float fadeTime = 1;
    public Color fadeColor = Color.black;

    void Awake()
    {
        GameObject overlay = GameObject.Find("Overlay").gameObject;
        fadeImage = overlay.GetComponent<Image>();
        if (!PlayerPrefs.HasKey("name")) PlayerPrefs.SetString("name", "Girl");
    }

    public void Quit()
    {
        Application.Quit();
    }

	public void loadLevel(int level)
	{
        if (!changingLevel)
        {
			// Allow the corrsponding number of levels
            if (level < 0 || level >= SceneManager.sceneCountInBuildSettings)
            {
                // An out-of-range index is logged and replaced with scene 0; with 5 scenes in the
                // build, level 5 loads scene 0.
                Debug.Log("level " + level + " out of bounds. Number of scenes: " + SceneManager.sceneCountInBuildSettings);
                level = 0;
            }
            StartCoroutine(loadingRoutine(level));
        }
	}

    IEnumerator loadingRoutine(int level)
    {
        changingLevel = true;

        // The scene loads only after the fade has finished.
        yield return StartCoroutine(fadeToColor(fadeColor));

        SceneManager.LoadScene(level);

		changingLevel = false;
    }


    IEnumerator fadeToColor(Color c)
    {
        float t = fadeTime;
        while (t > 0)
        {
            // Alpha rises as t falls; with fadeTime 1 and 0.25 s elapsed, t is 0.75 and alpha is
            // 0.25.
            fadeImage.color = new Color(c.r, c.g, c.b, 1 - (t / fadeTime));
            t -= Time.deltaTime;
            yield return null;
        }
        // The loop can end with alpha just below 1, so alpha is set to fully opaque here.
        fadeImage.color = new Color(c.r, c.g, c.b, 1);

    }

    IEnumerator fadeIn()
    {
        float t = fadeTime;
        while (t > 0)
        {
            Color c = fadeImage.color;
            // Fades the overlay out by lowering alpha from 1 to near 0, then resets the color and
            // duration to black and 1 s.
            c.a = t / fadeTime;
            fadeImage.color = c;
            t -= Time.deltaTime;
            yield return null;
        }

        fadeColor = Color.black;
		fadeTime = 1f;
    }

}
