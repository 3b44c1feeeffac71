/*
 * Moves one symbol object between the numbered anchor children of the active cloth object, in
 * response to direction, rotate, delete and clear requests. A caller raises a request through
 * setMove. setMove copies the symbol's stored slot name into currentPos and, when isSelected is
 * true, runs makeMove. makeMove reads currentCloth.name and currentPos to pick a destination
 * child, then lowers the flag it handled. The shared spaces list holds one occupancy entry per
 * slot index; every successful move, deleteSymbol and clearCloth write to it, and slot "aN" always
 * maps to child index N-1 and to spaces[N-1].
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdinkraController : MonoBehaviour
{
    // Smart Clothing Spaces
    static Dictionary<string,int> S1 = new Dictionary<string,int>();
    static Dictionary<string,int> S2 = new Dictionary<string,int>();
    static Dictionary<string,int> S3 = new Dictionary<string,int>();
    static Dictionary<string,int> S4 = new Dictionary<string,int>();
    static Dictionary<string,int> S5 = new Dictionary<string,int>();
    static Dictionary<string,int> S6 = new Dictionary<string,int>();

    /// <summary>
    /// The symbol that makeMove repositions and rotates. Every move branch reads its
    /// AdinkraSymbolControl component, so the assigned object must carry one. Nothing in this class
    /// assigns it, so it has to be set before setMove is called while isSelected is true.
    /// </summary>
    public GameObject adinkra;
    /// <summary>
    /// The cloth whose children serve as slot anchors: child index i is the anchor for slot
    /// "a(i+1)". Its name must be exactly one of "adinkra1" to "adinkra5" for a direction request
    /// to do anything. Any other name skips every layout branch, and a null cloth makes the name
    /// test in makeMove fail with an exception before any branch runs.
    /// </summary>
    public GameObject currentCloth;
    /// <summary>
    /// Parent of the symbols counted as selected; deleteSymbol walks its direct children.
    /// clearCloth walks both this parent and notSelected, so a symbol parented anywhere else
    /// survives both methods.
    /// </summary>
    public GameObject selected;
    public GameObject notSelected;
    /// <summary>
    /// Gate for setMove. While it is false, setMove still raises the requested flag but neither
    /// refreshes currentPos nor calls makeMove.
    /// </summary>
    public bool isSelected = false;

    /// <summary>
    /// Occupancy per slot, indexed by slot number minus one. A value of 1 means taken, and any
    /// other value counts as free because every move tests != 1. The list starts empty here, so its
    /// entries must be supplied before the first move. The layouts address up to index 5 on
    /// adinkra1 and adinkra4, up to 6 on adinkra2, and up to 7 on adinkra3 and adinkra5, so the
    /// list needs that many entries for the cloth in use.
    /// </summary>
    public List<int> spaces = new List<int>();

    /// <summary>
    /// Slot name of the symbol as of the last selected setMove call, in the form "a" plus one
    /// digit. makeMove switches on this copy and never updates it. It writes the new slot only into
    /// the symbol's AdinkraSymbolControl.currPos, and setMove copies that back here on the next
    /// call.
    /// </summary>
    public string currentPos = "a1";

    float maxX = 160f;
    float minX = -160f;
    float maxY = 240f;
    float minY = -240f;

    //Buttons
    public bool move = false;
    /// <summary>
    /// Request flags set by setMove and consumed by makeMove. makeMove handles at most one per
    /// call, in the order down, up, right, left, rotate, and resets only the flag it handled. A
    /// flag raised while nothing is selected therefore stays pending for a later call.
    /// </summary>
    public bool up = false;
    public bool down = false;
    public bool right = false;
    public bool left = false;
    public bool shrink = false;
    public bool grow = false;
    public bool rotate = false;

    /// <summary>
    /// Frees the slot of every symbol under selected, then destroys that symbol. The slot number
    /// comes from the second character of the symbol's currPos. For "a4", the character '4' yields
    /// 4.0 from Char.GetNumericValue, which is cast to 4, and spaces[3] is set to 0. Only one digit
    /// is read, which matches the slot names a1 to a8 used by every layout. With no children under
    /// selected, nothing changes.
    /// </summary>
    public void deleteSymbol()
    {
        foreach (Transform symbol in selected.transform)
        {
            // Index 1 of currPos is the digit after "a". A currPos shorter than two characters
            // makes this indexing throw, so every symbol under selected needs a slot name written
            // by makeMove or by whatever placed it.
            char slotDigit = symbol.gameObject.GetComponent<AdinkraSymbolControl>().currPos[1];
            // GetNumericValue returns a double and gives -1 for a character that is not numeric.
            // The cast to int keeps a whole slot number such as 7 unchanged, and slot 7 becomes
            // index 6 below.
            int pos = (int)Char.GetNumericValue(slotDigit);
            Debug.Log(pos);
            // Zeroing the entry lets later moves of other symbols enter this slot. Without it the
            // slot would keep reading as taken after its symbol is gone, and every move test
            // targeting it would fail.
            spaces[pos-1] = 0;

            // Unity defers the actual destruction until after the current update loop. The child
            // is still attached while the foreach walks selected.transform, so every selected
            // symbol is visited and freed in one call.
            Destroy(symbol.gameObject);
        }
        isSelected = false;
    }

    /// <summary>
    /// Empties the cloth by destroying every child under notSelected and under selected, then
    /// writing 0 into each spaces entry so every slot reads as free. Unlike deleteSymbol, it does
    /// not read currPos, so it still works when a symbol's stored slot name is missing or odd. The
    /// reset loop covers however many entries spaces holds, and does nothing when the list is
    /// empty.
    /// </summary>
    public void clearCloth()
    {
        foreach (Transform symbol in notSelected.transform)
        {
            Destroy(symbol.gameObject);
        }

        foreach (Transform symbol in selected.transform)
        {
            Destroy(symbol.gameObject);
        }
        // The list is reset by index rather than cleared, so its length stays the same. makeMove
        // addresses fixed indices, and a shorter list would make those lookups throw.
        for (int i = 0; i < spaces.Count; i ++)
        {
            spaces[i] = 0;
        }
        isSelected = false;
    }
    /// <summary>
    /// Switches the active layout by replacing the reference only. spaces keeps its values and
    /// adinkra keeps its position. Slots marked while the previous cloth was active still block the
    /// same indices on the new cloth unless clearCloth runs first.
    /// </summary>
    public void setCloth(GameObject cloth)
    {
        currentCloth = cloth;
    }

    /// <summary>
    /// Performs the one pending request. The else-if chain checks down, up, right, left and rotate
    /// in that order, so when several flags are true only the first is handled and reset. For a
    /// direction, it chooses the branch for currentCloth.name, then the case for currentPos, and
    /// tries one or more target slots in a fixed order; the first target whose spaces entry is not
    /// 1 wins. An unknown cloth name, an unlisted slot, or all targets taken leaves position,
    /// currPos and spaces unchanged, yet the flag is still reset.
    /// </summary>
    public void makeMove()
    {
        //Cloth General Movement
        if (down)
        {
            // Movement for Adinkra 1
            if (currentCloth.name == "adinkra1")
            {
                // Down and up pair a1 with a4, a2 with a5 and a3 with a6, while right and left
                // move only within a1 to a3 and within a4 to a6. The slots therefore work as an
                // upper row a1 to a3 over a lower row a4 to a6, and the lower row has no down
                // move.
                switch (currentPos)
                {
                    case "a1":
                        // Every move repeats the same four steps. It tests the target entry
                        // against 1, moves the symbol to the anchor child's world position, stores
                        // the new slot name on the symbol, then frees the source entry and marks
                        // the target. Example: from a1 with spaces[3] at 0, the symbol jumps to
                        // child 3, currPos becomes "a4", spaces[0] becomes 0 and spaces[3] becomes
                        // 1.
                        if (spaces[3] != 1)
                        {
                            // World position rather than localPosition is copied, so the symbol
                            // lands exactly on the anchor however the symbol and the cloth are
                            // parented or scaled.
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            // This write is what the next setMove reads back into currentPos.
                            // Without it, later requests would still start from the old slot name,
                            // and the occupancy updates would free the wrong entry.
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            // The source entry is freed before the target is marked. The two
                            // indices always differ within a branch, so this order does not change
                            // the result.
                            spaces[0] = 0;
                            spaces[3] = 1;
                        }
                        break;
                    case "a2":
                        if (spaces[4] != 1)
                        {
                            // Same pattern one column over: a2 drops to child 4 as "a5", moving
                            // the occupancy mark from index 1 to index 4.
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[1] = 0;
                            spaces[4] = 1;
                        }
                        break;
                    case "a3":
                        if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[2] = 0;
                            spaces[5] = 1;
                        }
                        break;
                    // The lower-row cases carry no action and behave like the default branch.
                    // Position, currPos and spaces are all left as they were.
                    case "a4":
                        break;
                    case "a5":
                        break;
                    case "a6":
                        break;
                    default:
                        break;
                }
            }

            // Movement for Adinkra 2
            else if (currentCloth.name == "adinkra2")
            {
                // adinkra2 uses seven anchors, a1 to a7. Down links only a2 to a3 and a5 to a6.
                // Every other slot stays where it is, including a7, which has no case here and
                // reaches default.
                switch (currentPos)
                {
                    case "a1":
                        break;
                    case "a2":
                        // Example: a symbol at a2 with spaces[2] already 1 does not move and
                        // spaces is untouched. A blocked move never vacates its source, so
                        // occupancy and position stay consistent.
                        if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[1] = 0;
                            spaces[2] = 1;
                        }
                        break;
                    case "a3":
                        break;
                    case "a4":
                        break;
                    case "a5":
                        if (spaces[5] != 1)
                        {
                            // The second vertical pair on this cloth: a5 drops to child 5 as "a6",
                            // and index 4 is freed for index 5.
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[4] = 0;
                            spaces[5] = 1;
                        }
                        break;
                    case "a6":
                        break;
                    default:
                        break;
                }
            }

            // Movement for Adinkra 3
            else if (currentCloth.name == "adinkra3")
            {
                // adinkra3 has eight anchors. Down pairs a1 with a6, a2 with a7 and a3 with a8, so
                // each of the first three slots sits five indices before its partner. a4 and a5
                // have no down move, and neither do a6 to a8.
                switch (currentPos)
                {
                    case "a1":
                        // Example: at a1 with spaces[5] free, the symbol goes to child 5 and
                        // becomes "a6". The up table's a6 case is the exact reverse.
                        if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[0] = 0;
                            spaces[5] = 1;
                        }
                        break;
                    case "a2":
                        // a2 pairs with child 6, named "a7". Occupancy moves from index 1 to index
                        // 6.
                        if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[1] = 0;
                            spaces[6] = 1;
                        }
                        break;
                    case "a3":
                        // a3 pairs with the last anchor, child 7, named "a8".
                        if (spaces[7] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(7).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a8";
                            spaces[2] = 0;
                            spaces[7] = 1;
                        }
                        break;
                    case "a4":
                        break;
                    case "a5":
                        break;
                    case "a6":
                        break;
                    default:
                        break;
                }
            }

            // Movement for Adinkra 4
            else if (currentCloth.name == "adinkra4")
            {
                // adinkra4 has the same down, up, right and left tables as adinkra1, applied to
                // anchors 0 to 5 of this cloth. Both layouts are written out in full, so changing
                // the moves of one does not change the other.
                switch (currentPos)
                {
                    case "a1":
                        if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[0] = 0;
                            spaces[3] = 1;
                        }
                        break;
                    case "a2":
                        if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[1] = 0;
                            spaces[4] = 1;
                        }
                        break;
                    case "a3":
                        if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[2] = 0;
                            spaces[5] = 1;
                        }
                        break;
                    case "a4":
                        break;
                    case "a5":
                        break;
                    case "a6":
                        break;
                    default:
                        break;
                }
            }

            // Movement for Adinkra 5
            else if (currentCloth.name == "adinkra5")
            {
                // adinkra5 has eight anchors in two rows of four. Down maps a1 to a5, a2 to a6, a3
                // to a7 and a4 to a8, each four indices on. Right and left keep to a1 to a4 and to
                // a5 to a8.
                switch (currentPos)
                {
                    case "a1":
                        if (spaces[4] != 1)
                        {
                            // Example: at a1 with spaces[4] at 0, the symbol moves to child 4 as
                            // "a5", with spaces[0] set to 0 and spaces[4] set to 1.
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[0] = 0;
                            spaces[4] = 1;
                        }
                        break;
                    case "a2":
                        if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[1] = 0;
                            spaces[5] = 1;
                        }
                        break;
                    case "a3":
                        if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[2] = 0;
                            spaces[6] = 1;
                        }
                        break;
                    case "a4":
                        // a4 is the end of the top row and drops to child 7. The a5 and a6 cases
                        // below do nothing, and a7 and a8 have no case and reach default.
                        if (spaces[7] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(7).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a8";
                            spaces[3] = 0;
                            spaces[7] = 1;
                        }
                        break;
                    case "a5":
                        break;
                    case "a6":
                        break;
                    default:
                        break;
                }
            }
            // Reset whether or not a move happened. A blocked or unmatched down request is dropped
            // rather than retried on the next call.
            down = false;
        }
        else if (up)
        {
            //Adinkra 1
            if (currentCloth.name == "adinkra1")
            {
                // On adinkra1, up is the exact inverse of down: a4, a5 and a6 return to a1, a2 and
                // a3. The top-row cases are listed without action.
                switch (currentPos)
                {
                    case "a1":
                        break;
                    case "a2":
                        break;
                    case "a3":
                        break;
                    case "a4":
                        // Example: at a4 with a1 free, the symbol moves to child 0 and currPos
                        // becomes "a1", with spaces[3] cleared and spaces[0] set. If a1 is taken,
                        // nothing changes.
                        if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[3] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a5":
                        if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[4] = 0;
                            spaces[1] = 1;
                        }
                        break;
                    case "a6":
                        if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[5] = 0;
                            spaces[2] = 1;
                        }
                        break;
                    default:
                        break;
                }
            }

            // Adinkra 2
            else if (currentCloth.name == "adinkra2")
            {
                // On adinkra2, up reverses the down links: a3 returns to a2 and a6 returns to a5.
                // a7 again has no case and stays put.
                switch (currentPos)
                {
                    case "a1":
                        break;
                    case "a2":
                        break;
                    case "a3":
                        // Example: at a3 with spaces[1] at 0, the symbol goes back to child 1 as
                        // "a2". Its occupancy mark moves from index 2 to index 1.
                        if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[2] = 0;
                            spaces[1] = 1;
                        }
                        break;
                    case "a4":
                        break;
                    case "a5":
                        break;
                    case "a6":
                        if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[5] = 0;
                            spaces[4] = 1;
                        }
                        break;
                    default:
                        break;
                }
            }

            // Adinkra 3
            else if (currentCloth.name == "adinkra3")
            {
                // On adinkra3, only a6, a7 and a8 move up, to a1, a2 and a3. a4 and a5 have no
                // case here and reach default, which matches the down table, where they have no
                // partner either.
                switch (currentPos)
                {
                    case "a1":
                        break;
                    case "a2":
                        break;
                    case "a3":
                        break;
                    case "a6":
                        if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[5] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a7":
                        if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[6] = 0;
                            spaces[1] = 1;
                        }
                        break;
                    case "a8":
                        if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[7] = 0;
                            spaces[2] = 1;
                        }
                        break;
                    default:
                        break;
                }
            }

            // Adinkra 4
            else if (currentCloth.name == "adinkra4")
            {
                switch (currentPos)
                {
                    case "a1":
                        break;
                    case "a2":
                        break;
                    case "a3":
                        break;
                    case "a4":
                        // Same mapping as adinkra1: a4 to a1, a5 to a2, a6 to a3, each only when
                        // the upper slot's entry is not 1.
                        if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[3] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a5":
                        if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[4] = 0;
                            spaces[1] = 1;
                        }
                        break;
                    case "a6":
                        if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[5] = 0;
                            spaces[2] = 1;
                        }
                        break;
                    default:
                        break;
                }
            }

            // Adinkra 5
            else if (currentCloth.name == "adinkra5")
            {
                // On adinkra5, up sends each bottom-row slot a5 to a8 to the top-row slot four
                // indices lower. The top-row cases do nothing.
                switch (currentPos)
                {
                    case "a1":
                        break;
                    case "a2":
                        break;
                    case "a3":
                        break;
                    case "a4":
                        break;
                    case "a5":
                        if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[4] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a6":
                        if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[5] = 0;
                            spaces[1] = 1;
                        }
                        break;
                    case "a7":
                        if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[6] = 0;
                            spaces[2] = 1;
                        }
                        break;
                    // Example: at a8 with spaces[3] at 0, the symbol goes to child 3 as "a4", with
                    // spaces[7] cleared and spaces[3] set.
                    case "a8":
                        if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[7] = 0;
                            spaces[3] = 1;
                        }
                        break;
                    default:
                        break;
                }
            }
            // Reset exactly like the down flag, so an up request blocked by a taken slot is not
            // kept.
            up = false;
        }
        else if (right)
        {
            //Adinkra 1
            if (currentCloth.name == "adinkra1")
            {
                // Right is a cascade. The nearest slot to the right is tried first and, if it is
                // taken, the next one further along the same row. On this layout the symbol never
                // changes row, so a3 and a6 cannot move right.
                switch (currentPos)
                {
                    case "a1":
                        // Example: at a1 with spaces starting [1, 1, 0, ...], spaces[1] is 1, so
                        // the else branch runs and the symbol jumps over a2 into a3. With both a2
                        // and a3 taken, it stays at a1.
                        if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[0] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[0] = 0;
                            spaces[2] = 1;
                        }
                        break;
                    case "a2":
                        if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[1] = 0;
                            spaces[2] = 1;
                        }
                        break;
                    case "a3":
                        break;
                    case "a4":
                        // The lower row repeats the upper-row pattern: from a4 it tries a5, then
                        // a6.
                        if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[3] = 0;
                            spaces[4] = 1;
                        }
                        else if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[3] = 0;
                            spaces[5] = 1;
                        }
                        break;
                    case "a5":
                        if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[4] = 0;
                            spaces[5] = 1;
                        }
                        break;
                    case "a6":
                        break;
                    default:
                        break;
                }
            }

            //Adinkra 2
            else if (currentCloth.name == "adinkra2")
            {
                // On adinkra2, right searches forward through higher slot numbers and may change
                // row. From a1, every later slot a2 to a7 is tried in order, so the symbol lands
                // in the first free one. It stays only if all six are taken.
                switch (currentPos)
                {
                    case "a1":
                        if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[0] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[0] = 0;
                            spaces[2] = 1;
                        }
                        else if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[0] = 0;
                            spaces[3] = 1;
                        }
                        else if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[0] = 0;
                            spaces[4] = 1;
                        }
                        else if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[0] = 0;
                            spaces[5] = 1;
                        }
                        else if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[0] = 0;
                            spaces[6] = 1;
                        }
                        break;
                    case "a2":
                        // From a2 the candidates are a4, a5 and then a7. a3 and a6 are not tried
                        // from here, even when free.
                        if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[1] = 0;
                            spaces[3] = 1;
                        }
                        else if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[1] = 0;
                            spaces[4] = 1;
                        }
                        else if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[1] = 0;
                            spaces[6] = 1;
                        }
                        break;
                    case "a3":
                        // From a3 the candidates are a4, a6 and a7, in that order; a5 is not among
                        // them.
                        if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[2] = 0;
                            spaces[3] = 1;
                        }
                        else if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[2] = 0;
                            spaces[5] = 1;
                        }
                        else if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[2] = 0;
                            spaces[6] = 1;
                        }
                        break;
                    case "a4":
                        // From a4 the order is a5, a6, a7. From a5 and from a6 the only candidate
                        // is a7, and a7 itself has no case, so it never moves right.
                        if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[3] = 0;
                            spaces[4] = 1;
                        }
                        else if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[3] = 0;
                            spaces[5] = 1;
                        }
                        else if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[3] = 0;
                            spaces[6] = 1;
                        }
                        break;
                    case "a5":
                        if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[4] = 0;
                            spaces[6] = 1;
                        }
                        break;
                    case "a6":
                        if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[5] = 0;
                            spaces[6] = 1;
                        }
                        break;
                    default:
                        break;
                }
            }

            // Adinkra 3
            else if (currentCloth.name == "adinkra3")
            {
                // For adinkra3, each slot has its own preference list that mixes rows. From a1 the
                // order is a4, a2, a5, a3, a7, a8, and the first entry not equal to 1 is taken. a6
                // is not a candidate from a1.
                switch (currentPos)
                {
                    case "a1":
                        // Example: at a1 with a4 and a2 taken but a5 free, the first two tests
                        // fail and the third moves the symbol to child 4 as "a5". spaces[0]
                        // becomes 0 and spaces[4] becomes 1.
                        if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[0] = 0;
                            spaces[3] = 1;
                        }
                        else if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[0] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[0] = 0;
                            spaces[4] = 1;
                        }
                        else if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[0] = 0;
                            spaces[2] = 1;
                        }
                        else if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[0] = 0;
                            spaces[6] = 1;
                        }
                        else if (spaces[7] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(7).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a8";
                            spaces[0] = 0;
                            spaces[7] = 1;
                        }
                        break;
                    case "a2":
                        // From a2 the order is a5, then a3, then a8.
                        if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[1] = 0;
                            spaces[4] = 1;
                        }
                        else if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[1] = 0;
                            spaces[2] = 1;
                        }
                        else if (spaces[7] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(7).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a8";
                            spaces[1] = 0;
                            spaces[7] = 1;
                        }
                        break;
                    // a3 has no right move on this layout, and neither does a8 further down.
                    case "a3":
                        break;
                    case "a4":
                        // From a4 the order is a2, a7, a5, a3, a8. Each later candidate is tried
                        // only when all earlier ones are taken.
                        if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[3] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[3] = 0;
                            spaces[6] = 1;
                        }
                        else if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[3] = 0;
                            spaces[4] = 1;
                        }
                        else if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[3] = 0;
                            spaces[2] = 1;
                        }
                        else if (spaces[7] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(7).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a8";
                            spaces[3] = 0;
                            spaces[7] = 1;
                        }
                        break;
                    case "a5":
                        // From a5 only a3 and then a8 are tried.
                        if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[4] = 0;
                            spaces[2] = 1;
                        }
                        else if (spaces[7] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(7).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a8";
                            spaces[4] = 0;
                            spaces[7] = 1;
                        }
                        break;
                    case "a6":
                        // From a6, every slot except a1 is a candidate, in the order a4, a7, a2,
                        // a5, a8, a3. The symbol stays only if all six are taken.
                        if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[5] = 0;
                            spaces[3] = 1;
                        }
                        else if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[5] = 0;
                            spaces[6] = 1;
                        }
                        else if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[5] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[5] = 0;
                            spaces[4] = 1;
                        }
                        else if (spaces[7] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(7).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a8";
                            spaces[5] = 0;
                            spaces[7] = 1;
                        }
                        else if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[5] = 0;
                            spaces[2] = 1;
                        }
                        break;
                    case "a7":
                        // From a7 the order is a5, a8, a3.
                        if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[6] = 0;
                            spaces[4] = 1;
                        }
                        else if (spaces[7] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(7).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a8";
                            spaces[6] = 0;
                            spaces[7] = 1;
                        }
                        else if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[6] = 0;
                            spaces[2] = 1;
                        }
                        break;
                    case "a8":
                        break;
                    default:
                        break;
                }
            }

            // Adinkra 4
            else if (currentCloth.name == "adinkra4")
            {
                switch (currentPos)
                {
                    case "a1":
                        // Same cascade as adinkra1: a1 tries a2 then a3, a2 tries a3, a4 tries a5
                        // then a6, and a5 tries a6.
                        if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[0] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[0] = 0;
                            spaces[2] = 1;
                        }
                        break;
                    case "a2":
                        if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[1] = 0;
                            spaces[2] = 1;
                        }
                        break;
                    case "a3":
                        break;
                    case "a4":
                        if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[3] = 0;
                            spaces[4] = 1;
                        }
                        else if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[3] = 0;
                            spaces[5] = 1;
                        }
                        break;
                    case "a5":
                        if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[4] = 0;
                            spaces[5] = 1;
                        }
                        break;
                    case "a6":
                        break;
                    default:
                        break;
                }
            }

            // Adinkra 5
            else if (currentCloth.name == "adinkra5")
            {
                // On adinkra5, right stays within a row. From a top-row slot it tries each later
                // slot up to a4 in order, and from a bottom-row slot each later slot up to a8. a4
                // and a8 are row ends: a4's case does nothing and a8 has no case.
                switch (currentPos)
                {
                    case "a1":
                        // Example: at a1 with a2 taken and a3 free, the symbol moves past a2 into
                        // a3. With a2, a3 and a4 all taken, it stays at a1.
                        if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[0] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[0] = 0;
                            spaces[2] = 1;
                        }
                        else if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[0] = 0;
                            spaces[3] = 1;
                        }
                        break;
                    case "a2":
                        if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[1] = 0;
                            spaces[2] = 1;
                        }
                        else if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[1] = 0;
                            spaces[3] = 1;
                        }
                        break;
                    case "a3":
                        if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[2] = 0;
                            spaces[3] = 1;
                        }
                        break;
                    case "a4":
                        break;
                    case "a5":
                        // The bottom row starts here: a5 tries a6, a7, then a8, and never crosses
                        // into the top row.
                        if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[4] = 0;
                            spaces[5] = 1;
                        }
                        else if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[4] = 0;
                            spaces[6] = 1;
                        }
                        else if (spaces[7] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(7).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a8";
                            spaces[4] = 0;
                            spaces[7] = 1;
                        }
                        break;
                    case "a6":
                        if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[5] = 0;
                            spaces[6] = 1;
                        }
                        else if (spaces[7] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(7).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a8";
                            spaces[5] = 0;
                            spaces[7] = 1;
                        }
                        break;
                    case "a7":
                        if (spaces[7] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(7).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a8";
                            spaces[6] = 0;
                            spaces[7] = 1;
                        }
                        break;
                    default:
                        break;
                }

            }

            // Reset after every right request, whether the symbol moved or not.
            right = false;
        }

        else if (left)
        {
            // Adinkra 1
            if (currentCloth.name == "adinkra1")
            {
                // Left mirrors right within each row of adinkra1: the nearest slot to the left
                // first, then the next one further left. a1 and a4 are row starts and do not move.
                switch (currentPos)
                {
                    case "a1":
                        break;
                    case "a2":
                        if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[1] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a3":
                        // Example: at a3 with spaces[1] at 1 and spaces[0] at 0, the symbol skips
                        // a2 and lands in child 0 as "a1".
                        if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[2] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[2] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a4":
                        break;
                    case "a5":
                        if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[4] = 0;
                            spaces[3] = 1;
                        }
                        break;
                    case "a6":
                        if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[5] = 0;
                            spaces[4] = 1;
                        }
                        else if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[5] = 0;
                            spaces[3] = 1;
                        }
                        break;
                    default:
                        break;
                }
            }

            //Adinkra 2
            else if (currentCloth.name == "adinkra2")
            {
                // adinkra2 left searches lower slot numbers with per-slot lists, some of which
                // skip slots. a2 and a3 try only a1; a4 tries a2, a3, a1; a5 tries a4, a2, a1; and
                // a6 tries a4, a3, a1.
                switch (currentPos)
                {
                    case "a1":
                        break;
                    case "a2":
                        if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[1] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a3":
                        // From a3 the only candidate is a1. If a1 is taken, the symbol stays, even
                        // when a2 is free.
                        if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[2] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a4":
                        if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[3] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[3] = 0;
                            spaces[2] = 1;
                        }
                        else if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[3] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a5":
                        // Example: at a5 with a4 taken and a2 free, the second test moves the
                        // symbol to child 1 as "a2", freeing index 4.
                        if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[4] = 0;
                            spaces[3] = 1;
                        }
                        else if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[4] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[4] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a6":
                        if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[5] = 0;
                            spaces[3] = 1;
                        }
                        else if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[5] = 0;
                            spaces[2] = 1;
                        }
                        else if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[5] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a7":
                        // From a7, every lower slot is a candidate, in the order a5, a6, a4, a2,
                        // a3, a1. a7 stays only if all six are taken.
                        if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[6] = 0;
                            spaces[4] = 1;
                        }
                        else if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[6] = 0;
                            spaces[5] = 1;
                        }
                        else if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[6] = 0;
                            spaces[3] = 1;
                        }
                        else if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[6] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[6] = 0;
                            spaces[2] = 1;
                        }
                        else if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[6] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    default:
                        break;
                }
            }

            // Adinkra 3
            else if (currentCloth.name == "adinkra3")
            {
                // adinkra3 left also uses per-slot lists that may cross rows. a2 tries a4, a1, a6,
                // and a3 tries a5, a2, a7, a4, a1, a6. a1 and a6 never move left.
                switch (currentPos)
                {
                    case "a1":
                        break;
                    case "a2":
                        if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[1] = 0;
                            spaces[3] = 1;
                        }
                        else if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[1] = 0;
                            spaces[0] = 1;
                        }
                        else if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[1] = 0;
                            spaces[5] = 1;
                        }
                        break;
                    case "a3":
                        // Example: at a3 with a5 and a2 taken, the third test finds a7 free, so
                        // the symbol moves to child 6 as "a7" and spaces[2] is cleared.
                        if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[2] = 0;
                            spaces[4] = 1;
                        }
                        else if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[2] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[2] = 0;
                            spaces[6] = 1;
                        }
                        else if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[2] = 0;
                            spaces[3] = 1;
                        }
                        else if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[2] = 0;
                            spaces[0] = 1;
                        }
                        else if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[2] = 0;
                            spaces[5] = 1;
                        }
                        break;
                    case "a4":
                        // From a4 the order is a1, then a6.
                        if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[3] = 0;
                            spaces[0] = 1;
                        }
                        else if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[3] = 0;
                            spaces[5] = 1;
                        }
                        break;
                    case "a5":
                        // From a5 the order is a2, a7, a4, a1, a6.
                        if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[4] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[4] = 0;
                            spaces[6] = 1;
                        }
                        else if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[4] = 0;
                            spaces[3] = 1;
                        }
                        else if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[4] = 0;
                            spaces[0] = 1;
                        }
                        else if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[4] = 0;
                            spaces[5] = 1;
                        }
                        break;
                    case "a6":
                        break;
                    case "a7":
                        // From a7 the order is a4, a6, a1.
                        if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[6] = 0;
                            spaces[3] = 1;
                        }
                        else if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[6] = 0;
                            spaces[5] = 1;
                        }
                        else if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[6] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a8":
                        // From a8 the order is a5, a7, a2, a4, a6, a1; only a3 is never tried.
                        if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[7] = 0;
                            spaces[4] = 1;
                        }
                        else if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[7] = 0;
                            spaces[6] = 1;
                        }
                        else if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[7] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[7] = 0;
                            spaces[3] = 1;
                        }
                        else if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[7] = 0;
                            spaces[5] = 1;
                        }
                        else if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[7] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    default:
                        break;
                }
            }

            // Adinkra 4
            else if (currentCloth.name == "adinkra4")
            {
                switch (currentPos)
                {
                    case "a1":
                        break;
                    case "a2":
                        // Same left cascade as adinkra1: a2 tries a1, a3 tries a2 then a1, a5
                        // tries a4, and a6 tries a5 then a4.
                        if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[1] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a3":
                        if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[2] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[2] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a4":
                        break;
                    case "a5":
                        if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[4] = 0;
                            spaces[3] = 1;
                        }
                        break;
                    case "a6":
                        if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[5] = 0;
                            spaces[4] = 1;
                        }
                        else if (spaces[3] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(3).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a4";
                            spaces[5] = 0;
                            spaces[3] = 1;
                        }
                        break;
                    default:
                        break;
                }
            }

            // Adinkra 5
            else if (currentCloth.name == "adinkra5")
            {
                // adinkra5 left stays in its row and scans toward the row start. a4 tries a3, a2,
                // a1, and a8 tries a7, a6, a5. a1 and a5 do not move.
                switch (currentPos)
                {
                    case "a1":
                        break;
                    case "a2":
                        if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[1] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a3":
                        if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[2] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[2] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a4":
                        // Example: at a4 with a3 taken and a2 free, the symbol moves to child 1 as
                        // "a2", passing over a3.
                        if (spaces[2] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(2).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a3";
                            spaces[3] = 0;
                            spaces[2] = 1;
                        }
                        else if (spaces[1] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(1).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a2";
                            spaces[3] = 0;
                            spaces[1] = 1;
                        }
                        else if (spaces[0] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(0).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a1";
                            spaces[3] = 0;
                            spaces[0] = 1;
                        }
                        break;
                    case "a5":
                        break;
                    case "a6":
                        if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[5] = 0;
                            spaces[4] = 1;
                        }
                        break;
                    case "a7":
                        if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[6] = 0;
                            spaces[5] = 1;
                        }
                        else if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[6] = 0;
                            spaces[4] = 1;
                        }
                        break;
                    case "a8":
                        if (spaces[6] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(6).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a7";
                            spaces[7] = 0;
                            spaces[6] = 1;
                        }
                        else if (spaces[5] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(5).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a6";
                            spaces[7] = 0;
                            spaces[5] = 1;
                        }
                        else if (spaces[4] != 1)
                        {
                            adinkra.transform.position = currentCloth.transform.GetChild(4).position;
                            adinkra.GetComponent<AdinkraSymbolControl>().currPos = "a5";
                            spaces[7] = 0;
                            spaces[4] = 1;
                        }
                        break;
                    default:
                        break;
                }

            }

            // Reset after every left request, so each button press yields at most one move.
            left = false;
        }

        else if (rotate)
        {
            // Rotation needs no slot and reads neither currentCloth nor spaces, so it works
            // whatever the cloth name is. Each request subtracts 90 degrees from the local z
            // angle. Unity may report localEulerAngles normalized to the range 0 to 360, so a
            // stored -90 can read back as 270, and the next request then gives 180. Four requests
            // return the symbol to its starting orientation.
            Vector3 temp = adinkra.transform.localEulerAngles;
            // Only z changes, so any x or y angle on the symbol is kept. The value is copied out,
            // edited and assigned back because the property returns a Vector3 struct copy, and
            // editing that copy alone would not affect the transform.
            temp.z = temp.z-90;
            adinkra.transform.localEulerAngles = temp;
            // Reset like the direction flags, so one rotate request gives exactly one quarter
            // turn.
            rotate = false;
        }
    }

    /// <summary>
    /// Entry point for the buttons. action must be exactly "up", "down", "left", "right" or
    /// "rotate", and matching is case-sensitive. Any other string raises no flag, though a selected
    /// symbol still has makeMove run for any flag left over. Example: setMove("right") with
    /// isSelected true and the symbol at "a2" sets right, copies "a2" into currentPos, and makeMove
    /// applies the current layout's right list for a2.
    /// </summary>
    public void setMove(string action)
    {
        switch (action)
        {
           case "up":
                up = true;
                break;
            case "down":
                down = true;

                break;
            case "left":
                left = true;
                break;
            case "right":
                right = true;
                break;
            case "rotate":
                rotate = true;
                break;
        }
        // The selection test comes after the flag is set, so the flag is raised either way. With
        // isSelected false it stays true until a later selected call, where makeMove serves it
        // ahead of any lower-priority flag in the order down, up, right, left, rotate.
        if (isSelected)
        {
            // Refreshing currentPos just before makeMove keeps the switch in step with the symbol,
            // because makeMove writes the new slot only to the component. Calling makeMove without
            // this copy would act on the slot from the previous request.
            currentPos = adinkra.GetComponent<AdinkraSymbolControl>().currPos;
            makeMove();
        }
    }
}
