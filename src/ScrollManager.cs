/*
 * Declares an empty behaviour whose Start and Update do nothing, so attaching it has no effect.
 */
using UnityEngine;

public class ScrollManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
