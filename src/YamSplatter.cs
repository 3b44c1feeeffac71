using UnityEngine;

// A piece of a harvested yam
public class YamSplatter : MonoBehaviour
{
    private bool dunked;

    void OnTriggerEnter(Collider other)
    {
        // Caught in Ananse's basket: counts once
        if (!dunked && other.name == "AnansiBasket")
        {
            dunked = true;
            Singleton<Manager>.Instance.spawner.AddDunk();
        }
    }
}
