/*
 * Each frame chooses mouse or controller input for the UI, counting any non-empty joystick name as
 * a connected controller. A cursor is wanted when SetCursorShouldBeVisible says so, and always in
 * the CharacterSelect and Menu scenes. With a controller, a wanted cursor means CursorController
 * and the on-screen ControllerCursor. Without one, it means StandaloneInputModule and the system
 * cursor. When no cursor is wanted, both cursors are hidden.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InputModuleManager : MonoBehaviour {
	public GameObject ControllerCursor;
	bool ControllerConnected = false;
	bool HaveLockedCursor = false;
    bool CursorShouldBeVisible;
    // Update is called once per frame
    void Update () {
		bool Joystick = false;
		string[] JoystickNames = Input.GetJoystickNames();
		// Empty entries in the names array do not count as a controller.
		if (System.Array.Exists(JoystickNames, name => name != string.Empty))
		{
			Joystick = true;
		}

		if(Joystick){
			ControllerConnected = true;
		}
		else{
			ControllerConnected = false;
		}

        if (CursorShouldBeVisible || SceneManager.GetActiveScene().name == "CharacterSelect" || SceneManager.GetActiveScene().name == "Menu")
        {
            if (ControllerConnected)
            {
                GetComponent<StandaloneInputModule>().enabled = false;
                GetComponent<CursorController>().enabled = true;
                // The controller cursor takes over only once the cursor is unlocked.
                if (Cursor.lockState == CursorLockMode.None)
                {
                    Cursor.visible = false;
                    ControllerCursor.SetActive(true);
                    HaveLockedCursor = true;
                }

            }

            else
            {
                GetComponent<StandaloneInputModule>().enabled = true;
                GetComponent<CursorController>().enabled = false;
                // HaveLockedCursor marks that the controller cursor took over, so switching back
                // restores the system cursor once.
                if (HaveLockedCursor == true)
                {
                    Cursor.visible = true;
                    ControllerCursor.SetActive(false);
                    HaveLockedCursor = false;
                }
            }
        }
        else
        {
            Cursor.visible = false;
            ControllerCursor.SetActive(false);
        }
        
    }

    public void SetCursorShouldBeVisible(bool Visibility)
    {
        CursorShouldBeVisible = Visibility;
    }
}
