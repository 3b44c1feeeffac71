using UnityEngine;

public class InventoryButtonManager : MonoBehaviour {
    public GameObject inventory;

    // Use this for initialization
    void Start()
    {
        inventory = GameObject.Find("Inventory");
    }

    // Update is called once per frame
    void Update()
    {

    }
    
}
