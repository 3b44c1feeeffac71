/*
 * Each frame, looks inside the three birthday dropdowns for a scrollbar. When a joystick is
 * connected, it scrolls the last one found with the right stick's vertical axis.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectSliderControl : MonoBehaviour {
	public Transform MonthDropdown, DayDropdown, YearDropdown;
	private float mouseSensitivity = 0.5f;

	public Transform CurrentSelectedDropdown;
	public Scrollbar CurrentSliderSelected;
	
	// Update is called once per frame
	void Update () {
		CheckDropdown(MonthDropdown);
		CheckDropdown(DayDropdown);
		CheckDropdown(YearDropdown);

		// Once any scrollbar has been found this stays set; later frames only replace it.
		if (CurrentSliderSelected != null) {
			bool ControllerConnected = false;
			string[] joysticks = Input.GetJoystickNames();
			if (System.Array.Exists(joysticks, name => name != string.Empty))
			{
				ControllerConnected = true;
			}
			if (ControllerConnected && CurrentSliderSelected != null)
			{
				// At full deflection, the value moves by 0.5 / 50 = 0.01 per frame.
				CurrentSliderSelected.value += Input.GetAxis("RightJoystickY") * mouseSensitivity / 50;
			}
		}
	}
	/// <summary>
	/// Searches direct children for one named Dropdown List, then that object's children for a
	/// Scrollbar. Update ignores the bool result.
	/// </summary>
	bool CheckDropdown(Transform DropdownType)
	{
		foreach (Transform child in DropdownType)
		{
			if (child.name == "Dropdown List")
			{
				
				foreach (Transform child2 in child)
				{
					if (child2.name == "Scrollbar" && child2.GetComponent<Scrollbar>())
					{
						CurrentSliderSelected = child2.GetComponent<Scrollbar>();
						return true;
					}
				}
			}
		}
		return false;
	}
}
