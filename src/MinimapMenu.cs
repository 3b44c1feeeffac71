/*
 * Shows or hides the minimap on request, and once it is enabled, turns it on from Update the first
 * time the panel conditions allow. The MinimapShowing flag makes that happen only once for each
 * enabling.
 */
using UnityEngine;

public class MinimapMenu : MonoBehaviour
{
    public bool IsActive = false;
    public GameObject Minimap;
    public GameObject DialoguePanel;
    public GameObject InformationPanel;

    /// <summary>
    /// Cleared whenever the minimap is disabled, so that Update's one-time activation can run again
    /// after the next enable.
    /// </summary>
    private bool MinimapShowing = false;


    public void SetMinimapActive(bool active)
    {
        IsActive = active;
        if (!IsActive)
        {
            MinimapShowing = false;
        }
        // SetActive is applied if either panel is hidden and skipped only when both are visible.
        if (!DialoguePanelIsVisible())
        {
            Minimap.SetActive(IsActive);
        }
        if (!InformationPanelIsVisible())
        {
            Minimap.SetActive(IsActive);
        }
    }

    private bool DialoguePanelIsVisible()
    {
        return DialoguePanel.activeSelf;
    }
    private bool InformationPanelIsVisible()
    {
        return InformationPanel.activeSelf;
    }

    // Update is called once per frame
    void Update()
    {
        if (!IsActive || MinimapShowing || DialoguePanelIsVisible() || InformationPanelIsVisible())
        {
            return;
        }
        SetMinimapActive(true);
        MinimapShowing = true;
    }
}
