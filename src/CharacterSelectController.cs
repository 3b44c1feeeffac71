/*
 * Runs the intro and character-select screen as one coroutine, fadeControl, started from Start.
 * The coroutine sets public flags and the currentText reference, then waits while Update reads
 * those flags each frame and steps image and text alphas. Most steps end by polling an alpha until
 * Update has raised it to 1, so any change to a fade in Update also changes the coroutine's
 * timing. The coroutine waits on girlSelected and beginAdventure, which the public toggle methods
 * flip, and on the validName flag of the CalculateName component on nameController. The sequence
 * ends by loading build index 2 asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharacterSelectController : MonoBehaviour {
	/// <summary>
	/// Direction flag shared by all three blink effects: false means the blinking text is
	/// brightening and true means it is dimming. If two blinks are on at once, they move in the
	/// same direction.
	/// </summary>
	public bool fadeText = true;
	/// <summary>
	/// Alpha change per frame for the fades in Update. The coroutine later raises it to 0.01, which
	/// cuts a fade from 0 to 1 from about 1000 frames to 100.
	/// </summary>
	public float fadeSpeed = 0.001f;

	public Image fader;
	public Image mask;
	public List<Text> ananseTexts = new List<Text>();
	public List<Text> characterTexts = new List<Text>();
	public List<Text> bdayText = new List<Text>();
	public Text currentText;
	public Text loadingText;
	public Text beginText;
	public Text continueText;
	public Text backText;
	public bool fadeIn;
	public bool fadeMaskIn;
	public bool characterFadeIn;
	public bool nextPanel;
	public bool girlSelected;
	public bool bdayEntered;
	public bool beginAdventure;
	public bool blinkBegin;
	public bool blinkBday;
	public bool blinkBack;
	public GameObject characterSelectPanel;
	public GameObject anansePanel;
	public GameObject MonthBackgroundImage;
	public Image girl;
	public Image girl2;
	public Image boy;
	public Image currentChar;
	public Button submitBday;
	public Button beginAdventureButton;
	public Button girlButton;
	public Button boyButton;
	public Dropdown MonthDropdown;
	public GameObject nameController;

	// Use this for initialization
	void Start () {
		StartCoroutine(fadeControl());
	}
	
	// Update is called once per frame
	void Update () {
		// Each blink moves alpha by 0.01 per frame. It flips fadeText from the alpha read before
		// this frame's change, so the direction switches one step after the text reaches 1 or 0.
		if (blinkBegin) {
			Color current = beginText.color;
			if (!fadeText) {
				current.a += 0.01f;
				if (beginText.color.a >= 1) {
					fadeText = true;
				}
			} else {
				current.a -= 0.01f;
				if (beginText.color.a <= 0) {
					fadeText = false;
				}
			}
			beginText.color = current;
		}

		if (blinkBday) {
			Color current = continueText.color;
			if (!fadeText) {
				current.a += 0.01f;
				if (continueText.color.a >= 1) {
					fadeText = true;
				}
			} else {
				current.a -= 0.01f;
				if (continueText.color.a <= 0) {
					fadeText = false;
				}
			}
			continueText.color = current;
		}

		if (blinkBack) {
			Color current = backText.color;
			if (!fadeText) {
				current.a += 0.01f;
				if (backText.color.a >= 1) {
					fadeText = true;
				}
			} else {
				current.a -= 0.01f;
				if (backText.color.a <= 0) {
					fadeText = false;
				}
			}
			backText.color = current;
		}

		// Clears the fader overlay and turns itself off once alpha reaches 0.
		if (fadeIn) {
			Color current = fader.color;
			current.a -= fadeSpeed;
			fader.color = current;
			if (current.a <= 0) {
				fadeIn = false;
			}
		}

		if (fadeMaskIn) {
			Color current = mask.color;
			current.a += fadeSpeed;
			mask.color = current;
			if (current.a >= 1) {
				fadeMaskIn = false;
			}
		}

		// Whatever text the coroutine has assigned gains fadeSpeed alpha every frame, with no
		// upper stop. The coroutine moves on once it reads 1 and then assigns the next text, or
		// null to stop.
		if (currentText != null) {
			Color current = currentText.color;
			current.a += fadeSpeed;
			currentText.color = current;
		}

		if (characterFadeIn) {
			Color current = currentChar.color;
			current.a += fadeSpeed;
			currentChar.color = current;
			if (current.a >= 1) {
				characterFadeIn = false;
			}
		}

		// Stays on from the end of the ananse panel until the first character-select text is fully
		// visible. The whole time, it keeps lowering the mask and every ananse text.
		if (nextPanel) {
			Color current = mask.color;
			current.a -= fadeSpeed;
			mask.color = current;
			foreach (Text ananse in ananseTexts) {
				Color current2 = ananse.color;
				current2.a -= fadeSpeed;
				ananse.color = current2;
			}
		}

		// While on, fades out both character images and all character texts until the coroutine
		// clears the flag three seconds later. The else branch pulls any negative alpha back to 0.
		if (girlSelected) {
			Color current2 = boy.color;
			current2.a -= fadeSpeed;
			boy.color = current2;
			Color current3 = girl.color;
			current3.a -= fadeSpeed;
			girl.color = current3;
			foreach (Text text in characterTexts) {
				Color current = text.color;
				if (current.a > 0) {
					current.a -= fadeSpeed;
				} else if (current.a < 0) {
					current.a = 0;
				}
				text.color = current;
			}
		}

		// Runs while the name is reported valid, or once beginAdventure is set, fading every
		// character and birthday text down to 0. girl2 fades only in the beginAdventure case, and
		// null entries in bdayText are skipped.
		if (nameController.GetComponent<CalculateName>().validName || beginAdventure) {
			if (beginAdventure) {
				Color current = girl2.color;
				current.a -= fadeSpeed;
				girl2.color = current;
			}
			foreach (Text text in characterTexts) {
				Color current = text.color;
				if (current.a > 0) {
					current.a -= fadeSpeed;
				} else if (current.a < 0) {
					current.a = 0;
				}
				text.color = current;
			}
			foreach (Text text in bdayText) {
				if (text != null) {
					Color current = text.color;
					if (current.a > 0) {
						current.a -= fadeSpeed;
					} else if (current.a < 0) {
						current.a = 0;
					}
					text.color = current;
				}
			}
		}
	}

	private IEnumerator fadeControl() {
		fadeIn = true;
		yield return new WaitForSeconds(3f);
		fadeMaskIn = true;
		yield return new WaitForSeconds(3f);
		// From here, each step assigns one text and yields frames until Update brings its alpha to
		// 1. Some steps add a fixed pause before the next text.
		currentText = ananseTexts[0];
		while (currentText.color.a < 1) {
			yield return null;
		}
		currentText = null;
		currentText = ananseTexts[1];
		while (currentText.color.a < 1) {
			yield return null;
		}
		currentText = null;
		yield return new WaitForSeconds(1f);
		currentText = ananseTexts[2];
		while (currentText.color.a < 1) {
			yield return null;
		}
		currentText = null;
		currentText = ananseTexts[3];
		while (currentText.color.a < 1) {
			yield return null;
		}
		currentText = null;
		yield return new WaitForSeconds(1f);
		currentText = ananseTexts[4];
		while (currentText.color.a < 1) {
			yield return null;
		}
		currentText = null;
		currentText = ananseTexts[5];
		while (currentText.color.a < 1) {
			yield return null;
		}
		currentText = null;
		currentText = null;
		yield return new WaitForSeconds(2f);
		nextPanel = true;
		yield return new WaitForSeconds(4f);
		// By now the mask and ananse texts have been fading for four seconds; the panels swap and
		// the character texts begin.
		anansePanel.SetActive(false);
		characterSelectPanel.SetActive(true);
		currentText = characterTexts[0];
		fadeSpeed = 0.01f;
		while (currentText.color.a < 1) {
			yield return null;
		}
		nextPanel = false;
		currentText = characterTexts[1];
		currentChar = girl;
		characterFadeIn = true;
		while (currentText.color.a < 1) {
			yield return null;
		}
		currentText = characterTexts[2];
		while (currentText.color.a < 1) {
			yield return null;
		}
		currentText = characterTexts[3];
		currentChar = boy;
		characterFadeIn = true;
		// This wait ends as soon as either the fourth text or the boy image reaches alpha 1.
		while (currentText.color.a < 1 && currentChar.color.a < 1) {
			yield return null;
		}
		// The choice buttons are enabled only after the character texts are shown. The coroutine
		// then idles until girlSelected becomes true.
		girlButton.interactable = true;
		boyButton.interactable = true;
		currentText = null;
		while (!girlSelected) {
			yield return null;
		}
		girlButton.interactable = false;
		boyButton.interactable = false;
		fadeSpeed = 0.01f;
		yield return new WaitForSeconds(3f);
		fadeSpeed = 0.01f;
		// Clearing the flag ends the fade-out in Update. The boy is hidden, and girl2 becomes the
		// character that fades in.
		girlSelected = false;
		currentText = characterTexts[4];
		boy.gameObject.SetActive(false);
		currentChar = girl2;
		characterFadeIn = true;
		while (currentText.color.a < 1) {
			yield return null;
		}
		currentText = characterTexts[5];
		while (currentText.color.a < 1) {
			yield return null;
		}
		currentText = characterTexts[6];
		fadeSpeed = 0.01f;
		while (currentText.color.a < 1) {
			yield return null;
		}
		// Gives the month dropdown UI focus before the birthday prompts appear.
		MonthDropdown.Select();
		MonthBackgroundImage.SetActive(true);
		currentText = characterTexts[7];
		while (currentText.color.a < 1) {
			yield return null;
		}
		currentText = characterTexts[8];
		while (currentText.color.a < 1) {
			yield return null;
		}
		currentText = characterTexts[9];
		while (currentText.color.a < 1) {
			yield return null;
		}
		submitBday.gameObject.SetActive(true);
		currentText = characterTexts[10];
		while (currentText.color.a < 1) {
			yield return null;
		}
		submitBday.interactable = true;
		blinkBday = true;
		currentText = null;
		// Waits for the name component to report a valid name. It then holds five seconds while
		// Update fades the character and birthday texts, and resets validName so that this fade
		// stops.
		while (!nameController.GetComponent<CalculateName>().validName) {
			yield return null;
		}
		submitBday.interactable = false;
		blinkBday = false;
		yield return new WaitForSeconds(5f);
		nameController.GetComponent<CalculateName>().validName = false;
		currentText = characterTexts[11];
		while (currentText.color.a < 1) {
			yield return null;
		}
		currentText = characterTexts[12];
		while (currentText.color.a < 1) {
			yield return null;
		}
		currentText = characterTexts[13];
		while (currentText.color.a < 1) {
			yield return null;
		}
		beginAdventureButton.interactable = true;
		beginAdventureButton.Select();
		currentText = null;
		blinkBegin = true;
		// Idles until toggleBeginAdventure sets the flag. The next five seconds give girl2 and the
		// texts time to fade before the flag is cleared again.
		while (!beginAdventure) {
			yield return null;
		}
		beginAdventureButton.interactable = false;
		blinkBegin = false;
		yield return new WaitForSeconds(5f);
		beginAdventure = false;
		loadingText.gameObject.SetActive(true);
		// Build index 2 is the scene in which CutscenePicker chooses a cutscene.
		AsyncOperation async = SceneManager.LoadSceneAsync(2);
		// While loading, the text brightens to alpha 1. After that, each frame at 1 drops it to
		// 0.99 and the next frame raises it back, so it stays near full.
		while (!async.isDone) {
			if (loadingText.gameObject.activeInHierarchy) {
				Color current = loadingText.color;
				if (loadingText.color.a < 1) {
					current.a += 0.01f;
				} else if (loadingText.color.a > 0) {
					current.a -= 0.01f;
				}
				loadingText.color = current;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Flips rather than sets, so a second call before the coroutine reacts cancels the choice.
	/// </summary>
	public void toggleGirl() {
		girlSelected = !girlSelected;
	}

	public void toggleBlinkBack() {
		blinkBack = !blinkBack;
	}

	public void togglebDayEntered() {
		// Always sets true, so repeated calls change nothing.
		bdayEntered = true;
	}

	public void toggleBeginAdventure() {
		// Flips the flag the coroutine waits on; the coroutine clears it after its five-second
		// fade.
		beginAdventure = !beginAdventure;
	}
}
