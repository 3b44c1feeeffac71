using UnityEngine;
using UnityEngine.UI;

public class MinimapLocationManager : MonoBehaviour
{
    /* This script keeps track of what text is displayed on the Minimap UI.
     * It takes a variable string and when that's what the Text UI box instance located on itself is set equal to. */
    public Text MinimapLocationText;

    public void SetMinimapLocationText(string LocationName)
    {
        MinimapLocationText.text = LocationName;
    }
}
