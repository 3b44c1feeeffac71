using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// This script was used for the drag system, but we created a new one created off the touch controls
public class AdinkraGameCells : MonoBehaviour {
    public bool left_edge, right_edge, top_edge, bottom_edge; // What edge is the user on while conducting the adinkra symbol
}
