/*
 * Keeps one slider as the controller's current choice and mirrors it in the IsSelected flag of its
 * ControllerSlider. The old slider's flag is cleared before the new one is marked, so only one
 * slider is flagged at a time.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectSlider : MonoBehaviour
{
    // Keeps track of which slider is currently selected at any given time
    public Slider CurrentSelectedSlider;

    // Start is called before the first frame update
    void Start()
    {
        CurrentSelectedSlider = null;
    }

    // Sets the current slider to the given slider
    public void SetSelectedSlider(Slider NewSelectedSlider)
    {
      // Immediately deselect current slider before switching
      if (CurrentSelectedSlider != null && CurrentSelectedSlider.GetComponent<ControllerSlider>())
      {
         CurrentSelectedSlider.GetComponent<ControllerSlider>().IsSelected = false;
      }

      // Move to new selected slider
      CurrentSelectedSlider = NewSelectedSlider;

      // When able, highlight new selected slider
      if (CurrentSelectedSlider.GetComponent<ControllerSlider>())
      {
         CurrentSelectedSlider.GetComponent<ControllerSlider>().IsSelected = true;
      }
    }

    /// <summary>
    /// Clears the flag and leaves no slider current, the same state Start sets up.
    /// </summary>
    public void DeselectSlider()
    {
      // Immediately deselect current slider before ending selection entirely
      if (CurrentSelectedSlider != null && CurrentSelectedSlider.GetComponent<ControllerSlider>())
      {
         CurrentSelectedSlider.GetComponent<ControllerSlider>().IsSelected = false;
      }

      // Move to null slider
      CurrentSelectedSlider = null;
    }
}
