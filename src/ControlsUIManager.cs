/*
 * Switches the controls help panels between their keyboard and controller versions whenever a
 * joystick connects or disconnects. In the Marketplace scene, it also swaps the four drum labels.
 * Each frame it takes a fresh reading, compares it with the last state it applied, and rewrites
 * the panels only when the two differ.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ControlsUIManager : MonoBehaviour {
	public GameObject MovingKeyboardControls;
	public GameObject MovingControllerControls;
	public GameObject InteractKeyboardControls;
	public GameObject InteractControllerControls;
	public GameObject TargetKeyboardControls;
	public GameObject TargetControllerControls;
	public GameObject InventoryKeyboardControls;
	public GameObject InventoryControllerControls;
	public GameObject DialogueKeyboardControls;
	public GameObject DialogueControllerControls;

	public Text Drum1KeyboardText;
	public Text Drum1ControllerText;
	public Text Drum2KeyboardText;
	public Text Drum2ControllerText;
	public Text Drum3KeyboardText;
	public Text Drum3ControllerText;
	public Text Drum4KeyboardText;
	public Text Drum4ControllerText;

	/// <summary>
	/// Last applied connection state. A local variable of the same name holds this frame's reading,
	/// so the code uses this.ControllerConnected to reach the field.
	/// </summary>
	bool ControllerConnected;

	void Update()
	{
		bool ControllerConnected = false;
		string[] joysticks = Input.GetJoystickNames();
		// Input.GetJoystickNames can list empty names, so only a non-empty entry counts as a
		// connected controller.
		if (System.Array.Exists(joysticks, name => name != string.Empty))
		{
			ControllerConnected = true;
		}

		// The field starts false. If no controller is present when the scene starts, the switch
		// below never runs, and the panels keep their scene setup until a controller appears.
		if (ControllerConnected)
		{
			if (this.ControllerConnected)
			{
				return;
			}
			this.ControllerConnected = true;
		}
		else
		{
			if (!this.ControllerConnected)
			{
				return;
			}
			this.ControllerConnected = false;
		}

		if (ControllerConnected)
		{
			MovingControllerControls.SetActive(true);
			MovingKeyboardControls.SetActive(false);

			InteractControllerControls.SetActive(true);
			InteractKeyboardControls.SetActive(false);

			TargetControllerControls.SetActive(true);
			TargetKeyboardControls.SetActive(false);

			InventoryControllerControls.SetActive(true);
			InventoryKeyboardControls.SetActive(false);

			DialogueControllerControls.SetActive(true);
			DialogueKeyboardControls.SetActive(false);

			// The drum texts are touched only in the scene named Marketplace, so those fields can
			// stay unassigned in other scenes.
			if (SceneManager.GetActiveScene().name == "Marketplace")
			{
				Drum1ControllerText.enabled = true;
				Drum1KeyboardText.enabled = false;

				Drum2ControllerText.enabled = true;
				Drum2KeyboardText.enabled = false;

				Drum3ControllerText.enabled = true;
				Drum3KeyboardText.enabled = false;

				Drum4ControllerText.enabled = true;
				Drum4KeyboardText.enabled = false;
			}

		}
		else
		{
			MovingControllerControls.SetActive(false);
			MovingKeyboardControls.SetActive(true);

			InteractControllerControls.SetActive(false);
			InteractKeyboardControls.SetActive(true);

			TargetControllerControls.SetActive(false);
			TargetKeyboardControls.SetActive(true);

			InventoryControllerControls.SetActive(false);
			InventoryKeyboardControls.SetActive(true);

			DialogueControllerControls.SetActive(false);
			DialogueKeyboardControls.SetActive(true);

			if (SceneManager.GetActiveScene().name == "Marketplace")
			{
				Drum1ControllerText.enabled = false;
				Drum1KeyboardText.enabled = true;

				Drum2ControllerText.enabled = false;
				Drum2KeyboardText.enabled = true;

				Drum3ControllerText.enabled = false;
				Drum3KeyboardText.enabled = true;

				Drum4ControllerText.enabled = false;
				Drum4KeyboardText.enabled = true;
			}
		}
	}
}
