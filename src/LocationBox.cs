using UnityEngine;

public class LocationBox : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        MinimapMenuObject = GameObject.Find("MinimapMenu");
    }



    //Location Box Manager
    public GameObject Player; //drags and drops the player to the area collider
    public string LocationName = string.Empty;
    private GameObject MinimapMenuObject;

    public void OnTriggerEnter (Collider other)
    {
        if (Player != null && MinimapMenuObject != null && other.gameObject == Player)
        {
            if (MinimapMenuObject.GetComponent<MinimapLocationManager>().MinimapLocationText.text != LocationName)
            {
                MinimapMenuObject.GetComponent<MinimapLocationManager>().SetMinimapLocationText(LocationName);
            }
        }
    }

   
}
