/*
 * At start, logs the name, hide flags and runtime memory size of each loaded texture, except those
 * whose hide flags match one of three combinations.
 */
using UnityEngine;
using UnityEngine.Profiling;

public class MemoryTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
		int total = 0;
		int count = 0;
        HideFlags hide1 = HideFlags.HideAndDontSave | HideFlags.HideInInspector;
        HideFlags hide2 = HideFlags.HideInHierarchy | HideFlags.DontSaveInEditor | HideFlags.NotEditable | HideFlags.DontUnloadUnusedAsset;
        // Get texture information
        foreach (Texture element in Resources.FindObjectsOfTypeAll(typeof(Texture)))
        {
            // This is an exact equality test, not a mask test, so a texture with any other mix of
            // flags is still logged.
            if (element.hideFlags == HideFlags.HideAndDontSave ||
                element.hideFlags == hide1 ||
                element.hideFlags == hide2)
            {
                continue;
            }
            count++;
            int size = Profiler.GetRuntimeMemorySize(element);
            // Bytes are divided by 1,000,000, so 2,500,000 bytes is logged as 2.5.
            Debug.Log("Texture: " + element.name + " : hideFlags: " + element.hideFlags.ToString() + ": Memory: " + size / 1000000.0f);
            total += size;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
