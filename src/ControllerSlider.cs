/*
 * Moves the Slider on this object with the right stick's vertical axis while IsSelected is true
 * and a joystick is connected.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerSlider : MonoBehaviour {
	public Slider CurrentSlider;
	public bool IsSelected;
	bool ControllerConnected;
	private float mouseSensitivity = 5.0f;

	private void Start()
	{
		CurrentSlider = GetComponent<Slider>();
	}

	void Update () {
			bool ControllerConnected = false;
			string[] joysticks = Input.GetJoystickNames();
			if (System.Array.Exists(joysticks, name => name != string.Empty))
			{
				ControllerConnected = true;
			}

			if (ControllerConnected && IsSelected)
			{
				// Full deflection adds 5 / 50 = 0.1 per frame.
				CurrentSlider.value += Input.GetAxis("RightJoystickY") * mouseSensitivity / 50;
			}
	}
}
